/*
 * Stand-in for Unity's UI system (a plain stand-in, not the engine): UnityEvent and UnityAction
 * (UnityEngine.Events); EventSystem, the event data and the handler interfaces
 * (UnityEngine.EventSystems); Graphic, Text, Image, Selectable, Button and Slider
 * (UnityEngine.UI). Nothing is drawn and no pointer is tracked: the host clicks a button by
 * invoking its onClick and calls a handler's method itself. The UI components keep their values
 * in [SerializeField] fields so Instantiate copies them.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	// The listeners are kept in serialized lists, so a copy made by Instantiate has them too. As
	// with the listeners Unity's editor sets, a listener that is a method of an object copied along
	// with the event is called on that object's copy. The editor's (persistent) listeners stay
	// when the runtime ones are removed.
	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField]
		private List<Delegate> m_Calls = new List<Delegate>();
		[SerializeField]
		private List<Object> m_Targets = new List<Object>();
		[SerializeField]
		private int m_PersistentCount;

		public void RemoveAllListeners()
		{
			m_Calls.RemoveRange(m_PersistentCount, m_Calls.Count - m_PersistentCount);
			m_Targets.RemoveRange(m_PersistentCount, m_Targets.Count - m_PersistentCount);
		}

		internal void AddPersistentCall(Delegate call)
		{
			m_Calls.Insert(m_PersistentCount, call);
			m_Targets.Insert(m_PersistentCount++, call.Target as Object);
		}

		protected void AddCall(Delegate call)
		{
			if (call is null)
			{
				return;
			}
			m_Calls.Add(call);
			m_Targets.Add(call.Target as Object);
		}

		// The listeners as they are when the event is raised; ones added or removed meanwhile
		// count from the next time.
		protected Delegate[] Calls()
		{
			var calls = new Delegate[m_Calls.Count];
			for (int i = 0; i < calls.Length; i++)
			{
				calls[i] = Resolve(i);
			}
			return calls;
		}

		private Delegate Resolve(int index)
		{
			Delegate call = m_Calls[index];
			Object target = m_Targets[index];
			if (target is null || ReferenceEquals(target, call.Target))
			{
				return call;
			}
			return Delegate.CreateDelegate(call.GetType(), target, call.Method);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddCall(call);
		}

		public void Invoke()
		{
			foreach (Delegate call in Calls())
			{
				((UnityAction)call)();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			AddCall(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Calls())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public interface ICancelHandler : IEventSystemHandler
	{
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		// Screen position of the pointer, in pixels.
		public Vector2 position { get; set; }
	}

	// A MonoBehaviour, as in Unity, so that it hears OnEnable and OnDisable: the last one enabled is
	// current until it is disabled.
	public class EventSystem : MonoBehaviour
	{
		private static EventSystem s_Current;

		private GameObject m_CurrentSelected;
		private bool m_SelectionGuard;

		public static EventSystem current
		{
			get { return s_Current; }
		}

		// Selects the object and tells its enabled ISelectHandler components (OnSelect).
		public void SetSelectedGameObject(GameObject selected)
		{
			if (m_SelectionGuard || ReferenceEquals(selected, m_CurrentSelected))
			{
				return;
			}
			m_SelectionGuard = true;
			try
			{
				m_CurrentSelected = selected;
				if (selected != null && selected.activeInHierarchy)
				{
					var data = new BaseEventData(this);
					foreach (Component c in selected.m_Components.ToArray())
					{
						if (c is ISelectHandler handler && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled))
						{
							handler.OnSelect(data);
						}
					}
				}
			}
			finally
			{
				m_SelectionGuard = false;
			}
		}

		private void OnEnable()
		{
			s_Current = this;
		}

		private void OnDisable()
		{
			if (ReferenceEquals(s_Current, this))
			{
				s_Current = null;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		[SerializeField]
		private Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		// Null unless the object was given a RectTransform.
		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Text : Graphic
	{
		[SerializeField]
		private string m_Text = string.Empty;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}

	public class Image : Graphic
	{
		[SerializeField]
		private Sprite m_Sprite;
		[SerializeField]
		private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
		}
	}

	public class Selectable : Behaviour
	{
		[SerializeField]
		private bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField]
		private float m_MaxValue = 1f;
		[SerializeField]
		private bool m_WholeNumbers;
		[SerializeField]
		private float m_Value;
		[SerializeField]
		private SliderEvent m_OnValueChanged = new SliderEvent();

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				m_MaxValue = value;
				Set(m_Value);
			}
		}

		public bool wholeNumbers
		{
			get { return m_WholeNumbers; }
			set
			{
				m_WholeNumbers = value;
				Set(m_Value);
			}
		}

		// Kept within 0..maxValue and rounded when wholeNumbers; onValueChanged is raised
		// with the new value whenever it changes, also when a new range or rounding changes it.
		public float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		public SliderEvent onValueChanged
		{
			get { return m_OnValueChanged; }
		}

		private void Set(float input)
		{
			float newValue = input;
			if (newValue < 0f)
			{
				newValue = 0f;
			}
			if (newValue > m_MaxValue)
			{
				newValue = m_MaxValue;
			}
			if (m_WholeNumbers)
			{
				newValue = (float)Math.Round(newValue);
			}
			if (m_Value == newValue)
			{
				return;
			}
			m_Value = newValue;
			m_OnValueChanged?.Invoke(newValue);
		}
	}
}

namespace UnityEditor.Events
{
	// The editor's way of wiring a listener into a scene's event; the host uses it for the wiring
	// the original scenes hold.
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call)
		{
			unityEvent.AddPersistentCall(call);
		}
	}
}
