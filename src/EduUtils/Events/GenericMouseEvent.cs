/*
 * Turns Unity's mouse callbacks on its collider into MouseEvent calls with a down or a click type.
 * The T component is looked up again on each event, so handlers get null when the GameObject has
 * no T.
 */
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// As MouseEventSystem, but hands the GameObject's T component to the handlers.
    /// </summary>
    public class GenericMouseEvent<T> : MonoBehaviour where T : Component
    {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        protected void OnMouseDown()
        {
            send(MouseEventType.MOUSE_DOWN);
        }

        protected void OnMouseUpAsButton()
        {
            send(MouseEventType.MOUSE_CLICK);
        }

        private void send(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(GetComponent<T>(), type);
            }
        }
    }
}
