using System;
using System.Linq;
using DataProvider;
using Xunit;

public class LicenceTests
{
    [Fact]
    public void AllLicencesOfAKey()
    {
        var licence = new CustomerLicenceDetail { KeyDCID = "K1001" };
        licence.InitConnect();
        int count = licence.GetAllByID();
        licence.Terminate();

        Assert.Equal(2, count);
        CustomerLicenceDetail designer = licence.Me[0], viewer = licence.Me[1];
        Assert.Equal("Northwind Traders", designer.CustomerName);
        Assert.Equal("Designer", designer.ProductName);
        Assert.Equal("2.1.0", designer.ProductVersion);
        Assert.Equal(2, designer.ProductLevelNum);
        Assert.Equal(10, designer.ComponentID);
        Assert.Equal(new DateTime(2027, 1, 31), designer.ExpiryDate);
        Assert.Equal(5, designer.LicenceCount);
        Assert.Equal(new DateTime(2026, 11, 2, 8, 30, 0), designer.LastRunDate);
        Assert.Equal(CustomerLicenceDetail.NULL_DATE, viewer.LastRunDate);
    }

    [Fact]
    public void SelectionByDatesCustomerAndProductEachMayBeLeftUnset()
    {
        var licence = new CustomerLicenceDetail();
        licence.InitConnect();
        int all = licence.GetBySelection();
        Assert.Equal(licence.Me.Length, all);
        Assert.Contains("K1002", licence.Me.Select(l => l.KeyDCID));

        licence.StartDate = new DateTime(2027, 5, 1);
        licence.EndDate = new DateTime(2027, 7, 31);
        Assert.Equal(1, licence.GetBySelection());
        Assert.Equal(new DateTime(2027, 6, 30), licence.Me[0].ExpiryDate);

        licence.StartDate = licence.EndDate = CustomerLicenceDetail.NULL_DATE;
        licence.CustomerID = 2;
        Assert.Equal(1, licence.GetBySelection());
        Assert.Equal("Vancouver", licence.Me[0].City);

        licence.CustomerID = -1;
        licence.ProductID = 2;
        Assert.Equal(1, licence.GetBySelection());
        Assert.Equal("1.0.3", licence.Me[0].ProductVersion);
        licence.Terminate();
    }

    [Fact]
    public void LookupUpdateAndDelete_AndAFailingUpdateRollsBack()
    {
        var licence = new CustomerLicenceDetail
        {
            KeyDCID = "K3001", CustomerID = 4, ProductID = 1, NewProductID = 4,
            ExpiryDate = new DateTime(2029, 1, 31), LicenceCount = 8,
        };
        licence.InitConnect();
        Assert.Equal(2, licence.Lookup());
        Assert.Equal(1, licence.Update());
        licence.GetAllByID();
        Assert.Equal(new[] { "Server", "Agent" }, licence.Me.Select(l => l.ProductName));
        Assert.Equal(8, licence.Me[1].LicenceCount);

        // Moving the key to customer 1 is written first; the product then clashes with Server.
        licence.ProductID = 4;
        licence.NewProductID = 3;
        licence.CustomerID = 1;
        licence.NewCustomer = true;
        Assert.Throws<Exception>(() => licence.Update());
        var key = new KeyDCID();
        string search = "K3001";
        key.Get(ref search);
        Assert.Equal(4, key.Me[0].CustomerID);

        licence.ProductID = 3;
        Assert.Equal(1, licence.Delete());
        Assert.Equal(1, licence.Lookup());
        licence.Terminate();
    }
}
