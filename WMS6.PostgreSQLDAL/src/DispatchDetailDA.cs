/*
 * Manages DISPATCH_DETAIL rows, each linking one delivery order to a dispatch under a composite
 * key of DISPATCH_ID and an integer LINE_ID. Callers pass the line as text, and each keyed method
 * parses it with int.Parse before binding, so non-numeric text throws before any SQL runs. Writes
 * and deletes repeat their statement for each whLoginID prefix in dataBaseID and return the summed
 * row count, while reads take one prefix. DataBase and DbTransaction are passed through to
 * DAHelper, and the overloads without them pass null.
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
    /// 调度单明细 (DISPATCH_DETAIL): a delivery order on a dispatch.
    /// </summary>
    public class DispatchDetailDA : IDispatchDetailDA
    {
        private const string SQL_SELECT = "SELECT DD.* FROM {0}DISPATCH_DETAIL DD";
        /// <summary>
        /// Works only after a FROM clause that declares the alias DD.
        /// </summary>
        private const string SQL_BY_ID = " WHERE DD.DISPATCH_ID = @DISPATCH_ID AND DD.LINE_ID = @LINE_ID";
        /// <summary>
        /// Both timestamps come from LOCALTIMESTAMP, and a null IS_ACTIVE becomes 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DISPATCH_DETAIL (CREATED_BY, CREATED_DATE, DELIVERY_ORDER_ID, DISPATCH_ID, LINE_ID, UPDATED_BY, UPDATED_DATE, IS_ACTIVE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @DELIVERY_ORDER_ID, @DISPATCH_ID, @LINE_ID, @UPDATED_BY, LOCALTIMESTAMP, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// Changes only the linked delivery order and the audit columns. A null IS_ACTIVE keeps the
        /// stored value.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DISPATCH_DETAIL SET DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE DISPATCH_ID = @DISPATCH_ID AND LINE_ID = @LINE_ID";

        public bool CheckDispatchDetailIDUnique(DataBase dataBase, DbTransaction tran, string dispatchID, string lineID, string whLoginID)
        {
            // int.Parse throws FormatException for a non-numeric lineID before the check runs.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}DISPATCH_DETAIL DD", whLoginID) + SQL_BY_ID, DAHelper.Param("DISPATCH_ID", dispatchID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
        }

        /// <summary>
        /// Deletes every line of the dispatches.
        /// </summary>
        public int DeleteDispatchDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                List<DbParameter> ps = new List<DbParameter>();
                // Removes every line of the listed dispatches, whatever their LINE_ID.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DISPATCH_DETAIL WHERE DISPATCH_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        /// <summary>
        /// Deletes single lines, where dispatchDetailInfoIDs[i] pairs with lineIDs[i], so lineIDs
        /// needs at least as many entries. For example, ids [D1, D1] with lines ["1", "2"] run two
        /// deletes per prefix.
        /// </summary>
        public int DeleteDispatchDetail(DataBase dataBase, DbTransaction tran, List<string> dispatchDetailInfoIDs, List<string> lineIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < dispatchDetailInfoIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DISPATCH_DETAIL DD", whLoginID) + SQL_BY_ID,
                        DAHelper.Param("DISPATCH_ID", dispatchDetailInfoIDs[i]), DAHelper.Param("LINE_ID", int.Parse(lineIDs[i])));
                }
            }
            return count;
        }

        public DataSet GetAllDispatchDetail(string whLoginID)
        {
            // Returns every line sorted by dispatch and then line, without paging.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DD.DISPATCH_ID, DD.LINE_ID");
        }

        public DispatchDetailInfo GetDispatchDetailByID(string mainID, string subID, string whLoginID)
        {
            return GetDispatchDetailByID(null, null, mainID, subID, whLoginID);
        }

        public DispatchDetailInfo GetDispatchDetailByID(DataBase dataBase, DbTransaction tran, string dispatchID, string lineID, string whLoginID)
        {
            // The line text is parsed to int so it matches the integer LINE_ID.
            DataSet ds = DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_BY_ID, DAHelper.Param("DISPATCH_ID", dispatchID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
            return DAHelper.First<DispatchDetailInfo>(ds);
        }

        public DataSet GetDispatchDetailByQueryList(List<string> strWhere, DispatchDetailQueryEntity dispatchDetailQueryEntity, string whLoginID)
        {
            // Page receives the query entity and the sort by dispatch then line.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(strWhere), dispatchDetailQueryEntity, "DD.DISPATCH_ID, DD.LINE_ID"));
        }

        public List<DispatchDetailInfo> GetDispatchDetailListByID(string id, string whLoginID)
        {
            return GetDispatchDetailListByID(null, null, id, whLoginID);
        }

        public List<DispatchDetailInfo> GetDispatchDetailListByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Filters on DISPATCH_ID alone, so no line parse is needed, and returns the lines in
            // LINE_ID order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE DD.DISPATCH_ID = @DISPATCH_ID ORDER BY DD.LINE_ID";
            return DAHelper.ToList<DispatchDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DISPATCH_ID", id)));
        }

        public int InsertDispatchDetail(DataBase dataBase, DbTransaction tran, DispatchDetailInfo dispatchDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dispatchDetailInfo, dataBaseID);
        }

        public int UpdateDispatchDetail(DataBase dataBase, DbTransaction tran, DispatchDetailInfo dispatchDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, dispatchDetailInfo, dataBaseID);
        }

        /// <summary>
        /// Once per prefix: formats the prefix in, binds the entity against the formatted text,
        /// executes it and adds up the counts.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, DispatchDetailInfo dispatchDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, dispatchDetailInfo));
            }
            return count;
        }
    }
}
