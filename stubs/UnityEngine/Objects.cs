// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : objectName; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else objectName = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Only a GameObject can be copied here; Unity's Instantiate also takes a component,
		/// copying its object and returning the copied component, where this cast throws.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored, unlike Unity, which gives the copy that rotation.
			var go = Engine.Clone((GameObject)original);
			go.transform.position = position;
			return go;
		}
		public static void Destroy(Object o)
		{
			// A destroyed component is removed at once and gets no OnDestroy here, while Unity
			// delays the removal to the end of the frame and calls OnDestroy on it.
			if (o is GameObject) Engine.DestroyObject((GameObject)o);
			else if (o is Component) { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
		}
		public static void DontDestroyOnLoad(Object o)
		{
			// Unity applies DontDestroyOnLoad only to root objects and warns for a child; this
			// stub marks the child's root as kept instead.
			var go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			go.transform.root.gameObject.kept = true;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, kept, asset;
		public readonly Transform transform;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (!was && activeInHierarchy) Engine.Activated(this);
			if (was && !activeInHierarchy) Engine.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) if (c is T) return c as T;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			var list = new List<T>();
			foreach (var c in components) if (c is T) list.Add(c as T);
			return list.ToArray();
		}
		public T GetComponentInParent<T>() where T : class
		{
			for (var t = transform; t != null; t = t.parent) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var list = new List<T>();
			foreach (var go in transform.Subtree())
				if (go.activeInHierarchy)
					foreach (var c in go.components) if (c is T) list.Add(c as T);
			return list.ToArray();
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>The first active object of the scene with this name.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole here, so a path such as "a/b", which Unity's
			// GameObject.Find accepts, matches nothing.
			foreach (var go in Engine.objects) if (go.name == name && go.activeInHierarchy && !go.asset) return go;
			return null;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options == SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(this, methodName, new[] { value }, false, options == SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName) { Engine.Send(this, methodName, null, true, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, true, options == SendMessageOptions.RequireReceiver); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public bool enabled = true;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public Camera camera { get { return go.camera; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		internal Component CloneFor(GameObject target) { var c = (Component)MemberwiseClone(); c.go = target; c.awoken = c.started = false; c.Cloned(); return c; }
		internal virtual void Cloned() { }
	}

	/// <summary>
	/// Positions add up along the parents; rotation and scale are kept per object and not passed
	/// down.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string n)
		{
			// Only direct children are searched, by exact name; Unity's Transform.Find also
			// accepts a path through descendants.
			foreach (var c in children) if (c.name == n) return c;
			return null;
		}
		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
		internal IEnumerable<GameObject> Subtree()
		{
			yield return go;
			foreach (var c in children.ToArray()) foreach (var g in c.Subtree()) yield return g;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, m, null), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, time = Time.time + time }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == (object)this && p.method == methodName); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.owner == (object)this); }
	}
}
