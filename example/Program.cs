// The start: does the engine's part. It loads the menu, runs the frame loop, takes keys, waits and
// clicks from standard input, one a line, and after each prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Scenes.Register();
        Host.Load("Menu");
        // One frame runs before the first status, so every behaviour of the menu has had its Start
        // call.
        Host.Step();
        Status();
        string line;
        // Each non-blank line is echoed after "> ", run as one command, then followed by a status
        // print. The loop stops when Host.Quitted turns true or standard input ends.
        while (!Host.Quitted && (line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // The second word gives the seconds to hold a key or to wait. It is read with the
            // invariant culture, so "0.5" parses the same on every machine. A missing or
            // unreadable value gives 0.2 s, which Host.Run turns into 6 frames.
            float seconds = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 0.2f;
            if (words[0] == "wait") {
                Host.Run(seconds);
            } else if (words[0] == "click" && words.Length > 1) {
                Click(words[1]);
                // A click only calls the handlers. Two more frames let new behaviours start and
                // update on what the click changed before Status prints.
                Host.Run(2 * Host.FrameTime);
            } else if (Enum.TryParse(words[0], out KeyCode key)) {
                Host.Hold(key);
                Host.Run(seconds);
                Host.Release(key);
            } else {
                Console.WriteLine("commands: W A S D Return Space Alpha0..Alpha4 [seconds], wait SECONDS, click NAME");
                // An unknown command prints only the help line and skips the status print.
                continue;
            }
            Status();
        }
    }

    /// <summary>Points at a shown button and clicks it: a menu or dialog button, or a song in the ring menu.</summary>
    public static void Click(string name) {
        // Only buttons that are active in the hierarchy and carry that exact name fire, and every
        // match fires. The list is copied first because a handler that builds a scene clears
        // Scenes.Buttons.
        foreach (var button in Scenes.Buttons.Where(b => b.Key && b.Key.activeInHierarchy && b.Key.name == name).ToList()) button.Value();
        // Ring songs are matched by their title text and get hover, click and leave in turn, as a
        // pointer would give them. The event data is passed as null.
        foreach (RadialButton song in UnityEngine.Object.FindObjectsOfType<RadialButton>().Where(b => b.title.text == name)) {
            song.OnPointerEnter(null);
            song.OnPointerClick(null);
            song.OnPointerExit(null);
        }
    }

    /// <summary>
    /// Prints the scene name and game time, then one or more lines for each kind of object that is
    /// present. Each lookup returns null when nothing of that type exists, and that section is
    /// skipped.
    /// </summary>
    static void Status() {
        Console.WriteLine($"[{Host.Scene} {Time.time:0.00}s]");
        MenuGUI menu = Find<MenuGUI>();
        if (menu) Console.WriteLine($"  title \"{menu.Title.text}\" scale {menu.Title.transform.localScale}, panel scale {menu.Panel.transform.localScale}, buttons Play Quit");
        Typewriter words = Find<Typewriter>();
        if (words) Console.WriteLine($"  text \"{words.textBox.text}\"");
        CharacterMovement player = Find<CharacterMovement>();
        if (player) {
            // The sprite's name shows which animation frame is drawn. The ?. prints nothing when
            // no sprite is set.
            Console.WriteLine($"  player {(Vector2)player.transform.position} facing {player.Direction}{(player.IsWalking ? " walking" : "")}, sprite {player.GetComponentInChildren<SpriteRenderer>().sprite?.name}");
            // Every Rigidbody2D except the player's counts as an NPC.
            Console.WriteLine("  NPCs " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.gameObject != player.gameObject).Select(b => b.name + " " + b.position)));
        }
        GameGUIManager gui = Find<GameGUIManager>();
        if (gui) {
            Console.WriteLine($"  {gui.Date.text}, fame {gui.Fame.fillAmount:0.00}, happiness {gui.Happiness.fillAmount:0.00}, energy {gui.Energy.fillAmount:0.00}");
            if (gui.DialogPanel.activeSelf) Console.WriteLine($"  dialog \"{gui.TextMessage.text}\" [Next]");
            if (gui.ToastPanel.activeSelf) Console.WriteLine($"  toast \"{gui.ToastMessage.text}\"");
        }
        AudioManager audio = Find<AudioManager>();
        if (audio) Console.WriteLine($"  music {audio.MusicPlayer.clip?.name} {(audio.MusicPlayer.isPlaying ? "playing" : "paused")}");
        WeatherSystem weather = Find<WeatherSystem>();
        if (weather) Console.WriteLine(weather.Sun.activeSelf ? "  weather sun" : $"  weather clouds at x {weather.Cloud1.transform.position.x:0.0} {weather.Cloud2.transform.position.x:0.0} {weather.Cloud3.transform.position.x:0.0} {weather.Cloud4.transform.position.x:0.0}");
        CameraEffect effect = Find<CameraEffect>();
        if (effect) Console.WriteLine($"  camera pixelate {effect.Pixelate.scale:0}, hue {effect.Hue.hue:0}, saturation {effect.Hue.saturation:0}, value {effect.Hue.value:0}{(effect.GetComponent<CC_Wiggle>().enabled ? ", wiggling" : "")}");
        RadialButton[] songs = UnityEngine.Object.FindObjectsOfType<RadialButton>();
        // The ring's selected song is shown in brackets.
        if (songs.Length > 0) Console.WriteLine("  ring " + string.Join(" ", songs.Select(b => b.myMenu.selected == b ? "[" + b.title.text + "]" : b.title.text)));
        // Lists the names of the particle systems found, then each NPC mood object that is active,
        // labelled with its parent's name, for example "Villager Happy".
        var shown = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Select(p => p.name)
            .Concat(UnityEngine.Object.FindObjectsOfType<NPCElement>().SelectMany(n => new[] { n.EnableWhenAudioGood, n.EnableWhenAudioBad }).Where(g => g.activeSelf).Select(g => g.transform.parent.name + " " + g.name));
        if (shown.Any()) Console.WriteLine("  shown " + string.Join(", ", shown));
    }

    /// <summary>
    /// Gives the first object of the type found, or null.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
