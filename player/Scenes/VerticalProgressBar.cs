// VerticalProgressBar: one bar whose green part moves from local y -2 (empty) to 2 (full); try `call bar setToTarget 0.5`.
using EduUtils.Visual;

namespace Player.Scenes
{
    public static class VerticalProgressBarScene
    {
        public static void Build()
        {
            Scene.Camera();
            VerticalProgressBar bar = Scene.Sprite("bar", 7, 0).AddComponent<VerticalProgressBar>();
            bar.emptyPosition = -2;
            bar.fullPosition = 2;
            bar.greenBar = Scene.Sprite("green", 7, -2, bar.transform);
        }
    }
}
