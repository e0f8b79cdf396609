// Plain stand-in for the engine's audio types. Not the engine: no sound is made, but the playing
// state and time are real and advance with the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name, float seconds) { this.name = name; length = Math.Max(0f, seconds); }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip mClip;
        float mTime, mVolume = 1f, mPan;
        bool playing, paused;
        readonly List<float> oneShots = new List<float>();   // seconds left of each one-shot

        public AudioClip clip
        {
            get { return mClip; }
            set { if ((object)value == mClip) return; mClip = value; playing = false; paused = false; mTime = 0; }
        }
        public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }
        public float panStereo { get { return mPan; } set { mPan = Mathf.Clamp(value, -1f, 1f); } }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get { return (playing || oneShots.Count > 0) && isActiveAndEnabled; } }
        public float time
        {
            get { return mTime; }
            set { mTime = mClip == null ? 0f : Mathf.Clamp(value, 0f, mClip.length); }
        }

        // Starts at the current time (0 unless set before), restarts from 0 if already playing.
        public void Play()
        {
            if (mClip == null || !isActiveAndEnabled) return;
            if (playing) mTime = 0f;
            playing = true; paused = false;
            if (mClip.length <= 0f) Finish();
        }
        public void Stop() { playing = false; paused = false; mTime = 0f; oneShots.Clear(); }
        public void Pause() { if (playing) { playing = false; paused = true; } }
        public void UnPause() { if (paused) { playing = true; paused = false; } }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        /// <summary>
        /// Here volumeScale is ignored, unlike Unity, which scales the one-shot's loudness by it.
        /// This stub keeps only the clip's length, so isPlaying stays true until that time has run
        /// out.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null || !isActiveAndEnabled || c.length <= 0f) return;
            oneShots.Add(c.length);
        }

        void Finish()
        {
            if (loop && mClip.length > 0f) { mTime %= mClip.length; return; }
            playing = false; mTime = 0f;
        }

        internal override void OnEnabled() { if (playOnAwake && mClip != null) Play(); }
        internal override void OnDisabled() { Stop(); }

        internal override void Tick(float dt)
        {
            float step = dt * Math.Abs(pitch);
            if (playing && mClip != null)
            {
                mTime += step;
                if (mTime >= mClip.length) Finish();
            }
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                oneShots[i] -= step;
                if (oneShots[i] <= 0f) oneShots.RemoveAt(i);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name) { this.name = name; }
    }
}
