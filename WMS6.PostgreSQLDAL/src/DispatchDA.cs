/*
 * Reads and writes DISPATCH headers keyed by DISPATCH_ID, with DAHelper doing the execution and
 * the mapping to DispatchInfo. Each template's {0} takes the whLoginID prefix. Writes loop over
 * the prefixes in dataBaseID through Write and add up the affected rows, while reads and the
 * uniqueness check use one prefix. Callers can pass a DataBase and DbTransaction to run the work
 * inside their transaction, or use the overloads that pass null.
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
    /// 调度单 (DISPATCH)
    /// </summary>
    public class DispatchDA : IDispatchDA
    {
        private const string SQL_SELECT = "SELECT DIS.* FROM {0}DISPATCH DIS";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE both come from the server's LOCALTIMESTAMP. All other
        /// values, including IS_ACTIVE, are stored exactly as bound.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DISPATCH (WH_ID, DISPATCH_ID, PICKUP_DATE, DELIVERY_DATE, STATUS, PLAN_TRANSPORT_MODE, SHIPMENT_COMMAND, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, REMARK, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @DISPATCH_ID, @PICKUP_DATE, @DELIVERY_DATE, @STATUS, @PLAN_TRANSPORT_MODE, @SHIPMENT_COMMAND, @UDF1, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UDF10, @REMARK, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// WH_ID is rewritten and IS_ACTIVE is set directly, with no COALESCE, so a null on the
        /// entity is written as null.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DISPATCH SET WH_ID = @WH_ID, PICKUP_DATE = @PICKUP_DATE, DELIVERY_DATE = @DELIVERY_DATE, STATUS = @STATUS, PLAN_TRANSPORT_MODE = @PLAN_TRANSPORT_MODE, SHIPMENT_COMMAND = @SHIPMENT_COMMAND, UDF1 = @UDF1, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UDF10 = @UDF10, REMARK = @REMARK, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DISPATCH_ID = @DISPATCH_ID";

        public bool CheckDispatchIDUnique(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID)
        {
            // Returns true if a dispatch with this id exists under the given prefix.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}DISPATCH WHERE DISPATCH_ID = @DISPATCH_ID", whLoginID), DAHelper.Param("DISPATCH_ID", dispatchID));
        }

        public int DeleteDispatch(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                List<DbParameter> ps = new List<DbParameter>();
                // Deletes only the header rows. The DISPATCH_DETAIL lines for the same ids are
                // removed separately, by DispatchDetailDA.DeleteDispatchDetail.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DISPATCH WHERE DISPATCH_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllDispatch(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns the whole table sorted by DISPATCH_ID, without paging.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DIS.DISPATCH_ID");
        }

        public DispatchInfo GetDispatchByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetDispatchByID(null, null, id, whLoginID, pubParasInfo);
        }

        public DispatchInfo GetDispatchByID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE DIS.DISPATCH_ID = @DISPATCH_ID";
            // First maps the row returned for the one dispatch id.
            return DAHelper.First<DispatchInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DISPATCH_ID", dispatchID)));
        }

        public DataSet GetDispatchByQueryList(List<string> sqlList, DispatchQueryEntity dispatchQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where turns the sqlList fragments into the WHERE clause. Page receives the
            // query entity and DISPATCH_ID as the sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlList), dispatchQueryEntity, "DIS.DISPATCH_ID"));
        }

        public int InsertDispatch(DataBase dataBase, DbTransaction tran, DispatchInfo dispatchInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dispatchInfo, dataBaseID);
        }

        public int UpdateDispatch(DispatchInfo dispatchInfo, List<string> dataBaseID)
        {
            // Passes null for the database and transaction, so each prefix's update stands on its
            // own.
            return Write(null, null, SQL_UPDATE, dispatchInfo, dataBaseID);
        }

        public int UpdateDispatch(DataBase dataBase, DbTransaction tran, DispatchInfo dispatchInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, dispatchInfo, dataBaseID);
        }

        /// <summary>
        /// Once per prefix, formats the prefix in, binds the entity against that same formatted
        /// text, executes it and sums the counts. An empty list writes nothing and returns 0.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, DispatchInfo dispatchInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, dispatchInfo));
            }
            return count;
        }
    }
}
