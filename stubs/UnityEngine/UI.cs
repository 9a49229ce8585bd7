// Plain stand-in for the game engine's UI, events and pointer interfaces, written from the game's
// calls: texts and images keep their state; buttons and dropdowns run their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class RectOffset {
		public int top, bottom;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) { listeners.Add(a); }
		public void RemoveListener(UnityAction a) { listeners.Remove(a); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
	public class UnityEvent<T> {
		readonly List<Action<T>> listeners = new List<Action<T>>();
		public void AddListener(Action<T> a) { listeners.Add(a); }
		public void Invoke(T v) { foreach (Action<T> a in listeners.ToArray()) a(v); }
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
		// The alpha that CrossFadeAlpha leaves, apart from color.
		public float crossFadeAlpha = 1f;
		/// <summary>
		/// The alpha is set at once, and duration and ignoreTimeScale are ignored, while Unity
		/// fades the canvas renderer's alpha over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
	}
	public class Text : Graphic {
		public string text = "";
	}
	public class Image : Graphic {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor, pressedColor;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public ColorBlock colors;
	}

	// Runs onClick when clicked while interactable.
	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// Only interactable is checked here; Unity also ignores the click when the button is not
		/// active or the press is not the left button.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
	}

	public class Dropdown : Selectable {
		public class OptionData {
			public string text;
			public OptionData(string text) { this.text = text; }
		}
		public class DropdownEvent : UnityEvent<int> { }
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();
		int _value;
		// A new value runs the listeners.
		public int value {
			get { return _value; }
			set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); }
		}
	}

	public class ScrollRect : Behaviour {
		public float verticalNormalizedPosition;
	}
	public class GraphicRaycaster : Behaviour { }
	public class VerticalLayoutGroup : Behaviour {
		public RectOffset padding = new RectOffset();
		public float spacing;
	}
	public class LayoutElement : Behaviour {
		public float preferredHeight;
	}
}
