using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one menu screen at a time and remembers the way back. Screens and popups are hidden through
/// their Canvas, not SetActive, so FindObjectOfType still finds a hidden screen.
/// </summary>
public class UIManager : MonoBehaviour
{
    [SerializeField] Canvas[] screens;
    [SerializeField] UIPopup[] popups;

    Stack<UIScreenType> shownScreens = new Stack<UIScreenType>();
    UIPopup shownPopup;

    public void GoToScreen(UIScreenType type)
    {
        if (shownScreens.Count > 0)
        {
            screens[(int)shownScreens.Peek()].enabled = false;
        }
        shownScreens.Push(type);
        screens[(int)type].enabled = true;
    }

    /// <summary>
    /// The first screen shown has none before it, so it stays.
    /// </summary>
    public void GoBack()
    {
        if (shownScreens.Count > 1)
        {
            screens[(int)shownScreens.Pop()].enabled = false;
            screens[(int)shownScreens.Peek()].enabled = true;
        }
    }

    /// <summary>
    /// One button a pair, labelled with its key; a click calls its value.
    /// </summary>
    public void ShowPopup(UIPopupType type, string title, string message, params KeyValuePair<string, System.Action>[] buttons)
    {
        shownPopup = popups[(int)type];
        shownPopup.txt_Title.text = title;
        shownPopup.txt_Message.text = message;
        for (int i = 0; i < buttons.Length; i++)
        {
            System.Action onClick = buttons[i].Value;
            shownPopup.buttons[i].GetComponentInChildren<Text>().text = buttons[i].Key;
            shownPopup.buttons[i].onClick.RemoveAllListeners();
            shownPopup.buttons[i].onClick.AddListener(() => onClick());
        }
        shownPopup.canvas.enabled = true;
    }

    public void DismissPopup()
    {
        shownPopup.canvas.enabled = false;
    }
}
