/*
 * Reads and writes WORK_CLASS rows keyed by WORK_CLASS_ID. Reads use a single whLoginID to fill
 * the {0} prefix slot. Insert, update and delete run once per prefix in a list and sum the
 * affected-row counts. CREATE_DATE is taken from the caller's object on both insert and update,
 * while UPDATED_DATE comes from LOCALTIMESTAMP.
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
    /// 班组 (WORK_CLASS)
    /// </summary>
    public class WorkClassDA : IWorkClassDA
    {
        private const string SQL_SELECT = "SELECT WORK_CLASS.* FROM {0}WORK_CLASS WORK_CLASS";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE WORK_CLASS.WORK_CLASS_ID = @WORK_CLASS_ID";
        /// <summary>
        /// WH_ID and CREATE_DATE come from the bound object; only UPDATED_DATE is stamped by the
        /// database.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}WORK_CLASS (WH_ID, WORK_CLASS_ID, DESCR, REMARK, IS_ACTIVE, CREATED_BY, CREATE_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @WORK_CLASS_ID, @DESCR, @REMARK, @IS_ACTIVE, @CREATED_BY, @CREATE_DATE, @UPDATED_BY, LOCALTIMESTAMP)";
        private const string SQL_UPDATE = "UPDATE {0}WORK_CLASS SET DESCR = @DESCR, REMARK = @REMARK, IS_ACTIVE = @IS_ACTIVE, CREATE_DATE = @CREATE_DATE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE WORK_CLASS_ID = @WORK_CLASS_ID";
        private const string SQL_DELETE = "DELETE FROM {0}WORK_CLASS WHERE WORK_CLASS_ID = @WORK_CLASS_ID";

        public bool CheckWorkClassIDUnique(DataBase dataBase, DbTransaction tran, string workClassID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("WORK_CLASS_ID", workClassID));
        }

        public int DeleteWorkClass(DataBase dataBase, DbTransaction tran, List<string> workClassIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // One delete per ID per prefix, so IDs [A, B] over one prefix run two statements
                // and return the sum of affected rows.
                for (int i = 0; i < workClassIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("WORK_CLASS_ID", workClassIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllWorkClass(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY WORK_CLASS.WORK_CLASS_ID");
        }

        public WorkClassInfo GetWorkClassByID(string workClassID, string whLoginID)
        {
            // Delegates with null DataBase and transaction.
            return GetWorkClassByID(null, null, workClassID, whLoginID);
        }

        public WorkClassInfo GetWorkClassByID(DataBase dataBase, DbTransaction tran, string workClassID, string whLoginID)
        {
            return DAHelper.First<WorkClassInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("WORK_CLASS_ID", workClassID)));
        }

        public DataSet GetWorkClassByQueryList(List<string> sqlWhere, WorkClassQueryEntity queryEntity, string whLoginID)
        {
            // Filters are SQL fragments passed to DAHelper.Where without parameters and must use
            // the alias WORK_CLASS; WORK_CLASS.WORK_CLASS_ID is the sort key given to
            // DAHelper.Page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "WORK_CLASS.WORK_CLASS_ID"));
        }

        public int InsertWorkClass(DataBase dataBase, DbTransaction tran, WorkClassInfo workClassInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Formatted per prefix before binding, so the parameters are made from the text
                // that actually runs; the count sums across prefixes.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, workClassInfo));
            }
            return count;
        }

        public int UpdateWorkClass(DataBase dataBase, DbTransaction tran, WorkClassInfo workClassInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, workClassInfo));
            }
            return count;
        }
    }
}
