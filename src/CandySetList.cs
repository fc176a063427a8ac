/*
 * Builds the launch list for one named mode from a plist XmlDocument. The constructor stores the
 * mode name and document and parses at once. Each key two dict levels below the root whose text
 * equals the mode is followed by an array, and every child of that array becomes one CandySetItem
 * read from key/value sibling pairs. CloneToV2 exports the name and the collected items.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// One scheduled candy: a type name, a delay, and start-height and velocity values with their
/// random spreads. A -1 in the numeric fields means "use the default range", matching Candy's
/// kDefaultInputValue.
/// </summary>
[System.Serializable]
public class CandySetItem {
	
		
	public string CandyType;
	public float delay;
	public float forceXPercent;
	public float forceXPercentRandom;
	public float forceYPercent;
	public float forceYPercentRandom;
	public float startingYPercent;
	public float startingYPercentRandom;
	
	
	public CandySetItem(string pCandyType, float pDelay, float pForceXPercent, float pForceXPercentRandom, float pForceYPercent, float pForceYPercentRandom, float pStartingYPercent, float pStartingYPercentRandom) {
		CandyType = pCandyType;
		delay = pDelay;
		forceXPercent = pForceXPercent;
		forceXPercentRandom = pForceXPercentRandom;
		forceYPercent = pForceYPercent;
		forceYPercentRandom = pForceYPercentRandom;
		startingYPercent = pStartingYPercent;
		startingYPercentRandom = pStartingYPercentRandom;		
	}
}

public class CandySetList : ICloneToV2<CandySetMode>
{
	public List<CandySetItem> candyList = new List<CandySetItem>();
	
	private const string CANDY_TYPE_TAG = "candyType";
	private const string DELAY_TAG = "delay";
	private const string FORCE_X_TAG = "forceXPercent";
	private const string FORCE_X_RANDOM_TAG = "forceXPercentRandom";
	private const string FORCE_Y_TAG = "forceYPercent";
	private const string FORCE_Y_RANDOM_TAG = "forceYPercentRandom";
	private const string START_Y_TAG = "startingYPercent";
	private const string START_Y_RANDOM_TAG = "startingYPercentRandom";
	
	/// <summary>
	/// Mode keys sit two dict levels under the root element.
	/// </summary>
	private const string dictionaryDirectory = "dict/dict/key";
	
	
	private XmlDocument xmlDoc;

    private string mModeName;
	
	public CandySetList(string pMode, XmlDocument pXmlDoc) {
        mModeName = pMode;
		xmlDoc = pXmlDoc;
		loadCandyMode(pMode);
	}
	
	
	private void loadCandyMode(string mode) {

		// A root other than plist leaves candyList empty without error.
		if(xmlDoc.DocumentElement.Name == "plist") {
            XmlNodeList dicHit = xmlDoc.DocumentElement.SelectNodes(dictionaryDirectory);
			foreach (XmlNode node in dicHit) {
				// Every matching key is read, so a mode name that appears twice appends both
				// arrays in document order.
				if(node.InnerText == mode) {
					XmlNode arrayNode = node.NextSibling;
					XmlNodeList items = arrayNode.ChildNodes;
					foreach(XmlNode item in items) {
						
						// Defaults for keys that are missing: no type, zero delay, and -1 for
						// every spread, so the launch falls back to random ranges.
						CandySetItem itemStruct = new CandySetItem(null, 0, -1, -1, -1, -1, -1, -1);
						XmlNodeList elements = item.ChildNodes;
						// Keys and values alternate. Any element whose text names a field takes
						// its next sibling as the value, and other text is ignored.
						foreach(XmlNode element in elements) {
							if(element.InnerText == CANDY_TYPE_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.CandyType =  valueItem.InnerText;
							} else
							if(element.InnerText == DELAY_TAG) {
								XmlNode valueItem = element.NextSibling;
								// float.Parse reads a decimal point in any culture and throws
								// on malformed text, which aborts the whole load.
								itemStruct.delay =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							} else
							if(element.InnerText == FORCE_X_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.forceXPercent =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							} else
							if(element.InnerText == FORCE_X_RANDOM_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.forceXPercentRandom =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							} else
							if(element.InnerText == FORCE_Y_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.forceYPercent =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							} else 
							if(element.InnerText == FORCE_Y_RANDOM_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.forceYPercentRandom =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							}
							else 
							if(element.InnerText == START_Y_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.startingYPercent =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							}
							else 
							if(element.InnerText == START_Y_RANDOM_TAG) {
								XmlNode valueItem = element.NextSibling;
								itemStruct.startingYPercentRandom =  float.Parse(valueItem.InnerText, CultureInfo.InvariantCulture);
							}								
						}
						// Added even when no fields were found, so an empty dict yields an
						// all-default item.
						candyList.Add(itemStruct);
					}
				}
			}
		}
	}

    /// <summary>
    /// Copies the list into a new array; the CandySetItem objects themselves are shared, not
    /// copied.
    /// </summary>
    public CandySetMode CloneToV2()
    {
        return new CandySetMode
        {
            KeyName = mModeName,
            Datas = candyList.ToArray()
        };
    }
}
