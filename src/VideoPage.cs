/*
 * Runs the video list scene. Start restores child 0's vertical offset from ScrollY, lays out the
 * dial, caption and eleven library entries, then colours them by their vidNUnlocked flags.
 * VideoLibraryPlay saves the offset and either overlays a locked notice or loads the scene named
 * after the entry. The download and animation coroutines repeat once per frame by starting new
 * copies of themselves.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class VideoPage : MonoBehaviour
{
    public GameObject caption, library, loading, dial, videoLocked;
    public Color blue, green;
    // Use this for initialization
    void Start()
    {        
        // VideoLibraryPlay writes ScrollY and Splash zeroes it.
        gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.x, PlayerPrefs.GetFloat("ScrollY"));

        Resize();
        Refresh();
    }
		
    /// <summary>
    /// Caps scrolling at the summed heights of the first eleven children of who, leaving out the
    /// viewport height, so the last entry can be scrolled to the top.
    /// </summary>
    public void ScrollCheck(GameObject who)
    {
		// Needs at least eleven children under who. With eleven entries 111 high the limit is
		// 1221, so an offset of 1500 becomes 1221. Offsets below the limit, negative ones
		// included, are left alone.
		float ScrollLimit = 0;

        for (int i = 0; i < 11; i++)
        {
            ScrollLimit = ScrollLimit + who.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta.y;
        }
        
        Debug.Log("ScrollCheck==" + ScrollLimit+" | "+gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.y);
        if (gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.y > ScrollLimit)
        {
            Debug.Log("LIMIT");
            gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.x, ScrollLimit);
        }
    }

    public void Resize() {
        // The dial's shown height is its x scale times its absolute height: scale 0.5 and height
        // 800 give 400, which puts the caption at -460.
        float dialHeight = dial.GetComponent<RectTransform>().localScale.x * Mathf.Abs(dial.GetComponent<RectTransform>().sizeDelta.y);
        caption.GetComponent<RectTransform>().anchoredPosition = new Vector2(caption.GetComponent<RectTransform>().anchoredPosition.x, -dialHeight - 60);
        caption.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width - 60, caption.GetComponent<RectTransform>().sizeDelta.y);
        // The library goes under the dial, the caption and an 80 gap. A dial of 400 and a caption
        // of 100 give -580.
        library.GetComponent<RectTransform>().anchoredPosition = new Vector2(library.GetComponent<RectTransform>().anchoredPosition.x, -(dialHeight + caption.GetComponent<RectTransform>().sizeDelta.y + 80));
        for (int i=0; i<11; i++)
        {
            // With a 1000 wide screen, child 4 is 350 wide. Child 5 starts at 390 and is 530 wide,
            // which leaves the 120 margin.
            library.transform.GetChild(i).GetChild(4).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width* 0.35f, library.transform.GetChild(i).GetChild(4).GetComponent<RectTransform>().sizeDelta.y);
            library.transform.GetChild(i).GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(Screen.width* 0.35f+40, library.transform.GetChild(i).GetChild(5).GetComponent<RectTransform>().anchoredPosition.y);
            library.transform.GetChild(i).GetChild(5).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width - (Screen.width * 0.35f)- 120, library.transform.GetChild(i).GetChild(5).GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    public void Refresh() {
        loading.SetActive(false);

        // The caption counts only vid1 to vid8 against a fixed 8, while the colouring below covers
        // all eleven entries.
        int ArrayCount = 8;
        int totalVideos = 0;
        for (int i = 1; i < 9; i++)
        {
            if (PlayerPrefs.GetInt("vid" + i + "Unlocked") > 0)
            {
                totalVideos++;
            }
        }
        caption.GetComponent<Text>().text = "You have unlocked " + totalVideos + " of "+ArrayCount+" Videos";
        for (int i=0; i<11; i++)
        {
            Color setColor = blue;
            // Child i stands for vid(i+1), so child 0 is vid1.
            if (PlayerPrefs.GetInt("vid" + (i+1) + "Unlocked") > 0) {
                setColor = green;
            }
			library.transform.GetChild(i).GetComponent<Image>().color = setColor;
			library.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = setColor;
			library.transform.GetChild(i).GetChild(1).GetComponent<Text>().color = setColor;
			library.transform.GetChild(i).GetChild(2).GetComponent<Image>().color = setColor;
            library.transform.GetChild(i).GetChild(3).GetComponent<Image>().color = setColor;
            library.transform.GetChild(i).GetChild(6).GetComponent<Image>().color = setColor;
            library.transform.GetChild(i).GetChild(7).GetComponent<Image>().color = setColor;
            library.transform.GetChild(i).GetChild(7).gameObject.SetActive(false);
            // Child 2 shows for a locked entry and child 3 for an unlocked one.
            if (PlayerPrefs.GetInt("vid" + (i+1) + "Unlocked") > 0) {
				library.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
				library.transform.GetChild(i).GetChild(3).gameObject.SetActive(true);
			} else {
				library.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
				library.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
			}

            if (PlayerPrefs.GetInt("vid" + (i + 1) + "Bonus") > 0)
            {
                if (PlayerPrefs.GetInt("vid" + (i + 1) + "Unlocked") > 0)
                {
                    library.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
                }else
                {
                    library.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
                }
            }
        }
    }

    private IEnumerator LoadImage(GameObject who, string loadedURL)
    {
        Texture2D temp = new Texture2D(0, 0);
        WWW www = new WWW(loadedURL);
        yield return www;
        temp = www.texture;
        // Uses the whole downloaded texture with a centred pivot.
        Sprite sprite = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), new Vector2(0.5f, 0.5f));
        who.GetComponent<Image>().sprite = sprite;

    }

    public void VideoLibraryPlay(GameObject who)
    {
        PlayerPrefs.SetFloat("ScrollY", gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.y);
        // The Total counter goes up even when the video is locked.
        PlayerPrefs.SetInt(who.name+"Total", PlayerPrefs.GetInt(who.name + "Total") + 1);
        if (PlayerPrefs.GetInt(who.name + "Unlocked") < 1)
        {
            Debug.Log("This video is locked");
            GameObject vidLocked;
            vidLocked = Instantiate(Resources.Load("videoLocked", typeof(GameObject))) as GameObject;
            // Passing false keeps the prefab's local layout under the new parent. Its height is
            // 0.618 of the screen width, so 618 on a 1000 wide screen.
            vidLocked.transform.SetParent(gameObject.transform.parent, false);
            vidLocked.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.width*0.618f);
            // vid9 to vid11 show the overlay's child 1, and every other entry shows child 0.
            if (who.name == "vid9" || who.name =="vid10" ||  who.name == "vid11") { vidLocked.transform.GetChild(0).gameObject.SetActive(false); vidLocked.transform.GetChild(1).gameObject.SetActive(true); }else { vidLocked.transform.GetChild(0).gameObject.SetActive(true); vidLocked.transform.GetChild(1).gameObject.SetActive(false); }//SHOW PACKAGE OR NOT
            return;
        }
        loading.SetActive(true);
        // The scene name equals the entry name, for example vid3.
        SceneManager.LoadScene(who.name);
    }


    public IEnumerator rawimageAnimate(GameObject who, Vector2 from, Vector2 to, float time)
    {
        // The lerp factor reaches 1 about a third of a second after time. The coroutine keeps
        // restarting each frame for three seconds, holding who at to.
        who.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, (Time.fixedTime - time) * 3);
        yield return new WaitForEndOfFrame();
        if (Time.fixedTime - time <= 3)
        {
            StartCoroutine(rawimageAnimate(who, from, to, time));
        }
    }

    protected IEnumerator CoroutineDownloadMovie(WWW myWWW, string fileName)
    {
        yield return new WaitForEndOfFrame();

        if (myWWW.isDone)
        {
            // A failed request is neither written nor played.
            if (!string.IsNullOrEmpty(myWWW.error)) yield break;
            Debug.Log("Download Complete:" + Application.streamingAssetsPath + "/" + fileName);
            File.WriteAllBytes(Application.persistentDataPath + "/" + fileName, myWWW.bytes);

            // A copy saved under persistent storage is played through a file URL.
            StartCoroutine(CoroutinePlayMovie("file:///" + Application.persistentDataPath + "/" + fileName));
        }
        else
        {
            StartCoroutine(CoroutineDownloadMovie(myWWW, fileName));
        }
    }

    protected IEnumerator CoroutinePlayMovie(string name)
    {
        // Any input cancels playback. The done message is logged two seconds after the call.
        Handheld.PlayFullScreenMovie(name, Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForSeconds(2);
        Debug.Log("Done video:"+name);
    }

    public void Reset()
    {
        // Keeps the content child's x.
        gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition.x, 0);
        Refresh();
    }

}
