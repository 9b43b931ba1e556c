// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject and the inspector attributes). Messages, activity,
// time and scenes are run by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return (o == null && IsNull(this)) || ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity's ToString gives the name followed by the type name in brackets; this stub gives
		/// the name alone.
		/// </summary>
		public override string ToString() { return name; }

		public static void DontDestroyOnLoad(Object o)
		{
			// Unity only keeps root objects and warns for a child object; this stub walks up to
			// the root and keeps the whole hierarchy.
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		public static void Destroy(Object o) { Engine.Destroy(o); }

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject go = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = Engine.Clone(go, parent);
			return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original, null);
			Transform t = copy is GameObject ? (copy as GameObject).transform : (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfR = true;
		internal bool kept;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfR; } }
		public bool activeInHierarchy { get { return activeSelfR && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == activeSelfR) return;
			activeSelfR = value;
			Engine.Refresh(this);
		}

		/// <summary>
		/// An undefined tag just compares unequal here, whereas Unity reports an error for a tag
		/// that is not in its tag list.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		/// <summary>
		/// Inactive ancestors are searched too, whereas Unity's GetComponentInParent skips inactive
		/// objects by default.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent(typeof(T)) != null) return t.gameObject.GetComponent<T>();
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Adds the components that RequireComponent names first, as Unity does.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string t) { return gameObject.tag == t; }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledR = true;
		internal bool awoken, running, started;

		public bool enabled
		{
			get { return enabledR; }
			set
			{
				if (enabledR == value) return;
				enabledR = value;
				Engine.Refresh(gameObject);
			}
		}

		public bool isActiveAndEnabled { get { return enabledR && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

	}

	public class Transform : Component
	{
		Transform parentR;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentR; } set { SetParent(value, true); } }

		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>
		/// Only world position and rotation are restored; Unity's SetParent with worldPositionStays
		/// also adjusts localScale to keep the world scale.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentR != null) parentR.children.Remove(this);
			parentR = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
			Engine.Refresh(gameObject);
		}

		public Vector3 position
		{
			get { return parentR == null ? localPosition : parentR.TransformPoint(localPosition); }
			set { localPosition = parentR == null ? value : parentR.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentR == null ? localRotation : parentR.rotation * localRotation; }
			set { localRotation = parentR == null ? value : Quaternion.Inverse(parentR.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
		/// <summary>
		/// Scales are multiplied per axis, ignoring any rotation between parent and child, so under
		/// a rotated, non-uniformly scaled parent this differs from Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale { get { return parentR == null ? localScale : Vector3.Scale(parentR.lossyScale, localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			// Unity leaves a new ScriptableObject's name empty; this stub gives it the type name.
			so.name = type.Name;
			Engine.Send(so, "OnEnable");
			return so;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal double resumeTime;
		internal object waitingOn;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	/// <summary>
	/// The min and max arguments are dropped, while Unity's attribute keeps them as fields that can
	/// be read back.
	/// </summary>
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public sealed class HideInInspector : Attribute { }
	public sealed class TextAreaAttribute : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}
