using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelMenu: MonoBehaviour
{
    public int choice=0;
    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("This is Scene=" + SceneManager.GetActiveScene().name);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Passes the page name to MainCanvas.goPage, where a name it does not know changes nothing.
    /// </summary>
    public void setPanel(string who)
    {
        Debug.Log("setPanel to" + who);
        
        canvas.GetComponent<MainCanvas>().goPage(who);
    }

}
