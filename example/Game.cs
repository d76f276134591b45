// The host's part of the game: builds the four scenes with the real scripts, then plays frames from typed lines.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

// Builds each scene by attaching the game's scripts to named objects and wiring their fields, then
// drives the engine from console lines until Application.Quit sets Engine.Quit or input runs out.
// Load hands Build to the engine, which calls it on every scene load, including loads a script
// asks for later through SceneManager. Build first resets the static Buttons, Player, Camera and
// Text, then makes the menu for scene 0, the level for scene 1 and the ending for any other
// number. Each line either clicks a named button, which runs its handlers and then one frame, or
// holds keys for a count of frames. The state printed after each line reads those same statics.
Game.Load(0);
for (string line; !Engine.Quit && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A line needs two words: "click play" clicks, and "d+w 10" holds d and w for ten frames; a
    // lone word or a blank line is skipped.
    if (words.Length < 2) continue;
    if (words[0] == "click") Game.Click(words[1]);
    else Game.Hold(words[0], int.Parse(words[1]));
    // Outside the level Player, Camera and Text are null, so these parts print as empty.
    Console.WriteLine($"scene {Engine.Scene} at {Engine.Now:0.00}: player {Game.Player?.transform.position} camera {Game.Camera?.transform.position} text \"{Game.Text?.text}\"");
}

public static class Game
{
    /// <summary>
    /// Maps a button name to the object whose activeSelf decides whether a click counts, and to the
    /// combined handlers the click runs; Build refills it for each scene.
    /// </summary>
    public static readonly Dictionary<string, (GameObject shows, Action click)> Buttons = new();
    public static GameObject Player, Camera;
    public static TextMeshProUGUI Text;

    /// <summary>
    /// Engine.Build has to be set before the first Engine.Load; later loads reuse it.
    /// </summary>
    public static void Load(int scene)
    {
        Engine.Build = Build;
        Engine.Load(scene);
    }

    // Holds the keys ("d", "d+w", "-" for none) for so many frames.
    public static void Hold(string keys, int frames)
    {
        // Split turns "d+w" into {"d", "w"}, and "-" becomes a set holding just "-".
        Engine.Keys = new(keys.Split('+'));
        for (int f = 0; f < frames; f++) Engine.Frame();
        // Keys are released after the last frame, so nothing stays held between lines.
        Engine.Keys.Clear();
    }

    // A click takes a frame; a hidden button can't be clicked.
    public static void Click(string name)
    {
        // An unknown name, or a button on a hidden object, only prints a message; in the menu,
        // play is refused while Canvas1 is hidden, as it is after options.
        if (Buttons.TryGetValue(name, out var button) && button.shows.activeSelf)
        {
            button.click();
            // This frame lets a scene change happen: SceneManager.LoadScene only sets
            // Engine.Pending, and Engine.Frame loads it at the frame's end.
            Hold("-", 1);
        }
        else Console.WriteLine($"no {name} button to click");
    }

    static void Build(int scene)
    {
        // Clearing first keeps a scene from seeing the buttons or objects of the one before; the
        // menu and ending scenes leave Player, Camera and Text null.
        Buttons.Clear();
        Player = Camera = null;
        Text = null;
        // In the level the Scenemanager lives on the DarkEnd trigger at x 48, so that trigger's
        // messages reach it; in other scenes it sits on a plain object.
        var sm = scene == 1 ? Trigger<Scenemanager>("DarkEnd", 48) : New("SceneManager").AddComponent<Scenemanager>();
        if (scene == 0)
        {
            var audio = Audio(New("Camera"));
            sm.Canvas1 = New("Canvas1");
            sm.Canvas2 = New("Canvas2", false);
            // The cast gives the first method group a delegate type, so + can combine it with the
            // click sound; the handlers run in the order they were added.
            Buttons["play"] = (sm.Canvas1, (Action)sm.Play + audio.ButtonClick);
            Buttons["exit"] = (sm.Canvas1, (Action)sm.Exit + audio.ButtonClick);
            Buttons["options"] = (sm.Canvas1, (Action)sm.SwitchCanvas + audio.ButtonClick);
            Buttons["back"] = (sm.Canvas2, (Action)sm.SwitchCanvasBack + audio.ButtonClick);
        }
        else if (scene != 1)
        {
            var end = New("Ending").AddComponent<BeginEnd>();
            end.Tecka1 = New("Tecka1", false);
            end.Tecka2 = New("Tecka2", false);
            end.Tecka3 = New("Tecka3", false);
            end.SM = sm.gameObject;
        }
        else Level(sm);
    }

