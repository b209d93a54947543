// Stand-in for Unity's UI components (UnityEngine.UI) that the game's scripts read and write; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}
}
