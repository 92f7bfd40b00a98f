// Stand-in for Unity's engine (not rebuilt here): camera, text, rendering, sound and animation
// components, holding what the scripts set on them; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main => Engine.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public sealed class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material m_material;

        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { length = (float)lengthSamples / frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        private float m_playEnd = float.MinValue;

        public AudioClip clip;

        /// <summary>True for the clip's length after Play.</summary>
        public bool isPlaying => Time.time < m_playEnd;

        public void Play()
        {
            if (clip != null)
                m_playEnd = Time.time + clip.length;
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        /// <summary>Stand-in only: the triggers set so far, oldest first.</summary>
        public List<string> TriggersSet { get; } = new List<string>();

        public void SetTrigger(string name) => TriggersSet.Add(name);
        public void SetFloat(string name, float value) => m_floats[name] = value;
        public float GetFloat(string name) => m_floats.TryGetValue(name, out float value) ? value : 0f;
    }
}
