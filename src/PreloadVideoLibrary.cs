using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PreloadVideoLibrary : MonoBehaviour
{
    public float pause;
    int bytesTotal;
    public float percentComplete;
    string title;

	// Use this for initialization
	void Start ()
    {
        
        // The GameObject name doubles as the video key, e.g. "vid3" reads "vid3Size" and later
        // fetches "vid3.mp4".
        string name = gameObject.name;
        bytesTotal = PlayerPrefs.GetInt(name + "Size");
        // Child 1 must hold a Text; its original caption is kept so progress suffixes can be
        // replaced rather than appended.
        title = gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
    }

    /// <summary>
    /// Delays the download by pause seconds.
    /// </summary>
    protected IEnumerator CoroutineBeginPreload()
    {
        Debug.Log("Wait " + pause + " second");
        yield return new WaitForSeconds(pause);
        BeginPreload();
    }

    public void BeginPreload ()
    {
        // name here is the GameObject name, so the file and URL follow the object's name.
        gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = title + " ... 0%";
        Debug.Log("Downloading video:"+name+".mp4");
        WWW wwwVideo = new WWW("http://www.garrito.example/mah/vmwaregls18/videos/" + name + ".mp4");
        StartCoroutine(CoroutineDownloadMovie(wwwVideo, name + ".mp4"));
    }

    /// <summary>
    /// Polls once per frame by restarting itself until the request finishes, then, unless it
    /// failed, writes the whole body to persistent storage under fileName.
    /// </summary>
    protected IEnumerator CoroutineDownloadMovie(WWW myWWW, string fileName)
    {
        // A percentage: 500 of 1000 bytes shows "50%". With no stored size bytesTotal is 0 and the
        // division gives Infinity or NaN.
        percentComplete = (float)myWWW.bytesDownloaded / bytesTotal * 100;
        gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = title + " ... " + percentComplete + "%";
        // Overwrites the line above in the same frame, so only this text is seen.
        gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = title + " ... " + percentComplete + "% " + myWWW.bytesDownloaded +"/"+bytesTotal;
        Debug.Log("Download done?:"+myWWW.isDone+"="+percentComplete);
        yield return new WaitForEndOfFrame();
        if (myWWW.isDone)
        {
            gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = title;
            // A failed request writes no file.
            if (!string.IsNullOrEmpty(myWWW.error)) yield break;
            Debug.Log("Download Complete:" + fileName);
            File.WriteAllBytes(Application.persistentDataPath + "/" + fileName, myWWW.bytes);
        }
        else
        {
            StartCoroutine(CoroutineDownloadMovie(myWWW, fileName));
        }
    }
}
