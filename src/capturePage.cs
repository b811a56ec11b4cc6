/*
 * Capture page helper. Reset scrolls its first child back to y=0. In Update, setting the update
 * flag copies unlock1 to unlock8 into the vid1 to vid8 unlock flags once, then refreshes
 * VideoPage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class capturePage: MonoBehaviour
{
    public GameObject videos;
    public bool update = false;
    public bool unlock1 = false;
    public bool unlock2 = false;
    public bool unlock3 = false;
    public bool unlock4 = false;
    public bool unlock5 = false;
    public bool unlock6 = false;
    public bool unlock7 = false;
    public bool unlock8 = false;

    public void Reset()
    {
        Debug.Log("Reset");
        // The x value is taken from this object's own anchored x, not from the child's.
        transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.GetComponent<RectTransform>().anchoredPosition.x,0);
    }

    public void Update()
    {
        if(update)
        {
            // The flag is cleared first, so the write happens once each time it is set; false
            // writes 0, true writes 1.
            update = false;

            if (unlock1)
                PlayerPrefs.SetInt("vid1Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid1Unlocked", 0);

            if (unlock2)
                PlayerPrefs.SetInt("vid2Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid2Unlocked", 0);

            if (unlock3)
                PlayerPrefs.SetInt("vid3Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid3Unlocked", 0);

            if (unlock4)
                PlayerPrefs.SetInt("vid4Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid4Unlocked", 0);

            if (unlock5)
                PlayerPrefs.SetInt("vid5Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid5Unlocked", 0);

            if (unlock6)
                PlayerPrefs.SetInt("vid6Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid6Unlocked", 0);

            if (unlock7)
                PlayerPrefs.SetInt("vid7Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid7Unlocked", 0);

            if (unlock8)
                PlayerPrefs.SetInt("vid8Unlocked", 1);
            else
                PlayerPrefs.SetInt("vid8Unlocked", 0);

            videos.GetComponent<VideoPage>().Refresh();
        }
    }

}
