using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"TouramentScene", the shop part: the info holder, the tabs and their item roots.</summary>
	public static void BuildShop()
	{
		Make<GlobalInfoHolderScript>("GlobalInfoHolder");
		Make<TabContainerScript>("TabContainer");
	}
}
