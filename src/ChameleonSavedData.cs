/// <summary>
/// Save record for chameleons, using hero animation names as its sprite name type.
/// </summary>
public class ChameleonSavedData : BaseItemSavedDataV2<HeroAnimationNames, ChameleonShopInfo>
{
}
