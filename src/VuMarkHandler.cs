/*
 * Keeps one of eight child objects visible for each detected VuMark and switches between an aim
 * prompt and a capture button. Start hides the first eight children and registers OnVuMarkDetected
 * and OnVuMarkLost with Vuforia's VuMarkManager; OnDestroy removes those callbacks. Each callback
 * turns the child whose name equals the VuMark's ID string on or off, then scans all eight: if any
 * is active the capture button shows, otherwise the aim prompt does. The detected callback also
 * records the marker number on the button's captureButton component.
 */
using Vuforia;                  // Vuforia namespace
using UnityEngine;              // Unity namespace
using UnityEngine.UI;

public class VuMarkHandler : MonoBehaviour
{
    /// <summary>
    /// Kept so that OnDestroy unregisters from the same manager that Start registered with.
    /// </summary>
    private VuMarkManager mVuMarkManager;
    private VuMarkTarget mClosestVuMark;
    private VuMarkTarget mCurrentVuMark;

    public GameObject CanvasAll;
    public GameObject CaptureButton;

    public GameObject AimYourDevice;

    private void Start()
    {
        AimYourDevice.SetActive(true); CaptureButton.SetActive(false);
        // The object needs at least eight children; GetChild throws for a missing index.
        for (int childIndex = 1; childIndex <= 8; childIndex++) {
            transform.GetChild(childIndex - 1).gameObject.SetActive(false);
        }

        // Register callbacks
        mVuMarkManager = TrackerManager.Instance.GetStateManager().GetVuMarkManager();
        mVuMarkManager.RegisterVuMarkDetectedCallback(OnVuMarkDetected);
        mVuMarkManager.RegisterVuMarkLostCallback(OnVuMarkLost);
    }
    // unregister the callbacks when the game object is destroyed
    private void OnDestroy()
    {
        mVuMarkManager.UnregisterVuMarkDetectedCallback(OnVuMarkDetected);
        mVuMarkManager.UnregisterVuMarkLostCallback(OnVuMarkLost);
    }

    /// <summary>
    /// This method is called every time a VuMark is newly detected.
    /// </summary>
    public void OnVuMarkDetected(VuMarkTarget target)
    {
        Debug.Log("New VuMark: " + GetVuMarkString(target) + " name:"+target.Name);
        bool isActive = false;
        {
            for (int childIndex = 1; childIndex <= 8; childIndex++) {
                Transform imTarget = transform.GetChild (childIndex - 1);
                // Children are matched by name, so a numeric VuMark with ID 3 gives "3" and shows
                // the child named "3".
                if (imTarget.gameObject.name == GetVuMarkString(target)) {
                    imTarget.gameObject.SetActive (true);
                    // Names "1" to "8" set activeMarker to the same number; a matching child with
                    // any other name is shown but leaves activeMarker unchanged.
                    if (imTarget.gameObject.name == "1") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 1;
                    } 
                    if (imTarget.gameObject.name == "2") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 2;
                    } 
                    if (imTarget.gameObject.name == "3") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 3;
                    } 
                    if (imTarget.gameObject.name == "4") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 4;
                    } 
                    if (imTarget.gameObject.name == "5") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 5;
                    } 
                    if (imTarget.gameObject.name == "6") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 6;
                    } 
                    if (imTarget.gameObject.name == "7") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 7;
                    } 
                    if (imTarget.gameObject.name == "8") {
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 8;
                    } 
                }
                // Checked for every child, not just the match, so a marker detected earlier keeps
                // the capture button visible.
                if(imTarget.gameObject.activeSelf)
                    isActive = true;
            }
        }
        Debug.Log ("isActive=" + isActive);
        if (isActive) {
            AimYourDevice.SetActive(false); CaptureButton.SetActive(true);
        }
        else {
            AimYourDevice.SetActive(true); CaptureButton.SetActive(false);
        }
    }
    /// <summary>
    /// This method is called every time VuMark is no longer detected.
    /// </summary>
    public void OnVuMarkLost(VuMarkTarget target)
    {
        bool isActive = false;
        Debug.Log("Lost VuMark: "+GetVuMarkString(target)); 

        for  (int childIndex = 1; childIndex <= 8; childIndex++) {
            Transform imTarget = transform.GetChild (childIndex - 1);
            // Only the lost marker's child is hidden; children for markers detected earlier stay
            // active and keep isActive true.
            if (imTarget.name == GetVuMarkString(target)) {
                imTarget.gameObject.SetActive (false);
            } 
            if(imTarget.gameObject.activeSelf)
                isActive = true;
        }
        Debug.Log ("OnVuMarkLostisActive=" + isActive);
        if (isActive) {
            AimYourDevice.SetActive(false); CaptureButton.SetActive(true);
        }
        else {
            AimYourDevice.SetActive(true); CaptureButton.SetActive(false);
        }

    }
    /// <summary>
    /// Turns the instance ID into the string compared with child names: bytes as a hex string,
    /// strings as they are, numbers through ToString.
    /// </summary>
    private string GetVuMarkString(VuMarkTarget vumark)
    {
        switch(vumark.InstanceId.DataType)
        {
        // print vumark instance ID in different datatype formats
        case InstanceIdType.BYTES:
            return vumark.InstanceId.HexStringValue;
        case InstanceIdType.STRING:
            return vumark.InstanceId.StringValue;
        case InstanceIdType.NUMERIC:
            return vumark.InstanceId.NumericValue.ToString();
        default:
            return string.Empty;
        }
    }
}
