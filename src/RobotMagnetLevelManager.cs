/*
 * Starts the game by resetting the shared SoundManager, registering the click and success clips,
 * and spawning one RobotMagnet chosen at random from levels. It plays the sounds the level asks
 * for and ends the game as a win when the level raises LevelDone.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils;
using UnityEngine.Events;
using EduUtils.Sound;
using EduUtils.Visual;

public class RobotMagnetLevelManager : MainGameScript {
    public AudioClip clickFX;
    public AudioClip goodFX;
    public RobotMagnet[] levels;
    private RobotMagnet currentLevel;

    SoundManager sManager;
    SoundClip clickFXClip;
    SoundClip goodFXClip;

    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");

        showLevel();
    }

    private void showLevel() {
        if (currentLevel != null) {
            Destroy(currentLevel.gameObject);
            currentLevel = null;
        }

        // The int overload of Random.Range excludes its upper bound, so any entry of levels can be
        // picked.
        currentLevel = Instantiate(levels[Random.Range(0, levels.Length)]);
        currentLevel.LevelDone += levelDone;
        currentLevel.DoSound += DoSound;
        currentLevel.gameObject.SetActive(true);
    }

    private void levelDone() {
        Debug.Log("End game good!");
        die(GameResult.WIN);
    }

    private void DoSound(int soundType) {
        // Code 1 plays the success sound; any other code, such as the 2 the level sends for moves
        // and clicks, plays the click.
        if (soundType == 1) {
            sManager.Play(goodFXClip);
        }
        else {
            sManager.Play(clickFXClip);
        }
    }
}
