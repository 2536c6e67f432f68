/*
 * Data access for DEPARTMENT rows keyed by DEPARTMENT_ID, built on DAHelper, with the whLoginID
 * text placed before the table name through string.Format. Inserts and updates go through ForEach,
 * which runs the statement once per prefix in dataBaseID without a caller database or transaction
 * and sums the affected rows. Deletes accept a caller transaction, and reads use a single prefix.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 部门 (DEPARTMENT)
    /// </summary>
    public class DepartmentDA : IDepartmentDA
    {
        private const string SQL_SELECT = "SELECT D.* FROM {0}DEPARTMENT D";
        /// <summary>
        /// COALESCE lets a null IS_ACTIVE default to 'Y' and null dates default to the server's
        /// LOCALTIMESTAMP. Values that are supplied are stored as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DEPARTMENT (WH_ID, DEPARTMENT_ID, DESCR, DP_PHONE, DP_FAX, DP_ADDRESS, DP_CONTACT, DP_CONTACT_PHONE, PARENT_DP_ID, REMARK, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "VALUES (@WH_ID, @DEPARTMENT_ID, @DESCR, @DP_PHONE, @DP_FAX, @DP_ADDRESS, @DP_CONTACT, @DP_CONTACT_PHONE, @PARENT_DP_ID, @REMARK, COALESCE(@IS_ACTIVE, 'Y'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// A null IS_ACTIVE keeps the stored flag, and a null UPDATED_DATE becomes LOCALTIMESTAMP.
        /// WH_ID and the creation columns are not changed by this statement.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DEPARTMENT SET DESCR = @DESCR, DP_PHONE = @DP_PHONE, DP_FAX = @DP_FAX, DP_ADDRESS = @DP_ADDRESS, DP_CONTACT = @DP_CONTACT, DP_CONTACT_PHONE = @DP_CONTACT_PHONE, "
            + "PARENT_DP_ID = @PARENT_DP_ID, REMARK = @REMARK, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE DEPARTMENT_ID = @DEPARTMENT_ID";

        public bool CheckDepartmentIDUnique(string departmentID, string whLoginID)
        {
            // Returns true when the id is already taken under this prefix. It always runs without
            // a transaction.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}DEPARTMENT WHERE DEPARTMENT_ID = @ID", whLoginID), DAHelper.Param("ID", departmentID));
        }

        public int DeleteDepartment(DataBase dataBase, DbTransaction tran, List<string> departmentIDS, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Builds a new list for each prefix, so InList fills it only with the parameters
                // for this prefix's statement.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DEPARTMENT WHERE DEPARTMENT_ID IN {1}", whLoginID, DAHelper.InList(departmentIDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllDepartment(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns the whole table sorted by DEPARTMENT_ID, without paging.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY D.DEPARTMENT_ID");
        }

        public DepartmentInfo GetDepartmentByID(string departmentID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetDepartmentByID(null, null, departmentID, whLoginID, pubParasInfo);
        }

        public DepartmentInfo GetDepartmentByID(DataBase dataBase, DbTransaction tran, string departmentID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Maps the first row matching the id, or follows whatever First does when no row
            // matches.
            return DAHelper.First<DepartmentInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE D.DEPARTMENT_ID = @ID", DAHelper.Param("ID", departmentID)));
        }

        public DataSet GetDepartmentByQueryList(List<string> queryList, DepartmentQuerEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Where joins the fragments in queryList onto the base query. Page is given
            // DEPARTMENT_ID as the sort column.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), null, "D.DEPARTMENT_ID"));
        }

        public int InsertDepartment(DepartmentInfo info, List<string> dataBaseID)
        {
            return ForEach(SQL_INSERT, info, dataBaseID);
        }

        public int UpdateDepartment(DepartmentInfo departmentInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_UPDATE, departmentInfo, dataBaseID);
        }

        /// <summary>
        /// Formats each prefix into the statement, executes it without a transaction and sums the
        /// counts. An empty dataBaseID list returns 0.
        /// </summary>
        private static int ForEach(string sql, DepartmentInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                count += DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
