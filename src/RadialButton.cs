/*
 * Drives one button of a radial menu: hovering turns its circle white and plays the Pressed sound,
 * leaving restores its starting colour unless it is its menu's selection, and a click makes it the
 * selection and restores every unselected button in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RadialButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Image circle;
    public Image icon;
    public Text title;
    public RadialMenu myMenu;
    private Color defaultColor;

	// Use this for initialization
	void Start ()
	{
	    // Start runs after spawnButtons has set the option colour, so that colour is the one later
	    // restored.
	    defaultColor = circle.color;
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        circle.color = Color.white;

        GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Pressed);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (myMenu.selected != this)
            resetColor();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        myMenu.selected = this;
        RadialButton[] buttons = FindObjectsOfType<RadialButton>();
        foreach(RadialButton button in buttons)
        {
            if(button.myMenu.selected != button)
                button.resetColor();
        }
        
    }

    public void resetColor()
    {
        circle.color = defaultColor;
    }
}
