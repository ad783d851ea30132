using System;

using System.Data;
using System.Data.SqlClient;

namespace DataProvider.Data
{
    /// <summary>
    /// The database access that every record class shares: one connection, made from the
    /// connection string that the gateway hands out (Bent), and one command that every stored
    /// procedure call reuses.
    /// </summary>
    public sealed class Entity
    {
        // Names of the two output parameters that Cmd( ) adds to every call
        public const string RowCount = "@RowCount";
        public const string Output = "@Output";

        public static string Bent;
        public static string StoredProcedure;

        public static SqlConnection ConObj;
        public static SqlCommand CmdObj;
        public static SqlParameter SqlParamIn;
        public static SqlTransaction TransActObj;
        public static DataSet DataSetObj;

        private Entity( ) { }

        public static void Initiate( )
        {
            ConObj = new SqlConnection( Bent );
            CmdObj = new SqlCommand( );
            CmdObj.Connection = ConObj;
        }

        public static void Connect( ) { ConObj.Open( ); }

        public static void Disconnect( ) { ConObj.Close( ); }

        public static void Terminate( )
        {
            CmdObj.Dispose( );
            ConObj.Dispose( );
            CmdObj = null;
            ConObj = null;
            TransActObj = null;
            DataSetObj = null;
        }

        /// <summary>
        /// Sets the shared command up for StoredProcedure with only the two output parameters.
        /// The command's transaction stays as the caller attached it.
        /// </summary>
        public static void Cmd( )
        {
            CmdObj.CommandType = CommandType.StoredProcedure;
            CmdObj.CommandText = StoredProcedure;
            CmdObj.Parameters.Clear( );

            CmdObj.Parameters.Add( RowCount, SqlDbType.Int ).Direction = ParameterDirection.Output;
            CmdObj.Parameters.Add( Output, SqlDbType.Int ).Direction = ParameterDirection.Output;
        }

        public static void Fill( )
        {
            DataSetObj = new DataSet( );
            new SqlDataAdapter( CmdObj ).Fill( DataSetObj );
        }

        public static int Execute( ) { return CmdObj.ExecuteNonQuery( ); }
    }       // Entity
}
