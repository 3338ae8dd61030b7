/*
 * Checks what the save keeps: sound flags are written inverted, deleting a save leaves the
 * options, and loading restores bought upgrades without spending money.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the save: how options are kept and how bought upgrades come back.
/// </summary>
public class SaveRuleTests : Play
{
    [Fact]
    public void SoundFlagsAreStoredInverted()
    {
        // A stored 1 means off, so the button sound starts as Disabled.
        PlayerPrefs.SetInt("ButtonSoundEnabled", 1);
        Save(0);
        Start();
        Do("click Options");
        Assert.Contains("Label \"Disabled\"", Do("show Button Sound"));

        Do("click Money Sound", "click Save");

        // The money sound, just turned off, is stored as 1, while the untouched rotation sound
        // stays on and is stored as 0.
        Assert.Equal(1, PlayerPrefs.GetInt("MoneySoundEnabled", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("RotationSoundEnabled", -1));
    }

    [Fact]
    public void ADeletedSaveKeepsTheOptions()
    {
        Start();
        Do("click Options", "type Music Volume 25", "click Button Sound", "click Save", "click Delete", "click Confirm");

        Do("click Options");
        Assert.Equal("Music Volume input \"25\"\n", Do("show Music Volume"));
        Assert.Contains("Label \"Disabled\"", Do("show Button Sound"));
    }

    [Fact]
    public void LoadingReappliesUpgradesWithoutCharging()
    {
        Save(100, 2);
        Start();

        // Money stays at the saved 100, so reapplying the bought upgrade charges nothing; one
        // second later the restored worker has earned 1.
        Assert.StartsWith("Money \"Money: 100 $\"", Do("show Money"));
        Assert.Equal(new[] { "Better shovel", "Strong arms", "Hire a pusher", "Second worker", "Sharper picks" }, Shop());
        Assert.Equal("Workers\n  Worker 1 animation Miner_animation (1 played)\n", Do("show Workers"));
        Do("wait 1");
        Assert.StartsWith("Money \"Money: 101 $\"", Do("show Money"));
    }
}
