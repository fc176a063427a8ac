/*
 * Base for screen modes driven by the global info holder. On entry, each mode restores the list
 * view camera to the position it had when that mode was last left, or to the holder's raw position
 * the first time. It also routes the shared back and play buttons to its own handlers. Leaving
 * runs the subclass step, stops any SpringPosition on the camera, then saves the camera position.
 */
using UnityEngine;

public abstract class ControllerScript : MonoBehaviour
{
		public GameObject GlobalInfoHolder;
		GlobalInfoHolderScript mGlobalInfoHolderScript;
		public GameObject Items;
		protected Vector3 mNativeViewCameraPos;
		protected volatile bool
		mIsFirstEnterTab = true;
	
		protected GlobalInfoHolderScript GetGlobalInfoHolderScript ()
		{
				if (mGlobalInfoHolderScript == null) {
						this.mGlobalInfoHolderScript = this.GlobalInfoHolder.GetComponent<GlobalInfoHolderScript> ();
				}

				return this.mGlobalInfoHolderScript;
		}

		public virtual void OnEnterMode ()
		{
				if (mIsFirstEnterTab) {
						this.mNativeViewCameraPos = GetGlobalInfoHolderScript ().ViewCameraRawPos;
						mIsFirstEnterTab = false;
				}

				GetGlobalInfoHolderScript ().ListViewCamera.transform.localPosition = mNativeViewCameraPos;
				GetGlobalInfoHolderScript ().mBtnBackAction = this.OnBtnBackClicked;
				GetGlobalInfoHolderScript ().mBtnPlayAction = this.OnBtnPlayClicked;
		}
		
		public void OnLeaveMode ()
		{
				this.OnMoreLeaveMode ();
				//do cancel spring position here.
				var springPosition = GetGlobalInfoHolderScript ().ListViewCamera.GetComponent<SpringPosition> ();
				if (springPosition != null) {
						springPosition.enabled = false;
				}

		
				mNativeViewCameraPos
						= GetGlobalInfoHolderScript ().ListViewCamera.transform.localPosition;
		}
		
		protected abstract void OnMoreLeaveMode ();
		
		protected abstract void OnBtnBackClicked ();
		
		protected abstract void OnBtnPlayClicked ();
		
		protected void MakeVisible (bool isVisible)
		{
				this.gameObject.SetActive (isVisible);
				this.Items.SetActive (isVisible);
		}
}
