/*
 * Polls Vuforia every frame for active VuMarks and, for each one, shows only the child whose name
 * matches the marker's instance ID, hiding the rest. When the match is named "1" to "8" it also
 * reveals the capture button, hides the aim prompt, stores the number in the button's
 * captureButton component and puts the matching poster material on BackgroundPoster. Start sets up
 * the prompt and shows all children; OnDisable puts the prompt back and hides the button.
 */
using UnityEngine;                  // Unity namespace
using UnityEngine.UI;
using Vuforia;                      // Vuforia namespace
using System.Collections.Generic;   // List namespace

public class VuMarkIdToScene : MonoBehaviour
{
    public GameObject CanvasAll;
    public GameObject CaptureButton;

    public GameObject AimYourDevice;

    public GameObject BackgroundPoster;

    /// <summary>
    /// Poster materials by marker number: vid1Poster goes with the child named "1", and so on up to
    /// vid8Poster.
    /// </summary>
    public Material vid1Poster,vid2Poster,vid3Poster,vid4Poster,
    vid5Poster,vid6Poster,vid7Poster,vid8Poster;

    /// <summary>
    /// Public, and overwritten each frame with the target of the last active VuMark enumerated; it
    /// keeps its old value when none is active.
    /// </summary>
    public VuMarkTarget vumark;
    private VuMarkManager mVuMarkManager;

    private void Start()
    {
        // Widens the prompt to the screen width less 40 while keeping its height, so a 1080-wide
        // screen gives 1040.
        this.AimYourDevice.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width-40, this.AimYourDevice.GetComponent<RectTransform> ().sizeDelta.y);
        AimYourDevice.SetActive(true); CaptureButton.SetActive(false);
        foreach (Transform imTarget in transform) {
            imTarget.gameObject.SetActive (true);
        }
        mVuMarkManager = TrackerManager.Instance.GetStateManager().GetVuMarkManager();
    }

    private void OnDisable()
    {
        Debug.Log ("OnDisable");
        // Unity's bool check on a GameObject is false once it is destroyed, so nothing here runs
        // when the button is already gone during teardown.
        if (CaptureButton) {
            AimYourDevice.SetActive (true);
            CaptureButton.SetActive (false);
        }
    }

    private void Update()
    {
        // When no VuMark is active the loop does not run, and children, button and prompt keep
        // their state; the button is never hidden in Update.
        foreach (VuMarkBehaviour bhvr in mVuMarkManager.GetActiveBehaviours()) 
        {
            vumark = bhvr.VuMarkTarget;
            InstanceId instanceID  = vumark.InstanceId;
            Debug.Log("Found:" + instanceID);
            foreach (Transform imTarget in transform) {
                // Each active VuMark's pass hides every non-matching child, so with two markers
                // active only the child of the last one enumerated stays shown.
                if (imTarget.name == instanceID.ToString()) {
                    imTarget.gameObject.SetActive (true);
                    // A matching child with any other name is shown without touching the button,
                    // prompt or poster.
                    if (imTarget.gameObject.name == "1") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 1;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid1Poster;
                    }
                    if (imTarget.gameObject.name == "2") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 2;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid2Poster;
                    }
                    if (imTarget.gameObject.name == "3") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 3;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid3Poster;
                    }
                    if (imTarget.gameObject.name == "4") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 4;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid4Poster;
                    }
                    if (imTarget.gameObject.name == "5") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 5;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid5Poster;
                    }
                    if (imTarget.gameObject.name == "6") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 6;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid6Poster;
                    }
                    if (imTarget.gameObject.name == "7") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 7;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid7Poster;
                    }
                    if (imTarget.gameObject.name == "8") {
                        CaptureButton.SetActive(true);
                        AimYourDevice.SetActive(false);
                        CaptureButton.GetComponent<captureButton> ().activeMarker = 8;
                        BackgroundPoster.GetComponent<MeshRenderer> ().material = vid8Poster;
                    }
                } else {
                    imTarget.gameObject.SetActive (false);
                }
            }
        }

    }
}
