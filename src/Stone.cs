using UnityEngine;

public class Stone : MonoBehaviour 
{
	public const string prefixName = "stone";


	private float speed;
	public tk2dSprite stoneSprite;

	void Start () 
	{
		// Start resets the stone to mode 1; a Rock sets the mode right after Instantiate, before
		// Start runs, so this reset decides the final sprite.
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
