/*
 * Runs a bat-angle quiz. For each round type (cercType) a question sprite is picked, the player
 * aims a bat, and the bat's local z angle at release sets how far the ball flies. ReleaseBaseball
 * records that angle and tweens the swing, and the swing's completion calls MoveBall. MoveBall
 * maps angle windows for the current round and question variant to one of three distances, and
 * AnalizeBallPosition treats only exactly goodDistance as correct. A correct answer advances
 * cercType through EndLevel and GoodEffectDone; a wrong one costs a life and, unless none are
 * left, Reset restores the saved transforms two seconds later.
 */
using System;
using UnityEngine;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;

public class GolfInTheNight : MainGameScript {
	/// <summary>
	/// Target x for the ball: correct answers land exactly here and wrong ones land 115 short or 35
	/// beyond, so with 215 the three outcomes are 215, 100 and 250.
	/// </summary>
	public float goodDistance = 215;
	public LifeHUD lifeHUD;
	public bool canClick = false;
	/// <summary>
	/// Tracks whether the bat is inside the object named mask_left; the checks on its value stop a
	/// repeated enter or exit from widening or restoring the highlight twice.
	/// </summary>
	public bool isOver90Degrees = false;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip hitFX;
	
	public GameObject baseballBat;
	public BaseballController baseballBatController;
	public GameObject highlight1;
	public GameObject highlight2;
	public SimpleSpriteSequence ball;
	public bool canRotate = true;
	public SimpleSpriteSequence askText;
	public SimpleSpriteSequence cameleon;
	public Transform cameleonHeadPosition;
	
	private Vector3 highlight1InitialScale;
	private Randomizer rndBall;
	/// <summary>
	/// Serves both as the askText sprite index and as the MoveBall case; it only ever grows, in
	/// GoodEffectDone.
	/// </summary>
	private int cercType = 0;
	/// <summary>
	/// Bat z angle in Unity's 0 to 360 Euler range, captured at release and read by MoveBall after
	/// the swing tween has already changed the real rotation.
	/// </summary>
	private float batAngleBeforeRelease;
	private Vector3 ballInitialPosition;
	private Quaternion batInitialRotation;
	private Vector3 highlight1InitialPosition;
	private Quaternion highlight1InitialRotation;
	private Vector3 highlight2InitialPosition;
	private Quaternion highlight2InitialRotation;
	
	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip hitFXClip;
	
	void Start () {
		//SoundManager startsetup
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		hitFXClip = sManager.addSound (hitFX, "SFX");
		
		//Events do
		ColliderEventSystem batEvents = baseballBat.GetOrAddComponent<ColliderEventSystem> ();
		batEvents.TriggerEntered += BaseballTriggerEntered;
		batEvents.TriggerExited += BaseballTriggerExited;
		
		//Setup initial vectors and rotations
		highlight1InitialScale = highlight1.transform.localScale;
		ballInitialPosition = ball.transform.position;
		batInitialRotation = baseballBat.transform.rotation;
		highlight1InitialPosition = highlight1.transform.localPosition;
		highlight1InitialRotation = highlight1.transform.localRotation;
		highlight2InitialPosition = highlight2.transform.localPosition;
		highlight2InitialRotation = highlight2.transform.localRotation;
		//Roll random
		rndBall = new Randomizer (ball.sprites); //Setting up the balls randomizer
		putQ();
	}
	
	private void BaseballTriggerEntered(ColliderEventSystem eventTarget, Collider2D other) {
		if(!canRotate)
			return;
		if(other.name.Contains("mask_left") && !isOver90Degrees) {
			
			isOver90Degrees = !isOver90Degrees;
			// While the bat is past the mask, highlight1 is widened by 2 units in local x and the
			// second highlight is shown.
			highlight1.transform.localScale = new Vector3(highlight1InitialScale.x+2f, highlight1InitialScale.y, highlight1InitialScale.z);
			highlight2.SetActive(true);
		}
	}
	
	private void BaseballTriggerExited(ColliderEventSystem eventTarget, Collider2D other) {
		if(!canRotate)
			return;
		
		if(other.name.Contains("mask_left") && isOver90Degrees) {
			isOver90Degrees = !isOver90Degrees;
			highlight1.transform.localScale = highlight1InitialScale;
			highlight2.SetActive(false);
		}
	}
	
