// RotateGridPoper: a grid of cells cell_row_col holding faces (frame 0 a fixed block, 1-4 colours);
// clicking three or more touching faces of a colour pops them, the two buttons turn the grid.
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class RotateGridPoperScene
    {
        public static void Build()
        {
            Scene.Camera();
            RotateGridPoperLevelManager manager = Scene.Obj("RotateGridPoperLevelManager").AddComponent<RotateGridPoperLevelManager>();
            manager.popFX = Scene.Sound("pop");
            manager.clickFX = Scene.Sound("click");
            manager.replayButton = Scene.Clickable("replay", 8, 4);
            manager.cameleonTransform = Scene.Sprite("cameleon", -7, -3).transform;
            // Frames a row from the top; -1 is an empty cell. Gravity pulls toward the last row.
            manager.levels = new[]
            {
                Level("level_1", new[,] { { -1, -1, -1 }, { 2, -1, -1 }, { 1, 2, 2 } }),
                Level("level_2", new[,] { { 3, 0, -1 }, { 1, -1, -1 }, { 1, 1, 3 } }),
            };
        }

        static RotateGridPoper Level(string name, int[,] frames)
        {
            RotateGridPoper level = Engine.Prefab(Scene.Obj(name)).AddComponent<RotateGridPoper>();
            level.buttons = new[] { Scene.Clickable("turnLeft", -5, -4, level.transform), Scene.Clickable("turnRight", 5, -4, level.transform) };
            level.grid = Scene.Obj("grid", 0, 0, level.transform).AddComponent<GridRep>();
            int rows = frames.GetLength(0), cols = frames.GetLength(1), faces = 0;
            level.grid.grid = new GridRow[rows];
            level.smileyFaces = new SimpleSpriteSequence[frames.Length];
            for (int i = 0; i < rows; i++)
            {
                level.grid.grid[i] = new GridRow { elements = new GameObject[cols] };
                for (int j = 0; j < cols; j++)
                {
                    level.grid.grid[i].elements[j] = Scene.Sprite("cell_" + i + "_" + j, j - (cols - 1) / 2f, (rows - 1) / 2f - i, level.grid.transform);
                    if (frames[i, j] < 0) continue;
                    SimpleSpriteSequence face = Scene.Sequence("face", 5, 0, 0, level.transform);
                    face.setCurrentSpriteIndex(frames[i, j]);
                    face.gameObject.AddComponent<BoxCollider2D>();
                    ObjectController at = face.gameObject.AddComponent<ObjectController>();
                    at.x = i;
                    at.y = j;
                    level.smileyFaces[faces++] = face;
                }
            }
            System.Array.Resize(ref level.smileyFaces, faces);
            // A hat rides on the first face's frame and stays when the face pops.
            Scene.Sprite("hat", 0, 0, level.smileyFaces[0].CurrentSprite.transform).SetActive(false);
            return level;
        }
    }
}
