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
        Assert.Equal(new[] { "Better shovel", "Strong arms", "Hire a worker", "Hire a pusher" }, Shop());
    }
}
