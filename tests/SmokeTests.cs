using System;
using DataProvider;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTests
{
    [Fact]
    public void Levels()
    {
        var l = new UserLevel();
        l.InitConnect();
        int n = l.GetAll();
        l.Terminate();
        Assert.Equal(3, n);
        Assert.Equal("Administrator", l.Me[0].Name);
    }
}
