using UnityEngine;

/// <summary>
/// Uses only the base tab behavior.
/// </summary>
public class PlacesTabScript : BaseTabScript
{
		// Use this for initialization
		void Start ()
		{
		}
		
}
