// Shared pieces of the scene builders: what the editor would have placed in a scene.
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

namespace Player.Scenes
{
    public static class Scene
    {
        public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>An object showing a blank placeholder sprite.</summary>
        public static GameObject Sprite(string name, float x = 0, float y = 0, Transform parent = null)
        {
            GameObject go = Obj(name, x, y, parent);
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
            return go;
        }

        /// <summary>A sprite with a collider, so that the mouse reaches it.</summary>
        public static GameObject Clickable(string name, float x = 0, float y = 0, Transform parent = null)
        {
            GameObject go = Sprite(name, x, y, parent);
            go.AddComponent<BoxCollider2D>();
            return go;
        }

        /// <summary>A sprite sequence whose frames are blank child sprites named 0..frames-1.</summary>
        public static SimpleSpriteSequence Sequence(string name, int frames, float x = 0, float y = 0, Transform parent = null)
        {
            SimpleSpriteSequence sequence = Obj(name, x, y, parent).AddComponent<SimpleSpriteSequence>();
            sequence.sprites = new GameObject[frames];
            for (int i = 0; i < frames; i++)
            {
                sequence.sprites[i] = Sprite(i.ToString(), x, y, sequence.transform);
            }
            return sequence;
        }

        /// <summary>Digit sequences name_0 (units) to name_{count-1}, right to left.</summary>
        public static SimpleSpriteSequence[] Digits(string name, int count, float x = 0, float y = 0, Transform parent = null)
        {
            SimpleSpriteSequence[] digits = new SimpleSpriteSequence[count];
            for (int i = 0; i < count; i++)
            {
                digits[i] = Sequence(name + "_" + i, 10, x - i * 0.5f, y, parent);
            }
            return digits;
        }

        /// <summary>A digit pad under the given object: key_0..key_9, sequences of 10 frames with a collider T, in digit order.</summary>
        public static GameObject[] Pad<T>(GameObject pad) where T : Collider2D
        {
            GameObject[] keys = new GameObject[10];
            for (int d = 0; d < 10; d++)
            {
                keys[d] = Sequence("key_" + d, 10, pad.transform.position.x + d - 4.5f, pad.transform.position.y, pad.transform).gameObject;
                keys[d].AddComponent<T>();
            }
            return keys;
        }

        /// <summary>A template effect: a particle system of the given length with the component T.</summary>
        public static T Effect<T>(string name, float seconds = 1) where T : Component
        {
            GameObject go = Engine.Prefab(Sprite(name));
            go.AddComponent<ParticleSystem>().duration = seconds;
            return go.AddComponent<T>();
        }

        /// <summary>A HUD of lives icons life_0.. .</summary>
        public static LifeHUD Lives(int count, float x = 0, float y = 0)
        {
            LifeHUD hud = Obj("lives", x, y).AddComponent<LifeHUD>();
            hud.lifes = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                hud.lifes[i] = Sprite("life_" + i, x + i, y, hud.transform);
            }
            return hud;
        }

        public static AudioClip Sound(string name) => new AudioClip(name);

        /// <summary>The main camera, with EDUCam.</summary>
        public static Camera Camera()
        {
            GameObject go = Obj("Main Camera");
            go.AddComponent<EDUCam>();
            return go.AddComponent<Camera>();
        }
    }
}
