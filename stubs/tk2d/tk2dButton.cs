// Stand-in for 2D Toolkit's button (tk2dButton). A tap is the OnClick message on the button's
// object; it sends messageName to targetObject. Hero asks whether the pause button is held, so a
// tap on it doesn't also fire the tongue: there is no hit testing (as Physics.Raycast hits
// nothing), so no touch of the screen lands on the button and it is never down.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;

	void OnClick()
	{
		targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}

	public bool IsButtonDown()
	{
		return false;
	}
}
