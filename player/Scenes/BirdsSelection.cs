// BirdsSelection: a three-digit sum or difference in digits first_2..0 op second_2..0; the pad keys
// key_0..key_9 type the result into result_0 (units), result_1, result_2 over placeholders place_0..2.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class BirdsSelectionScene
    {
        public static void Build()
        {
            Scene.Camera();
            // The game component sits on a root object named BirdsSelection.
            BirdsSelection game = Scene.Obj("BirdsSelection").AddComponent<BirdsSelection>();
            game.lifes = Scene.Lives(3, -8, 4);
            game.clickFX = Scene.Sound("click");
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.back = Scene.Sprite("back");
            game.Pasari = Scene.Obj("Pasari", -6, 2);
            // Pasari gets a Birds component whose four-frame flock sequence is a child of it.
            game.Pasari.AddComponent<Birds>().birds = Scene.Sequence("flock", 4, -6, 2, game.Pasari.transform);
            game.boxOperation = Scene.Sprite("boxOperation", 0, 2);
            Transform box = game.boxOperation.transform;
            // The birds, digits, operators and placeholders are children of boxOperation's
            // transform, so they move with the box.
            game.birds = Scene.Sequence("bird", 4, -4, 2, box);
            SimpleSpriteSequence[] first = Scene.Digits("first", 3, -1, 2, box);
            game.operators = Scene.Sequence("operator", 2, 0, 2, box);
            SimpleSpriteSequence[] second = Scene.Digits("second", 3, 2, 2, box);
            SimpleSpriteSequence[] result = Scene.Digits("result", 3, 5, 2, box);
            // Digits index 2 goes to the ...Sute field, index 1 to ...Zeci (or ...zeci) and index
            // 0 to ...Unitati, for each of the three numbers.
            game.firstNumberSute = first[2];
            game.FirstnumbersZeci = first[1];
            game.FirstNumbersUnitati = first[0];
            game.secondNumberSute = second[2];
            game.SecondNumbersZeci = second[1];
            game.SecondNumbersUnitati = second[0];
            game.ResultNumbersSute = result[2];
            game.ResultNumbersZeci = result[1];
            game.ResultNumberUnitati = result[0];
            // ResultNumbers lists the digits from index 2 down to index 0, the reverse of the
            // Digits array.
            game.ResultNumbers = new[] { result[2].gameObject, result[1].gameObject, result[0].gameObject };
            game.backWell = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // place_i sits at x = 5 - 0.5i and is stored at 2 - i. So place_2 (x 4) goes to
                // slot 0 and place_0 (x 5) to slot 2, the same order as ResultNumbers.
                game.backWell[2 - i] = Scene.Sprite("place_" + i, 5 - i * 0.5f, 2, box);
            }
            // TranformObject gets the same two arrays the game holds, not copies, so both see the
            // same objects.
            TranformObject blink = game.boxOperation.AddComponent<TranformObject>();
            blink.backWell = game.backWell;
            blink.number = game.ResultNumbers;
            blink.timeBetweenDisappears = 0.5f;
            blink.disappearTime = 0.3f;
            game.numPad = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // key_i sits at x = i - 5 (key_0 at -5, key_9 at 4), and numPad's index equals the
                // key's digit.
                game.numPad[i] = Scene.Clickable("key_" + i, i - 5, -3);
            }
            game.punchSmothFX = Scene.Effect<ParticleSystemCleaner>("punchSmoth", 0.5f).gameObject;
            game.StarsYelowFX = Scene.Effect<ParticleSystemCleaner>("starsYelow").gameObject;
            game.CorectAnswerBlocks = new GameObject[6];
            game.GoToPosition = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // All six blocks start together at (8, -4). Their targets blockPlace_i stand at x
                // 6, from y -2 up to 3.
                game.CorectAnswerBlocks[i] = Scene.Sprite("block_" + i, 8, -4);
                game.GoToPosition[i] = Scene.Obj("blockPlace_" + i, 6, i - 2);
            }
        }
    }
}
