using UnityEngine;

public class DMUIShopCloseBtn : MonoBehaviour {

	/// <summary>
	/// Closing the shop restores the home screen pieces that the shop covered.
	/// </summary>
	void OnClick () {
		//Sound
		NGUITools.PlaySound (DMSoundManager.Instance.uiClickNormalAudioClip);
		//Shop container hide
		DMUIShopContainer.Instance.Hide ();
		//Show home container
		DMUIHomeContainer.Instance.Show ();
		//General item container
		DMUIGeneralItemContainer.Instance.Show ();
		//start home mode
		DMHomeContainer.Instance.Show();
	}
}
