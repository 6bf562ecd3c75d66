//Stand-in for Unity's UI (UnityEngine.UI): only the values the menu reads and sets
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
	public class Toggle : Component {
		public bool isOn;
	}
	public class Button : Component {
		public bool interactable = true;
	}
	public class Slider : Component {
		public float value;
	}
	public class InputField : Component {
		public string text = "";
	}
}
