using System;
using UnityEngine;

/// <summary>
/// Hands the current Android activity to a piece of code that calls Java methods on it.
/// </summary>
public class GAndroidMethodCaller
{
	public static void InvokeJavaCodeInCurrActivity(Action<AndroidJavaObject> javaCode)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		javaCode(currentActivity);
	}
}
