// Stand-in for the PlayHaven ads plug-in's manager (PlayHaven.PlayHavenManager), as TaskLoader
// calls it. It shows nothing: each content request and notification badge is only recorded.
using System.Collections.Generic;
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenManager
	{
		static PlayHavenManager sInstance;
		/// <summary>The placements asked for, in order.</summary>
		public static readonly List<string> ContentRequests = new List<string>();
		/// <summary>How many times the notification badge was asked to open.</summary>
		public static int NotificationsOpened;

		static PlayHavenManager()
		{
			Host.Resetting += () => {
				ContentRequests.Clear();
				NotificationsOpened = 0;
			};
		}

		public static PlayHavenManager instance
		{
			get
			{
				if (sInstance == null) sInstance = new PlayHavenManager();
				return sInstance;
			}
		}

		public void ContentRequest(string placement)
		{
			ContentRequests.Add(placement);
		}

		public void OpenNotification()
		{
			NotificationsOpened++;
		}
	}
}
