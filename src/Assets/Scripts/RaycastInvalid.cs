/*
 * A Button whose graphic never accepts raycasts, so pointer events pass through it.
 */
using UnityEngine.UI;
using UnityEngine;

public class RaycastInvalid : Button, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return false;
    }
}
