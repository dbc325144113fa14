/*
 * On click, captures the current screen and opens an Android share intent with the screenshot and
 * a message that includes the current score.
 */
using UnityEngine;
using System.Collections;

public class DMUIShareBtn : MonoBehaviour {

	void OnClick()
	{
		StartCoroutine("EnuShareScreenshot");
	}
	
	IEnumerator EnuShareScreenshot()
	{
		// ReadPixels needs the frame to have finished rendering, so the capture waits for the end
		// of the frame.
		yield return new WaitForEndOfFrame();
		
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		// Apply uploads the read pixels to the texture before it is shared.
		screenshot.Apply();
		
		AndroidSocialGate.StartShareIntent("Step by Step - Run Flee Horror", 
										   "I scored "+ DMDataManager.Instance.GetCurrScoreNum().ToString() + " pts in [Step by Step - Run Flee Horror] \n Download => market://details?id=com.zalnovex.games.stepbystep",
			  							  screenshot, string.Empty);
		
		// Destroy frees the texture once the share call returns.
		Destroy(screenshot);
	}
}
