/*
 * Lets screens ask for others to be shown or hidden by raising one static event shared by every
 * ScreenBase subclass.
 */
using UnityEngine;
public class ScreenBase : MonoBehaviour
{
    //Toggle Screen event
    public static event System.Action<ScreenType, bool, float> ToggleScreen;

    public void OnToggleScreen(ScreenType screenType, bool toggle,float waitTime)
    {
        // Raised only when a handler is subscribed, so no call is made on a null delegate.
        if (ToggleScreen != null)
        {
            ToggleScreen(screenType, toggle, waitTime);
        }
    }
}
