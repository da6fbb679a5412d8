// Stand-in for the Unity engine's UI, event system and social platform namespaces, not the engine
// itself: the widgets hold their state; the host calls the handlers as a scene's buttons would.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		float fill = 1f;

		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>Clamped to 0..1, as the engine does.</summary>
		public float fillAmount
		{
			get => fill;
			set => fill = System.Math.Clamp(value, 0f, 1f);
		}
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Slider : MonoBehaviour
	{
		float current;

		public float minValue, maxValue = 1f;

		/// <summary>Clamped to minValue..maxValue.</summary>
		public float value
		{
			get => current;
			set => current = System.Math.Clamp(value, minValue, maxValue);
		}
	}

	public class CanvasScaler : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.SocialPlatforms.Impl { }
