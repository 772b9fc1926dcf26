// Stand-in for the Unity engine: audio sources, clips and the mixer; nothing is heard, plays are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The name of every clip played, in order; the host and the tests read and clear it.</summary>
        public static readonly List<string> Played = new List<string>();

        public AudioClip clip;
        public float volume = 1;
        public float maxDistance = 500;

        /// <summary>Records the clip; without a clip nothing plays.</summary>
        public void Play()
        {
            if (clip != null)
            {
                Played.Add(clip.name);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Exposed parameters (volumes in dB) stored by name.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
