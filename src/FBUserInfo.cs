/*
 * Holds one friend's id, name, score, avatar URL and avatar texture as settable properties; both
 * filled constructors share ConstructBaseInfos, and only the five-argument one sets Avatar.
 */
using UnityEngine;

public class FBUserInfo
{
	/// <summary>
	/// Leaves every property at its default, null or zero.
	/// </summary>
	public FBUserInfo ()
	{

	}

	public FBUserInfo (string fbId, string userName, double score, string urlAvatar)
	{
		ConstructBaseInfos (fbId, userName, score, urlAvatar);
	}

	public FBUserInfo (string fbId, string userName, double score, string urlAvatar, Texture2D avatar)
	{
		ConstructBaseInfos (fbId, userName, score, urlAvatar);

		this.Avatar = avatar;
	}

	public string Id {get; set;}

	public string UserName {get; set;}

	public double Score {get; set;}

	public string UrlAvatar {get; set;}

	public Texture2D Avatar {get ;set;}

	private void ConstructBaseInfos (string fbId, string userName, double score, string urlAvatar)
	{
		this.Id = fbId;
		this.UserName = userName;
		this.Score = score;
		this.UrlAvatar = urlAvatar;
	}
}
