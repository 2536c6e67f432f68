/*
 * Reads and writes the lines of a load in LOAD_DETAIL, plus one lookup of a shipping order in
 * ORDERS. Every statement gets whLoginID formatted directly in front of the table name, with
 * nothing in between, so the prefix must carry any separator it needs. Methods that take dataBase
 * and tran run inside the caller's transaction. The others pass null for both to DAHelper.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 装车单明细 (LOAD_DETAIL): one shipping order on a load.
    /// </summary>
    public class LoadDetailDA : ILoadDetailDA
    {
        /// <summary>
        /// The LD alias lets the WHERE and ORDER BY text appended by the readers refer to LD
        /// columns.
        /// </summary>
        private const string SQL_SELECT = "SELECT LD.* FROM {0}LOAD_DETAIL LD";
        private const string SQL_INSERT = "INSERT INTO {0}LOAD_DETAIL (CREATED_BY, EXTERNAL_SHIPMENT_ID, FLOW_ORDER_ID, LINE_ID, LOAD_ID, OH_TYPE, ORDER_ID, STATUS, TOTAL_COST, TOTAL_VALUE, UPDATED_BY, WH_ID) VALUES (@CREATED_BY, @EXTERNAL_SHIPMENT_ID, @FLOW_ORDER_ID, @LINE_ID, @LOAD_ID, @OH_TYPE, @ORDER_ID, @STATUS, @TOTAL_COST, @TOTAL_VALUE, @UPDATED_BY, @WH_ID)";

        /// <summary>
        /// Returns true when the load already holds a line for that order, so true means the pair
        /// is taken.
        /// </summary>
        public bool CheckLoadDetailIDOrderIDUnique(string loadID, string orderID, string whLoginID)
        {
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}LOAD_DETAIL WHERE LOAD_ID = @LOAD_ID AND ORDER_ID = @ORDER_ID", whLoginID),
                DAHelper.Param("LOAD_ID", loadID), DAHelper.Param("ORDER_ID", orderID));
        }

        /// <summary>
        /// Removes every line of each listed load, because the filter is on LOAD_ID and not on a
        /// line key. InList adds its parameters to ps while the SQL text is built. The text
        /// argument is evaluated before ps.ToArray(), so the array already holds them.
        /// </summary>
        public int DeleteLoadDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}LOAD_DETAIL WHERE LOAD_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public int DeleteLoadDetailByLineID(DataBase dataBase, DbTransaction tran, string loadID, List<string> lineID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("LOAD_ID", loadID) };
            string sql = string.Format("DELETE FROM {0}LOAD_DETAIL WHERE LOAD_ID = @LOAD_ID AND CAST(LINE_ID AS VARCHAR) IN {1}", whLoginID, DAHelper.InList(lineID, ps, "LINE"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public List<LoadDetailInfo> GetLoadDetailByID(string loadID, string whLoginID)
        {
            return GetLoadDetailByID(null, null, loadID, whLoginID);
        }

        public List<LoadDetailInfo> GetLoadDetailByID(DataBase dataBase, DbTransaction tran, string loadID, string whLoginID)
        {
            // Lines come back in LINE_ID order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE LD.LOAD_ID = @LOAD_ID ORDER BY LD.LINE_ID";
            return DAHelper.ToList<LoadDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("LOAD_ID", loadID)));
        }

        /// <summary>
        /// A load line for the shipping order (ORDERS), or null when there is no such order.
        /// </summary>
        public LoadDetailInfo GetLoadDetailInfoByOrderID(string orderID, string whLoginID)
        {
            // Only ORDER_ID and STATUS are read, so every other LoadDetailInfo field keeps its
            // default. An unknown order yields no row.
            string sql = string.Format("SELECT O.ORDER_ID, O.STATUS FROM {0}ORDERS O WHERE O.ORDER_ID = @ORDER_ID", whLoginID);
            return DAHelper.First<LoadDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public int InsertLoadDetail(DataBase dataBase, DbTransaction tran, LoadDetailInfo loadDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, loadDetailInfo));
        }

        public int UpdateLoadDetailStatusByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string orderStatus, string userID, string whLoginID)
        {
            // This changes the matching lines on every load that holds the order, not just one
            // load.
            string sql = string.Format("UPDATE {0}LOAD_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", orderStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("ORDER_ID", orderID));
        }
    }
}
