/*
 * Loads every user level through the UserLevels_Get stored procedure into an array of name and
 * number pairs. It uses the same static Entity command and connection state as the other data
 * classes, so InitConnect must run before GetAll and Terminate after it. GetAll fills the DataSet
 * and then Clone copies each row into Me.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using DataProvider.Data;

namespace DataProvider
{
    public class UserLevel
    {
        private UserLevel[] arrMe;
        private int iNum = -1;
        private string sName = "Unassigned Name";

        // INITIALIZERS
        public UserLevel( ) { }
        ~UserLevel( ) { }

        // PROPS
        public UserLevel[] Me { get { return arrMe; } set { arrMe = value; } }
        public int Num { get { return iNum; } set { iNum = value; } }
        public string Name { get { return sName; } set { sName = value; } }

        /// <summary>
        /// True only when at least one table exists and table 0 has a row. Because &amp;&amp;
        /// short-circuits, Tables[0] is never read when there are no tables.
        /// </summary>
        private static bool HasData( DataSet dsDataSet )
        {
            if ( ( Convert.ToBoolean( dsDataSet.Tables.Count ) ) && ( Convert.ToBoolean( dsDataSet.Tables[0].Rows.Count ) ) )
            { return true; }

            return false;
        }       // HasData

        public void InitConnect( )
        {
            DataProvider.LMGateway.Gateway Gateway = new DataProvider.LMGateway.Gateway( );

            // Assign the bent
            Gateway.Check( "JOB_KEY_PLACEHOLDER" );
            Entity.Bent = Gateway.GetBent( );

            // Setup the connection
            Entity.Initiate( );
            Entity.Connect( );

            Gateway = null;
        }

        public void Terminate( )
        {
            Entity.Disconnect( );
            Entity.Terminate( );
        }

        /// <summary>
        /// Returns the value of the RowCount parameter, not the length of Me. When there are no
        /// rows, Clone leaves Me unchanged.
        /// </summary>
        public int GetAll( )
        {
            try
            {
                Entity.StoredProcedure = "UserLevels_Get";
                Entity.Cmd( );

                Entity.Fill( );

                Clone( );

                Entity.StoredProcedure = null;
                return Convert.ToInt32( Entity.CmdObj.Parameters[Entity.RowCount].Value );
            } catch ( System.Exception e )
            {
                throw new System.Exception( e.Message );
            }
        }       // GetAll

        // Clone from the dataset
        private void Clone( )
        {
            if ( !HasData( Entity.DataSetObj ) ) { return; }

            Me = new UserLevel[Entity.DataSetObj.Tables[0].Rows.Count];

            for ( int i = 0; i < Entity.DataSetObj.Tables[0].Rows.Count; i++ )
            {
                Me[i] = new UserLevel( );
                // The LevelName and LevelNum columns are found by name. A DBNull LevelNum makes
                // Convert.ToInt32 throw, while a DBNull LevelName becomes an empty string.
                Me[i].Name = Convert.ToString( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["LevelName"].Ordinal] );
                Me[i].Num = Convert.ToInt32( Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Entity.DataSetObj.Tables[0].Columns["LevelNum"].Ordinal] );
            }
        }       // Clone
    }       // UserLevel
}
