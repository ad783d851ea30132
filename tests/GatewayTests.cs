using System;
using System.Data;
using System.Net;
using System.Threading.Tasks;
using DataProvider;
using DataProvider.Data;
using DataProvider.LMGateway;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GatewayTests
{
    [Fact]
    public void InitConnectOpensTheDatabaseThatTheGatewayNamesAndTerminateClosesIt()
    {
        var customer = new Customer();
        customer.InitConnect();
        Assert.Contains("Initial Catalog=backend", Entity.Bent);
        Assert.Equal(ConnectionState.Open, Entity.ConObj.State);

        customer.Terminate();
        Assert.Null(Entity.ConObj);
    }

    [Fact]
    public async Task ServerDateAndTimeComeSyncAndAsync()
    {
        var gateway = new Gateway();
        Assert.Equal(DateTime.Today, DateTime.Parse(gateway.GetServerDate()).Date);
        Assert.True(TimeSpan.TryParse(gateway.GetServerTime(), out _));

        var completed = new TaskCompletionSource<string>();
        gateway.GetServerTimeCompleted += (sender, e) => completed.SetResult(e.Result);
        gateway.GetServerTimeAsync();
        Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(10000)));
        Assert.True(TimeSpan.TryParse(await completed.Task, out _));
    }

    [Fact]
    public void AGatewayThatDoesNotAnswerThrows()
    {
        var gateway = new Gateway { Url = "http://127.0.0.1:1/Gateway.asmx" };
        Assert.Throws<WebException>(() => gateway.GetServerDate());
    }
}
