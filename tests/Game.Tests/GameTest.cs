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

	protected GameTest()
	{
		Host.Reset();
		Debug.Output = null;
		foreach (var kv in sInitialStatics) kv.Key.SetValue(null, kv.Value);
	}
}
