using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for accessorial charges.</summary>
    public interface IAccessorialChargesDA
    {
        /// <summary>Deletes accessorial charges.</summary>
        int DeleteAccessorialCharges(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets accessorial charges by ID.</summary>
        List<AccessorialChargesInfo> GetAccessorialChargesByID(string orderID, string accessorialType, string whLoginID);

        /// <summary>Gets accessorial charges by ID.</summary>
        AccessorialChargesInfo GetAccessorialChargesByID(DataBase dataBase, DbTransaction tran, string accessorialChargesID, string whLoginID);

        /// <summary>Gets accessorial charges by order ID.</summary>
        List<AccessorialChargesInfo> GetAccessorialChargesByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>Gets accessorial charges by where.</summary>
        AccessorialChargesInfo GetAccessorialChargesByWhere(string _where, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the accessorial charges in bound records matching the query conditions.</summary>
        DataSet GetAccessorialChargesInBoundByQueryList(List<string> whereClause, AccessorialChargesQueryEntity accessorialChargesQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets accessorial charges in bound order by ID.</summary>
        AccessorialChargesOrderInfo GetAccessorialChargesInBoundOrderByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets accessorial charges in bound order detail by ID.</summary>
        List<AccessorialChargesOrderDetailInfo> GetAccessorialChargesInBoundOrderDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets accessorial charges movement by ID.</summary>
        AccessorialChargesOrderInfo GetAccessorialChargesMovementByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the accessorial charges movement records matching the query conditions.</summary>
        DataSet GetAccessorialChargesMovementByQueryList(List<string> whereClause, AccessorialChargesQueryEntity accessorialChargesQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets accessorial charges movement detail by ID.</summary>
        List<AccessorialChargesOrderDetailInfo> GetAccessorialChargesMovementDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the accessorial charges out bound records matching the query conditions.</summary>
        DataSet GetAccessorialChargesOutBoundByQueryList(List<string> whereClause, AccessorialChargesQueryEntity accessorialChargesQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets accessorial charges out bound order by ID.</summary>
        AccessorialChargesOrderInfo GetAccessorialChargesOutBoundOrderByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets accessorial charges out bound order detail by ID.</summary>
        List<AccessorialChargesOrderDetailInfo> GetAccessorialChargesOutBoundOrderDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets all accessorial charges records.</summary>
        DataSet GetAllAccessorialCharges(string whLoginID);

        /// <summary>Inserts accessorial charges.</summary>
        int InsertAccessorialCharges(DataBase dataBase, DbTransaction tran, AccessorialChargesInfo accessorialChargesInfo, string whLoginID);

        /// <summary>Updates accessorial charges.</summary>
        int UpdateAccessorialCharges(DataBase dataBase, DbTransaction tran, AccessorialChargesInfo accessorialChargesInfo, string whLoginID);

        /// <summary>Updates accessorial charges is checked.</summary>
        int UpdateAccessorialChargesIsChecked(DataBase dataBase, DbTransaction tran, string accessorialChargesID, string whLoginID);
    }
}
