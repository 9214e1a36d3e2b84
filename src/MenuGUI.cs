/*
 * Animates the main menu and handles its buttons. The title and panel get endless ping-pong scale
 * and tilt tweens, and menu music starts. Quit and Start(level) play the pressed sound, then quit
 * or load the named scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuGUI : MonoBehaviour {
    public Text Title;
    public GameObject Panel;
    public GameObject BackgroundPanel;

    // Use this for initialization
    public void Start() {
        RectTransform RectComponent = Title.GetComponent<RectTransform>();
        // Each ping-pong tween returns to its start and repeats, so the title keeps pulsing
        // between normal and double size.
        LeanTween.scale(RectComponent, new Vector3(2, 2, 2), 1f).loopType = LeanTweenType.pingPong;
        LeanTween.rotate(RectComponent, new Vector3(15, 0, 0), 1f).loopType = LeanTweenType.pingPong;

        LeanTween.scale(Panel, new Vector3(0.8f, 0.8f, 0.8f), 1f).loopType = LeanTweenType.pingPong;
        LeanTween.rotate(Panel, new Vector3(0f, 0f, -5), 1f).loopType = LeanTweenType.pingPong;

        GameManager.Instance.BardEventSystem.InvokePlayMusic(BardEnums.MusicTypes.Menu);
    }

    public void Quit() {
        GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Pressed);
        Application.Quit();
    }

    public void Start(string level) {
        GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Pressed);
        SceneManager.LoadSceneAsync(level);
    }
}
