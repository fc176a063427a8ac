/*
 * Holds PlayerPrefs key names as constants, so scripts share one spelling of each key.
 */
using UnityEngine;
         
public class Prefs
{
	public const string PostThreeTimes = "POSTONFACEBOOKTHREETIMES";
    public const string uniqueBeenUsed = "TheUniquePasswordHaveBeenUsed";
    public const string XpBonusData    = "XPBONUSDATAS";
    public const string invitedFriendList = "INVITEDFRIENDLIST";
    /// <summary>
    /// Set to 0 after an unlimited-heart purchase.
    /// </summary>
    public const string infiniteHeart = "INFINITEHEART";
    public const string exchangeCoin = "EXCHANGECOINS";    
    public const string exchangeDiamond = "EXCHANGEDIAMOND";    
    public const string firstTimeLogin = "FIRSTTIMELOGIN";
    /// <summary>
    /// Deleted by MissionManager when DailyMission reports another day.
    /// </summary>
    public const string inviteFriend = "INVITEFRIEND";
    /// <summary>
    /// Read only for presence. While it is missing, diamond packs give double; MissionCheck creates
    /// it after the first pack.
    /// </summary>
    public const string firstPurchase = "FIRSTPURCHASE";
    public const string A_newDay = "ABRANDNEWDAY";
    public const string date   = "DATE";    
    public const string curReward = "CURRENTREWARD";    
    /// <summary>
    /// Key strings need not match the constant names, as with LOSTTENHEART; code must use the
    /// constant rather than retype the string.
    /// </summary>
    public const string missionValue = "MISSIONVALUES";    
    public const string combo15 = "FIFTEENCOMBOS";  
    public const string hundredCandy = "HUNDREDCANDYS";  
    public const string doubleMealFiveTime = "DOUBLEMEALFIVETIMES";  
    public const string tripleMealOnce = "TRIPLEMEALONCE";  
    public const string run_A_Hundred_metter = "RUN_A_HUNDRED_METTERS";  
    public const string tongueOut200 = "TONGUEOUTFOR200";  
    public const string losing_10_Heart = "LOSTTENHEART";
    public const string DodgePiranha_10 = "DODGEPIRANHA";
}
