/*
 * Shown after a video. Start sizes the continue button from the shorter screen side and shows how
 * many of vid1 to vid8 are unlocked. ContinueClick then blacks out the screen, turns to portrait
 * and loads the videos scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scoreboard : MonoBehaviour
{

    public GameObject ScoreText;
    public GameObject continueButton;
    public GameObject blackScreen;
    // Use this for initialization
    void Start()
    {
        int ScreenWidth = Screen.width;
        // A 1080 by 1920 screen uses 1080, so the button is about 183.6 square.
        if (Screen.height < Screen.width) { ScreenWidth = Screen.height; }
        continueButton.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenWidth*0.17f, ScreenWidth*0.17f);

        int totalVideos = 0;
        for (int i = 1; i < 9; i++)
        {
            if (PlayerPrefs.GetInt("vid" + i + "Unlocked") > 0)
            {
                totalVideos++;
            }
        }
        ScoreText.GetComponent<Text>().text = totalVideos+" of "+8+" Videos";
    }

    protected IEnumerator WaitForOrientation()
    {
        Debug.Log("Screen.orientation:" + Screen.orientation);
        // Counts real time, so the wait still ends when the time scale is zero.
        yield return new WaitForSecondsRealtime(2f);
        SceneManager.LoadScene("videos");
    }


    /// <summary>
    /// Forces portrait and waits for the rotation before leaving the landscape video so the list
    /// scene opens upright.
    /// </summary>
    public void ContinueClick() {
        blackScreen.SetActive(true);
        Screen.orientation = ScreenOrientation.Portrait;
        StartCoroutine(WaitForOrientation());
    }
}
