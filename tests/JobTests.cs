/*
 * Drives the game end to end, one xUnit Fact per feature. Each test seeds saved values through
 * Save or PlayerPrefs and calls Start, in one case with command-line arguments. It then plays
 * scripted inputs and checks the returned text for money, rotations, shop entries, sounds, scenes
 * and stored values. PlayerPrefs calls here go to the stub, which writes its file on every change,
 * so values set before Start are already stored when the game reads them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each job of the game, played as a player types it.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void StartShowsANewGame()
    {
        Start();

        string screen = Do("show");
        Assert.StartsWith("MainScene", screen);
        Assert.Contains("Money \"Money: 0 $\"", screen);
        Assert.Contains("Rotations \"Rotations: 0\"", screen);
        // Assert.Equal on two sequences compares them item by item, so the shop must list these
        // four entries in exactly this order.
        Assert.Equal(new[] { "Better shovel", "Strong arms", "Hire a worker", "Hire a pusher" }, Shop());
    }

    [Fact]
    public void HoldingWorkPaysAtOnceAndEveryFifthOfASecond()
    {
        Start();

        Do("press Work", "wait 0.9", "release Work");

        Assert.StartsWith("Money \"Money: 5 $\"", Do("show Money"));
        // In the pattern, \\( and \\$ match a literal parenthesis and dollar sign, and [0-9.]+
        // allows any height for the effect. The closing alpha 0\\. requires an alpha written as 0
        // followed by a fraction, so a fully opaque 1 fails.
        Assert.Matches("Money Effect\\(Clone\\) position \\(0, [0-9.]+, 0\\) \"\\+1 \\$\" alpha 0\\.", Do("show Work"));
        Assert.Contains("last sound Money Earn", Do("show Money Source"));
    }

    [Fact]
    public void HoldingPushTurnsTheSquareToARotation()
    {
        Start();

        Do("press Push", "wait 1");
        // Assert.Equal with a precision of 2 rounds both values to two decimal places first. The
        // float from Angle, widened to a double such as 339.600006, therefore still matches 339.6.
        Assert.Equal(339.6, Angle(), 2);
        Do("wait 17.1", "release Push");

        Assert.StartsWith("Rotations \"Rotations: 1\"", Do("show Rotations"));
        Assert.Contains("effect (1 played)", Do("show Rotation Effect"));
        Assert.Contains("last sound Rotation", Do("show Rotation Source"));
        Assert.Contains("First fans", Shop());
    }

    [Fact]
    public void TheShopSellsWhatIsAffordable()
    {
        Save(60);
        Start();

        Assert.DoesNotContain("alpha", Do("show Hire a worker"));
        Assert.Contains("alpha 0.4", Do("show Hire a pusher"));
        Do("click Hire a pusher");
        Assert.Contains("last sound Blocked", Do("show Button Source"));
        Do("enter Hire a worker");
        Assert.Contains("scale (1.02, 1.02, 1.02) colour (1, 1, 1, 1) sprite Regular", Do("show Hire a worker"));
        Do("exit Hire a worker", "click Hire a worker");

        Assert.StartsWith("Money \"Money: 10 $\"", Do("show Money"));
        Assert.Equal(new[] { "Better shovel", "Strong arms", "Hire a pusher", "Second worker", "Sharper picks" }, Shop());
        Assert.Contains("Value \"Idle work money +1$\"", Do("show Sharper picks"));
        Assert.Contains("last sound Money Spend", Do("show Money Source"));
    }

    [Fact]
    public void WorkersPusherAndSpectatorsEarnWhileIdle()
    {
        // The stub writes this to its file at once, before Start runs; 359.5 is stored with the
        // round-trip R format, so it reads back unchanged.
        PlayerPrefs.SetFloat("CurrentAngle", 359.5f);
        Save(4000, 2, 3, 4, 8, 13);
        Start();

        Do("click Sub-workers", "wait 1");

        Assert.StartsWith("Money \"Money: 18 $\"", Do("show Money"));
        Assert.StartsWith("Rotations \"Rotations: 1\"", Do("show Rotations"));
        Assert.Contains("Worker 1 animation Miner_animation (3 played)", Do("show Workers"));
        Assert.Contains("Sub Worker 1", Do("show Sub Workers"));
    }

    [Fact]
    public void PropsComeWithTheirUpgrades()
    {
        Save(100000, 4, 8, 10, 15, 20);
        Start();

        Do("click Ticket price", "click Premium seats", "click Pizza for the crew", "click Double shifts", "click Pusher union");

        string screen = Do("show");
        // Each name is wrapped in line breaks, so it must fill a whole line of the text, with no
        // indentation and nothing after it.
        Assert.All(new[] { "\nPlants\n", "\nRug\n", "\nPizza\n", "\nBoombox\n" }, prop => Assert.Contains(prop, screen));
        Assert.Contains("last sound Music", Do("show Music Source"));
        string lights = Do("show Party Lights");
        Do("wait 0.5");
        // Two texts of Party Lights taken half a second apart must differ, so the lights have to
        // change within that time.
        Assert.NotEqual(lights, Do("show Party Lights"));
    }

    [Fact]
    public void TheStatsButtonShowsAndHidesTheFigures()
    {
        Start();

        Do("press Push", "wait 2", "click Stats");
        string stats = Do("show Stats Panel");
        Assert.Contains("\"Money per work button press: 1 $\"", stats);
        Assert.Contains("\"Rotations per minute: 3\"", stats);
        Do("click Stats");
        // An exact match leaves no room for other children under Stats, so after the second click
        // Stats Panel must no longer appear in the text.
        Assert.Equal("Stats\n  Stats Button\n    Label \"Stats\"\n", Do("show Stats"));
    }

    [Fact]
    public void OptionsToggleSoundsAndSetVolumes()
    {
        Start();

        Do("click Options", "click Rotation Sound");
        Assert.Contains("Label \"Disabled\"", Do("show Rotation Sound"));
        Assert.StartsWith("Rotation Source off", Do("show Rotation Source"));
        Do("type Music Volume 50");
        Assert.StartsWith("Music Source volume 0.5", Do("show Music Source"));
        Do("press Sound Volume -", "wait 0.5", "release Sound Volume -");
        Assert.Equal("Sound Volume input \"94\"\n", Do("show Sound Volume"));
        // Paired with 0.5 for an input of 50 above, the expected 0.94 is the shown input of 94
        // divided by 100.
        Assert.StartsWith("Money Source volume 0.94", Do("show Money Source"));
        Do("click Options");
        Assert.DoesNotContain("Options Panel", Do("show Options"));
    }

    [Fact]
    public void ARestartedGameGoesOnFromTheSave()
    {
        Save(20);
        Start();
        Do("click Better shovel", "press Push", "wait 1.5", "release Push", "click Options", "type Sound Volume 40", "click Rotation Sound", "click Save");
        float angle = Angle();
        int seconds = PlayerPrefs.GetInt("Seconds", 0);

        Start();

        Assert.StartsWith("Money \"Money: 10 $\"", Do("show Money"));
        Assert.Equal(angle, Angle(), 2);
        Assert.DoesNotContain("Better shovel", Shop());
        Do("click Options");
        Assert.Equal("Sound Volume input \"40\"\n", Do("show Sound Volume"));
        Assert.Contains("Disabled", Do("show Rotation Sound"));
        Do("press Work", "wait 15", "release Work");
        Assert.Equal(seconds + 15, PlayerPrefs.GetInt("Seconds", 0));
        Start();
        Assert.StartsWith("Money \"Money: 160 $\"", Do("show Money"));
    }

    [Fact]
    public void DeletingTheSaveStartsANewGame()
    {
        Save(500, 0);
        Start();

        Do("click Options", "click Delete");
        Assert.Contains("Confirm", Do("show Confirm Delete"));
        Do("click Cancel");
        Assert.StartsWith("Nothing", Do("show Confirm Delete"));
        Do("click Delete", "click Confirm");

        Assert.StartsWith("MainScene", Do("show"));
        Assert.StartsWith("Money \"Money: 0 $\"", Do("show Money"));
        Assert.Equal(new[] { "Better shovel", "Strong arms", "Hire a worker", "Hire a pusher" }, Shop());
    }

    [Fact]
    public void AThousandRpmPlaysTheEnding()
    {
        // Enumerable.Range(0, 24) yields the 24 integers 0 through 23, all passed to Save after a
        // first argument of 0.
        Save(0, Enumerable.Range(0, 24).ToArray());
        Start();

        Do("press Push", "wait 1.1");
        Assert.StartsWith("Ending", Do("show"));
        Assert.Contains("last sound Warp", Do("show Ending Source"));
        float angle = Angle();
        Do("wait 8");
        Assert.NotEqual(angle, Angle());
        Assert.Contains("Main Camera position", Do("show Main Camera"));
        Assert.StartsWith("Nothing", Do("show Crack 1"));
        Do("wait 2");
        Assert.Equal("Crack 1\n", Do("show Crack 1"));
        Do("wait 4.5");
        Assert.Equal("Fade\n  Fade Panel colour (1, 1, 1, 1)\n", Do("show Fade"));
        Do("wait 1.5");
        Assert.StartsWith("Credits", Do("show"));
    }

    [Fact]
    public void TheCreditsScrollAndShowThePlayTime()
    {
        PlayerPrefs.SetInt("Minutes", 3);
        PlayerPrefs.SetInt("Seconds", 7);
        Save(0, Enumerable.Range(0, 24).ToArray());
        Start();

        Do("press Push", "wait 17.5");
        Assert.StartsWith("Credits", Do("show"));
        Assert.StartsWith("Credits Panel\n", Do("show Credits Panel"));
        Do("wait 14");

        string screen = Do("show");
        Assert.Contains("Credits Panel position (0, 20, 0)", screen);
        // The quoted text ends with a space after seconds, so the match needs that exact trailing
        // space.
        Assert.Contains("Time \"Time: 3 minutes 7 seconds \"", screen);
        Assert.Matches("\nPlants position \\(.+\\) rotation", screen);
        Assert.DoesNotContain("Party Lights", screen);
    }

    [Fact]
    public void TheViewIsLetterboxedToSixteenByNine()
    {
        Start("-screen-width", "1024", "-screen-height", "768");

        // A 1024x768 screen is 4:3. A 16:9 view at the full width of 1024 is 576 high, which is
        // 0.75 of 768, and the spare 0.25 split evenly puts its bottom edge at 0.125.
        Assert.Equal("Main Camera rect (0, 0.125, 1, 0.75)\n", Do("show Main Camera"));
    }

    /// <summary>
    /// Takes z from a rotation of (0, 0, z) in the text for Square. Transform.Rotate in the stub
    /// wraps every angle into the range 0 up to 360, so the pattern needs no minus sign.
    /// </summary>
    private static float Angle() => float.Parse(Regex.Match(Do("show Square"), "rotation \\(0, 0, ([0-9.]+)\\)").Groups[1].Value);
}
