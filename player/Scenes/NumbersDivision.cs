// NumbersDivision: six equations "tens units : divisor = result", drawn at start and shown one at a
// time on six layers (then wellDone); a digit pad key_0..key_9 answers the shown one.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class NumbersDivisionScene
    {
        public static void Build()
        {
            Scene.Camera();
            NumbersDivision game = Scene.Obj("NumbersDivision").AddComponent<NumbersDivision>();
            game.StrechPsFx = Scene.Effect<ParticleSystemCleaner>("strechFX").gameObject;
            game.Robot = Scene.Sprite("robot", 6, -4);
            const int count = 6;
            game.LeftZeciNumbers = new SimpleSpriteSequence[count];
            game.LeftUnitatiNumbers = new SimpleSpriteSequence[count];
            game.RightNumbers = new SimpleSpriteSequence[count];
            game.NumberResul = new SimpleSpriteSequence[count];
            game.hideRezultat = new GameObject[count];
            // There are count + 1 slots: the six equations at 0..5 and wellDone at 6.
            game.DisabledOperations = new GameObject[count + 1];
            game.Layers = new GameObject[count];
            game.RobotPositions = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                // Layer i sits at y = 1.5i - 4, from -4 to 3.5. The robot position is 1.5 above,
                // at the next layer's height.
                float y = i * 1.5f - 4;
                game.Layers[i] = Scene.Sprite("layer_" + i, 0, y);
                game.RobotPositions[i] = Scene.Obj("robotPosition_" + i, 6, y + 1.5f);
                // Unlike the other division scene, each equation sits on its own layer's y.
                Transform equation = Scene.Obj("equation_" + i, -2, y).transform;
                game.DisabledOperations[i] = equation.gameObject;
                game.LeftZeciNumbers[i] = Scene.Sequence("tens", 10, -2.5f, y, equation);
                game.LeftUnitatiNumbers[i] = Scene.Sequence("units", 10, -2, y, equation);
                Scene.Sprite("divide", -1, y, equation);
                game.RightNumbers[i] = Scene.Sequence("divisor", 10, 0, y, equation);
                Scene.Sprite("equals", 1, y, equation);
                game.NumberResul[i] = Scene.Sequence("result", 10, 2, y, equation);
                // hideRezultat[i] is the GameObject of the result sequence NumberResul[i].
                game.hideRezultat[i] = game.NumberResul[i].gameObject;
            }
            // Shown in turn after the last equation's answer, as the next "operation".
            game.DisabledOperations[count] = Scene.Sprite("wellDone", 0, 5);
            game.NumPad = Scene.Obj("pad", 0, -5);
            // PadCiliders[d] is key_d, at x = d - 4.5 and y = -5.
            game.PadCiliders = Scene.Pad<BoxCollider2D>(game.NumPad);
        }
    }
}
