using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void ExampleReachesMain()
    {
        StartMain();
        Assert.NotNull(Game);
    }
}
