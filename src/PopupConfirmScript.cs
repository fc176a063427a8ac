/*
 * When OnBtnYesClicked runs, a list of ten store product id strings is built and the popup then
 * closes itself through the inherited Dismiss.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupConfirmScript : GPopupScript
{
	void OnBtnYesClicked ()
	{
		List<string> products = new List<string>{"com.melvifen.candymeleon.iap.001","com.melvifen.candymeleon.iap.002","com.melvifen.candymeleon.iap.003","com.melvifen.candymeleon.iap.004","com.melvifen.candymeleon.iap.005","com.melvifen.candymeleon.iap.103","com.melvifen.candymeleon.iap.104","com.melvifen.candymeleon.iap.201","com.melvifen.candymeleon.iap.202","com.melvifen.candymeleon.iap.203"}; 

		this.Dismiss ();
	}
}
