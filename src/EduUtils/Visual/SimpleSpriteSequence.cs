/*
 * Keeps one frame of sprites active and the others inactive, driven by setCurrentSpriteIndex.
 * Awake applies the index saved on the component when it is in range, so the object starts out
 * showing that frame.
 */
using System;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Frames as GameObjects (usually the child frames); only the current one is shown.
    /// </summary>
    public class SimpleSpriteSequence : MonoBehaviour
    {
        public GameObject[] sprites;

        [SerializeField]
        private uint currentSpriteIndex;

        public uint CurrentSpriteIndex
        {
            get { return currentSpriteIndex; }
        }

        public GameObject CurrentSprite
        {
            get { return sprites[currentSpriteIndex]; }
        }

        void Awake()
        {
            // Skipped when the index is out of range, so a bad saved value does not throw on load.
            if (sprites != null && currentSpriteIndex < sprites.Length)
            {
                setCurrentSpriteIndex(currentSpriteIndex);
            }
        }

        public void setCurrentSpriteIndex(int index)
        {
            // A negative index casts to a huge uint, for example -1 becomes 4294967295, so the
            // range check rejects it.
            setCurrentSpriteIndex((uint)index);
        }

        public void setCurrentSpriteIndex(uint index)
        {
            if (index >= sprites.Length)
            {
                throw new ArgumentOutOfRangeException("index", index, "no such frame in " + name);
            }
            currentSpriteIndex = index;
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].SetActive(i == index);
            }
        }
    }
}
