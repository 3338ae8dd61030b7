using Xunit;

/// <summary>
/// The rules of buying: what a button shows, what a purchase charges and saves.
/// </summary>
public class ShopRuleTests : Play
{
    [Fact]
    public void SpendingAtTheMoneyCapIsCharged()
    {
        Save(1000000000);
        Start();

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

        Assert.StartsWith("Money \"Money: 2 $\"", Do("show Money"));
        Assert.DoesNotContain("Better shovel", Shop());
    }
}
