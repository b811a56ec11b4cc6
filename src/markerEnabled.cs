using UnityEngine;
using Vuforia;
using UnityEngine.SceneManagement;

public class markerEnabled: MonoBehaviour
{
        
        // Start is called before the first frame update
        void Start()
        {
            // Logs this object's name once, when the component starts.
            Debug.Log(gameObject.name+" was started");
        }
}
