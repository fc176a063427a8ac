/*
 * Drives the stage selection screen: it totals saved stars, fills each stage's progress bar and
 * shows a lock with the required star count on stages not yet reached. It inherits the heart
 * animation chain from StageItemScript, and OnBtnStageSelectd launches the stage held in
 * StageSelector.currenStage the same way a stage button does. Awake hands its inspector references
 * to mScript.Instance, where the inherited StartScaleAndFade reads SpecialItemContainer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StageRootScript : StageItemScript
{
    public GameObject stageGrid;
	 

	/// <summary>
	/// Index i holds stage i+1; CheckUnlockStage and the slider loop both rely on that order.
	/// </summary>
	public List<GameStateModel> listGameStates = new List<GameStateModel>();

	public GameObject ACheck;
	public GameObject BCheck;

	private int totalStars = 0;

	public UILabel yourStarsLabel;
	public UILabel numberOfStarsLabel;
	public UILabel stageTitleLabel;

	public GameObject mAmanzingClockBtn;	
	public GameObject SpecialItemContainer;	
	public GameObject mMagicalClockBtn;	
	public GameObject mContinueBtn;	

	
	// Use this for initialization
	void Awake () 
	{					
			
		// Set in Awake so the references exist before any click can reach StartScaleAndFade.
		mScript.Instance.mAmanzingClockBtn=mAmanzingClockBtn;		
		mScript.Instance.SpecialItemContainer=SpecialItemContainer;
		mScript.Instance.mMagicalClockBtn=mMagicalClockBtn;
		mScript.Instance.mContinueBtn=mContinueBtn;
		 
		mScript.Instance.ACheck=ACheck;
		mScript.Instance.BCheck=BCheck;
	}

	 
	
	public void Start()
	{
		// Cleared so a second Start does not add duplicate entries.
		listGameStates.Clear ();
		totalStars = 0;

		for(int i = 1; i < 8; ++i)
		{
			GameStateModel model = new GameStateModel();
			model.stageLevel = i;
			// Same thresholds as StageItemScript.OnClick and CheckUnlockStage; they have to stay
			// in step.
			switch(i)
			{
				case 1:
					model.starToUnlock = 0;
				break;
				case 2:
					model.starToUnlock = 2;
				break;
				case 3:
					model.starToUnlock = 4;
				break;
				case 4:
					model.starToUnlock = 7;
				break;
				case 5:
					model.starToUnlock = 10;
				break;
				case 6:
					model.starToUnlock = 14;
				break;
				case 7:
					model.starToUnlock = 17;
				break;	
			}
			model.starForStage = PlayerPrefs.GetFloat("starForStage" + i.ToString());
			// The (int) cast truncates, matching FloorToInt in the click handlers for non-negative
			// stars.
			totalStars += (int)model.starForStage;
			listGameStates.Add(model);
		}

		numberOfStarsLabel.text = totalStars.ToString();
		CheckUnlockStage (totalStars);
		foreach (Transform t in stageGrid.transform) 
		{
			int index = System.Convert.ToInt32(t.gameObject.name);
			// Children named 0 and 8 are not stages; every child name has to parse as an integer
			// or Convert throws.
			if(index != 0 && index != 8)
			{
				UISlider[] listSlider = t.gameObject.GetComponentsInChildren<UISlider>();
				foreach(UISlider slider in listSlider)
				{
					if(slider.gameObject.name == "Progress Bar")
					{
						GameStateModel model = listGameStates[index - 1];
						// Three stars fill the bar: 2 stars give about 0.67.
						slider.sliderValue = model.starForStage / 3.0f;
					}
				}

			}
			
		}	

	}
	
	void CheckUnlockStage(int sumStars)
	{
		// Highest reachable stage for the total, e.g. 9 stars give 4 and 14 give 6.
		int unlockedStage = 0;
		if(sumStars > 0 && sumStars < 2)
		{
			unlockedStage = 1;
		}
		else if(sumStars >= 2 && sumStars < 4)
		{
			unlockedStage = 2;
		}
		else if(sumStars >= 4 && sumStars < 7)
		{
			unlockedStage = 3;
		}
		else if(sumStars >= 7 && sumStars < 10)
		{
			unlockedStage = 4;
		}
		else if(sumStars >= 10 && sumStars < 14)
		{
			unlockedStage = 5;
		}
		else if(sumStars >= 14 && sumStars < 17)
		{
			unlockedStage = 6;
		}
		else if(sumStars >= 17)
		{
			unlockedStage = 7;
		}
		
		foreach (Transform t in stageGrid.transform) 
		{
		
			if(Convert.ToUInt32(t.gameObject.name) != 0 && Convert.ToUInt32(t.gameObject.name) != 8)
			{
				bool isUnlock = false;

				// Stage 1 is always unlocked, even with 0 stars, where unlockedStage stays 0.
				if(Convert.ToUInt32(t.gameObject.name) - 1 == 0 || Convert.ToUInt32(t.gameObject.name) <= unlockedStage)
				{
					isUnlock = true;
				}
				else
				{
					isUnlock = false;
				}
				foreach(Transform childTransform in t.gameObject.transform)
				{
					if(childTransform.gameObject.name == "LockItem")
					{
						// LockItem shows only on locked stages, with its label set to that stage's
						// starToUnlock.
						childTransform.gameObject.SetActive(!isUnlock);
						if(!isUnlock)
						{
							UILabel lockText = childTransform.GetComponentInChildren<UILabel>();
							GameStateModel stageModel = listGameStates[Convert.ToInt32(t.gameObject.name) - 1];
							lockText.text = stageModel.starToUnlock.ToString();
						}
					}
				}
			}
			

		}
	}

    void OnBtnBackClicked()
    {
        Application.LoadLevel("MainMenu");
    }

    void OnBtnStageSelectd()
    {
		// Same check as StageItemScript.OnClick, but the stage comes from
		// StageSelector.currenStage; a value outside 1 to 7 keeps threshold 0.
		if(isFinishAnimation) 
		{
			int iHeartLeft = PlayerInfo.INSTANCE.GetInfo(PlayerInfo.InfoType.HEART);
			if(iHeartLeft > 0)
			{
				int sumStars = 0;
				for(int i = 1; i < 8; ++i)
				{
					GameStateModel model = new GameStateModel();
					model.stageLevel = i;
					model.starForStage = PlayerPrefs.GetFloat("starForStage" + i.ToString());
					sumStars += Mathf.FloorToInt(model.starForStage);
				}
				int starToUnlock = 0;
				switch(StageSelector.currenStage)
				{
					case 1:
						starToUnlock = 0;
						break;
					case 2:
						starToUnlock = 2;
						break;
					case 3:
						starToUnlock = 4;
						break;
					case 4:
						starToUnlock = 7;
						break;
					case 5:
						starToUnlock = 10;
						break;
					case 6:
						starToUnlock = 14;
						break;
					case 7:
						starToUnlock = 17;
						break;	
				}

				if(sumStars >= starToUnlock)
				{
					// Blocks further launches until the inherited FinishScaleAndFade clears the
					// flag.
					isFinishAnimation = false;

					GameManager.modeGame = GameManager.GAME_MODE_TIME_ATTACK;
					StageItemScript.stageLevel = StageSelector.currenStage;

					StartMoveAnimation(UniversalBarManager.INSTANCE.GetLastHeartObject());
				}
			}
			else
			{
				UniversalBarManager.INSTANCE.ShowDialogViewWithName(true, "HeartDialogView");
			}
		}
    }

   

}
