// Plain stand-in for the engine's video player. Not the engine: no picture; a video "plays" for the
// length that Resources/placeholders.txt gives for its url, then raises loopPointReached.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        bool playing, paused;
        string badUrl;
        double mTime, mLength;
        AudioSource[] targets = new AudioSource[1];
        bool[] tracks = new bool[1];

        public string url { get; set; } = "";
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;
        public Camera targetCamera { get; set; }
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public bool isPlaying { get { return playing; } }
        public double time { get { return mTime; } set { mTime = Math.Max(0, value); } }
        public double length { get { return mLength; } }

        public void EnableAudioTrack(ushort trackIndex, bool enabled) { Track(trackIndex); tracks[trackIndex] = enabled; }
        public bool IsAudioTrackEnabled(ushort trackIndex) { return trackIndex < tracks.Length && tracks[trackIndex]; }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { Track(trackIndex); targets[trackIndex] = source; }
        public AudioSource GetTargetAudioSource(ushort trackIndex) { return trackIndex < targets.Length ? targets[trackIndex] : null; }
        void Track(int i)
        {
            if (i < targets.Length) return;
            Array.Resize(ref targets, i + 1);
            Array.Resize(ref tracks, i + 1);
        }

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            if (paused) { paused = false; playing = true; return; }
            if (playing) return;
            float seconds;
            if (!Placeholders.VideoLength(url, out seconds))
            {
                if (url == badUrl) return;   // said once per url, not every frame the game retries
                badUrl = url;
                Debug.LogError("VideoPlayer: cannot play url '" + url + "' (not listed in placeholders.txt)");
                return;
            }
            mLength = seconds; mTime = 0; playing = true;
        }
        public void Pause() { if (playing) { playing = false; paused = true; } }
        public void Stop() { playing = false; paused = false; mTime = 0; }

        internal override void OnEnabled() { if (playOnAwake && !string.IsNullOrEmpty(url)) Play(); }
        internal override void OnDisabled() { Stop(); }

        internal override void Tick(float dt)
        {
            if (!playing) return;
            mTime += dt;
            if (mTime < mLength) return;
            if (isLooping) mTime = mLength > 0 ? mTime % mLength : 0;
            else { playing = false; mTime = 0; }
            EventHandler h = loopPointReached;
            if (h != null)
            {
                try { h(this); } catch (Exception e) { Engine.Report(e); }
            }
        }
    }
}
