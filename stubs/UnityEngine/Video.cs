// Plain stand-in for the engine's video player. Not the engine: no picture; a video "plays" for the
// length that Resources/placeholders.txt gives for its url, then raises loopPointReached.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane }
    public enum VideoAspectRatio { FitHorizontally, Stretch }
    public enum VideoAudioOutputMode { AudioSource, Direct }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        bool playing;
        string badUrl;
        double mTime, mLength;

        public string url { get; set; } = "";
        public bool playOnAwake { get; set; } = true;
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;
        public Camera targetCamera { get; set; }
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public bool isPlaying { get { return playing; } }

        // There is no sound to route.
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Play()
        {
            if (!isActiveAndEnabled || playing) return;
            float seconds;
            // Only urls listed in placeholders.txt have a length here; Unity would open the file
            // or address itself.
            if (!Placeholders.VideoLength(url, out seconds))
            {
                if (url == badUrl) return;   // said once per url, not every frame the game retries
                badUrl = url;
                Debug.LogError("VideoPlayer: cannot play url '" + url + "' (not listed in placeholders.txt)");
                return;
            }
            mLength = seconds; mTime = 0; playing = true;
        }
        public void Stop() { playing = false; mTime = 0; }

        internal override void OnEnabled() { if (playOnAwake && !string.IsNullOrEmpty(url)) Play(); }
        internal override void OnDisabled() { Stop(); }

        internal override void Tick(float dt)
        {
            if (!playing) return;
            mTime += dt;
            if (mTime < mLength) return;
            playing = false; mTime = 0;
            EventHandler h = loopPointReached;
            if (h != null)
            {
                try { h(this); } catch (Exception e) { Engine.Report(e); }
            }
        }
    }
}
