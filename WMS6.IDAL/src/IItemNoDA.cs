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
    /// Data access of item no.
    /// </summary>
    public interface IItemNoDA
    {
        /// <summary>
        /// Checks whether the item no with this ID already exists.
        /// </summary>
        bool CheckItemNoIDUnique(string itemNoID, string whLoginID);

        /// <summary>
        /// Checks whether the item no with this ID already exists.
        /// </summary>
        bool CheckItemNoIDUnique(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID);

        /// <summary>
        /// Checks whether the item no with this ID already exists.
        /// </summary>
        bool CheckItemNoIDUniqueInsert(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID);

        /// <summary>
        /// Deletes the item no.
        /// </summary>
        int DeleteItemNo(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID);

        /// <summary>
        /// Gets all item no rows.
        /// </summary>
        DataSet GetAllItemNo(string whLoginID);

        /// <summary>
        /// Gets the item no by its ID.
        /// </summary>
        ItemNoInfo GetItemNoByID(string id, string whLoginID);

        /// <summary>
        /// Gets the item no by its ID.
        /// </summary>
        ItemNoInfo GetItemNoByID(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID);

        /// <summary>
        /// Gets the item no rows that match the where-clause list.
        /// </summary>
        DataSet GetItemNoByQueryList(List<string> queryConditionList, ItemNoQueryEntity itemNoQueryEntity, string whLoginID);

        /// <summary>
        /// Gets the description of the item number.
        /// </summary>
        string GetItemNoDescrByID(string itemNoID, string whLoginID);

        /// <summary>
        /// Inserts the item no.
        /// </summary>
        int InsertItemNo(DataBase dataBase, DbTransaction tran, ItemNoInfo itemNoInfo, string whLoginID);

        /// <summary>
        /// Updates the item no.
        /// </summary>
        int UpdateItemNo(DataBase dataBase, DbTransaction tran, ItemNoInfo itemNoInfo, string whLoginID);
    }
}
