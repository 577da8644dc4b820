/*
 * Shows a set of division equations, all built up front, and lets the player answer the current
 * one on a number pad. Each dividend is a tens and a units digit sprite and each divisor one
 * sprite, drawn from one shared Randomizer and redrawn until the division is exact with a
 * one-digit quotient. A correct tap locks the pad and starts GetRezultat, which fades the solved
 * operation, its result and a layer, then after 2 s reveals the next operation, moves the robot
 * and unlocks the pad while LayerIndex stays at or below 5.
 */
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

	public SimpleSpriteSequence[] LeftZeciNumbers;
	public SimpleSpriteSequence[] LeftUnitatiNumbers;
	public SimpleSpriteSequence[] RightNumbers;
	private SimpleSpriteSequence[] padNumbers;
	public SimpleSpriteSequence[] NumberResul;

	public GameObject[] hideRezultat;
	public GameObject[] DisabledOperations;
	public GameObject[] operatori;

	public GameObject[] Layers;
	public GameObject[] RobotPositions;

	private int TargetIndex;
	private int quotient;
	private int equationIndex = 0;
	private int Modulo;
	private int LayerIndex = 0;
	private int rezultatIndex = 0;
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

		// Every equation is generated here before play, one per entry of LeftZeciNumbers, so the
		// other two digit arrays must be at least that long.
		for (int i=0;i<LeftZeciNumbers.Length ;i++ )
		{
			Getnumbers(i);
		}

		padNumbers = NumPad.GetComponentsInChildren<SimpleSpriteSequence>();

		// Pad sprites are labelled by child order, and Calculate takes a collider's index in
		// PadCiliders as its digit, so both must follow the same order.
		for(int i = 0; i<padNumbers.Length; i++)
		{
			padNumbers[i].setCurrentSpriteIndex(i);
		}

		foreach (GameObject collider in PadCiliders)
		{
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

			// Each draw is preceded by a reset if the rule has run out, so all three digits come
			// from one shared sequence.
			LeftZeciNumbers[index].setCurrentSpriteIndex(NumberSequence.getRandom(false));
			
			if (!NumberSequence.randomRule.hasNumbersLeft())
			{
				NumberSequence.randomRule.Reset();		
				
			}

			LeftUnitatiNumbers[index].setCurrentSpriteIndex(NumberSequence.getRandom(false));

			if (!NumberSequence.randomRule.hasNumbersLeft())
			{
				NumberSequence.randomRule.Reset();		
				
			}
			RightNumbers[index].setCurrentSpriteIndex(NumberSequence.getRandom(false));

			int zeci = 10*(int)LeftZeciNumbers[index].CurrentSpriteIndex;
			int unitati = (int)LeftUnitatiNumbers[index].CurrentSpriteIndex;
			// The operands are read back from the sprites, e.g. tens 4, units 2 and divisor 6 give
			// 42 / 6 = 7 exactly and are kept, while 4, 3 and 6 leave 43 % 6 = 1 and all three are
			// redrawn.
			int Deimpartit = zeci+unitati;
			int Impartitor = (int)RightNumbers[index].CurrentSpriteIndex;

			Modulo = Deimpartit % Impartitor;
			quotient = Deimpartit / Impartitor;

			while (Modulo != 0 || quotient >= 10)
			{
				if (!NumberSequence.randomRule.hasNumbersLeft())
				{
					NumberSequence.randomRule.Reset();
				}
				LeftZeciNumbers[index].setCurrentSpriteIndex(NumberSequence.getRandom(false));
				
				if (!NumberSequence.randomRule.hasNumbersLeft())
				{
					NumberSequence.randomRule.Reset();		
				}
				LeftUnitatiNumbers[index].setCurrentSpriteIndex(NumberSequence.getRandom(false));
				
				if (!NumberSequence.randomRule.hasNumbersLeft())
				{
					NumberSequence.randomRule.Reset();		
				}
				RightNumbers[index].setCurrentSpriteIndex(NumberSequence.getRandom(false));
				
				zeci = 10*(int)LeftZeciNumbers[index].CurrentSpriteIndex;
				unitati = (int)LeftUnitatiNumbers[index].CurrentSpriteIndex;
				Deimpartit = zeci+unitati;
				Impartitor = (int)RightNumbers[index].CurrentSpriteIndex;
				
				Modulo = Deimpartit % Impartitor;
				quotient = Deimpartit / Impartitor;

			}
			
			UnityEngine.Debug.Log(Deimpartit+":"+Impartitor + "="+ quotient);
			
		}

	IEnumerator GetRezultat()
	{
		
		// equationIndex is still the old value here, because it is only incremented after the wait.
		Instantiate(StrechPsFx, RobotPositions[equationIndex].transform.position, Quaternion.identity);
		// CurentIndex and rezultatIndex also still refer to the solved equation here, since
		// Calculate raises them only after StartCoroutine returns at this method's first yield.
		SimpleSpriteSequence[] fadeNumbers = DisabledOperations[CurentIndex].GetComponentsInChildren<SimpleSpriteSequence>();
		SimpleSpriteSequence[] fadeRezultat = hideRezultat[rezultatIndex].GetComponentsInChildren<SimpleSpriteSequence>();
		SpriteRenderer[] operationRenderers = DisabledOperations[CurentIndex].GetComponentsInChildren<SpriteRenderer>();

		Layers[LayerIndex].GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);

		for (int i=0;i<fadeNumbers.Length;i++)
		{
			fadeNumbers[i].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		for (int i=0; i<operationRenderers.Length; i++)
		{
			operationRenderers[i].GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		for (int i=0; i<fadeRezultat.Length; i++)
		{
			fadeRezultat[i].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetEase(Ease.Linear);
		}

		
		yield return new WaitForSeconds(2);
		
		// By now CurentIndex has been raised, so this reveals the next operation rather than the
		// one just faded.
		DisabledOperations[CurentIndex].SetActive(true);

		// RobotPosIndex starts at -1, so the first solved equation moves the robot to
		// RobotPositions[0].
		Robot.transform.DOMove(RobotPositions[RobotPosIndex].transform.position, 1f, false).SetEase(Ease.Linear);
		equationIndex++;
		
		Layers[LayerIndex].SetActive(false);
		LayerIndex++;

		// The answer that logged END GAME (LayerIndex was 5) leaves the pad locked.
		foreach(GameObject padCollider in PadCiliders)
		{
			padCollider.GetComponent<BoxCollider2D>().enabled = LayerIndex <= 5;
		}
	}
	
	private void Calculate(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_CLICKED)
		{
			// No lock flag guards this handler; it relies on the pad colliders staying disabled
			// between a correct answer and GetRezultat re-enabling them.
			TargetIndex = System.Array.IndexOf(PadCiliders,target);
			// Getnumbers leaves quotient at the last equation drawn; the one shown is equationIndex.
			quotient = (int)(10 * LeftZeciNumbers[equationIndex].CurrentSpriteIndex + LeftUnitatiNumbers[equationIndex].CurrentSpriteIndex) / (int)RightNumbers[equationIndex].CurrentSpriteIndex;
			// The tapped digit is shown in the current result slot whether it is right or wrong.
			NumberResul[equationIndex].setCurrentSpriteIndex(TargetIndex);
			if (quotient == TargetIndex)
			{
				UnityEngine.Debug.Log ("Good Answer");

				foreach(GameObject padCollider in PadCiliders)
				{
					padCollider.GetComponent<BoxCollider2D>().enabled = false;
				}

				StartCoroutine (GetRezultat());
				
				hideRezultat[rezultatIndex].SetActive(true);

				rezultatIndex++;
				RobotPosIndex ++;
				CurentIndex ++;

				// LayerIndex is raised only in GetRezultat, after its wait, so here it counts
				// equations solved before this one.
				if (LayerIndex >= 5)
				{
					UnityEngine.Debug.Log ("END GAME, GOOD");
					foreach(GameObject padCollider in PadCiliders)
					{
						padCollider.GetComponent<BoxCollider2D>().enabled = false;
					}
				}

			}
			else 
			{
				UnityEngine.Debug.Log ("Bad Answer");
				// A wrong answer has no penalty and leaves the pad enabled, so the player can tap
				// again.
				hideRezultat[rezultatIndex].SetActive(true);
			}
		}
	}
}
