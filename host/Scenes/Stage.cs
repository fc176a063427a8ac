using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"StageScene": the time-attack stage select. The grid holds the stage buttons "1".."7"
	/// (each with its lock and its star bar); the clock-bonus offer, hidden until a stage is
	/// chosen, holds the two clocks (shown with their "timer" sprite), their check marks and
	/// Continue, which the root hands to mScript. BtnBack leads back to the menu.</summary>
	public static void BuildStageScene()
	{
		Make<AudioManager>("AudioManager");
		Make<TaskLoader>("TaskLoader");
		StageRootScript root = Make<StageRootScript>("StageRoot");
		Tap(root.gameObject, "BtnBack", root.gameObject, "OnBtnBackClicked");
		for (int stage = 1; stage <= 7; stage++)
		{
			GameObject button = Child(root.stageGrid, stage.ToString());
			button.AddComponent<BoxCollider>();
			button.AddComponent<StageItemScript>();
			Child<UILabel>(Child(button, "LockItem"), "Label");
			Child<UISlider>(button, "Progress Bar");
		}
		root.SpecialItemContainer.SetActive(false);
		root.ACheck.SetActive(false);
		root.BCheck.SetActive(false);
		root.mAmanzingClockBtn.AddComponent<UISprite>().spriteName = "timer";
		root.mMagicalClockBtn.AddComponent<UISprite>().spriteName = "timer";
	}
}
