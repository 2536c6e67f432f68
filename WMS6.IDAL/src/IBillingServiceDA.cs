using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for billing service.</summary>
    public interface IBillingServiceDA
    {
        /// <summary>Deletes billing service.</summary>
        int DeleteBillingService(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all billing service records.</summary>
        DataSet GetAllBillingService(string whLoginID);

        /// <summary>Gets billing service by ID.</summary>
        BillingServiceInfo GetBillingServiceByID(string id, string whLoginID);

        /// <summary>Gets billing service by ID.</summary>
        BillingServiceInfo GetBillingServiceByID(DataBase dataBase, DbTransaction tran, string billingServiceID, string whLoginID);

        /// <summary>Gets the billing service records matching the query conditions.</summary>
        DataSet GetBillingServiceByQueryList(List<string> conList, BillingServiceQueryEntity billingServiceQueryEntity, string whLoginID);

        /// <summary>Inserts billing service.</summary>
        int InsertBillingService(DataBase dataBase, DbTransaction tran, BillingServiceInfo billingServiceInfo, string whLoginID);

        /// <summary>Updates billing service.</summary>
        int UpdateBillingService(DataBase dataBase, DbTransaction tran, BillingServiceInfo billingServiceInfo, string whLoginID);
    }
}
