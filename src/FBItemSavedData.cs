/*
 * Save record holding an FBUserInfo, with no stored values to load.
 */
using UnityEngine;

public class FBItemSavedData : BaseItemSavedDataV1<FBUserInfo>
{
		protected override void LoadData ()
		{

		}
}
