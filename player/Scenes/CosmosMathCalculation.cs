// CosmosMathCalculation: the sequence "exercises" shows one of three divisions at a time (frame 0:
// tap the result, 1: tap the divisor, 2: tap the dividend, tens then units) over a pad key_0..key_9.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class CosmosMathCalculationScene
    {
        public static void Build()
        {
            Scene.Camera();
            CosmosMathCalculation game = Scene.Obj("CosmosMathCalculation").AddComponent<CosmosMathCalculation>();
            game.lifes = Scene.Lives(3, -8, 4);
            game.clickFX = Scene.Sound("click");
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            // The exercises sequence holds three frames, one object per exercise.
            game.operationsIndex = Scene.Obj("exercises", 0, 2).AddComponent<SimpleSpriteSequence>();
            game.operationSequence = game.operationsIndex.gameObject;
            game.operationsIndex.sprites = new GameObject[3];
            SimpleSpriteSequence[][] digits = new SimpleSpriteSequence[3][];
            SpriteRenderer[][] signs = new SpriteRenderer[3][];
            for (int e = 0; e < 3; e++)
            {
                // The assignment stores the exercise object in sprites[e] and uses its transform
                // as the parent.
                Transform exercise = (game.operationsIndex.sprites[e] = Scene.Obj("exercise_" + e, 0, 2, game.operationSequence.transform)).transform;
                // Each row is ordered tens, units, divisor, result, so indexes 0 to 3 below refer
                // to these.
                digits[e] = new[] { Digit("tens", -2.5f, exercise), Digit("units", -2, exercise), Digit("divisor", 0, exercise), Digit("result", 2, exercise) };
                signs[e] = new[] { Scene.Sprite("divide", -1, 2, exercise).GetComponent<SpriteRenderer>(), Scene.Sprite("equals", 1, 2, exercise).GetComponent<SpriteRenderer>() };
            }
            // Each exercise is wired differently. Exercise 0 keeps its dividend as an array.
            // Exercise 2 keeps it as two fields plus their GameObjects, and the ...Active fields
            // hold GameObjects of single digits.
            game.firstNumberFromFirstOperation = new[] { digits[0][0], digits[0][1] };
            game.SecondNumberFromFirstOperation = digits[0][2];
            game.rezultatfromFO = digits[0][3];
            game.firstResultFOActive = digits[0][3].gameObject;
            game.FirstNumberFromSecondOperation = new[] { digits[1][0], digits[1][1] };
            game.secondNumberSO = digits[1][2];
            game.secondNumberSOActive = digits[1][2].gameObject;
            game.rezultatFromSO = digits[1][3];
            game.firstNumberFromThirdOperation_1 = digits[2][0];
            game.firstNumberFromThirdOperation_2 = digits[2][1];
            game.thirdNumberSetActive = new[] { digits[2][0].gameObject, digits[2][1].gameObject };
            game.SecondNumberFromThirdOperation = digits[2][2];
            game.rezultatFromTO = digits[2][3];
            game.firstOperationSigns = signs[0];
            game.secondOperationSigns = signs[1];
            game.thirdOperationSigns = signs[2];
            game.NumPad = Scene.Obj("pad", 0, -5);
            // The pad's colliders come from Scene.Pad with CircleCollider2D as the collider type.
            game.padColliders = Scene.Pad<CircleCollider2D>(game.NumPad);
        }

        /// <summary>
        /// Digits take the parent's y, so all four share the exercise's height.
        /// </summary>
        static SimpleSpriteSequence Digit(string name, float x, Transform parent) =>
            Scene.Sequence(name, 10, x, parent.position.y, parent);
    }
}