	private void putQ () {
		// Builds the question three sprite levels deep: askText shows the round type, its child
		// sequence picks a random question variant, and that variant's child, if it has one, picks
		// a random answer picture.
		ball.setCurrentSpriteIndex (rndBall.getRandom());
		askText.setCurrentSpriteIndex (cercType);
		SimpleSpriteSequence askSprite = askText.CurrentSprite.GetComponent<SimpleSpriteSequence> ();
		askSprite.setCurrentSpriteIndex (UnityEngine.Random.Range (0, askSprite.sprites.Length));
		// In round 2, variant 1 is swapped for variant 2, so variant 1 is never shown in that
		// round.
		if(cercType == 2 && askSprite.CurrentSpriteIndex == 1) 
			askSprite.setCurrentSpriteIndex (2);
		SimpleSpriteSequence askAnswerSprite = askSprite.CurrentSprite.GetComponent<SimpleSpriteSequence> ();
		if (askAnswerSprite != null) 
			askAnswerSprite.setCurrentSpriteIndex (UnityEngine.Random.Range (0, askAnswerSprite.sprites.Length));
		canClick = true;
	}
	
	public void ReleaseBaseball () {
		//baseballBat.transform.localRotation is used instead of baseballBat.transform.rotation because the baseballbat is a child of the main camera.
		//If this is forgotten, the ball will move depending on the camera rotation as well - making it incompatible with the game objetise.
		batAngleBeforeRelease = baseballBat.transform.localRotation.eulerAngles.z;
		// Unparenting leaves the highlights where the player aimed while the bat swings; Reset
		// parents them back.
		highlight1.transform.parent = null;
		highlight2.transform.parent = null;

		//Animate the baseball bat to come from at least 90 degrees towards 270 degrees
		float batAnimationDuration = 0.15f;
		// Between 90 and 270 degrees the bat first goes to -89 over 0.15 s and then to 90.1 over
		// 0.3 s, so the wind-up totals 0.45 s; otherwise one 0.3 s tween reaches 90.1.
		if (baseballBat.transform.rotation.eulerAngles.z > 90 && baseballBat.transform.rotation.eulerAngles.z < 270) {
			//Need a little longer to bring the bat from the -89 degrees position, so make animationDuration + 0.15 and batAnimationDuration+0.15
			baseballBat.transform.DORotate (new Vector3 (0, 0, -90+1), batAnimationDuration).SetEase(Ease.Linear);
			baseballBat.transform.DORotate(new Vector3(0, 0, 90+0.1f), batAnimationDuration+0.15f).SetEase(Ease.Linear).SetDelay(batAnimationDuration);
			batAnimationDuration += 0.3f;
		} else {
			batAnimationDuration += 0.15f;
			baseballBat.transform.DORotate (new Vector3 (0, 0, 90+0.1f), batAnimationDuration).SetEase (Ease.Linear);
		}

		//Make baseball bat do the hit animation then call MoveBall
		baseballBat.transform.DORotate (new Vector3 (0, 0, 360-90), 0.3f).SetEase (Ease.Linear).SetDelay(batAnimationDuration).OnComplete (MoveBall);
	} 
	
	private void MoveBall() {
		float distance = 0;
		// Each round and question variant accepts a narrow angle window; angles in the listed
		// short ranges give goodDistance-115, and everything else gives goodDistance+35. For
		// example, in round 0 with 215, an angle of 270 lands at 215, 300 at 100 and 180 at 250. A
		// cercType outside 0 to 2 leaves distance at 0.
		switch (cercType) {
		case 0:
			if(batAngleBeforeRelease >= 265 && batAngleBeforeRelease <= 275) {
				distance = goodDistance;
			}
			else if((batAngleBeforeRelease < 90 && batAngleBeforeRelease > 0) || (batAngleBeforeRelease<360 && batAngleBeforeRelease>270)) {
				distance = goodDistance-115;
			}
			else {
				distance = goodDistance+35;
			}
			break;
		case 1:
			
			if(askText.CurrentSprite.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex==0) {
				if(batAngleBeforeRelease >= 312 && batAngleBeforeRelease <= 322) {
					distance = goodDistance;
				}
				else if((batAngleBeforeRelease < 90 && batAngleBeforeRelease > 0) || batAngleBeforeRelease > 322) {
					distance = goodDistance-115;
				}
				else {
					distance = goodDistance+35;
				}
			}
			else {
				if(batAngleBeforeRelease >= 218 && batAngleBeforeRelease <= 228) {
					distance = goodDistance;
				}
				else if((batAngleBeforeRelease < 90 && batAngleBeforeRelease > 0) || batAngleBeforeRelease > 228) {
					distance = goodDistance-115;
				}
				else {
					distance = goodDistance+35;
				}
			}
			break;
		case 2:
			if(askText.CurrentSprite.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex==0) {
				if((batAngleBeforeRelease >= 0 && batAngleBeforeRelease <= 5) || (batAngleBeforeRelease >= 355 && batAngleBeforeRelease <= 360)) {
					distance = goodDistance;
				}
				else if(batAngleBeforeRelease>5 && batAngleBeforeRelease<90) {
					distance = goodDistance-115;
				}
				else {
					distance = goodDistance+35;
				}
			}
			else if(askText.CurrentSprite.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex==1) {
				if(batAngleBeforeRelease >= 264 && batAngleBeforeRelease <= 274) {
					distance = goodDistance;
				}
				else if((batAngleBeforeRelease>0 && batAngleBeforeRelease <= 90) || (batAngleBeforeRelease>270 && batAngleBeforeRelease <= 360)) {
					distance = goodDistance-115;
				}
				else {
					distance = goodDistance+35;
				}
			}
			else {
				if(batAngleBeforeRelease >= 175 && batAngleBeforeRelease <= 180) {
					distance = goodDistance;
				}
				else if((batAngleBeforeRelease>0 && batAngleBeforeRelease <= 90) || (batAngleBeforeRelease>180 && batAngleBeforeRelease <= 360)) {
					distance = goodDistance-115;
				}
				else {
					distance = goodDistance+35;
				}
			}
			break;
		
		}
		canClick=false;
		sManager.Play(hitFXClip);
		// Jumps the ball to x = distance in one arc of power 10 over 5 s; the lambda captures the
		// distance chosen here for the check.
		ball.transform.DOJump (new Vector3 (distance, ball.transform.position.y, 0f), 10, 1, 5f).SetEase(Ease.Linear).OnComplete(()=>AnalizeBallPosition(distance));
	}
	
