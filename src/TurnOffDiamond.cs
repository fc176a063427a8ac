using UnityEngine;

public class TurnOffDiamond : MonoBehaviour {  //Unlimite and AD free have no diamond

	/// <summary>
	/// Runs once at Start. The children "Description" (with UILocalize) and "diamond" must exist.
	/// </summary>
	void Start () {
	
		//if key is no ad or unlimited, hide the diamond gameobject
		if(transform.FindChild("Description").GetComponent<UILocalize>().key == "No Ads" ||
		   transform.FindChild("Description").GetComponent<UILocalize>().key == "Unlimited" )
		{
			transform.FindChild("diamond").gameObject.SetActive(false);
		}
	}
}
