/*
 * Prepares the app at launch. Start allows only the two portrait orientations, forces portrait,
 * zeroes the saved list scroll offset and the open flags of entries vid1 to vid11, then loads the
 * welcome scene. CoroutineDownloadFile checks a WWW request once per frame by starting a fresh
 * copy of itself until the request is done. It then saves the body to persistent storage and reads
 * it back line by line into PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
    public float bytesTotal;
    public float percentComplete;
    string title;

    // Use this for initialization
    void Start ()
    {
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = ScreenOrientation.Portrait;
        // VideoPage.Start reads ScrollY, so the video list opens at its top.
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

        SceneManager.LoadScene("welcome");
    }


    /// <summary>
    /// Each line is read as key=title|size|thumb|body|bonus, with a '!' inside body. For
    /// vid1=Intro|1000|a.png|One!Two|0 it stores vid1Size 1000, vid1Title Intro, vid1Thumb a.png,
    /// vid1Body as One, a blank line, then Two, and vid1Bonus 0.
    /// </summary>
    protected IEnumerator CoroutineDownloadFile(WWW myWWW, string fileName)
    {
        Debug.Log("Download done?:" + myWWW.isDone + "=" + percentComplete);
        yield return new WaitForEndOfFrame();
        if (myWWW.isDone)
        {
            int totalVideos = 0;
            Debug.Log("Download Complete:" + fileName);
            File.WriteAllBytes(Application.persistentDataPath + "/" + fileName, myWWW.bytes);
            string line;

            StreamReader sr = new StreamReader(Application.persistentDataPath + "/" + fileName);

            while (!sr.EndOfStream)
            {
                line = sr.ReadLine();
                int size = 0;
                // A size or bonus that fails to parse is stored as 0. A line lacking '=', lacking
                // five fields or lacking a '!' throws an index error.
                int.TryParse(line.Split('=')[1].Split('|')[1], out size);
                int bonus = 0;
                int.TryParse(line.Split('=')[1].Split('|')[4], out bonus);

                PlayerPrefs.SetInt(line.Split('=')[0] + "Size", size);
                PlayerPrefs.SetString(line.Split('=')[0] + "Title", line.Split('=')[1].Split('|')[0]);
                PlayerPrefs.SetString(line.Split('=')[0] + "Thumb", line.Split('=')[1].Split('|')[2]);
                string body = line.Split('=')[1].Split('|')[3];
                body = body.Split('!')[0] + "\n\n"+ body.Split('!')[1];
                PlayerPrefs.SetString(line.Split('=')[0] + "Body", body);
                PlayerPrefs.SetInt(line.Split('=')[0] + "Bonus", bonus);
                totalVideos++;
                
                PlayerPrefs.SetInt("TotalVideos", totalVideos);
                SceneManager.LoadScene("welcome");
            }

            sr.Close();
        }
        else
        {
            StartCoroutine(CoroutineDownloadFile(myWWW, fileName));
        }
    }    
}
