/*
 * Handles in-app billing results. OnPurchase stores the product ID and starts billing through
 * CallBack. When a "paySuccess" result string arrives later, OnBillingResult passes that stored ID
 * to PurchaseSuccess. PurchaseSuccess grants the goods for a matching ID by calling PlayerInfo,
 * mScript and UniversalBarManager, and diamond packs also run MissionCheck to record the first
 * purchase and the daily buy mission. A second OnPurchase before the result overwrites the stored
 * ID, so only one product can be pending.
 */
using UnityEngine;

public class CallBackReceiver : MonoBehaviour {

    /// <summary>
    /// ID from the latest OnPurchase; an ID matching no case in PurchaseSuccess grants nothing.
    /// </summary>
    private string productName;
    private static CallBackReceiver instance;

    public static CallBackReceiver Instance {
        get {
            // Looked up once with FindObjectOfType and cached; stays null if no such component is
            // in the scene.
            if (instance == null)
                instance = FindObjectOfType(typeof(CallBackReceiver)) as CallBackReceiver;          
            return instance;
        }
    }
    void Awake()
    {
        // Keeps the receiver and its stored product ID across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    
    void OnBillingResult(string result)
    {
        Debug.Log("BillingResult = " + result);
        // Only success grants anything; failed and cancelled results are logged above and
        // otherwise ignored.
        switch(result)
        {
        case "paySuccess":
            PurchaseSuccess(productName);
            break;
        case "payFailed":
            break;
        case "payCancel":
            break;

        }
        
    }
    
    void OnInitResult(string result)
    {
        Debug.Log("InitResult=" + result);
    }

    public void PurchaseSuccess(string index)
    {
        Debug.Log("PurchaseSuccess=" + index);
        // The multiplier is 2 until the first-purchase key exists, so a first 80 pack gives 160
        // diamonds and later ones give 80. It is read before MissionCheck creates the key.
        int firstPurchase = PlayerPrefs.HasKey(Prefs.firstPurchase) ? 1 : 2;
        switch(index)
        {
        case "30鑽石":

            PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, 30 * firstPurchase, true);
            mScript.Instance.BuyCoinAndDiamond(index);
            MissionCheck();
            break;
        
        case "80鑽石":

            PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, 80 * firstPurchase, true);
            mScript.Instance.BuyCoinAndDiamond(index);
            MissionCheck();
            break;

        case "250鑽石":

            PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, 250 * firstPurchase, true);
            mScript.Instance.BuyCoinAndDiamond(index);
            MissionCheck();
            break;

        case "575鑽石":

            PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, 575 * firstPurchase, true);
            mScript.Instance.BuyCoinAndDiamond(index);
            MissionCheck();
            break;

        case "1340鑽石":

            PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, 1340 * firstPurchase, true);
            mScript.Instance.BuyCoinAndDiamond(index);
            MissionCheck();
            break;

        case "4020鑽石":
            
            PlayerInfo.INSTANCE.IncInfo(PlayerInfo.InfoType.DIAMOND, 4020 * firstPurchase, true);
            mScript.Instance.BuyCoinAndDiamond(index);
            MissionCheck();
            break;

        // Heart and ad purchases skip MissionCheck, so they neither use up the double bonus nor
        // count toward the buy mission.
        case "無限愛心":
            Debug.Log("UNLIMIT");

            mScript.Instance.InfiniteLife();
            PlayerPrefs.SetInt(Prefs.infiniteHeart,0);
            UniversalBarManager.INSTANCE.StartAnimationWithType(FlyingType.FLYING_HEART,UniversalBarManager.INSTANCE.fromBuyHeart.transform.localPosition);
            SetUnLimit(true);

            break;
            
        case "移除廣告":
            
            PlayerInfo.INSTANCE.SetNoAdsMode(true);
            mScript.Instance.noAds();
            Debug.Log("No ads");
            break;
        }
    }

    void MissionCheck()
    {
        // First purchase
        if (!PlayerPrefs.HasKey(Prefs.firstPurchase))
        {
        
            // The stored value is unused; PurchaseSuccess checks only that the key exists.
            PlayerPrefs.SetInt(Prefs.firstPurchase, 0);
            UniversalBarManager.INSTANCE.firstPurchasePanel.SetActive(false);
        }
        // Daily mission
        if (!DataBase.Instance.missionValue.BuyDiamondOnce)
        {
            // The flag makes the 5 active points a one-time award while it stays set.
            DataBase.Instance.missionValue.BuyDiamondOnce = true;
            DataBase.Instance.missionValue.activePoint += 5;
            DataBase.Instance.SaveMissionValues();
        }

        DataBase.Instance.SaveMissionValues();
    }

    public void OnPurchase(string ID, string price)
    {
        productName = ID;
        CallBack.Instance.DoBilling(ID, price);
    }

    void SetUnLimit(bool isShow)
    {
        if(isShow && UniversalBarManager.INSTANCE != null)
        {
            UniversalBarManager.INSTANCE.ShowPopUpWithMessage(true,"You just got unlimited hearts!");
        }

        // Unlimited-heart mode is set even when UniversalBarManager is missing; only the popup and
        // dialog depend on it.
        PlayerInfo.INSTANCE.SetUnlimitedHeartMode(true);

        if(UniversalBarManager.INSTANCE != null)
            UniversalBarManager.INSTANCE.ShowDialogViewWithName(false);
    }
}
