// MeteoritUniter: meteors meteor_0/meteor_1 drift in; two of a type merge into the next; the last type fills the bar.
using UnityEngine;

namespace Player.Scenes
{
    public static class MeteoritUniterScene
    {
        public static void Build()
        {
            Scene.Camera();
            MeteoritUniter game = Scene.Obj("MeteoritUniter").AddComponent<MeteoritUniter>();
            // The two limits are opposite corners: upper at (-8, 4), lower at (8, -4).
            game.upperSpawnLimit = Scene.Obj("upperSpawnLimit", -8, 4).transform;
            game.lowerSpawnLimit = Scene.Obj("lowerSpawnLimit", 8, -4).transform;
            game.bar = Scene.Sprite("bar", -9, -4).transform;
            game.toCollect = 3;
            // There are four templates, meteor_0 to meteor_3, and each meteorType equals its
            // index.
            game.meteorPrefabs = new Meteor[4];
            for (int i = 0; i < game.meteorPrefabs.Length; i++)
            {
                Meteor meteor = game.meteorPrefabs[i] = Engine.Prefab(Scene.Clickable("meteor_" + i)).AddComponent<Meteor>();
                meteor.meteorType = i;
                // The indicator is parented to the meteor, but its world position is set to (0,
                // 0). It starts hidden.
                meteor.selectionIndicator = Scene.Sprite("selected", 0, 0, meteor.transform);
                meteor.selectionIndicator.SetActive(false);
            }
        }
    }
}
