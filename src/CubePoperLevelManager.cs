/*
 * Plays a sequence of CubePoper level prefabs and keeps one live instance at a time. showLevel
 * destroys the previous instance, instantiates levels[currentLevelIndex] and hooks up its events.
 * levelDone then rebuilds the same level or the next one, or declares a win once the index passes
 * the end of the array. DoSound maps each level's sound codes to three registered clips.
 */
using UnityEngine;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;

public class CubePoperLevelManager : MainGameScript
{
	public AudioClip popFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	
	public GameObject replayButton;
	
	public CubePoper[] levels;
	
	public int currentLevelIndex;
	
	SoundManager sManager;
	
	SoundClip popFXClip;
	SoundClip goodFXClip;
	SoundClip badFXClip;


	private CubePoper currentLevel;
	
	private void Start ()
	{
		//SoundManager startsetup
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		popFXClip = sManager.addSound (popFX, "SFX");
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		
		replayButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReplayLevel;
		
		showLevel();
	}
	
	private void ReplayLevel(GameObject target, MouseEventType type) {
		// Replay works only while the level still accepts clicks, so it can't cut into a level
		// whose outcome is already playing.
		if (type == MouseEventType.CLICKED && currentLevel != null && currentLevel.canClick)		showLevel();
	}
	
	private void showLevel() {
		if (currentLevel != null)
		{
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
		// Any other result replays the same level.
		if (result == 0) //goodmove
		{
			currentLevelIndex++;
		}
		
		// With three levels, a success on index 2 makes it 3, which equals Length, so the game is
		// won instead of indexing past the array.
		if (currentLevelIndex < levels.Length)
		{
			showLevel();
		}
		else
		{ //WIN!
			Debug.Log("End game good!");
			die(GameResult.WIN);
		}
	}
	
	private void DoSound(int soundType) {
		switch(soundType) {
		case 1:
			sManager.Play (goodFXClip);
			break;
			
		case 0:
			sManager.Play (badFXClip);
			break;
			
		// Any code other than 0 or 1, such as the pop code 2, plays the pop clip.
		default:
			sManager.Play (popFXClip);
			break;
		}
	}
}
