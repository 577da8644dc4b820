/*
 * Holds one map's calculation display, answer fly target and sprite renderer, fetched in Awake.
 */
using UnityEngine;
using EduUtils.Events;

public class MathMap : MonoBehaviour {

	public CalculationDiplay calc;
	public Transform flyTarget;
	public SpriteRenderer sRenderer;

	void Awake() {
		sRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

}
