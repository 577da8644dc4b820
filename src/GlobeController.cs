/*
 * Drives one globe in a number-transfer game. Every numberIncreaseTimer seconds its number grows
 * by increaseAmount, capped at 999, until mainScript reports the end. On a player's globe,
 * clicking a part picks 25, 50 or 75 percent of the number and passes it to
 * mainScript.EnableSelectColliders. Clicking another globe's select collider then sends a green
 * effect from the sender to that globe. When the effect arrives, the receiving globe takes the
 * amount from mainScript.DisableSelectColliders. It adds the amount if it belongs to the player.
 * Otherwise it subtracts it, and if the result goes below zero the globe turns into a player
 * globe.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;
using System;
using DG.Tweening;

public class GlobeController : MonoBehaviour
{
    public GameObject redEffectObjectPrefab;
    public GameObject greenEffectObjectPrefab;
    public GlobeGame mainScript;
    public SimpleSpriteSequence globe;
    /// <summary>
    /// The globe's current sprite index picks which digit set to use. Within a set, index 0 is
    /// units, 1 is tens and 2 is hundreds.
    /// </summary>
    public MultiDimensionalSpriteArray[] numbers;
    public GameObject[] partsToClick;
    public GameObject selectCollider;
    public bool isPlayersGlobe = false;
    public int globeNumber = 0;
    public float numberIncreaseTimer = 1f;
    public int increaseAmount = 1;

    private float timePassed = 0f;

    [HideInInspector]
    public bool canSelectColliderClick = false;
    [HideInInspector]
    public bool canPartClick = true;

    private int numberToSend = 0;
    // Use this for initialization

    void Start()
    {
        RefreshNumbers();

        foreach (GameObject part in partsToClick)
        {
            part.GetOrAddComponent<MouseEventSystem>().MouseEvent += PartClicked;
        }

        selectCollider.GetOrAddComponent<MouseEventSystem>().MouseEvent += SelectColliderClicked;
    }

    public void RefreshNumbers()
    {
        // Leading digits are hidden for smaller values: 305 shows 3, 0, 5; 42 hides hundreds and
        // shows 4, 2; 7 shows only the units digit.
        if (globeNumber >= 100)
        {
            if (numbers[(int)globe.CurrentSpriteIndex][2].gameObject.activeSelf == false)
            {
                numbers[(int)globe.CurrentSpriteIndex][2].gameObject.SetActive(true);
            }
            numbers[(int)globe.CurrentSpriteIndex][1].gameObject.SetActive(true);
            numbers[(int)globe.CurrentSpriteIndex][2].setCurrentSpriteIndex(globeNumber / 100);
            int tensAndUnits = globeNumber % 100;
            numbers[(int)globe.CurrentSpriteIndex][1].setCurrentSpriteIndex(tensAndUnits / 10);
            numbers[(int)globe.CurrentSpriteIndex][0].setCurrentSpriteIndex(tensAndUnits % 10);
        }
        else
        {
            if (numbers[(int)globe.CurrentSpriteIndex][2].gameObject.activeSelf)
            {
                numbers[(int)globe.CurrentSpriteIndex][2].gameObject.SetActive(false);
            }
            if (globeNumber >= 10)
            {
                if (numbers[(int)globe.CurrentSpriteIndex][1].gameObject.activeSelf == false)
                {
                    numbers[(int)globe.CurrentSpriteIndex][1].gameObject.SetActive(true);
                }
                numbers[(int)globe.CurrentSpriteIndex][1].setCurrentSpriteIndex(globeNumber / 10);
                numbers[(int)globe.CurrentSpriteIndex][0].setCurrentSpriteIndex(globeNumber % 10);
            }
            else
            {
                if (numbers[(int)globe.CurrentSpriteIndex][1].gameObject.activeSelf)
                {
                    numbers[(int)globe.CurrentSpriteIndex][1].gameObject.SetActive(false);
                }
                numbers[(int)globe.CurrentSpriteIndex][0].setCurrentSpriteIndex(globeNumber);
            }
        }
    }

    void SelectColliderClicked(GameObject target, MouseEventType type)
    {
        // Receiving is allowed only when the game accepts clicks and mainScript has enabled this
        // globe's collider for a pending send.
        if (type == MouseEventType.mouseUpAsButton && mainScript.canClick && canSelectColliderClick == true)
        {
            // The collider's parent name must contain an index after the first underscore. A send
            // to the sender's own globe is ignored.
            int targetParentIndex = int.Parse(target.transform.parent.name.Split('_')[1]);
            if (targetParentIndex == mainScript.senderIndex)
            {
                return;
            }


            mainScript.RemovePoints();
            
            // The effect starts at the sender globe and travels to this globe's collider over two
            // seconds. Clicks stay blocked until the effect arrives.
            GameObject greenEffect = Instantiate(greenEffectObjectPrefab, mainScript.globeControllers[mainScript.senderIndex].transform.position, Quaternion.identity);
            greenEffect.transform.DORotate(new Vector3(transform.position.x, transform.position.y, transform.position.z - 180), 0.01f).SetEase(Ease.Linear);
            greenEffect.transform.DOMove(target.transform.position, 2f, false).SetEase(Ease.Linear).OnComplete(() => { EffectMoveDone(greenEffect); });
            mainScript.canClick = false;

        }
    }

    private void EffectMoveDone(GameObject greenEffect)
    {
        // The effect is destroyed before the end check, so it is removed even when the game has
        // already ended.
        Destroy(greenEffect);
        if (mainScript.isEnd)
        {
            return;
        }
        // A negative amount from mainScript aborts the transfer, and canClick is left false here.
        int sentAmount = mainScript.DisableSelectColliders();
        if (sentAmount < 0)
        {
            return;
        }

        if (isPlayersGlobe)
        {
            globeNumber += sentAmount;
            if (globeNumber > 999)
            {
                globeNumber = 999;
            }
            RefreshNumbers();
            mainScript.canClick = true;
        }
        else
        {
            // The amount is subtracted from a globe that isn't the player's. Going below zero
            // captures it: with 40 left and 55 sent, the globe ends at 15 and becomes the
            // player's.
            globeNumber -= sentAmount;
            if (globeNumber < 0)
            {
                // Switching to sprite 0 also changes which digit set RefreshNumbers writes to, and
                // RefreshNumbers runs again when the smoke effect ends.
                globe.setCurrentSpriteIndex(0);
                mainScript.sManager.Play(mainScript.goodFXClip);
                Instantiate(mainScript.greenSmokeEffectPrefab, transform.position, Quaternion.identity).ParticleSystemDone += GreenSmokeEffectDone;
                isPlayersGlobe = true;

                globeNumber *= -1;
                if (globeNumber > 999)
                {
                    globeNumber = 999;
                }
            }
            RefreshNumbers();
            // Clicks reopen only if mainScript reports no win.
            if (!mainScript.CheckForWin())
            {
                mainScript.canClick = true;
            }           
        }
    }

    private void GreenSmokeEffectDone(ParticleSystemEvent target)
    {
        RefreshNumbers();
    }

    void PartClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.mouseUpAsButton && isPlayersGlobe && mainScript.canClick && canPartClick)
        {
            int index = Array.IndexOf(partsToClick, target);
            // The clicked part and every lower part are highlighted, marking 25, 50 or 75 percent.
            target.GetComponent<SpriteRenderer>().enabled = true;
            // numberToSend is reset first, so a part not in partsToClick sends 0.
            numberToSend = 0;
            if (index == 0)
            {
                // Amounts round up: at 10, part 0 sends ceil(2.5) = 3 and part 1 sends 5.
                numberToSend = Mathf.CeilToInt(globeNumber * 0.25f);
            }
            else if (index == 1)
            {
                partsToClick[0].GetComponent<SpriteRenderer>().enabled = true;
                numberToSend = Mathf.CeilToInt(globeNumber * 0.5f);
            }
            else if (index == 2)
            {
                partsToClick[0].GetComponent<SpriteRenderer>().enabled = true;
                partsToClick[1].GetComponent<SpriteRenderer>().enabled = true;
                numberToSend = Mathf.CeilToInt(globeNumber * 0.75f);
            }
            mainScript.sManager.Play(mainScript.clickFXClip);
            // This globe's own index comes from the number after the first underscore in its name.
            mainScript.EnableSelectColliders(int.Parse(transform.name.Split('_')[1]), numberToSend);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mainScript.isEnd)
        {
            return;
        }
        // timePassed resets to zero instead of carrying over, so each step waits at least
        // numberIncreaseTimer.
        timePassed += Time.deltaTime;
        if (timePassed >= numberIncreaseTimer)
        {
            timePassed = 0f;
            globeNumber += increaseAmount;
            if (globeNumber > 999)
            {
                globeNumber = 999;
            }
            RefreshNumbers();
        }
    }
}
