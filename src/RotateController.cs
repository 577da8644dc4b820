using UnityEngine;

public class RotateController : MonoBehaviour {
	
	public float rotateSpeed = 10.0f;

	// Update is called once per frame
	void Update () {
		// Spins at rotateSpeed degrees per second around Z, regardless of frame rate.
		transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
	}
}
