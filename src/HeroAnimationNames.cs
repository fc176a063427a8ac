/*
 * Derives a hero's idle and run animation names from one suffix, e.g. "gold" gives "Idle_gold" and
 * "Run_gold".
 */
using UnityEngine;

public class HeroAnimationNames
{
	private string mIdleAnimationName;
	private string mRunAnimationName;
	
	public HeroAnimationNames(string suffixAnimationName) 
	{
		mIdleAnimationName = "Idle_" + suffixAnimationName;
		mRunAnimationName = "Run_" + suffixAnimationName;
	}

	#region Getter properties

	public string IdleAnimationName {
		get 
		{
			return mIdleAnimationName;
		}
	}

	public string RunAnimationName {
		get 
		{
			return mRunAnimationName;
		}
	}

	#endregion
}
