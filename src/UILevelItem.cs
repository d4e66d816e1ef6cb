/*
 * Level button that, on click, passes its 1-based levelIndex to UILevelSelection and highlights
 * itself. Level 1 is saved as unlocked on every start, so at least one level can be picked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UILevelItem : MonoBehaviour
{
    [SerializeField] int levelIndex;
    
    Button btn_Level;
    UILevelSelection levelSelection;

    void Awake()
    {
        // Looked up in Awake, so the UILevelSelection must already exist in the scene.
        levelSelection = FindObjectOfType<UILevelSelection>();
        btn_Level = GetComponent<Button>();
        btn_Level.onClick.AddListener(OnLevel);
    }

    void Start()
    {
        if(levelIndex.Equals(1)){
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameLevelKey + levelIndex, 1);
        }
    }
    public int GetLevelIndex()
    {
        return levelIndex;
    }
    void OnLevel()
    {
        levelSelection.SetSelectedLevelIndex(levelIndex);
        levelSelection.UpdateSprite(levelIndex);
    }
}
