/*
 * Capture button for the AR view. A tap with a positive activeMarker N sets vidNUnlocked,
 * increments vidNTotal and loads scene "vidN", e.g. marker 3 loads "vid3". OnEnable makes the
 * button a square 20% of screen height, sitting on top of the bottom menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class captureButton: MonoBehaviour
{
    public GameObject CanvasAll;
    public int activeMarker = 0;

    public void OnCaptureClick()
    {
        // A marker of 0 means nothing is tracked, and the tap does nothing.
        if(activeMarker>0)
        {
            Debug.Log("OnCaptureClick:" + activeMarker);

            PlayerPrefs.SetInt("vid" + activeMarker.ToString() + "Unlocked", 1);
            PlayerPrefs.SetInt("vid" + activeMarker.ToString() +"Total", PlayerPrefs.GetInt("vid" + activeMarker.ToString() + "Total")+1);

            SceneManager.LoadScene("vid" + activeMarker.ToString() );
        }
    }

    private void OnEnable()
    {
        Debug.Log("OnEnable");

        // Layout is skipped until CanvasAll has created MenuBottom in its Start.
        if (CanvasAll.GetComponent<CanvasAll>().MenuBottom)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.height * 0.2f, Screen.height * 0.2f);
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, CanvasAll.GetComponent<CanvasAll>().MenuBottom.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
}
