/*
 * Runs an arithmetic round followed by a robot-tapping finale. DoStart builds a three-digit plus
 * or minus two-digit sum whose columns need no carry or borrow. The player taps pad keys that fill
 * the answer units first, then tens, then hundreds. SetNumbers scores the third digit and starts
 * CheckResult, which either resets the pad for a new question or, once the last bullet is earned,
 * hides the sum and starts the robot bouncing. Each robot tap spends one bullet, and spending the
 * last one wins; losing every life on wrong answers loses.
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Sound;

public class CalculMatematic : MainGameScript {

	public AudioClip clickFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip pockFX;

	public LifeHUD lifes;

	public GameObject[] NumPadColider;
	public GameObject frame;
	public SimpleSpriteSequence operators;
	public GameObject numPad;
	public GameObject operationBoxLeft;
	public GameObject operationBoxRight;
	/// <summary>
	/// Filled one per correct answer through buletIndex, then emptied from index 5 down by
	/// RobotKill, so the array needs at least six entries.
	/// </summary>
	public GameObject[] Bullets;
	public GameObject Robot;
	public GameObject[] RobotBottomPosition;

	SimpleSpriteSequence[] firstNumberDigits;
	SimpleSpriteSequence[] secondNumberDigits;
	public SimpleSpriteSequence ResultNumberUnitati, ResultNumbersZeci, ResultNumbersSute;

	/// <summary>
	/// Both arrays are indexed 0 hundreds, 1 tens, 2 units; a BackWell slot is hidden while its
	/// NumbersResult digit is shown.
	/// </summary>
	public GameObject[] BackWell, NumbersResult;
	public GameObject PunchSpikyFX;
	int firstNumber, secondNumber;
	int FirstCifra, SecondCifra;
	int BoxResult, resultat;

	Randomizer firstNumberRandomizer = new Randomizer(100, 999);
	Randomizer secondNumberRandomizer = new Randomizer(10, 99);
	Randomizer operatorRandomizer = new Randomizer(0, 1);
	/// <summary>
	/// Starts at -1 so the first correct answer lights Bullets[0]; reaching Bullets.Length - 1
	/// starts the robot phase.
	/// </summary>
	public int buletIndex = -1;
	/// <summary>
	/// Each flag is true while its answer slot is still empty; SetNumbers clears them in units,
	/// tens, hundreds order.
	/// </summary>
	bool unitati_active = true, zeci_active = true, sute_Active = true;

	int buletOut = 5;
	int robotIndex;
	/// <summary>
	/// Six robot taps grow RobotLife's x scale by 1/6 each, 1.0 in total.
	/// </summary>
	float robotLifeStep = 1.0f / 6.0f;
	/// <summary>
	/// IsMoving keeps the robot's bounce loop going; canClick turns false when the robot phase
	/// starts and nothing here sets it back.
	/// </summary>
	bool IsMoving = true, canClick = true;

	Randomizer robotPosRandomizer;

	public GameObject RobotLife, OperationObject;

	SoundClip clickFXClip;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip pockFXClip;


	/// <summary>
	/// Registers the four clips after SoundManager.reset, builds the first question, then wires pad
	/// keys to SetNumbers and the robot to RobotKill; bullets and robot start hidden until answers
	/// earn them.
	/// </summary>
	new void Start() {
		SoundManager.reset();
		clickFXClip = SoundManager.getInstance().addSound(clickFX, "SFX");
		goodFXClip = SoundManager.getInstance().addSound(goodFX, "SFX");
		badFXClip = SoundManager.getInstance().addSound(badFX, "SFX");
		pockFXClip = SoundManager.getInstance().addSound(pockFX, "SFX");


		robotPosRandomizer = new Randomizer(0, 6);

		DoStart();

		foreach (GameObject key in NumPadColider) {
			key.AddComponent<MouseEventSystem>().MouseEvent += SetNumbers;
		}

		Robot.AddComponent<MouseEventSystem>().MouseEvent += RobotKill;

		for (int i = 0; i < Bullets.Length; i++) {
			Bullets[i].SetActive(false);
		}
		Robot.SetActive(false);
	}

	/// <summary>
	/// Hides the entered answer, picks the operator (sprite 0 is addition, any other subtraction),
	/// labels pad key i with digit i, then draws operands until a pair fits.
	/// </summary>
	void DoStart() {

		for (int i = 0; i < NumbersResult.Length; i++) {
			NumbersResult[i].SetActive(false);
		}

		if (!operatorRandomizer.randomRule.hasNumbersLeft()) {
			operatorRandomizer.randomRule.Reset();
		}
		int op = operatorRandomizer.getRandom(false);
		operators.setCurrentSpriteIndex(op);
		// These digit arrays must be filled before GetFirstNumber and GetSecondNumber write into
		// them.
		firstNumberDigits = operationBoxLeft.GetComponentsInChildren<SimpleSpriteSequence>();
		secondNumberDigits = operationBoxRight.GetComponentsInChildren<SimpleSpriteSequence>();
		SimpleSpriteSequence[] padDigits = numPad.GetComponentsInChildren<SimpleSpriteSequence>();

		for (int i = 0; i < padDigits.Length; i++) {
			padDigits[i].setCurrentSpriteIndex(i);
		}

		bool exit = false;
		while (!exit) {
			exit = true;
			GetFirstNumber();
			GetSecondNumber();
			// Candidates are redrawn until the result has three digits and no column carries or
			// borrows.
			resultat = operators.CurrentSpriteIndex == 0 ? firstNumber + secondNumber : firstNumber - secondNumber;
			if (resultat < 100 || resultat > 999) {
				exit = false;
			}
			else {
				// The digits are read back from the sprites just set; index 0 of the first operand
				// is its hundreds, index 0 of the second its tens. 345+27 is rejected because 5+7
				// is 12, 345-27 because 5 is below 7, while 345+23 passes with 368.
				int firstTens = (int)firstNumberDigits[1].CurrentSpriteIndex;
				int firstUnits = (int)firstNumberDigits[2].CurrentSpriteIndex;

				int secondTens = (int)secondNumberDigits[0].CurrentSpriteIndex;
				int secondUnits = (int)secondNumberDigits[1].CurrentSpriteIndex;
				if (operators.CurrentSpriteIndex == 0) {
					if (firstTens + secondTens >= 10 || firstUnits + secondUnits >= 10) {
						exit = false;
					}
				}
				else if (firstTens < secondTens || firstUnits < secondUnits) {
					exit = false;
				}
			}
		}

		string operatorStr = operators.CurrentSpriteIndex == 0 ? "+" : "-";
		Debug.Log(firstNumber + operatorStr + secondNumber + "=" + resultat);
	}

	private void SetNumbers(GameObject target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			// The digit entered is the key's position in NumPadColider, so that array must follow
			// the order DoStart labels the pad in.
			int nrIndex = System.Array.IndexOf(NumPadColider, target);

			if (unitati_active == true) {
				NumbersResult[2].SetActive(true);
				ResultNumberUnitati.setCurrentSpriteIndex(nrIndex);
				BackWell[2].SetActive(false);
				unitati_active = false;
			}
			else if (zeci_active == true) {
				NumbersResult[1].SetActive(true);
				ResultNumbersZeci.setCurrentSpriteIndex(nrIndex);
				BackWell[1].SetActive(false);
				zeci_active = false;
			}
			else if (sute_Active == true) {
				NumbersResult[0].SetActive(true);
				ResultNumbersSute.setCurrentSpriteIndex(nrIndex);
				BackWell[0].SetActive(false);
				sute_Active = false;
			}

			// All three slots filled: hundreds 3, tens 6 and units 8 read as 368.
			if (NumbersResult[0].activeSelf && NumbersResult[1].activeSelf && NumbersResult[2].activeSelf) {
				int unit = (int)ResultNumberUnitati.CurrentSpriteIndex;
				int ten = (int)ResultNumbersZeci.CurrentSpriteIndex;
				int hundred = (int)ResultNumbersSute.CurrentSpriteIndex;

				BoxResult = 100 * hundred + 10 * ten + unit;

				// The check coroutine starts and keys are disabled so no further digit can be
				// typed during its one-second wait.
				StartCoroutine(CheckResult());

				foreach (GameObject number in NumPadColider) {
					number.GetComponent<BoxCollider2D>().enabled = false;
				}

				if (resultat == BoxResult) {
					// Counted now so CheckResult, one second later, already sees the new bullet
					// index.
					buletIndex++;
					goodFXClip.Play();
					Debug.Log("Good Answeer");
				}
				else {
					// When the last life goes the game ends here; otherwise CheckResult clears the
					// slots for another try.
					if (lifes.decreaseLifes() == 0) {
						Debug.Log("End game bad!");
						die(GameResult.LOSE);
						return;
					}
					else {
						badFXClip.Play();
						Debug.Log("Bad Answeer");
					}
				}
			}
			else {
				clickFXClip.Play();
			}
		}
	}

	/// <summary>
	/// Waits one second so the entered answer stays visible, then chooses between the robot phase
	/// and the next question.
	/// </summary>
	IEnumerator CheckResult() {
		yield return new WaitForSeconds(1f);

		// Robot phase: the question, pad and frame fade out over two seconds and are deactivated,
		// and the last earned bullet fades in.
		if (buletIndex >= Bullets.Length - 1) {
			canClick = false;
			Robot.SetActive(true);
			RobotPositions();
			OperationObject.SetActive(false);
			SpriteRenderer[] spritesForDisable = numPad.GetComponentsInChildren<SpriteRenderer>();
			for (int i = 0; i < spritesForDisable.Length; i++) {
				spritesForDisable[i].GetComponent<SpriteRenderer>().DOFade(0, 2f).SetEase(Ease.Linear).OnComplete(() => {
					numPad.SetActive(false);
				});
			}
			Bullets[buletIndex].SetActive(true);
			Bullets[buletIndex].GetComponent<SpriteRenderer>().DOFade(1, 1.5f);

			SpriteRenderer[] spritesForFrameAndArrows = frame.GetComponentsInChildren<SpriteRenderer>();
			for (int i = 0; i < spritesForFrameAndArrows.Length; i++) {
				spritesForFrameAndArrows[i].GetComponent<SpriteRenderer>().DOFade(0, 2f).SetEase(Ease.Linear).OnComplete(() => {
					frame.SetActive(false);
				});
			}
		}
		else {
			Debug.Log("NOT activating robot because:" + buletIndex + "<" + (Bullets.Length - 1));
		}

		// Skipped once the robot phase has started, since canClick is then false.
		if (canClick) {
			if (resultat == BoxResult) {
				Debug.Log("Good Answeer");
				foreach (GameObject number in NumPadColider) {
					number.GetComponent<BoxCollider2D>().enabled = true;
				}
				for (int i = 0; i < BackWell.Length; i++) {
					BackWell[i].SetActive(true);
				}

				unitati_active = true;
				zeci_active = true;
				sute_Active = true;


				// DoStart hides the old answer digits itself, so only placeholders and flags are
				// reset here.
				Invoke("DoStart", 0);
				Bullets[buletIndex].SetActive(true);
				Bullets[buletIndex].GetComponent<SpriteRenderer>().DOFade(1, 1.5f);

			}
			else {
				// A wrong answer stays on screen half a second longer before the slots are
				// cleared.
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < BackWell.Length; i++) {
					BackWell[i].SetActive(true);
				}

				for (int i = 0; i < NumbersResult.Length; i++) {
					NumbersResult[i].SetActive(false);
				}

				unitati_active = true;
				zeci_active = true;
				sute_Active = true;

				foreach (GameObject number in NumPadColider) {
					number.GetComponent<BoxCollider2D>().enabled = true;
				}
			}
		}
	}


	// First Number Generator
	public int GetFirstNumber() {
		// Resets the draw pool when hasNumbersLeft reports it used up, then writes each decimal
		// digit, left to right, to the matching display; values from 100 to 999 fill three
		// displays.
		if (!firstNumberRandomizer.randomRule.hasNumbersLeft()) {
			firstNumberRandomizer.randomRule.Reset();
		}
		firstNumber = firstNumberRandomizer.getRandom(false);
		string digits = firstNumber.ToString();
		char[] digitChars = digits.ToCharArray();
		for (int i = 0; i < digits.Length; i++) {
			FirstCifra = int.Parse(digitChars[i].ToString());
			firstNumberDigits[i].setCurrentSpriteIndex(FirstCifra);

		}
		return firstNumber;
	}

	// Second Number Generator
	public int GetSecondNumber() {
		// Works like GetFirstNumber for two-digit values, tens at display 0 and units at display
		// 1.
		if (!secondNumberRandomizer.randomRule.hasNumbersLeft()) {
			secondNumberRandomizer.randomRule.Reset();
		}
		secondNumber = secondNumberRandomizer.getRandom(false);
		string digits = secondNumber.ToString();
		char[] digitChars = digits.ToCharArray();
		for (int i = 0; i < digits.Length; i++) {
			SecondCifra = int.Parse(digitChars[i].ToString());
			secondNumberDigits[i].setCurrentSpriteIndex(SecondCifra);
		}
		return secondNumber;
	}

	/// <summary>
	/// Places the robot at a random bottom point and starts one bounce; RobotMove calls back here,
	/// so the loop runs until IsMoving is false.
	/// </summary>
	public void RobotPositions() {
		if (IsMoving) {
			if (!robotPosRandomizer.randomRule.hasNumbersLeft()) {
				robotPosRandomizer.randomRule.Reset();
			}
			robotIndex = robotPosRandomizer.getRandom(false);
			Robot.transform.position = RobotBottomPosition[robotIndex].transform.position;
			RobotMove();
		}
	}

	public void RobotMove() {
		// Rises to y = 1 in one second, then returns to the same bottom point before the next
		// position is drawn.
		Robot.transform.DOMove(new Vector2(Robot.transform.position.x, 1.0f), 1.0f).SetEase(Ease.Linear).OnComplete(() => {

			Robot.transform.DOMove(RobotBottomPosition[robotIndex].transform.position, 1.0f).OnComplete(RobotPositions);

		});
	}

	/// <summary>
	/// Each tap costs one bullet, from index 5 down; after the sixth tap the robot stops, its
	/// tweens are killed and the game is won.
	/// </summary>
	private void RobotKill(GameObject target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			pockFXClip.Play();
			RobotLife.transform.localScale += new Vector3(robotLifeStep, 0f, 0f);
			Instantiate(PunchSpikyFX, Robot.transform.position, Quaternion.identity);
			Bullets[buletOut].SetActive(false);
			buletOut--;
			if (buletOut < 0) {
				Debug.Log("END GAME,  GOOD");
				Robot.GetComponent<PolygonCollider2D>().enabled = false;
				Robot.transform.DOKill();
				IsMoving = false;
				Robot.transform.position = Vector3.zero;
				die(GameResult.WIN);
			}
		}
	}

}
