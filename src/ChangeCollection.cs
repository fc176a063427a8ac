/*
 * Picks an HD or SD tk2d sprite collection for one sprite based on screen size. It then shows the
 * same-named sprite from the chosen collection and rebuilds it. Finally it enlarges the object for
 * known SD background or HUD collections. The sprite name is read before the swap because the new
 * collection is searched by that name.
 */
using UnityEngine;

public class ChangeCollection : MonoBehaviour {
	public  tk2dSpriteCollectionData mCollection_SD;
	public  tk2dSpriteCollectionData mCollection_HD;
	private const int mSDScreenHeight = 480; 
	private const int mHDScreenWidtd = 854;
	private const float mAutoScaleHeightBg = 2.6f;
	private const float mAutoScaleWidthBg = 2.6f; 
	private const float mAutoScaleHeightHud = 1.5f;
	private const float mAutoScaleWidthHud = 1.5f; 
	public tk2dSprite mSprite; 
	
	private string mCurrentSpriteName = null;
	
	// Use this for initialization
	void Start () {
		mCurrentSpriteName = mSprite.CurrentSprite.name;
		
		// HD needs both dimensions above the limits, so 1280x720 gets HD while 854x480 or 1024x600
		// get SD.
		if(Screen.height > ChangeCollection.mSDScreenHeight && Screen.width > ChangeCollection.mHDScreenWidtd)
		{
			mSprite.Collection = mCollection_HD;
			mSprite.SetSprite(mCurrentSpriteName); 
			mSprite.Build();
		}
		else
		{
			mSprite.Collection = mCollection_SD;
			mSprite.SetSprite(mCurrentSpriteName); 
			mSprite.Build();
		}
		
		AutoScale();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Scales the current scale. For example, (1,1,1) under Bg1SD becomes (2.6,2.6,1). HD screens
	/// and SD collections not named here keep their scale.
	/// </summary>
	private void AutoScale()
	{

		Vector3 vScale = new Vector3( transform.localScale.x,transform.localScale.y ,transform.localScale.z);
		if(Screen.height > ChangeCollection.mSDScreenHeight && Screen.width > ChangeCollection.mHDScreenWidtd)
		{
			transform.localScale = vScale;
		}
		else if(mSprite.Collection.name == "Bg1SD")
		{
			transform.localScale = new Vector3( mAutoScaleWidthBg * vScale.x, mAutoScaleHeightBg * vScale.y, 1.0f * vScale.z);
		}
		else if(mSprite.Collection.name == "HudSD1" || mSprite.Collection.name == "HudSD2" || mSprite.Collection.name == "HudSD3")
		{
			transform.localScale = new Vector3(mAutoScaleWidthHud * vScale.x,mAutoScaleHeightHud * vScale.y, 1.0f * vScale.z);
		}

	}
}
