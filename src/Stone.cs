using UnityEngine;

public class Stone : MonoBehaviour 
{
	public const string prefixName = "stone";


	private float speed;
	public tk2dSprite stoneSprite;

	void Awake () 
	{
		// Mode 1 is the default; Awake runs within Instantiate, so the mode a Rock sets right
		// after it decides the sprite.
		loadMode (1);
	}

	void Update ()
	{
		if (!GameManager.paused) {
			
			float moveDistance = speed * Time.deltaTime;
			transform.Translate(Vector3.down * moveDistance);
			
			if(transform.localPosition.y < 0)
			{
				Destroy(this.gameObject);
			}
		}
	}

	public void loadMode(int pMode)
	{
		speed = 1000;

		// Sprite names are "stone" followed by the mode number, for example stone3.
		stoneSprite.SetSprite (prefixName + pMode.ToString ());
	}
}
