/*
 * Two-page welcome panel that slides horizontally between pages on a swipe, a button call or an
 * inspector flag. Start places the second page one screen width plus 30 to the right and scales
 * its text box to the canvas height. Update turns one-finger swipes and the doSwipe flags into
 * SwipeLeft or SwipeRight, which start swipeAnimate to move the whole panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WelcomePage : MonoBehaviour {

	/// <summary>
	/// 1 shows the first page at x = 0, 2 the second at x = -(Screen.width + 30); each swipe method
	/// returns early if the panel is already on its target page.
	/// </summary>
	public int page = 1;
	public Texture2D page2;
	private Vector3 fp;
	private Vector3 lp;
	private float dragDistance;
	public bool doSwipeLeft;
	public bool doSwipeRight;

	public IEnumerator swipeAnimate(Vector2 from, Vector2 to, float time) {
		// Progress runs at three times the elapsed time, so Lerp reaches the target after 1/3 s
		// and clamps there; Time.fixedTime advances in fixed-step increments.
		gameObject.GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (from, to, (Time.fixedTime - time) * 3f);
		yield return new WaitForEndOfFrame ();
		// The coroutine re-queues itself every frame for 3 s after the start, well past the 1/3 s
		// the slide needs, unless the next swipe stops it.
		if (Time.fixedTime - time <= 3f) {
			StartCoroutine (swipeAnimate (from, to, time));
		}
	}

	public void goScene(string where) {		
		SceneManager.LoadScene (where);
	}

	public void Reset() {
		SwipeRight ();
	}

	public void SwipeLeft() {
		if (page == 2)
			return;
		// Stops the previous slide's chain so that two coroutines don't fight over the position.
		StopAllCoroutines ();
		StartCoroutine (swipeAnimate (new Vector2(0f,gameObject.GetComponent<RectTransform> ().anchoredPosition.y), new Vector2(-(Screen.width + 30),gameObject.GetComponent<RectTransform> ().anchoredPosition.y), Time.fixedTime));
		page = 2;
	}

	public void SwipeRight() {
		if (page == 1)
			return;
		StopAllCoroutines ();
		StartCoroutine (swipeAnimate (new Vector2(-(Screen.width + 30),gameObject.GetComponent<RectTransform> ().anchoredPosition.y), new Vector2(0f,gameObject.GetComponent<RectTransform> ().anchoredPosition.y), Time.fixedTime));
		page = 1;
	}

	// Use this for initialization
	void Start () {
		gameObject.transform.GetChild (1).gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Screen.width + 30, 0);

		gameObject.transform.GetChild (1).GetChild (1).gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2(Screen.width, gameObject.transform.GetChild (1).GetChild (1).gameObject.GetComponent<RectTransform> ().sizeDelta.y);
		float dTextureHeight = page2.height;
		float dCanvasHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;
		float dTextXSize = 170;
		// A canvas height of 1920 and a texture height of 960 give 2, placing the text at y 340
		// with a size of 1400 by 188.
		float dSizeMultiplier = dCanvasHeight / dTextureHeight;

		gameObject.transform.GetChild (1).GetChild (1).gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (gameObject.transform.GetChild (1).GetChild (1).gameObject.GetComponent<RectTransform> ().anchoredPosition.x, dTextXSize * dSizeMultiplier);
		gameObject.transform.GetChild (1).GetChild (1).gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (700 * dSizeMultiplier, 94 * dSizeMultiplier);
		// Integer division happens before conversion, so a screen height of 1920 gives 288 pixels.
		dragDistance = Screen.height*15/100; //dragDistance is 15% height of the screen	
	}
	
	// Update is called once per frame
	void Update () {
		if (doSwipeLeft) {
			SwipeLeft ();
			doSwipeLeft = false;
		}
		if (doSwipeRight) {
			SwipeRight ();
			doSwipeRight = false;
		}
		if (Input.touchCount == 1) { // user is touching the screen with a single touch

			Touch touch = Input.GetTouch(0); // get the touch
			if (touch.phase == TouchPhase.Began) {
				fp = touch.position;
				lp = touch.position;
			} else if (touch.phase == TouchPhase.Moved) {
				lp = touch.position;
			} else if (touch.phase == TouchPhase.Ended) {
				lp = touch.position;
				// A release counts as a swipe only if either axis moved past dragDistance; the
				// larger axis then decides the direction, and vertical swipes are only logged.
				if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) {
					if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) {
						if(lp.x>fp.x) {
							Debug.Log("Right Swipe");
							SwipeRight();
						}
						else{
							SwipeLeft();//swipe left
							Debug.Log("Left Swipe");
						}
					} else if (lp.y > fp.y) {
						Debug.Log("Up Swipe");
					} else {
						Debug.Log("Down Swipe");
					}
				} else {
					Debug.Log("Tap");
				}
			}
		}
	}
}
