/*
 * Animates a loading label by cycling the first child's text through zero to three dots.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public class LoadingTextAnimation: MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // f is the fractional part of fixedTime; each quarter adds a dot, so the cycle repeats
        // every second. Example: 7.6 gives 0.6, which shows "Loading..".
        float f = Time.fixedTime - (int)Time.fixedTime;
        Debug.Log(Time.fixedTime+"="+f);

        if(f<0.25f)
            transform.GetChild(0).GetComponent<Text>().text = "Loading";
        else if (f < 0.5f)
            transform.GetChild(0).GetComponent<Text>().text = "Loading.";
        else if (f < 0.75f)
            transform.GetChild(0).GetComponent<Text>().text = "Loading..";
        else
            transform.GetChild(0).GetComponent<Text>().text = "Loading...";
    }
}
