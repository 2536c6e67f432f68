using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for billing order.</summary>
    public interface IBillingOrderDA
    {
        /// <summary>Gets all billing order records.</summary>
        DataSet GetAllBillingOrder(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets billing order by order ID and order type.</summary>
        BillingOrderInfo GetBillingOrderByOrderIDAndOrderType(DataBase dataBase, DbTransaction tran, string docID, string docType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the billing order records matching the query conditions.</summary>
        DataSet GetBillingOrderByQueryList(List<string> queryCondition, BillingOrderQueryEntity billingOrderQueryEntity, string whLoginID, PubParasInfo pubParasInfo);
    }
}
