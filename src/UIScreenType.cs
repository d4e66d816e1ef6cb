/// <summary>
/// Menu screens, in the order of UIManager's screens.
/// </summary>
public enum UIScreenType
{
    LevelSelection,
    GunSelection,
    Loading
}
