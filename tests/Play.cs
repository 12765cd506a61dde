using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes on the stand-in's loop as a player does: axis, keys and buttons.
/// </summary>
public static class Play
{
    public static readonly List<string> loaded = new List<string>();
    public static StringWriter log;

    static Play()
    {
        Scenes.Register();
        SceneManager.sceneLoaded += scene => loaded.Add(scene.name);
    }

    public static string SavePath => Path.Combine(Application.persistentDataPath, "save.json");

    /// <summary>
    /// A fresh save folder, then the scene with its first frame run.
    /// </summary>
    public static void Start(int scene, string save = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (save != null)
            File.WriteAllText(SavePath, save);
        Console.SetOut(log = new StringWriter());
        Time.timeScale = 1;
        Input.horizontal = 0;
        loaded.Clear();
        SceneManager.LoadScene(scene);
        Host.Run(0.04f);
    }

    public static GameObject Find(string name) => Host.objects.Find(o => o.name == name);

    public static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    public static Vector3 Position(string name) => Find(name).transform.position;

    public static void Press(KeyCode key)
    {
        Input.Press(key);
        Host.Frame();
    }

    public static void Click(string name)
    {
        Get<Button>(name).Click();
        Host.Frame();
    }

    /// <summary>
    /// Holds the axis toward x until the player gets there.
    /// </summary>
    public static void WalkTo(float x)
    {
        Input.horizontal = Math.Sign(x - Position("Player").x);
        Until(() => Math.Abs(x - Position("Player").x) < 0.05f, 20);
        Input.horizontal = 0;
    }

    /// <summary>
    /// Runs frames until the condition holds; fails after the given seconds.
    /// </summary>
    public static void Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < seconds / 0.02f, "timed out");
            Host.Frame();
        }
    }

    public static bool Bool(string name, string parameter) =>
        Get<Animator>(name).bools.TryGetValue(parameter, out bool on) && on;

    public static string State(string name) => Get<Animator>(name).state?.name;
}
