using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// On the main camera; gives the scripts its Camera.
    /// </summary>
    public class EDUCam : MonoBehaviour
    {
        public static EDUCam Instance { get; private set; }

        public Camera attachedCamera;

        void Awake()
        {
            Instance = this;
            if (attachedCamera == null)
            {
                attachedCamera = GetComponent<Camera>();
            }
        }
    }
}
