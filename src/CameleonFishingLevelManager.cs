/*
 * Plays a sequence of CameleonTongue level prefabs one at a time and listens to each one's
 * completion and sound events. A finished level advances the index, and addNextLevel, invoked
 * after levelDelay, replaces the old instance; running past the last level is a win. Sound codes
 * drive the feedback, and a bad one also costs a life, with the game lost at zero.
 */
using UnityEngine;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.GameUtil;



public class CameleonFishingLevelManager : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip pickUpFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    SoundManager sManager;
    SoundClip pickUpFXClip;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    public float levelDelay = 1f;
    public CameleonTongue[] levels;
    [ReadOnly]
    public bool canClick = true;
    [ReadOnly]
    public CameleonTongue currentLevel;
    public int currentLevelIndex;


    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        pickUpFXClip = sManager.addSound(pickUpFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        addNextLevel();

    }


    /// <summary>
    /// Destroys the previous instance before creating the next, so only one level exists at a time;
    /// if the index is unchanged, the same level is rebuilt.
    /// </summary>
    void addNextLevel()
    {
        if (currentLevelIndex >= levels.Length)
        {
            UnityEngine.Debug.Log("End game good!");
            die(GameResult.WIN);
           
            return;
        }

        if (currentLevel != null)
            Destroy(currentLevel.gameObject);

        currentLevel = Instantiate(levels[currentLevelIndex]);
        currentLevel.gameObject.SetActive(true);
        currentLevel.CameleonTongueLevelDone += levelDone;
        currentLevel.DoSound += DoSound;
        canClick = true;
    }

    /// <summary>
    /// Only result 1 advances the index, and canClick stays false until the next level loads.
    /// </summary>
    void levelDone(int result)
    {
        canClick = false;
        if (result == 1)
        {
            currentLevelIndex++;
        }
        Invoke("addNextLevel", levelDelay);
    }

    /// <summary>
    /// Code 1 plays the good sound, code 0 plays the bad sound and costs a life, and any other code
    /// plays the pick-up sound.
    /// </summary>
    public void DoSound(int soundType)
    {
        if (soundType == 1)
        {
            sManager.Play(goodFXClip);
        }
        else if (soundType == 0)
        {
            sManager.Play(badFXClip);
            if (lifeHUD.decreaseLifes() == 0)
            {
                canClick = false;
                UnityEngine.Debug.Log("END GAME BAD");
                if (currentLevel != null)
                {
                    Destroy(currentLevel);
                    currentLevel = null;
                }

                die(GameResult.LOSE);
            }
        }
        else
        {
            sManager.Play(pickUpFXClip);
        }
    }
}
