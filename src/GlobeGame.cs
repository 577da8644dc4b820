/*
 * Runs a globe conquest game in which each GlobeController is owned either by the player or by the
 * computer. Every AIMoveTimer seconds the computer takes a quarter, half or three quarters of a
 * random computer globe's number and flies it to another random globe. On arrival it drains a
 * player globe, which changes sides if it drops below zero, or it strengthens a computer globe.
 * The player's own sends go through EnableSelectColliders, which records the sender and amount,
 * and DisableSelectColliders, which hands the amount back and resets it. CheckForWin and
 * CheckForLosing end the game when one side owns no globes.
 */
using UnityEngine;
using EduUtils.GameUtil;
using System;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils;
using EduUtils.Events;
using DG.Tweening;

using EduUtils.Sound;

public class GlobeGame : MainGameScript
{
    #region Audio
    
    public AudioClip goodFX;
    public AudioClip clickFX;

    #endregion

    #region Clips and Managers

    [HideInInspector]
    public SoundManager sManager;
    [HideInInspector]
    public SoundClip goodFXClip;
    [HideInInspector]
    public SoundClip clickFXClip;

    #endregion

    #region Effects
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner greenSmokeEffectPrefab;
    public ParticleSystemCleaner redSmokeEffectPrefab;
    public GameObject redEffectObjectPrefab;
    public GameObject greenEffectObjectPrefab;
    #endregion

    public GlobeController[] globeControllers;
    public float AIMoveTimer = 5f;

    /// <summary>
    /// Amount the player has chosen to send, or -1 when no send is pending.
    /// </summary>
    [HideInInspector]
    public int numberToSend = -1;
    [HideInInspector]
    public int senderIndex = -1;

    public bool canClick;
    public bool isEnd;

    int attackerIndex;

    void Start()
    {
        SoundManager.reset();

        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        InvokeRepeating("AIMove", AIMoveTimer, AIMoveTimer);
    }

    /// <summary>
    /// Subtracts the pending amount from the sender recorded by EnableSelectColliders, capped at
    /// 999. It must run before DisableSelectColliders resets numberToSend to -1, or subtracting -1
    /// would add one.
    /// </summary>
    public void RemovePoints()
    {
        globeControllers[senderIndex].globeNumber -= numberToSend;

        if(globeControllers[senderIndex].globeNumber > 999)
        {
            globeControllers[senderIndex].globeNumber = 999;
        }

        globeControllers[senderIndex].RefreshNumbers();
    }

