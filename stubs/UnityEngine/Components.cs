// Stand-in for Unity's built-in components: sound, animation, particles, colliders with a plain
// physics (ground plane y = 0, boxes that overlap), and meshes. Nothing is drawn and no sound is
// made: the state changes are what can be seen. Written for this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        double endAt;

        /// <summary>A source that is not looping stops once its clip's length has passed.</summary>
        public bool isPlaying { get { return playing && clip != null && (loop || Time.now < endAt); } }

        public void Play()
        {
            playing = true;
            endAt = Time.now + (clip == null ? 0 : clip.length);
        }

        public void Stop() { playing = false; }

        public void Pause() { playing = false; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        internal double startedAt;

        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }

        internal bool running { get { return playing && (clip.loop || Time.now - startedAt < clip.length); } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip;
        readonly List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip added, string newName)
        {
            added.name = newName;
            states.Add(new AnimationState { clip = added });
        }

        public AnimationState this[string name] { get { return states.Find(state => state.name == name); } }

        public bool isPlaying { get { return states.Exists(state => state.running); } }

        public bool IsPlaying(string name) { return this[name] != null && this[name].running; }

        public bool Play() { return Play(clip.name); }

        /// <summary>Stops the other clips; a clip that is already playing is not rewound.</summary>
        public bool Play(string name)
        {
            AnimationState chosen = this[name];
            if (chosen == null)
            {
                Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState state in states)
            {
                if (state != chosen) state.playing = false;
            }
            if (!chosen.running) chosen.startedAt = Time.now;
            chosen.playing = true;
            return true;
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>Every collider is a box of size around center, in world units.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Touches(Collider other)
        {
            Vector3 distance = transform.position + center - (other.transform.position + other.center);
            Vector3 reach = (size + other.size) * 0.5f;
            return Mathf.Abs(distance.x) < reach.x && Mathf.Abs(distance.y) < reach.y && Mathf.Abs(distance.z) < reach.z;
        }
    }

    public class BoxCollider : Collider { }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion, stands on the ground plane y = 0, then reports each solid box it overlaps.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            float bottom = position.y + center.y - size.y * 0.5f;
            isGrounded = bottom <= 0;
            if (isGrounded) position.y -= bottom;
            transform.position = position;
            foreach (Collider other in Engine.Colliders())
            {
                if (!other.isTrigger && other.gameObject != gameObject && Touches(other))
                {
                    Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = other }, true, false);
                }
            }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;

        public void Clear() { vertices = null; uv = null; triangles = null; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>As in Unity, reading mesh on a filter without one makes an empty mesh.</summary>
        public Mesh mesh
        {
            get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class MeshRenderer : Component { }

    public class Sprite : Object { }
}
