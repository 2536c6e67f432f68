/*
 * Maintains item-number records in ITEM_NO, with whLoginID filled into the {0} before the table
 * name in every statement. Inserts, updates and deletes here take a single whLoginID, not a list
 * of prefixes. IS_ACTIVE defaults to 'Y' on insert and keeps its stored value on update whenever
 * the bound value is NULL. Lookups return a DataSet, one mapped entity, or just the description.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 项号 (ITEM_NO): the customs item numbers that SKUs name.
    /// </summary>
    public class ItemNoDA : IItemNoDA
    {
        private const string SQL_SELECT = "SELECT INO.* FROM {0}ITEM_NO INO";
        /// <summary>
        /// Both existence checks use this query, and they return true when the ID is already
        /// present.
        /// </summary>
        private const string SQL_EXISTS = "SELECT 1 FROM {0}ITEM_NO WHERE ITEM_NO_ID = @ITEM_NO_ID";
        /// <summary>
        /// COALESCE gives a new row IS_ACTIVE 'Y' when the bound value is NULL, and both dates come
        /// from LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ITEM_NO (CREATED_BY, CREATED_DATE, ITEM_NO_ID, UPDATED_BY, UPDATED_DATE, WH_ID, DESCR, IS_ACTIVE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @ITEM_NO_ID, @UPDATED_BY, LOCALTIMESTAMP, @WH_ID, @DESCR, COALESCE(@IS_ACTIVE, 'Y'))";
        private const string SQL_UPDATE = "UPDATE {0}ITEM_NO SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID, DESCR = @DESCR, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE ITEM_NO_ID = @ITEM_NO_ID";

        public bool CheckItemNoIDUnique(string itemNoID, string whLoginID)
        {
            return CheckItemNoIDUnique(null, null, itemNoID, whLoginID);
        }

        public bool CheckItemNoIDUnique(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_EXISTS, whLoginID), DAHelper.Param("ITEM_NO_ID", itemNoID));
        }

        public bool CheckItemNoIDUniqueInsert(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID)
        {
            // Runs exactly the same existence query as CheckItemNoIDUnique and returns true when
            // the ID already exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_EXISTS, whLoginID), DAHelper.Param("ITEM_NO_ID", itemNoID));
        }

        public int DeleteItemNo(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // All listed IDs go into one IN statement under the single prefix. The result is the
            // number of rows removed, 0 when none of the IDs exist.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ITEM_NO WHERE ITEM_NO_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllItemNo(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY INO.ITEM_NO_ID");
        }

        public ItemNoInfo GetItemNoByID(string id, string whLoginID)
        {
            return GetItemNoByID(null, null, id, whLoginID);
        }

        public ItemNoInfo GetItemNoByID(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE INO.ITEM_NO_ID = @ITEM_NO_ID";
            return DAHelper.First<ItemNoInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ITEM_NO_ID", itemNoID)));
        }

        public DataSet GetItemNoByQueryList(List<string> queryConditionList, ItemNoQueryEntity itemNoQueryEntity, string whLoginID)
        {
            // DAHelper.Where adds the conditions as the WHERE clause before Page is applied with
            // INO.ITEM_NO_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryConditionList), itemNoQueryEntity, "INO.ITEM_NO_ID"));
        }

        public string GetItemNoDescrByID(string itemNoID, string whLoginID)
        {
            object descr = DAHelper.Scalar(null, null, string.Format("SELECT DESCR FROM {0}ITEM_NO WHERE ITEM_NO_ID = @ITEM_NO_ID", whLoginID), DAHelper.Param("ITEM_NO_ID", itemNoID));
            // A missing row gives null and so an empty string. If the value comes back as DBNull,
            // its ToString is also empty, so a NULL DESCR returns "" as well.
            return descr == null ? string.Empty : descr.ToString();
        }

        public int InsertItemNo(DataBase dataBase, DbTransaction tran, ItemNoInfo itemNoInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Binding works against the filled statement, so the parameters follow the @names in
            // SQL_INSERT.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, itemNoInfo));
        }

        public int UpdateItemNo(DataBase dataBase, DbTransaction tran, ItemNoInfo itemNoInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, itemNoInfo));
        }
    }
}
