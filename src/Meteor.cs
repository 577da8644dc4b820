/*
 * Holds one meteor's type, selection state and draw order, and spins it from the moment it wakes.
 * Without a selectionIndicator, Selectable reads false and ignores writes; Selected shows or hides
 * that indicator.
 */
using UnityEngine;
using DG.Tweening;

public class Meteor : MonoBehaviour {
	public int meteorType;
	
	public GameObject selectionIndicator;
	
	[ReadOnly]
	public Vector3 movingTo;
	
	private SpriteRenderer sRenderer;
	
	private bool _Selectable = true;
	public bool Selectable {
		
		get {	return (selectionIndicator != null && _Selectable); }
		
		set { if (selectionIndicator != null) _Selectable = value; }
	}
	
	public bool Selected {
		
		get {	return selectionIndicator.activeSelf;  }
		
		set {	selectionIndicator.SetActive(value);  }
	}
	
	public int sortOder {
		
		get {	return sRenderer.sortingOrder;  }
		
		set {	sRenderer.sortingOrder = value;  }
	}
	
	void Awake () {
		sRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		// _Selectable is still true during Awake, so every meteor starts the endless spin of 45
		// degrees per 3 seconds.
		if (_Selectable)			transform.DOBlendableRotateBy(new Vector3(0f, 0f,45f ), 3).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
	}
}
