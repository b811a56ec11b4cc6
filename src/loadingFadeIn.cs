using UnityEngine;
using UnityEngine.SceneManagement;

public class loadingFadeIn : MonoBehaviour
{
    public Color blk;
	// Use this for initialization
	void Start () {
        blk = Color.black;

    }
	
	// Update is called once per frame
	void Update () {
        // Alpha equals seconds on the fixed clock, passing 1 after one second. The color is only
        // stored in blk.
        blk = new Color(0, 0, 0, Time.fixedTime);
	}
}
