/*
 * Fills its object with content loaded from Resources each time it is enabled and destroys all of
 * it when disabled, so each enable starts from a fresh set of children.
 */
using Vuforia;                  // Vuforia namespace
using UnityEngine;              // Unity namespace

public class VuMarkStory : MonoBehaviour
{
    public bool hideClouds = false;
    private void Start()
    {
    }


    private void OnEnable()
    {
        Debug.Log("VUMARK ENABLE " + gameObject.name + " hideClouds=" + hideClouds);
        // After Vuforia has initialised, prefab names come from the object's own name: "5" loads
        // Story5 and vid5Poster, plus Clouds unless hideClouds is set. Before initialisation only
        // StoryBlank is added.
        if (VuforiaRuntime.Instance.HasInitialized)
        {
            GameObject StoryRelatedObject = Instantiate(Resources.Load("Story"+gameObject.name , typeof(GameObject))) as GameObject;
            StoryRelatedObject.transform.SetParent(gameObject.transform, false);
            if (!hideClouds)
            {
                GameObject CloudsRelatedObject = Instantiate(Resources.Load("Clouds", typeof(GameObject))) as GameObject;
                CloudsRelatedObject.transform.SetParent(gameObject.transform, false);
            }
            GameObject PosterRelatedObject = Instantiate(Resources.Load("vid" + gameObject.name + "Poster", typeof(GameObject))) as GameObject;
            PosterRelatedObject.transform.SetParent(gameObject.transform, false);

        }
        else {
            GameObject StoryRelatedObject = Instantiate(Resources.Load("StoryBlank", typeof(GameObject))) as GameObject;
            StoryRelatedObject.transform.SetParent(gameObject.transform, false);
        }
    }

    private void OnDisable()
    {
        Debug.Log("VUMARK DISABLE "+gameObject.name + " total =" + transform.childCount);
        // Destroy takes effect at the end of the frame, so childCount does not shrink while the
        // loop runs and every child is reached.
        for (int i=0; i < transform.childCount; i++) {
            Destroy (transform.GetChild (i).gameObject);
        }
    }
}
