/// <summary>
/// Popups, in the order of UIManager's popups.
/// </summary>
public enum UIPopupType
{
    OneButtonPopup,
    TwoButtonPopup
}
