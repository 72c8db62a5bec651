// Stand-in for Unity's UI components (UnityEngine.UI): they only store what is set; a Button's onClick
// (UnityEngine.Events.UnityEvent) calls what was added to it when the host presses it. Not Unity's code.
namespace UnityEngine.Events
{
	public class UnityEvent { System.Action calls; public void AddListener (System.Action call) => calls += call; public void Invoke () => calls?.Invoke (); }
}
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }
	public class Image : Graphic { public Sprite sprite; }
	public class Selectable : MonoBehaviour { public Image image => GetComponent<Image> (); }
	public class Button : Selectable { public Events.UnityEvent onClick = new Events.UnityEvent (); }
}
