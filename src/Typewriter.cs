/*
 * Reveals the Text component's starting text one character at a time, playing the Pressed sound
 * for each character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Typewriter : MonoBehaviour
{
    public Text textBox;
    private string _dialogue;
    public float delay;

    void Start()
    {
        // Replaces any textBox assigned in the Inspector with this object's own Text.
        textBox = GetComponent<Text>();
        _dialogue = textBox.text;
        textBox.text = string.Empty;
        StartCoroutine(TypeText());
    }

    public IEnumerator TypeText() {
        foreach(char letter in _dialogue)
        {
            textBox.text += letter;

            GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Pressed);
            yield return new WaitForSeconds(delay);
        }
    }
}
