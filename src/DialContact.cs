/*
 * Drives a progress dial and syncs unlocks with a score server. When the screen size changes,
 * Update rescales the dial and its container and asks VideoPage to resize. At most every five
 * seconds it reports how many of vid1 to vid8 are unlocked, and CoroutineCheckServer reads back
 * goal, max and bonus flags. The bonus flags write vid9 to vid11 unlock flags, and the goal/max
 * ratio drives CoroutineRotateDial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialContact: MonoBehaviour
{
    public GameObject videos;
    /// <summary>
    /// Starts at -62, the angle the dial shows for a full ratio, so the first turn animates from
    /// there.
    /// </summary>
    private float lastRotation = -62;
    /// <summary>
    /// Reference width of the dial; the scale leaves a 40-pixel margin on each side of it.
    /// </summary>
    private int dw = 840;
    private int dh = 450;

    public float percent=0f;
    private float lastSend = 0f;
    /// <summary>
    /// Starts null, so the first reply always writes the three bonus flags.
    /// </summary>
    private string lastBonus;
    private int lastScreenWidth = 0;
    private int lastScreenHeight = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Screen.width != lastScreenWidth || Screen.height != lastScreenHeight)
        {
            // Example: a 500-wide screen gives (500-80)/840 = 0.5. The scale is capped at 1 so the
            // dial never grows past its design size.
            float scx = (Screen.width - 40f - 40f) / dw;
            scx = Mathf.Min(1f, scx);
            Debug.Log("scx=" + scx);
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(scx, scx, scx);
            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;

            // The grandparent's height shrinks with the scale, so the container matches the dial's
            // visible height.
            transform.parent.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(transform.parent.parent.GetComponent<RectTransform>().sizeDelta.x, scx * gameObject.GetComponent<RectTransform>().sizeDelta.y);

            videos.GetComponent<VideoPage>().Resize();
        }

        // The score is the count of vid1..vid8 flags above zero. It is sent with the device
        // identifier, and each request is polled by its own coroutine.
        if (Time.fixedTime - lastSend > 5)
        {
            int gotten = 0;
            if (PlayerPrefs.GetInt("vid1Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid2Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid3Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid4Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid5Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid6Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid7Unlocked") > 0) gotten++;
            if (PlayerPrefs.GetInt("vid8Unlocked") > 0) gotten++;

            string url = "http://scores.example/app/index.cgi?Unlock&id=" + SystemInfo.deviceUniqueIdentifier + "&score=" + gotten;
            WWW myWWW = new WWW(url);
            StartCoroutine(CoroutineCheckServer(myWWW));

            lastSend = Time.fixedTime;
        }
    }

    /// <summary>
    /// Linear remap of s from the range a1..a2 onto b1..b2.
    /// </summary>
    private float map(float s, float a1, float a2, float b1, float b2)
    {
        return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
    }

    protected IEnumerator CoroutineRotateDial(float from, float to, float time)
    {
        // Lerp clamps the elapsed seconds to 0..1, so the turn takes one second. The coroutine
        // restarts itself each frame for two seconds, so a frame past the first second sets to.
        float rotate = Mathf.Lerp(from, to, Time.fixedTime - time);
        // Only the first child turns, about the Z axis.
        gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, rotate);
        yield return new WaitForEndOfFrame();
        if (Time.fixedTime - time < 2) StartCoroutine(CoroutineRotateDial(from, to, time));
    }

    protected IEnumerator CoroutineCheckServer(WWW myWWW)
    {
        // Checks once a second of real time. A reply that is not done yet restarts this coroutine
        // with the same request.
        yield return new WaitForSecondsRealtime(1);

        if (myWWW.isDone)
        {
            // A failed request has no reply to read; the next report asks again.
            if (!string.IsNullOrEmpty(myWWW.error)) yield break;

            // The reply is read as goal|max|bonus. The bonus is three dot-separated flags, where
            // "T" sets the matching vid9, vid10 or vid11 unlock to 1 and anything else sets it to
            // 0.
            float goal = GetFloat(myWWW.text.Split('|')[0], 0);
            float max = GetFloat(myWWW.text.Split('|')[1], 0);
            string bonus = myWWW.text.Split('|')[2];

            if (lastBonus != bonus)
            {

                if (bonus.Split('.')[0] == "T")
                {
                    PlayerPrefs.SetInt("vid9Unlocked", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("vid9Unlocked", 0);
                }

                if (bonus.Split('.')[1] == "T")
                {
                    PlayerPrefs.SetInt("vid10Unlocked", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("vid10Unlocked", 0);
                }

                if (bonus.Split('.')[2] == "T")
                {
                    PlayerPrefs.SetInt("vid11Unlocked", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("vid11Unlocked", 0);
                }

                // Refresh runs only when the bonus text differs from the last one applied.
                videos.GetComponent<VideoPage>().Refresh();
                lastBonus = bonus;
            }

            float per = goal / max;

            int rotate = (int)map(goal, 0, max, 0, dw - 40);

            Debug.Log("HERE=" + myWWW.text + " = per:" + per);


            // Maps a ratio of 0..1 onto 62..-62 degrees, e.g. a ratio of 0.5 gives 0. The dial
            // then turns from the last angle to the new one.
            float newRotation = -1 * ((per * 124) - 62);
            StartCoroutine(CoroutineRotateDial(lastRotation, newRotation, Time.fixedTime));
            lastRotation = newRotation;
        }
        else
        {
            StartCoroutine(CoroutineCheckServer(myWWW));
        }

    }


    /// <summary>
    /// Both callers pass 0. The out parameter replaces the starting value, so a failed parse also
    /// gives 0.
    /// </summary>
    private float GetFloat(string stringValue,  float defaultValue)
    {
        float result = defaultValue;
        float.TryParse(stringValue, out result);
        return result;
    }

}
