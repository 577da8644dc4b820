/*
 * Runs a four-round game on a map. In each round a vertical line slides to a random x, a dot
 * slides along it to a random y, and the player must enter the shown three-digit number by
 * clicking one button from each of three digit groups. putQ starts a round, and its tweens end in
 * CanClick, which opens input. The digit handlers fill rightSideNumbers, and CheckIfValidNumber
 * compares them with lineNumbers once all three groups are chosen. A match drops a circle at the
 * dot and leads through GoodEffectDone to the next putQ. A mismatch costs a life. After the last
 * round the lineRenderer shows all four points joined.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class FindCityCoordonates : MainGameScript
{
    public float xLineMin = -8f;
    public float xLineMax = 3f;
    public float yCircleMin = -4f;
    public float yCircleMax = 4f;
    public float lineMiddlePoint = -2.5f;
    public LifeHUD lifeHUD;
    public float timeCalcSpeed = 0.1f;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    public ParticleSystemCleaner clickEffectPrefab;
    public ParticleSystemCleaner goodEffectPrefab;
    public LineRenderer lineRenderer;
    public GameObject circlePrefab;
    public Transform line;
    public Transform lineDot;

    public GameObject lineNumbersParent;
    public SimpleSpriteSequence[] lineNumbers;
    public SimpleSpriteSequence[] rightSideNumbers;

    public GameObject[] unitati;
    public GameObject[] zeci;
    public GameObject[] sute;

    public GameObject reloadBtn;

    /// <summary>
    /// There is one flag per digit group, so each group takes a single click. All three are set
    /// back to true together by a wrong answer, by the reload button or when the next round opens.
    /// </summary>
    private bool canClickUnitati = true;
    private bool canClickZeci = true;
    private bool canClickSute = true;

    /// <summary>
    /// This is the master switch for digit and reload input. It is true from CanClick until a
    /// correct answer or the loss of the last life.
    /// </summary>
    public bool canClick = false;

    /// <summary>
    /// asked starts at -1 and putQ increments it first, so the rounds use indices 0 to 3 of the
    /// four-element coordinate arrays. The game ends after the round in which asked reaches toAsk.
    /// </summary>
    private int toAsk = 3;
    private int asked = -1;

    private int currentCoord = 0;
    private List<int> alreadyUsedCoords = new List<int>();
    private float[] lineXCoords = new float[4];
    private float[] circleYCoords = new float[4];
    private List<GameObject> instantiatedCircles = new List<GameObject>();
    private TimeCalculator timeCalc;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;

    // Use this for initialization
    void Start()
    {
        // The shared sound manager is reset before the instance is fetched and the three effect
        // clips are registered on the "SFX" channel.
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        foreach (GameObject button in unitati)
        {
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += UnitateClicked;
        }
        foreach (GameObject button in zeci)
        {
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += ZeceClicked;
        }
        foreach (GameObject button in sute)
        {
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += SutaClicked;
        }

        reloadBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += ReloadButtonClicked;
        
        // Two x values land left of lineMiddlePoint - 1.5 and two right of lineMiddlePoint + 1.5.
        // With the defaults that means -8 to -4 on the left and -1 to 3 on the right.
        lineXCoords[0] = UnityEngine.Random.Range(xLineMin, lineMiddlePoint - 1.5f);
        lineXCoords[1] = UnityEngine.Random.Range(xLineMin, lineMiddlePoint - 1.5f);
        lineXCoords[2] = UnityEngine.Random.Range(lineMiddlePoint + 1.5f, xLineMax);
        lineXCoords[3] = UnityEngine.Random.Range(lineMiddlePoint + 1.5f, xLineMax);

        // Points 0 and 3 sit above y = 1.5 and points 1 and 2 below -1.5, so the points run
        // top-left, bottom-left, bottom-right, top-right.
        circleYCoords[0] = UnityEngine.Random.Range(1.5f, yCircleMax);
        circleYCoords[1] = UnityEngine.Random.Range(yCircleMin, -1.5f);
        circleYCoords[2] = UnityEngine.Random.Range(yCircleMin, -1.5f);
        circleYCoords[3] = UnityEngine.Random.Range(1.5f, yCircleMax);

        
        // The loop writes positions 0 to 3, and the extra write at index 4 closes the shape back
        // at point 0, so lineRenderer must hold at least five positions.
        for (int i = 0; i < lineXCoords.Length; i++)
        {
            lineRenderer.SetPosition(i, new Vector3(lineXCoords[i], circleYCoords[i], 0));
        }
        lineRenderer.SetPosition(4, new Vector3(lineXCoords[0], circleYCoords[0],0));

        // The target digits stay hidden until CanClick shows them at the end of the first round's
        // movement.
        if (lineNumbersParent.activeSelf)
        {
            lineNumbersParent.SetActive(false);
        }

        // timeCalc has to exist before putQ, which uses it to time the line and dot tweens.
        timeCalc = new TimeCalculator(1, timeCalcSpeed);

        putQ();
    }

    private void ReloadButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.mouseUpAsButton)
        {
            if (canClick == false)
            {
                return;
            }
            else
            {
                // Reload clears the chosen digits and reopens every group without costing a life.
                ResetRightSideNumbers();
                canClickUnitati = true;
                canClickZeci = true;
                canClickSute = true;
            }
        }
    }

    private void UnitateClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.mouseUpAsButton)
        {
            if (canClick == false)
            {
                return;
            }
            if (canClickUnitati)
            {
                canClickUnitati = false;
                sManager.Play(clickFXClip);
                Instantiate(clickEffectPrefab, target.transform.position, Quaternion.identity);
                // Button order sets the digit: the button at index k enters k + 1, so these groups
                // can't enter 0.
                int uIndex = Array.IndexOf(unitati, target) + 1;
                rightSideNumbers[0].setCurrentSpriteIndex(uIndex);
                if (!rightSideNumbers[0].gameObject.activeSelf)
                {
                    rightSideNumbers[0].gameObject.SetActive(true);
                }
                CheckIfValidNumber();
            }
        }
    }

    private void ZeceClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.mouseUpAsButton)
        {
            if (canClick == false)
            {
                return;
            }
            if (canClickZeci)
            {
                canClickZeci = false;
                sManager.Play(clickFXClip);
                Instantiate(clickEffectPrefab, target.transform.position, Quaternion.identity);
                int zIndex = Array.IndexOf(zeci, target) + 1;
                rightSideNumbers[1].setCurrentSpriteIndex(zIndex);
                // Choosing tens also reveals the units slot, and choosing hundreds reveals all
                // three. Digits therefore appear from the right, and an unchosen slot still shows
                // index 0.
                if (!rightSideNumbers[0].gameObject.activeSelf)
                {
                    rightSideNumbers[0].gameObject.SetActive(true);
                }
                if (!rightSideNumbers[1].gameObject.activeSelf)
                {
                    rightSideNumbers[1].gameObject.SetActive(true);
                }
                CheckIfValidNumber();
            }
        }
    }

    private void SutaClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.mouseUpAsButton)
        {
            if (canClick == false)
            {
                return;
            }
            if (canClickSute)
            {
                canClickSute = false;
                sManager.Play(clickFXClip);
                Instantiate(clickEffectPrefab, target.transform.position, Quaternion.identity);
                int sIndex = Array.IndexOf(sute, target);
                rightSideNumbers[2].setCurrentSpriteIndex(sIndex + 1);
                if (!rightSideNumbers[0].gameObject.activeSelf)
                {
                    rightSideNumbers[0].gameObject.SetActive(true);
                }
                if (!rightSideNumbers[1].gameObject.activeSelf)
                {
                    rightSideNumbers[1].gameObject.SetActive(true);
                }
                if (!rightSideNumbers[2].gameObject.activeSelf)
                {
                    rightSideNumbers[2].gameObject.SetActive(true);
                }
                CheckIfValidNumber();
            }
        }
    }

    private void CheckIfValidNumber()
    {
        // The check runs only once every group has been used.
        if (canClickUnitati == false && canClickZeci == false && canClickSute == false)
        {
            bool good = true;
            // Both arrays share one digit order: 0 is units, 1 is tens, 2 is hundreds. For 372 the
            // player needs unitati button 1, zeci button 6 and sute button 2.
            for (int i = 0; i < lineNumbers.Length; i++)
            {
                if (lineNumbers[i].CurrentSpriteIndex != rightSideNumbers[i].CurrentSpriteIndex)
                {
                    good = false;
                    break;
                }
            }
            if (good)
            {
                // Input stays closed until the next round's CanClick, or for good after the last
                // round.
                canClick = false;
                Debug.Log("GOOD MATCH");
                sManager.Play(goodFXClip);
                Vector3 effectPos = lineNumbers[1].transform.position;

                // The circle marks the found point at the dot's current position, and the list
                // keeps it.
                GameObject newCircle = Instantiate(circlePrefab, lineDot.position, Quaternion.identity);
                instantiatedCircles.Add(newCircle);
                // After the last round the moving line is hidden and the closed outline through
                // all four points is shown, with the effect placed at a fixed point.
                if (asked >= toAsk)
                {
                    line.gameObject.SetActive(false);
                    lineRenderer.enabled = true;
                    effectPos = new Vector3(-2.8f, 0f, 0f);
                }

                // The next step waits for the particle effect to finish, so the next round begins
                // in GoodEffectDone.
                Instantiate(goodEffectPrefab, effectPos, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("BAD MATCH");
                sManager.Play(badFXClip);
                // At zero lives the game is lost. The group flags below still reset, but canClick
                // is false, so no input follows.
                int life = lifeHUD.decreaseLifes();
                if (life == 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(GameResult.LOSE);
                }
                ResetRightSideNumbers();
                canClickUnitati = true;
                canClickZeci = true;
                canClickSute = true;
            }
        }
    }

    private void ResetRightSideNumbers()
    {
        // Each slot is hidden and set to index 0, which CheckIfValidNumber would treat as a digit
        // 0.
        for (int i = 0; i < rightSideNumbers.Length; i++)
        {
            rightSideNumbers[i].gameObject.SetActive(false);
            rightSideNumbers[i].setCurrentSpriteIndex(0);
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // The same asked >= toAsk test as in CheckIfValidNumber decides whether this was the last
        // round.
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD");
            die(GameResult.WIN);
            return;
        }
        ResetRightSideNumbers();
        lineNumbersParent.SetActive(false);
        putQ();
    }

    void putQ()
    {
        // Rounds 0 and 2 draw from 100 to 499 and rounds 1 and 3 from 500 to 999. Any number with
        // a zero tens digit (value % 100 < 10) or a zero units digit is redrawn, which keeps every
        // digit one the buttons can enter.
        asked++;
        if (asked == 0 || asked == 2)
        {
            do
            {
                currentCoord = UnityEngine.Random.Range(100, 500);
            }
            while (currentCoord % 100 < 10 || currentCoord % 10 == 0);
        }
        else
        {
            do
            {
                currentCoord = UnityEngine.Random.Range(500, 1000);
            }
            while (currentCoord % 100 < 10 || currentCoord % 10 == 0);
        }

        alreadyUsedCoords.Add(currentCoord);
        // Digits go into lineNumbers from the right: 372 gives index 2 = 3, index 1 = 7, index 0 =
        // 2.
        lineNumbers[2].setCurrentSpriteIndex(currentCoord / 100);
        int tensAndUnits = currentCoord % 100;
        lineNumbers[1].setCurrentSpriteIndex(tensAndUnits / 10);
        lineNumbers[0].setCurrentSpriteIndex(tensAndUnits % 10);


        // The horizontal move takes twice the calculated time. The dot's vertical move is delayed
        // by that same time, so the two run one after the other before input opens.
        float lineTime = timeCalc.calcTime(line.position, new Vector3(lineXCoords[asked], 0f, 0f));
        lineTime *= 2;
        line.DOMoveX(lineXCoords[asked], lineTime, false).SetEase(Ease.Linear);
        float lineDotTime = timeCalc.calcTime(lineDot.position, new Vector3(0f, circleYCoords[asked], 0f));
        lineDot.DOMoveY(circleYCoords[asked], lineDotTime, false).SetEase(Ease.Linear).SetDelay(lineTime).OnComplete(CanClick);

    }

    void CanClick()
    {
        // This reveals the target digits and opens all input for the round.
        lineNumbersParent.SetActive(true);
        canClickUnitati = true;
        canClickZeci = true;
        canClickSute = true;
        canClick = true;
    }
}
