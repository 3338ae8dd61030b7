/*
 * Checks the rules of buying: a button dims once money drops below its cost, a spectator upgrade
 * unlocks at enough rotations, a multiplier leaves the additive labels correct, spending from a
 * saved billion is still charged, and a purchase persists with its cost taken.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of buying: what a button shows, what a purchase charges and saves.
/// </summary>
public class ShopRuleTests : Play
{
    [Fact]
    public void AButtonDimsAgainWhenMoneyFallsBelowItsCost()
    {
        Save(30);
        Start();

        // Strong arms spends enough of the 30 that the Better shovel, which costs 10, drops to
        // alpha 0.4.
        Do("click Strong arms");

        Assert.Contains("alpha 0.4", Do("show Better shovel"));
    }

    [Fact]
    public void ASpectatorUpgradeUnlocksAtItsRotations()
    {
        PlayerPrefs.SetInt("Rotations", 2);
        PlayerPrefs.SetFloat("CurrentAngle", 359.7f);
        Save(0);
        Start();
        Assert.Contains("alpha 0.4", Do("show First fans"));

        // From two rotations and an angle of 359.7, one push completes a third rotation, which
        // unlocks First fans.
        Do("press Push", "release Push");

        string fans = Do("show First fans");
        Assert.DoesNotContain("alpha", fans);
        Assert.Contains("Cost \"Unlock\"", fans);
        Do("click First fans");
        // Buying First fans adds two spectators.
        Assert.Equal("Spectators\n  Spectator 1\n  Spectator 2\n", Do("show Spectators"));
    }

    [Fact]
    public void AMultiplierRefreshesOnlyTheAdditiveLabels()
    {
        Save(3000, 15, 20);
        Start();

        Do("click Double shifts");

        Assert.Contains("Value \"Work money +2$\"", Do("show Better shovel"));
        Assert.Contains("Value \"Idle push strength x2\"", Do("show Pusher union"));

        // Refreshed on its own, a multiplier keeps its label too.
        Transform content = Object.FindObjectOfType<ListHandler>().content;
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).GetComponent<UpgradeButton>().UpdateValue();
        }
        Assert.Contains("Value \"Idle push strength x2\"", Do("show Pusher union"));
    }

    [Fact]
    public void SpendingAtTheMoneyCapIsCharged()
    {
        Save(1000000000);
        Start();

        // 1,000,000,000 less the shovel's cost of 10 gives 999,999,990.
        Do("click Better shovel");

        Assert.StartsWith("Money \"Money: 999,999,990 $\"", Do("show Money"));
    }

    [Fact]
    public void APurchaseIsSavedAfterItsCostIsTaken()
    {
        Save(12);
        Start();

        Do("click Better shovel");
        Start();

        // After the restart, the saved 12 less the cost of 10 leaves 2.
        Assert.StartsWith("Money \"Money: 2 $\"", Do("show Money"));
        Assert.DoesNotContain("Better shovel", Shop());
    }
}
