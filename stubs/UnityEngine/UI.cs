// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: listeners, the
// components the scripts read and write (Button, Text, Image, Toggle, Slider, Outline) and the
// EventTrigger. Nothing is drawn; the host presses buttons through Button.onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// <summary>
	/// Setting isOn to a new value raises onValueChanged.
	/// </summary>
	public class Toggle : MonoBehaviour
	{
		public class ToggleEvent : UnityEvent<bool> { }

		bool isOnR;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return isOnR; }
			set
			{
				if (isOnR == value) return;
				isOnR = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Outline : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.Events;

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	public class BaseEventData
	{
		public GameObject selectedObject;
	}

	public class PointerEventData : BaseEventData
	{
		public GameObject pointerEnter;
	}

	/// <summary>
	/// The host sends a pointer event with Send: the pointer is over this object, and the selection
	/// is the object last pressed, as the event system keeps it.
	/// </summary>
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public void Send(EventTriggerType type, GameObject selected)
		{
			foreach (Entry e in triggers.ToArray())
				if (e.eventID == type) e.callback.Invoke(new PointerEventData { pointerEnter = gameObject, selectedObject = selected });
		}
	}
}
