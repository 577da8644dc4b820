/*
 * Shows a calculation string such as 345+23 or, with HasResult, 345+23=368 on its number displays
 * and operator sprite, keeping the result and whether any column carries or borrows. Setting
 * calculation renders at once; Update, also in edit mode, renders a string edited in the inspector
 * once it looks complete.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class CalculationDiplay : MonoBehaviour {

	public bool HasResult;
	public NumberDisplay[] calcElements;
	public SpriteRenderer operatorRenderer;
	public Sprite[] operators;

	[SerializeField]
	bool _hideResult = false;
	/// <summary>
	/// Changing it re-renders so the result display is hidden or shown at once.
	/// </summary>
	public bool hideResult {
		get {
			return _hideResult;
		}
		set {
			_hideResult = value;
			RendereCalc();
		}
	}

	[ReadOnly]
	public bool hasTrecere;

	[ReadOnly]
	public bool isValid;

	[ReadOnly]
	[SerializeField]
	int _Result;

	[SerializeField]
	string _Calculation;
	public string calculation {
		get {
			return _Calculation;
		}
		// Setting OldCalculation here stops Update from rendering the same string a second time, so
		// hasTrecere is worked out here as well.
		set {
			_Calculation = value;
			OldCalculation = value;
			RendereCalc();
			hasTrecere = HasTrecerePesteOrdin();
		}
	}

	string OldCalculation;

	public int Result {
		get {
			return _Result;
		}
	}

	/// <summary>
	/// Needs three displays with a result and two without; otherwise isValid stays false and the
	/// calculation setter's HasTrecerePesteOrdin call throws. Operator sprite 0 is addition, 1
	/// subtraction.
	/// </summary>
	void RendereCalc() {
		if (HasResult && calcElements.Length < 3) {
			Debug.LogError("Someting wrong with number diplays");
			return;
		}
		if (!HasResult && calcElements.Length < 2) {
			Debug.LogError("Someting wrong with number diplays");
			return;
		}
		Calculation calc = GetCalculation(_Calculation);
		if (calc.isAddition) {
			operatorRenderer.sprite = operators[0];
		}
		else {
			operatorRenderer.sprite = operators[1];
		}
		_Result = calc.nr3;

		int[] toDisplay;
		if (HasResult) {
			toDisplay = new int[] {
			calc.nr1,
				calc.nr2,
				calc.nr3
			};
		}
		else {
			toDisplay = new int[] {
				calc.nr1,
				calc.nr2
			};
		}


		for (int i = 0; i < toDisplay.Length; i++) {
			calcElements[i].number = toDisplay[i];
		}
		if (HasResult) {
			calcElements[2].gameObject.SetActive(!hideResult);
		}

		isValid = true;
	}

	/// <summary>
	/// With HasResult, 345+23=368 gives 345, 23 and 368 from the text; without it, 345-23 computes
	/// 322.
	/// </summary>
	Calculation GetCalculation(string Calc) {
		int nr1, nr2, nr3 = 0;
		// A string holding both signs counts as addition and is split on '+', so "12-3+4" would
		// fail to parse.
		bool isAddition = _Calculation.Contains("+");
		
		string operandPart = _Calculation; 
		if (HasResult) {
			string[] split = operandPart.Split('=');
			nr3= int.Parse(split[1]);
			operandPart = split[0];
		}

		string[] calcParts = operandPart.Split(isAddition ? '+' : '-');
		nr1 = int.Parse(calcParts[0]);
		nr2 = int.Parse(calcParts[1]);
		if (!HasResult) {
			nr3 = isAddition ? nr1 + nr2 : nr1 - nr2;
		}


		return new Calculation(nr1, nr2, nr3, isAddition);
	}

	// Update is called once per frame
	void Update () {
		if (calcElements == null) {
			return;
		}
		if (calcElements.Length == 0) {
			return;
		}
		if (operators == null) {
			return;
		}
		if (operators.Length == 0) {
			return;
		}
		if (operatorRenderer == null) {
			return;
		}
		// Incomplete input such as 345+ or 345+23= is left unrendered.
		if (string.IsNullOrEmpty(calculation)) {
			return;
		}
		if (HasResult) {
			if (!calculation.Contains("=")) {
				return;
			}
			if (calculation.EndsWith("=")) {
				return;
			}
		}
		if (!calculation.Contains("+") && !calculation.Contains("-")) {
			return;
		}
		if (calculation.EndsWith("+") || calculation.EndsWith("-")) {
			return;
		}

		if (OldCalculation != calculation) {
			OldCalculation = calculation;
			RendereCalc();
			hasTrecere = HasTrecerePesteOrdin();
		}

	}

	/// <summary>
	/// Throws until RendereCalc has completed at least once.
	/// </summary>
	public bool HasTrecerePesteOrdin() {
		if (!isValid) {
			throw new Exception("Wait for first render");
		}
		return HasTrecerePesteOrdin(GetCalculation(_Calculation));

	}

	/// <summary>
	/// Both numbers are padded to the larger one's digit count and compared column by column:
	/// 345+27 has 5+7 above 9, so true; 345-23 never goes negative, so false.
	/// </summary>
	public static bool HasTrecerePesteOrdin(Calculation calc) {
		int maxLenght = calc.nr1 > calc.nr2 ? calc.nr1.ToString().Length : calc.nr2.ToString().Length;

		int[] elements1 = NumberDisplay.NumberToElements(calc.nr1, maxLenght);
		int[] elements2 = NumberDisplay.NumberToElements(calc.nr2, maxLenght);
		if (calc.isAddition) {
			for (int i = 0; i < elements1.Length; i++) {
				if (elements1[i] + elements2[i] > 9) {
					return true;
				}
			}
		}
		else {
			for (int i = 0; i < elements1.Length; i++) {
				if (elements1[i] - elements2[i] < 0) {
					return true;
				}
			}
		}

		return false;
	}
}
