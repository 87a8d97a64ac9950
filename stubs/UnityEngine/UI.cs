// Stand-in for Unity's UI button.
using System;

namespace UnityEngine.UI {

	public class Button : MonoBehaviour {

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {

			/// <summary>
			/// Only listeners added at run time are kept, with no RemoveListener; Unity's event
			/// also has both of these and editor-set persistent listeners.
			/// </summary>
			private Action listeners;

			public void AddListener (Action call) {
				this.listeners += call;
			}

			public void Invoke () {
				this.listeners?.Invoke ();
			}
		}
	}
}
