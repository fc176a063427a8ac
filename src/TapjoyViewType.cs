/*
 * Kinds of ad view: offer wall, full screen, daily reward or video.
 */
using UnityEngine;

public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	DAILY_REWARD_AD,
	VIDEO_AD
}
