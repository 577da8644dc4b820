/*
 * Plays a list of RotateGridPoper levels in order, instantiating levels[currentLevelIndex] and
 * listening to its events. A LevelDone result of 0 advances the index; once it passes the last
 * level, the game ends as won. The replay button destroys the current instance and creates a fresh
 * one at the same index. Sound requests map 1 to the pop clip and any other value to the click
 * clip.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;

public class RotateGridPoperLevelManager : MainGameScript {
	
	public AudioClip popFX;
	public AudioClip clickFX;
	public GameObject replayButton;
	public RotateGridPoper[] levels;
	public int currentLevelIndex;
	public Transform cameleonTransform;
	
	private SoundManager sManager;
	private SoundClip popFXClip;
	private SoundClip clickFXClip;
	private RotateGridPoper currentLevel;
	
	// Use this for initialization
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		popFXClip = sManager.addSound(popFX, "SFX");
		clickFXClip = sManager.addSound(clickFX, "SFX");
		replayButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReplayLevel;
		// Rocks the cameleon to 15 degrees and back forever.
		cameleonTransform.DORotate(new Vector3(0,0,15), 3).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
		showLevel();
	}
	
	void ReplayLevel(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.ET_TOUCH_DOWN)
		{
			showLevel();
		}
	}
	
	void showLevel()
	{
		if(currentLevel != null)
		{
			// The old instance is removed before a new one is made, so only one level exists at a
			// time.
			Destroy(currentLevel.gameObject);
			currentLevel = null;
		}
		currentLevel = Instantiate(levels[currentLevelIndex]);
		currentLevel.LevelDone += levelDone;
		currentLevel.DoSound += DoSound;
		currentLevel.gameObject.SetActive(true);
	}
	
	void levelDone(int result)
	{
		// Any non-zero result would rebuild the same level.
		if(result == 0)
		{
			currentLevelIndex++;
		}
		
		if(currentLevelIndex < levels.Length)
		{
			showLevel();
		}
		else
		{
			Debug.Log("End game good!");
			die(GameResult.WIN);
		}
	}
	
	void DoSound(int soundType)
	{
		if(soundType == 1)
			sManager.Play(popFXClip);
		else
			sManager.Play(clickFXClip);
	}
}
