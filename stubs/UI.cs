// Stands in for the Unity engine's UI, event system, TextMeshPro and Cinemachine packages, which
// can't be had here: only what the game's scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
        public float maxValue = 1f;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}

namespace Cinemachine
{
    // Present so that `using Cinemachine;` compiles; the scripts use nothing of it
    public class CinemachineVirtualCamera : MonoBehaviour { }
}
