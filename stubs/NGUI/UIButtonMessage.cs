// Stand-in for NGUI's UIButtonMessage: the OnClick message on its button sends functionName to
// the target object (the button's own object when no target is set).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
