// Stand-in for the engine's UI module (UnityEngine.UI): texts, images and buttons as plain data; a
// button's onClick holds the handlers that a tap calls (UnityEngine.Events).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Calls its listeners in order. They take no arguments, as a method wired in the inspector without one does.</summary>
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		/// <summary>Host-side: what the event calls, to find the button wired to a handler.</summary>
		public IReadOnlyList<UnityAction> Listeners => listeners;
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
	}
}
