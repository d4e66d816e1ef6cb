using UnityEngine;

/// <summary>
/// Turns its object in yaw and pitch with the mouse axes while canTouch is set.
/// </summary>
public class MouseLooking : MonoBehaviour
{
    public bool canTouch;

    [SerializeField] float sensitivity = 2;

    float yaw;
    float pitch;

    void Update()
    {
        if (canTouch)
        {
            yaw += Input.GetAxis("Mouse X") * sensitivity;
            pitch -= Input.GetAxis("Mouse Y") * sensitivity;
            transform.rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }
}
