/*
 * Reads and writes WORK_CENTER rows keyed by WORK_CENTER_ID. Reads target the one table prefix
 * given by whLoginID, which fills the {0} slot of each template. Insert, update and delete instead
 * take a list of prefixes, repeat the same statement under each one, and sum the affected-row
 * counts. The database fills CREATED_DATE and UPDATED_DATE with LOCALTIMESTAMP. IS_ACTIVE falls
 * back to a default or to the stored value when the bound value is NULL.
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
    /// 工作中心 (WORK_CENTER)
    /// </summary>
    public class WorkCenterDA : IWorkCenterDA
    {
        private const string SQL_SELECT = "SELECT WORK_CENTER.* FROM {0}WORK_CENTER WORK_CENTER";
        /// <summary>
        /// Built at compile time from SQL_SELECT, so the keyed lookups share its alias WORK_CENTER.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE WORK_CENTER.WORK_CENTER_ID = @WORK_CENTER_ID";
        private const string SQL_INSERT = "INSERT INTO {0}WORK_CENTER (CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, WORK_CENTER_ID, DESCR, IS_ACTIVE, LOC, LOC_FINISHED_GOOD, LOC_INBOUND, LOC_OP_COMPLETE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, @WORK_CENTER_ID, @DESCR, COALESCE(@IS_ACTIVE, 'Y'), @LOC, @LOC_FINISHED_GOOD, @LOC_INBOUND, @LOC_OP_COMPLETE)";
        private const string SQL_UPDATE = "UPDATE {0}WORK_CENTER SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DESCR = @DESCR, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), LOC = @LOC, LOC_FINISHED_GOOD = @LOC_FINISHED_GOOD, LOC_INBOUND = @LOC_INBOUND, LOC_OP_COMPLETE = @LOC_OP_COMPLETE WHERE WORK_CENTER_ID = @WORK_CENTER_ID";
        private const string SQL_DELETE = "DELETE FROM {0}WORK_CENTER WHERE WORK_CENTER_ID = @WORK_CENTER_ID";

        public bool CheckWorkCenterIDUnique(DataBase dataBase, DbTransaction tran, string workCenterID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("WORK_CENTER_ID", workCenterID));
        }

        public int DeleteWorkCenter(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            // Runs one delete per prefix per ID. Two prefixes and three IDs give six statements,
            // and the result is the sum of their counts; if either list is empty, nothing runs and
            // 0 is returned.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("WORK_CENTER_ID", ids[i]));
                }
            }
            return count;
        }

        public DataSet GetAllWorkCenter(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY WORK_CENTER.WORK_CENTER_ID");
        }

        public WorkCenterInfo GetWorkCenterByID(string workCenterID, string whLoginID)
        {
            // Delegates with null DataBase and transaction.
            return GetWorkCenterByID(null, null, workCenterID, whLoginID);
        }

        public WorkCenterInfo GetWorkCenterByID(DataBase dataBase, DbTransaction tran, string workCenterID, string whLoginID)
        {
            return DAHelper.First<WorkCenterInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("WORK_CENTER_ID", workCenterID)));
        }

        public DataSet GetWorkCenterByQueryList(List<string> sqlWhere, WorkCenterQueryEntity queryEntity, string whLoginID)
        {
            // sqlWhere pieces go to DAHelper.Where as SQL text with no parameters, so they must
            // refer to the alias WORK_CENTER.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "WORK_CENTER.WORK_CENTER_ID"));
        }

        public int InsertWorkCenter(DataBase dataBase, DbTransaction tran, WorkCenterInfo workCenterInfo, List<string> dataBaseID)
        {
            int count = 0;
            // The same object is inserted under each prefix in dataBaseID, with parameters built
            // from that prefix's text. The count sums all prefixes, so one row in each of three
            // prefixes returns 3.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, workCenterInfo));
            }
            return count;
        }

        public int UpdateWorkCenter(DataBase dataBase, DbTransaction tran, WorkCenterInfo workCenterInfo, List<string> dataBaseID)
        {
            int count = 0;
            // Updates the same key under every prefix; a prefix that lacks the row adds 0 to the
            // count.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, workCenterInfo));
            }
            return count;
        }
    }
}
