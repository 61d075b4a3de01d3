/*
 * An empty component; the level's CatFriend object carries it, and SpawnManager is given it.
 */
using UnityEngine;

public class CatFriend : MonoBehaviour
{
}
