// CalculMatematic: left_2..0 op right_1..0 in the operation box; the pad keys key_0..key_9 type the
// result into result_0 (units), result_1, result_2; six right answers earn bullet_0..5 and bring the robot.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class CalculMatematicScene
    {
        public static void Build()
        {
            Scene.Camera();
            CalculMatematic game = Scene.Obj("CalculMatematic").AddComponent<CalculMatematic>();
            game.lifes = Scene.Lives(3, -8, 4);
            game.clickFX = Scene.Sound("click");
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.pockFX = Scene.Sound("pock");
            game.OperationObject = Scene.Obj("operation", 0, 2);
            Transform op = game.OperationObject.transform;
            game.operationBoxLeft = Scene.Obj("left", -2, 2, op);
            for (int i = 2; i >= 0; i--)
            {
                // left_2, left_1 and left_0 are made highest first at x -2, -1.5 and -1. They are
                // ten-frame sequences under "left" and are kept in no field of the game.
                Scene.Sequence("left_" + i, 10, -1 - i * 0.5f, 2, game.operationBoxLeft.transform);
            }
            game.operators = Scene.Sequence("operator", 2, 0, 2, op);
            game.operationBoxRight = Scene.Obj("right", 1, 2, op);
            for (int i = 1; i >= 0; i--)
            {
                // right_1 lands at x 1.5 and right_0 at x 2, both under "right".
                Scene.Sequence("right_" + i, 10, 2 - i * 0.5f, 2, game.operationBoxRight.transform);
            }
            SimpleSpriteSequence[] result = Scene.Digits("result", 3, 5, 2, op);
            game.ResultNumbersSute = result[2];
            game.ResultNumbersZeci = result[1];
            game.ResultNumberUnitati = result[0];
            // NumbersResult lists the digits from index 2 down to index 0, the reverse of the
            // Digits array.
            game.NumbersResult = new[] { result[2].gameObject, result[1].gameObject, result[0].gameObject };
            game.BackWell = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // place_i at x = 5 - 0.5i is stored at 2 - i, so BackWell runs in the same order
                // as NumbersResult.
                game.BackWell[2 - i] = Scene.Sprite("place_" + i, 5 - i * 0.5f, 2, op);
            }
            // ResultIndex gets the same arrays the game holds, with the same blink timings as in
            // BirdsSelection.
            ResultIndex blink = game.OperationObject.AddComponent<ResultIndex>();
            blink.backWell = game.BackWell;
            blink.number = game.NumbersResult;
            blink.timeBetweenDisappears = 0.5f;
            blink.disappearTime = 0.3f;
            game.frame = Scene.Sprite("frame", 0, -3);
            Scene.Sprite("arrows", 0, -3, game.frame.transform);
            game.numPad = Scene.Obj("numPad", 0, -3);
            // The pad's colliders come from Scene.Pad with BoxCollider2D as the collider type.
            game.NumPadColider = Scene.Pad<BoxCollider2D>(game.numPad);
            game.Bullets = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Bullets run from x -8 to -5.5 in steps of 0.5.
                game.Bullets[i] = Scene.Sprite("bullet_" + i, -8 + i * 0.5f, -4);
            }
            game.Robot = Scene.Sprite("robot", 0, -2);
            game.Robot.AddComponent<PolygonCollider2D>();
            game.RobotBottomPosition = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                // The seven robot places stand at x -6, -4, ... 6 on y -3.
                game.RobotBottomPosition[i] = Scene.Obj("robotPlace_" + i, i * 2 - 6, -3);
            }
            game.RobotLife = Scene.Sprite("robotLife", 6, 4);
            // An x scale of 0 gives the life bar no width at the start.
            game.RobotLife.transform.localScale = new Vector3(0, 1, 1);
            game.PunchSpikyFX = Scene.Effect<ParticleSystemCleaner>("punchSpiky", 0.5f).gameObject;
        }
    }
}
