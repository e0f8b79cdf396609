/*
 * Plays two intro videos on the far plane of main.cam, the first set up in Init and the second
 * after Next swaps the URL, and then hands over to the intro menu. Update starts playback whenever
 * the player is idle, so after Next stops the player and sets a new URL, the next frame plays the
 * new file. Each video ends either through the loopPointReached callback or through a key press;
 * both call Next, and the second call reaches Done. A PlayerPrefs flag skips the videos entirely
 * if an earlier first run never reached Done.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Video;

public class Vignettes : MenuPage
{
    private string video = "publisher";
    private bool skip;
    private VideoPlayer videoSource;
    private float startTime;
    private AudioSource audioSource;

    // Init
    public override void Init(Main inMain)
    {
        menuId = "Vignettes";
        requestController = false;

        base.Init(inMain);

        // play videos unless the last attempt did not finish
        if (PlayerPrefs.GetInt("VideoOK", 1) == 1)
        {
            startTime = Time.time;
            audioSource = snd.GetMenuAudioSource();

            videoSource = content.AddComponent<VideoPlayer>();
            videoSource.playOnAwake = false;
            videoSource.renderMode = UnityEngine.Video.VideoRenderMode.CameraFarPlane;

            // add Callback
            videoSource.loopPointReached += VideoFinished;

            videoSource.targetCamera = main.cam;
            videoSource.audioOutputMode = VideoAudioOutputMode.AudioSource;
            videoSource.aspectRatio = main.gfx.screenXOffset > 0 ? VideoAspectRatio.Stretch : VideoAspectRatio.FitHorizontally;
            videoSource.SetTargetAudioSource(0, audioSource);
            videoSource.EnableAudioTrack(0, true);

            // Video Settings:
            videoSource.url = Path.Combine(Application.streamingAssetsPath, "video/CoffeeIntro.mp4");


            // first time: mark video as unconfirmed until it finishes

            if (PlayerPrefs.GetInt("FirstTimeVideoTest", 0) == 0)
            {
                // VideoOK stays 0 until Done sets it back to 1, so a first run that ends during
                // playback makes the next Init set skip.
                PlayerPrefs.SetInt("FirstTimeVideoTest", 1);
                PlayerPrefs.SetInt("VideoOK", 0);
            }
        }
        else
            skip = true;

        preferences.InactivateCRTifEnabled();
    }

    // NextVideo or DONE!
    private void Next()
    {
        if (video == "publisher")
        {
            videoSource.Stop();
            videoSource.url = Path.Combine(Application.streamingAssetsPath, "video/ElveFenVignette.mp4");
            startTime = Time.time;
            video = "developer";
        }
        else
            Done();
    }

    // New-Video Callback
    void VideoFinished(VideoPlayer inSource)
    {
        Next();
    }

    // Update
    public override void Update(bool inUpdateControls)
    {
        // Video didn't load -> Skip!
        if (videoSource == null || skip == true)
        {
            // Skipping still restores the CRT setting that Init turned off before leaving for the
            // intro.
            preferences.ReActivateCRTifEnabled();
            mainMenu.StartIntro();
            return;
        }

        if (!videoSource.isPlaying)
        {
            videoSource.Play();
        }
    }

    // AnyKey pressed
    public override bool ClickAnykey()
    {
        // startTime is reset for each video, so presses in a video's first 0.8 seconds are
        // ignored, and a single press cannot skip both videos.
        if (Time.time < startTime + 0.8f)
            return false;
        if (status != "show")
            return false;
        Next();
        return true;
    }

    // Done: Play Menu-Music
    public void Done()
    {
        if (videoSource != null)
        {
            if (videoSource.isPlaying == true)
            {
                videoSource.Stop();
            }

            // remove source
            GameObject.Destroy(videoSource);
            videoSource = null;
        }

        PlayerPrefs.SetInt("VideoOK", 1);
        preferences.ReActivateCRTifEnabled();
        mainMenu.StartIntro();
    }

    // Kill this menu:
    public override void Kill()
    {
        if (audioSource != null)
        {
            snd.ReturnMenuLoop(audioSource);
            audioSource = null;
        }

        if (videoSource != null)
        {
            // The menu audio source, which was just handed back with ReturnMenuLoop, is detached
            // before the player component is destroyed.
            videoSource.EnableAudioTrack(0, false);
            videoSource.SetTargetAudioSource(0, null);

            GameObject.Destroy(videoSource);
            videoSource = null;
        }

        base.Kill();
    }
}
