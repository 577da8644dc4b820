/*
 * Records whether the pointer is over this object's collider.
 */
using UnityEngine;

public class StickController : MonoBehaviour
{
    public bool mouseIsOnSun;

    void OnMouseEnter()
    {
        mouseIsOnSun = true;
    }

    void OnMouseExit()
    {
        mouseIsOnSun = false;
    }
}
