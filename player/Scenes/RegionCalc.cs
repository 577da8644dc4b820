// RegionCalc: maps map_0..5, each with its calculation map_i/calc (nr1, op, nr2) and the point the answer
// flies to; clicking one shows it in currentCalc (nr1 op nr2 = result, the result hidden) with answers answer_0..3.
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class RegionCalcScene
    {
        /// <summary>
        /// The array is static and shared: every Display stores this same reference, and Build
        /// fills its slots with digit sprites.
        /// </summary>
        static readonly Sprite[] digits = new Sprite[10];
        /// <summary>
        /// Index 0 is the "+" sprite and index 1 the "-" sprite.
        /// </summary>
        static readonly Sprite[] operators = { new Sprite("+"), new Sprite("-") };

        /// <summary>A NumberDisplay drawing its digits on child renderers d0 (leftmost)..d{count-1}.</summary>
        static NumberDisplay Display(string name, int count, float x, float y, Transform parent = null)
        {
            // Renderers are spaced 0.4 apart from d0 at x; for count 4 at x = 6 they sit at 6,
            // 6.4, 6.8 and 7.2.
            NumberDisplay display = Scene.Obj(name, x, y, parent).AddComponent<NumberDisplay>();
            display.numberSprites = digits;
            display.renderers = new SpriteRenderer[count];
            for (int i = 0; i < count; i++)
            {
                display.renderers[i] = Scene.Sprite("d" + i, x + i * 0.4f, y, display.transform).GetComponent<SpriteRenderer>();
            }
            return display;
        }

        /// <summary>
        /// The operator sits at x + 1.5, between nr1 (x to x + 0.8) and nr2 starting at x + 2.
        /// </summary>
        static CalculationDiplay Calc(string name, bool hasResult, float x, float y, Transform parent = null)
        {
            CalculationDiplay calc = Scene.Obj(name, x, y, parent).AddComponent<CalculationDiplay>();
            calc.HasResult = hasResult;
            calc.operators = operators;
            calc.operatorRenderer = Scene.Sprite("op", x + 1.5f, y, calc.transform).GetComponent<SpriteRenderer>();
            // With a result the elements are nr1, nr2 and a four-digit result at x + 4. Without
            // one there are only the two three-digit numbers.
            calc.calcElements = hasResult
                ? new[] { Display("nr1", 3, x, y, calc.transform), Display("nr2", 3, x + 2, y, calc.transform), Display("result", 4, x + 4, y, calc.transform) }
                : new[] { Display("nr1", 3, x, y, calc.transform), Display("nr2", 3, x + 2, y, calc.transform) };
            return calc;
        }

        public static void Build()
        {
            // The shared digits array is filled before any Display is built.
            for (int i = 0; i < 10; i++)
            {
                digits[i] = new Sprite(i.ToString());
            }
            Scene.Camera();
            RegionCalc game = Scene.Obj("RegionCalc").AddComponent<RegionCalc>();
            game.lifes = Scene.Lives(3, -8, 4);
            game.clickFX = Scene.Sound("click");
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            // The big answer display is built at the origin. Only its GameObject is passed to
            // Engine.Prefab, and the returned value is not kept.
            game.BigAnswerPrefab = Display("bigAnswer", 4, 0, 0);
            Engine.Prefab(game.BigAnswerPrefab.gameObject);
            game.allMaps = new MathMap[6];
            for (int i = 0; i < 6; i++)
            {
                // Maps form a 3 x 2 grid: x = (i % 3) * 4 - 6 gives -6, -2, 2 and y = (i / 3) * 3
                // - 3 gives -3, 0. For example, map_4 sits at (-2, 0).
                MathMap map = Scene.Clickable("map_" + i, i % 3 * 4 - 6, i / 3 * 3 - 3).AddComponent<MathMap>();
                // The map's own calculation has no result, and sits one unit left of and one unit
                // above the map.
                map.calc = Calc("calc", false, map.transform.position.x - 1, map.transform.position.y + 1, map.transform);
                // The fly target sits half a unit below the map at half scale.
                map.flyTarget = Scene.Obj("target", map.transform.position.x, map.transform.position.y - 0.5f, map.transform).transform;
                map.flyTarget.localScale = new Vector3(0.5f, 0.5f, 1);
                game.allMaps[i] = map;
            }
            game.smallMaps = Scene.Sequence("smallMaps", 6, 6, 3);
            // The small map sequence starts hidden.
            game.smallMaps.gameObject.SetActive(false);
            game.currentCalc = Calc("currentCalc", true, 2, 3);
            game.currentCalc.calculation = "0+0=0"; // as saved in the scene: hideResult renders before a map's calculation is set
            game.currentCalc.gameObject.SetActive(false);
            game.answerChoices = new NumberDisplay[4];
            for (int i = 0; i < 4; i++)
            {
                // The answer choices stack at x = 6, from y = 2 down to -1.
                game.answerChoices[i] = Display("answer_" + i, 4, 6, 2 - i);
                // The collider is added here because Display builds through Scene.Obj, which adds
                // none.
                game.answerChoices[i].gameObject.AddComponent<BoxCollider2D>();
                game.answerChoices[i].gameObject.SetActive(false);
            }
        }
    }
}
