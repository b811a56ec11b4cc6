/*
 * Switches to landscape, then plays the network video named by who full screen with full controls,
 * fitted to its aspect. After that it loads the scoreboard scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class vidPlayer : MonoBehaviour
{
    public string who;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(PlayVideo("http://www.elratec.example/mah/vmwaregls18/videos/" + who + ".mp4"));
    }

    private IEnumerator PlayVideo(string videoPath)
    {
        yield return new WaitForEndOfFrame();
        Debug.Log("Allowing all orientations");
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // The short wait gives the orientation change time to apply before playback starts.
        yield return new WaitForSeconds(0.1f);
        Debug.Log("Playing video");
        yield return new WaitForEndOfFrame();
        Handheld.PlayFullScreenMovie("http://www.elratec.example/mah/vmwaregls18/videos/" + who + ".mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        Debug.Log("Video Finished");
        SceneManager.LoadScene("scoreboard");
    }
}
