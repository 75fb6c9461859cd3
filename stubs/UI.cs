// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the components that src/ reads and writes, and the callbacks that the start fires when a thing is tapped.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();
		public void AddListener(Action call) => calls.Add(call);
		public void Invoke() => Array.ForEach(calls.ToArray(), c => c());
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> calls = new List<Action<T>>();
		public void AddListener(Action<T> call) => calls.Add(call);
		public void Invoke(T arg) => Array.ForEach(calls.ToArray(), c => c(arg));
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
		/// <summary>
		/// Copies start with no click listeners. Unity drops listeners added with AddListener but
		/// keeps those set up in the editor.
		/// </summary>
		internal override void Cloned() => onClick = new UnityEvent();
	}

	public class LayoutElement : Component
	{
		public float preferredHeight;
	}

	public class VerticalLayoutGroup : Component
	{
		public float spacing;
	}

	public class ScrollRect : Component
	{
		public float verticalNormalizedPosition = 1f;
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.Events;

	public enum EventTriggerType { PointerDown, PointerClick }

	public class BaseEventData { }

	public class EventTrigger : Component
	{
		public List<Entry> triggers = new List<Entry>();

		public class Entry
		{
			public EventTriggerType eventID;
			public UnityEvent<BaseEventData> callback = new UnityEvent<BaseEventData>();
		}
	}
}
