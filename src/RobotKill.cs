using UnityEngine;

/// <summary>
/// Destroys its object once it falls below y -9.32 in world space.
/// </summary>
public class RobotKill : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		 if(this.transform.position.y < -9.32f)
		 {
			 Destroy(this.gameObject);
		 }
	}
}
