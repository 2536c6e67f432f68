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
    /// Data access for lot attribute.
    /// </summary>
    public interface ILotAttributeDA
    {
        /// <summary>
        /// Checks is has same lot (in the given transaction).
        /// </summary>
        string CheckIsHasSameLot(DataBase dataBase, DbTransaction tran, ReceiptLotInfo receiptLotInfo, string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Checks is has same lot.
        /// </summary>
        string CheckIsHasSameLot(ReceiptLotInfo receiptLotInfo, string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Checks whether the lot attribute ID already exists (in the given transaction).
        /// </summary>
        bool CheckLotAttributeIDUnique(DataBase dataBase, DbTransaction tran, string lot, string whLoginID);

        /// <summary>
        /// Gets inv lot attribute by ID as a list.
        /// </summary>
        List<LotAttributeInfo> GetInvLotAttributeByID(string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets lot attribute by ID.
        /// </summary>
        LotAttributeInfo GetLotAttributeByID(string lot, string whLoginID);

        /// <summary>
        /// Gets lot attribute by ID (in the given transaction).
        /// </summary>
        LotAttributeInfo GetLotAttributeByID(DataBase dataBase, DbTransaction tran, string lot, string whLoginID);

        /// <summary>
        /// Gets the lot attribute records matching the query conditions.
        /// </summary>
        DataSet GetLotAttributeByQueryList(List<string> filter, LotAttributeQueryEntity lotAttributeQuery, string whLoginID);

        /// <summary>
        /// Gets lot ID by lot attribute4 pre allocate as a list (in the given transaction).
        /// </summary>
        List<InvLotInfo> GetLotIDByLotAttribute4PreAllocate(DataBase dataBase, DbTransaction tran, LotAttributeInfo lotAttributeInfo, string rotationRule, string whLoginID);

        /// <summary>
        /// Gets lot ID by lot attribute4 pre allocate as a list.
        /// </summary>
        List<InvLotInfo> GetLotIDByLotAttribute4PreAllocate(LotAttributeInfo lotAttributeInfo, string rotationRule, string whLoginID);

        /// <summary>
        /// Inserts lot attribute (in the given transaction).
        /// </summary>
        int InsertLotAttribute(DataBase dataBase, DbTransaction tran, LotAttributeInfo lotAttributeInfo, string whLoginID);

        /// <summary>
        /// Inserts lot attribute.
        /// </summary>
        int InsertLotAttribute(LotAttributeInfo lotAttributeInfo, string whLoginID);
    }
}
