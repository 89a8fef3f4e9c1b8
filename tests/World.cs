/*
 * Runs the game for the tests: Start resets Engine, registers the scenes, loads Menu, runs one
 * step, clicks PlayButton and returns the Game found. Tests run one at a time, since they share
 * Engine's static state and redirect Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does and plays it with the start's commands.
/// </summary>
public static class World
{
    public static Game Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Menu", LoadSceneMode.Additive);
        Engine.Step();
        Play("click PlayButton");
        return UnityEngine.Object.FindObjectOfType<Game>();
    }

    public static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Run(line);
        }
    }

    public static GameObject Find(string name) => Program.Find(name);

    public static string Log(Action action)
    {
        var before = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally keeps the console redirect from outliving an action that
            // throws.
            Console.SetOut(before);
        }
        return log.ToString();
    }
}
