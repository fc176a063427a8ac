// Stand-in for a 2D Toolkit sprite collection (tk2dSpriteCollectionData): an asset that the game
// only tells apart by name (ChangeCollection: "Bg1SD", "HudSD1".."HudSD3"). It holds no sprites.
public class tk2dSpriteCollectionData : UnityEngine.Object
{
}
