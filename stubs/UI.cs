// Stand-in for Unity's UI components (namespace UnityEngine.UI): Text, Image and ScrollRect hold
// what they would show; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";

		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;

		public Color color = Color.white;
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 normalizedPosition;
	}
}
