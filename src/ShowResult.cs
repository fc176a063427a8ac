using UnityEngine;

public class ShowResult : MonoBehaviour 
{
	public tk2dSpriteFromTexture avatar;
	// Use this for initialization
	void Start () 
	{
		// Resources.Load returns null if "water" is missing or not a Texture.
		Texture texture =  Resources.Load("water") as Texture;
		avatar.texture = texture;
		avatar.ForceBuild();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
