/*
 * Runs one level of a grid puzzle whose faces sit as the only child of grid cells, so a cell is
 * occupied when its childCount is above 0. Clicking a face flood-fills neighbours with the same
 * sprite index; groups of three or more are removed and the remaining faces slide toward the side
 * that counts as down. The buttons rotate the grid by 90 degrees and run the same sliding once the
 * tween completes. After the slide time putQ either re-enables input or, when no sprite index
 * still has three faces, raises LevelDone(0) two seconds later. canClick is cleared on every
 * accepted action and set again only by putQ.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine.Events;


public class RotateGridPoper : MonoBehaviour {
	
	/// <summary>
	/// LevelDone is raised with 0 when the level ends; DoSound is raised with 1 for a removed group
	/// and 2 for a button press.
	/// </summary>
	public event UnityAction<int> LevelDone, DoSound;
	
	public GridRep grid;
	public SimpleSpriteSequence[] smileyFaces;
	public GameObject[] buttons;
	/// <summary>
	/// Stays false until putQ first runs at the end of Start.
	/// </summary>
	public bool canClick = false;
	public float rotateSpeed = 2;
	public float timeCalcSpeed = 0.1f;

	/// <summary>
	/// Orientation in quarter turns, 0 to 3, chosen from the grid's z angle.
	/// </summary>
	private int gridPosition = 0;
	private TimeCalculator timeCalc;
	/// <summary>
	/// Also serves as the visited set for CheckNeighbours, so it is rebuilt on each click.
	/// </summary>
	private List<GameObject> smileyFacesToRemove;

	// Use this for initialization
	void Start () {
		timeCalc = new TimeCalculator(1, timeCalcSpeed);
		foreach (GameObject go in buttons)
		{
			go.GetOrAddComponent<MouseEventSystem>().MouseEvent += ButtonClicked;
		}
		
		foreach (SimpleSpriteSequence face in smileyFaces)
		{
			face.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += SmileyFaceClicked;
			ObjectController oc = face.gameObject.GetComponent<ObjectController>();
			// Parents the face to its starting cell at local zero, setting up the
			// one-child-per-cell layout that all occupancy checks rely on.
			oc.transform.parent = grid[oc.x][oc.y].transform;
			oc.transform.localPosition = Vector3.zero;
		}
		putQ();
	}
	
	void SmileyFaceClicked(SimpleSpriteSequence target, MouseEventType type)
	{
		if(type == MouseEventType.ET_TOUCH_DOWN && canClick)
		{
			smileyFacesToRemove = new List<GameObject>();
			CheckNeighbours(target.gameObject);
			// Only groups of three or more are removed. Clicking one of two touching faces gives
			// Count 2, so nothing happens and canClick stays true.
			if(smileyFacesToRemove.Count > 2)
			{
				canClick = false;
				if(DoSound != null) DoSound (1);
				foreach(GameObject go in smileyFacesToRemove)
				{
					go.GetComponent<SequenceMouseEvent>().MouseEvent -= SmileyFaceClicked;
					// Destroy runs at the end of the frame, so detaching first empties the cell at
					// once for the sliding that follows in this same frame.
					go.transform.parent = null;
					Transform currentSprite = go.GetComponent<SimpleSpriteSequence>().CurrentSprite.transform;
					if(currentSprite.childCount > 0)
					{
						// The first child of the shown sprite is detached and activated so it
						// outlives the destroyed face.
						GameObject hat = currentSprite.GetChild(0).gameObject;
						hat.transform.parent = null;
						hat.SetActive(true);
					}
					Destroy(go);
				}
				// Slides the remaining faces with the current orientation; no rotation is
				// involved.
				MoveSmileyFacesAfterGridRotate();
			}
		}
	}
	
	/// <summary>
	/// True when any sprite index from 1 to 4 has at least three faces left. It counts faces only,
	/// not whether they touch. Index 0 faces are ignored, and sprite indices above 4 would overrun
	/// samePoints.
	/// </summary>
	bool MoreMoves()
	{
		bool hasMove = false;
		int[] samePoints = new int[4];
		foreach(SimpleSpriteSequence face in smileyFaces)
		{
			// Destroyed faces compare equal to null in Unity and are skipped.
			if(face != null)
			{
				if(face.CurrentSpriteIndex == 0) continue;
				samePoints[face.CurrentSpriteIndex-1]++;
				if(samePoints[face.CurrentSpriteIndex-1] > 2)
				{
					hasMove = true;
					break;
				}
			}
		}
		return hasMove;
	}
	
	void CheckNeighbours(GameObject target)
	{
		// Added before recursing, so a face is never visited twice and loops in the grid cannot
		// recurse forever.
		smileyFacesToRemove.Add(target);
		ObjectController oc = target.GetComponent<ObjectController>();
		SimpleSpriteSequence targetSequence = target.GetComponent<SimpleSpriteSequence>();
		
		// x is bounded by grid.rows and y by grid.cols.
		if(oc.x-1 >= 0) //stanga
		{
			if(grid[oc.x-1][oc.y].transform.childCount > 0)
			{
				GameObject smFace = grid[oc.x-1][oc.y].transform.GetChild(0).gameObject;
				if(!smileyFacesToRemove.Contains(smFace))
				{
					SimpleSpriteSequence neighbourSequence = smFace.GetComponent<SimpleSpriteSequence>();
					if(neighbourSequence.CurrentSpriteIndex == targetSequence.CurrentSpriteIndex)
					{
						CheckNeighbours(smFace);
					}
				}
			}
		}
		if(oc.y+1 < grid.cols) //sus
		{
			if(grid[oc.x][oc.y+1].transform.childCount > 0)
			{
				GameObject smFace = grid[oc.x][oc.y+1].transform.GetChild(0).gameObject;
				if(!smileyFacesToRemove.Contains(smFace))
				{
					SimpleSpriteSequence neighbourSequence = smFace.GetComponent<SimpleSpriteSequence>();
					if(neighbourSequence.CurrentSpriteIndex == targetSequence.CurrentSpriteIndex)
					{
						CheckNeighbours(smFace);
					}
				}
			}
		}
		if(oc.x+1 < grid.rows) //dreapta
		{
			if(grid[oc.x+1][oc.y].transform.childCount > 0)
			{
				GameObject smFace = grid[oc.x+1][oc.y].transform.GetChild(0).gameObject;
				if(!smileyFacesToRemove.Contains(smFace))
				{
					SimpleSpriteSequence neighbourSequence = smFace.GetComponent<SimpleSpriteSequence>();
					if(neighbourSequence.CurrentSpriteIndex == targetSequence.CurrentSpriteIndex)
					{
						CheckNeighbours(smFace);
					}
				}
			}
		}
		if(oc.y-1 >= 0) //jos
		{
			if(grid[oc.x][oc.y-1].transform.childCount > 0)
			{
				GameObject smFace = grid[oc.x][oc.y-1].transform.GetChild(0).gameObject;
				if(!smileyFacesToRemove.Contains(smFace))
				{
					SimpleSpriteSequence neighbourSequence = smFace.GetComponent<SimpleSpriteSequence>();
					if(neighbourSequence.CurrentSpriteIndex == targetSequence.CurrentSpriteIndex)
					{
						CheckNeighbours(smFace);
					}
				}
			}
		}
	}
	
	void ButtonClicked(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.ET_TOUCH_DOWN && canClick)
		{
			canClick = false;
			// Button 0 rotates counter-clockwise by 90; any other button rotates clockwise.
			int buttonIndex = System.Array.IndexOf(buttons, target);
			if(DoSound != null) DoSound (2);
			
			if(buttonIndex == 0)
				{
					canClick = false;				
					// The target is the current angle plus 90. Input stays blocked until putQ
					// runs, so a new turn never starts mid-tween and the angle settles near a
					// multiple of 90.
					grid.transform.DORotate(new Vector3(0,0,grid.transform.rotation.eulerAngles.z + 90), rotateSpeed).SetEase(Ease.OutBounce).OnComplete(MoveSmileyFacesAfterGridRotate);
				}
			else
			{
				canClick = false;
				grid.transform.DORotate(new Vector3(0,0,grid.transform.rotation.eulerAngles.z -90), rotateSpeed).SetEase(Ease.OutBounce).OnComplete(MoveSmileyFacesAfterGridRotate);
			}
		}
	}
	
	/// <summary>
	/// Maps the settled z angle (within one degree) to one of four orientations; eulerAngles is in
	/// 0 to 360, so 270 stands for -90 and 359 for -1.
	/// </summary>
	void MoveSmileyFacesAfterGridRotate()
	{
		if(grid.transform.rotation.eulerAngles.z >= 359 || grid.transform.rotation.eulerAngles.z <= +1)
		{
			gridPosition = 0;
		}
		else 
		if(grid.transform.rotation.eulerAngles.z >= 89 && grid.transform.rotation.eulerAngles.z <= +91)
		{
			gridPosition = 1;
		}
		if(grid.transform.rotation.eulerAngles.z >= 179 && grid.transform.rotation.eulerAngles.z <= +181)
		{
			gridPosition = 2;
		}
		if(grid.transform.rotation.eulerAngles.z >= 269 && grid.transform.rotation.eulerAngles.z <= +271)
		{
			gridPosition = 3;
		}
		
		// If the angle fits no window, gridPosition keeps its previous value.
		float moveTime = 0;
		float longestMoveTime = 0;
		switch(gridPosition)
		{
		// Faces slide toward the highest i. Rows are scanned from that end, so lower faces settle
		// first and the ones behind stack on them. Example with four rows and faces at i = 0 and
		// 2: the face at 2 moves to 3, then the face at 0 passes the now-empty 1 and 2 and stops
		// at 2.
		case(0) :
			for(int i = grid.Length-1 ; i >= 0 ; i--)
			{
				for(int j = grid[i].elements.Length-1 ; j >= 0 ; j--)
				{
					if(grid[i][j].transform.childCount == 0) continue;
					Transform smileyFace = grid[i][j].transform.GetChild(0);
					// Index 0 faces never move but still fill their cell, so other faces stop
					// against them.
					if(smileyFace.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0) continue;
					int actualXindex = i;
					for(int o = actualXindex+1 ; o < grid.Length ; o++)
					{
						if(grid[o][j].transform.childCount > 0) break;
						actualXindex++;
					}
					if(actualXindex > i)
					{
						smileyFace.parent = grid[actualXindex][j].transform;
						smileyFace.gameObject.GetComponent<ObjectController>().x = actualXindex;
						// The face is already reparented, so its local position is its offset from
						// the new cell; farther slides take longer, and the longest sets the wait
						// before putQ.
						moveTime = timeCalc.calcTime(smileyFace.localPosition, Vector3.zero);
						if(moveTime > longestMoveTime) longestMoveTime = moveTime;
						
						smileyFace.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.InQuad);
					}
				}
				
			}
			break;
		// Faces slide toward j = 0, scanning j upward so the nearest faces settle first.
		case(1) :
			for(int j = 0 ; j < grid[0].elements.Length ; j++)
			{
				for(int i = 0 ; i < grid.Length ; i++)
				{
					if(grid[i][j].transform.childCount == 0) continue;
					Transform smileyFace = grid[i][j].transform.GetChild(0);
					if(smileyFace.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0) continue;
					int actualYindex = j;
					for(int k = actualYindex-1 ; k >= 0 ; k--)
					{
						if(grid[i][k].transform.childCount > 0) break;
						actualYindex--;
					}
					if(actualYindex < j)
					{
						smileyFace.parent = grid[i][actualYindex].transform;
						smileyFace.gameObject.GetComponent<ObjectController>().y = actualYindex;
						moveTime = timeCalc.calcTime(smileyFace.localPosition, Vector3.zero);
						if(moveTime > longestMoveTime) longestMoveTime = moveTime;
						
						smileyFace.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.InQuad);
					}
				}
				
			}
			break;
		// Faces slide toward i = 0, scanning i upward.
		case(2) :
			for(int i = 0 ; i < grid.Length ; i++)
			{
				for(int j = grid[i].elements.Length-1 ; j >= 0 ; j--)
				{
					if(grid[i][j].transform.childCount == 0) continue;
					Transform smileyFace = grid[i][j].transform.GetChild(0);
					if(smileyFace.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0) continue;
					int actualXindex = i;
					for(int o = actualXindex-1 ; o >= 0 ; o--)
					{
						if(grid[o][j].transform.childCount > 0) break;
						actualXindex--;
					}
					if(actualXindex < i)
					{
						smileyFace.parent = grid[actualXindex][j].transform;
						smileyFace.gameObject.GetComponent<ObjectController>().x = actualXindex;
						moveTime = timeCalc.calcTime(smileyFace.localPosition, Vector3.zero);
						if(moveTime > longestMoveTime) longestMoveTime = moveTime;
						
						smileyFace.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.InQuad);
					}
				}
				
			}
			break;
		case(3) :
			// Faces slide toward the highest j, scanning j downward. Row 0's length is used for
			// every row, so the grid must be rectangular.
			for(int j = grid[0].elements.Length-1 ; j >= 0 ; j--)
			{
				for(int i = 0 ; i < grid.Length ; i++)
				{
					if(grid[i][j].transform.childCount == 0) continue;
					Transform smileyFace = grid[i][j].transform.GetChild(0);
					if(smileyFace.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex == 0) continue;
					int actualYindex = j;
					for(int k = actualYindex+1 ; k < grid[0].elements.Length ; k++)
					{
						if(grid[i][k].transform.childCount > 0) break;
						actualYindex++;
					}
					if(actualYindex > j)
					{
						smileyFace.parent = grid[i][actualYindex].transform;
						smileyFace.gameObject.GetComponent<ObjectController>().y = actualYindex;
						moveTime = timeCalc.calcTime(smileyFace.localPosition, Vector3.zero);
						if(moveTime > longestMoveTime) longestMoveTime = moveTime;
						
						smileyFace.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.InQuad);
					}
				}
				
			}
			break;
		default:
			break;
		}
		// With nothing moving longestMoveTime stays 0 and putQ runs next frame.
		Invoke("putQ", longestMoveTime);
	}
	
	/// <summary>
	/// Runs after every settle: either hands input back or ends the level.
	/// </summary>
	void putQ()
	{
		if(!MoreMoves())
		{
			canClick = false;
			Debug.Log("NO MORE MOVES, END LEVEL");
			// Input stays off during the two-second pause before the level is reported done.
			Invoke("ChangeLevel", 2);
		}
		else
		{
			canClick = true;
		}
	}
	
	void ChangeLevel()
	{
		if(LevelDone != null) LevelDone(0); 
	}
}
