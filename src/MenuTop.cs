using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuTop : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Loads the named scene in place of the current one, and the name must be in the build.
    /// </summary>
    public void goScene(string where)
    {
        SceneManager.LoadScene(where);
    }
}
