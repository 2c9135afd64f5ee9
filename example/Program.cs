// The start: does what the Unity player does, loads scene 0 and runs frames, reading the player's typed commands
// from standard input. `--profile NAME` (or STANDIN_PROFILE) picks the profile folder, so two copies run side by side.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--profile") Environment.SetEnvironmentVariable("STANDIN_PROFILE", args[i + 1]);
        StandInConsole.Run(Console.In, Console.Out);
    }
}
