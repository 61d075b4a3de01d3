/*
 * An empty component on the level HUD's inactive LevelClearScreen object.
 */
using UnityEngine;

public class LevelClearScreen : MonoBehaviour
{
}
