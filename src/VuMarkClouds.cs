/*
 * Gives this object one prefab child while it is enabled and removes the first child when it is
 * disabled. Which prefab is added depends on whether Vuforia has finished initializing when the
 * object is enabled.
 */
using UnityEngine;
using Vuforia;

public class VuMarkClouds : MonoBehaviour
{
    private void Start()
    {
    }


    private void OnEnable()
    {
        Debug.Log("CLOUDS ENABLE ");
        // Before Vuforia initializes, StoryBlank is loaded instead of Clouds.
        if (VuforiaRuntime.Instance.HasInitialized)
        {
            GameObject CloudsRelatedObject = Instantiate(Resources.Load("Clouds", typeof(GameObject))) as GameObject;
            CloudsRelatedObject.transform.SetParent(gameObject.transform, false);
        }
        else {
            GameObject CloudsRelatedObject = Instantiate(Resources.Load("StoryBlank", typeof(GameObject))) as GameObject;
            CloudsRelatedObject.transform.SetParent(gameObject.transform, false);
        }
    }

    private void OnDisable()
    {
        Debug.Log("CLOUDS DISABLE "+gameObject.name);
        // The guard skips Destroy when there is no child.
        if (transform.childCount > 0) {
            Debug.Log("DISABLE "+gameObject.name);
            Destroy (transform.GetChild (0).gameObject);
        }
    }

}
