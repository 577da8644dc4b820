// CameleonGrid: the chameleon walks the cells cell_row_col (frame 0 blocked, 1 floor); a cell's third
// child may be an electric field (frame 0 off, k the colour of chameleon frame k); buckets (frame n
// gives chameleon frame n + 1) and popcorns lie on the cells. The host reports what it steps on.
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class CameleonGridScene
    {
        public static void Build()
        {
            Scene.Camera();
            CameleonGridLevelManager manager = Scene.Obj("CameleonGridLevelManager").AddComponent<CameleonGridLevelManager>();
            manager.lifeHUD = Scene.Lives(3, -8, 4);
            manager.pickupFX = Scene.Sound("pickup");
            manager.goodFX = Scene.Sound("good");
            manager.badFX = Scene.Sound("bad");
            manager.replayButton = Scene.Clickable("replay", 8, 4);
            ParticleSystemCleaner popcorn = Scene.Effect<ParticleSystemCleaner>("popcornEffect"), field = Scene.Effect<ParticleSystemCleaner>("fieldEffect");
            // A cell a letter: # blocked, . floor, C the start, P popcorn, b/B a bucket of colour 0/1,
            // 1/2 an electric field of that chameleon frame.
            manager.levels = new[]
            {
                Level("level_1", new[] { "C1P", "b#.", ".P." }, popcorn, field),
                Level("level_2", new[] { "C2", ".P" }, popcorn, field),
            };
        }

        static CameleonGrid Level(string name, string[] rows, ParticleSystemCleaner popcornEffect, ParticleSystemCleaner fieldEffect)
        {
            CameleonGrid level = Engine.Prefab(Scene.Obj(name)).AddComponent<CameleonGrid>();
            level.popcornEffectPrefab = popcornEffect;
            level.fieldEffectPrefab = fieldEffect;
            level.grid = Scene.Obj("grid", 0, 0, level.transform).AddComponent<GridRep>();
            level.grid.grid = new GridRow[rows.Length];
            level.popcorns = new GameObject[string.Concat(rows).Split('P').Length - 1];
            int popcorns = 0, buckets = 0;
            for (int i = 0; i < rows.Length; i++)
            {
                level.grid.grid[i] = new GridRow { elements = new GameObject[rows[i].Length] };
                for (int j = 0; j < rows[i].Length; j++)
                {
                    char c = rows[i][j];
                    SimpleSpriteSequence cell = Scene.Sequence("cell_" + i + "_" + j, 2, j, -i, level.grid.transform);
                    cell.setCurrentSpriteIndex(c == '#' ? 0 : 1);
                    cell.gameObject.AddComponent<BoxCollider2D>();
                    level.grid.grid[i].elements[j] = cell.gameObject;
                    if (c == 'C') level.cameleon = Cameleon(cell.transform);
                    if (c == 'P') Item("Popcorn_" + popcorns, 1, 0, j, -i, level.transform, out level.popcorns[popcorns++]);
                    if (c == 'b' || c == 'B') Item("bucket_" + buckets++, 2, c == 'b' ? 0 : 1, j, -i, level.transform, out _);
                    if (c == '1' || c == '2') Item("electric", 3, c - '0', j, -i, cell.transform, out _);
                }
            }
            level.cameleonTransform = level.cameleon.transform;
            return level;
        }

        /// <summary>A trigger on the grid: a sequence of the given frames showing one, or a plain sprite.</summary>
        static void Item(string name, int frames, int frame, float x, float y, Transform parent, out GameObject item)
        {
            item = frames > 1 ? Scene.Sequence(name, frames, x, y, parent).gameObject : Scene.Sprite(name, x, y, parent);
            if (frames > 1) item.GetComponent<SimpleSpriteSequence>().setCurrentSpriteIndex(frame);
            item.AddComponent<BoxCollider2D>().isTrigger = true;
        }

        /// <summary>The chameleon: frame 0 neutral, 1 and 2 coloured, each with head, body and two animated legs.</summary>
        static SimpleSpriteSequence Cameleon(Transform cell)
        {
            SimpleSpriteSequence cameleon = Scene.Sequence("cameleon", 3, cell.position.x, cell.position.y, cell);
            foreach (GameObject frame in cameleon.sprites)
            {
                foreach (string part in new[] { "head", "body", "leftLeg", "rightLeg" })
                {
                    Scene.Sprite(part, cell.position.x, cell.position.y, frame.transform);
                }
                frame.AddComponent<Animator>();
            }
            cameleon.gameObject.AddComponent<BoxCollider2D>();
            return cameleon;
        }
    }
}
