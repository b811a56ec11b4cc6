/*
 * Bottom tab bar that moves between scenes. Start colours the tab matching the active scene green.
 * sceneGo adds a loading overlay, highlights the chosen tab, clears the saved scroll position and
 * the open state of vid1 to vid11, then loads the scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using UnityEngine.UI;

public class MenuBottom: MonoBehaviour
{
    public GameObject btnHowTo;
    public GameObject btnCapture;
    public GameObject btnVideos;
    public GameObject loadingScreen;
    public Color blue;
    public Color green;

    void Start()
    {
        Debug.Log("Scene Active:" + SceneManager.GetActiveScene().name);

        // All tabs are reset to blue first, so a scene name that matches no tab leaves every tab
        // blue.
        btnHowTo.GetComponent<Image>().color = blue;
        btnCapture.GetComponent<Image>().color = blue;
        btnVideos.GetComponent<Image>().color = blue;

        if (SceneManager.GetActiveScene().name == "howTo") {
            btnHowTo.GetComponent<Image>().color = green;
            btnCapture.GetComponent<Image>().color = blue;
            btnVideos.GetComponent<Image>().color = blue;
        }
        if (SceneManager.GetActiveScene().name == "capture")
        {
            btnHowTo.GetComponent<Image>().color = blue;
            btnCapture.GetComponent<Image>().color = green;
            btnVideos.GetComponent<Image>().color = blue;
        }
        if (SceneManager.GetActiveScene().name == "videos")
        {
            btnHowTo.GetComponent<Image>().color = blue;
            btnCapture.GetComponent<Image>().color = blue;
            btnVideos.GetComponent<Image>().color = green;
        }
    }

    public void sceneGo(string where)
    {
        // The overlay goes under this bar's parent, not under the bar itself.
        loadingScreen = Instantiate(Resources.Load("LoadingScreen", typeof(GameObject))) as GameObject;
        loadingScreen.transform.SetParent(gameObject.transform.parent, false);
        // Places the overlay just before the last three siblings. Example: 6 children after adding
        // gives index 3, so the three later siblings draw on top of it.
        loadingScreen.transform.SetSiblingIndex(loadingScreen.transform.parent.childCount-3);

        btnHowTo.GetComponent<Image>().color = blue;
        btnCapture.GetComponent<Image>().color = blue;
        btnVideos.GetComponent<Image>().color = blue;

        if (where == "howTo")
        {
            btnHowTo.GetComponent<Image>().color = green;
            btnCapture.GetComponent<Image>().color = blue;
            btnVideos.GetComponent<Image>().color = blue;
        }
        if (where == "capture")
        {
            btnHowTo.GetComponent<Image>().color = blue;
            btnCapture.GetComponent<Image>().color = green;
            btnVideos.GetComponent<Image>().color = blue;
        }
        if (where == "videos")
        {
            btnHowTo.GetComponent<Image>().color = blue;
            btnCapture.GetComponent<Image>().color = blue;
            btnVideos.GetComponent<Image>().color = green;
        }


        Debug.Log("Scene Go:"+where);
        // These saved values are all cleared before the load, so the next scene starts scrolled to
        // the top with no video marked open.
        PlayerPrefs.SetFloat("ScrollY", 0);
        PlayerPrefs.SetFloat("vid1IsOpen", 0);
        PlayerPrefs.SetFloat("vid2IsOpen", 0);
        PlayerPrefs.SetFloat("vid3IsOpen", 0);
        PlayerPrefs.SetFloat("vid4IsOpen", 0);
        PlayerPrefs.SetFloat("vid5IsOpen", 0);
        PlayerPrefs.SetFloat("vid6IsOpen", 0);
        PlayerPrefs.SetFloat("vid7IsOpen", 0);
        PlayerPrefs.SetFloat("vid8IsOpen", 0);
        PlayerPrefs.SetFloat("vid9IsOpen", 0);
        PlayerPrefs.SetFloat("vid10IsOpen", 0);
        PlayerPrefs.SetFloat("vid11IsOpen", 0);
        SceneManager.LoadScene(where);
    }
}