    static void Level(Scenemanager sm)
    {
        // The player's centre at y 0.5 and its default 1 x 1 box rest it on the ground's top at y
        // 0: Physics snaps a falling body to -0.5 + (1 + 1) / 2 = 0.5.
        Player = New("Player");
        Player.tag = "Player";
        Player.transform.position = new(0, 0.5f, 0);
        var move = Player.AddComponent<MovementMain>();
        // The player gets the only Rigidbody2D, so it is the only body that falls, and every
        // trigger pair the engine reports includes it.
        move.rb = Player.AddComponent<Rigidbody2D>();
        move.Anim = Player.AddComponent<Animator>();
        Player.AddComponent<Collider2D>();
        move.MovementSpeed = 5;
        move.Jump = 300;

        var ground = New("Ground");
        ground.tag = "Ground";
        ground.transform.position = new(20, -0.5f, 0);
        // The solid ground is 100 wide and centred at x 20, so it covers x -30 to 70.
        ground.AddComponent<Collider2D>().size = new(100, 1, 0);
        // This taller trigger reaches y 0.1, so the standing player overlaps it (gap 1 < 1.1) and
        // leaves it once its centre rises above 0.6; that gives enter and exit messages on landing
        // and takeoff.
        var feet = ground.AddComponent<Collider2D>();
        feet.isTrigger = true;
        feet.size = new(100, 1.2f, 0);

        Camera = New("Camera");
        Camera.transform.position = new(0, 2.5f, -10);
        var cam = Camera.AddComponent<CameraMove>();
        cam.PlayerTransform = Player.transform;
        cam.Y = 2;
        cam.Z = -10;
        var audio = Audio(Camera);
        audio.AC1 = Clip("AC1");
        audio.AC2 = Clip("AC2");
        audio.AC3 = Clip("AC3");
        audio.AC4 = Clip("AC4");
        audio.AC5 = Clip("AC5");
        audio.Jump = Clip("Jump");
        move.AS = Camera;

        var dm = New("DialogueManager");
        var dialogue = dm.AddComponent<Dialogue>();
        // Text is the same component the dialogue types into, so the console loop and the tests
        // read its text.
        Text = dialogue.textDisplay = dm.AddComponent<TextMeshProUGUI>();
        dialogue.sentences = new[] { "Who are you?", "I am what waits.", "Go on, then." };
        dialogue.voice1 = "What is happening?";
        dialogue.voiceCoin = "A coin lies ahead.";
        dialogue.voiceMustKill = "I must kill it.";
        dialogue.voiceMustMaybeIShouldTurnBack = "Maybe I should turn back.";
        dialogue.voiceWTH = "What the hell?";
        dialogue.typingSpeed = 0.04f;
        dialogue.TimesToClick = 3;
        dialogue.ContinueButton = New("Continue", false);
        // Continue starts hidden; a click runs these five handlers in this order.
        Buttons["continue"] = (dialogue.ContinueButton, (Action)dialogue.NextScene + dialogue.ClickCount + audio.ButtonClick + cam.ShakeFromButton + cam.CameraFocusBack);

        // Trigger boxes are 2 wide and the player is 1 wide, so a box at x 6 overlaps the player
        // for x between 4.5 and 7.5.
        var cut = Trigger<CutSceneScript1>("CutScene", 6);
        cut.Player = Player;
        cut.DarkCape = New("DarkCape");
        cut.DCAnim = cut.DarkCape.AddComponent<Animator>();
        cut.DialogueManager = dm;
        cut.DurationOfCutscene = 1;
        cut.CutsceneNotDone = true;
        dialogue.CutSceneScript = cut.gameObject;

        var feel = Trigger<ChangeFeel1>("ChangeFeel", 12);
        feel.AM = feel.MainCam = Camera;
        feel.DialogM = dm;
        feel.Light1 = Lamp("Light1");
        feel.Light2 = Lamp("Light2");
        feel.Light3 = Lamp("Light3");
        feel.Clr = new(1, 0.2f, 0.2f);
        feel.Clr2 = new(1, 1, 0.8f);
        feel.PP = New("PP");
        feel.PP2 = New("PP2", false);
        feel.falltime = 1;

        Trigger<TurnDiraOff>("Hole", 18).Dira = New("Dira");
        Trigger<RevealText>("Sign", 24).SpriteKill = Anim("SignText");

        // Sharing feel.PP and feel.PP2 lets both scripts toggle the same two objects.
        var child = Trigger<SetnoutDítě>("Child", 30);
        child.AD = child.Cam = Camera;
        child.DM = dm;
        child.Head = New("Head", false);
        child.Body = New("Body", false);
        child.PP1 = feel.PP;
        child.PP2 = feel.PP2;
        child.SekeraNaVypnutí = New("SekeraNaVypnutí");
        child.SekeraNaZapnutí = New("SekeraNaZapnutí", false);
        child.AltarNaVypnutí = New("AltarNaVypnutí");
        child.AltarNaVypnutí2 = New("AltarNaVypnutí2");
        child.AltarNaZapnutí = New("AltarNaZapnutí", false);
        child.ButtonOff = New("ButtonOff", false);
        child.Gates2 = New("ChildGates2");
        child.DitenaVypnuti = New("DitenaVypnuti");
        child.AnimChild = Anim("AnimChild");
        child.Altar = Anim("Altar");
        child.Gates = Anim("ChildGates");

        var heaven = Trigger<HeavenWay>("WTH", 33);
        heaven.DM = dm;
        heaven.PS1 = New("PS1", false);
        heaven.PS2 = New("PS2");
        heaven.CHF = feel.gameObject;
        heaven.DOOR1 = New("DOOR1");
        heaven.DOOR2 = New("DOOR2");
        heaven.DOOR3 = New("DOOR3");
        // Physics skips hidden objects and Send skips their scripts, so the WTH trigger does
        // nothing until something shows it; TakeKey holds it as WTH.
        heaven.gameObject.SetActive(false);

        var coin = Trigger<SebratCoin>("CoinSpot", 36);
        coin.ButtonE = New("ButtonE", false);
        coin.Coin = New("Coin");
        coin.Coin2 = New("Coin2", false);
        coin.Gates2 = New("CoinGates2");
        coin.Cam = Camera;
        coin.DM = dm;
        coin.Gates = Anim("CoinGates");

        var key = Trigger<TakeKey>("Key", 42);
        key.DM = dm;
        key.WTH = heaven.gameObject;
        key.This = key.gameObject;
        key.DOOR1 = heaven.DOOR1;
        key.DOOR2 = heaven.DOOR2;
        key.DOOR3 = heaven.DOOR3;

        sm.EndScene = Anim("EndScene");
        sm.Cam = Camera;
        // The holy end lies at x -6, left of the start, and shares EndScene with the dark end at
        // 48.
        var holy = Trigger<EndHoly>("HolyEnd", -6);
        holy.EndScene = sm.EndScene;
        holy.SM = sm.gameObject;
    }

