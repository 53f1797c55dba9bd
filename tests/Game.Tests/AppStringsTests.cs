using Xunit;

public class AppStringsTests
{
    // The HUDs and screens look text up by the key's position in the strings file.
    [Fact]
    public void KeysKeepTheirPositions()
    {
        Assert.Equal(4, (int)AppStrings.PLAY_AS_GUEST);
        Assert.Equal(40, (int)AppStrings.MENU);
        Assert.Equal(239, (int)AppStrings.SHWDOWN_CNTL);
    }
}
