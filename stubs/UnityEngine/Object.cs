// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// the plain engine part that the game's scripts call, written for this project's host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => o is Object ob ? this == ob : o == null && !this;
		public override int GetHashCode () => RuntimeHelpers.GetHashCode (this);
		public override string ToString () => name;

		public static T Instantiate<T> (T original) where T : Object => (T)Engine.Clone (original);
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T t = (T)Engine.Clone (original);
			Transform tr = t is GameObject g ? g.transform : ((Component)(Object)t).transform;
			tr.position = position;
			tr.rotation = rotation;
			return t;
		}
		public static void Destroy (Object o) => Destroy (o, 0);
		public static void Destroy (Object o, float t) { if (o) Engine.destroy_queue.Add ((o, Time.time + t)); }
		public static void DestroyImmediate (Object o) => Engine.DestroyNow (o);
		public static void DontDestroyOnLoad (Object o) { GameObject g = o as GameObject ?? (o as Component)?.gameObject; if (g) g.transform.root.gameObject.keep = true; }
		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();
		public static T[] FindObjectsOfType<T> () where T : Object => Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active_self = true, keep;
		public string tag = "Untagged";
		public int layer;
		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			Transform t = new Transform ();
			t.game_object = this;
			components.Add (t);
			Engine.objects.Add (this);
		}
		public Transform transform => (Transform)components [0];
		public GameObject gameObject => this;
		public bool activeSelf => active_self;
		public bool activeInHierarchy => active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }
		public void SetActive (bool value)
		{
			if (active_self == value) return;
			bool was = activeInHierarchy;
			active_self = value;
			if (was != activeInHierarchy) Engine.ActiveChanged (this, !was);
		}
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.game_object = this;
			components.Add (c);
			if (!Engine.loading && activeInHierarchy) Engine.Wake (c);
			return c;
		}
		public T GetComponent<T> () => (T)(object)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c));
		public T[] GetComponents<T> () => components.Where (c => !c.destroyed).OfType<T> ().ToArray ();
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) => GetComponentsInChildren (typeof (T), includeInactive).Cast<T> ().ToArray ();
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component> ();
			Collect (transform, type, includeInactive, list);
			return list.ToArray ();
		}
		static void Collect (Transform t, Type type, bool inactive, List<Component> list)
		{
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange (t.gameObject.components.Where (c => !c.destroyed && type.IsInstanceOfType (c)));
			foreach (Transform ch in t.children.ToList ()) Collect (ch, type, inactive, list);
		}
		/// <summary>
		/// Compares only the whole name in this stub, so a name with slashes never matches a path,
		/// unlike Unity, which treats slashes as a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => !g.destroyed && g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault (g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject game_object;
		public GameObject gameObject => game_object;
		public Transform transform => game_object?.transform;
		public string tag { get { return game_object.tag; } set { game_object.tag = value; } }
		public override string name { get { return game_object != null ? game_object.name : base.name; } set { if (game_object != null) game_object.name = value; else base.name = value; } }
		public T GetComponent<T> () => game_object.GetComponent<T> ();
		public Component GetComponent (Type type) => game_object.GetComponent (type);
		public T GetComponentInChildren<T> () => game_object.GetComponentInChildren<T> ();
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) => game_object.GetComponentsInChildren<T> (includeInactive);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Call (m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke (string methodName, float time) => Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, time = Time.time + time });
		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		public bool IsInvoking (string methodName) => Engine.invokes.Any (i => i.target == this && i.method == methodName);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		Quaternion local_rotation = Quaternion.identity;
		Vector3 euler_hint;
		bool has_hint;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return local_rotation; } set { local_rotation = value; has_hint = false; } }
		public Vector3 localEulerAngles {
			// The angles last set are given back while the rotation is unchanged, as Unity does.
			get { return has_hint ? euler_hint : local_rotation.eulerAngles; }
			set {
				local_rotation = Quaternion.Euler (value);
				euler_hint = new Vector3 (Mathf.Repeat (value.x, 360), Mathf.Repeat (value.y, 360), Mathf.Repeat (value.z, 360));
				has_hint = true;
			}
		}
		public Transform parent { get { return _parent; } set { SetParent (value, true); } }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			_parent?.children.Remove (this);
			_parent = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p ? p.lossyScale : Vector3.one;
				localScale = new Vector3 (scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
		}
		public Transform root => _parent ? _parent.root : this;
		public int childCount => children.Count;
		public Transform GetChild (int i) => children [i];
		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				t = t.children.FirstOrDefault (c => c && c.name == part);
				if (!t) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 m = Matrix4x4.TRS (localPosition, local_rotation, localScale);
				return _parent ? _parent.localToWorldMatrix * m : m;
			}
		}
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
		public Vector3 position {
			get { return _parent ? _parent.TransformPoint (localPosition) : localPosition; }
			set { localPosition = _parent ? _parent.InverseTransformPoint (value) : value; }
		}
		public Quaternion rotation {
			get { return _parent ? _parent.rotation * local_rotation : local_rotation; }
			set { localRotation = _parent ? Quaternion.Inverse (_parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles {
			get { return _parent ? rotation.eulerAngles : localEulerAngles; }
			set { if (_parent) rotation = Quaternion.Euler (value); else localEulerAngles = value; }
		}
		public Vector3 lossyScale => _parent ? Vector3.Scale (_parent.lossyScale, localScale) : localScale;
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 TransformPoint (Vector3 p) => localToWorldMatrix.MultiplyPoint3x4 (p);
		public Vector3 InverseTransformPoint (Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4 (p);
		public Vector3 TransformDirection (Vector3 d) => rotation * d;
		public void Translate (Vector3 d) => position += TransformDirection (d);
		public void LookAt (Transform t) => LookAt (t.position);
		public void LookAt (Vector3 p) => rotation = Quaternion.LookRotation (p - position);
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax;
	}

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
