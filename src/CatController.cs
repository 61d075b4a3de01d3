/*
 * Component on the level scene's cat, holding only a public canMove flag.
 */
using UnityEngine;

public class CatController : MonoBehaviour
{
    public bool canMove;
}
