/// <summary>
/// Candy type numbers as Candy.candyWithType takes them; 11 is the candy that shows one of three
/// "candy11-" sprites.
/// </summary>
public enum CandyType
{
	FiveInOne = 11
}
