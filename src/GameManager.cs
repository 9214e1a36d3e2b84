/*
 * Keeps one GameManager instance holding the shared scene data and the event hub; any second
 * instance destroys its own game object. CheckHappiness loads DeathScene once happiness is zero or
 * below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static GameManager Instance;
    public SceneData Data;
    public BardEvents BardEventSystem;
    public string DeathScene = "PlayAgain";

    void Awake() {
        if (Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }

        Application.runInBackground = true;

        Instance = this;
    }

    public void CheckHappiness() {
        if (Data.Happiness <= 0) {
            SceneManager.LoadScene(DeathScene);
        }
    }
}
