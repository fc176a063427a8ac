// Stand-in for 2D Toolkit's sprite made from a plain texture (tk2dSpriteFromTexture): it keeps
// the texture given to it. ForceBuild would rebuild the sprite from it; nothing is drawn.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;

	public void ForceBuild()
	{
	}
}
