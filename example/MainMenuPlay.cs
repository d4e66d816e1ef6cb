using UnityEngine;

/// <summary>
/// Stands in for the main menu screen, which the game's code does not hold: once the menu scene has
/// started, it opens the level selection as that screen's Play would.
/// </summary>
public class MainMenuPlay : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<UILevelSelection>().Init();
        Singleton<UIManager>.Instance.GoToScreen(UIScreenType.LevelSelection);
    }
}
