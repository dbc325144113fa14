/*
 * Tapping the full-screen background asks the alert panel to hide, which it refuses for alerts
 * shown as not tap-dismissable.
 */
using UnityEngine;

public class DMUIAlertBgBtn : MonoBehaviour
{
	private void OnClick()
	{
		DMUIAlertPanel.Instance.Hide(true);
	}
}
