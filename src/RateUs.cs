/*
 * Opens this app's store listing by its bundle identifier and shows or hides an assigned canvas
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : MonoBehaviour {

	public GameObject CanvasToHide;

	public void GoToRate(){
		// The market: scheme asks an Android store app, not a browser, to open the listing.
		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
	}
		
	public void CloseRate(){
		CanvasToHide.SetActive (false);
	}

	public void ShowCanvas(){
		CanvasToHide.SetActive (true);
	}

}
