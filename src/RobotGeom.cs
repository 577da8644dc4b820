/*
 * Runs a shape-matching round: each robot shows a random shape, and Tun shows one shape drawn from
 * those not yet hit. Start fills remainingFigures and copies each robot's shape to its slot in
 * formeGeometricPosition, then GetFigure picks the first target shape. SetGeometricFigure handles
 * clicks: a matching robot aims Tun, counts a hit and starts WaitAndShot, which flies the shape
 * over, drops the robot, removes its shape and draws the next. The fourth good hit wins; running
 * out of lives loses. canClick, targetIndex and the two figure indices are shared between the
 * click handler and the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Visual;

public class RobotGeom : MainGameScript {

	public AudioClip goodFX;
	public AudioClip badFX;
	
	public LifeHUD lifes;
	private Randomizer rnd = null;
	private Randomizer figuriRnd = new Randomizer(0, 4);
	
	public SimpleSpriteSequence[] RobotSequence;
	public SimpleSpriteSequence[] formeGeometricPosition;
	public GameObject InstancePosition;
	
	public SimpleSpriteSequence tunFiguresSequence;
	int figureIndex;
	
	public GameObject Tun;
	public GameObject TonBzzFX;
	public GameObject[] robotColliders;
	public GameObject[] Robots;
	int targetIndex;
	
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	
	/// <summary>
	/// Robots already clicked wrongly for the current shape; rebuilt in GetFigure, so each wrong
	/// robot costs at most one life per shape.
	/// </summary>
	private List<GameObject> badClicks;

	
	int tunFigureIndex;
	int robotFigureIndex;
	int goodHits;
	bool canClick = true;
	
	/// <summary>
	/// One shape index per robot, duplicates included, since robots can share a shape.
	/// </summary>
	private List<int> remainingFigures= new List<int>();

	/// <summary>
	/// Cleared once goodHits exceeds 3, so no new shape is drawn after the winning hit.
	/// </summary>
	private bool drawNextFigure = true;
	
	int currentFigure;
	
	void Start() {
		SoundManager.reset();
		goodFXClip = SoundManager.getInstance().addSound(goodFX, "SFX");
		badFXClip = SoundManager.getInstance().addSound(badFX, "SFX");
		
	foreach (GameObject robotCollider in robotColliders)
		{
			robotCollider.GetOrAddComponent<MouseEventSystem>().MouseEvent += SetGeometricFigure;
		}
	
	// Draws shape indices 0 to 4, resetting the draw when exhausted, so more than five robots
	// reuse shapes.
	for (int i = 0 ; i < RobotSequence.Length ; i++)
	{
				if(!figuriRnd.randomRule.hasNumbersLeft())
				figuriRnd.randomRule.Reset();
				figureIndex = figuriRnd.getRandom(false);
				RobotSequence[i].setCurrentSpriteIndex(figureIndex);
				remainingFigures.Add (figureIndex);
	}
		// Robot i and slot i must share an index, so formeGeometricPosition cannot be longer than
		// RobotSequence.
		for (int i = 0 ; i < formeGeometricPosition.Length ; i++)
	{
		
		formeGeometricPosition[i].setCurrentSpriteIndex(RobotSequence[i].CurrentSpriteIndex);
		
	}
		// Runs only after remainingFigures is filled, because the draw is made from that list.
		GetFigure();	
	}

			
	/// <summary>
	/// Picks the next shape to shoot from shapes of robots not yet hit; remainingFigures shrinks after
	/// each hit.
	/// </summary>
	public void GetFigure()
		
	{

		
		
		badClicks = new List<GameObject>();
			rnd = new Randomizer (remainingFigures);
			if(!rnd.randomRule.hasNumbersLeft())
			rnd.randomRule.Reset();
			currentFigure = remainingFigures[rnd.getRandom(false)];
		tunFiguresSequence.setCurrentSpriteIndex(currentFigure);	
		
		// Cached so each click compares against the shape Tun is showing, not one read later.
		tunFigureIndex = (int)tunFiguresSequence.CurrentSpriteIndex;
			
	}
	
    void SetGeometricFigure(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.ET_TOUCH_DOWN && canClick)
		{
			// The collider's position in robotColliders also indexes RobotSequence, Robots and
			// formeGeometricPosition, so all four arrays must be in the same order.
			targetIndex = System.Array.IndexOf(robotColliders, target);
			robotFigureIndex = (int)RobotSequence[targetIndex].CurrentSpriteIndex;
			if(tunFigureIndex == robotFigureIndex)
			{
				Debug.Log("Good Click");
				
				Vector2 direction = Robots[targetIndex].transform.position - Tun.transform.position;
				// Atan2 gives the angle from +x; subtracting 90 turns Tun's local up axis toward
				// the robot. Example: a robot straight to the right gives direction (1,0), so 0 -
				// 90 = -90 degrees.
				Tun.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f);
				goodHits++;
				StartCoroutine(WaitAndShot());
				// Blocks further clicks until WaitAndShot finishes and sets it back.
				canClick = false;
				// goodHits counts from 1, so this is the fourth match.
				if(goodHits > 3)
				{
				currentFigure = 1;
				Debug.Log("END GAME, GOOD");
				die(GameResult.WIN);
				}
				else
				{
					goodFXClip.Play();
				}
			}
			else
			{
				// A second wrong click on the same robot for the same shape costs nothing.
				if(!badClicks.Contains(target))
				{
					badClicks.Add(target);
					// A return of 0 from decreaseLifes ends the game as lost; anything else only
					// plays the bad sound.
					if(lifes.decreaseLifes() == 0)
					{
						die(GameResult.LOSE);
					}
					else
					{
					badFXClip.Play();
					Debug.Log("Bad Click");
					}
				}
			}
		}
	}
	
	IEnumerator WaitAndShot()
	{
		// Set before the first yield so the win path skips drawing a new shape at the end.
		if(goodHits > 3)
		{
		drawNextFigure = false;
		}
		// The shape sprite starts at InstancePosition, flies to the robot's slot in 0.5 s and
		// fades out over 1 s.
		tunFiguresSequence.CurrentSprite.transform.position = InstancePosition.transform.position;
		tunFiguresSequence.CurrentSprite.GetComponent<SpriteRenderer>().sortingLayerName = "Foreground1";
		tunFiguresSequence.CurrentSprite.transform.DOMove(formeGeometricPosition[targetIndex].transform.position,0.5f).SetEase(Ease.Linear);
		tunFiguresSequence.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0.0f, 1.0f).SetEase(Ease.Linear);

		yield return new WaitForSeconds(0.1f);
		tunFiguresSequence.CurrentSprite.GetComponent<SpriteRenderer>().sortingLayerName = "Foreground3";
		// The robot's own slot shape fades in over 2 s as the flying copy fades out.
		formeGeometricPosition[targetIndex].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1.0f, 2.0f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1.5f);
		if(tunFigureIndex == robotFigureIndex)
			{
				// List.Remove drops only the first occurrence, so another robot with the same
				// shape keeps it in the draw.
				remainingFigures.Remove(currentFigure);
				Instantiate(TonBzzFX, Robots[targetIndex].transform.position, Quaternion.identity);
				tunFiguresSequence.CurrentSprite.GetComponent<SpriteRenderer>().enabled = false;
				yield return new WaitForSeconds(2f);
				// Gravity lets the hit robot fall after the 2-second pause.
				Robots[targetIndex].GetComponent<Rigidbody2D>().gravityScale = 1.0f;
				if(targetIndex == 2 || targetIndex ==3)
				{
					Robots[targetIndex].transform.rotation = Quaternion.Euler(-9.949326f,1.134532f,9.035001f);
				}
				else
				{
					Robots[targetIndex].transform.rotation = Quaternion.Euler(-9.949326f,-180.0f,9.035001f);
				}
				Tun.transform.rotation = Quaternion.Euler(0,-4.5363f,0);
				
			if(drawNextFigure)
			{		
			Invoke("GetFigure", 0.0f);
			}
			
			// Clicks resume only at the end of this path, after the robot has fallen and the next
			// shape is drawn.
			canClick = true;
			}
	}
}
