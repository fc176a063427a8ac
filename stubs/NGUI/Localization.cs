// Stand-in for NGUI's Localization (the language tables) and UILocalize (a label that shows the
// text of its key). A language is the text file Resources/<language>.txt, one `key = value` a
// line. The chosen language is kept in PlayerPrefs "Language", where the game sets the first one.
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	const string DefaultLanguage = "Taiwan";

	static Localization mInstance;

	static Localization()
	{
		Host.Resetting += () => { mInstance = null; };
	}

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new Localization();
				mInstance.Load(PlayerPrefs.GetString("Language", DefaultLanguage));
			}
			return mInstance;
		}
	}

	string mLanguage;
	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	// Setting it loads that language, saves the choice and refreshes the UILocalize labels.
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			Load(value);
			PlayerPrefs.SetString("Language", value);
			foreach (Object o in Object.FindObjectsOfType(typeof(UILocalize)))
				((UILocalize)o).Localize();
		}
	}

	void Load(string language)
	{
		mLanguage = language;
		mDictionary.Clear();
		TextAsset asset = Resources.Load(language) as TextAsset;
		if (asset == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
	}

	// The text of the key in the current language, or the key itself when it has none.
	public static string Localize(string key)
	{
		string value;
		if (key != null && instance.mDictionary.TryGetValue(key, out value)) return value;
		return key;
	}
}

public class UILocalize : MonoBehaviour
{
	string mKey;

	// Setting the key shows its text on the label.
	public string key
	{
		get { return mKey; }
		set
		{
			mKey = value;
			Localize();
		}
	}

	void OnEnable()
	{
		Localize();
	}

	internal void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(mKey)) label.text = Localization.Localize(mKey);
	}
}
