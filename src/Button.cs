using UnityEngine;

/// <summary>
/// Tappable object. Posts its handler's name through NotificationCentre when tapped, unless
/// disabled; AllButtonTouchScript locks a button by setting enabled to false.
/// </summary>
public class Button : MonoBehaviour
{
    public string NotificationName;

    void OnMouseUpAsButton()
    {
        if (enabled)
            NotificationCentre.PostNotification(NotificationName);
    }
}
