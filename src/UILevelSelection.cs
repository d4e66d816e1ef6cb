/*
 * Level picker. Init shows only the level items whose saved unlock pref is nonzero and highlights
 * the saved selection; item clicks update selectedLevel, and Next saves it and opens gun
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelSelection : MonoBehaviour
{
    [SerializeField] Button btn_Back;
    [SerializeField] Button btn_Next;

    [SerializeField] UILevelItem[] levels;

    [SerializeField] Sprite spr_UnSelected;
    [SerializeField] Sprite spr_Selected;

    int selectedLevel;

    void Awake()
    {
        btn_Back.onClick.AddListener(OnBack);
        btn_Next.onClick.AddListener(OnNext);
    }

    void Start()
    {
        // Starts from the saved selection, so pressing Next without a click keeps the previous
        // level.
        selectedLevel = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedLevelKey);
    }

    public void SetSelectedLevelIndex(int index)
    {
        selectedLevel = index;
    }

    public void UpdateSprite(int index)
    {
        foreach (UILevelItem l in levels)
        {
            l.GetComponent<Image>().sprite = spr_UnSelected;
        }
        // Indexes are 1-based, so level 1 maps to levels[0]; the array must be ordered by level.
        levels[index - 1].GetComponent<Image>().sprite = spr_Selected;
    }

    void OnBack()
    {
        Singleton<UIManager>.Instance.GoBack();
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    void OnNext()
    {
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedLevelKey, selectedLevel);
        // The gun screen is initialised before being shown so it reflects the saved gun.
        FindObjectOfType<UIGunSelection>().Init();
        Singleton<UIManager>.Instance.GoToScreen(UIScreenType.GunSelection);
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    public void Init()
    {
        foreach (UILevelItem g in levels)
        {
            int index = g.GetLevelIndex();
            
            if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameLevelKey + index).Equals(0))
            {
                Singleton<GameConfiguration>.Instance.SetGameObjectStatus(g.gameObject, false);
            }
            else
            {
                Singleton<GameConfiguration>.Instance.SetGameObjectStatus(g.gameObject, true);
            }
        }
        UpdateSprite(Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedLevelKey));
    }
}
