/*
 * While the mouse drags this object and mainScript.canRotate is set, the object turns to face the
 * cursor in the z = 0 plane. Releasing the mouse locks rotation and tells mainScript to release
 * the ball.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;

public class BaseballController : MonoBehaviour
{
	public GolfInTheNight mainScript;
	private Transform thisTransform;
	
	private Vector3 mousePos = new Vector3();

	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
	}
	
	void OnMouseUp()
	{
		mainScript.canRotate = false;
		mainScript.ReleaseBaseball();
	}
	
	void OnMouseDrag()
	{
		if(!mainScript.canRotate)
			return;
		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Zeroes the depth that ScreenToWorldPoint returns so the aim is computed in the 2D plane
		// only.
		mousePos.z = 0;
		thisTransform.LookAt2D(mousePos);
	}
}
