// The engine's part of the start: builds the game's three scenes in code from the project's own
// classes, with blank placeholder art, as the engine would load them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes {
    /// <summary>The buttons of the current scene and what a click on each does.</summary>
    public static readonly Dictionary<GameObject, Action> Buttons = new Dictionary<GameObject, Action>();

    /// <summary>
    /// A song's index sets its ring colour in Village. Its name becomes both the ring title and the
    /// sprite name.
    /// </summary>
    public static readonly string[] Songs = { "PopRock", "Trap", "Serenade", "Chiptune", "Rap", "Latin", "Classical" };

    /// <summary>
    /// These must be registered before Host.Load, which calls a builder by the scene's name.
    /// </summary>
    public static void Register() {
        Host.Register("Menu", Menu);
        Host.Register("Village", Village);
        Host.Register("PlayAgain", PlayAgain);
    }

    public static void Menu() {
        // Manager comes first because it clears Buttons before Title adds Play and Quit.
        Manager(0f);
        Speakers();
        Title(new GameObject("Canvas"), "The Bard");
    }

    public static void Village() {
        // The village starts at happiness 0.4, and the Enums component sits on the manager's
        // object.
        Manager(0.4f).gameObject.AddComponent<Enums>();
        Speakers();

        GameObject player = Make("Bard", new Vector3(0, -5));
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        CharacterMovement walk = player.AddComponent<CharacterMovement>();
        // The footsteps speaker loops a clip named "Footsteps".
        walk.footsteps = Speaker("Footsteps", player, "Footsteps", true);
        GameObject look = Make("Sprite", Vector3.zero, player);
        look.AddComponent<SpriteRenderer>();
        NPCAnimatorScript animator = look.AddComponent<NPCAnimatorScript>();
        // Twelve placeholder frames named Sprites0 to Sprites11 let Status show which frame the
        // animator picked.
        animator.Sprites = new Sprite[12];
        for (int i = 0; i < 12; i++) animator.Sprites[i] = new Sprite { name = "Sprites" + i };

        GameObject ring = Make("RingMenu", Vector3.zero);
        RadialMenuSpawner spawner = ring.AddComponent<RadialMenuSpawner>();
        // Prefabs from Host.Prefab sit outside the scene, for the spawner to copy. When Host.Clone
        // copies one, it remaps references among its parts, so a copied button's circle, icon and
        // title point at the copy's own children.
        spawner.menuPrefab = Host.Prefab("RadialMenu").AddComponent<RadialMenu>();
        spawner.menuPrefab.Pluck = Clip("Pluck");
        GameObject buttonPrefab = Host.Prefab("RadialButton");
        spawner.menuPrefab.buttonPrefab = buttonPrefab.AddComponent<RadialButton>();
        spawner.menuPrefab.buttonPrefab.circle = Make("Circle", Vector3.zero, buttonPrefab).AddComponent<Image>();
        spawner.menuPrefab.buttonPrefab.icon = Make("Icon", Vector3.zero, buttonPrefab).AddComponent<Image>();
        spawner.menuPrefab.buttonPrefab.title = Make("Title", Vector3.zero, buttonPrefab).AddComponent<Text>();
        RadialMenuInteract songs = player.AddComponent<RadialMenuInteract>();
        songs.radialCanvas = ring;
        // There is one option per song. The colour runs from red 0, blue 1 for PopRock (i = 0) to
        // red 6/7 ≈ 0.86, blue 1/7 ≈ 0.14 for Classical (i = 6).
        songs.options = new RadialMenuInteract.Action[Songs.Length];
        for (int i = 0; i < Songs.Length; i++)
            songs.options[i] = new RadialMenuInteract.Action { title = Songs[i], sprite = new Sprite { name = Songs[i] }, color = new Color(i / 7f, 0.5f, 1 - i / 7f) };

        GameObject camera = Make("Main Camera", new Vector3(0, -5, -10));
        // The stub's Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CameraEffect effect = camera.AddComponent<CameraEffect>();
        effect.Pixelate = camera.AddComponent<CC_Pixelate>();
        // The camera starts pixelated at scale 10 with saturation at -50. Wiggle starts off, and
        // Status adds "wiggling" only once it is enabled.
        effect.Pixelate.scale = 10;
        effect.Hue = camera.AddComponent<CC_HueSaturationValue>();
        effect.Hue.saturation = -50;
        camera.AddComponent<CC_Wiggle>().enabled = false;
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        // SmoothFollow's fields are private, so Set fills them by name. A wrong name makes
        // GetField return null and throws.
        Set(follow, "target", player.transform);
        Set(follow, "heightDamping", 5f);

        HUD();

        ThemePlayer theme = Make("ThemePlayer", Vector3.zero).AddComponent<ThemePlayer>();
        theme.SFXPlayer = Speaker("Songs", theme.gameObject);
        // Every public AudioClip field gets a placeholder clip named after the field, so played
        // sounds print under the field's name.
        foreach (FieldInfo field in typeof(ThemePlayer).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(theme, Clip(field.Name));

        VFXListener vfx = Make("VFX", Vector3.zero).AddComponent<VFXListener>();
        // Each effect sits under a hidden object, so it starts inactive.
        vfx.Chiptune = Hidden("ChiptuneVFX", vfx.gameObject).AddComponent<ParticleSystem>();
        vfx.Trap = Hidden("TrapVFX", vfx.gameObject).AddComponent<ParticleSystem>();
        vfx.Serenade = Hidden("SerenadeVFX", vfx.gameObject).AddComponent<ParticleSystem>();
        vfx.Pop = Hidden("PopVFX", vfx.gameObject).AddComponent<ParticleSystem>();

        WeatherSystem weather = Make("Weather", Vector3.zero).AddComponent<WeatherSystem>();
        // The sun and four clouds are children of Weather. Status prints the clouds' x positions
        // whenever the sun is hidden.
        weather.Sun = Make("Sun", new Vector3(8, 8), weather.gameObject);
        weather.Cloud1 = Make("Cloud1", new Vector3(-20, 8), weather.gameObject);
        weather.Cloud2 = Make("Cloud2", new Vector3(-5, 9), weather.gameObject);
        weather.Cloud3 = Make("Cloud3", new Vector3(10, 8), weather.gameObject);
        weather.Cloud4 = Make("Cloud4", new Vector3(22, 9), weather.gameObject);

        SceneEvents intro = Make("Intro", Vector3.zero).AddComponent<SceneEvents>();
        intro.CamSystem = effect;
        intro.CutScene = SceneEvents.CutScenes.Intro;
        // The gate is a bare marker object whose transform serves as the intro's target.
        intro.TransitionTarget = Make("VillageGate", Vector3.zero).transform;
        intro.Player = player.transform;

        GameObject villager = Npc("Villager", new Vector3(2, 0));
        NPCElement listener = villager.AddComponent<NPCElement>();
        // Both moods start hidden. Status lists whichever of them later becomes active.
        listener.EnableWhenAudioGood = Hidden("Happy", villager);
        listener.EnableWhenAudioBad = Hidden("Angry", villager);
        DialogExchange talk = villager.AddComponent<DialogExchange>();
        talk.ReuseLastDialog = true;
        // The indexes 0 and 2 used below depend on this order of adding. 0 is the greeting, which
        // carries a fame reward of 0.1. 1 is a forced performance with no message. 2 is a reply
        // that requires Audio.
        talk.DialogEvents.Add(Exchange(BardEnums.Exchanges.Dialog, "Welcome, bard! Our village has not heard music in years."));
        talk.DialogEvents[0].Rewards.Add(new RewardStruct { Reward = BardEnums.Rewards.Fame, RewardValue = 0.1f });
        talk.DialogEvents.Add(Exchange(BardEnums.Exchanges.ForcedToPlay, null));
        talk.DialogEvents.Add(Exchange(BardEnums.Exchanges.Dialog, "What a tune! You may stay as long as you like."));
        talk.DialogEvents[2].Requirements.Add(new RequirementStruct { Requirement = BardEnums.Requirements.Audio });
        villager.AddComponent<NPCMovement>().rangeLimit = 1;

        // The guard moves with distance 2 and delay 1. The farmer heads for the Well, made as a
        // root object at (6, 3), with XFirst set.
        NPCMoveInLine guard = Npc("Guard", new Vector3(-4, 2)).AddComponent<NPCMoveInLine>();
        guard.distance = 2;
        guard.delay = 1;
        NPCWaypoint farmer = Npc("Farmer", new Vector3(3, -3)).AddComponent<NPCWaypoint>();
        farmer.target = Make("Well", new Vector3(6, 3));
        farmer.delay = 1;
        farmer.XFirst = true;

        GameObject portal = Make("Portal", new Vector3(-3, 0));
        // Stub physics sends OnTriggerEnter2D when a body that has a collider moves into this box.
        // The box's default size of 1 spans x -3.5 to -2.5 and y -0.5 to 0.5.
        portal.AddComponent<BoxCollider2D>().isTrigger = true;
        portal.AddComponent<Teleporter>().Target = Make("PortalExit", new Vector3(-3, 6)).transform;

        // The flags go north, east, south, west. This path tile at (1, 2) can be entered from
        // every side but north, and the barrier from none.
        Tile(1, 2, TileElement.TileTypes.Path, false, true, true, true);
        Tile(2, 2, TileElement.TileTypes.Grass, true, false, true, false);
        Tile(4, 4, TileElement.TileTypes.Barrier, false, false, false, false);

        GameObject lamp = Make("Lamp", new Vector3(5, 1));
        // The light sits on the lamp object itself.
        lamp.AddComponent<FadeLight>().lightToDim = lamp.AddComponent<Light>();
        Make("Windmill", new Vector3(-6, 5)).AddComponent<RotateObject>();
        Make("Cart", new Vector3(0, -2)).AddComponent<TranslateObject>();
    }

    public static void PlayAgain() {
        Manager(0f);
        Speakers();
        GameObject canvas = new GameObject("Canvas");
        GameObject words = Make("GameOver", Vector3.zero, canvas);
        words.AddComponent<Text>().text = "The village fell silent. Try again?";
        // The text is set before the Typewriter is added, with 0.05 s between steps.
        words.AddComponent<Typewriter>().delay = 0.05f;
        Title(canvas, "Play again");
    }

    /// <summary>
    /// Clears Buttons, then gives the manager its SceneData and BardEvents on the same object, with
    /// happiness as the start value.
    /// </summary>
    static GameManager Manager(float happiness) {
        Buttons.Clear();
        GameObject g = new GameObject("GameManager");
        GameManager manager = g.AddComponent<GameManager>();
        manager.Data = g.AddComponent<SceneData>();
        manager.Data.Happiness = happiness;
        manager.BardEventSystem = g.AddComponent<BardEvents>();
        return manager;
    }

    static void Speakers() {
        GameObject g = new GameObject("AudioManager");
        AudioManager audio = g.AddComponent<AudioManager>();
        // GetFields returns public fields only. Every public AudioClip field gets a clip named
        // after the field.
        foreach (FieldInfo field in typeof(AudioManager).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(audio, Clip(field.Name));
        // Music loops and starts without a clip. The SFX speaker neither loops nor has a clip.
        audio.MusicPlayer = Speaker("Music", g, null, true);
        audio.SFXPlayer = Speaker("SFX", g);
    }

    static void Title(GameObject canvas, string title) {
        MenuGUI menu = canvas.AddComponent<MenuGUI>();
        // Title, Panel and Background are made as root objects, not children of the canvas. The
        // buttons hang under Panel.
        menu.Title = new GameObject("Title", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        menu.Title.text = title;
        menu.Panel = new GameObject("Panel", typeof(RectTransform));
        menu.BackgroundPanel = new GameObject("Background", typeof(RectTransform), typeof(Image));
        // The lambda captures this menu, so Play starts Village through the same MenuGUI.
        Button("Play", menu.Panel, () => menu.Start("Village"));
        Button("Quit", menu.Panel, menu.Quit);
    }

    static void HUD() {
        GameObject canvas = new GameObject("HUD");
        GameGUIManager gui = canvas.AddComponent<GameGUIManager>();
        gui.Date = Make("Date", Vector3.zero, canvas).AddComponent<Text>();
        gui.Fame = Make("Fame", Vector3.zero, canvas).AddComponent<Image>();
        gui.Happiness = Make("Happiness", Vector3.zero, canvas).AddComponent<Image>();
        gui.Energy = Make("Energy", Vector3.zero, canvas).AddComponent<Image>();
        gui.DialogPanel = Hidden("DialogBox", canvas);
        gui.TextMessage = Make("Message", Vector3.zero, gui.DialogPanel).AddComponent<Text>();
        gui.TextImage = Make("Portrait", Vector3.zero, gui.DialogPanel).AddComponent<Image>();
        // Next sits inside the hidden DialogBox. Program.Click skips inactive buttons, so it fires
        // only while the dialog is shown.
        Button("Next", gui.DialogPanel, gui.DialogAdvance);
        gui.ToastPanel = Hidden("Toast", canvas);
        gui.ToastMessage = Make("ToastText", Vector3.zero, gui.ToastPanel).AddComponent<Text>();
        gui.Typing = Clip("Typing");
        gui.SFXPlayer = Speaker("Typing", canvas);
    }

    static GameObject Npc(string name, Vector3 position) {
        GameObject npc = Make(name, position);
        npc.AddComponent<Rigidbody2D>();
        npc.AddComponent<BoxCollider2D>();
        return npc;
    }

    static EventStruct Exchange(BardEnums.Exchanges kind, string message) {
        return new EventStruct { Exchange = new ExchangeStruct { Exchange = kind, DialogMessage = message } };
    }

    /// <summary>The tile's sides are set before it wakes, as the engine loads them.</summary>
    static void Tile(int x, int y, TileElement.TileTypes type, bool n, bool e, bool s, bool w) {
        // Host.Wake skips inactive objects, so the tile's Awake waits until SetActive(true) at the
        // end. By then X, Y, the type and the sides are filled.
        GameObject g = Hidden("Tile" + x + "_" + y, null);
        g.transform.position = new Vector3(x, y);
        TileElement tile = g.AddComponent<TileElement>();
        tile.X = x;
        tile.Y = y;
        tile.TileType = type;
        tile.EnterN = n;
        tile.EnterE = e;
        tile.EnterS = s;
        tile.EnterW = w;
        g.SetActive(true);
    }

    static void Button(string name, GameObject parent, Action click) {
        GameObject button = Make(name, Vector3.zero, parent);
        button.AddComponent<Text>().text = name;
        // The indexer replaces any earlier action for the same object instead of throwing.
        Buttons[button] = click;
    }

    static GameObject Make(string name, Vector3 position, GameObject parent = null) {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the root. Passing false keeps the local values, so
        // the position below is relative to the parent, or world for a root.
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Hidden(string name, GameObject parent) {
        GameObject g = Make(name, Vector3.zero, parent);
        g.SetActive(false);
        return g;
    }

    static AudioSource Speaker(string name, GameObject parent, string clip = null, bool loop = false) {
        AudioSource speaker = Make(name, Vector3.zero, parent).AddComponent<AudioSource>();
        // A clip is made only when a name is given. Otherwise the speaker stays silent until one
        // is assigned.
        speaker.clip = clip == null ? null : Clip(clip);
        speaker.loop = loop;
        return speaker;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>Fills a serialized private field, as the engine does when it loads a scene.</summary>
    static void Set(object target, string field, object value) {
        // Only non-public instance fields are searched. A public or misspelt field gives a null
        // FieldInfo and a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
