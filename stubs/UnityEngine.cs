// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members the game
// calls, with the behaviour it relies on (object lifecycle, hierarchy, coroutines on game time,
// transforms, an orthographic camera, PlayerPrefs kept in a file). Nothing is drawn or played.
// Engine.Run is the frame loop that the host drives; Engine.Reset clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b)
		{
			return IsDead (a) ? IsDead (b) : !IsDead (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		static bool IsDead (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static Object Instantiate (Object original)
		{
			return Copy (original, null, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Copy (original, position, rotation);
		}

		// Copies the whole GameObject hierarchy, each component's public fields, re-pointing the
		// references into the copied hierarchy at the copies; wakes the copy only once it is complete.
		static Object Copy (Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is GameObject)) {
					// Only public instance fields are copied; Unity also copies private fields
					// marked SerializeField.
					foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
						field.SetValue (pair.Value, Remap (field.GetValue (pair.Key), map));
				}
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			copy.SetActive (source.activeSelf);
			return map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name, parent != null && source.activeSelf);
			copy.transform.parent = parent;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component component in source.components) {
				if (!(component is Transform))
					map [component] = copy.Attach (component.GetType ());
			}
			foreach (Transform child in source.transform.children)
				CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Object found;
			Object[] array = value as Object[];
			if (value is Object && map.TryGetValue ((Object)value, out found))
				return found;
			if (array != null) {
				array = (Object[])array.Clone ();
				for (int i = 0; i < array.Length; i++)
					array [i] = (Object)Remap (array [i], map);
				return array;
			}
			// Anything else, such as a Vector3[] or a List, is assigned as is, so the original and
			// the copy share it. Unity gives the copy its own serialized arrays and lists.
			return value;
		}

		/// <summary>
		/// Everything happens at once, children, components and OnDestroy included; Unity destroys
		/// the object at the end of the current frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray ())
					Destroy (child.gameObject);
				foreach (Component component in go.components.ToArray ())
					Destroy (component);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				GameObject.all.Remove (go);
			} else {
				Component component = (Component)obj;
				component.gameObject.components.Remove (component);
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null) {
					behaviour.Sleep ();
					if (behaviour.awoken)
						behaviour.Call ("OnDestroy");
				}
			}
			obj.destroyed = true;
		}

		// Only objects active in the hierarchy are found, in creation order.
		public static T[] FindObjectsOfType<T> ()
		{
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		public static T FindObjectOfType<T> ()
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static Object FindObjectOfType (Type type)
		{
			return FindObjectsOfType<Component> ().FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		bool active;

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool active)
		{
			this.name = name;
			this.active = active;
			transform = (Transform)Attach (typeof (Transform));
			all.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy != was)
				Propagate ();
		}

		// Awake (once) and OnEnable for what became active in the hierarchy, OnDisable for the rest.
		internal void Propagate ()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
				if (activeInHierarchy)
					behaviour.Wake ();
				else
					behaviour.Sleep ();
			}
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Propagate ();
		}

		internal Component Attach (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour && activeInHierarchy)
				((MonoBehaviour)component).Wake ();
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)Attach (typeof (T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		// Self and descendants, skipping inactive objects.
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found)
		{
			if (!activeInHierarchy)
				return;
			found.AddRange (components.OfType<T> ());
			foreach (Transform child in transform.children)
				child.gameObject.Collect (found);
		}
	}

	public class Component : Object
	{
		/// <summary>
		/// A plain field here: changing it calls no OnEnable or OnDisable, and Engine.Run still
		/// calls Update. In Unity a disabled behaviour gets OnDisable and no more Update.
		/// </summary>
		public bool enabled = true;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal bool awoken, live, started;
		List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public IEnumerator body;
			public float wait;

			public bool Step ()
			{
				try {
					if (!body.MoveNext ())
						return false;
				} catch (Exception e) {
					Debug.LogException (e);
					return false;
				}
				WaitForSeconds seconds = body.Current as WaitForSeconds;
				wait = seconds == null ? 0 : seconds.seconds;
				return true;
			}
		}

		// Calls the named message method, private or inherited, if the script has one; like Unity, it
		// logs an exception instead of passing it on.
		internal void Call (string method)
		{
			MethodInfo info;
			string key = GetType ().FullName + "." + method;
			if (!methods.TryGetValue (key, out info)) {
				for (Type type = GetType (); info == null && type != typeof (MonoBehaviour); type = type.BaseType)
					info = type.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods [key] = info;
			}
			if (info != null) {
				try {
					info.Invoke (this, null);
				} catch (TargetInvocationException e) {
					Debug.LogException (e.InnerException);
				}
			}
		}

		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			if (!live && gameObject.activeInHierarchy && !destroyed) {
				live = true;
				Call ("OnEnable");
			}
		}

		internal void Sleep ()
		{
			if (live) {
				live = false;
				routines.Clear ();
				Call ("OnDisable");
			}
		}

		// Runs to the first yield at once; null waits a frame, WaitForSeconds waits game time.
		public void StartCoroutine (IEnumerator routine)
		{
			Routine started = new Routine { body = routine };
			if (started.Step ())
				routines.Add (started);
		}

		public void StopAllCoroutines ()
		{
			routines.Clear ();
		}

		internal void Tick ()
		{
			foreach (Routine routine in routines.ToArray ()) {
				if (routines.Contains (routine) && (routine.wait -= Time.deltaTime) <= 0 && !routine.Step ())
					routines.Remove (routine);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			// Local scale is kept as it was; Unity also adjusts it so the world scale stays the
			// same.
			set {
				bool was = gameObject.activeInHierarchy;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = worldPosition;
				rotation = worldRotation;
				if (gameObject.activeInHierarchy != was)
					gameObject.Propagate ();
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint (localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint (Vector3 point)
		{
			point = localRotation * Vector3.Scale (localScale, point) + localPosition;
			return parent == null ? point : parent.TransformPoint (point);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			if (parent != null)
				point = parent.InverseTransformPoint (point);
			point = Quaternion.Inverse (localRotation) * (point - localPosition);
			return new Vector3 (point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
		}

		public void Rotate (float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}
	}

	// The frame loop: Start before a script's first Update, then Update, then coroutines.
	public static class Engine
	{
		public static void Run (int frames, float frameSeconds)
		{
			for (int i = 0; i < frames; i++) {
				Time.unscaledDeltaTime = frameSeconds;
				Time.deltaTime = frameSeconds * Time.timeScale;
				foreach (MonoBehaviour behaviour in Live ()) {
					if (behaviour.live && !behaviour.started) {
						behaviour.started = true;
						behaviour.Call ("Start");
					}
				}
				foreach (MonoBehaviour behaviour in Live ()) {
					if (behaviour.live && behaviour.started)
						behaviour.Call ("Update");
				}
				foreach (MonoBehaviour behaviour in Live ()) {
					if (behaviour.live)
						behaviour.Tick ();
				}
			}
		}

		static MonoBehaviour[] Live ()
		{
			return Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b.live).ToArray ();
		}

		public static void Reset ()
		{
			foreach (GameObject go in GameObject.all.ToArray ())
				Object.Destroy (go);
			Time.timeScale = 1;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float unscaledDeltaTime;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (axis, v);
			return v + q.w * t + Vector3.Cross (axis, t);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		static float Dot (Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		static Quaternion AngleAxis (float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			axis = axis * (float)Math.Sin (half);
			return new Quaternion (axis.x, axis.y, axis.z, (float)Math.Cos (half));
		}

		// Z first, then X, then Y, as in Unity.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static float Angle (Quaternion a, Quaternion b)
		{
			return (float)(Math.Acos (Math.Min (Math.Abs (Dot (a, b)), 1f)) * 360 / Math.PI);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			float dot = Dot (a, b);
			if (dot < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double angle = Math.Acos (Math.Min (dot, 1f));
			double wa = 1 - t, wb = t;
			if (angle > 1e-3) {
				wa = Math.Sin ((1 - t) * angle) / Math.Sin (angle);
				wb = Math.Sin (t * angle) / Math.Sin (angle);
			}
			Quaternion q = new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float length = (float)Math.Sqrt (Dot (q, q));
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			return LookRotation (forward, Vector3.up);
		}

		// The rotation whose z axis is forward and whose y axis leans to up.
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (r.magnitude == 0)
				r = Vector3.right;
			Vector3 u = Vector3.Cross (f, r);
			float s, trace = r.x + u.y + f.z;
			if (trace > 0) {
				s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b) : this (r, g, b, 1)
		{
		}

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1); } }

		public static Color black { get { return new Color (0, 0, 0); } }

		public static Color red { get { return new Color (1, 0, 0); } }

		public static Color operator + (Color x, Color y)
		{
			return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator - (Color x, Color y)
		{
			return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}

		public static Color operator * (Color x, float d)
		{
			return new Color (x.r * d, x.g * d, x.b * d, x.a * d);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Matrix4x4
	{
		Vector3 position, scale;
		Quaternion rotation;

		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { position = position, rotation = rotation, scale = scale };
		}

		public static Vector3 operator * (Matrix4x4 m, Vector3 v)
		{
			return m.rotation * Vector3.Scale (m.scale, v) + m.position;
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			return Math.Max (min, Math.Min (max, value));
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		// The int form leaves out max, the float form may reach it.
		public static int Range (int min, int max)
		{
			return min < max ? generator.Next (min, max) : min;
		}

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public class Camera : Component
	{
		static Camera cached;
		public float orthographicSize = 5;
		public float aspect = 1;

		/// <summary>
		/// Gives the first active Camera whatever its tag; Unity returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				if (cached == null || !cached.gameObject.activeInHierarchy)
					cached = FindObjectOfType<Camera> ();
				return cached;
			}
		}

		// Orthographic: (0, 0) bottom left and (1, 1) top right of the view.
		public Vector3 WorldToViewportPoint (Vector3 point)
		{
			// Ignores the camera's rotation and projection settings and always treats the view as
			// orthographic; Unity uses both.
			Vector3 p = point - transform.position;
			return new Vector3 (p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
		}
	}

	// Kept in a plain file of key=value lines, in the current folder unless FilePath says otherwise.
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string FilePath {
			get { return file; }
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (file)) {
						foreach (string[] pair in File.ReadAllLines (file).Select (l => l.Split ('=')).Where (p => p.Length == 2))
							values [pair [0]] = int.Parse (pair [1], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			// Changes only memory, and only Save writes the file; Unity also saves prefs when the
			// application quits.
			Values [key] = value;
		}

		public static void Save ()
		{
			File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}

		public static void LogException (Exception e)
		{
			Console.WriteLine ("Exception: " + e);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets ()
		{
			// Does nothing; Unity unloads the assets that nothing references.
			return new AsyncOperation ();
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe (float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Straight lines between the keys.
	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Unity interpolates between keys using their tangents, so eased curves there differ from
		/// these straight lines.
		/// </summary>
		public float Evaluate (float time)
		{
			int i = 1;
			while (i < keys.Length - 1 && time > keys [i].time)
				i++;
			Keyframe a = keys [i - 1], b = keys [i];
			return a.value + (b.value - a.value) * Mathf.Clamp ((time - a.time) / (b.time - a.time), 0, 1);
		}
	}

	// Plain state: what the game sets and reads, nothing played or drawn.
	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;

		public void Play ()
		{
			// isPlaying stays true from here on; in Unity it turns false when a clip that does not
			// loop finishes.
			isPlaying = true;
		}
	}

	public class Animation : Component
	{
		public bool isPlaying;
		public float time;

		public void Play ()
		{
			// Only sets the flag, and time never moves by itself, so a script has to advance it.
			// Unity advances the clip's time as it plays.
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void Rewind ()
		{
			time = 0;
		}
	}

	public class Collider2D : Component
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public struct Bounds
	{
		public Vector3 center, size;
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	// Editor drawing: nothing is drawn.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size)
		{
		}

		public static void DrawSphere (Vector3 center, float radius)
		{
		}
	}
}
