/// <summary>
/// Time bonus kinds that TimeMode shows; the numbers match GameConfig.increaseTime2 to
/// decreaseTime5.
/// </summary>
public class BonusTime
{
	public const int TIME_ATTACK = 104;
	public const int HAPPY_HOUR = 105;
	public const int TRAP_ATTACK = 106;
	public const int TRAP_HOUR = 107;
}
