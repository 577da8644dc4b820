/*
 * Runs one physics puzzle level: the player clicks listed cubes away until the main rigidbody
 * comes to rest, and what it rests against decides the outcome. Start subscribes to each clickable
 * cube's mouse events and opens clicking, and Update then checks the main cube every frame while
 * clicking is open. Results leave only through two events: DoSound passes a code (0 ground, 1
 * finish, 2 pop) and LevelDone passes 0 for success or 1 for a retry.
 */
using System;
using UnityEngine;
using EduUtils;
using EduUtils.Events;
using UnityEngine.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;

public class CubePoper : MonoBehaviour
{	
	public ParticleSystemCleaner goodEffectPrefab;
	public ParticleSystemCleaner poofEffectPrefab;
	
	public GameObject[] cubesToClick;
	public SimpleSpriteSequence mainCube;
	public Rigidbody2D mainCubeRigidbody2D;
	public BoxCollider2D finishCubeCollider2D;
	public BoxCollider2D bgCollider2D;
	public bool canClick;
	
	public event UnityAction<int> LevelDone;
	
	public event UnityAction<int> DoSound;
	
	private void Start()
	{
		foreach(GameObject cube in cubesToClick)
		{
			cube.GetOrAddComponent<MouseEventSystem>().MouseEvent += CubeClicked;
		}
		
		putQ();
	}
	
	private void CubeClicked(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICKED && canClick) { 
			// Unsubscribing before Destroy stops a second click event on the dying object from
			// reaching this handler again.
			target.GetComponent<MouseEventSystem>().MouseEvent -= CubeClicked;
			Instantiate(poofEffectPrefab, target.transform.position, Quaternion.identity);
			if (DoSound != null) DoSound(2);
			Destroy(target);
		}
	}
	
	private void putQ() {
		canClick = true;
	}
	
	void Update() {
		if(!canClick) return;
		// Only a sleeping body is judged, so a cube that is still falling past the finish collider
		// counts for nothing; clearing canClick in either branch stops the outcome from firing
		// twice.
		if(mainCubeRigidbody2D.IsSleeping()) {
			if (mainCubeRigidbody2D.IsTouching(finishCubeCollider2D)) {
				canClick = false;
				if (DoSound != null) DoSound(1);
				Debug.Log ("END LEVEL GOOD");
				// Integer Random.Range excludes its upper bound, so this picks sprite 3 or 4,
				// while the ground branch picks 1 or 2.
				mainCube.setCurrentSpriteIndex (UnityEngine.Random.Range(3, 5));
				Instantiate(goodEffectPrefab, mainCube.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
			}
			else if(mainCubeRigidbody2D.IsTouching(bgCollider2D)) {
				canClick = false;
				if (DoSound != null) DoSound(0);
				mainCube.setCurrentSpriteIndex (UnityEngine.Random.Range(1, 3));
				Debug.Log ("GROUND HIT, RESET");
				Invoke("ResetGame", 2f);
			}
		}
	}
	
	private void GoodEffectDone(ParticleSystemEvent target) {
		if(LevelDone!=null) LevelDone(0);
	}
	
	private void ResetGame() {
		if(LevelDone!=null) LevelDone(1);
	}
}
