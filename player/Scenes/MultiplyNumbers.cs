// MultiplyNumbers: a problem a x b shown in big digits; the tiles "a_b_result" answer it.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class MultiplyNumbersScene
    {
        public static void Build()
        {
            Scene.Camera();
            MultiplyNumbers game = Scene.Obj("MultiplyNumbers").AddComponent<MultiplyNumbers>();
            game.lifeHUD = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("goodEffect");
            game.badRobotPrefab = Engine.Prefab(Scene.Sprite("badRobot"));
            // Digits grow leftward: "first" covers x -3 (units) and -3.5. "result" covers 4, 3.5
            // and 3.
            game.firstPartBigNumbers = Scene.Digits("first", 2, -3, 3);
            game.secondPartBigNumbers = Scene.Digits("second", 2, 0, 3);
            game.resultPartBigNumbers = Scene.Digits("result", 3, 4, 3);
            Transform tiles = Scene.Obj("tiles").transform;
            // There is one tile per pair a, b from 1 to 10. The tile sits at index (a-1)*10 + b-1:
            // a = 3, b = 7 gives index 26, named "3_7_21", at (-2, -3.5).
            game.numbers = new GameObject[100];
            for (int a = 1; a <= 10; a++)
            {
                for (int b = 1; b <= 10; b++)
                {
                    game.numbers[(a - 1) * 10 + b - 1] = Scene.Clickable(a + "_" + b + "_" + a * b, a - 5, -b * 0.5f, tiles);
                }
            }
        }
    }
}
