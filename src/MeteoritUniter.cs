/*
 * Runs a merge game. Meteors spawn on a timer between two limit transforms and drift between
 * random free spots, and clicking two of the same type merges them at their midpoint into the next
 * type. A merge into the last prefab type drops that meteor off screen and counts toward
 * toCollect, shown by the bar's y scale; reaching toCollect wins once the fall ends. A spawn that
 * finds maxMeteorCount meteors already on screen loses. meteorsOnScreen holds the drifting meteors
 * and is read by spawn spacing, the full-screen check and sort order.
 */
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Events;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Visual;

public class MeteoritUniter : MainGameScript {
	public Meteor[] meteorPrefabs;
	public Transform upperSpawnLimit;
	public Transform lowerSpawnLimit;
	public Transform bar;
	
	public float meteorSpawnIntervalMin = 3;
	public float meteorSpawnIntervalMax = 6;
	
	/// <summary>
	/// Number of top-type meteors needed to win; the bar fills as collectedMeteors divided by
	/// toCollect.
	/// </summary>
	public int toCollect = 15;
	public int maxMeteorCount = 40;
	[ReadOnly]
	public int collectedMeteors = 0;
	
	
	/// <summary>
	/// Smallest gap, in world units, allowed between a candidate spot and any meteor's current
	/// position or drift target.
	/// </summary>
	private const float MIN_DISTANCE = 0.45f;
	
	private Randomizer meteorSpawnTypeRandom;
	private int spawnFirst = 2;//0,1 - the first and second meteors
	
	private List<Meteor> meteorsOnScreen = new List<Meteor>();
	private Meteor firstSelected;
	
	private TimeCalculator tCalc = new TimeCalculator(1f, 2f);
	
	void Start ()
	{
		renderBar();
		// With spawnFirst at 2 the bounds are 0 and 1, the spawnable types; higher types appear
		// only through merges.
		meteorSpawnTypeRandom = new Randomizer(0, spawnFirst - 1);//Rnd for 0,1
		spawnMeteor();
	}
	
	private void spawnMeteor() {
		
		
		// Once enough meteors are collected, spawning stops and no further Invoke is scheduled.
		if (collectedMeteors >= toCollect)
		{	
			return;
		}
		
		// The count is checked before adding, so the game is lost when a spawn finds
		// maxMeteorCount meteors already present.
		if (meteorsOnScreen.Count >= maxMeteorCount)
		{
			Debug.Log("Screen is full!");
			die(GameResult.LOSE);
			return;
		}
		
		//find random position - that does not touch with other meteors ;)
		bool madeIt = false;
		Vector3 pos = Vector3.zero;
		Vector3 posMoving = Vector3.zero;
		// Random spots are drawn until isGoodLocation accepts them.
		while (!madeIt)
		{
			pos = getRandomPosition();
			posMoving = getRandomPosition();//so their movingTo is not zer by that time
			madeIt = isGoodLocation(pos) && isGoodLocation(posMoving);
		}
		
		Meteor meteor = Instantiate(meteorPrefabs[meteorSpawnTypeRandom.getRandom(true)]);//0 or 1 belongs to start meteorites!
		meteor.transform.position = pos;
		meteor.gameObject.AddComponent<MeteorMouseEvent>().MouseEvent += doMeteorClick;
		
		// Takes the smallest sorting order not in use on screen, so orders freed by merges are
		// reused.
		meteor.sortOder = getLowestSortingOrder();
		
		moveMeteorToRandom(meteor);
		
		meteorsOnScreen.Add(meteor);
		
		// The spawn chain continues only while gameIsDead is false.
		if (!gameIsDead)
			Invoke("spawnMeteor", Random.Range(meteorSpawnIntervalMin, meteorSpawnIntervalMax));
	}
	
	private void doMeteorClick(Meteor target, MouseEventType type) {
		
		if (type == MouseEventType.CLICKED && target.Selectable)
		{
			// Works as a two-click selection kept in firstSelected: a first click selects,
			// clicking the same meteor again deselects it, a second meteor of the same type starts
			// a merge, and a different type clears the selection.
			if (firstSelected == null)
			{	//first of all, correct!
				firstSelected = target;
				firstSelected.Selected = true;
			}
			else if (firstSelected == target)
			{ //deselect the same target
				firstSelected.Selected = false;
				firstSelected = null;
			}
			else if (target.meteorType == firstSelected.meteorType)
			{ //nice pair!
				target.Selected = true;
				
				MeteorPair pair = new MeteorPair(firstSelected, target);
				
				Vector3 middle = Geom.getMidPont(firstSelected.transform.position, target.transform.position);
				// Because middle is the midpoint, both meteors travel the same distance, so one
				// time makes them arrive together; only the second tween's completion triggers the
				// merge.
				float t = tCalc.calcTime(firstSelected.transform.position, middle)/5;//Чем больше делим, тем быстрее уходят метеориты
				
				//Stop their moves
				firstSelected.transform.DOKill();
				target.transform.DOKill();
				
				target.Selected = false;
				firstSelected.Selected = false;
				// Clearing Selectable blocks further clicks on the pair while it merges.
				target.Selectable = false;
				firstSelected.Selectable = false;
				
				firstSelected.transform.DOMove(middle, t).SetEase(Ease.Linear);
				target.transform.DOMove(middle, t).SetEase(Ease.Linear).OnComplete(()=>doneUniteTween(pair));
				
				// Cleared at once so the next click starts a new selection while the pair is still
				// moving.
				firstSelected = null;
			}
			else {
				Debug.Log("Bad selection!");
				
				//deselect
				firstSelected.Selected = false;
				firstSelected = null;
			}
		}
		
	}
	
