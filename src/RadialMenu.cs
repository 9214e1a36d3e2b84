/*
 * Lays out one button per option in a circle around the menu and, on closing, turns the selected
 * button's title into a theme sound request. A click on a RadialButton sets selected; destroy then
 * plays the local pluck, maps the title to an audio type and removes the menu along with its
 * buttons.
 */
using UnityEngine;

public class RadialMenu : MonoBehaviour
{
    public RadialButton buttonPrefab;
    public RadialButton selected;
    public AudioClip Pluck;

    public void spawnButtons(RadialMenuInteract interact)
    {
        for (int i = 0; i < interact.options.Length; i++)
        {
            RadialButton button = Instantiate(buttonPrefab);
            // Passing false keeps the prefab's local layout relative to the menu rather than its
            // world placement.
            button.transform.SetParent(transform, false);
            // Options are spaced evenly by angle; with four options, i = 1 gives π/2, so sin and
            // cos place that button at (250, 0), to the right of the first at (0, 250), going
            // clockwise.
            float angle = Mathf.PI * 2 / interact.options.Length * i;

            float x = Mathf.Sin(angle);
            float y = Mathf.Cos(angle);
            button.transform.localPosition = new Vector3(x, y, 0) * 250;
            button.circle.color = interact.options[i].color;
            button.icon.sprite = interact.options[i].sprite;
            button.title.text = interact.options[i].title;
            button.myMenu = this;
        }
    }

    public void destroy()
    {
        if (selected)
        {
            Debug.Log(selected.title.text);

            // Create a temporary game object for the SFX.
            GameObject sfx = new GameObject("Sound Effect");

            // Attach an audio source component
            AudioSource aSource = sfx.AddComponent<AudioSource>();

            // Assign the default sound
            aSource.clip = Pluck;

            // Play it!
            aSource.Play();

            // Destroy it after one second.
            Destroy(sfx, 1f);

            // Titles must match exactly; a title not listed here plays no theme, though the pluck
            // has already started.
            switch (selected.title.text)
            {
                case "PopRock":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Pop);
                    break;
                case "Trap":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Trap);
                    break;
                case "Serenade":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Serenade);
                    break;
                case "Chiptune":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Chiptune);
                    break;
                case "Rap":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Rap);
                    break;
                case "Latin":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Latin);
                    break;
                case "Classical":
                    GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Classical);
                    break;
                default: break;
            }
        }
        // Destroying the menu object also removes its child buttons; the sound object has no
        // parent, so it outlives the menu.
        Destroy(gameObject);
    }
}
