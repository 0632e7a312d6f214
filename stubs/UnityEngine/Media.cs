// Stand-in for the Unity engine (not the real thing): rendering, animation and sound keep their state
// and draw, animate and play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder for missing art.</summary>
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public string sortingLayerName;
        public int sortingOrder;
        bool _wasVisible;

        /// <summary>Enabled, active and inside the main camera's view.</summary>
        public bool isVisible
        {
            // Takes the object's lossy scale, centred on its position, as its size, and compares
            // it with an unrotated orthographic view of the main camera only; Unity uses the
            // renderer's bounds and counts a view from any camera.
            get
            {
                Camera camera = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || camera == null) return false;
                Vector3 p = transform.position, c = camera.transform.position, s = transform.lossyScale;
                float halfHeight = camera.orthographicSize, halfWidth = halfHeight * camera.aspect;
                return Mathf.Abs(p.x - c.x) <= halfWidth + Mathf.Abs(s.x) / 2 && Mathf.Abs(p.y - c.y) <= halfHeight + Mathf.Abs(s.y) / 2;
            }
        }

        internal static void CheckVisibility()
        {
            foreach (var r in Host.Components.OfType<Renderer>().ToList())
            {
                bool visible = r.isVisible;
                if (visible == r._wasVisible || r._destroyed) continue;
                r._wasVisible = visible;
                Host.SendToObject(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Host.Components.OfType<Camera>().FirstOrDefault(c => !c._destroyed && c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Rotation is ignored, and p.z is returned as the world z; Unity takes p.z as a
            // distance in front of the camera.
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class Canvas : Behaviour { }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        readonly string _name;
        internal AnimatorStateInfo(string name) { _name = name ?? ""; }
        public int shortNameHash => Animator.StringToHash(_name ?? "");
        public bool IsName(string name) => name == (_name ?? "");
    }

    /// <summary>Keeps parameters, layer weights and each layer's current state; the host plays states.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [SerializeField] string[] _states = new string[8];
        readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        readonly Dictionary<int, float> _weights = new Dictionary<int, float>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char ch in name) hash = (hash ^ ch) * 16777619;
                return hash;
            }
        }

        public void SetFloat(int id, float value) { _parameters[id] = value; }
        public void SetBool(int id, bool value) { _parameters[id] = value; }
        public void SetInteger(int id, int value) { _parameters[id] = value; }
        public void SetTrigger(int id) { _parameters[id] = true; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { _parameters[id] = false; }

        /// <summary>Also reads a trigger: set until reset, since no transition consumes it.</summary>
        public bool GetBool(string name) => _parameters.TryGetValue(StringToHash(name), out var v) && (bool)v;

        public void SetLayerWeight(int layer, float weight) { _weights[layer] = weight; }
        public float GetLayerWeight(int layer) => _weights.TryGetValue(layer, out float w) ? w : layer == 0 ? 1 : 0;

        public void Play(string stateName, int layer) { _states[layer] = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(_states[layer]);
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Silent: isPlaying holds from a play until Stop or, not looping, the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool _playing;
        float _end, _oneShotEnd = -1;

        public bool isPlaying => (_playing && (loop || Time.time < _end)) || Time.time < _oneShotEnd;

        public void Play()
        {
            if (clip == null) return;
            _playing = true;
            _end = Time.time + clip.length;
            Host.Sounds.Add(clip);
        }

        public void Stop() { _playing = false; _oneShotEnd = -1; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            // volumeScale is ignored here, while Unity scales the clip's loudness by it.
            _oneShotEnd = Mathf.Max(_oneShotEnd, Time.time + clip.length);
            Host.Sounds.Add(clip);
        }
    }
}
