using UnityEngine;

public class SpinnerRotate : MonoBehaviour
{
    Transform thisTransform;
    public float rotateSpeed = 50f;

    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Turns around the local Z axis by rotateSpeed degrees per second, whatever the frame
        // rate.
        thisTransform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
    }
}