    static GameObject New(string name, bool shown = true)
    {
        // The constructor adds the object to Engine.Objects, which is how it gets messages and
        // physics; SetActive logs nothing here because Engine.Log is muted while a scene builds.
        var o = new GameObject(name);
        o.SetActive(shown);
        return o;
    }

    // A 2 x 4 trigger box standing on the ground at x.
    static T Trigger<T>(string name, float x) where T : Component, new()
    {
        var o = New(name);
        // Centred at y 1 with height 4, the box spans y -1 to 3, which covers the standing player.
        o.transform.position = new(x, 1, 0);
        var box = o.AddComponent<Collider2D>();
        box.isTrigger = true;
        box.size = new(2, 4, 0);
        // The script shares its object with the box, so the box's trigger messages reach it.
        return o.AddComponent<T>();
    }

    static AudioController Audio(GameObject o)
    {
        var audio = o.AddComponent<AudioController>();
        audio.AS = o.AddComponent<AudioSource>();
        audio.Camera = o;
        audio.ButtonClickSound = Clip("Click");
        return audio;
    }

    static Animator Anim(string name) => New(name).AddComponent<Animator>();
    static Light Lamp(string name) => New(name).AddComponent<Light>();
    /// <summary>
    /// A clip is only a name, which the log lines print.
    /// </summary>
    static AudioClip Clip(string name) => new() { name = name };
}
