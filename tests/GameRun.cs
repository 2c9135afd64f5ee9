using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the stand-in player on a new profile folder, as `dotnet run --project example` does.</summary>
public static class GameRun
{
    public static string NewProfile(string name = "test")
    {
        string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STANDIN_DATA", root);
        Environment.SetEnvironmentVariable("STANDIN_PROFILE", name);
        StandInPlayer.Reset();
        return root;
    }

    /// <summary>Starts the player on a scene and runs it until idle.</summary>
    public static void Start(int scene = 0)
    {
        StandInPlayer.Start(scene);
        StandInPlayer.RunUntilIdle();
    }

    /// <summary>Runs typed commands, as the player types them; returns what they printed.</summary>
    public static string Type(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines) StandInConsole.Execute(line, output);
        return output.ToString();
    }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>The showroom's training dummy's health, as its bar shows it (1 is full).</summary>
    public static float DummyHealth() { return GameObject.Find("TrainingDummy").transform.Find("HealthBar/healthTriangle").localScale.y; }
}
