// Stand-in for the game engine (not the engine itself): no rendering or sound output. Animator keeps
// what it was told, AudioSource its play state; assets are blank placeholders. See README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>HOST: the state last given to Play.</summary>
        public string state { get; private set; }

        public void SetTrigger(string name) => bools[name] = true;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void Play(string stateName) => state = stateName;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        /// <summary>True from Play until the source is disabled; enabling it again plays again.</summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = enabled;
        internal override void OnEnabledChanged() => isPlaying = enabled;
    }
}
