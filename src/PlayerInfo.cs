/*
 * Holds the player's counters and flags (level, coins, diamonds, hearts, option states and
 * purchase modes) in one lazily created shared instance, mirrored to PlayerPrefs under keys built
 * from each InfoType name. The constructor loads every InfoType into mInfoMap and writes defaults
 * back for keys not yet saved, so GetInfo finds every type afterwards. SetInfo, IncInfo and
 * DecInfo update the map, save that one key, then run whatever UI action is registered for that
 * type. Screens register those actions with SetUIAction or AddUIAction and can redraw the main
 * counters at once with RefreshStatusBar.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfo  {
	public enum InfoType { LEVEL, DIAMOND, COIN, HEART, UNLIMITED_HEART, NO_ADS, SOUND_STATE, MUSIC_STATE, SENSOR_CONTROL_MODE, TWITTER_STATE, INVITE_FRIEND_STATE };
	public enum SoundState { SOUND_STATE_ON = 1 };
	public enum OptionState { MUSIC_ON = 1 };
	
	/// <summary>
	/// Returned by PlayerPrefs.GetInt for a missing key, so a saved -1 reads the same as no save at
	/// all.
	/// </summary>
	private const int VALUE_NOT_EXIST = -1;
	/// <summary>
	/// Marks mLevelXp as not yet read; the LevelExp getter loads it from PlayerPrefs on first
	/// access.
	/// </summary>
	private const int NOT_INITED_VALUE = -1;

	private Action mUILevelExpAction = null;
	/// <summary>
	/// Holds one entry per InfoType once the constructor ends; loading uses Add, so each type can
	/// be loaded only once.
	/// </summary>
	private Dictionary<InfoType, int> mInfoMap = new Dictionary<InfoType, int>();
	/// <summary>
	/// Status bar callbacks keyed by type; a value may be a multicast chain built by AddUIAction.
	/// </summary>
	private Dictionary<InfoType, Action> mUIActionMap = new Dictionary<InfoType, Action>();
	/// <summary>
	/// In-memory mirrors of the UNLIMITED_HEART and NO_ADS entries, read by IsUnlimitedHeartMode,
	/// IsNoAdsMode and the heart guards in IncInfo and DecInfo.
	/// </summary>
	private bool mIsHeartUnlimited = false;
	private bool mIsNoAds = false;
	
	private int mLanguageID;
	private int mLevelXp = NOT_INITED_VALUE;
	private string mFacebookID = string.Empty;
	
	
	
	// Dear god!!!! Don't hate me :( Singleton
	#region singleton 
	private static PlayerInfo mInstance = null;
	private static object mLockObject = new object();
	private PlayerInfo() {
		this.mLanguageID = PlayerPrefs.GetInt("LanguageID", 11);
		this.mFacebookID = PlayerPrefs.GetString("fbId", string.Empty);
		
		// With no saved key the mode is off and 0 goes into the map; otherwise the saved number is
		// kept in the map and the flag is set.
		int unlimitedHeart = this.LoadSavedPlayerInfo(InfoType.UNLIMITED_HEART);
		if(unlimitedHeart == VALUE_NOT_EXIST) {
			this.mIsHeartUnlimited = false;
			this.mInfoMap.Add(InfoType.UNLIMITED_HEART, 0);
		}
		else
		{
			this.mIsHeartUnlimited = true;
			this.mInfoMap.Add(InfoType.UNLIMITED_HEART, unlimitedHeart);
		}
		
		int noAdsHeart = this.LoadSavedPlayerInfo(InfoType.NO_ADS);
		if(noAdsHeart == VALUE_NOT_EXIST) {
			this.mIsNoAds = false;
			this.mInfoMap.Add(InfoType.NO_ADS, 0);
		}
		else
		{
			this.mIsNoAds = true;
			this.mInfoMap.Add(InfoType.NO_ADS, noAdsHeart);
		}
		
		// HEART is loaded only through these two callbacks, so it depends on the LEVEL load below;
		// without them GetInfo(HEART) would throw KeyNotFoundException.
		Action uiLevelAction = ()=>{
			this.LoadSavedOrDefaultValue(InfoType.HEART, 5);
		};

		// First run: level 1, experience 0 and 5 hearts, with SetInfo both adding HEART to the map
		// and saving it.
		Action uiLevelNotExist = ()=>{
			this.mInfoMap[InfoType.LEVEL] = 1;
			this.LevelExp = 0;
			this.SetInfo(InfoType.HEART, 5);
		};
		// LEVEL is added to the map before either callback runs, and it is saved only when it was
		// missing.
		this.LoadSavedOrDefaultValue(InfoType.LEVEL, 1, true, uiLevelAction, uiLevelNotExist);

		this.LoadSavedOrDefaultValue(InfoType.COIN, 0);
		this.LoadSavedOrDefaultValue(InfoType.DIAMOND, 0);
		this.LoadSavedOrDefaultValue(InfoType.SOUND_STATE, 1);
		this.LoadSavedOrDefaultValue(InfoType.MUSIC_STATE, 1);
		this.LoadSavedOrDefaultValue(InfoType.SENSOR_CONTROL_MODE, 1);
		this.LoadSavedOrDefaultValue(InfoType.TWITTER_STATE, 0);
		this.LoadSavedOrDefaultValue(InfoType.INVITE_FRIEND_STATE, 0);

		

		// No instance is published yet, so no UI action can have been registered and this call
		// draws nothing; StatusBarScript calls it again after registering its handlers.
		this.RefreshStatusBar();

	}
	
	/// <summary>
	/// Double-checked lock: the outer null test skips locking after the first call, and the inner
	/// one stops two threads that both saw null from each building an instance.
	/// </summary>
	public static PlayerInfo INSTANCE {
		get {
			if(mInstance == null) {
				lock(mLockObject) {
					if(mInstance == null) {
						mInstance = new PlayerInfo();
					}
				}
			}
			return mInstance;
		}
	}
	#endregion

	#region accessors

	public int LanguageID {
		get {
			return this.mLanguageID;
		}
		// Writes through to PlayerPrefs on every set.
		set {
			this.mLanguageID = value;
			PlayerPrefs.SetInt("LanguageID", value);
			UnityEngine.Debug.Log("LanguageID " + value);
		}
	}
	
	public string FacebookID {
		get {
			return this.mFacebookID;
		}
		set {
			this.mFacebookID = value;
			PlayerPrefs.SetString("fbId", value);
		}
	}
	#endregion

	#region exposed public methods

	/// <summary>
	/// Replaces whatever is bound to the type, including a chain built by AddUIAction.
	/// </summary>
	public void SetUIAction(InfoType infoType, Action uiAction) 
	{
		if (this.mUIActionMap.ContainsKey(infoType)) 
		{
			this.mUIActionMap[infoType] = uiAction;
		}
		else 
		{
			this.mUIActionMap.Add(infoType, uiAction);
		}
	}

	/// <summary>
	/// Chains with += so several listeners can share one type; a null action is refused with a log
	/// message instead of being stored.
	/// </summary>
	public void AddUIAction(InfoType infoType, Action uiAction) {
		if (uiAction != null) {
			if (this.mUIActionMap.ContainsKey (infoType)) {
				this.mUIActionMap [infoType] += uiAction;
			} else {
				this.mUIActionMap.Add (infoType, uiAction);
			}
		} else {
			Debug.Log ("Can't add null uiAction for type " + infoType.ToString());
		}
	}

	/// <summary>
	/// Drops the whole handler chain for the type.
	/// </summary>
	public void RemoveUIAction(InfoType infoType) {
		if (this.mUIActionMap.ContainsKey (infoType)) {
			this.mUIActionMap.Remove (infoType);
		} else {
			Debug.Log ("UIActionMap doesn't contain infotype: " + infoType.ToString() + " so can't remove uiAction for it!");
		}
	}

	/// <summary>
	/// Removes one handler chained by AddUIAction and keeps the others bound to this type.
	/// </summary>
	public void RemoveUIAction(InfoType infoType, Action uiAction) {
		// ContainsKey is tested first so the indexer is never read for a missing key; when
		// removing the handler leaves the chain empty the key is dropped, so UpdateStatusBar never
		// invokes a null entry.
		if (this.mUIActionMap.ContainsKey (infoType) && (this.mUIActionMap [infoType] -= uiAction) == null) {
			this.mUIActionMap.Remove (infoType);
		}
	}

	/// <summary>
	/// Redraws coin, diamond, heart and level experience; other types are redrawn only when they
	/// change.
	/// </summary>
	public void RefreshStatusBar() {
		this.UpdateStatusBar(InfoType.COIN);
		this.UpdateStatusBar(InfoType.DIAMOND);
		this.UpdateStatusBar(InfoType.HEART);
		this.UpdateLevelExpOnStatusBar();
	}
	
	public int GetInfo(InfoType infoType) {
		// Throws KeyNotFoundException for a type not in the map, though the constructor loads
		// every InfoType.
		return this.mInfoMap[infoType];
	}
	
	/// <summary>
	/// Overwrites without any clamping and, unlike IncInfo and DecInfo, also changes HEART while
	/// unlimited mode is on.
	/// </summary>
	public void SetInfo(InfoType infoType, int value, bool autoUpdateOnStatusBar = true) {
	    Debug.Log("SetInfo");
        if (this.mInfoMap.ContainsKey(infoType))
        {
            this.mInfoMap[infoType] = value;
        }
        else
        {
            this.mInfoMap.Add(infoType, value);
        }
		this.SavePlayerInfoAndUpdateUI(infoType, autoUpdateOnStatusBar);
	}
	
	public void IncInfo(InfoType infoType, int deltaValue, bool autoUpdateOnStatusBar = true) {
		if (this.mIsHeartUnlimited && infoType == InfoType.HEART) {
			return;		// Vo han

		}
		// No upper bound, so hearts can rise past 5 here.
		this.mInfoMap[infoType] += deltaValue;
		this.SavePlayerInfoAndUpdateUI(infoType, autoUpdateOnStatusBar);
	}
	
	public void DecInfo(InfoType infoType, int deltaValue, bool autoUpdateOnStatusBar = true) {
		if (this.mIsHeartUnlimited && infoType == InfoType.HEART) {
			return;
		}

		if (infoType == InfoType.COIN) {
		}

		if (infoType == InfoType.DIAMOND) {
		}

		// Clamped at zero: 3 coins minus 5 stores 0, not -2.
		this.mInfoMap [infoType] -= deltaValue;
		if (this.mInfoMap [infoType] < 0) {
			this.mInfoMap [infoType] = 0;
		}
		
		SavePlayerInfoAndUpdateUI(infoType, autoUpdateOnStatusBar);
	}
	
	public int LevelExp {
		get {
			// Read lazily; a value never saved reads as 0.
			if(this.mLevelXp == NOT_INITED_VALUE) {
				this.mLevelXp = PlayerPrefs.GetInt("kKeyCharacterExperience", 0);
			}
			return this.mLevelXp;
		}
		set {
			// Saves and redraws through mUILevelExpAction rather than through the InfoType action
			// map.
			this.mLevelXp = value;
			PlayerPrefs.SetInt("kKeyCharacterExperience", value);
			this.UpdateLevelExpOnStatusBar();
		}
	}
	
	public void SetUILevelExpAction(Action uiLevelExpAction) {
		this.mUILevelExpAction = uiLevelExpAction;
	}
	#endregion

	#region private methods
	private int LoadSavedPlayerInfo(InfoType infoType) {
		// Keys look like PlayerInfo_COIN; a missing key yields VALUE_NOT_EXIST.
		return PlayerPrefs.GetInt(this.GetActualKeyName(infoType), VALUE_NOT_EXIST);
	}
	
	/// <summary>
	/// Example: no saved COIN puts the default 0 in the map and writes it back; a saved 40 puts 40
	/// in the map and writes nothing.
	/// </summary>
	private void LoadSavedOrDefaultValue(InfoType infoType, int defaultValue, bool tryToLoadSavedValue = true, Action onValueExist=null, Action onValueNotExist=null) {
		if(tryToLoadSavedValue) {
			int savedValue = this.LoadSavedPlayerInfo(infoType);
			this.mInfoMap.Add(infoType, (savedValue == VALUE_NOT_EXIST ? defaultValue : savedValue));
			if (savedValue == VALUE_NOT_EXIST) {
				if(onValueNotExist != null) {
					onValueNotExist();
				}
				this.SavePlayerInfo(infoType);
			}
			else if (onValueExist != null) {
					onValueExist();
				}
		}
		else {
			this.mInfoMap.Add(infoType, defaultValue);
		}
	}
	
	private void SavePlayerInfo(InfoType infoType) {
		PlayerPrefs.SetInt(this.GetActualKeyName(infoType), this.mInfoMap[infoType]);
	}
	
	/// <summary>
	/// Saving always happens; the UI action runs only when autoUpdateOnStatusBar is true.
	/// </summary>
	private void SavePlayerInfoAndUpdateUI(InfoType infoType, bool autoUpdateOnStatusBar = true) {
		this.SavePlayerInfo(infoType);
		if(autoUpdateOnStatusBar) {
			this.UpdateStatusBar(infoType);
		}
	}
	#endregion
	private string GetActualKeyName(InfoType infoType) {
		return "PlayerInfo_" + infoType.ToString ();
	}

	private void UpdateStatusBar(InfoType infoType) {
		if(this.mUIActionMap.ContainsKey(infoType)) {
			this.mUIActionMap[infoType]();
		}
	}

	private void UpdateLevelExpOnStatusBar() {
		if(this.mUILevelExpAction != null) {
			this.mUILevelExpAction();
		}
	}

	public bool IsUnlimitedHeartMode() {
		return this.mIsHeartUnlimited;
	}

	/// <summary>
	/// Stores 1 or 0, saves it, then fires both the HEART and UNLIMITED_HEART actions so the heart
	/// display and any mode indicator redraw.
	/// </summary>
	public void SetUnlimitedHeartMode(bool isUnlimitedHeartMode) {
		this.mIsHeartUnlimited = isUnlimitedHeartMode;
		this.mInfoMap[InfoType.UNLIMITED_HEART] = (isUnlimitedHeartMode ? 1 : 0);
		this.SavePlayerInfo(InfoType.UNLIMITED_HEART);
		
		if(this.mUIActionMap.ContainsKey(InfoType.HEART)) {
			this.mUIActionMap[InfoType.HEART]();
		}
		if(this.mUIActionMap.ContainsKey(InfoType.UNLIMITED_HEART)) {
			this.mUIActionMap[InfoType.UNLIMITED_HEART]();
		}
	}

	public bool IsNoAdsMode() {
		return this.mIsNoAds;
	}

	/// <summary>
	/// Same pattern as SetUnlimitedHeartMode for the no-ads flag; only the NO_ADS action fires.
	/// </summary>
	public void SetNoAdsMode(bool isNoAds) {
		this.mIsNoAds = isNoAds;
		this.mInfoMap[InfoType.NO_ADS] = (isNoAds ? 1 : 0);
		this.SavePlayerInfo(InfoType.NO_ADS);

		if(this.mUIActionMap.ContainsKey(InfoType.NO_ADS)) {
			this.mUIActionMap[InfoType.NO_ADS]();
		}
	}
}
