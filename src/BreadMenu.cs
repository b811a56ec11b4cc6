/*
 * Forwards two menu-bar buttons: one returns to the welcome page through MainCanvas.goPage, the
 * other toggles the side menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BreadMenu: MonoBehaviour
{
    public GameObject canvas;
    public GameObject side;
    
    public void GoWelcome()
    {
        canvas.GetComponent<MainCanvas>().goPage("welcome");
    }

    public void BreadToggle()
    {
        Debug.Log("BreadToggle:" + gameObject.GetComponent<RectTransform>().sizeDelta.y);
        side.GetComponent<SideMenu>().ToggleWindow();
    }
}
