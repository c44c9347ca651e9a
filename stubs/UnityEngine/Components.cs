// Stand-in for the Unity engine: camera, rendering, audio, animation and simple physics
// components. They keep their state; audio and the animator print what they play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 5;
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera != null) return go.camera;
				return null;
			}
		}
	}

	public class Sprite : Object { }

	public class Material
	{
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override void Cloned() { material = new Material(); }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>The labels drawn in this frame's OnGUI, by position.</summary>
		public static readonly Dictionary<Rect, string> labels = new Dictionary<Rect, string>();
		public static void Label(Rect position, string text, GUIStyle style) { labels[position] = text; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; Engine.Out.WriteLine("[audio] " + name + " plays (volume " + volume.ToString("0.##") + ")"); }
		public void Stop() { if (isPlaying) Engine.Out.WriteLine("[audio] " + name + " stops"); isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		internal override void Cloned() { parameters.Clear(); }

		public void Play(string stateName) { state = stateName; Engine.Out.WriteLine("[animator] " + name + " plays " + stateName); }
		public void SetTrigger(string trigger) { Engine.Out.WriteLine("[animator] " + name + " trigger " + trigger); }
		public void SetFloat(string key, float value) { parameters[key] = value; }
		public void SetBool(string key, bool value)
		{
			object old;
			parameters.TryGetValue(key, out old);
			parameters[key] = value;
			if (value && !(old is bool && (bool)old)) Engine.Out.WriteLine("[animator] " + name + " plays " + key);
		}
	}

	public class Collision { }

	public struct RaycastHit { }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box at the object's position, its size scaled by localScale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	/// <summary>A point body moved by its velocity, gravity and forces each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
	}

	/// <summary>
	/// Each fixed step moves the bodies; a body whose path enters a box collider sends
	/// OnTriggerEnter, or, for a solid box, OnCollisionEnter to both, and is turned back along the
	/// axis it came in on.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Step(float dt)
		{
			var bodies = new List<Rigidbody>();
			var boxes = new List<BoxCollider>();
			foreach (var go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
					{
						if (c is Rigidbody) bodies.Add((Rigidbody)c);
						if (c is BoxCollider && c.enabled) boxes.Add((BoxCollider)c);
					}
			foreach (var body in bodies)
			{
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity += body.force / body.mass * dt;
				body.force = Vector3.zero;
				var from = body.transform.position;
				var to = from + body.velocity * dt;
				body.transform.position = to;
				foreach (var box in boxes)
				{
					if (box.gameObject == body.gameObject || !body.gameObject.activeInHierarchy) continue;
					float t; int axis;
					if (!Enter(box, from, to, out t, out axis)) continue;
					var other = body.GetComponent<Collider>();
					if (box.isTrigger)
					{
						box.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						body.gameObject.SendMessage("OnTriggerEnter", box, SendMessageOptions.DontRequireReceiver);
						continue;
					}
					var v = body.velocity;
					v[axis] = -v[axis];
					body.velocity = v;
					var at = from + (to - from) * t;
					at[axis] -= Math.Sign(to[axis] - from[axis]) * 0.001f;
					body.transform.position = at;
					to = at;
					box.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
					body.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		/// <summary>Whether the segment from a point outside the box enters it, where, and on which axis.</summary>
		static bool Enter(BoxCollider box, Vector3 from, Vector3 to, out float tmin, out int axis)
		{
			var c = box.transform.position + box.center;
			var s = box.transform.localScale;
			tmin = 0; axis = -1;
			float tmax = 1;
			for (int i = 0; i < 3; i++)
			{
				float half = Math.Abs(box.size[i] * s[i]) / 2, min = c[i] - half, max = c[i] + half;
				float d = to[i] - from[i];
				if (Math.Abs(d) < 1e-7f)
				{
					if (from[i] < min || from[i] > max) return false;
					continue;
				}
				float t1 = (min - from[i]) / d, t2 = (max - from[i]) / d;
				if (t1 > t2) { var k = t1; t1 = t2; t2 = k; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			return axis >= 0;
		}
	}
}
