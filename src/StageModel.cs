/*
 * Reads one stage's settings out of a plist-format XmlDocument into public fields. The constructor
 * stores the document and calls loadStage once. loadStage finds the key "stages", then the key
 * equal to the stage name in the dict after it, then reads each key/value pair of that stage's
 * dict into the scalar fields and lists. CloneToV2 later hands those parsed values to a new
 * StageItem; nothing re-reads the document after construction.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Parse data from object plist to XMLDocument
/// </summary>
public class StageModel
{
    //------------------------------------------
    // Properties
    //------------------------------------------

    private const String dictionaryDirectory = "dict/dict/key";

    // Tag INFOR
    private const String STAGE_TAG = "stages";
    /// <summary>
    /// These key names are compared by exact, case-sensitive equality with the InnerText of key
    /// elements inside one stage's dict.
    /// </summary>
    private const String OBSTACLE_TAG = "Obstacles";
    private const String OBSTACLE_SET_TAG = "set";
    private const String OBSTACLE_TIME_TAG = "time";
    private const String SLOWMOTIONRATE_TAG = "slowMotionRate";
    private const String SLOWMOTIONRATE_IPAD_TAG = "slowMotionRate-ipad";
    private const String DELAY_BETWEEN_SET_TAG = "delayBetweenSets";
    private const String COUNT_DOWN_TAG = "countdownTime";
    private const String STARS_TAG = "stars";
    /// <summary>
    /// Star keys are the strings "1", "2" and "3", not numbers.
    /// </summary>
    private const String STARS_1_TAG = "1";
    private const String STARS_2_TAG = "2";
    private const String STARS_3_TAG = "3";
    private const String CANDY_SET_TAG = "CandySetsInStage";

    /// <summary>
    /// This XPath is relative to the root plist element and selects each key element of its
    /// top-level dict. A plist pairs every key with the value element right after it, which is why
    /// each match below reads its value through NextSibling.
    /// </summary>
    private const String mDirectory = "dict/key";
    /// <summary>
    /// Assigned by the constructor before loadStage runs.
    /// </summary>
    private XmlDocument xmlDoc;
    //------------------------------------------
    // DataType

    // Public Property

    public float slowMotionRate;
    /// <summary>
    /// Kept as raw text, as is countdownTime, whereas slowMotionRate and delayBetweenSets are
    /// parsed to float.
    /// </summary>
    public String slowMotionRateIpad;
    public float delayBetweenSets;
    public String countdownTime;
    /// <summary>
    /// These lists are filled by loadStage and stay empty when the stage or its key is missing;
    /// CloneToV2 passes these same list references on.
    /// </summary>
    public List<ObstaclesTimeAttackMode> mObstacle = new List<ObstaclesTimeAttackMode>();
    public List<int> mStar = new List<int>();
    public List<String> mCandySet = new List<String>();

    //------------------------------------------
	// Functions
    //------------------------------------------
    /// <summary>
    /// Load stage model from xml
    /// </summary>
    /// <param name="pStage">Stage.</param>
    /// <param name="pXmlDoc">P XML document.</param>
	public StageModel(String pStage, XmlDocument pXmlDoc)
	{
        xmlDoc = pXmlDoc;
		this.loadStage(pStage);
	}

    /// <summary>
    /// Loads the stage.
    /// </summary>
    /// <param name="pStage">P stage.</param>
    private void loadStage(String pStage)
    {
        // A root other than plist skips all parsing, so every field keeps its default: floats 0,
        // strings null, lists empty. The same happens when there is no "stages" key or no key
        // equal to pStage.
        if (xmlDoc.DocumentElement.Name == "plist")
        {
            XmlNodeList _nl = (xmlDoc.DocumentElement).SelectNodes(mDirectory);

            foreach (XmlNode l in _nl)
            {
                if (l.InnerText == STAGE_TAG)
                {
                    // The value of "stages" is the dict after its key; its children alternate
                    // between stage-name keys and stage dicts.
                    XmlNode _stageNode = l.NextSibling;
                    XmlNodeList _sNL = _stageNode.ChildNodes;

                    foreach (XmlNode stageKey in _sNL)
                    {
                        // Every matching key is processed. If a stage name appears twice, both
                        // sets of entries are appended to the lists, and the scalar fields keep
                        // the last value read.
                        if (stageKey.InnerText == pStage)
                        {
                            XmlNode _infoNode = stageKey.NextSibling;
                            XmlNodeList _infoNL = _infoNode.ChildNodes;

                            foreach (XmlNode atag in _infoNL)
                            {
                                if (atag.InnerText == OBSTACLE_TAG)
                                {
                                    // The obstacles value holds one dict per obstacle, each with
                                    // set and time keys.
                                    XmlNode _obstaclesNode = atag.NextSibling;
                                    XmlNodeList _obstaclesNL = _obstaclesNode.ChildNodes;

                                    foreach (XmlNode entry in _obstaclesNL)
                                    {
                                        // One obstacle is made per entry and is always added. A
                                        // missing set or time key leaves that member as the
                                        // ObstaclesTimeAttackMode constructor set it.
                                        ObstaclesTimeAttackMode obstacle = new ObstaclesTimeAttackMode();

                                        XmlNodeList _tDetail = entry.ChildNodes;

                                        foreach (XmlNode detail in _tDetail)
                                        {
                                            if (detail.InnerText == OBSTACLE_SET_TAG)
                                            {
                                                XmlNode _valueNode = detail.NextSibling;
                                                obstacle.setMode = _valueNode.InnerText;
                                            }

                                            if (detail.InnerText == OBSTACLE_TIME_TAG)
                                            {
                                                XmlNode _valueNode = detail.NextSibling;
                                                // float.Parse reads a decimal like "2.5" with the
                                                // invariant culture, whatever the device's culture.
                                                obstacle.timeDelay = float.Parse(_valueNode.InnerText, CultureInfo.InvariantCulture);
                                            }
                                        }

                                        mObstacle.Add(obstacle);
                                    }
                                }

                                else if (atag.InnerText == SLOWMOTIONRATE_TAG)
                                {
                                    XmlNode _valueNode = atag.NextSibling;
                                    // If float.Parse cannot read a value, it throws
                                    // FormatException, which escapes the constructor, so no
                                    // StageModel is produced.
                                    slowMotionRate = float.Parse(_valueNode.InnerText, CultureInfo.InvariantCulture);
                                }

                                else if (atag.InnerText == SLOWMOTIONRATE_IPAD_TAG)
                                {
                                    XmlNode _valueNode = atag.NextSibling;
                                    slowMotionRateIpad = _valueNode.InnerText;
                                }

                                else if (atag.InnerText == DELAY_BETWEEN_SET_TAG)
                                {
                                    XmlNode _valueNode = atag.NextSibling;
                                    delayBetweenSets = float.Parse(_valueNode.InnerText, CultureInfo.InvariantCulture);
                                }

                                else if (atag.InnerText == COUNT_DOWN_TAG)
                                {
                                    XmlNode _valueNode = atag.NextSibling;
                                    countdownTime = _valueNode.InnerText;
                                }

                                else if (atag.InnerText == STARS_TAG)
                                {
                                    XmlNode _starsNode = atag.NextSibling;
                                    XmlNodeList _starsNL = _starsNode.ChildNodes;

                                    foreach (XmlNode entry in _starsNL)
                                    {
                                        if (entry.InnerText == STARS_1_TAG)
                                        {
                                            XmlNode _valueNode = entry.NextSibling;
                                            // int.Parse here uses the current culture's number
                                            // format. Thresholds are appended in document order,
                                            // not by key. With 1→100, 2→200, 3→300, mStar is [100,
                                            // 200, 300]; if key 2 is absent it is [100, 300], and
                                            // index 1 holds the third star's value.
                                            mStar.Add(int.Parse(_valueNode.InnerText));
                                        }

                                        else if (entry.InnerText == STARS_2_TAG)
                                        {
                                            XmlNode _valueNode = entry.NextSibling;
                                            mStar.Add(int.Parse(_valueNode.InnerText));
                                        }

                                        else if (entry.InnerText == STARS_3_TAG)
                                        {
                                            XmlNode _valueNode = entry.NextSibling;
                                            mStar.Add(int.Parse(_valueNode.InnerText));
                                        }
                                    }
                                }

                                else if (atag.InnerText == CANDY_SET_TAG)
                                {
                                    // Every child of this value is taken by its full text, so an
                                    // array of two string elements A and B gives mCandySet ["A",
                                    // "B"].
                                    XmlNode _candySetsNode = atag.NextSibling;
                                    XmlNodeList _candySetsNL = _candySetsNode.ChildNodes;

                                    foreach (XmlNode entry in _candySetsNL)
                                    {
                                        mCandySet.Add(entry.InnerText);
                                    }
                                }
                            }//End for loop                        
                        }
                    }
                }
            }//End for loop
        }
    }

    /// <summary>
    /// Clones to v2.
    /// </summary>
    /// <returns>The to v2.</returns>
    public StageItem CloneToV2()
    {
        // Builds a StageItem from the parsed values, passing the three lists as references rather
        // than copies made here.
        return new StageItem
            { 
                CandySetsInStage = mCandySet,
                Obstacles = mObstacle,
                Stars = mStar,
                countdownTime = countdownTime,
                delayBetweenSets = delayBetweenSets,
                slowMotionRate = slowMotionRate
            };
    }
}
