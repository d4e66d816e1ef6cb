/*
 * Button handlers shared by gameplay overlay screens: each plays the button sound, and most log an
 * event and then either load a scene through the loading panel or hide this screen. OnContinue
 * grants a revive only after a rewarded video finishes; its callback sets health to 100, adds 20
 * seconds of level time and clears the game-over flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIBaseGamePlay : MonoBehaviour
{
    [SerializeField] UILoading loading;
   
    public void OnHome()
	{
        ChangeTimeScale();
		Singleton<GameConfiguration>.Instance.PlayButtonSound();
        IntegrationManager.Instance.GameEvent(EventName.HomePressed);
        // The loading panel is activated before Init because Unity can only start a coroutine on
        // an active GameObject.
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
        loading.Init("MainMenu");
    }

    public void OnContinue()
	{
        ChangeTimeScale();
		Singleton<GameConfiguration>.Instance.PlayButtonSound();
        IntegrationManager.Instance.ShowRewardedVideo(() => RewardedWatched());
    }
    void RewardedWatched()
    {
        Singleton<GameManager>.Instance.playerDM.SetHealthPoints(100);
        Singleton<GameManager>.Instance.levelTime += 20f;
        Singleton<GameManager>.Instance.isGameOver = false;
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(this.gameObject, false);
    }

    public void OnRestart()
	{
        ChangeTimeScale();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        IntegrationManager.Instance.GameEvent(EventName.RestartPressed);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
        // Restarts by reloading the active scene by name.
        loading.Init(SceneManager.GetActiveScene().name);
    }

    public void OnResume()
	{
        ChangeTimeScale();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(FindObjectOfType<UIPauseScreen>().gameObject, false);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(Singleton<GameManager>.Instance.actionCamera, true);
    }

    public void OnNext()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        IntegrationManager.Instance.GameEvent(EventName.NextPressed);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(loading.gameObject, true);
        loading.Init("MainMenu");
    }

    public void WatchVideo()
    {

    }
    /// <summary>
    /// Restores normal speed, since the loading coroutine's WaitForSeconds runs on scaled time and
    /// would not elapse at a time scale of 0.
    /// </summary>
    void ChangeTimeScale()
    {
        Time.timeScale = 1;
    }
}
