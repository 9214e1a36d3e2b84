/*
 * Keeps one instance reachable through Instance, creates menus as its children at its own
 * position, and closes the menu at child index 0.
 */
using UnityEngine;

public class RadialMenuSpawner : MonoBehaviour
{
    public static RadialMenuSpawner Instance;
    public RadialMenu menuPrefab;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // Only this component is removed; the earlier Instance stays in place.
            Destroy(this);
        }
        else
        {
            Instance = this;
        }
    }

    public void SpawnMenu(RadialMenuInteract interact)
    {
        RadialMenu menuInstance = Instantiate(menuPrefab);
        menuInstance.transform.SetParent(transform, true);
        menuInstance.transform.position = transform.position;
        Debug.Log(menuInstance.transform.position.x + ":" +  menuInstance.transform.position.y + ":" +  menuInstance.transform.position.z);
        menuInstance.spawnButtons(interact);
    }

    /// <summary>
    /// Gets the RadialMenu on the first child and then calls its destroy method.
    /// </summary>
    public void Destroy()
    {
        // Needs a spawned menu present as a child; when there are several, only the first child is
        // closed.
        transform.GetChild(0).GetComponent<RadialMenu>().destroy();
    }
}
