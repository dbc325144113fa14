using UnityEngine;

/// <summary>
/// Singleton facade over the store manager; every successful purchase ends in
/// DMDataManager.SuccessIAP.
/// </summary>
public class DMIAPManager : MonoBehaviour
{

	#region Singleton pattern
	protected static DMIAPManager instance = null;

	public static DMIAPManager Instance
	{
		get{
			return instance;
		}
	}

    void Awake(){
		if(instance != null && instance != this){
			Destroy(this.gameObject);
			return;
		}
		instance = this;

        // The store manager is added in Awake, so only the surviving instance creates one and
        // later calls can rely on it.
        Create();
	}

	void OnApplicationQuit(){
		instance = null;
	}
    
    /// 인스턴스 생성 및 참조 획득
    private void Create()
    {
        iAPGooglePlayManager = gameObject.AddComponent<DMIAPGooglePlayManager>();
    }
    #endregion

    #region variable
    DMIAPGooglePlayManager iAPGooglePlayManager;    /// google play store IAP manager 참조
    #endregion

    /// 아이템 구매
	public void Buy(DMIAPProduct iapProduct)
    {
        iAPGooglePlayManager.Buy(iapProduct);
    }

    /// 광고 제거 복원
    public void RestoreRemoveAds()
    {
		iAPGooglePlayManager.RestoreRemoveAds();
    }

	public string GetLocalizedPrice(DMIAPProduct iapProduct){
		return iAPGooglePlayManager.GetLocalizedPrice(iapProduct);
	}

    /// IAP 시스템 초기화 실패 처리
    public void OnInitializationFailed()
    {
    }

    /// 상품 구매 완료
    public void OnTransactionCompleted(DMIAPProduct iapProduct)
    {
        DMDataManager.Instance.SuccessIAP(iapProduct);
    }

    /// 광고 제거 복원 완료
    public void OnRestorationRemoveAdsCompleted()
	{
        DMDataManager.Instance.SuccessIAP(DMIAPProduct.RemoveAds);
	}

}
