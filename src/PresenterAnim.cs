/*
 * On each left-button press, casts a ray up to 100 units from the main camera through the cursor.
 * If it hits an object named Presenter, it plays the Action bone animation, queues Stand to follow
 * it and plays a move sound.
 */
using UnityEngine;
using SmoothMoves;

public class PresenterAnim : MonoBehaviour {

	private const string actionAnim = "Action";
	private const string standAnim = "Stand";
	private const string presenterName = "Presenter";
	private RaycastHit hit;
	public BoneAnimation presenterBone; 
	public GameObject presenterAnim;
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetMouseButtonDown(0) )
 		{
          if( Physics.Raycast( Camera.main.ScreenPointToRay(Input.mousePosition) , out hit , 100 ) )
         	{
				if(hit.collider.gameObject.name == presenterName)
				{
					 presenterBone.Play(actionAnim);
					 presenterBone.PlayQueued(standAnim);
					 AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.moveAudio_move0);
				}
			}

			
		}
	}
}
