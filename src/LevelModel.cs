/*
 * Reads one stage's tuning values from a plist-formatted XmlDocument and can copy them into a
 * LevelItem. The constructor keeps the document and parses it at once; loadLevel walks the plist
 * key/value pairs and writes each recognised value into fields inherited from BaseLevelItem,
 * appending obstacle names to a list that GetObstacleSet creates on first use. CloneToV2 then
 * copies those fields one by one into a new LevelItem.
 */
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Level model.
/// </summary>
public class LevelModel : BaseLevelItem, ICloneToV2<LevelItem> {

	/// <summary>
	/// Read only by loadLevel, during construction.
	/// </summary>
	private XmlDocument xmlDoc;

	/// <summary>
	/// Levels the model.
	/// </summary>
	/// <param name='pStage'>
	/// P stage.
	/// </param>
	/// <param name='pXmlDoc'>
	/// P xml document.
	/// </param>
	public LevelModel (string pStage, XmlDocument pXmlDoc) {
		xmlDoc = pXmlDoc;
		loadLevel (pStage);
	}

	/// <summary>
	/// Gets the obstacle set.
	/// </summary>
	/// <returns>
	/// The obstacle set.
	/// </returns>
	private List<string> GetObstacleSet (){
		// Creates the list on first use so loadLevel can append without a null check; it is made
		// only when an obstacleSets key is found.
		if (obstacleSets == null){
			obstacleSets = new List<string>();
		}
		return obstacleSets;
	}

