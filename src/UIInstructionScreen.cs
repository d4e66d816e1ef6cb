/*
 * Fills an instruction panel's title and description text from the strings passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInstructionScreen : MonoBehaviour
{
    [SerializeField] Text screenTittle;
    [SerializeField] Text screenDescription;

    public void SetScreenAttributes(string tittle, string description)
    {
        screenTittle.text = tittle;
        screenDescription.text = description;
    } 
}
