/*
 * Exposes a public method that deactivates the GameObject this component sits on.
 */
using UnityEngine;

public class DisableGameObj : MonoBehaviour
{
    public void Disable()
	{
        gameObject.SetActive(false);
    }
}
