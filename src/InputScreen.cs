/*
 * An empty component on the level HUD's InputScreen object, which UIManager is given.
 */
using UnityEngine;

public class InputScreen : MonoBehaviour
{
}
