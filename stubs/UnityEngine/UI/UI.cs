// Stand-in for Unity's UI components (UnityEngine.UI): they only store what is set. Not Unity's code.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Image : Graphic { public Sprite sprite; }
	public class Selectable : MonoBehaviour { public Image image => GetComponent<Image> (); }
	public class Button : Selectable { }
}
