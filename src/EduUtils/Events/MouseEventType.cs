namespace EduUtils.Events
{
    /// <summary>
    /// Two events; the other names are aliases the game scripts use for them.
    /// </summary>
    public enum MouseEventType
    {
        MOUSE_DOWN = 0,
        MouseDown = MOUSE_DOWN,
        ET_TOUCH_DOWN = MOUSE_DOWN,
        PRESSED = MOUSE_DOWN,

        MOUSE_CLICK = 1,
        MOUSE_CLICKED = MOUSE_CLICK,
        CLICKED = MOUSE_CLICK,
        Click = MOUSE_CLICK,
        onClick = MOUSE_CLICK,
        mouseUpAsButton = MOUSE_CLICK,
        MouseUpAsButton = MOUSE_CLICK
    }
}
