// Stand-in for 2D Toolkit's sprite (tk2dSprite): the sprite it shows (by name), the collection it
// takes sprites from, and its tint. Nothing is drawn; the Renderer it carries only holds `enabled`,
// which the game uses to show and hide sprites.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
	tk2dSpriteDefinition mCurrentSprite = new tk2dSpriteDefinition("");
	tk2dSpriteCollectionData mCollection;

	public Color color = Color.white;

	/// <summary>The sprite shown now; SetSprite replaces it at once.</summary>
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return mCurrentSprite; }
	}

	/// <summary>The collection the sprite names are looked up in (ChangeCollection swaps SD and HD).</summary>
	public tk2dSpriteCollectionData Collection
	{
		get { return mCollection; }
		set { mCollection = value; }
	}

	/// <summary>Shows the sprite of that name. No art is loaded, so any name is taken as it is.</summary>
	public void SetSprite(string name)
	{
		mCurrentSprite = new tk2dSpriteDefinition(name);
	}

	/// <summary>Rebuilds the mesh after a change: there is no mesh, so nothing more happens.</summary>
	public void Build()
	{
	}
}
