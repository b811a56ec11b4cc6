/*
 * Overlay that VideoPage creates for a locked video. Start sizes the close button to a tenth of
 * the shorter screen side, 108 on a 1080 by 1920 screen, and clickContinue removes the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class videoLockedPage : MonoBehaviour
{
    public GameObject xButton;

    // Use this for initialization
    void Start()
    {
        int ScreenWidth = Screen.width;
        if (Screen.height < Screen.width) { ScreenWidth = Screen.height; }
        xButton.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenWidth * 0.1f, ScreenWidth * 0.1f);
    }

    public void clickContinue()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
