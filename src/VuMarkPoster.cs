using Vuforia;                  // Vuforia namespace
using UnityEngine;              // Unity namespace

public class VuMarkPoster : MonoBehaviour
{
    private void Start()
    {
    }

    /// <summary>
    /// Creates the Poster child on first use, then sets the material on child 0, which must carry a
    /// MeshRenderer.
    /// </summary>
    public void setMaterial(Material wha)
    {
        if (transform.childCount < 1) {
            GameObject PosterRelatedObject = Instantiate (Resources.Load ("Poster", typeof(GameObject))) as GameObject;
            PosterRelatedObject.name = "Poster";
            PosterRelatedObject.transform.SetParent (gameObject.transform, false);
        }
        transform.GetChild (0).GetComponent <MeshRenderer>().material = wha;
    }

    private void OnEnable()
    {
        Debug.Log("POSTER ENABLE ");
        // An existing Poster child is reused, and OnDisable never removes it, so re-enabling does
        // not add a second one.
        if (transform.childCount > 0) {
            if (transform.GetChild (0).gameObject.name == "Poster") {
                return;
            }
        }
        // A StoryBlank child is not named "Poster", so a later enable after initialisation adds a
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
