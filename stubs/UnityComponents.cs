// Stand-in for the Unity engine's built-in components, assets and UI (colliders, Rigidbody,
// Animator, AudioSource, CanvasGroup, ParticleSystem, TrailRenderer, Texture, Sprite, AudioClip,
// Text, Image), with only the members that the game's scripts call. Not Unity's code: nothing is
// rendered, animated or heard; the state is kept so that the scripts and the host can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// The sphere that stands for the collider in the overlap test.
        /// </summary>
        internal virtual float overlapRadius { get { return 0.5f; } }

        internal Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float overlapRadius { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float overlapRadius { get { return Mathf.Max(size.x, Mathf.Max(size.y, size.z)) / 2f; } }
    }

    /// <summary>
    /// No physics engine: a move is applied at once.
    /// </summary>
    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) { transform.position = position; }

        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
    }

    /// <summary>
    /// Keeps the parameters only; there are no clips or state machines.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    /// <summary>
    /// Nothing is heard: each clip that starts playing is added to played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
        public AudioClip clip;
        public bool isPlaying;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class TrailRenderer : Component
    {
        public bool enabled = true;
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