	private void renderBar() {
		bar.localScale = new Vector3(1, (float)collectedMeteors / toCollect, 1);
	}
	
	private void doneUniteTween (MeteorPair pair) {
		
		// Two type-1 meteors become a type-2 prefab; last-type meteors never get a click handler,
		// so nextType stays within the array.
		int nextType = pair.Meteors[0].meteorType + 1;
		
		Vector3 posToSpawn = pair.Meteors[0].transform.position;
		
		// Removed from the list before destroying so spacing checks and sorting orders stop
		// counting them.
		meteorsOnScreen.Remove(pair.Meteors[0]);
		meteorsOnScreen.Remove(pair.Meteors[1]);
		Destroy(pair.Meteors[0].gameObject);
		Destroy(pair.Meteors[1].gameObject);
		
		//spawn
		Meteor spawnedMeteor = Instantiate(meteorPrefabs[nextType]);
		spawnedMeteor.transform.position = posToSpawn;
		
		
		
		// Reaching the last prefab type counts as a collection instead of joining the board.
		if (nextType == (meteorPrefabs.Length - 1))
		{	//bling!
			
			//eat 
			var fallTarget = posToSpawn;
			fallTarget.y = -10f;
			float fallTime = tCalc.calcTime(posToSpawn, fallTarget)/10;
			spawnedMeteor.transform.DOMove(fallTarget, fallTime).OnComplete(doneFallTween);
			
			
			// The count stops at toCollect; a top-type merge made after that locks all remaining
			// meteors instead.
			if (collectedMeteors < toCollect)
			{
				collectedMeteors++;
				renderBar();
			}
			else
			{
				foreach(Meteor m in meteorsOnScreen)
				{
					m.Selectable = false;
				}
			}
		}
		else
		{	//add selecions 
			spawnedMeteor.sortOder = getLowestSortingOrder();
			
			meteorsOnScreen.Add(spawnedMeteor);
			moveMeteorToRandom(spawnedMeteor);
			spawnedMeteor.gameObject.AddComponent<MeteorMouseEvent>().MouseEvent += doMeteorClick;
		}
	}
	
	private void doneFallTween () {
		// The win comes when a fall ends, so the last collected meteor is seen dropping first;
		// with toCollect 15, the fall after the 15th collection wins.
		if (collectedMeteors >= toCollect)
		{ //WIN!
			Debug.Log("End game good!");
			die(GameResult.WIN);
		}
	}
	
	private void moveMeteorToRandom (Meteor meteor) {
		bool madeIt = false;
		Vector3 pos = Vector3.zero;
		while (!madeIt)
		{
			pos = getRandomPosition();
			madeIt = isGoodLocation(pos);
		}
		
		meteor.movingTo = pos;
		
		float t = tCalc.calcTime(meteor.transform.position, pos);
		// Each arrival chains a new random target, so drifting goes on until DOKill stops it.
		meteor.transform.DOMove(pos, t).SetEase( Ease.Linear ).OnComplete( ()=>moveMeteorToRandom(meteor) );
	}
	
	private Vector3 getRandomPosition () {
		// x and y are drawn independently between the two limit transforms; z is 0.
		return new Vector3(Random.Range(upperSpawnLimit.position.x, lowerSpawnLimit.position.x), 
                           Random.Range(upperSpawnLimit.position.y, lowerSpawnLimit.position.y));
	}
	
	private bool isGoodLocation (Vector3 positionToCheck, Meteor originalMeteor = null)
	{
		// A spot is refused if any meteor is near it now or is heading near it.
		foreach(Meteor m in meteorsOnScreen)
		{
			if (originalMeteor != null && m == originalMeteor)	continue;
			
			if (Vector3.Distance(m.transform.position, positionToCheck) < MIN_DISTANCE 
			    || Vector3.Distance(m.movingTo, positionToCheck) < MIN_DISTANCE)
			{
				return false;
			}
		}
		
		return true;
	}
	
	private int getLowestSortingOrder () {
		//collect all orders fot meteorsOnScreen meteors
		var orders = new List<int>();
		foreach(Meteor m in meteorsOnScreen)
			orders.Add(m.sortOder);
		
		// Sorting the used orders and finding the first index that differs gives the smallest free
		// non-negative order: used [0,1,3] returns 2, and used [0,1,2] returns 3.
		orders.Sort();
		
		for (var i = 0; i < orders.Count; ++i)
		{
			//look for empty spot
			if (orders[i] != i) 
				return i;
		}
		
		return orders.Count;
	}
}
