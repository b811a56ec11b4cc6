/*
 * Builds the screen frame once in Start. It loads the MenuTop and MenuBottom prefabs, sizes them
 * from the screen, and fits Content into the space between them. AimYourDevice and captureButton
 * read MenuTop and MenuBottom later, and skip their own layout until those exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasAll: MonoBehaviour
{
    public GameObject loadingScreen;
    public GameObject MenuTop;
    public GameObject MenuBottom;
    public GameObject Content;
    public bool HasSetTop = false;
    public GameObject[] SetTop;
    
	
	void Start()
    {
        MenuTop = Instantiate(Resources.Load("MenuTop", typeof(GameObject))) as GameObject;
        MenuTop.transform.SetParent(gameObject.transform, false);

        MenuBottom = Instantiate(Resources.Load("MenuBottom", typeof(GameObject))) as GameObject;
        MenuBottom.transform.SetParent(gameObject.transform, false);

        // Heights come from the larger screen side, so the bars stay the same size in portrait and
        // landscape.
        float ss = Screen.width;

        if (Screen.width < Screen.height)
        {
            ss = Screen.height;
        }

        // Example: on 1080x1920, ss=1920, so the top is 153.6 and the bottom 192. Content then
        // starts 153.6 down and is 1920-345.6 = 1574.4 tall.
        float mtHeight = ss* 0.08f;
        float mbHeight = ss * 0.1f;
        Debug.Log("mtHeight=" + mtHeight);
        Debug.Log("mbHeight=" + mbHeight);

        MenuTop.GetComponent<RectTransform>().sizeDelta = new Vector2(MenuTop.GetComponent<RectTransform>().sizeDelta.x, mtHeight);
        MenuBottom.GetComponent<RectTransform>().sizeDelta = new Vector2(MenuBottom.GetComponent<RectTransform>().sizeDelta.x, mbHeight);
        float usedup= Mathf.Abs(MenuTop.GetComponent<RectTransform>().sizeDelta.y) + Mathf.Abs(MenuBottom.GetComponent<RectTransform>().sizeDelta.y);


        Content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -MenuTop.GetComponent<RectTransform>().sizeDelta.y);
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(Content.GetComponent<RectTransform>().sizeDelta.x, Screen.height-usedup);

        // Every object in SetTop keeps its own x but moves to sit just under the top bar.
        if(HasSetTop)
        {
            foreach(GameObject which in SetTop)
            {
                which.GetComponent<RectTransform>().anchoredPosition = new Vector2(which.GetComponent<RectTransform>().anchoredPosition.x, -MenuTop.GetComponent<RectTransform>().sizeDelta.y);
            }
        }
    }

    
}
