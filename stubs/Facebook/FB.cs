// Stand-in for the Facebook SDK's entry point (FB), as FacebookAPI, FBInfo, FBFriendRootScript,
// MissionManager and the end-game scripts call it. There is no network: Init and Login succeed
// locally and answer at once. The graph answers from Graph, which a test or the host fills, keyed by
// the query as the game writes it, and with an error where Graph holds nothing. Feed answers with a
// new post id; AppRequest answers with a request id and the ids in InvitePicks as the invited friends.
using System.Collections.Generic;
using System.Text;
using Facebook;
using UnityEngine;

public static class FB
{
	public const string DefaultAppId = "0";

	/// <summary>Answer text by graph query, e.g. Graph["/me"] = "{\"name\":\"Ann\"}".</summary>
	public static readonly Dictionary<string, string> Graph = new Dictionary<string, string>();
	/// <summary>Friend ids the player picks in each invite dialog; none picked closes the dialog.</summary>
	public static readonly List<string> InvitePicks = new List<string>();
	/// <summary>Every graph call, as method and query, e.g. "GET /me".</summary>
	public static readonly List<string> ApiCalls = new List<string>();
	/// <summary>The form of each POST graph call, in order.</summary>
	public static readonly List<Dictionary<string, string>> PostedForms = new List<Dictionary<string, string>>();
	/// <summary>The message of each invite sent.</summary>
	public static readonly List<string> AppRequests = new List<string>();
	/// <summary>The link name of each wall post made.</summary>
	public static readonly List<string> Feeds = new List<string>();

	public static string AppId = DefaultAppId;
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	static int sLastId;

	static FB()
	{
		Host.Resetting += () => {
			Graph.Clear();
			InvitePicks.Clear();
			ApiCalls.Clear();
			PostedForms.Clear();
			AppRequests.Clear();
			Feeds.Clear();
			AppId = DefaultAppId;
			IsInitialized = false;
			IsLoggedIn = false;
			sLastId = 0;
		};
	}

	/// <summary>No SDK screen ever covers the game, so onHideUnity is never called.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		if (!IsInitialized)
		{
			Answer(callback, null, "FB.Login called before FB.Init");
			return;
		}
		IsLoggedIn = true;
		Answer(callback, "{}", null);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		ApiCalls.Add(method + " " + query);
		if (!IsLoggedIn)
		{
			Answer(callback, null, "not logged in");
			return;
		}
		if (method == HttpMethod.POST)
		{
			PostedForms.Add(formData == null ? new Dictionary<string, string>() : new Dictionary<string, string>(formData));
			Answer(callback, "true", null);
			return;
		}
		string text;
		if (Graph.TryGetValue(query, out text)) Answer(callback, text, null);
		else Answer(callback, null, "no graph data for " + query);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients,
		string data, string title, FacebookDelegate callback)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, null, "not logged in");
			return;
		}
		if (InvitePicks.Count == 0)
		{
			Answer(callback, "{\"cancelled\":true}", null);
			return;
		}
		AppRequests.Add(message);
		var text = new StringBuilder("{\"request\":" + Quote((++sLastId).ToString()) + ",\"to\":[");
		for (int i = 0; i < InvitePicks.Count; i++)
		{
			if (i > 0) text.Append(',');
			text.Append(Quote(InvitePicks[i]));
		}
		text.Append("]}");
		Answer(callback, text.ToString(), null);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, null, "not logged in");
			return;
		}
		Feeds.Add(linkName);
		Answer(callback, "{\"id\":" + Quote((++sLastId).ToString()) + "}", null);
	}

	static void Answer(FacebookDelegate callback, string text, string error)
	{
		if (callback != null) callback(new FBResult(text, error));
	}

	static string Quote(string s)
	{
		return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
	}
}
