/*
 * On first access to INSTANCE, loads the "gameData" text asset from Resources and parses it as
 * XML. It then builds a StageModel for each of seven stages and a CandyUpgradeList for eight candy
 * types. Each of these is handed the whole document plus an id string and reads its own part from
 * it. The lists are filled once and later read by callers through the public fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class GameDataModel{

	private const int stageMax = 7;

	public XmlDocument xmlDoc;
	public List<StageModel> mStageModelList = new List<StageModel>();
	public List<CandyUpgradeList> candyUpgradeList = new List<CandyUpgradeList>();	
	
	private GameDataModel(){
		
		
		var xmlAsset = (TextAsset)Resources.Load("gameData");
		xmlDoc = new XmlDocument();
		// With no resolver, external DTDs or entities named in the XML are not fetched while
		// loading.
		xmlDoc.XmlResolver = null;
		// If the asset is missing, xmlAsset is null and reading its text throws, which aborts the
		// construction.
		xmlDoc.LoadXml(xmlAsset.text);
		
		LoadDataFromXml();		
	}
	
	private static GameDataModel mInstance = null;
	private static object      mLockObject = new object();
	
	/// <summary>
	/// The second null check inside the lock stops two threads that both saw null from each
	/// building an instance. If the constructor throws, mInstance stays null and the next access
	/// tries again.
	/// </summary>
	public static GameDataModel INSTANCE 
	{	
		get 
		{
			
			if (mInstance == null)
			{ 	
				lock (mLockObject) 
				{
					if (mInstance == null)
					{
						mInstance = new GameDataModel();
					}
				}
			}			
			return mInstance;
			
		} // get
		
	} // INSTANCE
	
	public void Refresh()
	{
		
	}
	
	//generate Stage List
	private void LoadDataFromXml(){
		
		for(int i=1;i<=stageMax;i++){
			StageModel mStageModel = new StageModel(i.ToString(),xmlDoc);
			mStageModelList.Add(mStageModel);
		}
		
		// The list holds types 1, 11, 2, 5, 6, 7, 8 and 9 in that order, leaving out bad types 4
		// and 10. Any code that reads entries by position depends on this order.
		CandyUpgradeList mCandyUpgradeList_1 = new CandyUpgradeList(GameConfig.kCandyTypePoint1.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_1);
		
		CandyUpgradeList mCandyUpgradeList_11 = new CandyUpgradeList(GameConfig.kCandyTypeJelly1.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_11);
	
		CandyUpgradeList mCandyUpgradeList_2 = new CandyUpgradeList(GameConfig.kCandyTypePoint2.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_2);
		
		CandyUpgradeList mCandyUpgradeList_5 = new CandyUpgradeList(GameConfig.kCandyTypeLife1.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_5);
		
		CandyUpgradeList mCandyUpgradeList_6 = new CandyUpgradeList(GameConfig.kCandyTypeRedPower.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_6);
		
		CandyUpgradeList mCandyUpgradeList_7 = new CandyUpgradeList(GameConfig.kCandyTypeBluePower.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_7);
		
		CandyUpgradeList mCandyUpgradeList_8 = new CandyUpgradeList(GameConfig.kCandyTypePurplePower.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_8);
		
		CandyUpgradeList mCandyUpgradeList_9 = new CandyUpgradeList(GameConfig.kCandyTypePoint5.ToString(),xmlDoc);
		candyUpgradeList.Add(mCandyUpgradeList_9);

	}
	
}
