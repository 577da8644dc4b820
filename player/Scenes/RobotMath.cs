// RobotMath: two factors shown in big digits; the robots robot_0.. each show a number (digits
// robot_i/number_0 units, number_1 tens); the one showing the product is the answer.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class RobotMathScene
    {
        public static void Build()
        {
            Scene.Camera();
            RobotMath game = Scene.Obj("RobotMath").AddComponent<RobotMath>();
            game.lifeHUD = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("goodEffect");
            // Each factor is a single 10-frame sequence, while the result uses two digits from
            // Digits, at x 4 (units) and 3.5 (tens).
            game.firstPartBigNumber = Scene.Sequence("first", 10, -3, 3);
            game.secondPartBigNumber = Scene.Sequence("second", 10, 0, 3);
            game.resultPartBigNumbers = Scene.Digits("result", 2, 4, 3);
            int count = 4;
            game.robots = new GameObject[count];
            game.robotAnimators = new Animator[count];
            game.robotNumbers = new MultiDimensionalSpriteArray[count];
            for (int i = 0; i < count; i++)
            {
                // The robots stand at x -4.5, -1.5, 1.5 and 4.5, at y = -2.
                game.robots[i] = Scene.Clickable("robot_" + i, i * 3 - 4.5f, -2);
                game.robotAnimators[i] = game.robots[i].AddComponent<Animator>();
                // The animator is added but starts disabled.
                game.robotAnimators[i].enabled = false;
                // Each robot's number has number_0 (units) at x = 3i - 4.2 and number_1 (tens)
                // half a unit left, one unit above the robot.
                game.robotNumbers[i] = new MultiDimensionalSpriteArray { sprites = Scene.Digits("number", 2, i * 3 - 4.2f, -1, game.robots[i].transform) };
            }
        }
    }
}
