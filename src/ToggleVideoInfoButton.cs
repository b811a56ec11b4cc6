/*
 * Expands or collapses one video entry. The choice is kept in PlayerPrefs under the object name
 * plus IsOpen, so the entry opens expanded again when the scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleVideoInfoButton : MonoBehaviour
{
    public bool isOpen;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt(gameObject.name + "IsOpen") == 1)
        {
            // Clearing isOpen first makes ToggleClick take the expanding branch.
            isOpen = false;
            ToggleClick();
        }

    }

    public void ToggleClick()
    {
        Debug.Log("UP");
        // Collapsed is 111 high, and of children 4 to 7 only child 6 shows. Expanded is 333 high,
        // with children 4, 5 and 7 shown and child 6 hidden.
        if (isOpen)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x,  111);
            gameObject.transform.GetChild(4).gameObject.SetActive(false);
            gameObject.transform.GetChild(5).gameObject.SetActive(false);
            gameObject.transform.GetChild(6).gameObject.SetActive(true);
            gameObject.transform.GetChild(7).gameObject.SetActive(false);
            isOpen = false;
            PlayerPrefs.SetInt(gameObject.name + "IsOpen", 0);
        }
        else
        {
			gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, 333);
			gameObject.transform.GetChild(4).gameObject.SetActive(true);
            gameObject.transform.GetChild(5).gameObject.SetActive(true);
            gameObject.transform.GetChild(6).gameObject.SetActive(false);
            gameObject.transform.GetChild(7).gameObject.SetActive(true);
            isOpen = true;
            PlayerPrefs.SetInt(gameObject.name + "IsOpen", 1);
        }
    }
}
