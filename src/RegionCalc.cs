/*
 * Runs a two-stage map game. Start gives every map a distinct sum with a three-digit result and no
 * carry or borrow, and places the three largest results, in descending order, on consecutive maps.
 * In stage one the player selects a map and picks its result among four choices. Once every map is
 * solved the map handlers switch to stage two, where those three maps must be clicked from largest
 * result down. Wrong picks cost lives, and losing the last life ends the game.
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Sound;
using System;
using System.Collections.Generic;

public class RegionCalc : MainGameScript {

	public AudioClip clickFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public NumberDisplay BigAnswerPrefab;
	public MathMap[] allMaps;
	public SimpleSpriteSequence smallMaps;
	public CalculationDiplay currentCalc;
	public NumberDisplay[] answerChoices;
	public LifeHUD lifes;

	[ReadOnly]
	public int solvedMaps = 0;

	/// <summary>
	/// highestMapStartIndex is the first of the three largest-result maps; currentHighestMapIndex
	/// is the one stage two expects next.
	/// </summary>
	private int highestMapStartIndex = 0;
	private int currentHighestMapIndex = 0;
	private MathMap currentSelected = null;
	Randomizer nr1Random = new Randomizer(100, 999);
	Randomizer nr2Random = new Randomizer(10, 99);
	List<string> generatedCalcs = new List<string>();
	SoundClip clickFXClip;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	public bool canClick = true;


	new void Start() {
		SoundManager.reset();
		clickFXClip = SoundManager.getInstance().addSound(clickFX, "SFX");
		goodFXClip = SoundManager.getInstance().addSound(goodFX, "SFX");
		badFXClip = SoundManager.getInstance().addSound(badFX, "SFX");

		Calculation[] sortedResults = new Calculation[allMaps.Length];

		for (int i = 0; i < sortedResults.Length; i++) {
			sortedResults[i] = getCalc();
		}

		// Sorted largest result first; with six maps and start index 2, slots 2 to 4 get sorted
		// entries 0 to 2, and slots 0, 1 and 5 get entries 3 to 5.
		Array.Sort(sortedResults, compareCalc);
		// The three slots from the drawn start index must lie inside allMaps, so at least three
		// maps are needed.
		Randomizer startIndexRandom = new Randomizer(0, allMaps.Length - 3);
		int index = 0;
		Calculation[] orderedResults = new Calculation[allMaps.Length];

		highestMapStartIndex = startIndexRandom.getRandom(false);
		currentHighestMapIndex = highestMapStartIndex;
		for (int i = highestMapStartIndex; i < highestMapStartIndex + 3; i++) {
			orderedResults[i] = sortedResults[index];
			index++;
		}

		for (int i = 0; i < orderedResults.Length; i++) {
			if (orderedResults[i] == null) {
				orderedResults[i] = sortedResults[index];
				index++;
			}
		}

		for (int i = 0; i < allMaps.Length; i++) {
			allMaps[i].calc.calculation = orderedResults[i].ToString(false);
			allMaps[i].gameObject.AddComponent<MapMouseEvent>().MouseEvent += mapClickStage1;
		}

		for (int i = 0; i < answerChoices.Length; i++) {
			answerChoices[i].gameObject.AddComponent<MouseEventSystem>().MouseEvent += doChoiceClick;
		}

	}

	void doChoiceClick(GameObject target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			if (canClick) {
				if (currentSelected != null) {
					NumberDisplay choice = target.GetComponent<NumberDisplay>();

					// A correct pick hides the map's own calculation, which keeps mapClickStage1
					// from selecting it again, reveals the result and flies a copy of the answer
					// to the map.
					if (currentSelected.calc.Result == choice.number) {
						foreach (MathMap item in allMaps) {
							item.sRenderer.color = Color.white;
						}
						//Congrats								
						currentSelected.calc.gameObject.SetActive(false);
						Debug.Log("Good click");
						goodFXClip.Play();
						currentCalc.hideResult = false;
						NumberDisplay moveAnswer = Instantiate(BigAnswerPrefab, target.transform.position, Quaternion.identity);
						moveAnswer.number = choice.number;
						moveAnswer.transform.DOMove(currentSelected.flyTarget.transform.position, 1).SetEase(Ease.Linear);
						// The scale starts after the one-second move and takes 0.3 s, which is why
						// hideStuff waits 1.3 s.
						moveAnswer.transform.DOScale(currentSelected.flyTarget.transform.localScale, 0.3f).SetEase(Ease.Linear).SetDelay(1f);
						target.SetActive(false);
						canClick = false;
						StartCoroutine(hideStuff(1.3f));
					}
					else {
						// A wrong choice is hidden so it cannot be picked twice.
						if (lifes.decreaseLifes() != 0) {
							target.SetActive(false);
							Debug.Log("Bad click");
							badFXClip.Play();
						}
						else {
							canClick = false;
							die(GameResult.LOSE);
						}
					}
				}
			}
		}
	}

	IEnumerator hideStuff(float delay) {

		yield return new WaitForSeconds(delay);
		smallMaps.gameObject.SetActive(false);
		currentCalc.gameObject.SetActive(false);
		for (int i = 0; i < answerChoices.Length; i++) {
			answerChoices[i].gameObject.SetActive(false);
		}

		// After the last map is solved, the same MapMouseEvent components switch from stage one to
		// stage two.
		solvedMaps++;
		if (solvedMaps == allMaps.Length) {
			for (int i = 0; i < allMaps.Length; i++) {
				allMaps[i].gameObject.GetComponent<MapMouseEvent>().MouseEvent -= mapClickStage1;
				allMaps[i].gameObject.GetComponent<MapMouseEvent>().MouseEvent += mapClickStage2;
			}
		}
		canClick = true;
	}

	void mapClickStage2(MathMap target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			// Only white maps count, so a map already turned green is ignored.
			if (target.sRenderer.color == Color.white) {
				int index = Array.IndexOf(allMaps, target);
				if (index == currentHighestMapIndex) {
					Debug.Log("Good click!");
					target.sRenderer.color = new Color(47f / 255f, 188f / 255f, 94f / 255f);
					currentHighestMapIndex++;
					clickFXClip.Play();
					// Three correct clicks, from the start index to start index + 2, win.
					if (currentHighestMapIndex > highestMapStartIndex + 2) {
						canClick = false;
						Debug.Log("end game good!");
						die(GameResult.WIN);
					}
				}
				else {
					if (lifes.decreaseLifes() != 0) {
						badFXClip.Play();
						Debug.Log("Bad click!");
					}
					else {
						canClick = false;
						die(GameResult.LOSE);
					}
				}
			}
		}
	}

	void mapClickStage1(MathMap target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			if (canClick) {
				if (target.calc.gameObject.activeSelf) {
					if (target == currentSelected) {
						return;
					}

					foreach (MathMap item in allMaps) {
						item.sRenderer.color = Color.white;
					}
					clickFXClip.Play();
					target.sRenderer.color = Color.grey;
					int mapIndex = Array.IndexOf(allMaps, target);
					smallMaps.gameObject.SetActive(true);
					smallMaps.setCurrentSpriteIndex(mapIndex);
					currentCalc.gameObject.SetActive(true);
					// The result display is hidden before the calculation with its result is
					// shown.
					currentCalc.hideResult = true;
					currentCalc.calculation = target.calc.calculation + "=" + target.calc.Result;
					List<int> answers = new List<int>();

					answers.Add(target.calc.Result);
					// The decoys sit close to the correct result, shifted so none leaves the range
					// the displays can show; at 100 and 999 they lie all on one side.
					if (target.calc.Result == 100) {
						answers.Add(target.calc.Result + 3);
						answers.Add(target.calc.Result + 1);
						answers.Add(target.calc.Result + 2);
					}
					else if (target.calc.Result == 999) {
						answers.Add(target.calc.Result - 3);
						answers.Add(target.calc.Result - 1);
						answers.Add(target.calc.Result - 2);
					}
					else {
						answers.Add(target.calc.Result - 1);
						answers.Add(target.calc.Result + 1);
						answers.Add(target.calc.Result + 2);
					}
					// answerChoices is read by index into these four answers, so it needs no more
					// than four entries; 368 gives 368, 367, 369 and 370 before shuffling.
					ArrayUtils.randomizeList(ref answers);

					for (int i = 0; i < answerChoices.Length; i++) {
						answerChoices[i].gameObject.SetActive(true);
						answerChoices[i].number = answers[i];
					}

					currentSelected = target;

					Debug.Log(target.calc.Result);
				}
			}
		}
	}
	//sort from high to low
	int compareCalc(Calculation calc1, Calculation calc2) {
		if (calc1.nr3 == calc2.nr3) {
			return 0;
		}
		else if (calc1.nr3 < calc2.nr3) {
			return 1;
		}
		else {
			return -1;
		}
	}

	//generate random calculation
	Calculation getCalc() {
		// Redraws until the result fits, no column carries or borrows, and the text differs from
		// every earlier calculation; generatedCalcs spans all calls, so no two calls return the
		// same ToString text.
		int nr1, nr2, nr3, op;
		bool exit = false;
		Calculation calc = null;
		while (!exit) {
			exit = true;
			if (!nr1Random.randomRule.hasNumbersLeft()) {
				nr1Random.randomRule.Reset();
			}
			if (!nr2Random.randomRule.hasNumbersLeft()) {
				nr2Random.randomRule.Reset();
			}

			// Addition and subtraction are each taken with about even chance.
			op = UnityEngine.Random.Range(0f, 1) < 0.5f ? 0 : 1;

			nr1 = nr1Random.getRandom(false);
			nr2 = nr2Random.getRandom(false);
			nr3 = op == 0 ? nr1 + nr2 : nr1 - nr2;
			calc = new Calculation(nr1, nr2, nr3, op == 0);
			if (nr3 > 1000 || nr3 < 100) {
				exit = false;
			}
			if (CalculationDiplay.HasTrecerePesteOrdin(calc)) {
				exit = false;
			}
			if (generatedCalcs.Contains(calc.ToString())) {
				exit = false;
			}
		}
		generatedCalcs.Add(calc.ToString());
		return calc;

	}

}
