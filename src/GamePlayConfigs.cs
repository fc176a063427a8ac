/*
 * ItemStates holds the state strings that saved item records use, such as UNLOCK and BUY.
 * GamePlayConfigs is a lazily created single instance. It holds the in-memory lists of candy,
 * chameleon and place save records, each created empty on first access, and the selected chameleon
 * and place indexes. The indexes are read from PlayerPrefs when the instance is built and written
 * back on each set, with -1 meaning nothing is selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemStates
{
		public const string NONE = "NONE";
		public const string UNLOCK = "UNLOCK";
		public const string BUY = "BUY";
		public const string SELECT = "SELECT";
		public const string SELECTED = "SELECTED";
}

public class GamePlayConfigs
{
		public const int NOT_EXIST_SELECTED_ITEM = -1;

		private const string SELECTED_CHAMELEON_KEY = "SELECTED_CHAMELEON_KEY";
		private const string SELECTED_PLACE_KEY = "SELECTED_PLACE_KEY";

		private List<CandyItemSavedData> mCandyItemSavedDatas;
		private List<ChameleonSavedData> mChameleonSavedDatas;
		private List<PlaceItemSavedData> mPlaceItemSavedDatas;

		private int mCurrChameleonIndex = NOT_EXIST_SELECTED_ITEM;
		private int mCurrPlaceIndex = NOT_EXIST_SELECTED_ITEM;

		private GamePlayConfigs ()
		{
				// The fields always hold -1 here from their initializers, so both indexes come
				// from PlayerPrefs and default to -1.
				if (mCurrChameleonIndex == NOT_EXIST_SELECTED_ITEM) {
						mCurrChameleonIndex = PlayerPrefs.GetInt (SELECTED_CHAMELEON_KEY, NOT_EXIST_SELECTED_ITEM);
				}

				if (mCurrPlaceIndex == NOT_EXIST_SELECTED_ITEM) {
						mCurrPlaceIndex = PlayerPrefs.GetInt (SELECTED_PLACE_KEY, NOT_EXIST_SELECTED_ITEM);
				}
		}
	
		#region Singleton implementation
		private static GamePlayConfigs mInstance = null;
		private static System.Object mLockObject = new System.Object ();

		#endregion

		public List<CandyItemSavedData> CandyItemSavedDatas {
				get {
						// The list is created on first read, so callers never get null, and an
						// empty list means nothing has been loaded yet.
						if (mCandyItemSavedDatas == null) {
								mCandyItemSavedDatas = new List<CandyItemSavedData> ();
						}

						return mCandyItemSavedDatas;
				}
		}

		public List<ChameleonSavedData> ChameleonSavedDatas {
				get {
						if (mChameleonSavedDatas == null) {
								mChameleonSavedDatas = new List<ChameleonSavedData> ();
						}

						return mChameleonSavedDatas;
				}
		}

		public List<PlaceItemSavedData> PlaceItemSavedDatas {
				get {
						if (mPlaceItemSavedDatas == null) {
								mPlaceItemSavedDatas = new List<PlaceItemSavedData> ();
						}

						return mPlaceItemSavedDatas;
				}
		}

		public int CurrChameleonIndex {
				get { return mCurrChameleonIndex; }
				set {
						mCurrChameleonIndex = value;
						PlayerPrefs.SetInt (SELECTED_CHAMELEON_KEY, value);
				}
		}

		public int CurrPlaceIndex {
				get { return mCurrPlaceIndex; }
				set {
						mCurrPlaceIndex = value;
						PlayerPrefs.SetInt (SELECTED_PLACE_KEY, value);
				}
		}

		public static GamePlayConfigs INSTANCE {
				get {
						// Checks again inside the lock, so two callers that both saw null still
						// build only one instance.
						if (mInstance == null) {
								lock (mLockObject) {
										if (mInstance == null) {
												mInstance = new GamePlayConfigs ();
										}
								}
						}
				
						return mInstance;
				}
		}
}
