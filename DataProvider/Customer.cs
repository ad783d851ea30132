/*
 * Reads and writes customer records through SQL Server stored procedures, with all command,
 * connection and transaction state held in static members of Entity that every method shares.
 * InitConnect must run first: it fetches Bent from the Gateway web service and opens the
 * connection, and Terminate closes it when the work is done. The Get overloads prepare a command
 * with one input parameter and hand off to PopulateMe, which fills a DataSet and copies each row
 * into a new Customer stored in Me. Create, Update, Delete and ProductLicensesExist run inside a
 * transaction that is committed after Execute and rolled back on error; they then read the Output
 * parameter. Every failure is rethrown as a plain Exception that keeps only the original message.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using DataProvider.Data;

namespace DataProvider
{
    /// <summary>
    /// One instance does two jobs: it holds a single customer's fields, and its Me array receives
    /// the customers loaded by Get. Each element of Me is a fresh Customer whose own Me stays null.
    /// </summary>
    public class Customer
    {
        // DATA MEMBERS
        private Customer[] arrMe;

        /// <summary>
        /// These defaults stay in place until a property is set or PopulateMe copies a row in.
        /// Delete, Update and ProductLicensesExist send ID as it is, so an instance that was never
        /// loaded sends -1.
        /// </summary>
        private int iID = -1;
        private string sName = "Unassigned Name";
        private string sAddressLine1 = "Unassigned Address Line 1";
        private string sAddressLine2 = "Unassigned Address Line 2";
        private string sCity = "Unassigned City";
        private string sPostCode = "Unassigned";
        private string sProvState = "Unassigned Prov/State";
        private string sCountry = "Unassigned Country";

        // INITIALIZERS
        public Customer( ) { }
        ~Customer( ) { }

        // PROPS
        public Customer[] Me { get { return arrMe; } set { arrMe = value; } }

        public int ID { get { return iID; } set { iID = value; } }
        public string Name { get { return sName; } set { sName = value; } }
        public string AddressLine1 { get { return sAddressLine1; } set { sAddressLine1 = value; } }
        public string AddressLine2 { get { return sAddressLine2; } set { sAddressLine2 = value; } }
        public string City { get { return sCity; } set { sCity = value; } }
        public string PostCode { get { return sPostCode; } set { sPostCode = value; } }
        public string ProvState { get { return sProvState; } set { sProvState = value; } }
        public string Country { get { return sCountry; } set { sCountry = value; } }

        /// <summary>
        /// Shared by both Get overloads, which must already have set StoredProcedure, called Cmd()
        /// and added their parameter. It returns 0 without touching Me when HasData finds no table
        /// or no rows, so Me keeps whatever an earlier call left in it.
        /// </summary>
        public int PopulateMe( )
        {
            try
            {
                // Populate the DataSet
                Entity.Fill( );

                // HasData also guards the Tables[0] accesses below, which would throw if the
                // DataSet had no table.
                if ( !HasData( Entity.DataSetObj ) ) { return 0; }

                // The array is sized to the row count. For example, 3 rows give Me[0] to Me[2],
                // one for each row in table order.
                Me = new Customer[Entity.DataSetObj.Tables[0].Rows.Count];

                for ( int i = 0; i < Entity.DataSetObj.Tables[0].Rows.Count; i++ )
                {
                    Me[i] = new Customer( );
                    // Each column is found by name and then by ordinal, so the procedure's result
                    // must contain every one of these column names. A missing name gives a null
                    // column and throws. Convert.ToString turns a DBNull into an empty string, but
                    // Convert.ToInt32 throws on a DBNull ID.
                    Me[i].ID = Convert.ToInt32( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["CustomerID"].Ordinal] );
                    Me[i].Name = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["CustomerName"].Ordinal] );
                    Me[i].AddressLine1 = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["AddressLine1"].Ordinal] );
                    Me[i].AddressLine2 = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["AddressLine2"].Ordinal] );
                    Me[i].City = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["City"].Ordinal] );
                    Me[i].PostCode = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["PostCode"].Ordinal] );
                    Me[i].ProvState = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["ProvStateCode"].Ordinal] );
                    Me[i].Country = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["Country"].Ordinal] );
                }

                Entity.StoredProcedure = null;
                // The result is the value of the parameter keyed by Entity.RowCount, not the
                // length of Me. The two can differ.
                return Convert.ToInt32( Entity.CmdObj.Parameters[Entity.RowCount].Value );

            } catch ( System.Exception e )
            {
                // Only the message survives; the original exception type and stack trace are lost
                // to the caller.
                throw new System.Exception( e.Message );
            }
        }       // PopulateMe

        public int Get( ref string sCustName )
        {
            try
            {
                Entity.StoredProcedure = "CustomerListByName_Get";
                // Cmd() runs after StoredProcedure is set, and the parameters are then added to
                // CmdObj, the same object that PopulateMe's Fill and RowCount lookup use.
                Entity.Cmd( );

                Entity.SqlParamIn = new SqlParameter( );
                Entity.SqlParamIn.ParameterName = "@CustName";
                Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
                Entity.SqlParamIn.Direction = ParameterDirection.Input;
                Entity.SqlParamIn.Size = 50;
                Entity.SqlParamIn.Value = sCustName;
                Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

                return PopulateMe( );
            } catch ( System.Exception e )
            {
                throw new System.Exception( e.Message );
            }
        }       // Get

        /// <summary>
        /// Loads the customers matching one ID into Me through CustomerByID_Get. An ID with no row
        /// returns 0 and leaves Me as it was.
        /// </summary>
        public int Get( int iCustID )
        {
            try
            {
                Entity.StoredProcedure = "CustomerByID_Get";
                Entity.Cmd( );

                Entity.SqlParamIn = new SqlParameter( );
                Entity.SqlParamIn.ParameterName = "@CustID";
                Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
                Entity.SqlParamIn.Direction = ParameterDirection.Input;
                Entity.SqlParamIn.Size = 10;
                Entity.SqlParamIn.Value = iCustID;
                Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

                return PopulateMe( );
            } catch ( System.Exception e )
            {
                throw new System.Exception( e.Message );
            }
        }       // Get

        /// <summary>
        /// Deletes the customer whose ID is on this instance, so ID must be set first, for example
        /// on an element of Me after a Get. The result is the Output parameter converted to int.
        /// </summary>
        public int Delete( )
        {
            try
            {
                Entity.StoredProcedure = "CustomerByID_Delete";

                // Create the transaction
                Entity.TransActObj = Entity.ConObj.BeginTransaction( );
                // The transaction is attached to CmdObj before Cmd() runs and before Execute, so
                // the delete runs inside it.
                Entity.CmdObj.Transaction = Entity.TransActObj;
                Entity.Cmd( );

                Entity.SqlParamIn = new SqlParameter( );
                Entity.SqlParamIn.ParameterName = "@CustID";
                Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
                Entity.SqlParamIn.Direction = ParameterDirection.Input;
                Entity.SqlParamIn.Size = 10;
                Entity.SqlParamIn.Value = ID;
                Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

                // Execute it
                Entity.Execute( );
                // The procedure name is cleared only on success. After a failure the shared
                // StoredProcedure still holds this name until the next method sets its own.
                Entity.StoredProcedure = null;

                // Commit is reached only if Execute returns. An exception skips it and goes
                // straight to the catch, which rolls the transaction back.
                Entity.TransActObj.Commit( );

                // Do use "convert" and not "parse" because the return value is 
                // returned as an object type not a string type
                return Convert.ToInt32( Entity.CmdObj.Parameters[Entity.Output].Value );
            } catch ( System.Exception e )
            {
                // Transaction Rollback, unless Commit has already ended it
                if ( Entity.TransActObj != null && Entity.TransActObj.Connection != null ) { Entity.TransActObj.Rollback( ); }
                // The Connection test matters because TransActObj is shared and never cleared. If
                // BeginTransaction throws here, TransActObj may still hold an earlier transaction
                // that was already committed, and its Connection is then null, so Rollback is
                // skipped.
                throw new System.Exception( e.Message );
            }
        }       // Delete

        /// <summary>
        /// Runs CustomerProductLicenseRecords_Exist for this instance's ID in a transaction and
        /// converts the Output parameter to bool.
        /// </summary>
        public bool ProductLicensesExist( )
        {
            try
            {
                Entity.StoredProcedure = "CustomerProductLicenseRecords_Exist";

                // Create the transaction
                Entity.TransActObj = Entity.ConObj.BeginTransaction( );
                Entity.CmdObj.Transaction = Entity.TransActObj;
                Entity.Cmd( );

                Entity.SqlParamIn = new SqlParameter( );
                Entity.SqlParamIn.ParameterName = "@CustID";
                Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
                Entity.SqlParamIn.Direction = ParameterDirection.Input;
                Entity.SqlParamIn.Size = 10;
                Entity.SqlParamIn.Value = ID;
                Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

                // Execute it
                Entity.Execute( );
                Entity.StoredProcedure = null;

                // Convert.ToBoolean maps a numeric output to true when it is nonzero, so 2 gives
                // true and 0 gives false. A DBNull output throws and reaches the catch after the
                // commit, where the Connection test skips the rollback.
                Entity.TransActObj.Commit( );

                // Do use "convert" and not "parse" because the return value is 
                // returned as an object type not a string type
                return Convert.ToBoolean( Entity.CmdObj.Parameters[Entity.Output].Value );
            } catch ( System.Exception e )
            {
                // Transaction Rollback, unless Commit has already ended it
                if ( Entity.TransActObj != null && Entity.TransActObj.Connection != null ) { Entity.TransActObj.Rollback( ); }
                throw new System.Exception( e.Message );
            }
        }       // ProductLicensesExist

        /// <summary>
        /// Adds the three inputs CustomerExists_Lookup receives, in this order: name (size 50),
        /// city (30) and country (30). Each value comes from this instance's properties, so any
        /// that were not set go as their "Unassigned" defaults.
        /// </summary>
        private void SetLookupParams( )
        {
            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@CustomerName";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 50;
            Entity.SqlParamIn.Value = Name;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@City";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 30;
            Entity.SqlParamIn.Value = City;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@Country";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 30;
            Entity.SqlParamIn.Value = Country;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );
        }       // SetLookupParams

        private void SetUpdateParams( )
        {
            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@CustID";
            Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 10;
            Entity.SqlParamIn.Value = ID;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            SetParams( );
        }       // SetUpdateParams

        private void SetParams( )
        {
            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@CustomerName";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 50;
            Entity.SqlParamIn.Value = Name;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@AddressLine1";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 50;
            Entity.SqlParamIn.Value = AddressLine1;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@AddressLine2";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 50;
            Entity.SqlParamIn.Value = AddressLine2;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@City";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 30;
            Entity.SqlParamIn.Value = City;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@PostCode";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 10;
            Entity.SqlParamIn.Value = PostCode;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@ProvStateCode";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 2;
            Entity.SqlParamIn.Value = ProvState;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );

            Entity.SqlParamIn = new SqlParameter( );
            Entity.SqlParamIn.ParameterName = "@Country";
            Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
            Entity.SqlParamIn.Direction = ParameterDirection.Input;
            Entity.SqlParamIn.Size = 30;
            Entity.SqlParamIn.Value = Country;
            Entity.CmdObj.Parameters.Add( Entity.SqlParamIn );
        }       // SetParams

        /// <summary>
        /// Unlike the other write paths, Lookup runs without beginning a transaction and does not
        /// roll back on failure. Its result is the Output parameter converted to int.
        /// </summary>
        public int Lookup( )
        {
            try
            {
                Entity.StoredProcedure = "CustomerExists_Lookup";
                Entity.Cmd( );

                SetLookupParams( );

                Entity.Execute( );
                Entity.StoredProcedure = null;

                // Do use "convert" and not "parse" because the return value is 
                // returned as an object type not a string type
                return Convert.ToInt32( Entity.CmdObj.Parameters[Entity.Output].Value );
            } catch ( System.Exception e )
            {
                throw new System.Exception( e.Message );
            }
        }       // Lookup

        /// <summary>
        /// Inserts the current field values through CustomerDetail_Create. ID is not sent, and the
        /// int result comes from the Output parameter.
        /// </summary>
        public int Create( )
        {
            try
            {
                Entity.StoredProcedure = "CustomerDetail_Create";

                // Create the transaction
                Entity.TransActObj = Entity.ConObj.BeginTransaction( );
                Entity.CmdObj.Transaction = Entity.TransActObj;
                Entity.Cmd( );

                SetParams( );

                // Execute it
                Entity.Execute( );
                Entity.StoredProcedure = null;

                Entity.TransActObj.Commit( );

                // Do use "convert" and not "parse" because the return value is 
                // returned as an object type not a string type
                return Convert.ToInt32( Entity.CmdObj.Parameters[Entity.Output].Value );
            } catch ( System.Exception e )
            {
                // Transaction Rollback, unless Commit has already ended it
                if ( Entity.TransActObj != null && Entity.TransActObj.Connection != null ) { Entity.TransActObj.Rollback( ); }
                throw new System.Exception( e.Message );
            }
        }       // Create

        /// <summary>
        /// Writes all fields for the row whose ID is on this instance. The Output parameter is read
        /// after the commit, so a conversion failure reaches the catch, where the Connection test
        /// skips the rollback.
        /// </summary>
        public int Update( )
        {
            try
            {
                Entity.StoredProcedure = "CustomerDetail_Update";

                // Create the transaction
                Entity.TransActObj = Entity.ConObj.BeginTransaction( );
                Entity.CmdObj.Transaction = Entity.TransActObj;
                Entity.Cmd( );

                SetUpdateParams( );

                // Execute it
                Entity.Execute( );
                Entity.StoredProcedure = null;

                Entity.TransActObj.Commit( );

                return Convert.ToInt32( Entity.CmdObj.Parameters[Entity.Output].Value );
            } catch ( System.Exception e )
            {
                // Transaction Rollback, unless Commit has already ended it
                if ( Entity.TransActObj != null && Entity.TransActObj.Connection != null ) { Entity.TransActObj.Rollback( ); }
                throw new System.Exception( e.Message );
            }
        }       // Update

        /// <summary>
        /// Convert.ToBoolean turns a nonzero int into true, so this needs at least one table and at
        /// least one row in table 0. Because &amp;&amp; short-circuits, Tables[0] is never read
        /// when Tables.Count is 0. Tables after the first are not checked.
        /// </summary>
        private static bool HasData( DataSet dsDataSet )
        {
            if ( ( Convert.ToBoolean( dsDataSet.Tables.Count ) ) && ( Convert.ToBoolean( dsDataSet.Tables[0].Rows.Count ) ) )
            { return true; }

            return false;
        }       // HasData

        /// <summary>
        /// Must run before any data method. Each Gateway call is a synchronous SOAP request to the
        /// URL taken from settings, and a network or service failure propagates out of this method
        /// uncaught.
        /// </summary>
        public void InitConnect( )
        {
            DataProvider.LMGateway.Gateway Gateway = new DataProvider.LMGateway.Gateway( );

            // Assign the bent
            Gateway.Check( "JOB_KEY_PLACEHOLDER" );
            // The string returned by GetBent is stored in Entity.Bent before Initiate and Connect
            // run.
            Entity.Bent = Gateway.GetBent( );

            // Setup the connection
            Entity.Initiate( );
            Entity.Connect( );

            Gateway = null;
        }

        public void Terminate( )
        {
            // Disconnect runs before Terminate. Because Entity is static, this also ends the
            // connection for every other instance that is using it.
            Entity.Disconnect( );
            Entity.Terminate( );
        }
    }       // Customer
}
