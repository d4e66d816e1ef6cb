/*
 * Turns on MouseLooking's touch input while this UI element is pressed and turns it off on
 * release, through pointer down and up events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIAim : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    MouseLooking looking;
    
    void Start()
    {
        looking = FindObjectOfType<MouseLooking>();
    }

  

    public void OnPointerDown(PointerEventData eventData)
    {
        looking.canTouch = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        looking.canTouch = false;
    }
}
