/*
 * Base ad-network adapter whose Has queries return false and whose Show and Hide methods do
 * nothing. A subclass overrides only the ad kinds its network supports. Callers can then ask any
 * adapter about every kind, and unsupported kinds report as unavailable.
 */
using UnityEngine;

public class DMADFrame : MonoBehaviour
{
	#region banner
	public virtual bool HasBannerAD() { return false; }
	public virtual void ShowBannerAD() { }
	public virtual void HideBannerAD() { }
	#endregion
	#region exit
	public virtual bool HasExitAD() { return false; }
	public virtual void ShowExitAD() { }
	public virtual void HideExitAD() { }
	#endregion
	#region interstitial
	public virtual bool HasInterstitial() { return false; }
	public virtual void ShowInterstitial() { }
	#endregion
	#region moreApp
	public virtual bool HasMoreApps() { return false; }
	public virtual void ShowMoreApps() { }
	#endregion
	#region rewardList
	public virtual bool HasRewardList() { return false; }
	public virtual void ShowRewardList() { }
	#endregion
	#region video
	public virtual bool HasVideo() { return false; }
	public virtual void ShowVideo() { }
	#endregion
	#region reward video
	public virtual bool HasRewardVideo() { return false; }
	public virtual void ShowRewardVideo() { }
	#endregion
	#region survey
	public virtual bool HasSurvey() { return false; }
	public virtual void ShowSurvey() { }
	#endregion
}
