// Stand-in for 2D Toolkit's button (tk2dButton). Hero asks whether the pause button is held, so a
// tap on it doesn't also fire the tongue. There is no hit testing (as Physics.Raycast hits
// nothing), so no tap lands on the button and it is never down.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public bool IsButtonDown()
	{
		return false;
	}
}
