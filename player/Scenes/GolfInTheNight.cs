// GolfInTheNight: the bat (a child of the following camera) is dragged to an angle and let go; the
// angle asked by the question sends the ball into the chameleon's mouth.
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class GolfInTheNightScene
    {
        public static void Build()
        {
            // The camera is kept in a local because the bat is parented to its transform and the
            // BaseballFollower is added to it at the end.
            Camera camera = Scene.Camera();
            GolfInTheNight game = Scene.Obj("GolfInTheNight").AddComponent<GolfInTheNight>();
            game.lifeHUD = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.hitFX = Scene.Sound("hit");
            // The bat is a child of the camera, but Scene.Obj sets the world position after
            // parenting, so (0, 0) is a world position, not an offset from the camera.
            game.baseballBat = Scene.Clickable("bat", 0, 0, camera.transform);
            game.baseballBatController = game.baseballBat.AddComponent<BaseballController>();
            // The controller gets a back-reference to the game component.
            game.baseballBatController.mainScript = game;
            game.highlight1 = Scene.Sprite("highlight1", 1, 0, game.baseballBat.transform);
            game.highlight2 = Scene.Sprite("highlight2", 1, 0, game.baseballBat.transform);
            // Only highlight1 shows at start; both sit one unit right of the bat.
            game.highlight2.SetActive(false);
            // A trigger collider reports overlaps without blocking other bodies.
            Scene.Clickable("mask_left", -1, 0).GetComponent<BoxCollider2D>().isTrigger = true;
            game.ball = Scene.Sequence("ball", 3, 0, -1);
            // Each ball frame gets its own hidden "caught" sprite one unit below it.
            foreach (GameObject frame in game.ball.sprites)
            {
                Scene.Sprite("caught", 0, -1, frame.transform).SetActive(false);
            }
            game.askText = Scene.Obj("askText", 0, 4).AddComponent<SimpleSpriteSequence>();
            game.askText.sprites = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Each question frame is itself a sequence; question_i has i + 1 frames, so
                // question_0 has one and question_2 has three.
                game.askText.sprites[i] = Scene.Sequence("question_" + i, i + 1, 0, 4, game.askText.transform).gameObject;
            }
            game.cameleon = Scene.Sequence("cameleon", 4, 218, -1);
            // Frame 3 is the last of the chameleon's four frames.
            game.cameleon.setCurrentSpriteIndex(3);
            game.cameleonHeadPosition = Scene.Obj("cameleonHead", 218, 0).transform;
            BaseballFollower follower = camera.gameObject.AddComponent<BaseballFollower>();
            follower.toFollow = game.ball.transform;
            follower.maxX = 250;
        }
    }
}
