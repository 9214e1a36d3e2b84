/*
 * Opens and closes a radial menu with the space key, keeping the open state in pressed so each
 * press toggles. The AddForceToPlay event can also open it, but only while it is closed. Opening
 * goes through the spawner's Instance, closing through the spawner on radialCanvas.
 */
using UnityEngine;

public class RadialMenuInteract : MonoBehaviour
{
    public GameObject radialCanvas;
    public Action[] options;
    private bool pressed;

    /// <summary>
    /// Serializable so the options array can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    public class Action
    {
        public Color color;
        public Sprite sprite;
        public string title;
    }

    // Use this for initialization
    void Start ()
	{
	    pressed = false;
        AddListeners();
    }

    void OnDestroy()
    {
        // Unsubscribing stops the event from calling into a destroyed object.
        RemoveListeners();
    }

    private void AddListeners()
    {
        GameManager.Instance.BardEventSystem.AddForceToPlay += AddForceToPlay;
    }

    private void RemoveListeners()
    {
        GameManager.Instance.BardEventSystem.AddForceToPlay -= AddForceToPlay;
    }

    private void AddForceToPlay()
    {
        if (!pressed)
        {
            Pressed();
        }
    }

    // Update is called once per frame
    void Update ()
	{
	    if (Input.GetKeyDown("space") && !pressed)
	    {
	        Pressed();
	    }
	    else if (Input.GetKeyDown("space") && pressed)
	    {
	        Released();
	    }
	}

    void Released()
    {
        radialCanvas.GetComponent<RadialMenuSpawner>().Destroy();
        Debug.Log(name + ":Released");

        pressed = false;
    }

    void Pressed()
    {
        Debug.Log(name + ":Pressed");
        RadialMenuSpawner.Instance.SpawnMenu(this);
        pressed = true;
    }
}
