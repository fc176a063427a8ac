// Stand-in for the Umeng analytics plug-in's session class (Umeng.Analytics), as mScript starts
// it. Nothing is sent: the key, the channel and the log switch are kept.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static string AppKey;
		public static string ChannelId;
		public static bool LogEnabled;

		static Analytics()
		{
			Host.Resetting += () => {
				AppKey = null;
				ChannelId = null;
				LogEnabled = false;
			};
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
		}

		public static void SetLogEnabled(bool value)
		{
			LogEnabled = value;
		}
	}
}
