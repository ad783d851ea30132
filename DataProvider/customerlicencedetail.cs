namespace DataProvider
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    [Serializable()]	
		public class CustomerLicenceDetail
	{
    private CustomerLicenceDetail[] arrMe;
    private String sKeyDCID = "";
    private DateTime sStartDate = NULL_DATE;
    private DateTime sEndDate = NULL_DATE;
    private int iCustomerID = -1;
    private String sCustomerName = "Unassigned Name";
    private bool bNewCustomer;
    private String sCity = "Unassigned City";
    private String sProvState = "Unassigned Prov/State";
    private String sProductName = "Unassigned Product Name";
    private int iProductID = -1;
    private int iNewProductID = -1;
    private String sProductVersion = "0.0.0";
    private int iProductLevelNum = -1;
    private int iComponentID;
    private DateTime sExpiryDate = NULL_DATE;
    private int iLicenceCount = -1;
    private DateTime sLastRunDate = NULL_DATE;

    public static DateTime NULL_DATE = new DateTime(1901, 1, 1);

    private static bool HasData (DataSet dsDataSet) 
    {
      if ((Convert.ToBoolean(dsDataSet.Tables.Count)) && 
        (Convert.ToBoolean(dsDataSet.Tables[0].Rows.Count))) 
      {
        return(true);
      }
      return(false);
    }
    
		public CustomerLicenceDetail()
		{
		}

		// destructor 
		~CustomerLicenceDetail()
		{
		}

    public CustomerLicenceDetail[] Me
    {
      get { return arrMe; }
      set { arrMe = value; }
    }

    public String KeyDCID
    {
      get { return sKeyDCID; }
      set { sKeyDCID = value; }
    }

    public DateTime StartDate
    {
      get { return sStartDate; }
      set { sStartDate = value; }
    }

    public DateTime EndDate
    {
      get { return sEndDate; }
      set { sEndDate = value; }
    }

    public int CustomerID
    {
      get { return iCustomerID; }
      set { iCustomerID = value; }
    }

    public String CustomerName
    {
      get { return sCustomerName; }
      set { sCustomerName = value; }
    }

    public bool NewCustomer
    {
      get { return bNewCustomer; }
      set { bNewCustomer  = value; }
    }

    public String City
    {
      get { return sCity; }
      set { sCity = value; }
    }

    public String ProvState
    {
      get { return sProvState; }
      set { sProvState = value; }
    }

    public String ProductName
    {
      get { return sProductName; }
      set { sProductName = value; }
    }

    public int ProductID
    {
      get { return iProductID; }
      set { iProductID = value; }
    }

    public int NewProductID
    {
      get { return iNewProductID; }
      set { iNewProductID = value; }
    }

    public String ProductVersion
    {
      get { return sProductVersion; }
      set { sProductVersion = value; }
    }

    public int ProductLevelNum
    {
      get { return iProductLevelNum; }
      set { iProductLevelNum  = value; }
    }

    public int ComponentID
    {
      get { return iComponentID; }
      set { iComponentID  = value; }
    }

    public DateTime ExpiryDate
    {
      get { return sExpiryDate; }
      set { sExpiryDate  = value; }
    }

    public int LicenceCount
    {
      get { return iLicenceCount; }
      set { iLicenceCount = value; }
    }

    public DateTime LastRunDate
    {
      get { return sLastRunDate; }
      set { sLastRunDate = value; }
    }

    public void InitConnect()
    {
      DataProvider.LMGateway.Gateway objGateway = new DataProvider.LMGateway.Gateway();
      objGateway.Check("APPLICATION_PASSWORD_PLACEHOLDER");
      DataProvider.Data.Entity.Bent = objGateway.GetBent();
      DataProvider.Data.Entity.Initiate();
      DataProvider.Data.Entity.Connect();
      objGateway = null;
    }

    public void Terminate()
    {
      DataProvider.Data.Entity.Disconnect();
      DataProvider.Data.Entity.Terminate();
    }
    
    private void SetGetParamsBySelection()
    {
      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@StartDate";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.DateTime;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 2;
      DataProvider.Data.Entity.SqlParamIn.Value = DBNull.Value;
      if (StartDate != NULL_DATE)
      {
        DataProvider.Data.Entity.SqlParamIn.Value = this.sStartDate;
      }
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@EndDate";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.DateTime;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 2;
      DataProvider.Data.Entity.SqlParamIn.Value = DBNull.Value;
      if (EndDate != NULL_DATE)
      {
        DataProvider.Data.Entity.SqlParamIn.Value = this.sEndDate;
      }
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@CustomerID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      if (CustomerID == -1)
      {
        DataProvider.Data.Entity.SqlParamIn.Value = DBNull.Value;
      }
      else
      {
        DataProvider.Data.Entity.SqlParamIn.Value = CustomerID;
      }
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@ProductID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      if (ProductID == -1)
      {
        DataProvider.Data.Entity.SqlParamIn.Value = DBNull.Value;
      }
      else
      {
        DataProvider.Data.Entity.SqlParamIn.Value = ProductID;
      }
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  
    }
    
		private void SetGetParamsByID(
      string sKeyDCID)
    {
      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@KeyDCID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.NText;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 10;
      DataProvider.Data.Entity.SqlParamIn.Value = sKeyDCID;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  
    }

    private void SetUpdateParams()
    {
      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@KeyDCID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.VarChar;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = this.KeyDCID.Length;
      DataProvider.Data.Entity.SqlParamIn.Value = this.KeyDCID;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@CustomerID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      if (CustomerID == -1)
      {
        DataProvider.Data.Entity.SqlParamIn.Value = DBNull.Value;
      }
      else
      {
        DataProvider.Data.Entity.SqlParamIn.Value = CustomerID;
      }
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@NewCustomer";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Bit;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      DataProvider.Data.Entity.SqlParamIn.Value = NewCustomer;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  
      
      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@ProductID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      DataProvider.Data.Entity.SqlParamIn.Value = ProductID;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@NewProductID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      DataProvider.Data.Entity.SqlParamIn.Value = NewProductID;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@ExpiryDate";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.DateTime;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 2;
      DataProvider.Data.Entity.SqlParamIn.Value = ExpiryDate;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@LicenceCount";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      DataProvider.Data.Entity.SqlParamIn.Value = LicenceCount;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      return;
    }

    private void SetDeleteParams()
    {
      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@KeyDCID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.VarChar;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = this.KeyDCID.Length;
      DataProvider.Data.Entity.SqlParamIn.Value = this.KeyDCID;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
      DataProvider.Data.Entity.SqlParamIn.ParameterName = "@ProductID";
      DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.Int;
      DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
      DataProvider.Data.Entity.SqlParamIn.Size = 1;
      DataProvider.Data.Entity.SqlParamIn.Value = ProductID;
      DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  

      return;
    }

    public int GetAllByID()
    {
      try
      {
        DataProvider.Data.Entity.StoredProcedure = "LicenceDetailByID_Get";
        DataProvider.Data.Entity.Cmd();
    
        SetGetParamsByID(sKeyDCID);
          
        DataProvider.Data.Entity.Fill();

        Clone();

        DataProvider.Data.Entity.StoredProcedure = null;
        return(Convert.ToInt32(DataProvider.Data.Entity.CmdObj.Parameters[DataProvider.Data.Entity.RowCount].Value));
      }
      catch (Exception e)
      {
				throw new Exception(e.Message);
			}
    }    

    public int GetBySelection()
    {
      try
      {
        DataProvider.Data.Entity.StoredProcedure = "LicenceDetail_Get";
        DataProvider.Data.Entity.Cmd();
                    
        SetGetParamsBySelection();
          
        DataProvider.Data.Entity.Fill();

        Clone_GetBySelectionResult();

        DataProvider.Data.Entity.StoredProcedure = null;
        return(Convert.ToInt32(DataProvider.Data.Entity.CmdObj.Parameters[DataProvider.Data.Entity.RowCount].Value));
      }
      catch (Exception e)
      {
				throw new Exception(e.Message);
			}
    } 

    public int Update()
    {
      try
      {
        DataProvider.Data.Entity.StoredProcedure = "LicenceDetail_Update";

        // Transaction Start
        DataProvider.Data.Entity.TransActObj = DataProvider.Data.Entity.ConObj.BeginTransaction();
        DataProvider.Data.Entity.CmdObj.Transaction = DataProvider.Data.Entity.TransActObj;

        DataProvider.Data.Entity.Cmd();

        SetUpdateParams();
              
        DataProvider.Data.Entity.Execute();

        DataProvider.Data.Entity.StoredProcedure = null;
        
        // Transaction Commit
        DataProvider.Data.Entity.TransActObj.Commit();

        return(Convert.ToInt32(DataProvider.Data.Entity.CmdObj.Parameters[DataProvider.Data.Entity.RowCount].Value));
      }
      catch (Exception e)
      {
        // Transaction Rollback
        if (DataProvider.Data.Entity.TransActObj != null)
        {
          DataProvider.Data.Entity.TransActObj.Rollback();
        }
				throw new Exception(e.Message);
			}
    }    

    public int Delete()
    {
      try
      {
        DataProvider.Data.Entity.StoredProcedure = "LicenceDetail_Delete";

        // Transaction Start
        DataProvider.Data.Entity.TransActObj = DataProvider.Data.Entity.ConObj.BeginTransaction();
        DataProvider.Data.Entity.CmdObj.Transaction = DataProvider.Data.Entity.TransActObj;

        DataProvider.Data.Entity.Cmd();

        SetDeleteParams();
              
        DataProvider.Data.Entity.Execute();

        DataProvider.Data.Entity.StoredProcedure = null;

        // Transaction Commit
        DataProvider.Data.Entity.TransActObj.Commit();

        return(Convert.ToInt32(DataProvider.Data.Entity.CmdObj.Parameters[DataProvider.Data.Entity.Output].Value));
      }
      catch (Exception e)
      {
        // Transaction Rollback
        if (DataProvider.Data.Entity.TransActObj != null)
        {
          DataProvider.Data.Entity.TransActObj.Rollback();
        }
				throw new Exception(e.Message);
			}
    }    

    public int Lookup()
    {
      try
      {
        DataProvider.Data.Entity.StoredProcedure = "LicenceDetail_Lookup";
        DataProvider.Data.Entity.Cmd();
    
        DataProvider.Data.Entity.SqlParamIn = new SqlParameter();
        DataProvider.Data.Entity.SqlParamIn.ParameterName = "@KeyDCID";
        DataProvider.Data.Entity.SqlParamIn.SqlDbType = SqlDbType.VarChar;
        DataProvider.Data.Entity.SqlParamIn.Direction = ParameterDirection.Input;
        DataProvider.Data.Entity.SqlParamIn.Size = this.KeyDCID.Length;
        DataProvider.Data.Entity.SqlParamIn.Value = this.KeyDCID;
        DataProvider.Data.Entity.CmdObj.Parameters.Add(DataProvider.Data.Entity.SqlParamIn);  
              
        DataProvider.Data.Entity.Execute();

        DataProvider.Data.Entity.StoredProcedure = null;
        return(Convert.ToInt32(DataProvider.Data.Entity.CmdObj.Parameters[DataProvider.Data.Entity.Output].Value));
      }
      catch (Exception e)
      {
				throw new Exception(e.Message);
			}
    }    

    private void Clone()
    {
      int iCounter;

      if (!HasData(DataProvider.Data.Entity.DataSetObj))
      {
        return;
      }
  
      Me = new CustomerLicenceDetail[DataProvider.Data.Entity.DataSetObj.Tables[0].Rows.Count];
      for (iCounter = 0; iCounter < DataProvider.Data.Entity.DataSetObj.Tables[0].Rows.Count; iCounter++)
      {
        Me[iCounter] = new CustomerLicenceDetail();
        
        Me[iCounter].KeyDCID = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["KeyDCID"].Ordinal]);

        Me[iCounter].CustomerName = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["CustomerName"].Ordinal]);

        Me[iCounter].City = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["City"].Ordinal]);

        Me[iCounter].ProvState = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProvStateCode"].Ordinal]);
            
        Me[iCounter].ProductName = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProductName"].Ordinal]);
            
        Me[iCounter].ProductVersion = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProductVerNum"].Ordinal]);

        Me[iCounter].ProductLevelNum = Convert.ToInt32(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProductLevelNum"].Ordinal]);
            
        Me[iCounter].ComponentID = Convert.ToInt32(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ComponentID"].Ordinal]);
            
        Me[iCounter].ExpiryDate = Convert.ToDateTime(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ExpiryDate"].Ordinal]);

        Me[iCounter].LicenceCount = Convert.ToInt32(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["LicenceCount"].Ordinal]);
            
        Me[iCounter].LastRunDate = NULL_DATE;
        if (DBNull.Value != DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
          ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["LastRunDate"].Ordinal])
        {
          Me[iCounter].LastRunDate = Convert.ToDateTime(
            DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
              ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["LastRunDate"].Ordinal]);
        }
      }
      return;
    }
    
    private void Clone_GetBySelectionResult()
    {
      int iCounter;

      if (!HasData(DataProvider.Data.Entity.DataSetObj))
      {
        return;
      }
  
      Me = new CustomerLicenceDetail[DataProvider.Data.Entity.DataSetObj.Tables[0].Rows.Count];
      for (iCounter = 0; iCounter < DataProvider.Data.Entity.DataSetObj.Tables[0].Rows.Count; iCounter++)
      {
        Me[iCounter] = new CustomerLicenceDetail();
        
        Me[iCounter].CustomerName = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["CustomerName"].Ordinal]);

        Me[iCounter].City = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["City"].Ordinal]);

        Me[iCounter].ProvState = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProvStateCode"].Ordinal]);
            
        Me[iCounter].KeyDCID = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["KeyDCID"].Ordinal]);
            
        Me[iCounter].ProductName = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProductName"].Ordinal]);
            
        Me[iCounter].ExpiryDate = Convert.ToDateTime(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ExpiryDate"].Ordinal]);

        Me[iCounter].LicenceCount = Convert.ToInt32(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["LicenceCount"].Ordinal]);
            
        Me[iCounter].LastRunDate = NULL_DATE;
        if (DBNull.Value != DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
          ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["LastRunDate"].Ordinal])
        {
          Me[iCounter].LastRunDate = Convert.ToDateTime(
            DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
              ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["LastRunDate"].Ordinal]);
        }
 
        Me[iCounter].ProductVersion = Convert.ToString(
          DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
            ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProductVerNum"].Ordinal]);
      }
      return;
    }
  }
}
