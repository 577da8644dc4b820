/*
 * Holds a random three-digit number for an atom and shows its digits on three sprite sequences
 * when setSprites is called.
 */
using UnityEngine;
using EduUtils.Visual;

public class Atom : MonoBehaviour
{
    public SimpleSpriteSequence[] atomNumbers;

    public int nr = 0;

    public void Start()
    {
        GetNumber();
    }

    public int GetNumber()
    {
        // Integer Range excludes the upper bound, so nr runs from 100 to 999.
        nr = UnityEngine.Random.Range(100, 1000);
        return nr;
    }

    public void setSprites()
    {
        atomNumbers[0].setCurrentSpriteIndex(nr / 100);
        int tensAndUnits = nr % 100;
        atomNumbers[1].setCurrentSpriteIndex(tensAndUnits / 10); // zeci   
        atomNumbers[2].setCurrentSpriteIndex(tensAndUnits % 10); // unitati
    }
}
