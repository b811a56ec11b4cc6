/*
 * Asks the Vuforia runtime to initialize once. Each frame it then checks for completion and
 * enables the Vuforia behaviour and its error handler a single time, with VuforiaOn as the guard.
 */
using UnityEngine;

public class StartVuforia : MonoBehaviour
{
    bool VuforiaOn;

    private void Start()
    {
        Vuforia.VuforiaRuntime.Instance.InitVuforia();
    }

    // Update is called once per frame
    private void Update()
    {
        if (VuforiaOn == false && Vuforia.VuforiaRuntime.Instance.HasInitialized)
        {
            GetComponent<Vuforia.VuforiaBehaviour>().enabled = true;
            GetComponent<DefaultInitializationErrorHandler>().enabled = true;
            VuforiaOn = true;
        }
    }
}
