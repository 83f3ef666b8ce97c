using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Starts the game as the program does (example/Scenes.cs, the stand-in's loop) and plays the engine's part.</summary>
static class World
{
    static string folder;

    public static void Fresh()
    {
        Loop.Clear();
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        Application.persistentDataPath = folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Scenes.RegisterPrefabs();
        SceneManager.sceneLoaded += Scenes.OnSceneLoaded;
    }

    public static void Menu()
    {
        Fresh();
        SceneManager.LoadSceneAsync(0);
        Run(2);
    }

    /// <summary>A lobby or stage with the databases the main menu creates for a new game.</summary>
    public static void Scene(int buildIndex)
    {
        Fresh();
        UnityEngine.Object.Instantiate(Resources.Load("Savedata/HeroesDatabaseNew", typeof(GameObject)));
        UnityEngine.Object.Instantiate(Resources.Load("Savedata/GameDatabaseNew", typeof(GameObject)));
        Scenes.Build(buildIndex);
        Run(1);
    }

    public static CanvasManager Cards => GameObject.FindWithTag("CanvasFichas1").GetComponent<CanvasManager>();

    /// <summary>Presses the hero's Go button on the card picker and runs a frame.</summary>
    public static PlayerCtrl Choose(string hero, float deltaTime = 0.1f)
    {
        var cards = Cards;
        Action go = hero == "Andrea" ? cards.AndreaGo : hero == "Magnus" ? cards.MagnusGo : hero == "Dante" ? cards.DanteGo : cards.MyPlayerGo;
        go();
        Run(1, deltaTime);
        return GameObject.FindWithTag("Player1").GetComponent<PlayerCtrl>();
    }

    public static void Run(int frames, float deltaTime = 0.1f)
    {
        for (int i = 0; i < frames; i++) Loop.Frame(deltaTime);
    }

    /// <summary>A trigger contact of other with zone, as physics would send it.</summary>
    public static void Touch(GameObject zone, Component other, string message = "OnTriggerEnter") =>
        zone.SendMessage(message, other.GetComponent<Collider>());

    public static void Touch(string zone, Component other, string message = "OnTriggerEnter") =>
        Touch(GameObject.Find(zone), other, message);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Saved(string name) => File.ReadAllText(Path.Combine(Application.persistentDataPath, name + ".Extension"));

    public static void Write(string name, string json) => File.WriteAllText(Path.Combine(Application.persistentDataPath, name + ".Extension"), json);

    public static void Press(string button)
    {
        Input.SetButton(button, true);
        Run(1);
        Input.SetButton(button, false);
        Run(1);
    }

    public static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
}
