/*
 * At start, multiplies the object's x and y scale by screen width divided by 854, leaving z
 * unchanged; a 1708-pixel-wide screen doubles both.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour
{
	private const int standardWidth = 854;
	private float scaleX;
	private float scaleY;
	
	// Use this for initialization
	void Start ()
	{
		scaleX = (float)Screen.width / standardWidth;
		scaleY = scaleX;
		
		Vector3 localScale = gameObject.transform.localScale;
		
		gameObject.transform.localScale = new Vector3(localScale.x * scaleX, localScale.y * scaleY, localScale.z);
	}
}
