/*
 * Reads per-level candy upgrade values for one index from a plist XmlDocument. The root dict's
 * "candyUpgrades" key is followed by a dict. When one of that dict's children has text equal to
 * the index, the same dict is scanned for the key matching the index, whose next sibling holds the
 * level keys. Each level key "1" through "6" yields one CandyUpgradeModel, filled from
 * field-name/value sibling pairs and appended in document order. CloneToV2 wraps the result as an
 * array.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// One level's values; numeric fields that are absent stay 0 and string fields stay null.
/// </summary>
[System.Serializable]
public class CandyUpgradeModel {
	public string bigCoin;
	public float chanceMultiplier;
	public float doubleChance;
	public string score;
	public int smallCoin;
	public float tripleChance;
	
	public CandyUpgradeModel() {
	}
}

public class CandyUpgradeList
{
    public const int ITEM_MAX = 7;

    private XmlDocument xmlDoc;
    public List<CandyUpgradeModel> candyUpgradeList = new List<CandyUpgradeModel>();

    public CandyUpgradeList(string index, XmlDocument pXmlDoc)
    {
        xmlDoc = pXmlDoc;
        loadIndex(index);
    }

    private void loadIndex(string index)
    {

        // Any other root leaves the list empty.
        if (xmlDoc.DocumentElement.Name == "plist")
        {
            XmlNodeList dicHit = xmlDoc.DocumentElement.SelectNodes("dict/key");
            foreach (XmlNode node in dicHit)
            {

                if (node.InnerText == "candyUpgrades")
                {
                    XmlNode indexNode = node.NextSibling;
                    XmlNodeList items = indexNode.ChildNodes;

                    foreach (XmlNode typeEntry in items)
                    {
                        // This test only gates the scan: each child whose text equals index runs
                        // the whole scan below again over the same dict.
                        if (typeEntry.InnerText == index)
                        {
                            // Re-reads the candyUpgrades value, the same dict as indexNode, to
                            // find the key and its value.
                            XmlNode arrayNode = node.NextSibling;
                            XmlNodeList rateMode = arrayNode.ChildNodes;

                            foreach (XmlNode typeKey in rateMode)
                            {
                                if (typeKey.InnerText == index)
                                {
                                    XmlNode valueItem = typeKey.NextSibling;
                                    XmlNodeList rateModeArray = valueItem.ChildNodes;

                                    foreach (XmlNode levelKey in rateModeArray)
                                    {
                                        // Only level keys "1" through "6" build a model, and other
                                        // keys are skipped. The list order follows the document,
                                        // not the level number.
                                        for (int j = 1; j < 7; j++)
                                        {
                                            if (levelKey.InnerText == j.ToString())
                                            {
                                                CandyUpgradeModel itemStruct = new CandyUpgradeModel();

                                                XmlNode levelDict = levelKey.NextSibling;
                                                XmlNodeList levelFields = levelDict.ChildNodes;


                                                foreach (XmlNode rateInfo in levelFields)
                                                {
                                                    // bigCoin and score are kept as raw strings. The
                                                    // other fields are parsed, and a malformed number
                                                    // throws and stops the load.
                                                    if (rateInfo.InnerText == "bigCoin")
                                                    {
                                                        itemStruct.bigCoin = rateInfo.NextSibling.InnerText;
                                                    }
                                                    else if (rateInfo.InnerText == "chanceMultiplier")
                                                    {
                                                        itemStruct.chanceMultiplier = float.Parse(rateInfo.NextSibling.InnerText, CultureInfo.InvariantCulture);
                                                    }
                                                    else if (rateInfo.InnerText == "doubleChance")
                                                    {
                                                        itemStruct.doubleChance = float.Parse(rateInfo.NextSibling.InnerText, CultureInfo.InvariantCulture);
                                                    }
                                                    else if (rateInfo.InnerText == "score")
                                                    {
                                                        itemStruct.score = rateInfo.NextSibling.InnerText;
                                                    }
                                                    else if (rateInfo.InnerText == "smallCoin")
                                                    {
                                                        // int.Parse here uses the current culture, unlike
                                                        // the float fields.
                                                        itemStruct.smallCoin = int.Parse(rateInfo.NextSibling.InnerText);
                                                    }
                                                    else if (rateInfo.InnerText == "tripleChance")
                                                    {
                                                        itemStruct.tripleChance = float.Parse(rateInfo.NextSibling.InnerText, CultureInfo.InvariantCulture);
                                                    }

                                                }
                                                // Added once all fields of the level have been read.
                                                candyUpgradeList.Add(itemStruct);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies the list into a new array; the models themselves are shared.
    /// </summary>
    public CandyUpgradeListV2 CloneToV2()
    {
        return new CandyUpgradeListV2
        {
            CandyUpgradeModels = candyUpgradeList.ToArray()
        };
    }
	
}
