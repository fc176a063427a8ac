/*
 * Keeps per-item values in PlayerPrefs under keys prefixed by item type and index. OnCreateV1
 * (reached from OnCreateV2 in the V2 layer) sets ItemInfo and the prefix before calling LoadData,
 * so overrides can read both. The V2 layer adds a sprite name and a State that is written through
 * to PlayerPrefs on each set.
 */
using UnityEngine;

public abstract class BaseItemSavedDataV1<T_INFO>
{
		protected string mTokenName;
		public T_INFO ItemInfo;

		protected BaseItemSavedDataV1 ()
		{

		}

		public void OnCreateV1 (string itemType, int index, T_INFO itemInfo)
		{
				this.ItemInfo = itemInfo;
				// Type "Candy" with index 3 gives the prefix "Candy_3_", so the state key is
				// "Candy_3_State".
				this.mTokenName = itemType + "_" + index + "_";

				LoadData ();
		}

		protected abstract void LoadData ();

		protected string GetActualKeyName (string key)
		{
				return mTokenName + key;
		}
}

public class BaseItemSavedDataV2<T_SPR_NAME, T_INFO> : BaseItemSavedDataV1<T_INFO>
{
		private T_SPR_NAME mSprName;
		private string m_State = ItemStates.NONE;

		public BaseItemSavedDataV2 ()
		{

		}

		public T_SPR_NAME SprName {
				get { return mSprName; }
		}
	
		/**
	   * Hide this function to disable it.
	   */

		private new void OnCreateV1 (string itemType, int index, T_INFO itemInfo)
		{
		}

		public void OnCreateV2 (string itemType, int index, T_SPR_NAME sprName, T_INFO itemInfo)
		{
				base.OnCreateV1 (itemType, index, itemInfo);

				// This is set after loading, so LoadData overrides cannot read SprName.
				this.mSprName = sprName;
		}

		public string State {
				get { return m_State; }
				set {
						m_State = value;
						PlayerPrefs.SetString (GetActualKeyName ("State"), State);
				}
		}

		protected override void LoadData ()
		{
				m_State = PlayerPrefs.GetString (GetActualKeyName ("State"), m_State);
		}
}
