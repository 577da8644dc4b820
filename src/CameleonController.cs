/*
 * Drives a 2D chameleon tongue: a mouse press launches the tongue tip toward the cursor, the tip's
 * contacts decide whether it comes back, pushes a body or latches on, and a release retracts it.
 * Update draws the line from chameleon to tip, keeps any active spring anchor in step and handles
 * press and release. isShrinking is set by StartShrinking and cleared only by a new press, and it
 * blocks contact handling while the tip retracts. Once eatCD touches an object whose name contains
 * "cameleon", canClick turns false and Update and both callbacks stop doing anything.
 */
using UnityEngine;

using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;

using DG.Tweening;

public class CameleonController : MonoBehaviour {

	public CameleonTongueGame mainScript;

	public GameObject tongueTop;
	public Rigidbody2D tongueTopRigidBody2D;
	public CircleCollider2D tongueTopCircleCollider2D;
	public SpringJoint2D tongueTopSpringJoint2D;
	public GameObject eatCD;
	public SpringJoint2D[] woodSpringJoints2D;
	
	private bool isMouseDown = false;
	private bool isShrinking = false;
	
	public LineRenderer lineRenderer;

	private SpringJoint2D attachedSpringJoint2D;
	public float launchForce = 100.0f;
	public float shrinkSpeed = 0.1f;
	public float tongueGrowSpeed = 5.0f;
	public float maxTongueDistance = 20.0f;
	
	public bool canClick = true;
	// Use this for initialization
	void Start () {
		tongueTop.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += TongueTopTriggerEntered;
		eatCD.GetOrAddComponent<ColliderEventSystem> ().ColliderEntered += CDColliderEntered;
		tongueTop.transform.localPosition = Vector3.zero;
	}

	private void CDColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
	{

		if (!canClick) {
			return;
		}

		if (other.name.Contains("cameleon")) {
			// Cleared first so Update stops drawing and launching and a second contact cannot
			// repeat the ending.
			canClick = false;
			lineRenderer.enabled = false;
			mainScript.MakeSound(1);
			mainScript.EndLevel(eventTarget.transform.position);
			eventTarget.gameObject.SetActive(false);
		}

	}
	
	private void StartShrinking(float duration)
	{
		isMouseDown = false;
		isShrinking = true;
		tongueTop.transform.parent = transform;
		tongueTopRigidBody2D.isKinematic = true;
		tongueTopRigidBody2D.velocity = Vector2.zero;
		// The second argument is a duration in seconds, so a larger shrinkSpeed retracts more
		// slowly; a new press kills this tween before relaunching.
		tongueTop.transform.DOLocalMove(Vector3.zero, duration, false).SetEase(Ease.Linear);
	}
	
	private void TongueTopTriggerEntered (ColliderEventSystem eventTarget, Collider2D other)
	{
		if (!canClick) {
			return;
		}
		// The first matching name wins, in the order bg, metal, CD or wood, circle; any other name
		// leaves the tip flying.
		if(!isShrinking)
		{
			isMouseDown = false;
			isShrinking = false;
			
			if(other.name.Contains("bg"))
			{
				StartShrinking(shrinkSpeed);
			}
			
			else if(other.name.Contains("metal"))
			{
				// The impulse is the tip's velocity divided by 20, read before StartShrinking
				// zeroes it, applied at the tip's position; the other object needs a Rigidbody2D.
				other.gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(tongueTopRigidBody2D.velocity / 20, tongueTop.transform.position, ForceMode2D.Impulse);
				StartShrinking(shrinkSpeed);
			}
			
			else if(other.name.Contains("CD") || other.name.Contains("wood"))
			{
				isMouseDown = false;
				// Only one latched object's spring is active at a time: the previous one is
				// disabled before the new one, taken from the touched object, is enabled.
				if(attachedSpringJoint2D != null) {
					attachedSpringJoint2D.enabled = false;
					attachedSpringJoint2D = null;
				}
				
				attachedSpringJoint2D = other.gameObject.GetComponent<SpringJoint2D>();
				attachedSpringJoint2D.enabled = true;
				
				tongueTop.transform.parent = other.transform;
				tongueTopRigidBody2D.isKinematic = true;
				tongueTopRigidBody2D.velocity = Vector2.zero;
			}
			
			else if(other.name.Contains("circle"))
			{
				tongueTopRigidBody2D.isKinematic = true;
				tongueTopRigidBody2D.velocity = Vector2.zero;
				
				tongueTop.transform.parent = other.transform;
				// Here the tip's own spring is used instead, anchored at the contact point; Update
				// moves that anchor with the tip each frame while it stays parented to the circle.
				tongueTopSpringJoint2D.connectedAnchor = tongueTop.transform.position;
				tongueTopSpringJoint2D.enabled = true;
			}
			
		}
	}	

	// Update is called once per frame
	void Update () {
		if (!canClick) {
			return;
		}

		lineRenderer.SetPosition(0, new Vector3(transform.position.x, transform.position.y, -1.0f));
		lineRenderer.SetPosition(1, new Vector3(tongueTop.transform.position.x, tongueTop.transform.position.y, -1.0f));

		if(tongueTopSpringJoint2D.enabled) {
			tongueTopSpringJoint2D.connectedAnchor = tongueTop.transform.position;
		}

		// A release frees every latch, the attached object's spring, each wood spring and the
		// tip's own spring, then always retracts the tip.
		if(Input.GetMouseButtonUp(0))
		{
			if(attachedSpringJoint2D != null) {
				attachedSpringJoint2D.enabled = false;
				attachedSpringJoint2D = null;
			}
			
			for(int i = 0; i < woodSpringJoints2D.Length; i++) {
				if(woodSpringJoints2D[i].enabled) {
					woodSpringJoints2D[i].enabled = false;
				}
			}
			
			if(tongueTopSpringJoint2D.enabled) {
				tongueTopSpringJoint2D.enabled = false;
				tongueTopSpringJoint2D.connectedAnchor = Vector2.zero;
			}
			
			StartShrinking(shrinkSpeed);
		}
		else {
			if(!isMouseDown && Input.GetMouseButtonDown(0)) {
				isMouseDown = true;
				isShrinking = false;
				if(attachedSpringJoint2D != null) {
					attachedSpringJoint2D.enabled = false;
					attachedSpringJoint2D = null;
				}
				
				// Killing the retract tween first keeps it from dragging the tip back while
				// physics launches it.
				tongueTop.transform.DOKill();
				
				Vector3 launchTarget = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
				launchTarget.z = 0;
				
				transform.LookAt2D(launchTarget);
				
				tongueTopRigidBody2D.isKinematic = false;
				mainScript.MakeSound(2);
				Geom.launchObj(tongueTop, tongueTop.transform.position, launchTarget, launchForce);
				
			} else {
				transform.LookAt2D(tongueTop.transform.position);
			}
		}
	}
}
