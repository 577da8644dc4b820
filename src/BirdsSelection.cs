/*
 * Runs a three-digit addition or subtraction drill. Transformer draws two operands and an operator
 * onto digit sprites, and keeps only problems whose answer has three digits and needs no carry or
 * borrow. The player taps numPad buttons, which putQ places into the units, tens and hundreds
 * slots in that order; once all three show, the composed number is checked against the operands. A
 * correct answer flies a reward block into place, and CheckForGoodValue then either finishes the
 * game at six or draws a new problem. A wrong answer costs a life and CheckForBadValue clears the
 * entry; the pad's colliders stay disabled while these coroutines wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.GameUtil;

public class BirdsSelection : MainGameScript
{
    public LifeHUD lifes;
    public AudioClip clickFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    /// <summary>
    /// Handles created from the clips above in Start, right after SoundManager.reset.
    /// </summary>
    SoundClip clickFXClip;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    public SimpleSpriteSequence birds;
    public SimpleSpriteSequence operators;

    /// <summary>
    /// setOperator is rebuilt over the operator sprites on every Transformer call, while setBirds
    /// is built once in Start.
    /// </summary>
    Randomizer setOperator;
    Randomizer setBirds;

    /// <summary>
    /// Each operand is shown as three digit sprites whose current index is the digit value;
    /// Transformer writes them and its acceptance check reads the tens and units back.
    /// </summary>
    public SimpleSpriteSequence firstNumberSute;
    public SimpleSpriteSequence FirstnumbersZeci;
    public SimpleSpriteSequence FirstNumbersUnitati;

    public SimpleSpriteSequence secondNumberSute;
    public SimpleSpriteSequence SecondNumbersZeci;
    public SimpleSpriteSequence SecondNumbersUnitati;

    /// <summary>
    /// Display of the player's answer; putQ fills these right to left, and the check weights their
    /// sprite indices by 1, 10 and 100.
    /// </summary>
    public SimpleSpriteSequence ResultNumberUnitati;
    public SimpleSpriteSequence ResultNumbersZeci;
    public SimpleSpriteSequence ResultNumbersSute;

    //second rand for FirstNumber -> 100
    Randomizer setFirstNumber = new Randomizer(1, 9);
    /// <summary>
    /// Hundreds digits come from setFirstNumber and setSecondNumber, and tens and units from
    /// setNumbers; Transformer resets each of them once it reports no numbers left.
    /// </summary>
    Randomizer setSecondNumber = new Randomizer(1, 9);
    Randomizer setNumbers = new Randomizer(0, 9);

    /// <summary>
    /// A button's position in this array is used as the digit it enters, so the array order must
    /// match the digit sprites.
    /// </summary>
    public GameObject[] numPad;

    public GameObject punchSmothFX;
    public GameObject StarsYelowFX;

    /// <summary>
    /// backWell holds the placeholders and ResultNumbers the slot objects of the answer, both
    /// indexed 0 hundreds, 1 tens, 2 units.
    /// </summary>
    public GameObject[] backWell;
    public GameObject[] ResultNumbers;

    public GameObject[] CorectAnswerBlocks;
    public GameObject[] GoToPosition;

    public GameObject boxOperation;
    public GameObject Pasari;
    public GameObject back;

    /// <summary>
    /// FinallResult is the player's composed answer, firstOperand and secondOperand the numbers of
    /// the current problem, and rezultat the expected value that Transformer computes and logs.
    /// </summary>
    int FinallResult;

    int firstOperand;
    int secondOperand;

    /// <summary>
    /// goodAnswers counts correct answers and indexes the next reward block; reaching 6 ends the
    /// game with a win.
    /// </summary>
    int goodAnswers;
    int rezultat;
    int minusResult;

    /// <summary>
    /// Each slot flag is true while its slot still awaits a digit; canClick is set false only in
    /// Finish and is never set back, so from then on all input is blocked.
    /// </summary>
    bool unitati_active = true;
    bool zeci_active = true;
    bool sute_Active = true;
    bool canClick = true;

    void Start()
    {
        SoundManager.reset();
        clickFXClip = SoundManager.getInstance().addSound(clickFX, "SFX");
        goodFXClip = SoundManager.getInstance().addSound(goodFX, "SFX");
        badFXClip = SoundManager.getInstance().addSound(badFX, "SFX");

        // setBirds has to exist before Transformer runs, because Transformer's first step uses it.
        setBirds = new Randomizer(birds.sprites);

        Transformer();
        foreach (GameObject item in numPad)
        {
            // Each pad button gets a MouseEventSystem; putQ receives every mouse event but acts
            // only on MouseUpAsButton.
            item.AddComponent<MouseEventSystem>().MouseEvent += putQ;
        }


    }

    /// <summary>
    /// Handles one pad tap by filling the first empty slot, units before tens before hundreds, and
    /// evaluates the answer once all three show. Example: tapping 6, then 8, then 3 gives units 6,
    /// tens 8, hundreds 3, which reads as 386.
    /// </summary>
    void putQ(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUpAsButton)
        {
            if (canClick)
            {
                // Array.IndexOf gives the tapped button's position, which is used directly as the
                // digit.
                int index = Array.IndexOf(numPad, target);
                Instantiate(punchSmothFX, target.transform.position, Quaternion.identity);
                if (unitati_active)
                {
                    ResultNumbers[2].SetActive(true);
                    ResultNumberUnitati.setCurrentSpriteIndex(index);
                    backWell[2].SetActive(false);
                    unitati_active = false;
                }
                else if (zeci_active)
                {
                    ResultNumbers[1].SetActive(true);
                    ResultNumbersZeci.setCurrentSpriteIndex(index);
                    backWell[1].SetActive(false);
                    zeci_active = false;
                }
                else if (sute_Active)
                {
                    ResultNumbers[0].SetActive(true);
                    ResultNumbersSute.setCurrentSpriteIndex(index);
                    backWell[0].SetActive(false);
                    sute_Active = false;
                }

                // check for corect result
                if (ResultNumbers[0].activeSelf && ResultNumbers[1].activeSelf && ResultNumbers[2].activeSelf)
                {
                    uint Unitati = ResultNumberUnitati.CurrentSpriteIndex;
                    uint Zeci = ResultNumbersZeci.CurrentSpriteIndex;
                    uint Sute = ResultNumbersSute.CurrentSpriteIndex;

                    // Slot sprite indices are digit values, so weighting them by place yields the
                    // number; hundreds 2, tens 3 and units 5 make 200 + 30 + 5 = 235.
                    int answerSute = (int)(100 * Sute);
                    int answerZeci = (int)(10 * Zeci);
                    int answerUnitati = (int)Unitati;

                    FinallResult = answerSute + answerZeci + answerUnitati;

                    // Operator sprite index 0 means addition and any other index is checked as
                    // subtraction; the expected value is recomputed here from the operands rather
                    // than read from rezultat.
                    if (operators.CurrentSpriteIndex == 0)
                    {
                        if (firstOperand + secondOperand == FinallResult)
                        {
                            UnityEngine.Debug.Log("Good Response");
                            goodFXClip.Play();
                            // goodAnswers picks which reward block flies into place.
                            // CorectAnswerBlocks and GoToPosition need at least six entries.
                            CorectAnswerBlocks[goodAnswers].transform.DOMove(GoToPosition[goodAnswers].transform.position, 1f).SetEase(Ease.OutBounce);
                            goodAnswers++;
                            StartCoroutine(FX());
                            foreach (GameObject item in numPad)
                            {
                                // The pad colliders stay off until CheckForGoodValue re-enables
                                // them, so no digit can be entered during the reward animation.
                                item.GetComponent<BoxCollider2D>().enabled = false;
                            }
                            StartCoroutine(CheckForGoodValue());
                        }
                        else
                        {
                            UnityEngine.Debug.Log("Bad Response");
                            // When decreaseLifes reports 0, the game is lost and the method
                            // returns before the bad sound and the reset coroutine.
                            if (lifes.decreaseLifes() == 0)
                            {
                                die(GameResult.LOSE);
                                return;
                            }

                            badFXClip.Play();
                            // CheckForBadValue waits two seconds and then clears the entry for
                            // another try at the same problem.
                            StartCoroutine(CheckForBadValue());
                            foreach (GameObject item in numPad)
                            {
                                item.GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                    }
                    else // for minus
                    {
                        if (firstOperand - secondOperand == FinallResult)
                        {
                            UnityEngine.Debug.Log("Good Response");
                            goodFXClip.Play();
                            CorectAnswerBlocks[goodAnswers].transform.DOMove(GoToPosition[goodAnswers].transform.position, 1f).SetEase(Ease.OutBounce);
                            goodAnswers++;
                            StartCoroutine(FX());
                            // Both coroutines wait before touching any state, so disabling the
                            // colliders after starting them still takes effect first.
                            StartCoroutine(CheckForGoodValue());
                            foreach (GameObject item in numPad)
                            {
                                item.GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.Log("Bad Response");
                            if (lifes.decreaseLifes() == 0)
                            {
                                die(GameResult.LOSE);
                                return;
                            }

                            badFXClip.Play();
                            StartCoroutine(CheckForBadValue());
                            foreach (GameObject item in numPad)
                            {
                                item.GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    // Only an incomplete entry plays the click; a completed one plays the good or
                    // bad sound instead.
                    clickFXClip.Play();
                }
            }
        }
    }

    /// <summary>
    /// Restores empty answer slots two seconds after a wrong answer: it hides the digits, shows the
    /// placeholders, resets the slot flags so entry starts again at units, and re-enables the pad.
    /// </summary>
    IEnumerator CheckForBadValue()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < ResultNumbers.Length; i++)
        {
            ResultNumbers[i].SetActive(false);
        }

        for (int i = 0; i < backWell.Length; i++)
        {
            backWell[i].SetActive(true);
        }
        unitati_active = true;
        sute_Active = true;
        zeci_active = true;
        foreach (GameObject item in numPad)
        {
            item.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// After a correct answer it checks for the sixth success at one second; two seconds later it
    /// draws a new problem and resets the slots and the pad, unless Finish has already cleared
    /// canClick.
    /// </summary>
    IEnumerator CheckForGoodValue()
    {
        yield return new WaitForSeconds(1f);
        if (goodAnswers >= 6)
            Finish();
        yield return new WaitForSeconds(2f);
        if (canClick)
        {
            Invoke("Transformer", 0);

            for (int i = 0; i < ResultNumbers.Length; i++)
            {
                ResultNumbers[i].SetActive(false);
            }

            for (int i = 0; i < backWell.Length; i++)
            {
                backWell[i].SetActive(true);
            }
            unitati_active = true;
            sute_Active = true;
            zeci_active = true;
            if (goodAnswers >= 6)
                Finish();
            foreach (GameObject item in numPad)
            {
                item.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    IEnumerator FX()
    {
        yield return new WaitForSeconds(1f);
        // goodAnswers was already incremented when this coroutine started, so goodAnswers - 1 is the
        // slot that was just filled.
        Instantiate(StarsYelowFX, GoToPosition[goodAnswers - 1].transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Ends the round with a win: hides the board, blocks further input and reports GameResult.WIN
    /// through die.
    /// </summary>
    public void Finish()
    {
        UnityEngine.Debug.Log("END GAME , GOOD");
        boxOperation.SetActive(false);
        Pasari.SetActive(false);
        back.SetActive(false);
        canClick = false;
        die(GameResult.WIN);

    }

    /// <summary>
    /// Draws a new problem: a random bird sprite, an operator and six digits. The draw before the
    /// loop is always replaced, because the loop runs at least once and redraws every value.
    /// </summary>
    void Transformer()
    {
        birds.setCurrentSpriteIndex(setBirds.getRandom());

        setOperator = new Randomizer(operators.sprites);
        int operatorValue = setOperator.getRandom();
        operators.setCurrentSpriteIndex(operatorValue);

        // The tens and units of both operands share setNumbers, so four draws come from one pool,
        // which is reset whenever it reports no numbers left.
        if (!setNumbers.randomRule.hasNumbersLeft())
            setNumbers.randomRule.Reset();
        int firstZeci = setNumbers.getRandom();
        FirstnumbersZeci.setCurrentSpriteIndex(firstZeci);

        if (!setNumbers.randomRule.hasNumbersLeft())
            setNumbers.randomRule.Reset();
        int firstUnitati = setNumbers.getRandom();
        FirstNumbersUnitati.setCurrentSpriteIndex(firstUnitati);

        if (!setNumbers.randomRule.hasNumbersLeft())
            setNumbers.randomRule.Reset();
        int secondZeci = setNumbers.getRandom();
        SecondNumbersZeci.setCurrentSpriteIndex(secondZeci);

        if (!setNumbers.randomRule.hasNumbersLeft())
            setNumbers.randomRule.Reset();
        int secondUnitati = setNumbers.getRandom();
        SecondNumbersUnitati.setCurrentSpriteIndex(secondUnitati);

        if (!setFirstNumber.randomRule.hasNumbersLeft())
            setFirstNumber.randomRule.Reset();
        int firstSute = setFirstNumber.getRandom();
        firstNumberSute.setCurrentSpriteIndex(firstSute);

        if (!setSecondNumber.randomRule.hasNumbersLeft())
            setSecondNumber.randomRule.Reset();
        int secondSute = setSecondNumber.getRandom();
        secondNumberSute.setCurrentSpriteIndex(secondSute);


        for (int i = 0; i < ResultNumbers.Length; i++)
        {
            ResultNumbers[i].SetActive(false);
        }

        // Operands are assembled from the digits by place value; hundreds 4, tens 2 and units 7
        // give 427.
        firstOperand = 100 * firstSute + 10 * firstZeci + firstUnitati;

        secondOperand = 100 * secondSute + 10 * secondZeci + secondUnitati;


        if (operators.CurrentSpriteIndex == 0)
        {
            rezultat = firstOperand + secondOperand;
        }
        else
        {
            rezultat = firstOperand - secondOperand;
        }




        // Redraws until the result has exactly three digits and, for addition, no column sum
        // reaches 10, or, for subtraction, no tens or units digit of the first operand is smaller
        // than the second's.
        bool accepted = false;
        while (!accepted)
        {
            accepted = true;
            if (!setOperator.randomRule.hasNumbersLeft())
                setOperator.randomRule.Reset();
            operatorValue = setOperator.getRandom();
            operators.setCurrentSpriteIndex(operatorValue);

            if (!setNumbers.randomRule.hasNumbersLeft())
                setNumbers.randomRule.Reset();
            firstZeci = setNumbers.getRandom();
            FirstnumbersZeci.setCurrentSpriteIndex(firstZeci);

            if (!setNumbers.randomRule.hasNumbersLeft())
                setNumbers.randomRule.Reset();
            firstUnitati = setNumbers.getRandom();
            FirstNumbersUnitati.setCurrentSpriteIndex(firstUnitati);

            if (!setNumbers.randomRule.hasNumbersLeft())
                setNumbers.randomRule.Reset();
            secondZeci = setNumbers.getRandom();
            SecondNumbersZeci.setCurrentSpriteIndex(secondZeci);

            if (!setNumbers.randomRule.hasNumbersLeft())
                setNumbers.randomRule.Reset();
            secondUnitati = setNumbers.getRandom();
            SecondNumbersUnitati.setCurrentSpriteIndex(secondUnitati);

            if (!setFirstNumber.randomRule.hasNumbersLeft())
                setFirstNumber.randomRule.Reset();
            firstSute = setFirstNumber.getRandom();
            firstNumberSute.setCurrentSpriteIndex(firstSute);

            if (!setSecondNumber.randomRule.hasNumbersLeft())
                setSecondNumber.randomRule.Reset();
            secondSute = setSecondNumber.getRandom();
            secondNumberSute.setCurrentSpriteIndex(secondSute);

            firstOperand = 100 * firstSute + 10 * firstZeci + firstUnitati;

            secondOperand = 100 * secondSute + 10 * secondZeci + secondUnitati;

            if (operators.CurrentSpriteIndex == 0)
            {
                rezultat = firstOperand + secondOperand;
            }
            else
            {
                rezultat = firstOperand - secondOperand;
            }

            // Results outside 100..999 are rejected because the answer has exactly three slots;
            // for example 600 + 500 = 1100 and 341 - 320 = 21 are both redrawn.
            if (rezultat < 100 || rezultat > 999)
            {
                accepted = false;
            }
            else
            {
                // The tens and units digits are read back from the displayed sprites for the
                // column checks.
                int calzeci = (int)FirstnumbersZeci.CurrentSpriteIndex;
                int calUnitati = (int)FirstNumbersUnitati.CurrentSpriteIndex;
                int calSzeci = (int)SecondNumbersZeci.CurrentSpriteIndex;
                int calSunitati = (int)SecondNumbersUnitati.CurrentSpriteIndex;


                if (operators.CurrentSpriteIndex == 0)
                {
                    // Addition with a carry is rejected: 245 + 137 fails because 5 + 7 = 12, while
                    // 234 + 152 = 386 passes.
                    if (calzeci + calSzeci >= 10 || calUnitati + calSunitati >= 10)
                    {
                        accepted = false;
                    }
                }
                else
                {
                    // Subtraction with a borrow is rejected: 523 - 241 fails on the tens because 2
                    // < 4, while 573 - 241 = 332 passes.
                    if (calzeci < calSzeci || calUnitati < calSunitati)
                    {
                        accepted = false;
                    }
                }
            }
        }


        // Logs the accepted problem, for example 573-241=332.
        string calcul = (operators.CurrentSpriteIndex == 0) ? "+" : "-";

        UnityEngine.Debug.Log(firstOperand + calcul + secondOperand + "=" + rezultat);
    }
}
