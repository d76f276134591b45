using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads a scene as example/ builds it and plays it as a player would.
public class JobTests
{
    readonly StringWriter log = new();

    public JobTests() => Console.SetOut(log);

    static GameObject O(string name) => Engine.Objects.Find(o => o.name == name);

    int Count(string line) => log.ToString().Split(line).Length - 1;

    [Fact]
    public void Menu()
    {
        Game.Load(0);
        Game.Click("options");
        Assert.False(O("Canvas1").activeSelf);
        Assert.True(O("Canvas2").activeSelf);
        Game.Click("back");
        Assert.True(O("Canvas1").activeSelf);
        Assert.False(O("Canvas2").activeSelf);
        Game.Click("exit");
        Assert.True(Engine.Quit);
        Game.Click("play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(4, Count("Click plays"));
    }
}
