// Stands in for UnityEngine.AudioSource, AudioClip and AudioListener: settings kept, every clip played is noted in AudioSource.playedClips and, when heard (its source neither muted, turned off nor destroyed at the end of the frame it starts in), printed as an `Audio: <clip name>` line.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip()
        {
        }

        public float length
        {
            get { return 0f; }
        }
    }

    public static class AudioListener
    {
        private static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = Mathf.Clamp01(value); }
        }
    }

    public class AudioSource : Behaviour
    {
        // Names of the clips played so far, in order (for the tests and the log).
        public static readonly List<string> playedClips = new List<string>();

        // The clips started this frame, with their sources; heard at the frame's end.
        private static readonly List<KeyValuePair<AudioSource, string>> startedThisFrame = new List<KeyValuePair<AudioSource, string>>();

        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private bool m_IgnoreListenerVolume;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool ignoreListenerVolume
        {
            get { return m_IgnoreListenerVolume; }
            set { m_IgnoreListenerVolume = value; }
        }

        public void Play()
        {
            if (m_Clip == null || !isActiveAndEnabled) return;
            noteStarted(m_Clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled) return;
            noteStarted(clip);
        }

        private void noteStarted(AudioClip clip)
        {
            playedClips.Add(clip.name);
            startedThisFrame.Add(new KeyValuePair<AudioSource, string>(this, clip.name));
        }

        // The frame's end: a clip is heard unless its source was muted, turned off or destroyed before it.
        internal static void endFrame()
        {
            foreach (KeyValuePair<AudioSource, string> started in startedThisFrame)
                if (!started.Key.m_Mute && !started.Key.destroyed && started.Key.isActiveAndEnabled) System.Console.WriteLine("Audio: " + started.Value);
            startedThisFrame.Clear();
        }

        // A source set to play on awake starts its clip whenever it is enabled.
        private void OnEnable()
        {
            if (m_PlayOnAwake) Play();
        }
    }
}
