// RobotGeom: the cannon shows a shape; the robot wearing that shape is the one to shoot.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class RobotGeomScene
    {
        public static void Build()
        {
            Scene.Camera();
            // The gear at (7, 4) gets a RotateController.
            Scene.Sprite("gear", 7, 4).AddComponent<RotateController>();
            RobotGeom game = Scene.Obj("RobotGeom").AddComponent<RobotGeom>();
            game.lifes = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.Tun = Scene.Sprite("tun", 0, -4);
            // The cannon's five-frame figure sequence is its child. The muzzle sits one unit above
            // the cannon.
            game.tunFiguresSequence = Scene.Sequence("tunFigures", 5, 0, -4, game.Tun.transform);
            game.InstancePosition = Scene.Obj("muzzle", 0, -3, game.Tun.transform);
            game.TonBzzFX = Scene.Effect<ParticleSystemCleaner>("bzzFX").gameObject;
            const int robots = 4;
            game.Robots = new GameObject[robots];
            game.RobotSequence = new SimpleSpriteSequence[robots];
            game.formeGeometricPosition = new SimpleSpriteSequence[robots];
            game.robotColliders = new GameObject[robots];
            for (int i = 0; i < robots; i++)
            {
                // The robots stand at x -6, -2, 2 and 6, at y = 2.
                GameObject robot = game.Robots[i] = Scene.Sprite("robot_" + i, i * 4 - 6, 2);
                // A zero gravity scale keeps the robot's body from falling.
                robot.AddComponent<Rigidbody2D>().gravityScale = 0;
                robot.AddComponent<RobotKill>();
                robot.AddComponent<RobotController>();
                // The shape sequence sits one unit above the robot; the slot sequence sits at the
                // robot's position.
                game.RobotSequence[i] = Scene.Sequence("shape", 5, i * 4 - 6, 3, robot.transform);
                game.formeGeometricPosition[i] = Scene.Sequence("slot", 5, i * 4 - 6, 2, robot.transform);
                foreach (GameObject frame in game.formeGeometricPosition[i].sprites)
                {
                    // Alpha 0 makes every slot frame invisible even while it is active.
                    frame.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                }
                // The robot itself is built with Scene.Sprite, so this "body" child, half a unit
                // below, is the only collider the scene builder gives it.
                game.robotColliders[i] = Scene.Clickable("body", i * 4 - 6, 1.5f, robot.transform);
            }
        }
    }
}
