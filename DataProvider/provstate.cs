namespace DataProvider
{
    using System;
    using System.Data;

		public class ProvState
	{
    private ProvState[] arrMe;
    private String sProvStateCode = "--";

		public ProvState()
		{
		}

		// destructor 
		~ProvState()
		{
		}

    public ProvState[] Me
    {
      get { return arrMe; }
      set { arrMe = value; }
    }

    public String ProvStateCode
    {
      get { return sProvStateCode; }
      set { sProvStateCode = value; }
    }

    public int GetAll()
    {
      int iCounter;
      
      try
      {
        DataProvider.Data.Entity.StoredProcedure = "ProvStateList_Get";
        DataProvider.Data.Entity.Cmd();
        DataProvider.Data.Entity.Fill();

        if (!HasData(DataProvider.Data.Entity.DataSetObj))
        {
          return(0);
        }

        Me = new ProvState[DataProvider.Data.Entity.DataSetObj.Tables[0].Rows.Count];
        for (iCounter = 0; iCounter < DataProvider.Data.Entity.DataSetObj.Tables[0].Rows.Count; iCounter++)
        {
          Me[iCounter] = new ProvState();
          
          Me[iCounter].ProvStateCode = Convert.ToString(
            DataProvider.Data.Entity.DataSetObj.Tables[0].Rows[iCounter].
              ItemArray[DataProvider.Data.Entity.DataSetObj.Tables[0].Columns["ProvStateCode"].Ordinal]);
        }

        DataProvider.Data.Entity.StoredProcedure = null;
        return(Convert.ToInt32(DataProvider.Data.Entity.CmdObj.Parameters[DataProvider.Data.Entity.RowCount].Value));
      }
      catch (Exception e)
      {
				throw new Exception(e.Message);
			}
    }

    private static bool HasData (DataSet dsDataSet) 
    {
      if ((Convert.ToBoolean(dsDataSet.Tables.Count)) && 
        (Convert.ToBoolean(dsDataSet.Tables[0].Rows.Count))) 
      {
        return(true);
      }
      return(false);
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

  }
}
