// CubePoper: click away the cubes under the main cube so that it lands on the finish, not on the
// background. Two level prefabs; the host says where the main cube lands (touch mainCube finish).
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class CubePoperScene
    {
        public static void Build()
        {
            Scene.Camera();
            CubePoperLevelManager manager = Scene.Obj("CubePoperLevelManager").AddComponent<CubePoperLevelManager>();
            manager.popFX = Scene.Sound("pop");
            manager.goodFX = Scene.Sound("good");
            manager.badFX = Scene.Sound("bad");
            manager.replayButton = Scene.Clickable("replay", 8, 4);
            ParticleSystemCleaner good = Scene.Effect<ParticleSystemCleaner>("goodEffect"), poof = Scene.Effect<ParticleSystemCleaner>("poofEffect", 0.5f);
            manager.levels = new[] { Level("level_1", 1, good, poof), Level("level_2", 2, good, poof) };
        }

        /// <summary>A level: the main cube stacked on `cubes` clickable cubes over the finish, all over the background.</summary>
        static CubePoper Level(string name, int cubes, ParticleSystemCleaner good, ParticleSystemCleaner poof)
        {
            CubePoper level = Engine.Prefab(Scene.Obj(name)).AddComponent<CubePoper>();
            level.goodEffectPrefab = good;
            level.poofEffectPrefab = poof;
            level.bgCollider2D = Scene.Clickable("background", 0, -4, level.transform).GetComponent<BoxCollider2D>();
            level.finishCubeCollider2D = Scene.Clickable("finish", cubes - 1, -2, level.transform).GetComponent<BoxCollider2D>();
            level.cubesToClick = new GameObject[cubes];
            for (int i = 0; i < cubes; i++)
            {
                level.cubesToClick[i] = Scene.Clickable("cube_" + i, cubes - 1, i - 1, level.transform);
            }
            level.mainCube = Scene.Sequence("mainCube", 5, cubes - 1, cubes - 1, level.transform);
            level.mainCube.gameObject.AddComponent<BoxCollider2D>();
            level.mainCubeRigidbody2D = level.mainCube.gameObject.AddComponent<Rigidbody2D>();
            return level;
        }
    }
}
