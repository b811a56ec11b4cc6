using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SideMenu : MonoBehaviour
{
    bool isOpen;
    float x, y;
    public float lastScreenWidth;
    public GameObject canvas;

    /// <summary>
    /// Moves this object, not who. At three times elapsed seconds the lerp reaches its end after
    /// about a third of a second, but the coroutine keeps running, clamped at to, for three
    /// seconds or until the next animation stops it.
    /// </summary>
    public IEnumerator rawimageAnimate(GameObject who, Vector2 from, Vector2 to, float time)
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, (Time.fixedTime - time) * 3);
        yield return new WaitForEndOfFrame();
        if (Time.fixedTime - time <= 3)
        {
            StartCoroutine(rawimageAnimate(who, from, to, time));
        }
    }

    // Use this for initialization
    void Start()
    {   
        Reset();
    }


    public void Reset()
    {
        // Width is 40% of the screen; height is what is left after the bread and menu bars of
        // MainCanvas.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * .40f, Screen.height - canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y - canvas.GetComponent<MainCanvas>().menu.GetComponent<RectTransform>().sizeDelta.y);
        // Parks the panel just off the left edge, 10 units beyond its own width, below the bread
        // bar.
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gameObject.GetComponent<RectTransform>().sizeDelta.x - 10, -canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y);
    }

    // Update is called once per frame
    void Update()
    {
        // Resizes only on a width change, which also catches rotation; position is left alone.
        if (lastScreenWidth != Screen.width)
        {
            lastScreenWidth = Screen.width;
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * .40f, Screen.height - canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y - canvas.GetComponent<MainCanvas>().menu.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// x is never assigned, so the open position is always 0 on the x axis. y is reread each time
    /// in case the bread bar height changed.
    /// </summary>
    public void ToggleWindow()
    {
        y = -canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y;
        StopAllCoroutines();
        if (isOpen)
        {
            isOpen = false;
            StartCoroutine(rawimageAnimate(gameObject, new Vector2(x, y), new Vector2(-gameObject.GetComponent<RectTransform>().sizeDelta.x - 10, y), Time.fixedTime));
        }
        else
        {
            isOpen = true;
            StartCoroutine(rawimageAnimate(gameObject, new Vector2(-gameObject.GetComponent<RectTransform>().sizeDelta.x - 10, y), new Vector2(x, y), Time.fixedTime));
        }
    }
    
    /// <summary>
    /// Closing after the page change uses the isOpen flag, so this only closes if the menu is
    /// open.
    /// </summary>
    public void GoWelcome()
    {
        canvas.GetComponent<MainCanvas>().goPage("welcome");
        ToggleWindow();
    }

    public void GoScreens()
    {
        canvas.GetComponent<MainCanvas>().goPage("screenLocations");
        ToggleWindow();
    }

    public void OpenWindow()
    {
        float bcY = canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y;
        Debug.Log(bcY);
        y = -canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y;
        StopAllCoroutines();
        isOpen = true;
        StartCoroutine(rawimageAnimate(gameObject, new Vector2(-gameObject.GetComponent<RectTransform>().sizeDelta.x - 10, y), new Vector2(x, y), Time.fixedTime));
    }

    public void CloseWindow()
    {
        y = -canvas.GetComponent<MainCanvas>().bread.GetComponent<RectTransform>().sizeDelta.y;
        StopAllCoroutines();
        isOpen = false;
        StartCoroutine(rawimageAnimate(gameObject, new Vector2(x, y), new Vector2(-gameObject.GetComponent<RectTransform>().sizeDelta.x - 10, y), Time.fixedTime));
    }
}
