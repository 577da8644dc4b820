// MathDivision: six equations "tens units / divisor = result" climbing a tower of six layers; a digit
// pad key_0..key_9 answers the live one.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class MathDivisionScene
    {
        public static void Build()
        {
            Scene.Camera();
            MathDivision game = Scene.Obj("MathDivision").AddComponent<MathDivision>();
            game.lifes = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.StrechFX = Scene.Effect<ParticleSystemCleaner>("strechFX").gameObject;
            game.Robot = Scene.Sprite("robot", 6, -4);
            // The count sets the length of all seven parallel arrays, so index i names one layer,
            // robot position and equation.
            const int count = 6;
            game.operand = new GameObject[count];
            game.FirstNumberEquations = new GameObject[count];
            game.SecondNumberEquations = new GameObject[count];
            game.RezultatIndex = new SimpleSpriteSequence[count];
            game.RezultatNumbers = new GameObject[count];
            game.layers = new GameObject[count];
            game.RobotPosition = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                // Layer i sits at y = 1.5i - 4: layer 0 at -4, layer 5 at 3.5. The robot position
                // is 1.5 higher, at the next layer's height.
                float y = i * 1.5f - 4;
                game.layers[i] = Scene.Sprite("layer_" + i, 0, y);
                game.RobotPosition[i] = Scene.Obj("robotPosition_" + i, 6, y + 1.5f);
                // Every equation is placed at (-2, 3), so all six share one spot above the tower.
                Transform equation = Scene.Obj("equation_" + i, -2, 3).transform;
                game.operand[i] = equation.gameObject;
                game.FirstNumberEquations[i] = Scene.Obj("dividend", -2, 3, equation);
                // The tens sit half a unit left of the units; both are 10-frame sequences under
                // the dividend object.
                Scene.Sequence("tens", 10, -2.5f, 3, game.FirstNumberEquations[i].transform);
                Scene.Sequence("units", 10, -2, 3, game.FirstNumberEquations[i].transform);
                Scene.Sprite("divide", -1, 3, equation);
                game.SecondNumberEquations[i] = Scene.Obj("divisor", 0, 3, equation);
                Scene.Sequence("digit", 10, 0, 3, game.SecondNumberEquations[i].transform);
                Scene.Sprite("equals", 1, 3, equation);
                // The result is stored twice: as a sequence in RezultatIndex and as its GameObject
                // in RezultatNumbers.
                game.RezultatIndex[i] = Scene.Sequence("result", 10, 2, 3, equation);
                game.RezultatNumbers[i] = game.RezultatIndex[i].gameObject;
            }
            game.numberPad = Scene.Obj("pad", 0, -5);
            // padColliders[d] is key_d. The keys run from x = -4.5 to 4.5 in one-unit steps at the
            // pad's y of -5.
            game.padColliders = Scene.Pad<BoxCollider2D>(game.numberPad);
        }
    }
}
