// Stand-in for Prime31's error type (Prime31.P31Error). The game only names it as the parameter
// of its failure callbacks (MainMenu, FBFriendRootScript) and reads nothing from it.
namespace Prime31
{
	public class P31Error
	{
	}
}
