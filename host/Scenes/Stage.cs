using UnityEngine;

public static partial class GameScenes
{
	/// <summary>"StageScene": the time-attack stage select.</summary>
	public static void BuildStageScene()
	{
		Make<StageRootScript>("StageRoot");
	}
}
