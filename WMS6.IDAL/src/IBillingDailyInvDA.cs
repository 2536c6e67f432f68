using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for billing daily inv.</summary>
    public interface IBillingDailyInvDA
    {
        /// <summary>Gets billing daily inv by ID.</summary>
        BillingDailyInvInfo GetBillingDailyInvByID(DataBase dataBase, DbTransaction tran, string docID, string billingObjectID, string isStatement, string whLoginID);

        /// <summary>Updates billing daily inv.</summary>
        int UpdateBillingDailyInv(DataBase dataBase, DbTransaction tran, BillingDailyInvInfo billingDailyInvInfo, List<string> dataBaseID);
    }
}
