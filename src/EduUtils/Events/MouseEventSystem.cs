using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Reports the presses and clicks on its GameObject (which needs a Collider2D).
    /// </summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public delegate void MouseDelegate(GameObject target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        void OnMouseDown()
        {
            send(MouseEventType.MOUSE_DOWN);
        }

        void OnMouseUpAsButton()
        {
            send(MouseEventType.MOUSE_CLICK);
        }

        private void send(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(gameObject, type);
            }
        }
    }
}
