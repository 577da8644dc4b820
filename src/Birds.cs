/*
 * Shows one sprite of the birds sequence, picked at random by a Randomizer built from its sprites.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class Birds : MonoBehaviour
{
    public SimpleSpriteSequence birds;

    Randomizer birds_Rnd;

    // Use this for initialization
    void Start()
    {
        birds_Rnd = new Randomizer(birds.sprites);
        birds.setCurrentSpriteIndex(birds_Rnd.getRandom());

    }
}
