using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the start does: the Main view built and the loop run, with PlayerPrefs in a
/// folder of its own and the web manager pointed at a server stand-in of the tests' own.
/// </summary>
static class Boot
{
    static readonly Lazy<string> server = new Lazy<string>(() =>
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Start(port);
        return "http://127.0.0.1:" + port + "/";
    });

    public static string NewSaveFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// A new boot, keeping the saves of the folder given (a fresh one when none).
    /// </summary>
    public static void Start(string saves = null)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saves ?? NewSaveFolder());
        Engine.Reset();
        Object.Instantiate(Resources.Load("Main")).name = "Main";
        typeof(WebManageController).GetField("_baseUrl", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(WebManageController.GetInstance(), server.Value);
        Frame();
    }

    public static void Frame()
    {
        Engine.Step(1f / 60f);
        Assert.Empty(Engine.errors);
    }

    public static void Wait(float seconds)
    {
        Engine.Run(seconds);
        Assert.Empty(Engine.errors);
    }

    public static T Get<T>(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go.GetComponent<T>();
    }

    public static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    public static PlayerDataController Player
    {
        get { return PlayerDataController.GetInstance(); }
    }

    /// <summary>
    /// A press, a tap or an animation's end: the message to the object at the path, then a frame.
    /// </summary>
    public static void Send(string path, string method, object arg = null)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object " + path);
        go.SendMessage(method, arg);
        Frame();
    }

    public static string Text(string path)
    {
        return Get<Text>(path).text;
    }

    public static string Sprite(string path)
    {
        return Get<Image>(path).sprite?.name;
    }

    /// <summary>
    /// The title, five seconds after the boot.
    /// </summary>
    public static TitleScreenView Title()
    {
        Wait(5.1f);
        return Get<TitleScreenView>("CanvasOpeningEnding/TitleScreen");
    }

    /// <summary>
    /// From the boot into play: new game, the opening paged, the fade's end, the tutorial closed.
    /// </summary>
    public static void NewGame()
    {
        Title().ClickRestart();
        Frame();
        for (int i = 0; i < 3; i++) Send("Opening/Message", "ClickText");
        Send("CanvasOpeningEnding/TitleScreen", "FinishedAnimationBlackFadeIn");
        Send("PopupTutorial", "ClickCloseButton");
    }
}
