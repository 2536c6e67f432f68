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
    /// Data access for inv sku loc.
    /// </summary>
    public interface IInvSkuLocDA
    {
        /// <summary>
        /// Checks whether the inv sku loc ID already exists.
        /// </summary>
        bool CheckInvSkuLocIDUnique(string ownerID, string skuID, string loc, string whLoginID);

        /// <summary>
        /// Deletes inv sku loc (in the given transaction).
        /// </summary>
        int DeleteInvSkuLoc(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> pk3, string whLoginID);

        /// <summary>
        /// Gets inv sku loc by ID (in the given transaction).
        /// </summary>
        InvSkuLocInfo GetInvSkuLocByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string toLoc, string whLoginID);

        /// <summary>
        /// Gets inv sku loc by ID.
        /// </summary>
        InvSkuLocInfo GetInvSkuLocByID(string mainID, string subID, string pk3, string whLoginID);

        /// <summary>
        /// Gets inv sku loc by ID as a list.
        /// </summary>
        List<InvSkuLocInfo> GetInvSkuLocByID(string ownerID, string skuID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv sku loc by sql where as a list.
        /// </summary>
        List<InvSkuLocInfo> GetInvSkuLocBySqlWhere(List<string> paraList, string replenishmentTaskNumber, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts inv sku loc (in the given transaction).
        /// </summary>
        int InsertInvSkuLoc(DataBase dataBase, DbTransaction tran, InvSkuLocInfo invSkuLocInfo, string whLoginID);

        /// <summary>
        /// Inserts inv sku loc.
        /// </summary>
        int InsertInvSkuLoc(InvSkuLocInfo invSkuLocInfo, string whLoginID);

        /// <summary>
        /// Updates inv sku loc (in the given transaction).
        /// </summary>
        int UpdateInvSkuLoc(DataBase dataBase, DbTransaction tran, InvSkuLocInfo invSkuLocInfo, string updateType, string whLoginID);

        /// <summary>
        /// Updates inv sku loc (in the given transaction).
        /// </summary>
        int UpdateInvSkuLoc(DataBase dataBase, DbTransaction tran, InvSkuLocInfo invSkuLocInfo, string whLoginID);

        /// <summary>
        /// Updates inv sku loc.
        /// </summary>
        int UpdateInvSkuLoc(InvSkuLocInfo invSkuLocInfo, string whLoginID);
    }
}
