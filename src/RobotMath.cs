/*
 * Runs a multiplication round where robots carry candidate answers. Two single-digit factors are
 * shown with a hidden product; one random robot shows the product and the rest show nearby
 * distinct wrong values. Start registers sounds and click handlers, enables each robot's Animator
 * 0.2 seconds after the previous one and calls putQ. A right click reveals the product, hides the
 * other robots and spawns an effect. When it finishes, GoodEffectDone plays the dead animation and
 * EndTurn, two seconds later, wins or restores everything and asks again. Wrong clicks cost lives
 * and end in a loss at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class RobotMath : MainGameScript
{
	public int toAsk = 6;
	public LifeHUD lifeHUD;
	public AudioClip goodFX;
	public AudioClip badFX;
	public GameObject[] robots;
	public ParticleSystemCleaner goodEffectPrefab;
	public Animator[] robotAnimators;
	/// <summary>
	/// Indexed like robots; element [1] shows the tens digit and [0] the units.
	/// </summary>
	public MultiDimensionalSpriteArray[] robotNumbers;
	public SimpleSpriteSequence firstPartBigNumber;
	public SimpleSpriteSequence secondPartBigNumber;
	public SimpleSpriteSequence[] resultPartBigNumbers;
    
	public bool canClick;

	private int asked;
	private int firstBigNumber;
	private int secondBigNumber;
	private int resultBigNumber;
	/// <summary>
	/// Products already asked, so 2×6 and 3×4 can't both appear.
	/// </summary>
	private List<int> usedNumbers;
	private List<GameObject> alreadyClicked;
	private int goodRobotIndex;
	/// <summary>
	/// Set on click and read by GoodEffectDone and EndTurn; canClick stays false meanwhile, so no
	/// click overwrites it.
	/// </summary>
	private int targetIndex;
	private Vector3 resultPartBigNumberInitialPosition;
	
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	
	// Use this for initialization
	private void Start () {
		SoundManager.reset();

		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		
		float delay = 0;
		foreach(GameObject robot in robots) {
			robot.GetOrAddComponent<MouseEventSystem>().MouseEvent += RobotClicked;
			StartCoroutine(StartRobotAnimation(robot, delay));
			delay += 0.2f;
		}
		resultPartBigNumberInitialPosition = resultPartBigNumbers[0].transform.position;
		usedNumbers = new List<int>();
		
		putQ();
	}

	IEnumerator StartRobotAnimation(GameObject robot, float waitTime){
		yield return new WaitForSeconds(waitTime);
		robot.GetComponent<Animator>().enabled = true;
	}

	void RobotClicked(GameObject target, MouseEventType type){
		if(type == MouseEventType.MOUSE_DOWN && canClick && !alreadyClicked.Contains(target)){
			targetIndex = Array.IndexOf(robots, target);
			// Number is tens*10 + units; single-digit robots have tens index 0, so a robot showing
			// 7 reads 0*10+7 = 7.
			int targetNumber = (int)robotNumbers[targetIndex][1].CurrentSpriteIndex * 10 + (int)robotNumbers[targetIndex][0].CurrentSpriteIndex;

			Debug.Log("resultBigNumber: " + resultBigNumber);
			Debug.Log("targetNumber: " + targetNumber);

			if(targetNumber == resultBigNumber){
				canClick = false;
				Debug.Log("GOOD CLICK");

				sManager.Play(goodFXClip);
				
				// A single-digit product moves 0.3 left; EndTurn restores the saved position.
				if(resultBigNumber < 10){
					resultPartBigNumbers[0].gameObject.SetActive(true);
					resultPartBigNumbers[0].transform.position = 
						new Vector3(
							resultPartBigNumbers[0].transform.position.x - 0.3f, 
							resultPartBigNumbers[0].transform.position.y, 
							0);
				}else {
					resultPartBigNumbers[1].gameObject.SetActive(true);
					resultPartBigNumbers[0].gameObject.SetActive(true);
				}

				for(int i = 0; i < robots.Length; i ++){
					if(i != targetIndex){
						robots[i].SetActive(false);
					}
				}

				ParticleSystemCleaner goodEffect = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
				goodEffect.ParticleSystemDone += GoodEffectDone;
			} else {
				Debug.Log("BAD CLICK");

				sManager.Play(badFXClip);
				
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

	void GoodEffectDone(ParticleSystemEvent target){
		// robotAnimators must follow robots' order, since targetIndex indexes both.
		robotAnimators[targetIndex].Play("dead_robot", 0);
		Invoke("EndTurn", 2);
	}

	void EndTurn(){
		robots[targetIndex].SetActive(false);
		
		if(asked >= toAsk){
			Debug.Log("END GAME GOOD");
			
			die(GameResult.WIN);
			return;
		}

		for(int i = 0; i < robots.Length; i ++){
			if(!robots[i].activeSelf){
				robots[i].SetActive(true);
			}
			
			// Tens index 0 marks a robot that putQ gave a single digit and moved 0.2 left. This
			// undoes the move before the tens index is cleared for the next question.
			if(robotNumbers[i][1].CurrentSpriteIndex == 0){
				robotNumbers[i][0].transform.position =
					new Vector3(
						robotNumbers[i][0].transform.position.x + 0.2f,
						robotNumbers[i][0].transform.position.y,
						0);
			}
			
			robotNumbers[i][1].setCurrentSpriteIndex(0);
		}

		foreach(Animator robotAnimator in robotAnimators){
			robotAnimator.Play("idle_robot", 0);
		}

		resultPartBigNumbers[0].transform.position = resultPartBigNumberInitialPosition;
		
		putQ();
	}

	void putQ(){
		asked ++;
		alreadyClicked = new List<GameObject>();

		do{	
			// Factors run 1 to 9 because the integer upper bound is excluded.
			firstBigNumber = UnityEngine.Random.Range(1, 10);
			secondBigNumber = UnityEngine.Random.Range(1, 10);
			resultBigNumber = firstBigNumber * secondBigNumber;
		} while(usedNumbers.Contains(resultBigNumber));

		usedNumbers.Add(resultBigNumber);

		firstPartBigNumber.setCurrentSpriteIndex(firstBigNumber);
		secondPartBigNumber.setCurrentSpriteIndex(secondBigNumber);

		if(resultPartBigNumbers[1].gameObject.activeSelf){
			resultPartBigNumbers[1].gameObject.SetActive(false);
		}
		if(resultPartBigNumbers[0].gameObject.activeSelf){
			resultPartBigNumbers[0].gameObject.SetActive(false);
		}
		
		if(resultBigNumber < 10){
			resultPartBigNumbers[1].setCurrentSpriteIndex(0);
			resultPartBigNumbers[0].setCurrentSpriteIndex(resultBigNumber);
		} else {
			resultPartBigNumbers[1].setCurrentSpriteIndex(resultBigNumber / 10);
			resultPartBigNumbers[0].setCurrentSpriteIndex(resultBigNumber % 10);
		}
		
		// Picks which robot carries the right answer.
		goodRobotIndex = UnityEngine.Random.Range(0, robots.Length);

		if(resultBigNumber < 10){
			if(robotNumbers[goodRobotIndex][1].gameObject.activeSelf){
				robotNumbers[goodRobotIndex][1].gameObject.SetActive(false);
			}
			
			robotNumbers[goodRobotIndex][1].setCurrentSpriteIndex(0);
			robotNumbers[goodRobotIndex][0].setCurrentSpriteIndex(resultBigNumber);

			robotNumbers[goodRobotIndex][0].transform.position =
				new Vector3(
					robotNumbers[goodRobotIndex][0].transform.position.x - 0.2f,
					robotNumbers[goodRobotIndex][0].transform.position.y,
					0);
		}else {
			if(!robotNumbers[goodRobotIndex][1].gameObject.activeSelf){
				robotNumbers[goodRobotIndex][1].gameObject.SetActive(true);
			}

			robotNumbers[goodRobotIndex][1].setCurrentSpriteIndex(resultBigNumber / 10);
			robotNumbers[goodRobotIndex][0].setCurrentSpriteIndex(resultBigNumber % 10);
		}

		int wrongNumber;
		List<int> wrongNumbers = new List<int>();
		// Wrong values run from product-10 up to, but excluding, product+10, clamped to 1..99. For
		// product 3 that gives 1 to 12; for 81, 71 to 90.
		int minRangeAdd = resultBigNumber-10;
		if(minRangeAdd < 1){
			minRangeAdd = 1;
		}
		int maxRangeAdd = resultBigNumber+10;
		if(maxRangeAdd > 99){
			maxRangeAdd = 99;
		}
		for(int i = 0; i < robots.Length; i ++){
			if(!robots[i].activeSelf){
				robots[i].SetActive(true);
			}
			
			if(i != goodRobotIndex){
				// Redraws until the value differs from the product and from wrong values already
				// used this question.
				do{
					wrongNumber = UnityEngine.Random.Range(minRangeAdd, maxRangeAdd);
				} while (wrongNumber == resultBigNumber || wrongNumber == 0 || wrongNumbers.Contains(wrongNumber));

				wrongNumbers.Add(wrongNumber);

				// Tens index 0 lets clicks read the value and EndTurn detect the 0.2 shift.
				if(wrongNumber < 10){
					if(robotNumbers[i][1].gameObject.activeSelf){
						robotNumbers[i][1].gameObject.SetActive(false);
					}
					
					robotNumbers[i][1].setCurrentSpriteIndex(0);
					robotNumbers[i][0].setCurrentSpriteIndex(wrongNumber);

					robotNumbers[i][0].transform.position =
						new Vector3(
							robotNumbers[i][0].transform.position.x - 0.2f,
							robotNumbers[i][0].transform.position.y,
							0);
				}else {
					if(!robotNumbers[i][1].gameObject.activeSelf){
						robotNumbers[i][1].gameObject.SetActive(true);
					}

					robotNumbers[i][1].setCurrentSpriteIndex(wrongNumber / 10);
					robotNumbers[i][0].setCurrentSpriteIndex(wrongNumber % 10);
				}
			}
		}
		canClick = true;
	}
}
