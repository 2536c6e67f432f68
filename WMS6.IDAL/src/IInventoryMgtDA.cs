using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for inventory mgt.
    /// </summary>
    public interface IInventoryMgtDA
    {
        /// <summary>
        /// Gets inventory by query enetiy.
        /// </summary>
        DataSet GetInventoryByQueryEnetiy(InventoryQueryEntity model, List<string> myWhere, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inventory info by loc as a list.
        /// </summary>
        List<InventoryInfo> GetInventoryInfoByLoc(string fromLoc, string whLoginID);

        /// <summary>
        /// Gets inventory info by lot attribute as a list.
        /// </summary>
        List<InventoryInfo> GetInventoryInfoByLotAttribute(LotAttributeInfo lotAttributeInfo, string fromLoc, string fromLpnID, string orderBy, string whLoginID);

        /// <summary>
        /// Gets inventory info by lot attribute as a list (in the given transaction).
        /// </summary>
        List<InventoryInfo> GetInventoryInfoByLotAttribute(DataBase dataBase, DbTransaction tran, LotAttributeInfo lotAttributeInfo, string fromLoc, string fromLpnID, string orderBy, string whLoginID);

        /// <summary>
        /// Gets inventory info by lot attribute as a list.
        /// </summary>
        List<InventoryInfo> GetInventoryInfoByLotAttribute(LotAttributeInfo lotAttributeInfo, string orderBy, string whLoginID);

        /// <summary>
        /// Gets inventory info by lpn ID.
        /// </summary>
        InventoryInfo GetInventoryInfoByLpnID(string lpnID, string whLoginID);

        /// <summary>
        /// Gets inventory info by lpn ID (in the given transaction).
        /// </summary>
        InventoryInfo GetInventoryInfoByLpnID(DataBase dataBase, DbTransaction tran, string lpnID, string whLoginID);

        /// <summary>
        /// Gets inventory info by replenishment as a list (in the given transaction).
        /// </summary>
        List<InventoryInfo> GetInventoryInfoByReplenishment(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, List<string> locTypeList, string status, string orderCondition, string whLoginID);

        /// <summary>
        /// Gets inventory info by where as a list.
        /// </summary>
        List<InventoryInfo> GetInventoryInfoByWhere(string strWhere, string whLoginID);
    }
}
