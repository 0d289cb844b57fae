// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game scripts build and run here; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        // The clip's length in seconds; there are no clips here, so a test sets it.
        public float length { get; set; } = 1f;
        public int layer { get; set; }
        internal bool enabled { get; set; }
    }

    // Only keeps track of which clip is playing; nothing is animated.
    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        // A state is created the first time its name is used.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = states.Find(s => s.name == name);
                if (state == null)
                    states.Add(state = new AnimationState { name = name });
                return state;
            }
        }

        public bool isPlaying => states.Exists(s => s.enabled);

        public bool IsPlaying(string name) => states.Exists(s => s.name == name && s.enabled);

        public bool Play(string name)
        {
            AnimationState target = this[name];
            foreach (AnimationState state in states)
                state.enabled = state == target;
            return true;
        }

        public void CrossFade(string name) => Play(name);

        public void Stop()
        {
            foreach (AnimationState state in states)
                state.enabled = false;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public float pitch { get; set; } = 1f;
        public AudioClip clip { get; set; }

        // A clip plays for its length; a source with no clip plays until stopped.
        public bool isPlaying => playing && (clip == null || Time.time < startTime + clip.length);

        // How many times PlayOneShot was called (for checks by the host).
        public int oneShotCount { get; private set; }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;

        // Plays over the source: clip and isPlaying stay as they are.
        public void PlayOneShot(AudioClip clip) => oneShotCount++;
    }

    public class Texture : Object
    {
    }

    public class Cubemap : Texture
    {
    }

    // Holds named values; no shader, so a property "exists" once something was stored under it.
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default(Color);

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float f) ? f : 0f;

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0f, 0f);

        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out Vector2 v) ? v : new Vector2(1f, 1f);

        public bool HasProperty(string name)
        {
            return colors.ContainsKey(name) || textures.ContainsKey(name) || floats.ContainsKey(name)
                || offsets.ContainsKey(name) || scales.ContainsKey(name);
        }
    }
}
