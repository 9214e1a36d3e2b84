// Stand-in for the engine (Unity), not the engine: UI text and images, pointer handlers and scene
// loading through the scene builders that the host registered.
namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Image : Graphic {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }

    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement {
    /// <summary>Both loads happen at the end of the frame.</summary>
    public static class SceneManager {
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;

        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}
