using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Visual;
using System.Diagnostics;
using EduUtils.Events;

public class NumbersDivision : MonoBehaviour {

	public GameObject NumPad;
	public GameObject[] PadCiliders;
	public GameObject Robot;
	public GameObject StrechPsFx;

	/// <summary>
	/// Builds equations from single digits: tens and units of the dividend plus a one-digit
	/// divisor.
	/// </summary>
	public SimpleSpriteSequence[] LeftZeciNumbers;
	public SimpleSpriteSequence[] LeftUnitatiNumbers;
	public SimpleSpriteSequence[] RightNumbers;
	private SimpleSpriteSequence[] numbers;
	public SimpleSpriteSequence[] NumberResul;

	public GameObject[] hideRezultat;
	public GameObject[] DisabledOperations;
	public GameObject[] operatori;

	public GameObject[] Layers;
	public GameObject[] RobotPositions;

	private int TargetIndex;
	private int sum;
	private int index = 0;
	private int Modulo;
	private int LayerIndex = 0;
	private int showRezultat = 0;
	private int firstIndex = 0;
	private int CurentIndex = 0;

	Randomizer NumberSequence = new Randomizer(1, 9);
	private int FirstCifra;
	private int RobotPosIndex = -1;


	void Start () {
		DoStart();
	}

	public void DoStart()
	{

		for (int i=0;i<LeftZeciNumbers.Length ;i++ )
		{
			Getnumbers(i);
		}

		int padnumbersIndex = 0;
		numbers = NumPad.GetComponentsInChildren<SimpleSpriteSequence>();

		for(int i = 0; i<numbers.Length; i++)
		{
			numbers[i].setCurrentSpriteIndex(padnumbersIndex);
			padnumbersIndex++;
		}

		foreach (GameObject collider in PadCiliders)
		{
			// AddComponent runs on every DoStart call, so each call adds another listener to every
			// pad collider.
			collider.AddComponent<MouseEventSystem>().MouseEvent += Calculate;
		}

		for (int i=0; i<DisabledOperations.Length; i++)
		{
			if (i != CurentIndex)
			{
				DisabledOperations[i].SetActive(false);
			}
		}

		for (int i=0; i<hideRezultat.Length; i++)
		{
			hideRezultat[i].SetActive(false);
		}

	}

	public void Getnumbers(int index)
		{
			if (!NumberSequence.randomRule.hasNumbersLeft())
			{
				NumberSequence.randomRule.Reset();		
				
			}

			int number = NumberSequence.getRandom(false);
			LeftZeciNumbers[index].setCurrentSpriteIndex(number);
			
			if (!NumberSequence.randomRule.hasNumbersLeft())
			{
				NumberSequence.randomRule.Reset();		
				
			}

			int number2 = NumberSequence.getRandom(false);
			LeftUnitatiNumbers[index].setCurrentSpriteIndex(number2);

			if (!NumberSequence.randomRule.hasNumbersLeft())
			{
				NumberSequence.randomRule.Reset();		
				
			}
			int number3 = NumberSequence.getRandom(false);
			RightNumbers[index].setCurrentSpriteIndex(number3);

			// The dividend is rebuilt from the shown sprites. Example: tens 7 and units 2 give 72;
			// with divisor 8 the answer is 9.
			int zeci = 10*(int)(LeftZeciNumbers[index].CurrentSpriteIndex);
			int unitati = (int)(LeftUnitatiNumbers[index].CurrentSpriteIndex);
			int Deimpartit = zeci+unitati;
			int Impartitor = (int)(RightNumbers[index].CurrentSpriteIndex);

			Modulo = Deimpartit % Impartitor;
			sum = Deimpartit / Impartitor;

			// Rerolls all three digits until the division is exact and the quotient fits on a
			// one-digit pad.
			while (Modulo != 0 || sum >= 10)
			{
				if (!NumberSequence.randomRule.hasNumbersLeft())
				{
					NumberSequence.randomRule.Reset();
				}
				number = NumberSequence.getRandom(false);
				LeftZeciNumbers[index].setCurrentSpriteIndex(number);
				
				if (!NumberSequence.randomRule.hasNumbersLeft())
				{
					NumberSequence.randomRule.Reset();		
				}
				number2 = NumberSequence.getRandom(false);
				LeftUnitatiNumbers[index].setCurrentSpriteIndex(number2);
				
				if (!NumberSequence.randomRule.hasNumbersLeft())
				{
					NumberSequence.randomRule.Reset();		
				}
				number3 = NumberSequence.getRandom(false);
				RightNumbers[index].setCurrentSpriteIndex(number3);
				
				zeci = 10*(int)(LeftZeciNumbers[index].CurrentSpriteIndex);
				unitati = (int)(LeftUnitatiNumbers[index].CurrentSpriteIndex);
				Deimpartit = zeci+unitati;
				Impartitor = (int)(RightNumbers[index].CurrentSpriteIndex);
				
				Modulo = Deimpartit % Impartitor;
				sum = Deimpartit / Impartitor;

			}
			
			UnityEngine.Debug.Log(Deimpartit+":"+Impartitor + "="+ sum);
			
		}

