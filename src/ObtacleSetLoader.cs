/*
 * Reads one named obstacle mode from a plist-shaped XmlDocument into a list of ObstacleSetItem and
 * can copy that list into an ObstacleSetMode. Loading happens in the constructor. It finds key
 * nodes under dict/dict whose text equals the mode name, then walks the element after each of
 * them, reading every child dict's key/value pairs for type, time and the two x-position fields.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// One scheduled obstacle; the x fields stay -1 and time stays 0 when the plist leaves them out.
/// </summary>
[System.Serializable]
public class ObstacleSetItem
{
    public string type;
    public float time;
    public float positionXPercentRandom = -1;
    public float positionXPercent = -1;
}

public class ObtaclesSetList: ICloneToV2<ObstacleSetMode>{	
	private const string OBSTACLE_TYPE_TAG = "type";
	private const string POSITION_X_TAG = "positionXPercent";
	private const string POSITION_X_RANDOM_TAG = "positionXPercentRandom";
	private const string TIME_TAG = "time";

	/// <summary>
	/// XPath from the plist root to the keys that name each mode.
	/// </summary>
	private const string dictionaryDirectory = "dict/dict/key";
	
	public List<ObstacleSetItem> obstacleList = new List<ObstacleSetItem>();
	private XmlDocument xmlDoc;
	
	private string mModeName;
	
	public ObtaclesSetList(string pMode, XmlDocument pXmlDoc)
	{	
		mModeName = pMode;
		xmlDoc = pXmlDoc;
		loadObstacleMode(pMode);
	}
	
	private void loadObstacleMode(string mode)
	{
        // Any root other than plist leaves the list empty.
        if (xmlDoc.DocumentElement.Name != "plist")
        {
            return;
        }

        XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes(dictionaryDirectory);
        foreach (XmlNode node in nodes)
        {
            // Every matching key is read, so a mode name listed twice appends the items of both
            // arrays.
            if (node.InnerText == mode)
            {
                // Takes the key's next sibling as the mode's array of item dicts.
                XmlNode arrayNode = node.NextSibling;
                XmlNodeList firstLayerNode = arrayNode.ChildNodes;
                foreach(XmlNode firstItemNode in firstLayerNode) {
                    ObstacleSetItem oi = new ObstacleSetItem();
                    XmlNodeList dictNodeArray = firstItemNode.ChildNodes;
                    foreach(XmlNode dictNode in dictNodeArray) {
                        // Each recognised key's value is its following sibling node; unrecognised
                        // nodes are skipped.
                        if (dictNode.InnerText == OBSTACLE_TYPE_TAG) {
                            XmlNode valueNode = dictNode.NextSibling;
                            oi.type = valueNode.InnerText;
                        }
                        else if (dictNode.InnerText == POSITION_X_TAG) {
                            XmlNode valueNode = dictNode.NextSibling;
                            // Single.Parse reads a decimal point in any culture and throws on
                            // malformed text, which aborts the load.
                            oi.positionXPercent = System.Single.Parse(valueNode.InnerText, CultureInfo.InvariantCulture);
                        }
                        else if (dictNode.InnerText == POSITION_X_RANDOM_TAG) {
                            XmlNode valueNode = dictNode.NextSibling;
                            oi.positionXPercentRandom = System.Single.Parse(valueNode.InnerText, CultureInfo.InvariantCulture);
                        }
                        else if (dictNode.InnerText == TIME_TAG) {
                            XmlNode valueNode = dictNode.NextSibling;
                            oi.time = System.Single.Parse(valueNode.InnerText, CultureInfo.InvariantCulture);
                        }
                    }
                    
                    // An item is added even if none of its keys were recognised, keeping its
                    // defaults.
                    obstacleList.Add(oi);
                }
            }
        }
	}
    
    public ObstacleSetMode CloneToV2()
    {
        ObstacleSetMode os = new ObstacleSetMode();
        // ToArray gives a new array, so later additions to obstacleList do not reach the returned
        // mode.
        os.Datas = this.obstacleList.ToArray();
        os.KeyName = mModeName;
        return os;
    }
}
