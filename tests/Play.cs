using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game runs on one static engine, so tests play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays through the start's command function, on a save file of its own.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly string save = Path.GetTempFileName();

    protected Play()
    {
        PlayerPrefs.file = save;
    }

    public void Dispose() => File.Delete(save);

    /// <summary>
    /// Starts the program, as a player does; again for a restart.
    /// </summary>
    protected static void Start(params string[] args) => Player.Begin(args);

    /// <summary>
    /// A save as the game writes it, with this much money and these upgrade ids bought.
    /// </summary>
    protected static void Save(int money, params int[] upgrades)
    {
        PlayerPrefs.SetString("SavedData", "data");
        PlayerPrefs.SetInt("Money", money);
        foreach (int id in upgrades)
        {
            PlayerPrefs.SetInt("Upgrade_" + id, 1);
        }
    }

    protected static string Do(params string[] commands) => string.Concat(commands.Select(Player.Command));

    /// <summary>
    /// The upgrades in view, in shop order.
    /// </summary>
    protected static string[] Shop() => Regex.Matches(Do("show Shop"), "  Name \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();
}
