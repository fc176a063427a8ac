/*
 * Destroys its object on Awake; a click sets LifeManager.life to three.
 */
using UnityEngine;

public class CheatingScript : MonoBehaviour {
	void Awake()
	{
		Destroy(gameObject);
	}
	
	void OnClick()
	{
		LifeManager.life = 3;
	}
}
