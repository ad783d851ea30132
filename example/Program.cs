using System;
using DataProvider;
using MELDAVIA.MngCBIOS;

namespace Example
{
    /// <summary>
    /// Back end's example: a customer created under the name given, found by that name, printed
    /// and deleted; then a data object on the key made a counter, set, decremented and verified.
    /// </summary>
    class Program
    {
        static void Main( string[] args )
        {
            string sName = args[0];

            Customer customer = new Customer( );
            customer.Name = sName;
            customer.AddressLine1 = "1 Front St";
            customer.AddressLine2 = "";
            customer.City = "Toronto";
            customer.PostCode = "M5J 2N8";
            customer.ProvState = "ON";
            customer.Country = "Canada";

            customer.InitConnect( );
            customer.ID = customer.Create( );
            Console.WriteLine( "Customers found: " + customer.Get( ref sName ) );
            foreach ( Customer found in customer.Me )
            {
                Console.WriteLine( found.ID + ": " + found.Name + ", " + found.AddressLine1 + ", " + found.City + " "
                    + found.ProvState + " " + found.PostCode + ", " + found.Country );
            }
            Console.WriteLine( "Deleted: " + customer.Delete( ) );
            customer.Terminate( );

            gcDO key = new gcDO( );
            byte[] bPass = { 1, 2, 3, 4 };
            Console.WriteLine( "CreateReference: " + key.CreateReference( 1, MngTEOSDOConstant.MNG_TEOSDO_COUNTER, MngCBIOSConstant.MNG_CBIOS_RAM1, 0, 0 ) );
            Console.WriteLine( "Set 10: " + key.Set( 1, BitConverter.GetBytes( 10 ), 0, bPass ) );
            Console.WriteLine( "Dec 1: " + key.Dec( 1, BitConverter.GetBytes( 1 ), 0, bPass ) );
            Console.WriteLine( "Verify: " + key.Verify( 1, BitConverter.GetBytes( 9 ), 0, bPass ) );
            key.fm( );
        }
    }
}
