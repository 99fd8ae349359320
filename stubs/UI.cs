// Stand-in for Unity's UI (Text, Slider), EventSystems (EventSystem.current and
// IsPointerOverGameObject, true while the pointer is over a sprite) and SceneManagement (LoadScene
// runs a scene builder the host registered, at the end of the frame).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public float maxValue = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() { current = this; }

        public bool IsPointerOverGameObject() => Host.PointerOverSprite();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }
    }
}
