// Stand-in for the Unity engine, not Unity itself: the UI, scene, event-system, events and ads namespaces that the
// scripts use. Nothing is drawn; the components keep their state. Events and Advertisements hold one empty class each.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float v;
        public float value { get => v; set => v = value < 0 ? 0 : value > 1 ? 1 : value; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.LoadScene(sceneName, operation);
            return operation;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject => null;

        void OnEnable() => current = this;

        // Nothing is drawn, so no UI element is ever under a finger.
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}

namespace UnityEngine.Advertisements
{
    public class Advertisement { }
}
