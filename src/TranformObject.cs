/*
 * Toggles the backWell placeholder of the first empty slot in number, looked up from index 2 to 0
 * (units, tens, hundreds), so the slot awaiting the next digit flashes. Unitati, Zeci and Sute run
 * the same two-phase timer and share its counters and flags, so a slot change in the middle of a
 * phase carries that phase over. Once every number object is active, Update calls none of them.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.GameUtil;

public class TranformObject : MonoBehaviour
{

    public GameObject[] backWell;
    /// <summary>
    /// true just after the placeholder was switched on, and false just after it was switched off.
    /// </summary>
    public bool invisible;
    bool change;
    public float timeBetweenDisappears;
    /// <summary>
    /// Inspector values captured in Start and used to refill the timers.
    /// </summary>
    float timeBetweenDisappearsStore;
    public float disappearTime;
    float disappearTimeStore;
    BirdsSelection lastValue;
    public GameObject[] number;


    // Use this for initialization
    void Start()
    {
        // change starts true so that the first call flips the placeholder at once.
        change = true;
        timeBetweenDisappearsStore = timeBetweenDisappears;
        disappearTimeStore = disappearTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Units take priority, then tens, then hundreds.
        if (!number[2].activeSelf)
        {
            Unitati();
        }
        else if (!number[1].activeSelf)
        {
            Zeci();
        }
        else if (!number[0].activeSelf)
        {
            Sute();
        }
    }

    /// <summary>
    /// The on phase lasts timeBetweenDisappears and the off phase lasts disappearTime; with 1 and
    /// 0.5, the placeholder stays on about 1 s and off about 0.5 s.
    /// </summary>
    public void Unitati() {
        if (invisible)
        {
            // disappears for timeBetweenDisappears
            if (timeBetweenDisappears <= 0)
            {
                // The counter is refilled before this frame's decrement, and change makes the flip
                // happen in this same call.
                change = true;
                timeBetweenDisappears = timeBetweenDisappearsStore;
            }
            timeBetweenDisappears -= Time.deltaTime;
            if (change)
            {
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
    /// Zeci repeats the cycle on backWell[1].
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
    /// Sute repeats the cycle on backWell[0].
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
