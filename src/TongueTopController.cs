using UnityEngine;

public class TongueTopController : MonoBehaviour {

	public Transform parentTransform;
	public Transform endPos;

	private Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows endPos's position and copies parentTransform's rotation every frame.
		thisTransform.position = endPos.position;
		thisTransform.rotation = parentTransform.rotation;
	}
}
