using UnityEngine;

/// <summary>
/// Empty behaviour; it holds no state and its Unity callbacks do nothing.
/// </summary>
public class Hit : MonoBehaviour 
{
	/// <summary>
	/// Empty constructor; Unity creates the component itself.
	/// </summary>
	public Hit ()
	{
	}

	// Use this for initialization
	void Start () 
	{	
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
