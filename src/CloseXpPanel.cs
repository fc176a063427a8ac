/*
 * Closes the popup message through UniversalBarManager when clicked.
 */
using UnityEngine;

public class CloseXpPanel : MonoBehaviour
{

		void OnClick ()
		{
				UniversalBarManager.INSTANCE.ClosepopUpMessage ();
		}
}
