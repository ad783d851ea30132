using System;
using System.Data;
using System.Data.SqlClient;

namespace DataProvider
{
	public class KeyDCID
	{
		private KeyDCID[] arrMe = null;
		private string sID = "Unassigned ID";
		private int iCustomerID = -1;

		public KeyDCID()
		{
		}

		~KeyDCID()
		{
		}
		
		public KeyDCID[] Me
		{ 
			get{ return(arrMe); }
			set{ arrMe = value; }
		}

		public string ID
		{ 
			get{ return(sID); }
			set{ sID = value; }
		}

		public int CustomerID
		{ 
			get{ return(iCustomerID); }
			set{ iCustomerID = value; }
		}

		public int Get(ref string sSearchID)
		{
			try
			{
				Data.Entity.StoredProcedure = "KeyDCIDList_Get";

				//Create Command
				Data.Entity.Cmd();

				//Parameter In
				Data.Entity.SqlParamIn = new SqlParameter();
				Data.Entity.SqlParamIn.ParameterName ="@SearchID";
				Data.Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
				Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
				Data.Entity.SqlParamIn.Size = 10;
				Data.Entity.SqlParamIn.Value = sSearchID;
				Data.Entity.CmdObj.Parameters.Add(Data.Entity.SqlParamIn);

				Data.Entity.Fill();

				if(!HasData(Data.Entity.DataSetObj))
				{
					return(0);
				}

				Me = new KeyDCID[Data.Entity.DataSetObj.Tables[0].Rows.Count];

				for(int i = 0; i < Data.Entity.DataSetObj.Tables[0].Rows.Count; i++)
				{
					Me[i] = new KeyDCID();
					Me[i].ID = Convert.ToString(Data.Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Data.Entity.DataSetObj.Tables[0].Columns["KeyDCID"].Ordinal]);
					Me[i].CustomerID = Convert.ToInt32(Data.Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Data.Entity.DataSetObj.Tables[0].Columns["CustomerID_FK"].Ordinal]);
				}
				
				Data.Entity.StoredProcedure = null;
				return(Convert.ToInt32(Data.Entity.CmdObj.Parameters[Data.Entity.RowCount].Value));
			}
			catch(Exception ex)
			{
				throw(new Exception(ex.Message));
			}
		}

		private static bool HasData(DataSet dsDataSet)
		{
			if(Convert.ToBoolean(dsDataSet.Tables.Count) && Convert.ToBoolean(dsDataSet.Tables[0].Rows.Count))
			{
				return(true);
			}

			return(false);
		}

		public void InitConnect()
		{
			LMGateway.Gateway Gtw = new LMGateway.Gateway();
			Gtw.Check("YOUR_GATEWAY_KEY");

			Data.Entity.Bent = Gtw.GetBent();
			Data.Entity.Initiate();
			Data.Entity.Connect();
			
			Gtw = null;
		}

		public void Terminate()
		{
			Data.Entity.Disconnect();
			Data.Entity.Terminate();
		}
	}
}
