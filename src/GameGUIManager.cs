/*
 * Queues dialog messages and shows them one at a time in a panel with a typewriter effect. It also
 * shows short toasts and refreshes the fame, happiness and energy bars and the day label from
 * GameManager data every frame. AddDialog and ShowDialog only append to Dialogs. The SlowUpdate
 * coroutine polls that queue twice a second and starts SlowShowDialog when no dialog is showing.
 * DisplayingDialog stays true until DialogAdvance runs, which also broadcasts that the dialog is
 * closed so paused components resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// The image and text of one queued dialog. A null Image leaves the panel's current sprite in
/// place.
/// </summary>
public class Dialog {
    public Sprite Image;
    public string Message;

    public Dialog(Sprite image, string message) {
        Image = image;
        Message = message;
    }
}

public class GameGUIManager : MonoBehaviour {

    public float TypingSpeed = 0.01f;

    public List<Dialog> Dialogs = new List<Dialog>();
    public bool DisplayingDialog;
    public Text TextMessage;
    public Image TextImage;
    public GameObject DialogPanel;
    public Image Fame;
    public Image Happiness;
    public Image Energy;
    public AudioClip Typing;
    public AudioSource SFXPlayer;
    
    public Text Date;
    private bool ShowingToast;
    public GameObject ToastPanel;
    public Text ToastMessage;

    // Use this for initialization
    public void Start () {
        // Happiness of exactly 0.5 selects the sad theme, because the test is strictly greater
        // than.
        if (GameManager.Instance.Data.Happiness > 0.5f) {
            GameManager.Instance.BardEventSystem.InvokePlayMusic(BardEnums.MusicTypes.HappyCity);
        } else {
            GameManager.Instance.BardEventSystem.InvokePlayMusic(BardEnums.MusicTypes.SadCity);
        }

        AddListeners();

        StartCoroutine(SlowUpdate());
    }

    public void Update () {
        // Number keys 0 to 4 add a test dialog, raise fame or happiness by 0.1, or switch the time
        // of day through the event system.
        if (Input.GetKeyDown(KeyCode.Alpha0)) {
            Dialogs.Add(new Dialog(null, "This is a test of the typing"));
        }
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            GameManager.Instance.Data.Fame += 0.1f;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            GameManager.Instance.Data.Happiness += 0.1f;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3)) {
            GameManager.Instance.BardEventSystem.InvokeChangeDayTime(true);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4)) {
            GameManager.Instance.BardEventSystem.InvokeChangeDayTime(false);
        }

        UpdateUI();
    }

    public void UpdateUI() {
        Date.text = "Day " + GameManager.Instance.Data.Day;

        // Stats map directly to fill fractions, so a fame of 0.5 fills half the bar.
        Fame.fillAmount = GameManager.Instance.Data.Fame;
        Happiness.fillAmount = GameManager.Instance.Data.Happiness;
        Energy.fillAmount = GameManager.Instance.Data.Energy;
    }

    void OnDestroy() {
        RemoveListeners();
    }

    void AddListeners() {
        GameManager.Instance.BardEventSystem.AddDialog += AddDialog;

        GameManager.Instance.BardEventSystem.AddToast += AddToast;
    }

    void RemoveListeners() {
        GameManager.Instance.BardEventSystem.AddDialog -= AddDialog;

        GameManager.Instance.BardEventSystem.AddToast -= AddToast;
    }

    void AddDialog(Dialog dialog) {

        ShowDialog(dialog.Image, dialog.Message);
    }

    private void AddToast(string message) {
        // A toast that arrives while another is showing is dropped, not queued.
        if (!ShowingToast) {
            StartCoroutine(ShowToastMessage(message));
        }
    }

    private IEnumerator ShowToastMessage(string message) {
        ShowingToast = true;
        GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Toast);
        // The loop body runs once: the panel shows for three seconds, then hides and clears
        // ShowingToast.
        while (ShowingToast) {
            ToastPanel.SetActive(true);
            ToastMessage.text = message;
            yield return new WaitForSeconds(3);
            ToastPanel.SetActive(false);
            ShowingToast = false;
        }
    }

    public void ShowDialog(Sprite image, string message) {
        Dialogs.Add(new Dialog(image, message));
    }

    public IEnumerator SlowUpdate() {
        while (Application.isPlaying) {

            // A new dialog is taken only after DialogAdvance has cleared DisplayingDialog. Dialogs
            // therefore appear in queue order, each after a delay of up to half a second.
            if (!DisplayingDialog) {
                if (Dialogs.Any()) {
                    Dialog dialogMsg = Dialogs.First();
                    Dialogs.Remove(dialogMsg);

                    StartCoroutine(SlowShowDialog(dialogMsg.Image, dialogMsg.Message));
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    public IEnumerator SlowShowDialog(Sprite image, string message) {

        // This is broadcast first, so DialogExchange and NPCMovement pause before typing begins.
        GameManager.Instance.BardEventSystem.InvokeSetDialogState(true);
        Debug.Log("Typing ... " + message);
        DisplayingDialog = true;
        bool isTyping = true;

        SFXPlayer.clip = Typing;
        SFXPlayer.loop = true;
        SFXPlayer.Play();

        DialogPanel.SetActive(true);

        int charId = 0;
        TextMessage.text = string.Empty;

        while (isTyping) {
            // Each character waits between TypingSpeed and twice TypingSpeed, which gives the
            // typing an uneven rhythm.
            yield return new WaitForSeconds(TypingSpeed + Random.Range(0.0f, TypingSpeed));

            // charId runs from 0 to message.Length. For example, "Hi" shows "", "H" and then "Hi",
            // and the loop ends after the third wait.
            string currentMessage = message.Substring(0, charId);
            TextMessage.text = currentMessage;
            if (image != null) {
                TextImage.sprite = image;
            }

            charId++;

            if (charId > message.Length) {
                isTyping = false;
            }
        }

        // The panel stays open after typing ends; only DialogAdvance hides it.
        SFXPlayer.Stop();

    }

    /// <summary>
    /// Closes the dialog and clears DisplayingDialog so SlowUpdate can show the next queued dialog.
    /// </summary>
    public void DialogAdvance() {
        GameManager.Instance.BardEventSystem.InvokeSetDialogState(false);
        DialogPanel.SetActive(false);
        DisplayingDialog = false;
        GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Pressed);
    }
}
