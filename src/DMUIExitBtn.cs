/*
 * Quits the application on click; no click sound is played first.
 */
using UnityEngine;

public class DMUIExitBtn : MonoBehaviour {

	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		Application.Quit();
	}
}
