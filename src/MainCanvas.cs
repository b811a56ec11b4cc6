/*
 * Switches between the pages of a single canvas. goPage shows one of the welcome, screenLocations,
 * howTo, capture and videos panels by name, toggles between the AR camera set and the normal
 * camera set, and marks the active bottom tab green. Start first adds the bottom menu and fits
 * every panel between it and the bread bar, then opens "videos". ScrollCheck clamps a scroll
 * view's content so it cannot move past a limit that scales with screen width.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using UnityEngine.UI;

public class MainCanvas : MonoBehaviour
{
    public GameObject welcome;
    public GameObject screenLocations;
    public GameObject bread;
    public GameObject side;

    public GameObject menu;
    public GameObject howTo;
    public GameObject capture;
    public GameObject captureButton;
    public GameObject videos;
    public GameObject howToMenu;
    public GameObject captureMenu;
    public GameObject videosMenu;
    public GameObject loading;
    public GameObject Backdrop;
    public GameObject MainCamera;
    public GameObject ARCamera;
    public GameObject VuMark;
    public Color blue;
    public Color green;


    public void loadingClick()
    {
        Debug.Log("Loading Click");
    }

    public void Proceed()
    {
        Debug.Log("proceed");
        goPage("howTo");
    }

    /// <summary>
    /// Switches between the AR camera with its VuMark and the normal camera with its backdrop.
    /// captureButton is hidden in both branches.
    /// </summary>
    private void ActivateAR(bool onOff)
    {
        if (onOff)
        {
            Backdrop.SetActive(false);
            MainCamera.SetActive(false);
            ARCamera.SetActive(true);
            VuMark.SetActive(true);
            captureButton.SetActive(false);
        }
        else
        {
            Backdrop.SetActive(true);
            MainCamera.SetActive(true);
            ARCamera.SetActive(false);
            VuMark.SetActive(false);
            captureButton.SetActive(false);
        }
    }




    public void CaptureClick()
    {
        Debug.Log("Capture Click");
    }

    /// <summary>
    /// Names that match no branch change nothing. Each branch shows its page before calling that
    /// page's Reset. The welcome and screenLocations branches leave the tab colours as they were.
    /// </summary>
    public void goPage(string page)
    {
        if(page== "welcome")
        {
            ActivateAR(false);
            loading.SetActive(false);

            welcome.SetActive(true);
            screenLocations.SetActive(false);
            howTo.SetActive(false);
            capture.SetActive(false);
            videos.SetActive(false);
            welcome.GetComponent<WelcomePage>().Reset();

  
        }

        if (page == "screenLocations")
        {
            ActivateAR(false);
            loading.SetActive(false);

            welcome.SetActive(false);
            screenLocations.SetActive(true);
            howTo.SetActive(false);
            capture.SetActive(false);
            videos.SetActive(false);
            screenLocations.GetComponent<ScrollPage>().Reset();
        }

        if (page == "howTo")
        {
            videosMenu.GetComponent<Image>().color = blue;
            captureMenu.GetComponent<Image>().color = blue;
            howToMenu.GetComponent<Image>().color = green;

            ActivateAR(false);
            loading.SetActive(false);

            welcome.SetActive(false);
            screenLocations.SetActive(false);
            howTo.SetActive(true);
            capture.SetActive(false);
            videos.SetActive(false);
            howTo.GetComponent<ScrollPage>().Reset();
        }

  
  
        if (page == "capture")
        {
            videosMenu.GetComponent<Image>().color = blue;
            captureMenu.GetComponent<Image>().color = green;
            howToMenu.GetComponent<Image>().color = blue;

            ActivateAR(true);
            // Counts every visit to the capture page in vid1Count.
            PlayerPrefs.SetInt("vid1Count",PlayerPrefs.GetInt("vid1Count")+1);

            loading.SetActive(false);

            welcome.SetActive(false);
            screenLocations.SetActive(false);
            howTo.SetActive(false);
            capture.SetActive(true);
            videos.SetActive(false);
            capture.GetComponent<capturePage>().Reset();

        }

        if (page == "videos")
        {
            videosMenu.GetComponent<Image>().color = green;
            captureMenu.GetComponent<Image>().color = blue;
            howToMenu.GetComponent<Image>().color = blue;

            ActivateAR(false);

            loading.SetActive(false);

            welcome.SetActive(false);
            screenLocations.SetActive(false);
            howTo.SetActive(false);
            capture.SetActive(false);
            videos.SetActive(true);
            videos.GetComponent<VideoPage>().Reset();

            
        }

    }

    /// <summary>
    /// The limit is 2047 at a width of 1265 and scales inversely with width. Example: 2530 wide
    /// gives 0.5*2047 = 1023.5, and a first-child y above that is set back to it.
    /// </summary>
    public void ScrollCheck(GameObject who)
    {
        float referenceWidth = 1265;
        float referenceLimit = 2047;
        float scale = referenceWidth / Screen.width;
        float goal = referenceLimit * scale;

       if(who.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.y>goal)
        {
            who.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(who.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.x, goal);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("MainCanvas");

        // Created here from the MenuBottom prefab. Its prefab height is used as-is in the layout
        // below.
        menu = Instantiate(Resources.Load("MenuBottom", typeof(GameObject))) as GameObject;
        menu.transform.SetParent(gameObject.transform, false);
        Debug.Log("menu===" + menu.name);

        bread.SetActive(true);

        // The bread bar is activated before measuring. Each panel starts below it and fills the
        // screen height minus both bars.
        float usedup = Mathf.Abs(menu.GetComponent<RectTransform>().sizeDelta.y) + Mathf.Abs(bread.GetComponent<RectTransform>().sizeDelta.y);
        howTo.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);
        capture.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);
        videos.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);
        screenLocations.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);
        loading.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);
        welcome.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);
        side.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -bread.GetComponent<RectTransform>().sizeDelta.y);

    

        howTo.GetComponent<RectTransform>().sizeDelta = new Vector2(howTo.GetComponent<RectTransform>().sizeDelta.x, Screen.height - usedup);
        capture.GetComponent<RectTransform>().sizeDelta = new Vector2(capture.GetComponent<RectTransform>().sizeDelta.x, Screen.height - usedup);
        videos.GetComponent<RectTransform>().sizeDelta = new Vector2(videos.GetComponent<RectTransform>().sizeDelta.x, Screen.height - usedup);
        screenLocations.GetComponent<RectTransform>().sizeDelta = new Vector2(screenLocations.GetComponent<RectTransform>().sizeDelta.x, Screen.height - usedup);
        loading.GetComponent<RectTransform>().sizeDelta = new Vector2(loading.GetComponent<RectTransform>().sizeDelta.x, Screen.height - usedup);
        welcome.GetComponent<RectTransform>().sizeDelta = new Vector2(welcome.GetComponent<RectTransform>().sizeDelta.x, Screen.height - usedup);


        Debug.Log(menu.GetComponent<RectTransform>().sizeDelta.y + bread.GetComponent<RectTransform>().sizeDelta.y);

       // The app opens on the videos page.
       goPage("videos");


        // FirstRun is created as 0 if missing, then flipped to 1 on that first run. Here it only
        // triggers a log line.
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            PlayerPrefs.SetInt("FirstRun", 0);
        }

        if (PlayerPrefs.GetInt("FirstRun")==0)
        {
            Debug.Log("OPEN WELCOME");
            PlayerPrefs.SetInt("FirstRun", 1);
        }
    }

}
