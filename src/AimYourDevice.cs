/*
 * Sizes and places a banner image under the top menu when it is enabled. If CanvasAll has already
 * made its MenuTop, the banner spans the screen width and keeps the texture's aspect ratio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public class AimYourDevice: MonoBehaviour
{
        public GameObject CanvasAll;
        public Texture2D AimYourDevicePng;

	private void OnEnable()
    {
        if(CanvasAll.GetComponent<CanvasAll>().MenuTop)
        {
            Debug.Log("HEREIAM");
            // Height follows the texture's aspect ratio, e.g. an 800x400 texture on a 1080-wide
            // screen gives (1080/800)*400 = 540.
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, ((float)Screen.width / AimYourDevicePng.width) * AimYourDevicePng.height);
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -CanvasAll.GetComponent<CanvasAll>().MenuTop.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

}
