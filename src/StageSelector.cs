/// <summary>
/// The stage picked on the stage screen; StageRootScript reads it to check the stars needed.
/// </summary>
public class StageSelector
{
	public static int currenStage;
}
