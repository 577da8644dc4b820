/*
 * Runs a multiplication round with clickable answers. Each question shows two factors drawn from a
 * random band of four consecutive values and hides their product. The player clicks the one object
 * in numbers whose name matches the question. Start registers sounds and click handlers, fixes the
 * band and calls putQ. A right click reveals the product and spawns a particle effect;
 * GoodEffectDone then either ends with a win or restores digit positions and asks again. Wrong
 * clicks cost lives and end in a loss when none remain.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class MultiplyNumbers : MainGameScript
{
	public LifeHUD lifeHUD;
	/// <summary>
	/// The end check runs after the effect of a correct answer, so this many questions are answered
	/// correctly before die(GameResult.WIN).
	/// </summary>
	public int toAsk = 6;
	public AudioClip goodFX;
	public AudioClip badFX;
	public ParticleSystemCleaner goodEffectPrefab;
	public GameObject badRobotPrefab;
	public GameObject[] numbers;
	public SimpleSpriteSequence[] firstPartBigNumbers;
	public SimpleSpriteSequence[] secondPartBigNumbers;
	public SimpleSpriteSequence[] resultPartBigNumbers;
    
	/// <summary>
	/// Set true only at the end of putQ and false on a right click or a lost last life, so clicks
	/// during the effect or after a loss are ignored.
	/// </summary>
	public bool canClick;

	/// <summary>
	/// Incremented in putQ when a question appears, so it counts the question on screen; the call
	/// in Start makes it 1.
	/// </summary>
	private int asked;
	private int firstPartBigNumber;
	private int secondPartBigNumber;
	private int resultPartBigNumber;
	private int minNumberToAsk;
	private int maxNumberToAsk;
	/// <summary>
	/// Holds both orders of each asked pair as "a_b" strings, so 3×5 and 5×3 count as one question.
	/// </summary>
	private List<string> usedPairs;
	/// <summary>
	/// Wrong objects clicked in the current question; putQ replaces the list, so a wrong object
	/// costs at most one life per question.
	/// </summary>
	private List<GameObject> alreadyClicked;
	/// <summary>
	/// Captured in Start so GoodEffectDone can undo the shifts made by a right click and by putQ.
	/// </summary>
	private Vector3 resultInitialPosition0;
	private Vector3 resultInitialPosition1;
	private Vector3 resultInitialPosition2;
	private Vector3 secondNumberInitialPosition;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	
	// Use this for initialization
	private void Start () {
		SoundManager.reset();

		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		
		foreach(GameObject clickableObject in numbers) {
			clickableObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += NumberClicked;
		}

		// Integer Random.Range excludes its upper bound, so the lowest factor is 1 to 7. Factors
		// span min to min+3; min 7 gives 7 to 10, the only band with two-digit factors or a
		// product of 100.
		minNumberToAsk = UnityEngine.Random.Range(1, 8);
		maxNumberToAsk = minNumberToAsk + 3;
		usedPairs = new List<string>();

		resultInitialPosition0 = resultPartBigNumbers[0].transform.position;
		resultInitialPosition1 = resultPartBigNumbers[1].transform.position;
		resultInitialPosition2 = resultPartBigNumbers[2].transform.position;
		secondNumberInitialPosition = secondPartBigNumbers[0].transform.position;
		
		putQ();
	}

	void NumberClicked(GameObject target, MouseEventType type){
		if(type == MouseEventType.MOUSE_DOWN && canClick && !alreadyClicked.Contains(target)){
			// Names must be three integers joined by underscores: first factor, second factor,
			// product, e.g. 3_4_12. Int32.Parse throws on any other shape.
			string[] nameParts = target.name.Split('_');
			int clickedFirstNumber = Int32.Parse(nameParts[0]);
			int clickedSecondNumber = Int32.Parse(nameParts[1]);
			int clickedResult = Int32.Parse(nameParts[2]);

			if(clickedFirstNumber == firstPartBigNumber &&
				clickedSecondNumber == secondPartBigNumber &&
				clickedResult == resultPartBigNumber){
				canClick = false;
				Debug.Log("GOOD CLICK");

				sManager.Play(goodFXClip);
				
				Vector3 newPosition = Vector3.zero;
				// Shows as many product digits as it has. One digit moves 0.3 left, and a
				// three-digit product shifts all three right by 0.3. The effect's spawn point is
				// offset to match.
				if(resultPartBigNumber < 100){
					if(resultPartBigNumber < 10) {
						resultPartBigNumbers[0].gameObject.SetActive(true);
						resultPartBigNumbers[0].transform.position = new Vector3(resultPartBigNumbers[0].transform.position.x - 0.3f, resultPartBigNumbers[0].transform.position.y, 0);
						newPosition = target.transform.position;
					} else {
						resultPartBigNumbers[1].gameObject.SetActive(true);
						resultPartBigNumbers[0].gameObject.SetActive(true);
						newPosition = new Vector3(target.transform.position.x + 0.15f, target.transform.position.y, 0f);
					}
				} else {
					resultPartBigNumbers[2].gameObject.SetActive(true);
					resultPartBigNumbers[1].gameObject.SetActive(true);
					resultPartBigNumbers[0].gameObject.SetActive(true);

					resultPartBigNumbers[1].transform.position = new Vector3(resultPartBigNumbers[1].transform.position.x + 0.3f, resultPartBigNumbers[1].transform.position.y, 0);
					resultPartBigNumbers[0].transform.position = new Vector3(resultPartBigNumbers[0].transform.position.x + 0.3f, resultPartBigNumbers[0].transform.position.y, 0);
					resultPartBigNumbers[2].transform.position = new Vector3(resultPartBigNumbers[2].transform.position.x + 0.3f, resultPartBigNumbers[2].transform.position.y, 0);

					newPosition = new Vector3(target.transform.position.x + 0.3f, target.transform.position.y, 0);
				}
				
				ParticleSystemCleaner goodEffect = Instantiate(goodEffectPrefab, newPosition, Quaternion.identity);
				goodEffect.ParticleSystemDone += GoodEffectDone;
				
				// Spawns at the effect position and fades its sprite alpha to 1 over three
				// seconds, linearly.
				GameObject badRobot = Instantiate(badRobotPrefab, goodEffect.transform.position, Quaternion.identity);
				badRobot.GetComponent<SpriteRenderer>().DOFade(
					1f, 
					3).SetEase(Ease.Linear);
				
				target.SetActive(false);
			} else {
				Debug.Log("BAD CLICK");

				sManager.Play(badFXClip);
				
				// decreaseLifes returns the lives left; at zero the round is lost and the object
				// is not recorded.
				if(lifeHUD.decreaseLifes() == 0){
					canClick = false;
					Debug.Log("END GAME BAD");

					die(GameResult.LOSE);
					return;
				}
				
				alreadyClicked.Add(target);
			}
		}
	}

	/// <summary>
	/// Runs when the particle effect reports completion.
	/// </summary>
	void GoodEffectDone(ParticleSystemEvent target){
		
		if(asked >= toAsk){
			Debug.Log("END GAME GOOD");
			
			die(GameResult.WIN);
			return;
		}

		resultPartBigNumbers[0].transform.position = resultInitialPosition0;
		resultPartBigNumbers[1].transform.position = resultInitialPosition1;
		resultPartBigNumbers[2].transform.position = resultInitialPosition2;
		secondPartBigNumbers[0].transform.position = secondNumberInitialPosition;

		putQ();
	}

	void putQ(){
		asked ++;
		alreadyClicked = new List<GameObject>();

		string key = string.Empty;
		// Redraws until the pair is unused. Four values give ten unordered pairs, so fresh pairs
		// exist for ten questions.
		do{	
			firstPartBigNumber = UnityEngine.Random.Range(minNumberToAsk, maxNumberToAsk + 1);
			secondPartBigNumber = UnityEngine.Random.Range(minNumberToAsk, maxNumberToAsk + 1);

			key = firstPartBigNumber.ToString() + "_" + secondPartBigNumber.ToString();
		} while(usedPairs.Contains(key));

		usedPairs.Add(key);
		usedPairs.Add(secondPartBigNumber.ToString() + "_" + firstPartBigNumber.ToString());
		resultPartBigNumber = firstPartBigNumber * secondPartBigNumber;

		// Slot 0 holds units and slot 1 tens; for 10, tens shows 1 and units 0.
		if(firstPartBigNumber < 10){
			if(firstPartBigNumbers[1].gameObject.activeSelf){
				firstPartBigNumbers[1].gameObject.SetActive(false);
			}
			firstPartBigNumbers[0].setCurrentSpriteIndex(firstPartBigNumber);
		}else {
			if(!firstPartBigNumbers[1].gameObject.activeSelf){
				firstPartBigNumbers[1].gameObject.SetActive(true);
			}

			firstPartBigNumbers[1].setCurrentSpriteIndex(firstPartBigNumber / 10);
			firstPartBigNumbers[0].setCurrentSpriteIndex(firstPartBigNumber % 10);
		}

		if(secondPartBigNumber < 10){
			if(secondPartBigNumbers[1].gameObject.activeSelf){
				secondPartBigNumbers[1].gameObject.SetActive(false);
			}

			secondPartBigNumbers[0].setCurrentSpriteIndex(secondPartBigNumber);
		}else {
			if(!secondPartBigNumbers[1].gameObject.activeSelf){
				secondPartBigNumbers[1].gameObject.SetActive(true);
			}

			// A two-digit second factor moves its units digit 0.23 right; GoodEffectDone restores
			// the saved position.
			secondPartBigNumbers[0].transform.position = 
				new Vector3(
					secondPartBigNumbers[0].transform.position.x + 0.23f, 
					secondPartBigNumbers[0].transform.position.y, 
					0);

			secondPartBigNumbers[1].setCurrentSpriteIndex(secondPartBigNumber / 10);
			secondPartBigNumbers[0].setCurrentSpriteIndex(secondPartBigNumber % 10);
		}

		// Product digits stay hidden until the right click; only their sprites are set here.
		if(resultPartBigNumbers[2].gameObject.activeSelf){
			resultPartBigNumbers[2].gameObject.SetActive(false);
		}
		if(resultPartBigNumbers[1].gameObject.activeSelf){
			resultPartBigNumbers[1].gameObject.SetActive(false);
		}
		if(resultPartBigNumbers[0].gameObject.activeSelf){
			resultPartBigNumbers[0].gameObject.SetActive(false);
		}
		
		if(resultPartBigNumber < 100){
			if(resultPartBigNumber < 10){
				resultPartBigNumbers[0].setCurrentSpriteIndex(resultPartBigNumber);
			} else {
				resultPartBigNumbers[1].setCurrentSpriteIndex(resultPartBigNumber / 10);
				resultPartBigNumbers[0].setCurrentSpriteIndex(resultPartBigNumber % 10);
			}
		} else {
			// For 100, the hundreds slot gets 1 and tens and units get 0; for 72, slot 1 gets 7
			// and slot 0 gets 2.
			resultPartBigNumbers[2].setCurrentSpriteIndex(resultPartBigNumber / 100);

			int tensAndUnits = resultPartBigNumber % 100;

			resultPartBigNumbers[1].setCurrentSpriteIndex(tensAndUnits / 10);
			resultPartBigNumbers[0].setCurrentSpriteIndex(tensAndUnits % 10);
		}
		canClick = true;
	}
}
