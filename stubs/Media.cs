// Stand-in for the Unity engine, not Unity itself: audio timed by frame time (no sound output),
// clips of a set length, Animator triggers kept for the host to read, and renderers with their own
// materials and colours (no rendering).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; the host sets it where the art is missing.</summary>
        public float length { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        float playingUntil;
        public AudioClip clip;
        public float pitch = 1, volume = 1, spatialBlend, dopplerLevel = 1, minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;

        /// <summary>Every clip started, in order, for the host to read.</summary>
        public List<AudioClip> played { get; private set; } = new List<AudioClip>();

        /// <summary>True until the longest sound started has run its clip's length.</summary>
        public bool isPlaying => Time.time < playingUntil;

        public void Play() => Begin(clip);
        public void PlayOneShot(AudioClip clip) => Begin(clip);

        void Begin(AudioClip sound)
        {
            if (sound == null) return;
            played.Add(sound);
            playingUntil = Math.Max(playingUntil, Time.time + sound.length);
        }

        internal override Component Copy()
        {
            var copy = (AudioSource)base.Copy();
            copy.played = new List<AudioClip>();
            return copy;
        }
    }

    public class AudioDistortionFilter : Behaviour
    {
        public float distortionLevel = 0.5f;
    }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order, for the host to read.</summary>
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material own;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