	/// <summary>
	/// Loads the level.
	/// </summary>
	/// <param name='pStage'>
	/// P stage.
	/// </param>
	private void loadLevel (string pStage) {
		// A root other than "plist", a missing "levels" key or an unknown stage loads nothing, and
		// every field keeps its prior value.
		if (xmlDoc.DocumentElement.Name == "plist") {
			// Plist dictionaries alternate key and value elements, so each value is read with
			// NextSibling: the element after the key reading "levels" holds the stages.
			XmlNodeList keyNodes = xmlDoc.DocumentElement.SelectNodes ("dict/key");
			foreach (XmlNode node in keyNodes) {
				if (node.InnerText == "levels") {
					XmlNode nodeStage = node.NextSibling;
					XmlNodeList lvStage = nodeStage.ChildNodes;
					foreach (XmlNode node_ in lvStage) {
						// Stage keys are matched by text, e.g. pStage "3" selects the element
						// after the key reading "3".
						if (node_.InnerText == pStage) {
							XmlNode nodeData = node_.NextSibling;
							XmlNodeList lvData = nodeData.ChildNodes;
							foreach (XmlNode data in lvData) {
								// Value elements pass through the switch because their text
								// matches no case; a repeated key overwrites the earlier value,
								// except obstacleSets, which keeps appending.
								switch (data.InnerText) {
								case "candyFireDelay":
									// The numbers are read with a decimal point whatever the device's
									// culture; a parse throws on bad or empty text.
									candyFireDelay = float.Parse(data.NextSibling.InnerText, CultureInfo.InvariantCulture);
									break;
								case "experienceForNewLevel":
									experienceForNewLevel = int.Parse(data.NextSibling.InnerText);
									break;
								case "slowMotionRate":
									slowMotionRate = float.Parse(data.NextSibling.InnerText, CultureInfo.InvariantCulture);
									break;
								case "obstacleFireDelay":
									obstacleFireDelay = float.Parse(data.NextSibling.InnerText, CultureInfo.InvariantCulture);
									break;
								case "obstacleSets":
									// Each child of the following array becomes one obstacle set
									// name, in document order.
									XmlNode obsele = data.NextSibling;
									XmlNodeList obsSets = obsele.ChildNodes;
									
									foreach (XmlNode ob in obsSets) {
										// Add element to obstacles
										GetObstacleSet().Add(ob.InnerText);
									}
									break;
									
								case "candyChancesMultiplier":
									XmlNode candyMulti = data.NextSibling;
									XmlNodeList lvCandy = candyMulti.ChildNodes;
									
									foreach (XmlNode candy in lvCandy) {
										// The multiplier dictionary nests further dictionaries per
										// candy family, walked with the same key-then-NextSibling
										// pattern.
										switch (candy.InnerText)
										{
										case "badCandies":
											badCandies = int.Parse(candy.NextSibling.InnerText);
											break;
										case "lifeCandies":
											lifeCandies = int.Parse(candy.NextSibling.InnerText);
											break;
										case "powerCandies":
											powerCandies = float.Parse(candy.NextSibling.InnerText, CultureInfo.InvariantCulture);
											break;
										case "pointCandies":
											pointCandies = int.Parse(candy.NextSibling.InnerText);
											break;
										case "eachBadCandy":
											XmlNode eachBad = candy.NextSibling;
											XmlNodeList lvEachBad = eachBad.ChildNodes;
											
											foreach (XmlNode bad in lvEachBad) {
												// Only bad1 and bad2 are read here; other keys are
												// skipped.
												if (bad.InnerText == "bad1") {
													bad1 = int.Parse(bad.NextSibling.InnerText);
												} else if (bad.InnerText == "bad2") {
													bad2 = int.Parse(bad.NextSibling.InnerText);
												}
											}
											break;
										case "eachLifeCandy":
											XmlNode eachLife = candy.NextSibling;
											XmlNodeList lvEachLife = eachLife.ChildNodes;
											
											foreach (XmlNode life in lvEachLife) {
												if (life.InnerText == "life1") {
													life1 = int.Parse(life.NextSibling.InnerText);
												}
											}
											break;
										case "eachPointCandy":
											XmlNode eachPoint = candy.NextSibling;
											XmlNodeList lvEachPoint = eachPoint.ChildNodes;
											
											foreach (XmlNode pointE in lvEachPoint) {
												switch (pointE.InnerText) {
												case "point1":
													point1 = float.Parse(pointE.NextSibling.InnerText, CultureInfo.InvariantCulture);
													break;
												case "point2":
													point2 = float.Parse(pointE.NextSibling.InnerText, CultureInfo.InvariantCulture);
													break;
												case "point5":
													point5 = float.Parse(pointE.NextSibling.InnerText, CultureInfo.InvariantCulture);
													break;
												case "jelly1":
													jelly1 = float.Parse(pointE.NextSibling.InnerText, CultureInfo.InvariantCulture);
													break;
												}
											}
											break;
										case "eachPowerCandy":
											XmlNode eachPower = candy.NextSibling;
											XmlNodeList lvEachPow = eachPower.ChildNodes;
											
											foreach (XmlNode power in lvEachPow) {
												switch (power.InnerText) {
												case "bluePower":
													bluePower = int.Parse(power.NextSibling.InnerText);
													break;
												case "purplePower":
													purplePower = int.Parse(power.NextSibling.InnerText);
													break;
												case "redPower":
													redPower = int.Parse(power.NextSibling.InnerText);
													break;
												}
											}
											break;
										}
									}
									
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clones to v2.
	/// </summary>
	/// <returns>
	/// The to v2.
	/// </returns>
	public LevelItem CloneToV2 (){
		// Copies every value loadLevel can set, one field at a time; the XmlDocument is not
		// carried over.
		LevelItem levelItem = new LevelItem ();
		levelItem.badCandies = this.badCandies;
		levelItem.bad1 = this.bad1;
		levelItem.bad2 = this.bad2;
		levelItem.life1 = this.life1;
		levelItem.point1 = this.point1;
		levelItem.point2 = this.point2;
		levelItem.point5 = this.point5;
		levelItem.jelly1 = this.jelly1;
		levelItem.bluePower = this.bluePower;
		levelItem.purplePower = this.purplePower;
		levelItem.redPower = this.redPower;
		levelItem.lifeCandies = this.lifeCandies;
		levelItem.pointCandies = this.pointCandies;
		levelItem.powerCandies = this.powerCandies;
		levelItem.candyFireDelay = this.candyFireDelay;
		levelItem.experienceForNewLevel = this.experienceForNewLevel;
		levelItem.slowMotionRate = this.slowMotionRate;
		levelItem.obstacleFireDelay = this.obstacleFireDelay;
		// Init Objstacle set for LevelItem Structure
		levelItem.obstacleSets = this.obstacleSets;
		return levelItem;
	}
}
