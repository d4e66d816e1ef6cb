using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector data for one popup; its buttons are filled in order.
/// </summary>
[System.Serializable]
public class UIPopup
{
    public Canvas canvas;
    public Text txt_Title;
    public Text txt_Message;
    public Button[] buttons;
}
