/*
 * Builds the mission tuning tables by parsing the plist-format XML text asset named Mission from
 * Resources, when the singleton is first created. In plist layout the value for a key is the
 * element right after it, so every parser steps from a key node to its NextSibling and then walks
 * that node's children. The onePointToRewards entry fills the inherited reward list. The
 * missionAmountForOnePoint entry fills the game-start and mission-start amount tables through
 * ParserMissionAmountForOnePoint. Any parse error is thrown out of the constructor, so that
 * INSTANCE access fails and mInstance stays null.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System;
using System.Collections.Generic;

public class MissionData : BaseMissionData {
	/// <summary>
	/// Parsed copy of the Mission asset, filled in LoadDataFromXml.
	/// </summary>
	private XmlDocument xmlDoc;

	/// <summary>
	/// Private so instances come only from INSTANCE. Parsing runs here, so the first INSTANCE
	/// access pays the whole load cost.
	/// </summary>
	private MissionData() {
		LoadDataFromXml ();
	}

	private static MissionData mInstance = null;
	private static System.Object mLockObject = new System.Object ();

	/// <summary>
	/// Double-checked lazy creation. The outer null test skips the lock once the instance is built,
	/// and the inner test stops a thread that waited on the lock from building a second instance.
	/// </summary>
	public static MissionData INSTANCE {
		get {
			if (mInstance == null) {
				lock (mLockObject) {
					if (mInstance == null) {
						mInstance = new MissionData ();
					}
				}
			}
			return mInstance;
		}
	}

	private void LoadDataFromXml() {
		// Resources.Load returns null when no asset named Mission exists, and reading .text then
		// throws NullReferenceException. The cast throws if the asset is not a TextAsset.
		TextAsset XMLText  = (TextAsset)Resources.Load("Mission");
		xmlDoc = new XmlDocument() ;
		xmlDoc.LoadXml(XMLText.text);
		// Any other root element skips parsing entirely, and the inherited reward list and amount
		// tables stay as they were.
		if(xmlDoc.DocumentElement.Name == "plist") {
			// Only keys directly inside the root's dict are visited here, and the nested keys are
			// handled by the specific parsers. XmlDocument drops insignificant whitespace because
			// PreserveWhitespace defaults to false, which lets NextSibling land on the value
			// element rather than a text node.
			XmlNodeList nodeList  = xmlDoc.DocumentElement.SelectNodes("dict/key") ;
			foreach (XmlNode innernode in nodeList) {
				if (innernode.InnerText == "onePointToRewards") {
					OnParsingRewardInfo (innernode);
				}
				else if (innernode.InnerText == "missionAmountForOnePoint") {
					OnParsingMissionAmount (innernode);
				}
			}	
		}
	}
	
	private void OnParsingCountTypes(XmlNode keyNode) {}

	private void OnParsingRangeTypes(XmlNode keyNode) {}

	/// <summary>
	/// Replaces the reward list with a new one. For each key in the dict that follows, it reads the
	/// dict after that key into one RewardsInfo. Entries are appended in document order, so the
	/// file's ordering fixes each tier's index, and field names not listed below are ignored.
	/// </summary>
	private void OnParsingRewardInfo(XmlNode keyNode) {
		mRewardInfoList = new List<RewardsInfo> ();
		XmlNode nextNode = keyNode.NextSibling;
		XmlNodeList nodeList = nextNode.ChildNodes;
		foreach (XmlNode inner in nodeList) {
			if (inner.Name.Equals("key")) {
				RewardsInfo rewardInfo = new RewardsInfo ();
				XmlNode subNode = inner.NextSibling;
				XmlNodeList subNodeList = subNode.ChildNodes;
				foreach (XmlNode subItem in subNodeList) {
					if (subItem.InnerText == "coins") {
						// int.Parse uses the current culture and throws FormatException on text
						// such as 1.5. The diamond values below use float.Parse with the invariant
						// culture, so a dot decimal separator is read the same on any device
						// locale.
						rewardInfo.coins = int.Parse (subItem.NextSibling.InnerText);
					}
					else if (subItem.InnerText == "coinsRandom") {
						rewardInfo.coinsRandom = int.Parse (subItem.NextSibling.InnerText);
					}
					else if (subItem.InnerText == "xp") {
						rewardInfo.xp = int.Parse (subItem.NextSibling.InnerText);
					}
					else if (subItem.InnerText == "xpRandom") {
						rewardInfo.xpRandom = int.Parse (subItem.NextSibling.InnerText);
					}
					else if (subItem.InnerText == "diamonds") {
						rewardInfo.diamonds = float.Parse (subItem.NextSibling.InnerText, CultureInfo.InvariantCulture);
					}
					else if (subItem.InnerText == "diamondsRandom") {
						rewardInfo.diamondsRandom = float.Parse (subItem.NextSibling.InnerText, CultureInfo.InvariantCulture);
					}
				}
				mRewardInfoList.Add (rewardInfo);
			}
		}
	}

	/// <summary>
	/// Looks for gameStart and missionStart keys in the dict after missionAmountForOnePoint and
	/// passes each key node with its range to ParserMissionAmountForOnePoint. Keys with other names
	/// are skipped.
	/// </summary>
	private void OnParsingMissionAmount(XmlNode keyNode) {
		XmlNode nextNode = keyNode.NextSibling;
		XmlNodeList nodeList = nextNode.ChildNodes;
		foreach (XmlNode inner in nodeList) {
			if (inner.InnerText == "gameStart") {
				ParserMissionAmountForOnePoint (inner, STRangeType.RANGE_GAME_START);
			}
			else if (inner.InnerText == "missionStart") {
				ParserMissionAmountForOnePoint (inner, STRangeType.RANGE_MISSION_START);
			}
		}
	}

	/// <summary>
	/// Reads the dict after keyNode into a new MissionAmountForOnePoint. It matches each child's
	/// text against the field names and parses the following sibling as the value. Names that never
	/// appear keep their initial value, and a name that appears twice keeps the later value.
	/// </summary>
	private void ParserMissionAmountForOnePoint (XmlNode keyNode,STRangeType rangeType) {
		XmlNode nextNode = keyNode.NextSibling;
		XmlNodeList nodeList = nextNode.ChildNodes;
		MissionAmountForOnePoint missionAmount = new MissionAmountForOnePoint ();
		foreach (XmlNode subItem in nodeList) {
			if (subItem.InnerText == "candies") {
				missionAmount.candies = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "candiesRandom") {
				missionAmount.candiesRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "powerCandies") {
				missionAmount.powerCandies = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "powerCandiesRandom") {
				missionAmount.powerCandiesRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "combos") {
				missionAmount.combos = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "combosRandom") {
				missionAmount.combosRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "mealDouble") {
				missionAmount.mealDouble = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "mealDoubleRandom") {
				missionAmount.mealDoubleRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "mealTriple") {
				missionAmount.mealTriple = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "mealTripleRandom") {
				// mealTripleRandom and mealSuperRandom are parsed as floats with the invariant
				// culture, unlike the other amounts, which go through int.Parse.
				missionAmount.mealTripleRandom = float.Parse (subItem.NextSibling.InnerText, CultureInfo.InvariantCulture);
			}
			else if (subItem.InnerText == "mealSuper") {
				missionAmount.mealSuper = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "mealSuperRandom") {
				missionAmount.mealSuperRandom = float.Parse (subItem.NextSibling.InnerText, CultureInfo.InvariantCulture);
			}
			else if (subItem.InnerText == "scores") {
				missionAmount.scores = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "scoresRandom") {
				missionAmount.scoresRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "coins") {
				missionAmount.coins = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "coinsRandom") {
				missionAmount.coinsRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstaclePiranhas") {
				missionAmount.obstaclePiranhas = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstaclePiranhasRandom") {
				missionAmount.obstaclePiranhasRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstacleSpiders") {
				missionAmount.obstacleSpiders = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstacleSpidersRandom") {
				missionAmount.obstacleSpidersRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstacleRocks") {
				missionAmount.obstacleRocks = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstacleRocksRandom") {
				missionAmount.obstacleRocksRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstacleLadybugs") {
				missionAmount.obstacleLadybugs = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "obstacleLadybugsRandom") {
				missionAmount.obstacleLadybugsRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "tongueFires") {
				missionAmount.tongueFires = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "tongueFiresRandom") {
				missionAmount.tongueFiresRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "secondsPlayed") {
				missionAmount.secondsPlayed = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "secondsPlayedRandom") {
				missionAmount.secondsPlayedRandom = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "runDistance") {
				missionAmount.runDistance = int.Parse (subItem.NextSibling.InnerText);
			}
			else if (subItem.InnerText == "runDistanceRandom") {
				missionAmount.runDistanceRandom = int.Parse (subItem.NextSibling.InnerText);
			}
		}
		// Only the two ranges passed by OnParsingMissionAmount reach here. Any other range builds
		// the object and then discards it.
		switch (rangeType) {
		case STRangeType.RANGE_GAME_START:
			mGameStartMissionAmount = missionAmount;
			break;
		case STRangeType.RANGE_MISSION_START:
			mMissionStartMissionAmount = missionAmount;
			break;
		default:
			break;
		}
	}
}
