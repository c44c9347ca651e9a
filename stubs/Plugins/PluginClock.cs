// Part of the plug-in stand-ins: answers that a service gives some time later, on the
// unscaled game clock, from an object kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginClock : MonoBehaviour
{
	static PluginClock clock;
	List<KeyValuePair<float, Action>> due = new List<KeyValuePair<float, Action>>();

	public static void Later(float seconds, Action answer)
	{
		if (clock == null)
		{
			var go = new GameObject("PluginClock");
			clock = go.AddComponent<PluginClock>();
			DontDestroyOnLoad(go);
		}
		clock.due.Add(new KeyValuePair<float, Action>(Time.unscaledTime + seconds, answer));
	}

	void Update()
	{
		foreach (var d in due.ToArray())
			if (d.Key <= Time.unscaledTime && due.Remove(d)) d.Value();
	}
}
