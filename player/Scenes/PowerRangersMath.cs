// PowerRangersMath: factor cards left_i (a x b) and right_i (b x a), and robots split into halves
// robotLeft_i / robotRight_i (child 0 the colour sequence, then the part, the product tens and units).
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class PowerRangersMathScene
    {
        /// <summary>
        /// Count is the number of rows and also the number of frames in each robot half's colour
        /// sequence.
        /// </summary>
        const int Count = 4;

        public static void Build()
        {
            Scene.Camera();
            PowerRangersMath game = Scene.Obj("PowerRangersMath").AddComponent<PowerRangersMath>();
            game.lifeHUD = Scene.Lives(3, -8, 4);
            game.goodFX = Scene.Sound("good");
            game.badFX = Scene.Sound("bad");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("goodEffect");
            game.clickedColor = Color.yellow;
            game.leftNumbersParents = new GameObject[Count];
            game.rightNumbersParents = new GameObject[Count];
            game.leftBgs = new GameObject[Count];
            game.rightBgs = new GameObject[Count];
            game.leftNumbers = new MultiDimensionalSpriteArray[Count];
            game.rightNumbers = new MultiDimensionalSpriteArray[Count];
            game.robotLeftNumbers = new MultiDimensionalSpriteArray[Count];
            game.robotRightNumbers = new MultiDimensionalSpriteArray[Count];
            game.robotLeftBgs = new SimpleSpriteSequence[Count];
            game.robotRightBgs = new SimpleSpriteSequence[Count];
            game.robotLeftParts = new SimpleSpriteSequence[Count];
            game.robotRightParts = new SimpleSpriteSequence[Count];
            for (int i = 0; i < Count; i++)
            {
                // Row i sits at y = 2 - 1.5i: 2, 0.5, -1 and -2.5.
                float y = 2 - i * 1.5f;
                // The out arguments write each card or half object straight into its array slot.
                game.leftNumbers[i] = Card("left_" + i, -7, y, out game.leftNumbersParents[i]);
                game.rightNumbers[i] = Card("right_" + i, 7, y, out game.rightNumbersParents[i]);
                // The two robot halves sit 1.5 units each side of the centre, between the left
                // cards at -7 and the right cards at 7.
                game.robotLeftNumbers[i] = Half("robotLeft_" + i, -1.5f, y, out game.leftBgs[i], out game.robotLeftBgs[i], out game.robotLeftParts[i]);
                game.robotRightNumbers[i] = Half("robotRight_" + i, 1.5f, y, out game.rightBgs[i], out game.robotRightBgs[i], out game.robotRightParts[i]);
            }
        }

        /// <summary>A factor card: first x second, then the product's tens and units.</summary>
        static MultiDimensionalSpriteArray Card(string name, float x, float y, out GameObject card)
        {
            // The card is clickable. Its four digit sequences are children in the order first,
            // second, tens, units.
            card = Scene.Clickable(name, x, y);
            // The offsets -1, -0.5, +0.5 and +1 leave a one-unit gap at the card's x between the
            // factors and the product digits.
            return new MultiDimensionalSpriteArray { sprites = new[] {
                Scene.Sequence("first", 10, x - 1, y, card.transform), Scene.Sequence("second", 10, x - 0.5f, y, card.transform),
                Scene.Sequence("tens", 10, x + 0.5f, y, card.transform), Scene.Sequence("units", 10, x + 1, y, card.transform) } };
        }

        /// <summary>A robot half: its colour sequence (child 0), its part (frame 1 = completed), the product's tens and units.</summary>
        static MultiDimensionalSpriteArray Half(string name, float x, float y, out GameObject half, out SimpleSpriteSequence colour, out SimpleSpriteSequence part)
        {
            half = Scene.Clickable(name, x, y);
            // The colour sequence has one frame per row (Count frames).
            colour = Scene.Sequence("colour", Count, x, y, half.transform);
            // The part has two frames.
            part = Scene.Sequence("part", 2, x, y, half.transform);
            // The returned array holds only tens and units, a quarter unit each side of the half's
            // x. The colour and the part come back through the out parameters.
            return new MultiDimensionalSpriteArray { sprites = new[] { Scene.Sequence("tens", 10, x - 0.25f, y, half.transform), Scene.Sequence("units", 10, x + 0.25f, y, half.transform) } };
        }
    }
}
