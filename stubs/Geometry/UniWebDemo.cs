// Stand-in for the web-view plug-in behind UniWebDemo: plain .NET replacement of the members Jump_U
// calls. There is no browser; it records which page is open so the example and tests can see it.
using UnityEngine;

public class UniWebDemo : MonoBehaviour {
	public static string currentUrl;   // the page last opened
	public static bool isOpen;         // whether the web view is showing

	public void Openview_Aims(string url) {
		currentUrl = url;
		isOpen = true;
		Debug.Log("Web view open: " + url);
	}

	public void CloseView_AD() {
		isOpen = false;
		Debug.Log("Web view closed: " + currentUrl);
	}
}
