// RobotMagnet: the robot flies between buildings toward the bad robot; up/down keys and the colour
// buttons btn_0/btn_1 push it, the magnet (two frames, one a button) pulls it on after a hit.
// The manager picks one of two level prefabs at random.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class RobotMagnetScene
    {
        public static void Build()
        {
            Scene.Camera();
            RobotMagnetLevelManager manager = Scene.Obj("RobotMagnetLevelManager").AddComponent<RobotMagnetLevelManager>();
            manager.clickFX = Scene.Sound("click");
            manager.goodFX = Scene.Sound("good");
            ParticleSystemCleaner good = Scene.Effect<ParticleSystemCleaner>("goodEffect"), splash = Scene.Effect<ParticleSystemCleaner>("splashEffect");
            manager.levels = new[] { Level("level_1", 2, good, splash), Level("level_2", -2, good, splash) };
        }

        /// <summary>A level: the robot on the left, a building above and one below it at x = buildingX, the bad robot on the right.</summary>
        static RobotMagnet Level(string name, float buildingX, ParticleSystemCleaner good, ParticleSystemCleaner splash)
        {
            RobotMagnet level = Engine.Prefab(Scene.Obj(name)).AddComponent<RobotMagnet>();
            level.goodEffectPrefab = good;
            level.splashEffectPrefab = splash;
            level.robot = Scene.Clickable("robot", -6, 0, level.transform);
            level.robotRigidBody2D = level.robot.AddComponent<Rigidbody2D>();
            level.robotRigidBody2D.gravityScale = 0;
            level.robotRocket = Scene.Sprite("rocket", -6.5f, 0, level.robot.transform);
            level.robotRocket.SetActive(false);
            level.buttons = new[] { Scene.Clickable("btn_0", -2, -4, level.transform), Scene.Clickable("btn_1", 2, -4, level.transform) };
            level.buildings = new[] { Scene.Clickable("building_0", buildingX, 3, level.transform), Scene.Clickable("building_1", buildingX, -3, level.transform) };
            level.badRobot = Scene.Clickable("bad_robot", 6, 0, level.transform);
            level.magnet = Scene.Sequence("magnet", 2, 8, 0, level.transform);
            return level;
        }
    }
}
