// FindCityCoordonates: the line and its dot move to a point whose coordinate shows in coord_2..0
// (hundreds..units); buttons hundreds_1..9, tens_1..9, units_1..9 pick the digits shown in picked_2..0.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class FindCityCoordonatesScene
    {
        static GameObject[] Buttons(string name, float y)
        {
            // There are nine buttons, name_1..name_9, at x = 4 + 0.5i (from 4 to 8). Index i holds
            // the digit i + 1.
            GameObject[] row = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                row[i] = Scene.Clickable(name + "_" + (i + 1), 4 + i * 0.5f, y);
            }
            return row;
        }

        public static void Build()
        {
            Scene.Camera();
            FindCityCoordonates game = Scene.Obj("FindCityCoordonates").AddComponent<FindCityCoordonates>();
            game.lifeHUD = Scene.Lives(3, -8, 4.5f);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.clickFX = Scene.Sound("click");
            game.clickEffectPrefab = Scene.Effect<ParticleSystemCleaner>("clickEffect", 0.3f);
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("goodEffect");
            game.lineRenderer = Scene.Obj("outline").AddComponent<LineRenderer>();
            // The outline has five points and starts disabled.
            game.lineRenderer.positionCount = 5;
            game.lineRenderer.enabled = false;
            game.circlePrefab = Engine.Prefab(Scene.Sprite("circle"));
            game.line = Scene.Sprite("line", -2.5f, 0).transform;
            // The dot is a child of the line, so it moves with it.
            game.lineDot = Scene.Sprite("lineDot", -2.5f, 0, game.line).transform;
            game.lineNumbersParent = Scene.Obj("coord", 5, 4);
            game.lineNumbers = Scene.Digits("coord", 3, 6, 4, game.lineNumbersParent.transform);
            game.rightSideNumbers = Scene.Digits("picked", 3, 6, 3);
            // The picked digits start hidden.
            foreach (SimpleSpriteSequence digit in game.rightSideNumbers)
            {
                digit.gameObject.SetActive(false);
            }
            // The three rows stand at y 1, 0 and -1.
            game.sute = Buttons("hundreds", 1);
            game.zeci = Buttons("tens", 0);
            game.unitati = Buttons("units", -1);
            game.reloadBtn = Scene.Clickable("reload", 7, -2);
        }
    }
}
