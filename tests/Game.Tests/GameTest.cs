using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a clean engine (Host.Reset) and the game's static state as it was when the
/// game's classes were first loaded (singletons back to null, static flags to their first values).
/// </summary>
public abstract class GameTest
{
	static readonly List<KeyValuePair<FieldInfo, object>> sInitialStatics = Snapshot();

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		var list = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(PlayerInfo).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
		return list;
	}

	/// <summary>A tap on a button the player sees (the OnClick message on its object).</summary>
	protected static void Tap(GameObject button)
	{
		Assert.True(button.activeInHierarchy);
		button.SendMessage("OnClick");
	}

	protected static void Tap(Component parent, string button)
	{
		Tap(parent.transform.Find(button).gameObject);
	}

	protected GameTest()
	{
		Host.Reset();
		Debug.Output = null;
		foreach (var kv in sInitialStatics) kv.Key.SetValue(null, kv.Value);
	}
}
