/*
 * Limits how far this object's first child can scroll up, with the limit set by the content
 * texture scaled to screen width minus the screen space left between the top and bottom menus.
 * Reset puts the child back at y 0, and ScrollCheck works out the limit again on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollPage : MonoBehaviour {

	public GameObject CanvasAll;
	public Texture2D content;

	public void Reset(){
		Debug.Log ("Reset");
		// Keeps the child's x.
		transform.GetChild (0).gameObject.GetComponent <RectTransform> () .anchoredPosition = new Vector2 (transform.GetChild (0).gameObject.GetComponent <RectTransform> () .anchoredPosition.x,0);
	}

	public void ScrollCheck(GameObject who){

		float width_perc = (float)Screen.width / content.width;

		float width = content.width * width_perc;
		float height = content.height * width_perc;

		// For example, a scaled height of 2000 on a 1920 screen with two 100-high menus leaves a
		// visible area of 1720, so the limit is 280.
		height -= Screen.height - (Mathf.Abs(CanvasAll.GetComponent <CanvasAll>().MenuTop.GetComponent<RectTransform> ().sizeDelta.y) + Mathf.Abs(CanvasAll.GetComponent <CanvasAll>().MenuBottom.GetComponent<RectTransform> ().sizeDelta.y));

		Debug.Log (content.width + "|" + Screen.width + "|" + width_perc+ "|"+ height +"|"+ Screen.height);

		if(transform.GetChild (0).gameObject.GetComponent <RectTransform>().anchoredPosition.y > height){
			Debug.Log ("LIMIT");
			transform.GetChild (0).gameObject.GetComponent <RectTransform>().anchoredPosition = new Vector2 (transform.GetChild (0).gameObject.GetComponent <RectTransform>().anchoredPosition.x,height);
		}
	}
}
