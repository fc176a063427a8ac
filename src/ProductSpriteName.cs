/*
 * Holds one changeable sprite name, used as the per-item sprite data of the special shop.
 */
using System;

public class ProductSpriteName
{
	private string mProductSpriteName;

	public ProductSpriteName (String productSpriteName)
	{
		mProductSpriteName = productSpriteName;
	}

	public String SpriteName
	{
		get
		{
			return mProductSpriteName;
		}

		set
		{
			mProductSpriteName = value;
		}
	}
}
