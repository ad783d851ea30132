using System;
using System.Data;
using System.Data.SqlClient;

namespace DataProvider
{
	public class User
	{
		private User[] arrMe = null;

		private string sName = "Unassigned Name";
		private string sPassword = "Unassigned Password";
		private int iLevelNum = -1;

		public User()
		{
		}

		~User()
		{
		}
		
		public User[] Me
		{ 
			get{ return(arrMe); }
			set{ arrMe = value; }
		}

		public string Name
		{ 
			get{ return(sName); }
			set{ sName = value; }
		}

		public string Password
		{ 
			get{ return(sPassword); }
			set{ sPassword = value; }
		}

		public int LevelNum
		{ 
			get{ return(iLevelNum); }
			set{ iLevelNum = value; }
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

		public int GetAll()
		{
			try
			{
				Data.Entity.StoredProcedure = "UserList_Get";

				//Create Command
				Data.Entity.Cmd();

				Data.Entity.Fill();

				Clone();
				Data.Entity.StoredProcedure = null;
				return(Convert.ToInt32(Data.Entity.CmdObj.Parameters[Data.Entity.RowCount].Value));
			}
			catch(Exception e)
			{
				throw(new Exception(e.Message));
			}
		}

		private void SetParams()
		{
			//Parameter In
			Data.Entity.SqlParamIn = new SqlParameter();
			Data.Entity.SqlParamIn.ParameterName ="@UserName";
			Data.Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
			Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
			Data.Entity.SqlParamIn.Size = 30;
			Data.Entity.SqlParamIn.Value = Name;
			Data.Entity.CmdObj.Parameters.Add(Data.Entity.SqlParamIn);

			//Parameter In
			Data.Entity.SqlParamIn = new SqlParameter();
			Data.Entity.SqlParamIn.ParameterName ="@UserPassword";
			Data.Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
			Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
			Data.Entity.SqlParamIn.Size = 30;
			Data.Entity.SqlParamIn.Value = Password;
			Data.Entity.CmdObj.Parameters.Add(Data.Entity.SqlParamIn);

			//Parameter In
			Data.Entity.SqlParamIn = new SqlParameter();
			Data.Entity.SqlParamIn.ParameterName ="@UserLevelNum";
			Data.Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
			Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
			Data.Entity.SqlParamIn.Size = 1;
			Data.Entity.SqlParamIn.Value = LevelNum;
			Data.Entity.CmdObj.Parameters.Add(Data.Entity.SqlParamIn);
		}

		public int Create()
		{
			try
			{
				Data.Entity.StoredProcedure = "User_Create";

				Data.Entity.TransActObj = Data.Entity.ConObj.BeginTransaction();
				Data.Entity.CmdObj.Transaction = Data.Entity.TransActObj;

				//Create Command
				Data.Entity.Cmd();
							
				SetParams();

				Data.Entity.Execute();
				Data.Entity.StoredProcedure = null;

				Data.Entity.TransActObj.Commit();
				return(Convert.ToInt32(Data.Entity.CmdObj.Parameters[Data.Entity.Output].Value));
			}
			catch(Exception e)
			{
				// Transaction Rollback, unless Commit has already ended it
				if(Data.Entity.TransActObj != null && Data.Entity.TransActObj.Connection != null)
				{
					Data.Entity.TransActObj.Rollback();
				}
				throw(new Exception(e.Message));
			}
		}

		public int Update()
		{
			try
			{
				Data.Entity.StoredProcedure = "User_Update";

				Data.Entity.TransActObj = Data.Entity.ConObj.BeginTransaction();
				Data.Entity.CmdObj.Transaction = Data.Entity.TransActObj;

				//Create Command
				Data.Entity.Cmd();
							
				SetParams();

				Data.Entity.Execute();
				Data.Entity.StoredProcedure = null;

				Data.Entity.TransActObj.Commit();
				return(Convert.ToInt32(Data.Entity.CmdObj.Parameters[Data.Entity.Output].Value));
			}
			catch(Exception e)
			{
				// Transaction Rollback, unless Commit has already ended it
				if(Data.Entity.TransActObj != null && Data.Entity.TransActObj.Connection != null)
				{
					Data.Entity.TransActObj.Rollback();
				}
				throw(new Exception(e.Message));
			}
		}

		public int Delete()
		{
			try
			{
				Data.Entity.StoredProcedure = "User_Delete";

				Data.Entity.TransActObj = Data.Entity.ConObj.BeginTransaction();
				Data.Entity.CmdObj.Transaction = Data.Entity.TransActObj;

				//Create Command
				Data.Entity.Cmd();
							
				//Parameter In
				Data.Entity.SqlParamIn = new SqlParameter();
				Data.Entity.SqlParamIn.ParameterName ="@UserName";
				Data.Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
				Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
				Data.Entity.SqlParamIn.Size = 30;
				Data.Entity.SqlParamIn.Value = Name;
				Data.Entity.CmdObj.Parameters.Add(Data.Entity.SqlParamIn);

				Data.Entity.Execute();
				Data.Entity.StoredProcedure = null;

				Data.Entity.TransActObj.Commit();
				return(Convert.ToInt32(Data.Entity.CmdObj.Parameters[Data.Entity.Output].Value));
			}
			catch(Exception e)
			{
				// Transaction Rollback, unless Commit has already ended it
				if(Data.Entity.TransActObj != null && Data.Entity.TransActObj.Connection != null)
				{
					Data.Entity.TransActObj.Rollback();
				}
				throw(new Exception(e.Message));
			}
		}

		private void Clone()
		{
			if(!HasData(Data.Entity.DataSetObj))
			{
				return;
			}

			Me = new User[Data.Entity.DataSetObj.Tables[0].Rows.Count];

			for(int i = 0; i < Data.Entity.DataSetObj.Tables[0].Rows.Count; i++)
			{
				Me[i] = new User();
				Me[i].Name = Convert.ToString(Data.Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Data.Entity.DataSetObj.Tables[0].Columns["UserName"].Ordinal]);
				Me[i].Password = Convert.ToString(Data.Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Data.Entity.DataSetObj.Tables[0].Columns["UserPassword"].Ordinal]);
				Me[i].LevelNum = Convert.ToInt32(Data.Entity.DataSetObj.Tables[0].Rows[i].ItemArray[Data.Entity.DataSetObj.Tables[0].Columns["UserLevelNum_FK"].Ordinal]);
			}
		}

	}
}
