// Stand-in for the Unity engine: the UI components (UnityEngine.UI) and the listeners that the
// Inspector wires to them (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();
		public void AddListener(Action<T> call) { listeners.Add(call); }
		public void Invoke(T value) { foreach (var l in listeners.ToArray()) l(value); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>Only one toggle of a group is on.</summary>
	public class ToggleGroup : Behaviour { }

	public class Toggle : Selectable
	{
		bool on;
		public ToggleGroup group;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		/// <summary>A change tells the listeners; switching on switches the group's others off.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (on && group != null)
					foreach (var go in Engine.objects)
					{
						var t = go.GetComponent<Toggle>();
						if (t != null && t != this && t.group == group) t.isOn = false;
					}
				onValueChanged.Invoke(on);
			}
		}
	}

	public class Slider : Selectable
	{
		float v;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get { return v; }
			set { if (v == value) return; v = value; onValueChanged.Invoke(v); }
		}
	}
}
