using System;
using System.Linq;
using DataProvider;
using Xunit;

public class RecordTests
{
    [Fact]
    public void KeysBySearchID()
    {
        var key = new KeyDCID();
        key.InitConnect();
        string search = "K10";
        int count = key.Get(ref search);
        key.Terminate();

        Assert.Equal(2, count);
        Assert.Equal(new[] { "K1001", "K1002" }, key.Me.Select(k => k.ID));
        Assert.Equal(new[] { 1, 2 }, key.Me.Select(k => k.CustomerID));
    }

    [Fact]
    public void UsersListed()
    {
        var user = new User();
        user.InitConnect();
        int count = user.GetAll();
        user.Terminate();

        Assert.Equal(2, count);
        Assert.Equal("admin", user.Me[0].Name);
        Assert.Equal("secret", user.Me[0].Password);
        Assert.Equal(2, user.Me[1].LevelNum);
    }

    [Fact]
    public void UserCreateUpdateAndDelete()
    {
        var user = new User { Name = "auditor", Password = "first", LevelNum = 3 };
        user.InitConnect();
        Assert.Equal(1, user.Create());
        user.Password = "second";
        user.LevelNum = 2;
        Assert.Equal(1, user.Update());
        user.GetAll();
        User stored = user.Me.Single(u => u.Name == "auditor");
        Assert.Equal(1, user.Delete());
        user.Terminate();

        Assert.Equal("second", stored.Password);
        Assert.Equal(2, stored.LevelNum);
    }

    [Fact]
    public void CreatingAUserNameTwiceRaisesTheServersError()
    {
        var user = new User { Name = "admin", Password = "other", LevelNum = 1 };
        user.InitConnect();
        var error = Assert.Throws<Exception>(() => user.Create());
        user.Name = "nobody";
        Assert.Equal(0, user.Delete());
        user.Terminate();

        Assert.Contains("Duplicate entry", error.Message);
    }

    [Fact]
    public void UserLevelsListed()
    {
        var level = new UserLevel();
        level.InitConnect();
        int count = level.GetAll();
        level.Terminate();

        Assert.Equal(3, count);
        Assert.Equal("Administrator", level.Me[0].Name);
        Assert.Equal(3, level.Me[2].Num);
    }

    [Fact]
    public void ProvStatesListed()
    {
        var provState = new ProvState();
        provState.InitConnect();
        int count = provState.GetAll();
        provState.Terminate();

        Assert.Equal(6, count);
        Assert.Contains("ON", provState.Me.Select(p => p.ProvStateCode));
    }
}
