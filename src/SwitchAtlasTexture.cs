/*
 * At Awake, points each atlas in atlasArr to its HD replacement when the screen is wider than
 * SDResolutionCutOff, and otherwise to its SD one, then broadcasts MarkAsChanged.
 */
using UnityEngine;

public class SwitchAtlasTexture : MonoBehaviour
{
    public int SDResolutionCutOff;
	public int HDResolutionCutOff;

    public UIAtlas MainUniversalAtlas;
    public UIAtlas[] atlasArr;
    public UIAtlas[] atlasArrSD;
    public UIAtlas[] atlasArrHD;
	
	void Awake () {
		int screenWidth = Screen.width;
		Debug.Log("ScreenWidth: " + screenWidth);
		if(screenWidth > SDResolutionCutOff) 
		{
	        // The arrays pair by index, so atlasArrHD and atlasArrSD need at least as many entries
	        // as atlasArr; a width exactly at the cutoff takes the SD branch.
	        for (int i = 0; i < atlasArr.Length; i++)
	        {
	            UIAtlas atlas = atlasArr[i];
	            atlas.replacement = (atlasArrHD[i]);
	        }			
		}
		else
		{
	        for (int i = 0; i < atlasArr.Length; i++)
	        {
	            UIAtlas atlas = atlasArr[i];
	            atlas.replacement = (atlasArrSD[i]);
	        }
		} 
		NGUITools.Broadcast("MarkAsChanged");

	}
	
	void OnEnable ()
	{
	}
}
