/*
 * Sets isHitWeb once an object tagged Tongue enters its trigger; Start clears it.
 */
using UnityEngine;

public class Web : MonoBehaviour 
{
	public bool isHitWeb;

	void Start ()
	{
		isHitWeb = false;
	}

	void Update ()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Tongue") {
			isHitWeb = true;
		}
	}  
} // class Web
