/*
 * Runs a multiplication matching game. Start makes one round of data per left card: a pair of
 * distinct factors from 1 to 9, not used before in either order, shown on a left card and swapped
 * on a right card. The product goes to a left and a right robot slot that share one background. A
 * round is won by locking four items with the same product: a left number card, a right number
 * card, a left robot background and a right robot background. The four click handlers share the
 * index trackers, the can-click flags and the rejected list; the first pick is free, and each
 * later pick must match by product or it costs a life. CheckIfAllSelected closes a full set, and
 * GoodEffectDone either ends the game or reopens input through putQ.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using DG.Tweening;
using System;


/// <summary>
/// Inherits die, which the handlers call with GameResult.LOSE when lives run out and GoodEffectDone
/// calls with GameResult.WIN.
/// </summary>
public class PowerRangersMath : MainGameScript {

	/// <summary>
	/// decreaseLifes on this HUD is called once per rejected pick.
	/// </summary>
	public LifeHUD lifeHUD;

	/// <summary>
	/// Registered with the sound manager in Start under the "SFX" group; the handlers play the
	/// returned SoundClip handles, not these assets.
	/// </summary>
	public AudioClip goodFX;
	public AudioClip badFX;
	
	// Effects
	public ParticleSystemCleaner goodEffectPrefab;

	// Game data
	public GameObject[] leftNumbersParents;
	/// <summary>
	/// Clickable right number cards; a card's slot is its index in this array, found with
	/// Array.IndexOf.
	/// </summary>
	public GameObject[] rightNumbersParents;
	/// <summary>
	/// Clickable robot backgrounds. Index i here is the robot whose product sits in
	/// robotLeftNumbers[i] and whose part sprite is robotLeftParts[i].
	/// </summary>
	public GameObject[] leftBgs;
	public GameObject[] rightBgs;
	/// <summary>
	/// Each entry holds four digit sprites for a card: 0 and 1 are the factors, 2 is the product's
	/// tens and 3 its units. The product digits stay hidden until the card is matched.
	/// </summary>
	public MultiDimensionalSpriteArray[] leftNumbers;
	public MultiDimensionalSpriteArray[] rightNumbers;
	/// <summary>
	/// Robot product digits: 0 is tens, 1 is units. Start gives robotLeftNumbers[i] and
	/// robotRightNumbers[i] the same product.
	/// </summary>
	public MultiDimensionalSpriteArray[] robotLeftNumbers;
	public MultiDimensionalSpriteArray[] robotRightNumbers;
	/// <summary>
	/// Start sets robotLeftBgs[i] and robotRightBgs[i] to the same background sprite, so the two
	/// robots of one product look alike.
	/// </summary>
	public SimpleSpriteSequence[] robotLeftBgs;
	public SimpleSpriteSequence[] robotRightBgs;
	/// <summary>
	/// Switched to sprite 1 for the two robots of a completed set.
	/// </summary>
	public SimpleSpriteSequence[] robotLeftParts;
	public SimpleSpriteSequence[] robotRightParts;
	
	private bool npcLeft;

	/// <summary>
	/// Start draws the card slot from the first randomizer, the robot slot from the second and the
	/// background sprite from the third.
	/// </summary>
	private Randomizer rndLeftNumber;
	private Randomizer rndRobotLeftNumbers;
	private Randomizer rndBG;

	/// <summary>
	/// Highlight tint for chosen items; it is reset to white when an item is dropped or faded.
	/// </summary>
	public Color clickedColor;
	private List< int > usedNumbers;
	private List<GameObject> alreadyClicked;

	/// <summary>
	/// Global input gate. It is false while the success effect plays and after the game ends; putQ
	/// sets it true.
	/// </summary>
	public bool canClick;
	
	/// <summary>
	/// Number of completed sets; GoodEffectDone compares it with the number of left cards.
	/// </summary>
	private int score ;

	/// <summary>
	/// Distance the units digit moves left when a product has one digit, taking the place of the
	/// hidden tens digit.
	/// </summary>
	public float singleNumberMoveDistance = 0.5f;

	// Selection trackers 
	private int leftNumberClickIndex = -1;
	/// <summary>
	/// Each tracker holds the chosen item's index in its array, or -1 when nothing of that kind is
	/// chosen. GoodEffectDone returns all four to -1.
	/// </summary>
	private int rightNumberClickIndex = -1;
	private int leftBgClickIndex = -1;
	private int rightBgClickIndex = -1;

	/// <summary>
	/// A flag turns false once its kind of item is locked into the current set. CheckIfAllSelected
	/// needs all four to be false before it closes the set.
	/// </summary>
	private bool canLeftNumberClick = true;
	private bool  canRightNumberClick = true;
	private bool canLeftBgClick = true;
	private bool canRightBgClick =true;
	
	// Sound
	private SoundManager sManager;   
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	
	/// <summary>
	/// Order matters: handlers subscribe first, then the round data is dealt, and putQ runs last to
	/// create alreadyClicked and turn input on.
	/// </summary>
	void Start () {
		SoundManager.reset ();
		
		sManager = SoundManager.getInstance ();
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		
		// Every left card shares one handler, which finds the card that was clicked with
		// Array.IndexOf on the target.
		foreach (GameObject go in leftNumbersParents) {
			go.GetOrAddComponent< MouseEventSystem > ().MouseEvent += LeftNumberClicked;
		}

		foreach (GameObject go in rightNumbersParents) {
			go.GetOrAddComponent< MouseEventSystem > ().MouseEvent += RightNumberClicked;
		}

		foreach (GameObject go in leftBgs) {
			go.GetOrAddComponent< MouseEventSystem > ().MouseEvent += LeftBgClick;
		}
		
		foreach (GameObject go in rightBgs) {
			go.GetOrAddComponent< MouseEventSystem > ().MouseEvent += RightBgClick;
		}
		  
		rndLeftNumber = new Randomizer (leftNumbers);
		rndRobotLeftNumbers = new Randomizer (robotLeftNumbers);
		rndBG = new Randomizer (robotLeftBgs);


		// Working values reused on each pass of the dealing loop below.
		int leftIndex;
		int factor1, factor2, product;
		int bgIndex;
		string pair1 = string.Empty;
		string pair2 = string.Empty;
		// usedRightIndexes keeps right slots already dealt; usedPairs keeps keys of the form
		// "a_b_p" for pairs already dealt.
		List<int> usedRightIndexes = new List<int> ();
		List<string> usedPairs = new List<string> ();
		for (int i = 0; i < leftNumbers.Length; i++) {
			
			// left data
			leftIndex = rndLeftNumber.getRandom (false);
			// Redraws until the factors differ and neither order of the pair has been dealt.
			// Integer Random.Range excludes its upper bound, so factors run from 1 to 9 and the
			// product is at most 72 (9 x 8), always one or two digits.
			do { 
				
				factor1 = UnityEngine.Random.Range (1, 10);
				factor2 = UnityEngine.Random.Range (1, 10);
				
				// Distinct pairs can still share a product, for example 2 x 6 and 3 x 4 both give
				// 12. Every check in the handlers compares products only, so any card or robot
				// showing 12 is accepted.
				product = factor1 * factor2;
				// Example: 3 and 7 give "3_7_21" and "7_3_21". Only the first is stored, and the
				// loop condition tests both forms against it.
				pair1 = factor1.ToString () + "_" + factor2.ToString () + "_" + product.ToString ();
				pair2 = factor2.ToString () + "_" + factor1.ToString () + "_" + product.ToString ();
				
				
			} while(usedPairs.Contains (pair1)||usedPairs.Contains (pair2)|| factor1 == factor2);
				
				
			usedPairs.Add (pair1);
				
				
			leftNumbers [leftIndex] [0].setCurrentSpriteIndex (factor1);
			leftNumbers [leftIndex] [1].setCurrentSpriteIndex (factor2);
				
			// Both product digits start hidden; a matching pick in a handler shows them again.
			leftNumbers [leftIndex] [2].gameObject.SetActive (false);
			leftNumbers [leftIndex] [3].gameObject.SetActive (false);
				
			// Example: 2 x 3 = 6 leaves the tens sprite unset and moves the units digit left,
			// showing 6. 4 x 7 = 28 sets tens to 2 and units to 8.
			if (product < 10) {
				leftNumbers [leftIndex] [3].transform.position = new Vector3 (leftNumbers [leftIndex] [3].transform.position.x - singleNumberMoveDistance, leftNumbers [leftIndex] [3].transform.position.y, 0);
			} else {
				leftNumbers [leftIndex] [2].setCurrentSpriteIndex (product / 10);
			}
				
			leftNumbers [leftIndex] [3].setCurrentSpriteIndex (product % 10);
			
			// The robot slot is drawn separately from the card slot, so a product's robot position
			// does not depend on its card position.
			int robotIndex = rndRobotLeftNumbers.getRandom (false);
				
			// A single-digit product hides the robot's tens digit, and the handlers read that
			// digit as zero.
			if (product < 10) {
				robotLeftNumbers [robotIndex] [0].gameObject.SetActive (false);
				robotLeftNumbers [robotIndex] [1].transform.position = new Vector3 (robotLeftNumbers [robotIndex] [1].transform.position.x - singleNumberMoveDistance, robotLeftNumbers [robotIndex] [1].transform.position.y, 0);
			} else {
				robotLeftNumbers [robotIndex] [0].setCurrentSpriteIndex (product / 10);
			}
				
			robotLeftNumbers [robotIndex] [1].setCurrentSpriteIndex (product % 10);
				
			bgIndex = rndBG.getRandom (false);
			robotLeftBgs [robotIndex].setCurrentSpriteIndex (bgIndex);
			
			// The right robot at the same index gets the same product as the left robot, so robot
			// pair i always shares one product.
			if (product < 10) {
				robotRightNumbers [robotIndex] [0].gameObject.SetActive (false);
				robotRightNumbers [robotIndex] [1].transform.position = new Vector3 (robotRightNumbers [robotIndex] [1].transform.position.x - singleNumberMoveDistance, robotRightNumbers [robotIndex] [1].transform.position.y, 0);
			} else {
				robotRightNumbers [robotIndex] [0].setCurrentSpriteIndex (product / 10);
			}
		
			robotRightNumbers [robotIndex] [1].setCurrentSpriteIndex (product % 10);
				
			robotRightBgs [robotIndex].setCurrentSpriteIndex (bgIndex);
			
	 		int rightIndex;
			// Picks a right slot that is still free. On every pass but the last, the slot must
			// also differ from leftIndex, so the two cards of a pair do not share a slot index; on
			// the last pass that rule is dropped and the one free slot is accepted even if it
			// equals leftIndex.
			do {
				rightIndex = UnityEngine.Random.Range (0, rightNumbers.Length);
			} while((i < leftNumbers.Length - 1 && rightIndex == leftIndex) || usedRightIndexes.Contains (rightIndex));
				
			usedRightIndexes.Add (rightIndex);


			// The right card shows the factors swapped (factor2 x factor1) with the same product, so
			// matching is done by product, not by factor order.
			rightNumbers [rightIndex] [0].setCurrentSpriteIndex (factor2);
			rightNumbers [rightIndex] [1].setCurrentSpriteIndex (factor1);
		
			rightNumbers [rightIndex] [2].gameObject.SetActive (false);
			rightNumbers [rightIndex] [3].gameObject.SetActive (false);
		

			if (product < 10) {
				rightNumbers [rightIndex] [3].transform.position = new Vector3 (rightNumbers [rightIndex] [3].transform.position.x - singleNumberMoveDistance, rightNumbers [rightIndex] [3].transform.position.y, 0);
			} else {
				rightNumbers [rightIndex] [2].setCurrentSpriteIndex (product / 10);
			}
					
			rightNumbers [rightIndex] [3].setCurrentSpriteIndex (product % 10);
		
		}

		// Creates the rejected list and enables clicks; no click is handled before this runs.
		putQ ();

	}

	
	/// <summary>
	/// Handles a left number card. With a background chosen, the card must match that background's
	/// robot, or the chosen right card when there is one. With no background chosen, the card
	/// becomes the new first pick.
	/// </summary>
	void LeftNumberClicked (GameObject target, MouseEventType type) {
		if ( type == MouseEventType.MOUSE_CLICK ) {
			if(canClick && canLeftNumberClick && !alreadyClicked.Contains (target)){
				// we left click one number without another numbers clicked by right
				// so if any numers is clicked before we clear that check and put the new clicked number 
				// also if there is any bg clicked by left or by right we check that number that for the number wich is already clicked 
				// if this numbers match we put the new clicked number if not we light the fail effect 
				
				if(leftNumberClickIndex > -1 && leftBgClickIndex == -1 && rightBgClickIndex == -1){
					// With no background chosen, the earlier left card is only a first pick: its
					// highlight is cleared here and its index is overwritten below.
					leftNumbersParents[leftNumberClickIndex].GetComponent<SpriteRenderer>().color = Color.white; 
				}
				
				// A lone right card is dropped, because two number cards can only be paired once a
				// background has been chosen.
				if(rightNumberClickIndex > -1 && leftBgClickIndex == -1 && rightBgClickIndex == -1){
					rightNumbersParents[rightNumberClickIndex].GetComponent<SpriteRenderer>().color = Color.white;
					rightNumberClickIndex = -1;
					canRightNumberClick = true;
				}
					
				int index = Array.IndexOf (leftNumbersParents, target);
				
				
				// if first number is clicked by left and any bg is selected
				if(leftBgClickIndex > -1 || rightBgClickIndex > -1){
					if(rightNumberClickIndex == -1){
						
						// When both backgrounds are chosen, the left one is used. Both robots at
						// one index hold the same product, and both backgrounds are only chosen
						// after they have matched.
						MultiDimensionalSpriteArray [] sel = (leftBgClickIndex > -1 ? robotLeftNumbers : robotRightNumbers);
						int selectedIndex =  (leftBgClickIndex > -1 ? leftBgClickIndex : rightBgClickIndex);
						
						int robotProduct = 0;
						// Here the robot's tens counts only while that digit is shown. Example:
						// shown tens 2 and units 8 give 28; hidden tens and units 6 give 6.
						if(sel[selectedIndex][0].gameObject.activeSelf){
							robotProduct = (int)sel[selectedIndex][0].CurrentSpriteIndex * 10;
						}
						
						robotProduct += (int)sel[selectedIndex][1].CurrentSpriteIndex;
						
						
						int cardProduct = 0;
						// Card digits are hidden until a match, so the card's tens digit is read
						// by sprite index rather than by whether it is visible.
						if(leftNumbers[index][2].CurrentSpriteIndex > 0){
							cardProduct = (int)leftNumbers[index][2].CurrentSpriteIndex * 10;
						}
						
						cardProduct += (int)leftNumbers[index][3].CurrentSpriteIndex;
						
						
						// On a match the card joins the set, and the chosen background's flag
						// locks too, because the card has now confirmed it.
						if(robotProduct == cardProduct){
							
							leftNumberClickIndex = index;
							
							target.GetComponent<SpriteRenderer>().color = clickedColor;
							
							if(leftBgClickIndex > -1){
								canLeftNumberClick = false;
								canLeftBgClick = false;
							}
							
							if(rightBgClickIndex > -1){
								canLeftNumberClick = false;
								canRightBgClick = false;
							}

						

							Debug.Log ("GOOD CLICK");
							
							// Trigger success effects       
							sManager.Play (goodFXClip);

							leftNumberClickIndex = index;
							
							target.GetComponent<SpriteRenderer>().color = clickedColor; 
							
							// The tens digit is shown only when it is nonzero, so a single-digit
							// product keeps a blank tens place.
							if(leftNumbers[leftNumberClickIndex][2].CurrentSpriteIndex > 0){
								leftNumbers[leftNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							leftNumbers[leftNumberClickIndex][3].gameObject.SetActive (true);
							
							canLeftNumberClick = false;
							
							// rightNumberClickIndex is -1 on this path. CheckIfAllSelected only
							// uses the indexes once all four flags are false.
							CheckIfAllSelected( index, rightNumberClickIndex, target.transform.position );
						}
						else
						{
							
							Debug.Log ("BAD CLICK");
							
							// Trigger failure effects      
							sManager.Play (badFXClip);
							
							// decreaseLifes returns the lives left. At zero, input stops and
							// die(GameResult.LOSE) ends the game. The return skips the alreadyClicked
							// bookkeeping because the game is over.
							if(lifeHUD.decreaseLifes() == 0){
								canClick = false;
								Debug.Log ("END GAME BAD");
								die (GameResult.LOSE); // end game callback on bad
								return;
							}
							
							// A card picked wrongly is ignored while this choice stands, so the
							// same mistake can cost a life only once. A new first choice clears this list.
							alreadyClicked.Add (target);
						}
						
						return;
					}
					
					
					// calculate if number is equal with the right number 
					int leftProduct = 0;
					// Reached with a background and a right card already chosen; the left card
					// must give the same product as the right card.
					if(leftNumbers[index][2].CurrentSpriteIndex > 0){
						leftProduct = (int)leftNumbers[index][2].CurrentSpriteIndex * 10;
					}
					
					leftProduct += (int)leftNumbers[index][3].CurrentSpriteIndex;
					
					
					int rightProduct = 0;
					if(rightNumbers[rightNumberClickIndex][2].CurrentSpriteIndex > 0){
						rightProduct = (int)rightNumbers[rightNumberClickIndex][2].CurrentSpriteIndex * 10;
					}
					
					rightProduct += (int)rightNumbers[rightNumberClickIndex][3].CurrentSpriteIndex;
					
					if(leftProduct == rightProduct){
						

						Debug.Log ("GOOD CLICK");
						
						// Trigger success effects       
						sManager.Play (goodFXClip);


						leftNumberClickIndex = index;
						
						target.GetComponent<SpriteRenderer>().color = clickedColor; 
						
						if(leftNumbers[leftNumberClickIndex][2].CurrentSpriteIndex > 0){
							leftNumbers[leftNumberClickIndex][2].gameObject.SetActive (true);
						}
						
						leftNumbers[leftNumberClickIndex][3].gameObject.SetActive (true);
						
						canLeftNumberClick = false;
						
						// When a right card and both backgrounds are already locked, this match
						// clears the last flag and completes the set.
						CheckIfAllSelected( index, rightNumberClickIndex, target.transform.position );
					}
					else
					{
						if(leftBgClickIndex > -1 || rightBgClickIndex > -1){											
							
							Debug.Log ("BAD CLICK");
							
							// Trigger failure effects      
							sManager.Play (badFXClip); 
							sManager.Play (badFXClip); 
							
							// This follows the same life rule as the first mismatch branch.
							if(lifeHUD.decreaseLifes() == 0){
								canClick = false;
								Debug.Log ("END GAME BAD");
								die (GameResult.LOSE); // end game callback on bad
								return;
							}
							
							alreadyClicked.Add (target);
						}
					}
					
					
					
				}
				
				// if this is the first click for the first number
				else
				{
					
					// if we check only by left couple, but we have allready clicked number
					if(leftNumberClickIndex > -1){
						// The click is ignored when a left card is already chosen and either
						// background flag is locked.
						if(canLeftBgClick == false || canRightBgClick == false) return;
						
					}
					
					alreadyClicked.Clear ();
					leftNumberClickIndex = index;
					
					target.GetComponent<SpriteRenderer>().color = clickedColor; 
					
					if(leftBgClickIndex > -1){
						canLeftNumberClick = false;
						canLeftBgClick = false;
					}
					
					if(rightBgClickIndex > -1){
						canLeftNumberClick = false;
						canRightBgClick = false;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Mirrors LeftNumberClicked with the sides swapped. A right card is checked against the chosen
	/// background's robot, or against the chosen left card when there is one, and otherwise becomes
	/// the first pick.
	/// </summary>
	void RightNumberClicked (GameObject target, MouseEventType type) {
		if ( type == MouseEventType.MOUSE_CLICK ) {
			if(canClick && canRightNumberClick && !alreadyClicked.Contains (target)){
				// we right click one number without another numbers clicked by left
				// so we check if any numers is clicked before and we clear that or if any bg is clicked by left or right we check that number that for the number wich is already clicked 
				// if this numbers match we put the new clicked number or we light the fail effect 
				
				if(rightNumberClickIndex > -1 && leftBgClickIndex == -1 && rightBgClickIndex == -1){
					// With no background chosen, an earlier right card is only a first pick and
					// loses its highlight.
					rightNumbersParents[rightNumberClickIndex].GetComponent<SpriteRenderer>().color = Color.white; 
				}
				
				// A lone left card is dropped, because two number cards can only be paired once a
				// background has been chosen.
				if(leftNumberClickIndex > -1 && leftBgClickIndex == -1 && rightBgClickIndex == -1){
					leftNumbersParents[leftNumberClickIndex].GetComponent<SpriteRenderer>().color = Color.white; 
					leftNumberClickIndex = -1;
					canLeftNumberClick = true;
				}
					
				int index = Array.IndexOf(rightNumbersParents, target);
					
				
				if(leftBgClickIndex > -1 || rightBgClickIndex > -1){
					if(leftNumberClickIndex == -1){


						MultiDimensionalSpriteArray [] sel = (leftBgClickIndex > -1 ? robotLeftNumbers : robotRightNumbers);
						int selectedIndex =  (leftBgClickIndex > -1 ? leftBgClickIndex : rightBgClickIndex);
						
						int robotProduct = 0;
						// Unlike in LeftNumberClicked, the robot's tens digit here counts when its
						// sprite index is above zero, not by whether the digit is shown.
						if(sel[selectedIndex][0].CurrentSpriteIndex > 0){
							robotProduct = (int)sel[selectedIndex][0].CurrentSpriteIndex * 10;
						}
						
						robotProduct += (int)sel[selectedIndex][1].CurrentSpriteIndex;
						
						
						int cardProduct = 0;
						if(rightNumbers[index][2].CurrentSpriteIndex > 0){
							cardProduct = (int)rightNumbers[index][2].CurrentSpriteIndex * 10;
						}
						
						cardProduct += (int)rightNumbers[index][3].CurrentSpriteIndex;
						
						
						// On a match the card and the chosen background both lock into the set.
						if(robotProduct == cardProduct){
							
							rightNumberClickIndex = index;
							
							target.GetComponent<SpriteRenderer>().color = clickedColor;
							
							if(leftBgClickIndex > -1){
								canRightNumberClick = false;
								canLeftBgClick = false;
							}
							
							if(rightBgClickIndex > -1){
								canRightNumberClick = false;
								canRightBgClick = false;
							}

							
							// Trigger success effects       
							sManager.Play (goodFXClip);

							Debug.Log ("GOOD CLICK");

							rightNumberClickIndex = index;
							
							target.GetComponent<SpriteRenderer>().color = clickedColor; 
							
							if(rightNumbers[rightNumberClickIndex][2].CurrentSpriteIndex > 0){
								rightNumbers[rightNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							rightNumbers[rightNumberClickIndex][3].gameObject.SetActive (true);
							
							canRightNumberClick = false;
							
							// leftNumberClickIndex is -1 on this path, so the set is not complete
							// yet.
							CheckIfAllSelected( leftNumberClickIndex, index, target.transform.position );
						}
						else
						{
							
							Debug.Log ("BAD CLICK");
							
							// Trigger failure effects      
							sManager.Play (badFXClip); 
							sManager.Play (badFXClip); 
							
							if(lifeHUD.decreaseLifes() == 0){
								canClick = false;
								Debug.Log ("END GAME BAD");
								die (GameResult.LOSE); // end game callback on bad
								return;
							}
							
							alreadyClicked.Add (target);
						}
						
						return;
					}else{
						
						// calculate if number is equal with the left number 
						int rightProduct = 0;
						// Reached with a background and a left card already chosen; the right card
						// must give the same product as the left card.
						if(rightNumbers[index][2].CurrentSpriteIndex > 0){
							rightProduct = (int)rightNumbers[index][2].CurrentSpriteIndex * 10;
						}
						
						rightProduct += (int)rightNumbers[index][3].CurrentSpriteIndex;
						
						
						int leftProduct = 0;
						if(leftNumbers[leftNumberClickIndex][2].CurrentSpriteIndex > 0){
							leftProduct = (int)leftNumbers[leftNumberClickIndex][2].CurrentSpriteIndex * 10;
						}
						
						leftProduct += (int)leftNumbers[leftNumberClickIndex][3].CurrentSpriteIndex;
						
						if(rightProduct == leftProduct){

							Debug.Log ("GOOD CLICK");
							
							// Trigger success effects       
							sManager.Play (goodFXClip);


							rightNumberClickIndex = index;
							
							target.GetComponent<SpriteRenderer>().color = clickedColor; 
							
							if(rightNumbers[rightNumberClickIndex][2].CurrentSpriteIndex > 0){
								rightNumbers[rightNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							rightNumbers[rightNumberClickIndex][3].gameObject.SetActive (true);
							
							canRightNumberClick = false;
							
							CheckIfAllSelected( leftNumberClickIndex, index, target.transform.position );
						}
						else
						{

							Debug.Log ("BAD CLICK");
							
							// Trigger failure effects      
							sManager.Play (badFXClip); 
							sManager.Play (badFXClip); 
							
							// This follows the same life rule as the other mismatch branches: zero
							// lives ends the game before the card is recorded as rejected.
							if(lifeHUD.decreaseLifes() == 0){
								canClick = false;
								Debug.Log ("END GAME BAD");
								die (GameResult.LOSE); // end game callback on bad
								return;
							}
							
							alreadyClicked.Add (target);
						}
						
					}
					
				}else
				{
					
					// The click is ignored when a right card is already chosen and either
					// background flag is locked.
					if(rightNumberClickIndex > -1){
						if(canLeftBgClick == false || canRightBgClick == false) return;
						
					}
					
					
					alreadyClicked.Clear ();
					rightNumberClickIndex = index;
					
					target.GetComponent<SpriteRenderer>().color = clickedColor; 
					
					if(leftBgClickIndex > -1){
						canRightNumberClick = false;
						canLeftBgClick = false;
					}
					
					
					if(rightBgClickIndex > -1){
						canRightNumberClick = false;
						canRightBgClick = false;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Handles a left robot background. With a number card chosen, the robot at the same index in
	/// robotLeftNumbers must match that card's product; with no card chosen, the background becomes
	/// the first pick.
	/// </summary>
	void LeftBgClick (GameObject target, MouseEventType type) {
		if ( type == MouseEventType.MOUSE_CLICK ) {
			if(canClick && canLeftBgClick && !alreadyClicked.Contains (target)){
				// we left click only one and secund clears the other couple if they are selected but not clicked
				// and recounting in conformity with the last click
				
				if(leftBgClickIndex > -1){
					// A locked left background turns canLeftBgClick off, so reaching here means
					// any earlier left background was only a first pick and now loses its
					// highlight.
					leftBgs[leftBgClickIndex].transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = Color.white; 
				}
				
				// A lone right background is dropped, because the two backgrounds can only be
				// paired through a chosen number card.
				if(rightBgClickIndex > -1 && leftNumberClickIndex == -1 && rightNumberClickIndex == -1){
					rightBgs[rightBgClickIndex].transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = Color.white;
					rightBgClickIndex = -1;
					canRightBgClick = true;
				}
					
				int index = Array.IndexOf (leftBgs, target);
				
				// check if  we have selected a number, we check them by their by their numbers
				if(leftNumberClickIndex > -1 || rightNumberClickIndex > -1){


					// A chosen left card is used ahead of a right one. When both are chosen they
					// have already matched, so either gives the same product.
					MultiDimensionalSpriteArray [] sel = (leftNumberClickIndex > -1 ? leftNumbers : rightNumbers);
					int selectedIndex =  (leftNumberClickIndex > -1 ? leftNumberClickIndex : rightNumberClickIndex);
					
					// clicked bg nr 
					int robotProduct = 0;
					// The background's index is also its robot's index in robotLeftNumbers.
					if(robotLeftNumbers[index][0].CurrentSpriteIndex > 0){
						robotProduct = (int)robotLeftNumbers[index][0].CurrentSpriteIndex * 10;
					}
					
					robotProduct += (int)robotLeftNumbers[index][1].CurrentSpriteIndex;
					
					// already selected left or right number 
					int cardProduct = 0;
					if(sel[selectedIndex][2].CurrentSpriteIndex > 0){
						cardProduct = (int)sel[selectedIndex][2].CurrentSpriteIndex * 10;
					}
					
					cardProduct += (int)sel[selectedIndex][3].CurrentSpriteIndex;
					
					// do we have a match
					if(robotProduct == cardProduct){
						
						// The background confirms the chosen card, so the card locks and shows its
						// product digits.
						if(leftNumberClickIndex > -1){
							canLeftNumberClick = false;
							
							if(leftNumbers[leftNumberClickIndex][2].CurrentSpriteIndex > 0){
								leftNumbers[leftNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							leftNumbers[leftNumberClickIndex][3].gameObject.SetActive (true);
						}else{
							
							canRightNumberClick = false;
							
							if(rightNumbers[rightNumberClickIndex][2].CurrentSpriteIndex > 0){
								rightNumbers[rightNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							rightNumbers[rightNumberClickIndex][3].gameObject.SetActive (true);
						}

						Debug.Log ("GOOD CLICK");
						
						// Trigger success effects       
						sManager.Play (goodFXClip);
						

						
						leftBgClickIndex = index;
						
						target.transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = clickedColor; 
						
						canLeftBgClick = false;
						
						// When both cards and the right background are already locked, this match
						// completes the set.
						CheckIfAllSelected( leftNumberClickIndex, rightNumberClickIndex, target.transform.position );
					}
					else
					{

						Debug.Log ("BAD CLICK");
						
						// Trigger failure effects      
						sManager.Play (badFXClip); 
						sManager.Play (badFXClip); 
						
						if(lifeHUD.decreaseLifes() == 0){
							canClick = false;
							Debug.Log ("END GAME BAD");
							die (GameResult.LOSE); // end game callback on bad
							return;
						}
						
						alreadyClicked.Add (target);
					}
				}else
				{
					// A fresh first pick: cards rejected against the earlier pick become clickable
					// again.
					alreadyClicked.Clear ();
					leftBgClickIndex = index;
					
					target.transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = clickedColor; 
					
					if(leftNumberClickIndex > -1){
						
						canLeftBgClick = false;
						canLeftNumberClick = false;
					}
					
					if(rightNumberClickIndex > -1){
						canLeftBgClick = false;
						canRightNumberClick = false;
					}
				}
				
			}		
		}
	}
	
	
	/// <summary>
	/// Mirrors LeftBgClick for the right robots, reading the product from robotRightNumbers at the
	/// background's index.
	/// </summary>
	void RightBgClick (GameObject target, MouseEventType type) {
		if ( type == MouseEventType.MOUSE_CLICK ) {
			if(canClick && canRightBgClick && !alreadyClicked.Contains (target)){
				// we right click only one and secund clears the other couple if they are selected but not clicked
				// and recounting in conformity with the last click
				
				if(rightBgClickIndex > -1){
					// Reaching here means no right background is locked, so any earlier one was
					// only a first pick and loses its highlight.
					rightBgs[rightBgClickIndex].transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = Color.white; 
				}
				
				// A lone left background is dropped, because the two backgrounds can only be
				// paired through a chosen number card.
				if(leftBgClickIndex > -1 && leftNumberClickIndex == -1 && rightNumberClickIndex == -1){
					leftBgs[leftBgClickIndex].transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = Color.white;
					leftBgClickIndex = -1;
					canLeftBgClick = true;
				}
					
				int index = Array.IndexOf (rightBgs, target);
				
				// check if any number is clicked
				if(leftNumberClickIndex > -1 || rightNumberClickIndex > -1){


					MultiDimensionalSpriteArray [] sel = (leftNumberClickIndex > -1 ? leftNumbers : rightNumbers);
					int selectedIndex =  (leftNumberClickIndex > -1 ? leftNumberClickIndex : rightNumberClickIndex);
					
					int robotProduct = 0;
					if(robotRightNumbers[index][0].CurrentSpriteIndex > 0){
						robotProduct = (int)robotRightNumbers[index][0].CurrentSpriteIndex * 10;
					}
					
					robotProduct += (int)robotRightNumbers[index][1].CurrentSpriteIndex;
					
					
					int cardProduct = 0;
					if(sel[selectedIndex][2].CurrentSpriteIndex > 0){
						cardProduct = (int)sel[selectedIndex][2].CurrentSpriteIndex * 10;
					}
					
					cardProduct += (int)sel[selectedIndex][3].CurrentSpriteIndex;
					
					// On a match the chosen card locks and shows its digits, then this background
					// joins the set.
					if(robotProduct == cardProduct){
						
						if(leftNumberClickIndex > -1){
							canLeftNumberClick = false;
							
							if(leftNumbers[leftNumberClickIndex][2].CurrentSpriteIndex > 0){
								leftNumbers[leftNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							leftNumbers[leftNumberClickIndex][3].gameObject.SetActive (true);
						}else{
							
							canRightNumberClick = false;
							
							if(rightNumbers[rightNumberClickIndex][2].CurrentSpriteIndex > 0){
								rightNumbers[rightNumberClickIndex][2].gameObject.SetActive (true);
							}
							
							rightNumbers[rightNumberClickIndex][3].gameObject.SetActive (true);
						}

						Debug.Log ("GOOD CLICK");
						
						// Trigger success effects       
						sManager.Play (goodFXClip);
						
						rightBgClickIndex = index;
						
						target.transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = clickedColor; 
						
						canRightBgClick = false;
						
						CheckIfAllSelected( leftNumberClickIndex, rightNumberClickIndex, target.transform.position );
					}
					else
					{

						Debug.Log ("BAD CLICK");
						
						// Trigger failure effects      
						sManager.Play (badFXClip); 
						sManager.Play (badFXClip); 
						
						if(lifeHUD.decreaseLifes() == 0){
							canClick = false;
							Debug.Log ("END GAME BAD");
							die (GameResult.LOSE); // end game callback on bad
							return;
						}
						
						alreadyClicked.Add (target);
					}
				}else
				{
					// A fresh first pick clears the rejected list, the same way the other handlers
					// do.
					alreadyClicked.Clear ();
					rightBgClickIndex = index;
					
					target.transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>().color = clickedColor; 
					
					if(leftNumberClickIndex > -1){
						canRightBgClick = false;
						canLeftNumberClick = false;
					}
					
					if(rightNumberClickIndex > -1){
						canRightBgClick = false;
						canRightNumberClick = false;
					}				
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Closes the current set once all four can-click flags are false, meaning both cards and both
	/// backgrounds are locked with one product. It stops input and fades the four items to half
	/// alpha. It removes their handlers so they cannot be picked again, turns the two robots to
	/// sprite 1, counts the point and spawns the success effect, whose completion calls
	/// GoodEffectDone.
	/// </summary>
	void CheckIfAllSelected(int leftNrIndex, int rightNrIndex, Vector3 effectPosition)
	{
		
		bool isCorrrect = true;
		
		// if something is still not set right we continue to check
		if ( canLeftNumberClick || canRightNumberClick || canLeftBgClick || canRightBgClick ) {
			// While any flag is still true, the set is incomplete and nothing below runs.
			isCorrrect = false;
		}
		
		// if the items are set correctly
		if( isCorrrect ) {
			
			// stop all click events
			canClick = false;
			
			// fade the matched elements
			SpriteRenderer leftNumberRenderer = leftNumbersParents[leftNrIndex].GetComponent<SpriteRenderer>();
			// Setting white first drops the clickedColor tint, so the fade keeps white's RGB and
			// uses alpha 0.5.
			leftNumberRenderer.color = Color.white; 
			leftNumberRenderer.color = new Color(leftNumberRenderer.color.r, leftNumberRenderer.color.g, leftNumberRenderer.color.b, 0.5f);
			// Removing the handler leaves the card visible but no longer clickable for the rest of
			// the game.
			leftNumbersParents[leftNrIndex].GetComponent< MouseEventSystem >().MouseEvent -= LeftNumberClicked;
			
			SpriteRenderer rightNumberRenderer = rightNumbersParents[rightNrIndex].GetComponent<SpriteRenderer>();
			rightNumberRenderer.color = Color.white; 
			rightNumberRenderer.color = new Color(rightNumberRenderer.color.r, rightNumberRenderer.color.g, rightNumberRenderer.color.b, 0.5f);
			rightNumbersParents[rightNrIndex].GetComponent< MouseEventSystem >().MouseEvent -= RightNumberClicked;
			
			SpriteRenderer leftBgRenderer =  leftBgs[leftBgClickIndex].transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>();
			leftBgRenderer.color = Color.white; 
			leftBgRenderer.color = new Color(leftBgRenderer.color.r, leftBgRenderer.color.g, leftBgRenderer.color.b, 0.5f);
			
			SpriteRenderer rightBgRenderer =  rightBgs[rightBgClickIndex].transform.GetChild(0).gameObject.GetComponent< SimpleSpriteSequence >().CurrentSprite.GetComponent<SpriteRenderer>();
			rightBgRenderer.color = Color.white; 
			rightBgRenderer.color = new Color(rightBgRenderer.color.r, rightBgRenderer.color.g, rightBgRenderer.color.b, 0.5f);
			
			// Only the background handlers are removed; robotLeftParts and robotRightParts are
			// indexed by the same background indexes.
			leftBgs[leftBgClickIndex].GetComponent< MouseEventSystem >().MouseEvent -= LeftBgClick;
			rightBgs[rightBgClickIndex].GetComponent< MouseEventSystem >().MouseEvent -= RightBgClick;
			
			// set robots images 
			robotLeftParts [leftBgClickIndex].setCurrentSpriteIndex (1);
			robotRightParts [rightBgClickIndex].setCurrentSpriteIndex (1);
			
			score ++;
			
			// canClick stays false until GoodEffectDone reopens input.
			ParticleSystemCleaner goodEffect =  Instantiate( goodEffectPrefab, effectPosition, Quaternion.identity );
			goodEffect.ParticleSystemDone += GoodEffectDone;
		}
	}
	
	/// <summary>
	/// Runs when the success particles finish.
	/// </summary>
	void GoodEffectDone (ParticleSystemEvent target)
	{
		// die(GameResult.WIN) is the win callback. The comparison uses >= so the win still fires if score were
		// to pass the count.
		if(score >= leftNumbersParents.Length)
		{
			Debug.Log ("END GAME GOOD");
			// end game callback on good
			die (GameResult.WIN); 
		}else{
			
			// let user continue playing
			
			leftNumberClickIndex = -1; 
			rightNumberClickIndex = -1; 
			
			leftBgClickIndex = -1;
			rightBgClickIndex = -1;
			
			canLeftNumberClick = true;
			canRightNumberClick = true;
			canLeftBgClick = true;
			canRightBgClick = true;
			
			// Replaces the rejected list and turns input back on for the next set.
			putQ ();
			
		}
	}
	
	/// <summary>
	/// Gives each set a new, empty rejected list and reopens input. The handlers read
	/// alreadyClicked, so this must run before any click is handled.
	/// </summary>
	void putQ(){
		alreadyClicked = new List<GameObject> ();
		canClick = true;
	}
}
