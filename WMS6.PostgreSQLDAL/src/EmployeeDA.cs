/*
 * Maintains employee rows in a prefixed EMPLOYEE table. Reads use one whLoginID prefix. Delete,
 * insert and update repeat the same statement in every prefix of dataBaseID and return the summed
 * affected-row count. Insert and update go through ForEach, which passes null for the database and
 * transaction, while delete passes the caller's.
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
    /// 员工 (EMPLOYEE)
    /// </summary>
    public class EmployeeDA : IEmployeeDA
    {
        private const string SQL_SELECT = "SELECT E.* FROM {0}EMPLOYEE E";
        /// <summary>
        /// WH_ID is written only on insert, because the update never sets it. When null, the dates
        /// fall back to the database's current time and IS_ACTIVE falls back to 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}EMPLOYEE (WH_ID, EMPLOYEE_ID, EMPLOYEE_NAME, SEX, POSITION, DEPARTMENT_ID, MOBILE_PHONE, ENTRANT_DATE, REMARK, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "VALUES (@WH_ID, @EMPLOYEE_ID, @EMPLOYEE_NAME, @SEX, @POSITION, @DEPARTMENT_ID, @MOBILE_PHONE, @ENTRANT_DATE, @REMARK, COALESCE(@IS_ACTIVE, 'Y'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// The row is matched on EMPLOYEE_ID alone, and a null IS_ACTIVE keeps the stored value.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}EMPLOYEE SET EMPLOYEE_NAME = @EMPLOYEE_NAME, SEX = @SEX, POSITION = @POSITION, DEPARTMENT_ID = @DEPARTMENT_ID, MOBILE_PHONE = @MOBILE_PHONE, ENTRANT_DATE = @ENTRANT_DATE, "
            + "REMARK = @REMARK, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE EMPLOYEE_ID = @EMPLOYEE_ID";

        public bool CheckEmployeeIDUnique(string employeeID, string whLoginID)
        {
            // True when the employee ID already exists in this prefix.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}EMPLOYEE WHERE EMPLOYEE_ID = @ID", whLoginID), DAHelper.Param("ID", employeeID));
        }

        public int DeleteEmployee(DataBase dataBase, DbTransaction tran, List<string> employeeIDS, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh parameter list for each prefix limits each statement to the parameters
                // that its own InList call adds.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}EMPLOYEE WHERE EMPLOYEE_ID IN {1}", whLoginID, DAHelper.InList(employeeIDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllEmployee(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY E.EMPLOYEE_ID");
        }

        public EmployeeInfo GetEmployeeByID(string employeeID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetEmployeeByID(null, null, employeeID, whLoginID, pubParasInfo);
        }

        public EmployeeInfo GetEmployeeByID(DataBase dataBase, DbTransaction tran, string employeeID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<EmployeeInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE E.EMPLOYEE_ID = @ID", DAHelper.Param("ID", employeeID)));
        }

        public DataSet GetEmployeeByQueryList(List<string> queryColumn, EmployeeQueryEntity employeeQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // queryColumn holds SQL conditions that Where puts into the text, and E.EMPLOYEE_ID
            // sorts the page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryColumn), employeeQueryEntity, "E.EMPLOYEE_ID"));
        }

        public int InsertEmployee(EmployeeInfo employeeInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_INSERT, employeeInfo, dataBaseID);
        }

        public int UpdateEmployee(EmployeeInfo employeeInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_UPDATE, employeeInfo, dataBaseID);
        }

        private static int ForEach(string sql, EmployeeInfo info, List<string> dataBaseID)
        {
            int count = 0;
            // The same entity is bound for every prefix. With two prefixes that both hold the row,
            // an update returns 2, and an empty list returns 0.
            foreach (string whLoginID in dataBaseID)
            {
                // Bind uses the template, which differs from the executed text only in the prefix,
                // so the parameter names agree.
                count += DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
