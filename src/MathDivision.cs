/*
 * Runs a division quiz: each round shows a dividend and a one-digit divisor whose exact quotient
 * is a single digit, and the player taps that digit on a pad. A correct tap locks the pad and
 * starts the wait coroutine, which fades the solved equation and one layer, moves the robot and
 * schedules DoStart for the next equation. eqIndex, resIndex and indexPosition advance together
 * per solved equation and pick the scene objects used.
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;
using System.Collections.Generic;

public class MathDivision : MainGameScript
{
    public AudioClip goodFX;
	public AudioClip badFX;
	public LifeHUD lifes;
	public GameObject[] FirstNumberEquations;
	public GameObject[] SecondNumberEquations;
	public SimpleSpriteSequence[] RezultatIndex;
	private SimpleSpriteSequence[] FirstNumber;
	private SimpleSpriteSequence[] secondNumber;
	public GameObject numberPad;
	private SimpleSpriteSequence[] padSprites;
	private SimpleSpriteSequence[] operandSprites;
	public GameObject[] padColliders;
	public GameObject[] RezultatNumbers;
	public GameObject[] operand;
	private SpriteRenderer[] allOperators;
	public GameObject[] layers;
	public GameObject[] RobotPosition;
	public GameObject Robot;
	public GameObject StrechFX;
	
	private int quotient;
	private int dividend;
	private int divisor;
	private int FirstCifra;
	private int eqIndex = 0;
	private int padDigit = 0;
	private int resIndex = 0;
	private int layerIndex = 0;
	private int indexPosition = -1;

	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private List<GameObject> badClicks;

	private bool CanClick = true;

	Randomizer dividendRandom = new Randomizer(10, 99);
	Randomizer divisorRandom = new Randomizer(1, 9);
	
	void Start()
	{
		SoundManager.reset();
		goodFXClip = SoundManager.getInstance().addSound(goodFX, "SFX");
		badFXClip = SoundManager.getInstance().addSound(badFX, "SFX");

		padSprites = numberPad.GetComponentsInChildren<SimpleSpriteSequence>();
		foreach (SimpleSpriteSequence padSprite in padSprites)
		{
			// Pad sprites are labelled 0, 1, 2 and so on in child order, and setValue uses a
			// collider's position in padColliders as its digit, so both arrays must follow the
			// same order.
			padSprite.setCurrentSpriteIndex(padDigit);
			padDigit++;
		}

		foreach (GameObject collider in padColliders)
		{
			collider.GetOrAddComponent<MouseEventSystem>().MouseEvent += setValue;
		}

		for (int i=0; i<operand.Length; i++)
		{
			if (i != eqIndex)
			{
				operand[i].SetActive(false);
			}
		}

		for (int i=0; i<RezultatNumbers.Length; i++)
		{
			RezultatNumbers[i].SetActive(false);
		}
		DoStart();
	}

	public void DoStart()
	{
		badClicks = new List<GameObject>();
		operand[eqIndex].SetActive(true);
		FirstNumber = FirstNumberEquations[eqIndex].GetComponentsInChildren<SimpleSpriteSequence>();
		secondNumber = SecondNumberEquations[eqIndex].GetComponentsInChildren<SimpleSpriteSequence>();
		operandSprites = operand[eqIndex].GetComponentsInChildren<SimpleSpriteSequence>();
		GetFirstNumber();
		GetSecondNumber();
		int mod = dividend % divisor;
		quotient = dividend / divisor;
		// Redraw both numbers until the division is exact with a one-digit quotient, e.g. 72 and 8
		// give 9 and are kept, while 73 and 8 leave 1 and 70 and 7 give 10, so those are redrawn.
		while (mod != 0 || quotient>=10)
		{
			GetFirstNumber();
			GetSecondNumber();
			mod = dividend % divisor;
			quotient = dividend / divisor; 
		}
		print(dividend +"/"+ divisor + "=" + quotient);
	}



	IEnumerator wait()
	{
		
		if (layerIndex >=5)
		{
			CanClick = false;
		}

		allOperators = operand[eqIndex].GetComponentsInChildren<SpriteRenderer>();
		Instantiate(StrechFX, RobotPosition[eqIndex].transform.position, Quaternion.identity);

		for (int i=0;i<operandSprites.Length;i++)
		{
			operandSprites[i].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}
		RezultatIndex[eqIndex].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);

		for (int i=0; i<allOperators.Length; i++)
		{
			allOperators[i].GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		layers[layerIndex].GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);

		// The fades run 1.5 s; the robot moves after 1 s, Invoke builds the next equation 1 s
		// after that, and the pad unlocks 2 s after the robot move.
		yield return new  WaitForSeconds(1f);
		
		// indexPosition starts at -1 and setValue has already raised it, so the first solved
		// equation sends the robot to RobotPosition[0].
		Robot.transform.DOMove(RobotPosition[indexPosition].transform.position, 1f, false).SetEase(Ease.Linear);
		
		if (CanClick)
		{
			Invoke("DoStart", 1f);
		}
		
		layers[layerIndex].SetActive(false);
		layerIndex++;
		yield return new  WaitForSeconds(2f);
		foreach(GameObject padCollider in padColliders)
		{
			padCollider.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	private void setValue(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_CLICKED && CanClick)
		{
			int tappedDigit = System.Array.IndexOf(padColliders, target);
			RezultatIndex[resIndex].setCurrentSpriteIndex(tappedDigit);
			if (quotient == tappedDigit)
			{
				foreach(GameObject padCollider in padColliders)
				{
					padCollider.GetComponent<BoxCollider2D>().enabled = false;
				}
				Debug.Log("Good Click");
				// StartCoroutine runs wait up to its first yield at once, so that part still sees
				// the solved equation's eqIndex; the increments below are what the robot move and
				// the next DoStart use.
				StartCoroutine(wait());

				RezultatNumbers[eqIndex].SetActive(true);		
				eqIndex++;
				resIndex ++;
				indexPosition ++;

				// layerIndex grows only inside wait, after a delay, so it counts equations solved
				// before this one; the win fires on the correct tap made once five layers are
				// gone.
				if (layerIndex >=5)
				{
					Debug.Log ("END GAME, GOOD");
					die(GameResult.WIN);
					eqIndex = 0;
					resIndex = 0;
					layerIndex =0;
					CanClick = false;
				}
				else{goodFXClip.Play();}
			}
			else if (!badClicks.Contains(target))
			{
				// badClicks is emptied in DoStart, so repeated taps on the same wrong digit cost
				// only one life per equation.
				if (lifes.decreaseLifes() == 0)
				{
					die(GameResult.LOSE);
				}
				else
				{
					badFXClip.Play();
					badClicks.Add (target);
					Debug.Log ("Bad Click");
				}				
			}
		}
	}

	public int GetFirstNumber()
	{
		if (!dividendRandom.randomRule.hasNumbersLeft())
		{
			dividendRandom.randomRule.Reset();
		}
		dividend = dividendRandom.getRandom(false);
		// Each decimal digit goes to the next sprite left to right, e.g. 72 puts 7 in
		// FirstNumber[0] and 2 in FirstNumber[1].
		string currentNumber = dividend.ToString();
		char[] digits = currentNumber.ToCharArray();
		for (int i=0; i<currentNumber.Length; i++)
		{
			FirstCifra = int.Parse(digits[i].ToString());
			FirstNumber[i].setCurrentSpriteIndex(FirstCifra);
		}
		return dividend;
	}
	
	public int GetSecondNumber()
	{	
		if (!divisorRandom.randomRule.hasNumbersLeft())
		{
			divisorRandom.randomRule.Reset();
		}
		divisor = divisorRandom.getRandom(false);
		string currentNumber = divisor.ToString();
		char[] digits = currentNumber.ToCharArray();
		for (int i=0; i<currentNumber.Length; i++)
		{
			FirstCifra = int.Parse(digits[i].ToString());
			secondNumber[i].setCurrentSpriteIndex(FirstCifra);
		}
		return divisor;

	}
}
