// Stand-in for the Facebook SDK's callback types, as FacebookAPI hands them to FB: the answer to a
// call, the end of Init, and the SDK hiding or showing the game.
namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
}
