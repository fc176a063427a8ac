/*
 * Candy shop tab that, until PlayerPrefs CANDY_SUGGESTION equals 1, points an arrow at the first
 * candy item reporting a suggestion while the tab is open. When the tab is left with a suggestion
 * found, the tab's own arrow is shown instead. CandyShopOpen is true only between entering and
 * leaving.
 */
using UnityEngine;

public class CandiesTabScript : BaseTabScript
{
		public static bool CandyShopOpen = false;

		public GameObject ArrowObject;
		CandyRootScript mCandyRootScript;
		CandyItemScript mCurrSuggestedItemScript;
	
		bool mHasSuggestion;
	
		private CandyRootScript GetCandyRootScript ()
		{
				if (mCandyRootScript == null) {
						mCandyRootScript = Items.GetComponent<CandyRootScript> ();
				}

				return mCandyRootScript;
		}

		public override void OnEnterMode ()
		{
				base.OnEnterMode ();
				CandyShopOpen = true;

				if (!IsSuggestionUsed ()) {
						ArrowObject.SetActive (false);
						FindSuggestedItem ();
				}
		}

		protected override void OnMoreLeaveMode ()
		{
				base.OnMoreLeaveMode ();
				CandyShopOpen = false;
		
				if (!IsSuggestionUsed () && mHasSuggestion) {
						ArrowObject.SetActive (true);
				}
		
				if (mCurrSuggestedItemScript != null) {
						mCurrSuggestedItemScript.EnableArrow (false);
				}
		}

		/// <summary>
		/// Resets the flag on each entry, then stops at the first child of the table whose
		/// HasSuggestion is true.
		/// </summary>
		private void FindSuggestedItem ()
		{
				mHasSuggestion = false;

				var candyListView = this.GetCandyRootScript ().GetTable ();
				foreach (Transform child in candyListView.children) {
						var candyItemScript = child.GetComponent<CandyItemScript> ();
			
						if (candyItemScript.HasSuggestion ()) {
								mHasSuggestion = true;
								candyItemScript.EnableArrow (true);
								mCurrSuggestedItemScript = candyItemScript;
				
								break;
						}

				}
		}

		private bool IsSuggestionUsed ()
		{
				int isSuggestionUsed = PlayerPrefs.GetInt ("CANDY_SUGGESTION", 0);

				return isSuggestionUsed == 1 ? true : false;
		}
}
