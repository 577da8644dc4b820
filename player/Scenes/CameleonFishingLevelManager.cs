// Fishing levels: a line drawn from the stick to the fish ends the level; good water objects on
// the way are collected, bad ones erase the line and cost a life.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class CameleonFishingLevelManagerScene
    {
        public static void Build()
        {
            Scene.Camera();
            CameleonFishingLevelManager manager = Scene.Obj("CameleonFishingLevelManager").AddComponent<CameleonFishingLevelManager>();
            manager.lifeHUD = Scene.Lives(3, -8, 4);
            manager.pickUpFX = Scene.Sound("pickUp");
            manager.goodFX = Scene.Sound("good");
            manager.badFX = Scene.Sound("bad");
            ParticleSystemCleaner good = Scene.Effect<ParticleSystemCleaner>("goodEffect");
            ParticleSystemCleaner smiley = Scene.Effect<ParticleSystemCleaner>("smileyEffect");
            manager.levels = new CameleonTongue[2];
            for (int i = 0; i < manager.levels.Length; i++)
            {
                // Each level root passes through Engine.Prefab, and the manager keeps its
                // CameleonTongue component.
                CameleonTongue level = manager.levels[i] = Engine.Prefab(Scene.Obj("fishing_" + i)).AddComponent<CameleonTongue>();
                // Both levels share the same two effect objects.
                level.goodEffectPrefab = good;
                level.smileyEffectPrefab = smiley;
                level.lineColor = Color.red;
                level.stick = Scene.Clickable("stick", -6, 2, level.transform);
                level.stickController = level.stick.AddComponent<StickController>();
                // The one-frame fish sits at y -3 in level 0 and at y -2 in level 1, and gets a
                // BoxCollider2D.
                level.fish = Scene.Sequence("fish", 1, 4, -3 + i, level.transform);
                level.fish.gameObject.AddComponent<BoxCollider2D>();
                level.waterObjects = new GameObject[4];
                // Slot 0 holds the single good object. Slots 1 to 3 hold bad_1..bad_3 at x 1, 2, 3
                // on y -1.
                level.waterObjects[0] = Scene.Clickable("good", -2, 0, level.transform);
                for (int b = 1; b < 4; b++)
                {
                    level.waterObjects[b] = Scene.Clickable("bad_" + b, b, -1, level.transform);
                }
            }
        }
    }
}
