/*
 * Blinks the placeholder of the next empty answer slot by checking number from index 2 down to 0,
 * so units blink first, then tens, then hundreds, and toggles the matching backWell entry. The
 * three slot methods share one pair of timers and the invisible and change flags, so moving to the
 * next slot continues the current phase. When all three number objects are active, nothing is
 * toggled.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.GameUtil;


public class ResultIndex : MonoBehaviour {

    public GameObject[] backWell;
    /// <summary>
    /// invisible becomes true right after a placeholder is shown and false right after it is
    /// hidden.
    /// </summary>
    public bool invisible;
    bool change;
    public float timeBetweenDisappears;
    /// <summary>
    /// Start values that each timer is reloaded from when it runs out.
    /// </summary>
    float timeBetweenDisappearsStore;
    public float disappearTime;
    float disappearTimeStore;
    BirdsSelection lastValue;
    public GameObject[] number;

    // Use this for initialization
    void Start()
    {
        change = true;
        timeBetweenDisappearsStore = timeBetweenDisappears;
        disappearTimeStore = disappearTime;
    }
	
	// Update is called once per frame
	void Update () {
        // Only the first inactive slot, starting from units, blinks each frame.
        if (!number[2].activeSelf) {
            Unitati();
        } else if (!number[1].activeSelf) {
            Zeci();
        } else if (!number[0].activeSelf) {
            Sute();
        }
    }

    /// <summary>
    /// The shown phase lasts timeBetweenDisappears and the hidden phase lasts disappearTime. With
    /// 0.5 and 0.3, the placeholder is shown, hidden about 0.5 s later, and shown again about 0.3 s
    /// after that.
    /// </summary>
    public void Unitati() { 
    if (invisible)
            {
                // disappears for timeBetweenDisappears
                if (timeBetweenDisappears <= 0)
                {
                    // change marks that the placeholder should flip in this call; the counter is
                    // reloaded before the decrement below.
                    change = true;
                    timeBetweenDisappears = timeBetweenDisappearsStore;
                }
                timeBetweenDisappears -= Time.deltaTime;
                if (change) {
                    backWell[2].SetActive(false);
                    invisible = false;
                    change = false;
                }
            }
            else
            {
                // appears for disappearTime
                if (disappearTime <= 0)
                {
                    change = true;
                    disappearTime = disappearTimeStore;
                }
                disappearTime -= Time.deltaTime;
                if (change)
                {
                    backWell[2].SetActive(true);
                    invisible = true;
                    change = false;
                    
                }
            }
        
    }

    /// <summary>
    /// Same cycle as Unitati, applied to backWell[1].
    /// </summary>
    public void Zeci()
    {
        if (invisible)
        {
            // disappears for timeBetweenDisappears
            if (timeBetweenDisappears <= 0)
            {
                change = true;
                timeBetweenDisappears = timeBetweenDisappearsStore;               
            }
            timeBetweenDisappears -= Time.deltaTime;
            if (change)
            {
                backWell[1].SetActive(false);
                invisible = false;
                change = false;
            }
        }
        else
        {
            // appears for disappearTime
            if (disappearTime <= 0)
            {
                change = true;
                disappearTime = disappearTimeStore;               
            }
            disappearTime -= Time.deltaTime;
            if (change)
            {
                backWell[1].SetActive(true);
                invisible = true;
                change = false;
            }
        }
    }

    /// <summary>
    /// Same cycle applied to backWell[0], the hundreds placeholder.
    /// </summary>
    public void Sute()
    {
        if (invisible)
        {
            // disappears for timeBetweenDisappears
            if (timeBetweenDisappears <= 0)
            {
                change = true;
                timeBetweenDisappears = timeBetweenDisappearsStore;
            }
            timeBetweenDisappears -= Time.deltaTime;
            if (change)
            {
                backWell[0].SetActive(false);
                invisible = false;
                change = false;
            }
        }
        else
        {
            // appears for disappearTime
            if (disappearTime <= 0)
            {
                change = true;
                disappearTime = disappearTimeStore;
            }
            disappearTime -= Time.deltaTime;
            if (change)
            {
                backWell[0].SetActive(true);
                invisible = true;
                change = false;
            }
        }
    }
}
