// Stand-in for the Flurry analytics plug-in (FlurryAgent), as the menus, shop and game scenes call
// it. Nothing is sent: event names and page views are recorded.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent
{
	static FlurryAgent sInstance;
	/// <summary>The events logged, in order.</summary>
	public static readonly List<string> Events = new List<string>();
	public static int PageViews;

	static FlurryAgent()
	{
		Host.Resetting += () => {
			Events.Clear();
			PageViews = 0;
		};
	}

	public static FlurryAgent Instance
	{
		get
		{
			if (sInstance == null) sInstance = new FlurryAgent();
			return sInstance;
		}
	}

	public void logEvent(string eventId)
	{
		Events.Add(eventId);
	}

	public void onPageView()
	{
		PageViews++;
	}
}