    void AIMove()
    {
        List<int> computerGlobeIndices = new List<int>();
        for (int i = 0; i < globeControllers.Length; i++)
        {
            if(!globeControllers[i].isPlayersGlobe)
            {
                computerGlobeIndices.Add(i);
            }
        }

        if(computerGlobeIndices.Count > 0)
        {
            // Random.Range with integers leaves out the upper bound, so any computer globe can be
            // picked, and the next call yields 0, 1 or 2.
            attackerIndex = computerGlobeIndices[UnityEngine.Random.Range(0, computerGlobeIndices.Count)];

            int randomAmmountIndex = UnityEngine.Random.Range(0, 3);


            int amountToSendValue = 0;
            // The share is rounded down: a globe at 10 sends 2, 5 or 7.
            switch (randomAmmountIndex)
            {
                case 0:
                    amountToSendValue = Mathf.FloorToInt(globeControllers[attackerIndex].globeNumber * 0.25f);
                    break;
                case 1:
                    amountToSendValue = Mathf.FloorToInt(globeControllers[attackerIndex].globeNumber * 0.5f);
                    break;
                case 2:
                    amountToSendValue = Mathf.FloorToInt(globeControllers[attackerIndex].globeNumber * 0.75f);
                    break;
                default:
                    break;
            }

            // Small globes can round to nothing, for example 1 at a quarter or a half, and then
            // this turn is skipped.
            if(amountToSendValue <= 0)
            {
                return;
            }
            globeControllers[attackerIndex].globeNumber -= amountToSendValue;
            globeControllers[attackerIndex].RefreshNumbers();

            int otherGlobeIndex;

            // Draws until it finds a globe other than the attacker, so at least two globes are
            // needed for this loop to end; the target may be another computer globe.
            do
            {
                otherGlobeIndex = UnityEngine.Random.Range(0, globeControllers.Length);
            }while (otherGlobeIndex == attackerIndex);

            GameObject redEffect = Instantiate(redEffectObjectPrefab, globeControllers[attackerIndex].transform.position, Quaternion.identity);
            redEffect.transform.DORotate(new Vector3(globeControllers[otherGlobeIndex].transform.position.x, globeControllers[otherGlobeIndex].transform.position.y, globeControllers[otherGlobeIndex].transform.position.z - 180), 0.01f).SetEase(Ease.Linear);

            // The amount is already taken from the attacker; it reaches the target only when the
            // two-second flight ends in EffectMoveDone.
            redEffect.transform.DOMove(globeControllers[otherGlobeIndex].transform.position, 2, false)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    EffectMoveDone(redEffect, otherGlobeIndex, amountToSendValue);
                });
        }
    }
    
    /// <summary>
    /// Applies a computer shot on arrival. A player globe loses the amount, and if it drops below
    /// zero it changes to the computer with the leftover as a positive number: 5 hit by 8 gives -3,
    /// so the computer holds 3. Exactly 0 stays with the player. A computer target gains the
    /// amount, capped at 999. Shots that land after the game ended change nothing.
    /// </summary>
    void EffectMoveDone(GameObject redEffect,int otherGlobeIndex, int amount)
    {
        Destroy(redEffect);

        if(isEnd)
        {
            return;
        }

        if (globeControllers[otherGlobeIndex].isPlayersGlobe)
        {
            globeControllers[otherGlobeIndex].globeNumber -= amount;

            if (globeControllers[otherGlobeIndex].globeNumber < 0)
            {
                globeControllers[otherGlobeIndex].globe.setCurrentSpriteIndex(1);
                Instantiate(redSmokeEffectPrefab, globeControllers[otherGlobeIndex].transform.position, Quaternion.identity);
                globeControllers[otherGlobeIndex].isPlayersGlobe = false;
                globeControllers[otherGlobeIndex].globeNumber *= -1;

                if (globeControllers[otherGlobeIndex].globeNumber > 999)
                {
                    globeControllers[otherGlobeIndex].globeNumber = 999;
                }
                globeControllers[otherGlobeIndex].RefreshNumbers();

                if (CheckForLosing())
                {
                    return;
                }
            }
        }
        else
        {
            globeControllers[otherGlobeIndex].globeNumber += amount;

            if(globeControllers[otherGlobeIndex].globeNumber > 999)
            {
                globeControllers[otherGlobeIndex].globeNumber = 999;
            }
        }
        globeControllers[otherGlobeIndex].RefreshNumbers();
    }

    /// <summary>
    /// Switches every globe from part clicking to target selection: all select colliders are shown,
    /// the clickable parts are hidden on every globe except the sender, and the amount is stored
    /// for RemovePoints and DisableSelectColliders.
    /// </summary>
    public void EnableSelectColliders(int senderInd, int numberReceived)
    {
        senderIndex = senderInd;

        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (!globeControllers[i].selectCollider.activeSelf)
            {
                globeControllers[i].selectCollider.SetActive(true);
            }

            if (i != senderIndex)
            {
                foreach (GameObject partToClick in globeControllers[i].partsToClick)
                {
                    if (partToClick.activeSelf)
                    {
                        partToClick.SetActive(false);
                    }
                }
            }
            globeControllers[i].canSelectColliderClick = true;
            globeControllers[i].canPartClick = false;
        }

        numberToSend = numberReceived;
    }

    /// <summary>
    /// Undoes EnableSelectColliders and hides the parts' sprites again. It returns the pending
    /// amount once and then resets it, so a second call, or a call with nothing pending, returns -1
    /// and changes nothing.
    /// </summary>
    public int DisableSelectColliders()
    {
        if (numberToSend < 0)
        {
            return -1;
        }

        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (globeControllers[i].selectCollider.activeSelf)
            {
                globeControllers[i].selectCollider.SetActive(false);
            }

            foreach (GameObject partToClick in globeControllers[i].partsToClick)
            {
                if (!partToClick.activeSelf)
                {
                    partToClick.SetActive(true);
                }
                if (partToClick.GetComponent<SpriteRenderer>().enabled)
                {
                    partToClick.GetComponent<SpriteRenderer>().enabled = false;
                }
            }

            globeControllers[i].canSelectColliderClick = false;
            globeControllers[i].canPartClick = true;
        }

        int storeNumberToSend = numberToSend;

        numberToSend = -1;

        return storeNumberToSend;
    }

    /// <summary>
    /// Wins once no globe belongs to the computer: computer moves stop and the confetti effect's
    /// end calls die with a win. An empty globe list also counts as a win.
    /// </summary>
    public bool CheckForWin()
    {
        bool isNotEnnemy = true;

        for(int i = 0; i<globeControllers.Length;i++)
        {
            if(!globeControllers[i].isPlayersGlobe)
            {
                isNotEnnemy = false;
                break;
            }
        }

        if(isNotEnnemy)
        {
            isEnd = true;
            canClick = false;

            CancelInvoke();

            var confettiEffect = Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity);
            confettiEffect.ParticleSystemDone += GoodEffectDone;
        }

        return isNotEnnemy;
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD");
        die(GameResult.WIN);
    }

    /// <summary>
    /// Loses once the player owns no globe: computer moves stop and EndGameBad runs two seconds
    /// later. An empty globe list also counts as a loss.
    /// </summary>
    public bool CheckForLosing()
    {
        bool isNotPlayer = true;

        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (globeControllers[i].isPlayersGlobe)
            {
                isNotPlayer = false;
                break;
            }
        }

        if(isNotPlayer)
        {
            isEnd = true;
            canClick = false;

            CancelInvoke();

            Invoke("EndGameBad", 2f);
        }
        return isNotPlayer;
    }

    public void EndGameBad()
    {
        Debug.Log("END GAME BAD");
        die(GameResult.LOSE);
    }


}
