/*
 * Runs a sequence of level prefabs: it registers two sound clips, instantiates the level at
 * currentLevelIndex, listens to its LevelDone and DoSound events, and moves to the next prefab or
 * reports a win after the last one. The replay button rebuilds the current level from its prefab.
 */
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;

using UnityEngine;
public class CameleonTongueLevelManager : MainGameScript {

	public AudioClip clickFX;
	public AudioClip goodFX;
	private SoundManager sManager;
	private SoundClip clickFXClip;
	private SoundClip goodFXClip;

	public GameObject replayButton;

	public CameleonTongueGame[] levels;
	public int currentLevelIndex = 0;
	private CameleonTongueGame currentLevel;

	
	// Use this for initialization
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		clickFXClip = sManager.addSound(clickFX, "SFX");
		goodFXClip = sManager.addSound(goodFX, "SFX");

		replayButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReplayLevel;

		showLevel();
	}

	void ReplayLevel (GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.MOUSE_CLICKED)
		{
			showLevel();
		}
	}

	private void showLevel()
	{
		if (currentLevel != null)
		{
			currentLevel.LevelDone -= levelDone;
			Destroy(currentLevel.gameObject);
			currentLevel = null;
		}
		currentLevel = Instantiate(levels[currentLevelIndex]);
		currentLevel.LevelDone += levelDone;
		currentLevel.DoSound += DoSound;
		currentLevel.gameObject.SetActive(true);
	}

	private void levelDone(int result)
	{
		// Only result 0 advances; any other value rebuilds the same level.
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
			Debug.Log ("End game good!");
			die(GameResult.WIN);
		}
	}

	private void DoSound(int soundType)
	{
		// Id 1 plays the good clip; every other id plays the click clip.
		if (soundType == 1)
		{
			sManager.Play(goodFXClip);
		}
		else
		{
			sManager.Play(clickFXClip);
		}
	}
}
