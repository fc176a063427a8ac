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
	
	/// <summary>
	/// Runs once from Start. It only logs the candy fields of one named pattern and stores nothing.
	/// </summary>
	private void loadLevel(){
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (GameAsset.text);
		
		if (xmlDoc.DocumentElement.Name == "plist") {
			// The path is two dicts deep, one level more than LevelModel's "dict/key".
			XmlNodeList rooms = xmlDoc.DocumentElement.SelectNodes ("dict/dict/key");
			foreach (XmlNode node in rooms) {
				if (node.InnerText == "1bad1-1point1-1bad1-1point1-delay") {
					XmlNode aoRoom = node.NextSibling;
					XmlNodeList lvCandy = aoRoom.ChildNodes;
					
					foreach (XmlNode node_ in lvCandy) {
						XmlNodeList candy = node_.ChildNodes;
						
						foreach (XmlNode candyAll in candy) {
							
							
							if (candyAll.InnerText == "candyType") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							if (candyAll.InnerText == "delay") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							if (candyAll.InnerText == "forceXPercent") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							
							if (candyAll.InnerText == "forceXPercentRandom") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							
							if (candyAll.InnerText == "forceYPercent") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							
							if (candyAll.InnerText == "forceYPercentRandom") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							if (candyAll.InnerText == "startingYPercent") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
							
							
							if (candyAll.InnerText == "startingYPercentRandom") {
								XmlNode typeCandy = candyAll.NextSibling;
								Debug.Log(typeCandy.InnerText);
							}
						}
					}
				}
			}
		}
	}
}
