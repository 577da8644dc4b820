using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Sound;

/// <summary>
/// The pupil keys in the three-digit result of a sum; each correct answer adds a bullet, and once
/// every bullet is earned a moving robot must be clicked until the bullets run out.
/// </summary>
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
	public GameObject[] Bullets;
	public GameObject Robot;
	public GameObject[] RobotBottomPosition;

	SimpleSpriteSequence[] firstNumberIndex;
	SimpleSpriteSequence[] SecondNumberIndex;
	public SimpleSpriteSequence ResultNumberUnitati, ResultNumbersZeci, ResultNumbersSute;

	public GameObject[] BackWell, NumbersResult;
	public GameObject PunchSpikyFX;
	int firstIndex, SecondIndex;
	int FirstCifra, SecondCifra;
	int BoxResult, resultat;

	Randomizer fIndex = new Randomizer(100, 999);
	Randomizer sIndex = new Randomizer(10, 99);
	Randomizer operatorIndex = new Randomizer(0, 1);
	public int buletIndex = -1;
	bool unitati_active = true, zeci_active = true, sute_Active = true;

	int buletOut = 5;
	int robotIndex;
	/// <summary>
	/// Amount the robot life bar grows per hit; six hits add 1.
	/// </summary>
	float index = 1.0f / 6.0f;
	bool IsMoving = true, canClick = true;

	Randomizer robotPosIndex;

	public GameObject RobotLife, OperationObject;

	SoundClip clickFXClip;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip pockFXClip;


	new void Start() {
		SoundManager.reset();
		clickFXClip = SoundManager.getInstance().addSound(clickFX, "SFX");
		goodFXClip = SoundManager.getInstance().addSound(goodFX, "SFX");
		badFXClip = SoundManager.getInstance().addSound(badFX, "SFX");
		pockFXClip = SoundManager.getInstance().addSound(pockFX, "SFX");


		// Upper bound 6 picks among seven bottom positions; RobotBottomPosition needs that many
		// entries.
		robotPosIndex = new Randomizer(0, 6);

		DoStart();

		foreach (GameObject column in NumPadColider) {
			column.AddComponent<MouseEventSystem>().MouseEvent += SetNumbers;
		}

		Robot.AddComponent<MouseEventSystem>().MouseEvent += RobotKill;

		for (int i = 0; i < Bullets.Length; i++) {
			Bullets[i].SetActive(false);
		}
		Robot.SetActive(false);
	}

	void DoStart() {

		for (int i = 0; i < NumbersResult.Length; i++) {
			NumbersResult[i].SetActive(false);
		}

		if (!operatorIndex.randomRule.hasNumbersLeft()) {
			operatorIndex.randomRule.Reset();
		}
		int op = operatorIndex.getRandom(false);
		operators.setCurrentSpriteIndex(op);
		firstNumberIndex = operationBoxLeft.GetComponentsInChildren<SimpleSpriteSequence>();
		SecondNumberIndex = operationBoxRight.GetComponentsInChildren<SimpleSpriteSequence>();
		int index = 0;
		SimpleSpriteSequence[] sss = numPad.GetComponentsInChildren<SimpleSpriteSequence>();

		for (int i = 0; i < sss.Length; i++) {
			sss[i].setCurrentSpriteIndex(index++);
		}

		bool exit = false;
		while (!exit) {
			exit = true;
			GetFirstNumber();
			GetSecondNumber();
			// Operands are drawn until the result fits three digits and no column carries or
			// borrows. The first number's digits 1 and 2 are compared with both digits of the
			// second, lining up tens and units.
			resultat = operators.CurrentSpriteIndex == 0 ? firstIndex + SecondIndex : firstIndex - SecondIndex;
			if (resultat < 100 || resultat > 999) {
				exit = false;
			}
			else {
				// This relies on GetComponentsInChildren returning the digit sprites in hundreds,
				// tens, units order.
				int firstNr1 = (int)firstNumberIndex[1].CurrentSpriteIndex;
				int firstNr2 = (int)firstNumberIndex[2].CurrentSpriteIndex;

				int secondNr1 = (int)SecondNumberIndex[0].CurrentSpriteIndex;
				int secondNr2 = (int)SecondNumberIndex[1].CurrentSpriteIndex;
				if (operators.CurrentSpriteIndex == 0) {
					if (firstNr1 + secondNr1 >= 10 || firstNr2 + secondNr2 >= 10) {
						exit = false;
					}
				}
				else if (firstNr1 < secondNr1 || firstNr2 < secondNr2) {
					exit = false;
				}
			}
		}

		string operatorStr = operators.CurrentSpriteIndex == 0 ? "+" : "-";
		Debug.Log(firstIndex + operatorStr + SecondIndex + "=" + resultat);
	}

	private void SetNumbers(GameObject target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			int nrIndex = System.Array.IndexOf(NumPadColider, target);

			// Digits are entered right to left: units first, then tens, then hundreds.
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

			if (NumbersResult[0].activeSelf && NumbersResult[1].activeSelf && NumbersResult[2].activeSelf) {
				int unit = (int)ResultNumberUnitati.CurrentSpriteIndex;
				int ten = (int)ResultNumbersZeci.CurrentSpriteIndex;
				int hundred = (int)ResultNumbersSute.CurrentSpriteIndex;

				int hundreds = 100 * hundred;
				int tens = 10 * ten;
				int units = unit;

				BoxResult = hundreds + tens + units;

				StartCoroutine(CheckResult());

				// The numpad is disabled until CheckResult either resets the board or moves to the
				// robot phase.
				foreach (GameObject number in NumPadColider) {
					number.GetComponent<BoxCollider2D>().enabled = false;
				}

				if (resultat == BoxResult) {
					buletIndex++;
					goodFXClip.Play();
					Debug.Log("Good Answeer");
				}
				else {
					if (lifes.decreaseLifes() == 0) {
						Debug.Log("End game bad!");
						die(0);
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

	IEnumerator CheckResult() {
		yield return new WaitForSeconds(1f);

		// Reaching the last bullet index means every bullet is earned; canClick turns false, so
		// the reset below is skipped and the robot phase starts.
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


				// Invoke with delay 0 runs DoStart on a later frame rather than inside this
				// coroutine.
				Invoke("DoStart", 0);
				Bullets[buletIndex].SetActive(true);
				Bullets[buletIndex].GetComponent<SpriteRenderer>().DOFade(1, 1.5f);

			}
			else {
				// After a wrong answer the entered digits stay visible for a short moment before
				// being cleared.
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
		if (!fIndex.randomRule.hasNumbersLeft()) {
			fIndex.randomRule.Reset();
		}
		firstIndex = fIndex.getRandom(false);
		string b = firstIndex.ToString();
		char[] phrase = b.ToCharArray();
		for (int i = 0; i < b.Length; i++) {
			FirstCifra = int.Parse(phrase[i].ToString());
			firstNumberIndex[i].setCurrentSpriteIndex(FirstCifra);

		}
		return firstIndex;
	}

	// Second Number Generator
	public int GetSecondNumber() {
		if (!sIndex.randomRule.hasNumbersLeft()) {
			sIndex.randomRule.Reset();
		}
		SecondIndex = sIndex.getRandom(false);
		string b = SecondIndex.ToString();
		char[] phrase = b.ToCharArray();
		for (int i = 0; i < b.Length; i++) {
			SecondCifra = int.Parse(phrase[i].ToString());
			SecondNumberIndex[i].setCurrentSpriteIndex(SecondCifra);
		}
		return SecondIndex;
	}

	public void RobotPositions() {
		if (IsMoving) {
			if (!robotPosIndex.randomRule.hasNumbersLeft()) {
				robotPosIndex.randomRule.Reset();
			}
			robotIndex = robotPosIndex.getRandom(false);
			Robot.transform.position = RobotBottomPosition[robotIndex].transform.position;
			RobotMove();
		}
	}

	public void RobotMove() {
		// Rises to y = 1, returns to its start point, then RobotPositions jumps it to a new random
		// spot; the loop runs while IsMoving is true.
		Robot.transform.DOMove(new Vector2(Robot.transform.position.x, 1.0f), 1.0f).SetEase(Ease.Linear).OnComplete(() => {

			Robot.transform.DOMove(RobotBottomPosition[robotIndex].transform.position, 1.0f).OnComplete(RobotPositions);

		});
	}

	private void RobotKill(GameObject target, MouseEventType type) {
		if (type == MouseEventType.onClick) {
			pockFXClip.Play();
			RobotLife.transform.localScale += new Vector3(index, 0f, 0f);
			Instantiate(PunchSpikyFX, Robot.transform.position, Quaternion.identity);
			// Each hit removes a bullet, counting down from index 5; the sixth hit takes buletOut
			// below 0 and wins.
			Bullets[buletOut].SetActive(false);
			buletOut--;
			if (buletOut < 0) {
				Debug.Log("END GAME,  GOOD");
				Robot.GetComponent<PolygonCollider2D>().enabled = false;
				// Killing the tweens and clearing IsMoving ends the move loop, so the robot does
				// not respawn.
				Robot.transform.DOKill();
				IsMoving = false;
				Robot.transform.position = Vector3.zero;
				die(1);
			}
		}
	}

}
