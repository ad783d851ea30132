using System;
using DataProvider;
using Xunit;

public class CustomerTests
{
    [Fact]
    public void FindByNameListsEveryCustomerWhoseNameStartsWithIt()
    {
        var customer = new Customer();
        customer.InitConnect();
        string name = "Northwind";
        int count = customer.Get(ref name);
        customer.Terminate();

        Assert.Equal(2, count);
        Assert.Equal(new[] { "Northwind Logistics", "Northwind Traders" }, Array.ConvertAll(customer.Me, c => c.Name));
        Assert.Equal("V6B 1A1", customer.Me[0].PostCode);
        Assert.Equal("BC", customer.Me[0].ProvState);
    }

    [Fact]
    public void FindByID()
    {
        var customer = new Customer();
        customer.InitConnect();
        Assert.Equal(1, customer.Get(3));
        customer.Terminate();

        Assert.Equal(3, customer.Me[0].ID);
        Assert.Equal("Contoso", customer.Me[0].Name);
        Assert.Equal("Albany", customer.Me[0].City);
    }

    [Fact]
    public void ALookupThatMatchesNothingReturnsZeroAndLeavesMe()
    {
        var customer = new Customer();
        customer.InitConnect();
        customer.Get(1);
        Customer[] found = customer.Me;
        string name = "Nobody";
        int count = customer.Get(ref name);
        customer.Terminate();

        Assert.Equal(0, count);
        Assert.Same(found, customer.Me);
    }

    [Fact]
    public void CreateLookupUpdateAndDelete()
    {
        var customer = new Customer
        {
            Name = "Tailspin Toys", AddressLine1 = "5 Pine Rd", AddressLine2 = "", City = "Montreal",
            PostCode = "H2Y 1C6", ProvState = "QC", Country = "Canada",
        };
        customer.InitConnect();
        customer.ID = customer.Create();
        Assert.True(customer.ID > 4);
        Assert.Equal(customer.ID, customer.Lookup());

        customer.City = "Quebec";
        Assert.Equal(1, customer.Update());
        Assert.Equal(1, customer.Get(customer.ID));
        Assert.Equal("Quebec", customer.Me[0].City);

        Assert.Equal(1, customer.Delete());
        Assert.Equal(0, customer.Lookup());
        customer.Terminate();
    }

    [Fact]
    public void AFailedDeleteOrUpdateIsRolledBackSoLaterCallsStillWork()
    {
        var customer = new Customer { ID = 1, Name = null };
        customer.InitConnect();
        Assert.Throws<Exception>(() => customer.Delete()); // the customer's keys still refer to it
        bool afterDelete = customer.ProductLicensesExist();
        Assert.Throws<Exception>(() => customer.Update()); // a customer must have a name
        bool afterUpdate = customer.ProductLicensesExist();
        customer.Terminate();

        Assert.True(afterDelete);
        Assert.True(afterUpdate);
    }

    [Fact]
    public void ProductLicensesExistOnlyForACustomerWithLicenceRows()
    {
        var customer = new Customer { ID = 1 };
        customer.InitConnect();
        bool licensed = customer.ProductLicensesExist();
        customer.ID = 3;
        bool unlicensed = customer.ProductLicensesExist();
        customer.Terminate();

        Assert.True(licensed);
        Assert.False(unlicensed);
    }
}
