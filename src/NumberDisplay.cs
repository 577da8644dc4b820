/*
 * Draws an integer as digit sprites, zero-padded to the renderer count with leading zeros hidden;
 * the setter renders at once and Update renders values changed in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.GameUtil;

[ExecuteInEditMode]
public class NumberDisplay : MonoBehaviour {
	public SpriteRenderer[] renderers;
	public Sprite[] numberSprites;

	[SerializeField]
	int _Number;
	/// <summary>
	/// int.MinValue differs from the stored number at start, so the first Update renders.
	/// </summary>
	int OldNumber = int.MinValue;
	public int number {
		get {
			return _Number;
		}
		set {
			_Number = value;
			OldNumber = value;
			RenderNumber();
		}
	}

	void RenderNumber() {
		if (number == 0) {
			for (int i = 0; i < renderers.Length; i++) {
				renderers[i].gameObject.SetActive(false);
			}
		}
		// With three renderers, 45 becomes 0,4,5; renderer 0 is hidden and 45 shows.
		int[] numberElements = NumberToElements(number, renderers.Length);

		if (renderers.Length < numberElements.Length) {
			Debug.LogError("Number is to large for given renderers");
			return;
		}
		int firsUsed = -1;
		for (int i = 0; i < renderers.Length; i++) {
			renderers[i].sprite = numberSprites[numberElements[i]];
			if (firsUsed == -1) {
				if (numberElements[i] != 0) {
					firsUsed = i;
				}
			}
		}
		for (int i = 0; i < renderers.Length; i++) {
			if (i < firsUsed) {
				renderers[i].gameObject.SetActive(false);
			}
			else {
				renderers[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Pads the decimal text with leading zeros to expectedLenght, so 45 with 3 gives 0,4,5; longer
	/// numbers keep all their digits.
	/// </summary>
	public static int[] NumberToElements(int number, int expectedLenght) {
		List<int> digits = new List<int>();
		string str = number.ToString();
		while (str.Length < expectedLenght) {
			str = "0" + str;
		}
		char[] digitChars = str.ToCharArray();

		for (int i = 0; i < str.Length; i++) {
			digits.Add(int.Parse(digitChars[i].ToString()));
		}

		return digits.ToArray();
	}

	// Update is called once per frame
	void Update() {
		if (renderers == null) {
			return;
		}
		if (renderers.Length == 0) {
			return;
		}
		if (numberSprites == null) {
			return;
		}
		if (numberSprites.Length == 0) {
			return;
		}
		// In the editor a zero is not rendered.
		if (number == 0) {
			if (Application.isEditor) {
				return;
			}
		}
		if (OldNumber != number) {
			OldNumber = number;
			RenderNumber();
		}
	}

}
