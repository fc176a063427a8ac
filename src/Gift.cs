/// <summary>
/// An entry of EndGameTouramentScript.listGift.
/// </summary>
public class Gift
{
}
