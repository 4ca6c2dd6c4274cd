// The host's part, which Unity would do: builds the menu scene in code from the real scripts, with
// their fields wired as the inspector would, loads it, passes each typed click on as a button would
// and prints the screen. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>The scene's objects by name; where two share a name, the last made.</summary>
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Each console line is one click in the form Send takes. The loop checks between lines and
    /// stops at end of input or once Application.Quit has raised quitting, so the click that quits
    /// is still printed.
    /// </summary>
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Load();
        Engine.Run(1);
        Show(Objects["Canvas"], "");
        for (string line; !quit && (line = Console.ReadLine()) != null;) Click(line);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return Objects[name] = gameObject;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Bar(string name, GameObject parent)
    {
        var bar = Make(name, parent).AddComponent<Image>();
        bar.fillAmount = 0;
        return bar;
    }

    public static void Load()
    {
        Objects.Clear();
        // The canvas is built inactive; Engine.Load at the end activates it, firing OnEnable, once
        // every field is set.
        var canvas = Make("Canvas", null, false);
        var mainUtillObject = Make("MainUtill", canvas);
        var mainMenu = Make("MainMenu", canvas);
        var vehicleSelection = Make("VehicleSelection", canvas, false);
        var levelSelection = Make("LevelSelection", canvas, false);
        var settingDialog = Make("Setting", canvas, false);
        var exit = Make("Exit", canvas, false);
        Make("Yes", exit);
        var insufficient = Make("Insufficient", canvas, false);
        var blackScreen = Make("BlackScreen", canvas);
        blackScreen.AddComponent<Image>();

        var mainUtill = mainUtillObject.AddComponent<MainUtill>();
        mainUtill.AS = mainUtillObject.AddComponent<AudioSource>();
        mainUtill.ACC = new[] { new AudioClip { name = "click" }, new AudioClip { name = "buy" } };
        mainUtill.Setting = settingDialog;
        mainUtill.Exit = exit;
        mainUtill.BlackScreen = blackScreen;

        // The setting script sits on the same object as MainUtill, so a click sent to MainUtill
        // reaches both scripts: SendMessage calls the method on every script of the object.
        var settings = mainUtillObject.AddComponent<setting>();
        settings.SoundOn = Make("SoundOn", settingDialog, false);
        settings.SoundOf = Make("SoundOf", settingDialog);
        settings.OnClickUI = Make("UIButton", settingDialog);
        settings.OnClickSteering = Make("SteeringButton", settingDialog);
        settings.OnClickTilt = Make("TiltButton", settingDialog);
        settings.UITick = Make("UITick", settingDialog, false);
        settings.SteeringTick = Make("SteeringTick", settingDialog, false);
        settings.TiltTick = Make("TiltTick", settingDialog, false);

        var panal = mainMenu.AddComponent<PanalController>();
        panal.Current = mainMenu;
        panal.Next = vehicleSelection;
        panal.BlackScreen = blackScreen;

        var vehicles = vehicleSelection.AddComponent<VehicalSelection>();
        vehicles.Current = vehicleSelection;
        vehicles.Next = levelSelection;
        vehicles.Back = mainMenu;
        vehicles.BlackScreen = blackScreen;
        vehicles.insufficent = insufficient;
        // Only Coach, at index 0, starts active. The same index picks the price and stats below,
        // so Sleeper at index 5 costs 2000 and has speed 0.9.
        vehicles.Busues = new[] { "Coach", "CityBus", "SchoolBus", "DoubleDecker", "Tourer", "Sleeper" }
            .Select((name, i) => Make(name, vehicleSelection, i == 0)).ToArray();
        vehicles.VehicalPrices = new[] { 0, 100, 250, 500, 1000, 2000 };
        vehicles.SpeedArr = new[] { 0.4f, 0.5f, 0.55f, 0.6f, 0.75f, 0.9f };
        vehicles.ACCArr = new[] { 0.3f, 0.45f, 0.5f, 0.55f, 0.7f, 0.85f };
        vehicles.HandArr = new[] { 0.6f, 0.5f, 0.65f, 0.4f, 0.7f, 0.8f };
        vehicles.PowerArr = new[] { 0.35f, 0.5f, 0.55f, 0.8f, 0.7f, 0.95f };
        vehicles.Speed = Bar("Speed", vehicleSelection);
        vehicles.Acceleration = Bar("Acceleration", vehicleSelection);
        vehicles.Hand = Bar("Handling", vehicleSelection);
        vehicles.Power = Bar("Power", vehicleSelection);
        vehicles.userCoin = Label("Coins", vehicleSelection, "");
        vehicles.priceTxt = Label("Price", vehicleSelection, "0");
        vehicles.Lock = Make("Lock", vehicleSelection, false);
        vehicles.UnlockBtn = Make("UnlockBtn", vehicleSelection, false);

        var levels = levelSelection.AddComponent<LevelSelection>();
        levels.Current = levelSelection;
        levels.Back = vehicleSelection;
        levels.BlackScreen = blackScreen;
        levels.Panel1 = Make("Panel1", levelSelection);
        levels.Panel2 = Make("Panel2", levelSelection, false);
        // Mission0 to Mission9 go on Panel1, and Mission10 to Mission19 on the hidden Panel2. Each
        // button has its label as child 0, showing i + 1, and its lock icon as child 1.
        levels.Buttons = Enumerable.Range(0, 20).Select(i =>
        {
            var button = Make("Mission" + i, i < 10 ? levels.Panel1 : levels.Panel2);
            button.AddComponent<Button>();
            Label("Label", button, (i + 1).ToString());
            Make("LockIcon", button);
            return button;
        }).ToArray();
        levels.loading = Make("Loading", levelSelection, false);
        levels.userCoin = Label("Coins", levelSelection, "");

        Engine.Load(canvas);
    }

    /// <summary>Sends one typed click, "object method [argument]", as the button would.</summary>
    public static void Send(string line)
    {
        // A third word that names an object is passed as that GameObject, otherwise as text:
        // "Setting" sends the dialog, while "13" sends the string 13. Any later words are dropped.
        // A line with fewer than two words, or naming an unknown object, sends nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2 || !Objects.TryGetValue(words[0], out var target))
            Console.WriteLine("No such object to click: " + line);
        else
            target.SendMessage(words[1], words.Length < 3 ? null : Objects.TryGetValue(words[2], out var argument) ? argument : words[2]);
    }

    /// <summary>
    /// A full second of frames lets whatever the click starts settle before the screen is printed.
    /// </summary>
    public static void Click(string line)
    {
        Send(line);
        Engine.Run(1);
        Show(Objects["Canvas"], "");
    }

    /// <summary>Prints each active object under its parent, with what it shows.</summary>
    static void Show(GameObject gameObject, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!gameObject.activeSelf) return;
        var text = gameObject.GetComponent<Text>();
        var image = gameObject.GetComponent<Image>();
        var button = gameObject.GetComponent<Button>();
        Console.WriteLine(indent + gameObject.name
            + (text != null ? $" \"{text.text}\"" : "")
            + (image != null && image.fillAmount != 1 ? $" fill {image.fillAmount:0.00}" : "")
            + (image != null && image.color.a != 1 ? $" alpha {image.color.a:0.00}" : "")
            + (button != null && !button.enabled ? " (off)" : "")
            + (gameObject.transform.localScale.x != 1 ? $" scale {gameObject.transform.localScale.x:0.00}" : ""));
        for (int i = 0; i < gameObject.transform.childCount; i++) Show(gameObject.transform.GetChild(i).gameObject, indent + "  ");
    }
}
