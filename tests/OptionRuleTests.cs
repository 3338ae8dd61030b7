/*
 * Checks two option rules through the shared command helper. Volume fields clamp typed numbers and
 * ignore empty input. A muted sound plays nothing until it is turned on again.
 */
using Xunit;

/// <summary>
/// The rules of the options: typed volumes and muted sounds.
/// </summary>
public class OptionRuleTests : Play
{
    [Fact]
    public void ATypedVolumeIsClampedAndAnEmptyOneKeepsTheOld()
    {
        Start();
        Do("click Options");

        // 150 is shown as 100 and -5 as 0, so a typed volume is held within 0 to 100.
        Do("type Sound Volume 150");
        Assert.Equal("Sound Volume input \"100\"\n", Do("show Sound Volume"));
        Do("type Sound Volume -5");
        Assert.Equal("Sound Volume input \"0\"\n", Do("show Sound Volume"));
        // The second, empty entry leaves the earlier 30 in place.
        Do("type Music Volume 30", "type Music Volume");
        Assert.Equal("Music Volume input \"30\"\n", Do("show Music Volume"));
    }

    [Fact]
    public void AMutedSoundPlaysNothingUntilItIsOnAgain()
    {
        Start();
        Do("click Options", "click Money Sound");

        Do("press Work", "release Work");
        Assert.Equal("Money Source off volume 1\n", Do("show Money Source"));
        Do("click Money Sound", "wait 0.2", "press Work", "release Work");

        Assert.Contains("Label \"Enabled\"", Do("show Money Sound"));
        Assert.Contains("last sound Money Earn (1 played", Do("show Money Source"));
    }
}
