/*
 * Runs one division exercise at a time, chosen at random from three layouts: tap the quotient, tap
 * the divisor, or type the two-digit dividend. DoStart draws fresh numbers for all three layouts
 * and shows one through operationsIndex. Each pad tap reaches setNumber, which compares the
 * button's position in padColliders with the hidden value of the live layout. A right answer locks
 * the pad, fades that layout out and starts GenerateAsNew, which restores the sprites after one
 * second, counts the answer and sets up the next exercise. A wrong answer costs a life, and a
 * ReopenPad coroutine clears the tapped digit and unlocks the pad one second later.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;

/// <summary>
/// Drives three division exercises that share one number pad; operationsIndex picks which one is
/// live and setNumber checks taps against it. Seven good answers end the game with die(GameResult.WIN), running
/// out of lives ends it with die(GameResult.LOSE).
/// </summary>
public class CosmosMathCalculation: MainGameScript
{
    public AudioClip clickFX, goodFX, badFX;

    /// <summary>
    /// Two-digit dividends for all three exercises come from this one Randomizer. Each draw site
    /// calls Reset once hasNumbersLeft reports false, and only then draws.
    /// </summary>
    Randomizer MultipleNumbersRnd = new Randomizer(10,99);
    /// <summary>
    /// Divisors for every exercise share this one source, so the reroll loops in DoStart all draw
    /// from the same pool.
    /// </summary>
    Randomizer SingleNumberRnd = new Randomizer(1,9);
    /// <summary>
    /// Its draw becomes the operationsIndex frame, and frames 0, 1 and 2 are the three exercises
    /// that setNumber checks.
    /// </summary>
    Randomizer operatorRND = new Randomizer(0,2);
    public LifeHUD lifes;
    public GameObject NumPad;
    /// <summary>
    /// A button's position in this array is the digit it enters, because setNumber uses
    /// Array.IndexOf. The order must therefore match the digits that Start paints on the NumPad
    /// children.
    /// </summary>
    public GameObject[] padColliders;
    /// <summary>
    /// Its current frame selects the live exercise, and setNumber reads CurrentSpriteIndex to pick
    /// which comparison runs.
    /// </summary>
    public SimpleSpriteSequence operationsIndex;

    /// <summary>
    /// Tens and units sprites of the first exercise's dividend; element 0 gets the first decimal
    /// digit.
    /// </summary>
    public SimpleSpriteSequence[] firstNumberFromFirstOperation;
    public SimpleSpriteSequence SecondNumberFromFirstOperation;
    public SimpleSpriteSequence[] FirstNumberFromSecondOperation;
    public SimpleSpriteSequence SecondNumberFromThirdOperation;
    /// <summary>
    /// Slot where the tapped divisor appears in the second exercise. It stays hidden through
    /// secondNumberSOActive until a tap.
    /// </summary>
    public SimpleSpriteSequence secondNumberSO;
   
    public SimpleSpriteSequence rezultatfromFO;
    public SimpleSpriteSequence rezultatFromSO;
    public SimpleSpriteSequence rezultatFromTO;
    public SimpleSpriteSequence firstNumberFromThirdOperation_1;
    public SimpleSpriteSequence firstNumberFromThirdOperation_2;
    
    public SpriteRenderer[] firstOperationSigns;
    public SpriteRenderer[] secondOperationSigns;
    public SpriteRenderer[] thirdOperationSigns;

    private SpriteRenderer[] doFade;
    /// <summary>
    /// Element 0 reveals the typed tens digit of the third exercise, and element 1 reveals the
    /// units digit.
    /// </summary>
    public GameObject[] thirdNumberSetActive;
    public GameObject firstResultFOActive;
    public GameObject secondNumberSOActive;

    /// <summary>
    /// Dividends drawn by the three number generators. DoStart redraws them until each one divides
    /// exactly.
    /// </summary>
    private int dividendFO;
    private int dividendSO;
    private int dividendTO;
    private int quotientFO;
    private int quotientSO;
    private int quotientTO;
    /// <summary>
    /// The hidden answer of the second exercise: the player taps the divisor while the quotient is
    /// shown.
    /// </summary>
    private int divisorSO;
    /// <summary>
    /// The tens value, already multiplied by ten, from the first tap of the third exercise. It is
    /// added to typedUnits to form thirdSum.
    /// </summary>
    private int typedTens;
    private int typedUnits;
    private int thirdSum;
    /// <summary>
    /// Counts solved exercises. It is raised in GenerateAsNew, and that is where the check against
    /// seven runs.
    /// </summary>
    private int goodAnswers;
    /// <summary>
    /// Scratch value for the digit being parsed, overwritten on every loop pass of the three number
    /// generators.
    /// </summary>
    private int FirstCifra;

    public GameObject operationSequence;
    public GameObject operationToFade_1;
    private SpriteRenderer[] operatorsToFade;

    private SoundClip clickFXClip, goodFXClip, badFXClip;

    /// <summary>
    /// True while the third exercise waits for its first digit. The tens tap sets it false, and
    /// GenerateAsNew or ReopenPadAfterWrongTO sets it back to true.
    /// </summary>
    private bool awaitingTens = true;

    void Start()
    {
        // Clears sounds left registered by earlier scenes before adding this game's three effects.
        SoundManager.reset();
        clickFXClip = SoundManager.getInstance().addSound(clickFX,"SFX");
        goodFXClip = SoundManager.getInstance().addSound(goodFX,"SFX");
        badFXClip = SoundManager.getInstance().addSound(badFX,"SFX");
        int frame = 0;
        // Paints the pad children with frames 0, 1, 2 and so on in hierarchy order, so the nth
        // child shows digit n.
        SimpleSpriteSequence[] numbers = NumPad.GetComponentsInChildren<SimpleSpriteSequence>();
        foreach (var item in numbers) {
            item.setCurrentSpriteIndex(frame);
            frame++;
        }
        foreach (var padButton in padColliders) {
           padButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += setNumber; 
        }
        // The first exercise is set up at once, without the one-second delay used between later
        // exercises.
        DoStart();
    }
    /// <summary>
    /// Runs after a right answer. The one-second wait matches the one-second fade-out started in
    /// setNumber, so the old numbers are gone before new ones appear.
    /// </summary>
    IEnumerator GenerateAsNew()
    {
        yield return new WaitForSeconds(1.0f); 
       
       // Alpha returns to 1 within 0.01 s on all three layouts, not only the solved one, because
       // any layout may be picked next.
       firstNumberFromFirstOperation[0].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       firstNumberFromFirstOperation[1].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       SecondNumberFromFirstOperation.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       rezultatfromFO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       firstOperationSigns[0].DOFade(1f, .01f).SetEase(Ease.Linear);
       firstOperationSigns[1].DOFade(1f, .01f).SetEase(Ease.Linear);

       FirstNumberFromSecondOperation[0].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       FirstNumberFromSecondOperation[1].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       secondNumberSO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       rezultatFromSO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       secondOperationSigns[0].DOFade(1f, .01f).SetEase(Ease.Linear);
       secondOperationSigns[1].DOFade(1f, .01f).SetEase(Ease.Linear);

       firstNumberFromThirdOperation_1.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       firstNumberFromThirdOperation_2.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       SecondNumberFromThirdOperation.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       rezultatFromTO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(1f, .01f).SetEase(Ease.Linear);
       thirdOperationSigns[0].DOFade(1f, .01f).SetEase(Ease.Linear);
       thirdOperationSigns[1].DOFade(1f, .01f).SetEase(Ease.Linear);

       Invoke("DoStart", 0);
       goodAnswers++;
       // The answer slots go back to frame 0 and the third exercise expects its tens digit again,
       // whichever exercise was just solved.
       rezultatfromFO.setCurrentSpriteIndex(0);
       secondNumberSO.setCurrentSpriteIndex(0);
       firstNumberFromThirdOperation_1.setCurrentSpriteIndex(0);
       firstNumberFromThirdOperation_2.setCurrentSpriteIndex(0);
       awaitingTens = true;

       if (goodAnswers >= 7)
       {
           EndGame();
           
       }

       // Unlocks the pad that setNumber locked when the right answer arrived.
       foreach (var padButton in padColliders)
       {
           
           padButton.GetComponent<CircleCollider2D>().enabled = true;
           
       }
    }

    /// <summary>
    /// Reached from GenerateAsNew once goodAnswers reaches seven. It hides the equation and the pad
    /// and locks every button.
    /// </summary>
    public void EndGame()
    {
        operationSequence.SetActive(false);
        NumPad.SetActive(false);
        foreach (var padButton in padColliders)
        {

            padButton.GetComponent<CircleCollider2D>().enabled = false;

        }
        Debug.Log("END GAME, GOOD");

        die(GameResult.WIN);  
    }
    /// <summary>
    /// Draws numbers for all three exercises, then picks which one is shown. For each exercise it
    /// keeps drawing a two-digit dividend and a single-digit divisor until the division is exact
    /// and the quotient is below ten. This matters because the quotient and divisor answers are
    /// each entered with one pad digit.
    /// </summary>
    public void DoStart()
    {
        GetFirstNumberFromFirstOperation();
        GetSecondNumberFromSecondOperation();
        getNumberFromThirdOperation();
        // The answer slots start hidden, so only the question is visible.
        firstResultFOActive.SetActive(false);
        secondNumberSOActive.SetActive(false);
        for (int i = 0; i < thirdNumberSetActive.Length;i++ )
        {
            thirdNumberSetActive[i].SetActive(false);
        }

        if (!operatorRND.randomRule.hasNumbersLeft())
        {
            operatorRND.randomRule.Reset();
        }
        // The live exercise is picked only now, after all three layouts hold numbers.
        operationsIndex.setCurrentSpriteIndex(operatorRND.getRandom());

        if (!SingleNumberRnd.randomRule.hasNumbersLeft())
        {
            SingleNumberRnd.randomRule.Reset();
        }
        divisorSO = SingleNumberRnd.getRandom();
        var remainderSO = dividendSO % divisorSO;
        quotientSO = dividendSO / divisorSO;

        // Example: 72 with divisor 2 gives quotient 36, which is too large, so both numbers are
        // redrawn. 72 with divisor 8 gives 9 with remainder 0, which ends the loop. Every pass
        // redraws the dividend as well as the divisor.
        while ((remainderSO != 0) || (quotientSO >= 10))
        {
            GetSecondNumberFromSecondOperation();
            if (!SingleNumberRnd.randomRule.hasNumbersLeft())
            {
                SingleNumberRnd.randomRule.Reset();
            }
            divisorSO = SingleNumberRnd.getRandom();
            remainderSO =  dividendSO % divisorSO;
            quotientSO = dividendSO / divisorSO;
        }

        // In the second exercise the quotient is shown, and divisorSO is the hidden answer.
        rezultatFromSO.setCurrentSpriteIndex(quotientSO);

        if (!SingleNumberRnd.randomRule.hasNumbersLeft())
        {
            SingleNumberRnd.randomRule.Reset();
        }
        // The first exercise shows its divisor, and quotientFO is what the player taps. Its
        // dividend was drawn at the top of DoStart.
        var divisorFO = SingleNumberRnd.getRandom();
        SecondNumberFromFirstOperation.setCurrentSpriteIndex(divisorFO);

        if (!SingleNumberRnd.randomRule.hasNumbersLeft())
        {
            SingleNumberRnd.randomRule.Reset();
        }


        // First exercise: the player taps the quotient, which must match quotientFO.
        var remainderFO = dividendFO % divisorFO;
        quotientFO = dividendFO / divisorFO;
        while ((remainderFO != 0) || (quotientFO >= 10))
        {
            GetFirstNumberFromFirstOperation();
            if (!SingleNumberRnd.randomRule.hasNumbersLeft())
            {
                SingleNumberRnd.randomRule.Reset();
            }
            divisorFO = SingleNumberRnd.getRandom();
            // The sprite is set on every reroll, so the shown divisor matches the one finally
            // accepted.
            SecondNumberFromFirstOperation.setCurrentSpriteIndex(divisorFO);
            remainderFO = dividendFO % divisorFO;
            quotientFO = dividendFO / divisorFO;
        }

        if (!SingleNumberRnd.randomRule.hasNumbersLeft())
        {
            SingleNumberRnd.randomRule.Reset();
        }
        // In the third exercise the divisor and the quotient are both shown. The hidden answer is
        // dividendTO, which the player types as two digits.
        var divisorTO = SingleNumberRnd.getRandom();
        SecondNumberFromThirdOperation.setCurrentSpriteIndex(divisorTO);
        var remainderTO = dividendTO % divisorTO;
        quotientTO = dividendTO / divisorTO;

        while ((remainderTO != 0) || (quotientTO >= 10))
        {
            getNumberFromThirdOperation();
            if (!SingleNumberRnd.randomRule.hasNumbersLeft())
            {
                SingleNumberRnd.randomRule.Reset();
            }
           
            divisorTO = SingleNumberRnd.getRandom();
            SecondNumberFromThirdOperation.setCurrentSpriteIndex(divisorTO);
            remainderTO = dividendTO % divisorTO;
            quotientTO = dividendTO / divisorTO;

        }

        rezultatFromTO.setCurrentSpriteIndex(quotientTO);
    }

    /// <summary>
    /// Only MouseDown counts. The tapped digit is the button's index in padColliders, and it is
    /// compared with the hidden value of whichever exercise operationsIndex shows.
    /// </summary>
    private void setNumber(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            var index = System.Array.IndexOf(padColliders, target);
            if (operationsIndex.CurrentSpriteIndex == 0)
            {
                // On a right answer it starts GenerateAsNew, locks the pad so no tap lands during
                // the coroutine's one-second wait, and fades the solved layout out over one
                // second.
                if (quotientFO == index)
                {
                    Debug.Log("Good Click");
                    goodFXClip.Play();
                    rezultatfromFO.setCurrentSpriteIndex(index);
                    firstResultFOActive.SetActive(true);               
                    StartCoroutine(GenerateAsNew());

                    foreach (var padButton in padColliders)
                    {

                        padButton.GetComponent<CircleCollider2D>().enabled = false;

                    }

                    firstNumberFromFirstOperation[0].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    firstNumberFromFirstOperation[1].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    SecondNumberFromFirstOperation.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    rezultatfromFO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    firstOperationSigns[0].DOFade(0f, 1f).SetEase(Ease.Linear);
                    firstOperationSigns[1].DOFade(0f, 1f).SetEase(Ease.Linear);
                   
                   
                }
                else
                {
                    // The wrong digit stays visible in the answer slot until ReopenPadAfterWrongFO
                    // hides it.
                    rezultatfromFO.setCurrentSpriteIndex(index);
                    firstResultFOActive.SetActive(true);
                    Debug.Log("Bad Click");
                    badFXClip.Play();
                    
                    // On the last life die(GameResult.LOSE) returns before the pad is locked and before any
                    // coroutine re-enables it.
                    if (lifes.decreaseLifes() == 0)
                    {
                        die(GameResult.LOSE);
                        return;
                    }
                    
                    // The coroutine starts before the lock below but waits a second before
                    // unlocking, so the pad stays locked for that second.
                    StartCoroutine(ReopenPadAfterWrongFO());
                    foreach (var padButton in padColliders)
                    {
                        padButton.GetComponent<CircleCollider2D>().enabled = false;
                    }
                }
            }
            else if (operationsIndex.CurrentSpriteIndex == 1)
            {
                // This compares the tap with the divisor, not with the quotient on screen.
                if (divisorSO == index)
                {
                    goodFXClip.Play();
                    Debug.Log("Good Click");
                    secondNumberSOActive.SetActive(true);
                    secondNumberSO.setCurrentSpriteIndex(index);
                    StartCoroutine(GenerateAsNew());
                    foreach (var padButton in padColliders)
                    {

                        padButton.GetComponent<CircleCollider2D>().enabled = false;

                    }
                    FirstNumberFromSecondOperation[0].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    FirstNumberFromSecondOperation[1].CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    secondNumberSO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    rezultatFromSO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                    secondOperationSigns[0].DOFade(0f, 1f).SetEase(Ease.Linear);
                    secondOperationSigns[1].DOFade(0f, 1f).SetEase(Ease.Linear);

                }
                else
                {
                    secondNumberSOActive.SetActive(true);
                    secondNumberSO.setCurrentSpriteIndex(index);
                    badFXClip.Play();
                    Debug.Log("Bad Click");
                    
                    if (lifes.decreaseLifes() == 0)
                    {
                        die(GameResult.LOSE);
                        return;
                    }
                    StartCoroutine(ReopenPadAfterWrongSO());
                    foreach (var padButton in padColliders)
                    {
                        padButton.GetComponent<CircleCollider2D>().enabled = false;
                    }
                }
            }
            else if (operationsIndex.CurrentSpriteIndex == 2)
            {
                // The third exercise takes two taps. The first sets the tens digit with no check,
                // the second sets the units digit, and only then is the sum compared.
                if (awaitingTens)
                {
                    clickFXClip.Play();
                    firstNumberFromThirdOperation_1.setCurrentSpriteIndex(index);
                    // A tapped 7 then 2 gives 70 + 2 = 72, compared with dividendTO.
                    typedTens = 10 * (int)firstNumberFromThirdOperation_1.CurrentSpriteIndex;
                    thirdNumberSetActive[0].SetActive(true);
                    awaitingTens = false;
                }
                else
                {
                    firstNumberFromThirdOperation_2.setCurrentSpriteIndex(index);
                    typedUnits = (int)firstNumberFromThirdOperation_2.CurrentSpriteIndex;
                    thirdNumberSetActive[1].SetActive(true);
                    thirdSum = typedTens + typedUnits;

                    // A wrong tens digit is detected only here, after the units tap.
                    if (thirdSum == dividendTO)
                    {
                        Debug.Log("Good Click");
                        goodFXClip.Play();
                        StartCoroutine(GenerateAsNew());

                        foreach (var padButton in padColliders)
                        {

                            padButton.GetComponent<CircleCollider2D>().enabled = false;

                        }
                        firstNumberFromThirdOperation_1.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                        firstNumberFromThirdOperation_2.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                        SecondNumberFromThirdOperation.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                        rezultatFromTO.CurrentSprite.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                        thirdOperationSigns[0].DOFade(0f, 1f).SetEase(Ease.Linear);
                        thirdOperationSigns[1].DOFade(0f, 1f).SetEase(Ease.Linear);
                    }
                    else
                    {
                        
                        Debug.Log("Bad Click");
                        // Here the life check comes before badFXClip.Play, so the last wrong
                        // answer ends the game without the bad sound, unlike the other two
                        // exercises.
                        if (lifes.decreaseLifes() == 0)
                        {
                            die(GameResult.LOSE);
                            return;
                        }
                        badFXClip.Play();
                        // awaitingTens stays false until this coroutine resets it, and the locked
                        // pad means no tap arrives in between.
                        StartCoroutine(ReopenPadAfterWrongTO());
                        foreach (var padButton in padColliders)
                        {
                            padButton.GetComponent<CircleCollider2D>().enabled = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears both typed digits and sets awaitingTens back, so the next try starts again with the tens
    /// digit.
    /// </summary>
    IEnumerator ReopenPadAfterWrongTO()
    {
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < thirdNumberSetActive.Length; i++)
        {
            thirdNumberSetActive[i].SetActive(false);
        }
        awaitingTens = true;

        foreach (var padButton in padColliders)
        {
            padButton.GetComponent<CircleCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Hides the wrong divisor after one second and unlocks the pad. divisorSO is unchanged, so the
    /// player retries the same question.
    /// </summary>
    IEnumerator ReopenPadAfterWrongSO()
    {
        yield return new WaitForSeconds(1.0f);
        secondNumberSOActive.SetActive(false);
        foreach (var padButton in padColliders)
        {
            padButton.GetComponent<CircleCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Hides the wrong quotient after one second and unlocks the pad. quotientFO is unchanged, so
    /// the same question stays up.
    /// </summary>
    IEnumerator ReopenPadAfterWrongFO()
    {
        yield return new WaitForSeconds(1.0f);
        firstResultFOActive.SetActive(false);
        foreach (var padButton in padColliders)
        {
            padButton.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Draws dividendFO and shows its decimal digits: 47 puts frame 4 on element 0 and frame 7 on
    /// element 1. The array needs one element per digit.
    /// </summary>
    public int GetFirstNumberFromFirstOperation()
    {
        if (!MultipleNumbersRnd.randomRule.hasNumbersLeft())
        {
            MultipleNumbersRnd.randomRule.Reset();
        }
        dividendFO = MultipleNumbersRnd.getRandom();
        string numberFO = dividendFO.ToString();
        char[] cifriiFO = numberFO.ToCharArray();
        for (int i = 0; i < numberFO.Length; i++)
        {
            FirstCifra = int.Parse(cifriiFO[i].ToString());
            firstNumberFromFirstOperation[i].setCurrentSpriteIndex(FirstCifra);
            
        }  
        return dividendFO;
    }

    /// <summary>
    /// Works like the first exercise's generator, but for dividendSO and the second exercise's
    /// digit sprites.
    /// </summary>
    public int GetSecondNumberFromSecondOperation()
    {
        if (!MultipleNumbersRnd.randomRule.hasNumbersLeft())
        {
            MultipleNumbersRnd.randomRule.Reset();
        }
        dividendSO = MultipleNumbersRnd.getRandom();
        string numberSO = dividendSO.ToString();
        char[] cifriiSO = numberSO.ToCharArray();
        for (int i = 0; i < numberSO.Length; i++)
        {
            FirstCifra = int.Parse(cifriiSO[i].ToString());
            FirstNumberFromSecondOperation[i].setCurrentSpriteIndex(FirstCifra);
            
        }

        return dividendSO;
    }

    /// <summary>
    /// Draws dividendTO and sets no sprite, because this dividend is the answer the player types.
    /// </summary>
    public int getNumberFromThirdOperation()
    {
        if (!MultipleNumbersRnd.randomRule.hasNumbersLeft())
        {
            MultipleNumbersRnd.randomRule.Reset();
        }
        dividendTO = MultipleNumbersRnd.getRandom();
        string numberTO = dividendTO.ToString();
        char[] cifriiTO = numberTO.ToCharArray();
        for (int i = 0; i < numberTO.Length; i++)
        {
            FirstCifra = int.Parse(cifriiTO[i].ToString());
        }
        return dividendTO;
    }
}
