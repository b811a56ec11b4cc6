using Vuforia;                  // Vuforia namespace
using UnityEngine;              // Unity namespace

public class VuMarkPoster : MonoBehaviour
{
    private void Start()
    {
    }

    /// <summary>
    /// Creates the Poster child on first use, then sets the material on it; the Poster prefab must
    /// carry a MeshRenderer.
    /// </summary>
    public void setMaterial(Material material)
    {
        if (transform.Find ("Poster") == null) {
            GameObject PosterRelatedObject = Instantiate (Resources.Load ("Poster", typeof(GameObject))) as GameObject;
            PosterRelatedObject.name = "Poster";
            PosterRelatedObject.transform.SetParent (gameObject.transform, false);
        }
        transform.Find ("Poster").GetComponent <MeshRenderer>().material = material;
    }

    private void OnEnable()
    {
        Debug.Log("POSTER ENABLE ");
        // An existing Poster child is reused, as is a StoryBlank before initialisation, and
        // OnDisable never removes them, so re-enabling does not add a second one.
        if (transform.childCount > 0) {
            if (transform.Find ("Poster") != null || (!VuforiaRuntime.Instance.HasInitialized && transform.Find ("StoryBlank") != null)) {
                return;
            }
        }
        // A StoryBlank child is not named "Poster", so the first enable after initialisation adds a
        // Poster after it.
        if (VuforiaRuntime.Instance.HasInitialized)
        {
            GameObject PosterRelatedObject = Instantiate(Resources.Load("Poster", typeof(GameObject))) as GameObject;
            PosterRelatedObject.name = "Poster";
            PosterRelatedObject.transform.SetParent(gameObject.transform, false);
        }
        else {
            GameObject PosterRelatedObject = Instantiate(Resources.Load("StoryBlank", typeof(GameObject))) as GameObject;
            PosterRelatedObject.name = "StoryBlank";
            PosterRelatedObject.transform.SetParent(gameObject.transform, false);
        }
    }

    private void OnDisable()
    {
        Debug.Log("POSTER DISABLE "+gameObject.name);
        if (transform.childCount > 0) {
            Debug.Log("POSTER "+gameObject.name);
        }
    }
}
