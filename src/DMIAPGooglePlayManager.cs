/*
 * Runs Google Play in-app billing for the four products through AndroidInAppPurchaseManager and
 * reports outcomes to DMIAPManager. Setup is a chain: Start registers SKUs and event handlers, the
 * store loads, a successful billing setup requests product details, and a successful detail load
 * sets isInitSuccess, consumes leftover chip purchases and hands localized prices to
 * DMDataManager. RemoveAds is credited as soon as it is purchased and stays owned, while chips are
 * consumed first and credited only when the consume succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The price loop walks these by integer value from 0 up to 3, so the declaration order and count
/// matter.
/// </summary>
public enum DMIAPProduct
{
    RemoveAds,
    Chip_1,
    Chip_5,
    Chip_10
}

public class DMIAPGooglePlayManager : MonoBehaviour
{
	/// <summary>
	/// Constants so they can be used as switch case labels; each must equal a product id configured
	/// in the store.
	/// </summary>
	private const string RemoveAds = DMGameManager.ThisAppBundleID + ".removeads";
	private const string Chip_1 = DMGameManager.ThisAppBundleID + ".chip_01";
	private const string Chip_5 = DMGameManager.ThisAppBundleID + ".chip_05";
	private const string Chip_10 = DMGameManager.ThisAppBundleID + ".chip_10";

    bool isInitSuccess = false; /// google play store IAP Service 연동 완료 여부


    /// 인앱 결제 초기화
    void Start()
    {
		AndroidInAppPurchaseManager.instance.addProduct(RemoveAds);
		AndroidInAppPurchaseManager.instance.addProduct(Chip_1);
		AndroidInAppPurchaseManager.instance.addProduct(Chip_5);
		AndroidInAppPurchaseManager.instance.addProduct(Chip_10);
        

        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

        StartCoroutine(EnuLoadStore());
    }

    /// IAP 초기화 작업
    IEnumerator EnuLoadStore()
    {
        // loadStore runs at the end of the first frame, after Start and the handler subscriptions
        // are done.
        yield return new WaitForEndOfFrame();

        AndroidInAppPurchaseManager.instance.loadStore("YOUR_GOOGLE_PLAY_LICENSE_KEY");
    }

    /// IAP service 연동 완료를 처리한다.
    private void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.isSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();
        }
    }

    /// 초기화 완료 처리
    private void OnRetriveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
        if (result.isSuccess)
        {
            // Set before the price loop because GetLocalizedPrice returns null while this is
            // false.
            isInitSuccess = true;

            //Chip 소진
            foreach (string chip in new string[] { Chip_1, Chip_5, Chip_10 })
            {
                // A chip still owned here was bought but never consumed, for example when a
                // consume failed in an earlier session; consuming it now fires OnProductConsumed,
                // which credits it.
                if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(chip))
                {
                    AndroidInAppPurchaseManager.instance.consume(chip);
                }
            }

            string localizedProductPrice = null;
            for (DMIAPProduct p = DMIAPProduct.RemoveAds; (int)p < 4; p++)
            {
                localizedProductPrice = GetLocalizedPrice(p);
                // Products without details are skipped, so DMDataManager gets no price for them.
                if (localizedProductPrice != null)
                {
                    DMDataManager.Instance.SetLocalizedPrice(p, localizedProductPrice);
                }
            }
        }
        else
        {
            isInitSuccess = false;
            DMIAPManager.Instance.OnInitializationFailed();
        }
    }

    /// 조회된 상품 환경에 맞는 프라이 조회
    public string GetLocalizedPrice(DMIAPProduct iapProduct)
    {
        if(!isInitSuccess)
        {
            return null;
        }

        GoogleProductTemplate product = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(GetSKU(iapProduct));
        return product != null ? product.price : null;
    }

    /// 상품 ID
    private string GetSKU(DMIAPProduct iapProduct)
    {
        switch (iapProduct)
        {
            case DMIAPProduct.RemoveAds:
                return RemoveAds;
			case DMIAPProduct.Chip_1:
				return Chip_1;
			case DMIAPProduct.Chip_5:
				return Chip_5;
			case DMIAPProduct.Chip_10:
				return Chip_10;
            default:
				return null;
        }
    }

    /// 상품 구매
    public void Buy(DMIAPProduct iapProduct)
    {
        if(!isInitSuccess)
        {
            DMUIAlertPanel.Instance.ShowIAPErrorInitLocalize();
            return;
        }

        // An unmapped product makes GetSKU return null and the purchase is skipped without a
        // message.
        if (GetSKU(iapProduct) != null)
        {
            AndroidInAppPurchaseManager.instance.purchase(GetSKU(iapProduct));
        }
    }

    /// 상품 구입 완료 처리
    private void OnProductPurchased(BillingResult result)
    {
        if (result.isSuccess)
        {
            // Leaving RemoveAds in the inventory is what lets RestoreRemoveAds find it later.
            switch (result.purchase.SKU)
            {
                case RemoveAds:
                    //광고 제거는 소진하지 않는다
                    DMIAPManager.Instance.OnTransactionCompleted(DMIAPProduct.RemoveAds);
                    break;
                default:
                    //Chip 구매시 결제 확인을 위해 소진 처리
                    AndroidInAppPurchaseManager.instance.consume(result.purchase.SKU);
                    break;
            }
        }
    }
	
	private void OnProductConsumed(BillingResult result)
	{
		if (result.isSuccess)
        {
			// Unknown SKUs are only logged; a failed consume credits nothing and leaves the chip
			// owned for the startup loop to consume again.
			switch (result.purchase.SKU)
            {
				case Chip_1:
					DMIAPManager.Instance.OnTransactionCompleted(DMIAPProduct.Chip_1);
					break;
				case Chip_5:
					DMIAPManager.Instance.OnTransactionCompleted(DMIAPProduct.Chip_5);
					break;
				case Chip_10:
					DMIAPManager.Instance.OnTransactionCompleted(DMIAPProduct.Chip_10);
					break;
                default:
					Debug.LogError("Unknown iAP product : " + result.purchase.SKU);
					break;
            }
        }
	}

    /// 광고 제거 복원
    public void RestoreRemoveAds()
	{
        if(!isInitSuccess)
        {
            DMUIAlertPanel.Instance.ShowIAPErrorInitLocalize();
            return;
        }

        // If RemoveAds is not owned, nothing is reported and no message is shown.
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(RemoveAds))
        {
            DMIAPManager.Instance.OnRestorationRemoveAdsCompleted();
        }
	}
}
