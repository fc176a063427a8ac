// Stand-in for the entry of a 2D Toolkit sprite collection that tk2dSprite.CurrentSprite returns.
// The game only reads its name (ChangeCollection keeps it across a collection swap).
public class tk2dSpriteDefinition
{
	public readonly string name;

	public tk2dSpriteDefinition(string name)
	{
		this.name = name;
	}
}