	void AnalizeBallPosition(float distance) {
		// Exact float equality holds because the correct branches assign goodDistance itself
		// rather than a computed value.
		if(distance == goodDistance) {
			// Spins the ball endlessly; EndLevel's DOKill stops the spin once the ball reaches the
			// head's x.
			ball.transform.DORotate (new Vector3 (0, 0, -360), 0.20f, RotateMode.FastBeyond360).SetLoops (-1, LoopType.Incremental).SetEase (Ease.Linear);
			ball.transform.DOMoveX (cameleonHeadPosition.position.x, 0.5f).SetEase (Ease.Linear).OnComplete (EndLevel);
		}
		else {
			Debug.Log("BAD DISTANCE");
			sManager.Play(badFXClip);
			// decreaseLifes returns the lives left; at 0 the game ends as a loss and no Reset is
			// scheduled.
			if (lifeHUD.decreaseLifes() == 0) {
				canClick = false;
				Debug.Log ("END GAME BAD");
				die(GameResult.LOSE);
			} else {
				// Only short shots drop the ball to y -6.2; long ones stay where the jump ended
				// until Reset.
				if (distance < goodDistance)
					ball.transform.DOMoveY (-6.2f, 0.1f).SetEase (Ease.Linear);
				// Invoke finds the method by its name string, so renaming Reset silently breaks
				// this call.
				Invoke ("Reset", 2f);
			}
		}
	}
	
	private void EndLevel() {
		ball.transform.DOKill();
		// The chameleon takes the same index as the ball's look, so both sequences need their
		// sprites in matching order.
		cameleon.setCurrentSpriteIndex ((int)ball.CurrentSpriteIndex);
		Debug.Log ("GOOD DISTANCE");
		sManager.Play (goodFXClip);
		// Turns on the first child of the ball's current sprite object, so that child must exist.
		ball.CurrentSprite.transform.GetChild (0).gameObject.SetActive (true);
		Invoke ("GoodEffectDone", 2f);
	}
	
	private void GoodEffectDone() {
		// With three askText sprites, a correct answer in round 2 makes cercType 3 and ends the
		// game as a win.
		cercType++;
		if(cercType >= askText.sprites.Length)  {
			Debug.Log ("END GAME GOOD");
			die(GameResult.WIN);
		}
		else {
			// Reset runs before putQ so the new question appears with the bat, ball and highlights
			// back in their saved state.
			Reset ();
			putQ ();
		}
	}
	
	private void Reset () {
		// The highlights are reparented first so the saved local positions and rotations apply
		// relative to the bat again.
		highlight1.transform.parent = baseballBat.transform;
		highlight2.transform.parent = baseballBat.transform;
		highlight1.transform.localPosition = highlight1InitialPosition;
		highlight1.transform.localRotation = highlight1InitialRotation;
		highlight2.transform.localPosition = highlight2InitialPosition;
		highlight2.transform.localRotation = highlight2InitialRotation;
		if(highlight2.activeSelf)
			highlight2.SetActive(false);
		highlight1.transform.localScale = highlight1InitialScale;
		baseballBat.transform.rotation = batInitialRotation;
		ball.transform.position = ballInitialPosition;
		cameleon.setCurrentSpriteIndex (cameleon.sprites.Length - 1);
		isOver90Degrees = false;
		canRotate = true;
		canClick = true;
	}
}
