// GlobeGame: planets globe_<i> whose numbers grow; a part (25/50/75 %) of an own planet flies to another planet's select area.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class GlobeGameScene
    {
        public static void Build()
        {
            Scene.Camera();
            GlobeGame game = Scene.Obj("GlobeGame").AddComponent<GlobeGame>();
            game.goodFX = Scene.Sound("good");
            game.clickFX = Scene.Sound("click");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("confetti");
            game.greenSmokeEffectPrefab = Scene.Effect<ParticleSystemCleaner>("greenSmoke");
            game.redSmokeEffectPrefab = Scene.Effect<ParticleSystemCleaner>("redSmoke");
            game.redEffectObjectPrefab = Engine.Prefab(Scene.Sprite("redShot"));
            game.greenEffectObjectPrefab = Engine.Prefab(Scene.Sprite("greenShot"));
            game.canClick = true;
            // Starting numbers, one per planet, and the array's length sets the count of three.
            int[] start = { 20, 10, 10 };
            game.globeControllers = new GlobeController[start.Length];
            for (int i = 0; i < start.Length; i++)
            {
                // The planets stand at x -6, 0 and 6, with the middle one raised to y 3.
                float x = i * 6 - 6, y = i == 1 ? 3 : 0;
                GlobeController globe = game.globeControllers[i] = Scene.Obj("globe_" + i, x, y).AddComponent<GlobeController>();
                globe.mainScript = game;
                globe.redEffectObjectPrefab = game.redEffectObjectPrefab;
                globe.greenEffectObjectPrefab = game.greenEffectObjectPrefab;
                // Only globe_0 is the player's.
                globe.isPlayersGlobe = i == 0;
                globe.globeNumber = start[i];
                globe.globe = Scene.Sequence("globe", 2, x, y, globe.transform); // frame 0: the player's, 1: the computer's
                globe.numbers = new MultiDimensionalSpriteArray[2];
                for (int f = 0; f < 2; f++)
                {
                    // Each of the two globe frames gets its own three digits "n", so the number is
                    // there in whichever frame is showing.
                    globe.numbers[f] = new MultiDimensionalSpriteArray { sprites = Scene.Digits("n", 3, x + 0.5f, y, globe.globe.sprites[f].transform) };
                }
                globe.globe.setCurrentSpriteIndex(i == 0 ? 0 : 1);
                globe.partsToClick = new GameObject[3];
                for (int p = 0; p < 3; p++)
                {
                    // part_25, part_50 and part_75 sit at y - 1, y and y + 1, with their renderer
                    // switched off.
                    globe.partsToClick[p] = Scene.Clickable("part_" + (p + 1) * 25, x, y - 1 + p, globe.transform);
                    globe.partsToClick[p].GetComponent<SpriteRenderer>().enabled = false;
                }
                globe.selectCollider = Scene.Clickable("select", x, y, globe.transform);
                // The select area starts inactive.
                globe.selectCollider.SetActive(false);
            }
        }
    }
}
