/*
 * Each frame this object takes toFollow's x position, clamped between minX and maxX, and keeps its
 * own y and z; if minX exceeds maxX, the result is maxX.
 */
using UnityEngine;

public class BaseballFollower : MonoBehaviour
{
	public Transform toFollow;
	private Transform thisTransform;
	
	public float minX;
	public float maxX;
	
	private float newPosX = 0;
	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		newPosX = toFollow.position.x;
		
		if(newPosX < minX)
			newPosX = minX;
		
		if(newPosX > maxX)
			newPosX = maxX;
		
		thisTransform.position = new Vector3(newPosX, thisTransform.position.y, thisTransform.position.z);
	
	}
}
