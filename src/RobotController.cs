/*
 * Lets a robot deactivate its own GameObject through HideRobot.
 */
using UnityEngine;

public class RobotController : MonoBehaviour {
	public void HideRobot(){
		gameObject.SetActive(false);
	}
}
