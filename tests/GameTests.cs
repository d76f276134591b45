/*
 * Plays the game without a screen and checks what a player would see. Each test loads a scene
 * through Game.Load, drives it with held keys and clicks, then inspects objects found by name,
 * animator parameters, the typed text and the lines the engine logged. The constructor points
 * Console at a fresh StringWriter; xUnit makes a new instance for each test, so Count sees only
 * that test's output. Engine and Game are static and shared: Load clears objects, timers and
 * contacts, but not Engine.Now or Engine.Quit. To and Quiet move the player with one-frame key
 * holds, and Opening plays the cut-scene and dialogue that the later level tests start from.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads a scene as example/ builds it and plays it as a player would, with held keys and clicks.
public class GameTests
{
    readonly StringWriter log = new();

    public GameTests() => Console.SetOut(log);

    /// <summary>
    /// Find gives the first object with that name, or null, so A and the other helpers throw on a
    /// name the loaded scene lacks.
    /// </summary>
    static GameObject O(string name) => Engine.Objects.Find(o => o.name == name);
    static Animator A(string name) => O(name).GetComponent<Animator>();
    static AudioSource Music => O("Camera").GetComponent<AudioSource>();
    static Vector3 P => O("Player").transform.position;
    static Vector3 Cam => O("Camera").transform.position;
    static string Text => Game.Text.text;
    static void Run(int frames) => Game.Hold("-", frames);

    /// <summary>
    /// Splitting on the line and counting the parts, less one, gives the number of times it occurs;
    /// a prefix such as "Jump plays" also counts "Jump plays at ...".
    /// </summary>
    int Count(string line) => log.ToString().Split(line).Length - 1;

    static void Shown(bool shown, params string[] names)
    {
        foreach (var name in names) Assert.True(O(name).activeSelf == shown, name);
    }

    // Walks to x with a or d.
    static void To(float x)
    {
        // Each held frame moves the player 0.1 (in Walk, ten frames of d reach x 1), so every
        // target comes within the 0.06 tolerance instead of being stepped over; the 1000-frame cap
        // ends the walk if the player cannot move.
        for (int f = 0; f < 1000 && Math.Abs(P.x - x) > 0.06f; f++) Game.Hold(P.x < x ? "d" : "a", 1);
    }

    // Waits near x for the voice lines to clear, then walks in.
    static void Quiet(float x)
    {
        // Stopping 4 short keeps the player outside a 2-wide trigger, which it overlaps only
        // within 1.5, and 150 frames give an earlier voice line three seconds to clear.
        To(x - 4);
        Run(150);
        To(x);
    }

    // The level through its opening: the cut-scene, then continue clicked whenever it shows.
    static void Opening()
    {
        Game.Load(1);
        // Fifty frames of d reach x 5, inside the cut-scene box, which spans 4.5 to 7.5.
        Game.Hold("d", 50);
        // The loop stops once MovementMain.CanMove is true, or after 1000 frames.
        for (int f = 0; f < 1000 && !O("Player").GetComponent<MovementMain>().CanMove; f++)
        {
            Run(1);
            if (O("Continue").activeSelf) Game.Click("continue");
        }
    }

    [Fact]
    public void Menu()
    {
        Game.Load(0);
        Game.Click("options");
        Shown(false, "Canvas1");
        Shown(true, "Canvas2");
        // Canvas1 is hidden now, so play is refused and the scene stays 0.
        Game.Click("play");
        Assert.Equal(0, Engine.Scene);
        Game.Click("back");
        Shown(true, "Canvas1");
        Shown(false, "Canvas2");
        Game.Click("exit");
        Assert.True(Engine.Quit);
        Game.Click("play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Options, back, exit and the last play make four click sounds; the refused play made
        // none.
        Assert.Equal(4, Count("Click plays"));
    }

    [Fact]
    public void EscapeLoadsTheMenu()
    {
        Game.Load(2);
        Game.Hold("escape", 1);
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void Walk()
    {
        Game.Load(1);
        Game.Hold("d", 10);
        Assert.Equal(1, P.x, 3);
        Assert.Equal(1, A("Player").GetFloat("Horizontal"));
        Assert.Equal(1, O("Player").transform.localScale.x);
        Game.Hold("a", 5);
        Assert.Equal(0.5, P.x, 3);
        Assert.Equal(-1, O("Player").transform.localScale.x);
    }

    [Fact]
    public void Jump()
    {
        Game.Load(1);
        // Five quiet frames come first, so the player has stood on the ground before w is held.
        Run(5);
        Game.Hold("w", 1);
        Assert.Equal(1, Count("Jump plays at (0.00, 2.50, -10.00)"));
        Assert.True(A("Player").GetBool("Jump"));
        Run(10);
        Assert.True(P.y > 1);
        Assert.False(A("Player").GetBool("OnGround"));
        Run(60);
        Assert.Equal(0.5, P.y, 3);
        Assert.True(A("Player").GetBool("OnGround"));
        Game.Hold("w", 10);
        Assert.True(P.y > 1);
    }

    [Fact]
    public void NoJumpInTheAir()
    {
        Game.Load(1);
        Run(5);
        Game.Hold("w", 20);
        Assert.Equal(1, Count("Jump plays"));
        Game.Load(1);
        // Ground at x 49 spans -1 to 99; after 20 frames of a the player is at x -2, and its box
        // no longer overlaps (51 > 50.5), so it falls and w must not jump.
        O("Ground").transform.position.x = 49;
        Game.Hold("a", 20);
        Game.Hold("w", 5);
        Assert.Equal(1, Count("Jump plays"));
    }

    [Fact]
    public void CameraFollowsAndShakes()
    {
        Game.Load(1);
        // Forty frames put the player at x 4, short of the cut-scene box at 4.5, while the camera
        // still lags behind.
        Game.Hold("d", 40);
        Assert.InRange(Cam.x, 3, 3.9);
        Run(30);
        Assert.Equal(4, Cam.x, 2);
        Assert.Equal(2.5, Cam.y, 2);
        O("Camera").GetComponent<CameraMove>().Shake(1, 0.1f);
        Run(1);
        Assert.NotEqual(2.5f, Cam.y);
        Run(60);
        Assert.Equal(2.5, Cam.y, 2);
        Opening();
        Game.Hold("d", 10);
        Assert.Equal(P.x, Cam.x);
    }

    [Fact]
    public void CutSceneStopsThePlayerThenStartsTheDialogue()
    {
        Game.Load(1);
        Game.Hold("d", 50);
        Assert.True(A("DarkCape").GetBool("Trigger1"));
        var x = P.x;
        Game.Hold("d", 20);
        // The cut-scene holds the player still while d is held.
        Assert.Equal(x, P.x);
        Run(20);
        Assert.Equal("", Text);
        Run(10);
        Assert.StartsWith("W", Text);
    }

    [Fact]
    public void Dialogue()
    {
        Game.Load(1);
        Game.Hold("d", 50);
        Run(100);
        Assert.Equal("Who are you?", Text);
        Game.Click("continue");
        // A click starts typing the next sentence, so after its one frame only the first letter
        // shows.
        Assert.Equal("I", Text);
        Shown(false, "Continue");
        Run(5);
        Assert.Equal("I am", Text);
        Run(40);
        Game.Click("continue");
        Run(40);
        Assert.Equal("Go on, then.", Text);
        Game.Click("continue");
        Assert.Equal("", Text);
        Assert.True(A("DarkCape").GetBool("Trigger2"));
        Run(100);
        Shown(false, "DarkCape", "Continue");
        Assert.Equal(1, Count("Trigger2"));
        Game.Hold("d", 10);
        Assert.True(P.x > 5);
    }

    [Fact]
    public void VoiceLineIsTypedThenCleared()
    {
        Opening();
        To(12);
        Run(80);
        Assert.Equal("What is happening?", Text);
        Run(120);
        Assert.Equal("", Text);
    }

    [Fact]
    public void TheWorldTurns()
    {
        Opening();
        To(12);
        Assert.Equal("AC2", Music.clip.name);
        Assert.True(Music.isPlaying);
        foreach (var light in new[] { "Light1", "Light2", "Light3" })
            Assert.Equal(new Color(1, 0.2f, 0.2f), O(light).GetComponent<Light>().color);
        Assert.NotEqual(2.5f, Cam.y);
        Shown(false, "PP");
        Shown(true, "PP2");
    }

    [Fact]
    public void TheHole()
    {
        Opening();
        To(18);
        Shown(false, "Dira");
    }

    [Fact]
    public void TheSign()
    {
        Opening();
        To(24);
        Assert.True(A("SignText").GetBool("Appear 0"));
        To(27);
        Assert.False(A("SignText").GetBool("Appear 0"));
    }

    [Fact]
    public void KillTheChild()
    {
        Opening();
        Quiet(30);
        Shown(true, "ButtonOff");
        Assert.StartsWith("A coin", Text);
        // x 33 lies outside the child's box (28.5 to 31.5), and leaving that box hides ButtonOff
        // again.
        To(33);
        Shown(false, "ButtonOff");
        To(30);
        Game.Hold("e", 1);
        Assert.Equal("AC3", Music.clip.name);
        Shown(true, "Head", "Body", "SekeraNaZapnutí", "PP2", "AltarNaZapnutí");
        Shown(false, "SekeraNaVypnutí", "PP", "AltarNaVypnutí", "ButtonOff");
        Assert.True(A("ChildGates").GetBool("Open"));
        Assert.True(A("Altar").GetBool("Zmizení"));
        Assert.True(A("AnimChild").GetBool("Dies"));
        Assert.NotEqual(2.5f, Cam.y);
        Run(25);
        Shown(false, "AltarNaVypnutí2", "ChildGates2", "DitenaVypnuti");
    }

    [Fact]
    public void TakeTheCoin()
    {
        Opening();
        Quiet(36);
        Shown(true, "Coin2", "ButtonE");
        Assert.StartsWith("I must", Text);
        // x 39 lies outside the coin box, which spans 34.5 to 37.5.
        To(39);
        Shown(false, "Coin2", "ButtonE");
        To(36);
        Game.Hold("e", 1);
        Shown(false, "Coin", "Coin2", "ButtonE");
        Assert.True(A("CoinGates").GetBool("Open"));
        Assert.NotEqual(2.5f, Cam.y);
        Run(25);
        Shown(false, "CoinGates2");
    }

    [Fact]
    public void TakeTheKey()
    {
        Opening();
        Quiet(42);
        Assert.StartsWith("Maybe I", Text);
        Shown(true, "WTH");
        Shown(false, "DOOR1", "DOOR2", "DOOR3", "Key");
    }

    [Fact]
    public void TheHeavenWay()
    {
        Opening();
        // Taking the key at 42 shows WTH, so its box at 33 works on the way back.
        To(42);
        Run(150);
        To(33);
        Assert.StartsWith("What the", Text);
        Shown(true, "DOOR1", "DOOR2", "DOOR3", "PS1");
        Shown(false, "PS2");
        Assert.Equal("AC5", Music.clip.name);
        Assert.Equal(new Color(1, 1, 0.8f), O("Light1").GetComponent<Light>().color);
    }

    [Fact]
    public void DarkEnd()
    {
        Opening();
        To(48);
        Assert.True(A("EndScene").GetBool("End"));
        var x = Cam.x;
        Game.Hold("d", 10);
        Assert.Equal(x, Cam.x);
        Run(70);
        Assert.Equal(1, Engine.Scene);
        Run(10);
        Assert.Equal(2, Engine.Scene);
    }

    [Fact]
    public void HolyEnd()
    {
        Opening();
        To(-6);
        Assert.True(A("EndScene").GetBool("End"));
        Run(80);
        Assert.Equal(1, Engine.Scene);
        Run(10);
        Assert.Equal(3, Engine.Scene);
    }

    [Fact]
    public void EndingScreen()
    {
        Game.Load(3);
        // Each dot shows about 100 frames (two seconds) after the one before, and the menu returns
        // after the third.
        Run(110);
        Shown(true, "Tecka1");
        Shown(false, "Tecka2");
        Run(100);
        Shown(true, "Tecka2");
        Shown(false, "Tecka3");
        Run(100);
        Shown(true, "Tecka3");
        Run(100);
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void MusicStartsWithAC1()
    {
        Game.Load(1);
        Run(1);
        Assert.Equal("AC1", Music.clip.name);
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void ThingsHappenOnlyOnce()
    {
        Opening();
        // The walk crosses every trigger more than once, and e is held for two frames at the coin;
        // the counts below expect each effect only once.
        To(2);
        To(12);
        To(8);
        To(36);
        Game.Hold("e", 2);
        Run(200);
        To(27);
        // Going back to the sign and to the coin must not type a voice line again.
        Assert.Equal("", Text);
        To(36);
        Assert.Equal("", Text);
        To(42);
        To(33);
        To(37);
        To(33);
        Run(150);
        Assert.Equal(1, Count("Trigger1"));
        Assert.Equal(1, Count("plays AC2"));
        Assert.Equal(1, Count("CoinGates trigger Open"));
        Assert.Equal(1, Count("plays AC5"));
    }

    [Fact]
    public void EAwayFromTheChildOrTheCoinDoesNothing()
    {
        Opening();
        // x 39 lies outside both the child's box (28.5 to 31.5) and the coin's (34.5 to 37.5).
        To(39);
        Game.Hold("e", 1);
        Shown(false, "Head");
        Shown(true, "Coin");
    }

    [Fact]
    public void OnlyThePlayerTriggers()
    {
        Game.Load(1);
        // Untagged, the player still overlaps every box up to the child's at 30, but no script may
        // react.
        O("Player").tag = "Untagged";
        To(31);
        Assert.False(A("DarkCape").GetBool("Trigger1"));
        Assert.Equal("AC1", Music.clip.name);
        Assert.False(A("SignText").GetBool("Appear 0"));
        Shown(true, "Dira");
        Shown(false, "ButtonOff");
    }
}
