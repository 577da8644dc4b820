/*
 * Plays the chameleon grid levels one at a time, creating a copy of the current level prefab and
 * listening to its LevelDone and DoSound events. A cleared level moves on to the next index, and a
 * failed one is rebuilt at the same index. Passing the last level wins, and the replay button
 * rebuilds the current level. Sound code 0 also costs a life, and losing the last life loses the
 * game.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CameleonGridLevelManager : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip pickupFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    public CameleonGrid[] levels;
    public int currentLevelIndex;
    
    public GameObject replayButton;

    SoundManager sManager;

    SoundClip pickupFXClip;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    CameleonGrid currentLevel;

    void Start()
    {
        SoundManager.reset();

        sManager = SoundManager.getInstance();

        pickupFXClip = sManager.addSound(pickupFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        replayButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReplayLevel;

        showLevel();
    }

    void ReplayLevel(GameObject target,MouseEventType type)
    {
        if(type == MouseEventType.PRESSED)
        {
            showLevel();
        }
    }

    void showLevel()
    {
        if(currentLevel != null)
        {
            // The old copy is destroyed before the next is created, so only one level listens for
            // input at a time.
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
        // Only result 0 advances; result 1 rebuilds the same level. With three levels, result 0 at
        // index 2 makes the index 3, which is not below 3, so the game is won.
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
        // Code 1 plays the good sound, code 0 the bad sound and takes a life, and any other code,
        // such as the bucket's 2, plays the pickup sound.
        if(soundType == 1)
        {
            sManager.Play(goodFXClip);
        }else if(soundType == 0)
        {
            sManager.Play(badFXClip);

            if (lifeHUD.decreaseLifes() == 0)
            {
                Debug.Log("END GAME BAD");
                die(GameResult.LOSE);
            }
        }
        else
        {
            sManager.Play(pickupFXClip);
        }
    }
}
