/*
 * Stand-in for the Unity engine's object model (a plain stand-in, not the engine): Object,
 * GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform and RectTransform.
 * A destroyed object compares equal to null. The frame loop, scenes, lifecycle messages and
 * Instantiate's copying live in Host.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Mirrors Unity's object model: == and Equals treat a destroyed object as null, each
	/// GameObject registers itself with Host when built and keeps its Transform as the first entry
	/// of its component list, and the Find methods walk Host.LiveObjects and skip inactive objects.
	/// A Transform derives its world position, rotation and scale by composing its parent chain on
	/// every read, and activation, enabling and reparenting are passed on to Host so it can send
	/// the lifecycle messages.
	/// </summary>
	public class Object
	{
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		private string m_Name = string.Empty;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_Destroyed;
			bool bNull = b is null || b.m_Destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && m_Destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Host.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Host.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Host.QueueDestroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Host.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				// This stub marks the root of whatever object it is given, so the whole hierarchy
				// is kept. Unity instead keeps only a root object (or a component on one) and
				// merely warns when given a child.
				go.transform.root.gameObject.m_DontDestroy = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type == typeof(GameObject) || type.IsAssignableFrom(typeof(GameObject)))
				{
					list.Add(go);
					continue;
				}
				foreach (Component c in go.m_Components)
				{
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled))
					{
						list.Add(c);
					}
				}
			}
			Array array = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				array.SetValue(list[i], i);
			}
			return (Object[])array;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab;
		internal bool m_DontDestroy;
		private string m_Tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Host.Register(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; !(t is null); t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			Host.ActivityChanged(this, before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform))
			{
				if (!(m_Transform is RectTransform) && type == typeof(RectTransform))
				{
					m_Transform.ReplaceWith(new RectTransform());
				}
				return m_Transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.LiveObjects())
			{
				// This matches on the name alone, so a path such as "Parent/Child" finds nothing
				// here unless some object bears that exact name. Unity's GameObject.Find would
				// walk such a path through the hierarchy.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			var list = new List<GameObject>();
			foreach (GameObject go in Host.LiveObjects())
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnabled;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.m_Transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.m_Parent)
			{
				T found = t.m_GameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					Host.EnabledChanged(this);
				}
			}
		}

	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.m_Stopped = true;
			}
		}

		public void Invoke(string methodName, float time)
		{
			Host.Invoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Host.CancelInvoke(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}

	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
		}

		public Transform root
		{
			get { return m_Parent is null ? this : m_Parent.root; }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 position
		{
			get { return m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Rotate(Vector3 eulers)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(m_Parent, newParent))
			{
				return;
			}
			bool before = m_GameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (!(m_Parent is null))
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = newParent;
			if (!(newParent is null))
			{
				newParent.m_Children.Add(this);
				m_GameObject.m_IsPrefab = newParent.m_GameObject.m_IsPrefab;
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent is null ? Vector3.one : newParent.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			Host.ActivityChanged(m_GameObject, before);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return m_GameObject;
			foreach (Transform child in m_Children.ToArray())
			{
				foreach (GameObject go in child.Tree())
				{
					yield return go;
				}
			}
		}

		internal void ReplaceWith(Transform other)
		{
			other.m_GameObject = m_GameObject;
			other.m_Parent = m_Parent;
			other.m_LocalPosition = m_LocalPosition;
			other.m_LocalRotation = m_LocalRotation;
			other.m_LocalScale = m_LocalScale;
			other.m_Children.AddRange(m_Children);
			foreach (Transform child in m_Children)
			{
				child.m_Parent = other;
			}
			if (!(m_Parent is null))
			{
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = other;
			}
			m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = other;
			m_GameObject.m_Transform = other;
			m_Destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin;
		public Vector2 anchorMax;
		public Vector2 anchoredPosition;
	}
}
