// Stand-in for Unity's UnityEngine.UI and UnityEngine.Events, not the real ones: only the members that this
// project's code calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public int fontSize = 14;
		public Color color = new Color(0f, 0f, 0f, 1f);

		public Transform rectTransform => transform;
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();

		// A copy of a button has a click event of its own, as in Unity.
		internal override Component Clone()
		{
			Button copy = (Button)base.Clone();
			copy.onClick = new UnityEvent();
			return copy;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;

		public void Invoke() => calls?.Invoke();
	}
}
