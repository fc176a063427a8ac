/*
 * Candy item record that also persists an upgrade level, mirrored into ItemInfo.CurrUpgradedLevel
 * so the shop info indexes the matching LevelInfo.
 */
using UnityEngine;

public class CandyItemSavedData : BaseItemSavedDataV2<ItemSpriteNames, CandyShopInfo>
{
		public const int KEY_NOT_FOUND = -1;

		private int m_UpgradeLevel;

		public CandyItemSavedData ()
		{

		}

		public int CurrUpgradedLevel {
				get { return m_UpgradeLevel; }
				set {
						m_UpgradeLevel = value;

						ItemInfo.CurrUpgradedLevel = value;

			//save the level
						PlayerPrefs.SetInt (GetActualKeyName ("UpgradeLevel"), value);
				}
		}

		protected override void LoadData ()
		{
				base.LoadData ();

				// With no saved level and FirstKey 0, a player below characterLevel starts at
				// level 0 in UNLOCK; otherwise the item starts at level 1 in BUY, and both are
				// saved through the properties.
				m_UpgradeLevel = PlayerPrefs.GetInt (GetActualKeyName ("UpgradeLevel"), KEY_NOT_FOUND);
				if (m_UpgradeLevel == KEY_NOT_FOUND) {
						if (ItemInfo.FirstKey == 0) {
								if (PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.LEVEL) < ItemInfo.characterLevel) {
										CurrUpgradedLevel = ItemInfo.FirstKey;
										State = ItemStates.UNLOCK;
								} else {
										CurrUpgradedLevel = 1;
										State = ItemStates.BUY;
								}
						} else {
								CurrUpgradedLevel = 1;
								State = ItemStates.BUY;
						}

				} else {
						// A saved 0 becomes 1 once the player reaches characterLevel; only State
						// is written back here, while the level goes straight to the field.
						if (m_UpgradeLevel == 0 && PlayerInfo.INSTANCE.GetInfo (PlayerInfo.InfoType.LEVEL) >= ItemInfo.characterLevel) {
								m_UpgradeLevel = 1;
								State = ItemStates.BUY;
						}

						ItemInfo.CurrUpgradedLevel = m_UpgradeLevel;
				}
		}
}
