// Stand-in for the Unity engine's UI (not the engine itself): an Image keeps its fill.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public float fillAmount = 1f;
	}
}
