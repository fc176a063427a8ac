/*
 * Hides mBuyContainer while this component is enabled, showing it again when disabled.
 */
using UnityEngine;

public class CandyPopupModeScript : MonoBehaviour
{
	public GameObject mBuyContainer;

	void OnEnable ()
	{
		mBuyContainer.SetActive (false);
	}

	void OnDisable ()
	{
		mBuyContainer.SetActive (true);
	}
}