	/// <summary>
	/// Fades the solved equation and layer, waits two seconds, then moves the robot and re-enables
	/// the pad.
	/// </summary>
	IEnumerator GetRezultat()
	{
		
		// index is still the old value here, because it is only incremented after the wait.
		Instantiate(StrechPsFx, RobotPositions[index].transform.position, Quaternion.identity);
		SimpleSpriteSequence[] fadeNumbers = DisabledOperations[CurentIndex].GetComponentsInChildren<SimpleSpriteSequence>();
		SimpleSpriteSequence[] fadeRezultat = hideRezultat[showRezultat].GetComponentsInChildren<SimpleSpriteSequence>();
		SpriteRenderer[] num = DisabledOperations[CurentIndex].GetComponentsInChildren<SpriteRenderer>();

		Layers[LayerIndex].GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);

		for (int i=0;i<fadeNumbers.Length;i++)
		{
			fadeNumbers[i].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		for (int i=0; i<num.Length; i++)
		{
			num[i].GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		for (int i=0; i<fadeRezultat.Length; i++)
		{
			fadeRezultat[i].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		
		yield return new WaitForSeconds(2);
		
		DisabledOperations[CurentIndex].SetActive(true);

		// RobotPosIndex starts at -1 and is raised in Calculate before this line runs, so the
		// first move uses position 0.
		Robot.transform.DOMove(RobotPositions[RobotPosIndex].transform.position, 1f, false).SetEase(Ease.Linear);
		index++;
		
		Layers[LayerIndex].SetActive(false);
		LayerIndex++;

		// The answer that logged END GAME (LayerIndex was 5) leaves the pad locked.
		foreach(GameObject clickenable in PadCiliders)
		{
			clickenable.GetComponent<BoxCollider2D>().enabled = LayerIndex <= 5;
		}
	}
	
	private void Calculate(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_CLICKED)
		{
			// The collider's index in PadCiliders is taken as the tapped digit, so the array order
			// must match the pad digits.
			TargetIndex = System.Array.IndexOf(PadCiliders,target);
			// Getnumbers leaves sum at the last equation drawn; the one shown is equation index.
			sum = (int)(10 * LeftZeciNumbers[index].CurrentSpriteIndex + LeftUnitatiNumbers[index].CurrentSpriteIndex) / (int)RightNumbers[index].CurrentSpriteIndex;
			NumberResul[index].setCurrentSpriteIndex(TargetIndex);
			if (sum == ((TargetIndex)))
			{
				UnityEngine.Debug.Log ("Good Answer");

				foreach(GameObject clickdisable in PadCiliders)
				{
					clickdisable.GetComponent<BoxCollider2D>().enabled = false;
				}

				// The coroutine runs up to its first wait before the counters below change, so it
				// still fades the current equation.
				StartCoroutine (GetRezultat());
				
				hideRezultat[showRezultat].SetActive(true);

				showRezultat++;
				RobotPosIndex ++;
				CurentIndex ++;

				// LayerIndex rises only after the coroutine's two-second wait, so this check sees
				// the count from before this answer.
				if (LayerIndex >= 5)
				{
					UnityEngine.Debug.Log ("END GAME, GOOD");
					foreach(GameObject clickdisable in PadCiliders)
					{
						clickdisable.GetComponent<BoxCollider2D>().enabled = false;
					}
				}

			}
			else 
			{
				UnityEngine.Debug.Log ("Bad Answer");
				hideRezultat[showRezultat].SetActive(true);
			}
		}
	}
}
