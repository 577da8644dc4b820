using System;

namespace EduUtils.Visual
{
    /// <summary>
    /// A row of sprite sequences, e.g. the digits of one number.
    /// </summary>
    [Serializable]
    public class MultiDimensionalSpriteArray
    {
        public SimpleSpriteSequence[] sprites;

        public SimpleSpriteSequence this[int index]
        {
            get { return sprites[index]; }
        }
    }
}
