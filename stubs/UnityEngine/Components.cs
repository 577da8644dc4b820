// Stand-in for the Unity engine, written for this project (not Unity's code): rendering, audio,
// particles and the camera as plain data, and plain 2D physics (velocity and gravity; contacts
// come from the host through Engine.Touch).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, never null, whereas Unity's Shader.Find returns null
        /// when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader?.name; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] List<Vector3> points = new List<Vector3>();
        public bool useWorldSpace = true;
        public float startWidth = 1, endWidth = 1;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get => points.Count;
            set
            {
                while (points.Count < value) points.Add(Vector3.zero);
                if (points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        public Vector3 GetPosition(int index) => points[index];
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played; shown by the host.</summary>
        public string state;

        public void Play(string stateName, int layer) => state = stateName;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(go => go.activeInHierarchy && !go.IsPrefab)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Screen units are world units here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound)
        {
            // Playing a sound only logs the clip's name and nothing is heard, unlike Unity, which
            // plays the clip through the source.
            if (sound) Debug.Log("play sound " + sound.name);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Seconds it plays from the moment its object is live and active.</summary>
        public float duration = 1;
        double startedAt = double.MaxValue;

        internal override void OnWake() => startedAt = Engine.time;

        public bool IsAlive() => Engine.time < startedAt + duration;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public static readonly Vector2 gravity = new Vector2(0, -9.81f);
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);

        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += force * (mode == ForceMode2D.Force ? Engine.FrameTime : 1f);

        /// <summary>
        /// The position is ignored, so an off-centre force never adds spin, whereas Unity also
        /// applies torque when the point is away from the centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode) => AddForce(force, mode);

        public bool IsSleeping() => velocity == Vector2.zero;

        public bool IsTouching(Collider2D other) => GetComponents<Collider2D>().Any(c => Engine.Touching(c, other));

        internal void Simulate(float dt)
        {
            if (isKinematic) return;
            // A body in a solid contact rests on it: gravity does not pull it through.
            if (!Engine.Resting(this)) velocity += gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
    }

    public class SpringJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }
}
