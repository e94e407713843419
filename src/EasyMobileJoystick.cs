using UnityEngine;

/// <summary>
/// position is the first touch's drag away from where it began, each axis -1 to 1 at a drag of
/// radius pixels.
/// </summary>
public class EasyMobileJoystick : MonoBehaviour
{
    public Vector2 position;
    public float radius = 100f;

    private Vector2 touchStart;

    void Update()
    {
        if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            position = new Vector2(0, 0);
            return;
        }
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            touchStart = touch.position;
        }
        Vector2 drag = touch.position - touchStart;
        position = new Vector2(Mathf.Clamp(drag.x / radius, -1, 1), Mathf.Clamp(drag.y / radius, -1, 1));
    }
}
