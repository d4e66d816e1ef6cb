using UnityEngine;

/// <summary>
/// Prefs keys and helpers that the screens share, and the button click sound.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GameConfiguration : MonoBehaviour
{
    public string gameCashKey = "GameCash";
    public string gameGunKey = "GameGun";
    public string gameSelectedGun = "GameSelectedGun";
    public string gameLevelKey = "GameLevel";
    public string gameSelectedLevelKey = "GameSelectedLevel";

    [SerializeField] AudioClip clickSound;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // UILevelSelection.UpdateSprite is 1-based, so a first run starts on level 1.
        if (!PlayerPrefs.HasKey(gameSelectedLevelKey))
        {
            SetGameIntPrefsValue(gameSelectedLevelKey, 1);
        }
    }

    public int GetGameIntPrefsValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void SetGameIntPrefsValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SetGameObjectStatus(GameObject obj, bool status)
    {
        obj.SetActive(status);
    }

    public void PlayButtonSound()
    {
        audioSource.PlayOneShot(clickSound);
    }
}
