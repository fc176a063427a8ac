/*
 * Parses the assigned TextAsset as a plist once, on Start, and writes to the Unity console the
 * values of one named candy pattern; nothing is stored. It finds the key
 * "1bad1-1point1-1bad1-1point1-delay" under the nested dict, takes the element that follows it,
 * and for each entry logs the value after each of eight known keys.
 */
using UnityEngine;
using System.Xml;

public class LevelParser : MonoBehaviour
{
	
	//RUNS ONCE!
	
	public TextAsset GameAsset;
	
	// Use this for initialization
	void Start ()
	{
		loadLevel ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void loadLevel(){
		XmlDocument xmlDoc = new XmlDocument ();
		// LoadXml throws an XmlException on malformed text, which ends Start.
		xmlDoc.LoadXml (GameAsset.text);
		
		if (xmlDoc.DocumentElement.Name == "plist") {
			XmlNodeList keyNodes = xmlDoc.DocumentElement.SelectNodes ("dict/dict/key");
			foreach (XmlNode node in keyNodes) {
				if (node.InnerText == "1bad1-1point1-1bad1-1point1-delay") {
					XmlNode patternNode = node.NextSibling;
					XmlNodeList lvCandy = patternNode.ChildNodes;
					
					foreach (XmlNode node_ in lvCandy) {
						XmlNodeList candy = node_.ChildNodes;
						
						foreach (XmlNode candyAll in candy) {
							
							
							// The checks are separate ifs, and each logs the next sibling's text,
							// e.g. key "delay" followed by a value of 0.5 logs "0.5".
							if (candyAll.InnerText == "candyType") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							if (candyAll.InnerText == "delay") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							if (candyAll.InnerText == "forceXPercent") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							
							if (candyAll.InnerText == "forceXPercentRandom") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							
							if (candyAll.InnerText == "forceYPercent") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							
							if (candyAll.InnerText == "forceYPercentRandom") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							if (candyAll.InnerText == "startingYPercent") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
							
							
							if (candyAll.InnerText == "startingYPercentRandom") {
								XmlNode valueNode = candyAll.NextSibling;
								Debug.Log(valueNode.InnerText);
							}
						}
					}
				}
			}
		}
	}
}
