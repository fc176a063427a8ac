/*
 * Holds inspector references to six pack price labels; it has no behavior of its own.
 */
using UnityEngine;

public class IABDiamondDialog : MonoBehaviour {
	public UILabel PriceOfPack1;
	public UILabel PriceOfPack2;
	public UILabel PriceOfPack3;
	public UILabel PriceOfPack4;
	public UILabel PriceOfPack5;
	public UILabel PriceOfPack6;
	// Use this for initialization
	void Start () {
	
	}
}
