/// <summary>
/// Read-only pair of sprite names; the constructor's second argument, disabledSpriteName, is what
/// PressedSpriteName returns.
/// </summary>
public class ItemSpriteNames
{
	private string mNormalSpriteName;
	private string mPressedSpriteName;
	
	public ItemSpriteNames (string normalSpriteName, string disabledSpriteName)
	{
		mNormalSpriteName = normalSpriteName;
		mPressedSpriteName = disabledSpriteName;
	}
	
	public string NormalSpriteName
	{
		get
		{
			return mNormalSpriteName;
		}
	}
	
	public string PressedSpriteName
	{
		get
		{
			return mPressedSpriteName;
		}
	}
}
