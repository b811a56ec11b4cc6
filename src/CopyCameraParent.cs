using UnityEngine;
using UnityEngine.SceneManagement;

public class CopyCameraParent: MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so parent field-of-view changes reach this camera. The parent needs a
        // Camera.
        gameObject.GetComponent<Camera>().fieldOfView = transform.parent.gameObject.GetComponent<Camera>().fieldOfView;
    }
}
