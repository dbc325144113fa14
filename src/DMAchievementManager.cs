/*
 * Keeps one scene-wide instance that forwards achievement requests to a DMGooglePlayServiceManager
 * on the same GameObject. Awake keeps the first instance and destroys the GameObject of any later
 * one, Start finds or adds the service component, and each public call is skipped while that
 * component reference is still unset.
 */
using UnityEngine;


public class DMAchievementManager : MonoBehaviour
{
	#region Singleton pattern
	protected static DMAchievementManager instance = null;

	public static DMAchievementManager Instance
	{
		get{
			return instance;
		}
	}
    
    void Awake(){
		if(instance != null && instance != this){
			// Destroying the whole GameObject, not just this component, removes a duplicate along
			// with anything else attached to it.
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

    void OnApplicationQuit()
    {
		instance = null;
    }
    #endregion

    #region member variable
    DMGooglePlayServiceManager googlePlayServiceManager;
    #endregion

    #region initialize
    void Start()
    {
        // Looking up an existing component first lets this object share one service component with
        // any other script on it that adds it the same way.
        googlePlayServiceManager = gameObject.GetComponent<DMGooglePlayServiceManager>();
        if (googlePlayServiceManager == null)
        {
            googlePlayServiceManager = gameObject.AddComponent<DMGooglePlayServiceManager>();
        }
    }
    #endregion

    #region show achievements
    public void ShowAchievements()
    {
        if (googlePlayServiceManager)
        {
            googlePlayServiceManager.ShowAchievements();
        }
    }
    #endregion

    #region report achievements
    /// 싱글플레이 99번 패배 업적 달성
    public void SubmitAchievementSingleplay()
    {
        if (googlePlayServiceManager)
        {
            googlePlayServiceManager.SubmitAchievementSingleplay();
        }
    }

    /// 멀티플레이 저격 성공 업적 달성
    public void SubmitAchievementMultiplay()
    {
    }

    /// 아이템 사용(깔판) 10회 업적 달성
    public void SubmitAchievementItemUseFill()
    {
        if (googlePlayServiceManager)
        {
            googlePlayServiceManager.SubmitAchievementItemUseFill();
        }
    }

    /// 아이템 사용(얼리기) 10회 업적 달성
    public void SubmitAchievementItemUseIce()
    {
        if (googlePlayServiceManager)
        {
            googlePlayServiceManager.SubmitAchievementItemUseIce();
        }
    }

    /// 발 들어올릴때 마다 업적 달성
    public void SubmitAchievementItemStep(DMBlockItemType itemType)
    {
        if (googlePlayServiceManager)
        {
            googlePlayServiceManager.SubmitAchievementItemStep(itemType);
        }
    }
    #endregion
}
