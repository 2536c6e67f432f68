/*
 * Keeps the cycle count classes, which hold the count interval in days and the allowed variances,
 * in each warehouse's CYCLE_COUNT_CLASS table. Reads run against one warehouse prefix, while
 * inserts, updates and deletes go through Write, which repeats the statement for every prefix in
 * the list and adds up the rows affected. The delete passes all class IDs as one array parameter,
 * so it needs one statement per warehouse rather than one per ID.
 */
using System;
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
    /// 循环盘点类别 (CYCLE_COUNT_CLASS)
    /// </summary>
    public class CycleCountClassDA : ICycleCountClassDA
    {
        private const string SQL_SELECT = "SELECT CCC.* FROM {0}CYCLE_COUNT_CLASS CCC";
        private const string SQL_KEY = " WHERE CCC.CLASS_ID = @ID";
        /// <summary>
        /// COALESCE lets the entity give its own dates; when they are null, the database time is
        /// used instead.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CYCLE_COUNT_CLASS (CLASS_ID, CREATED_BY, CREATED_DATE, POS_QTY_VARIANCE, UPDATED_BY, UPDATED_DATE, CYCLE_DAYS, IS_ACTIVE, NEG_CNT_VARIANCE, NEG_VALUE_VARIANCE, POS_VALUE_VARIANCE) VALUES (@CLASS_ID, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @POS_QTY_VARIANCE, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @CYCLE_DAYS, @IS_ACTIVE, @NEG_CNT_VARIANCE, @NEG_VALUE_VARIANCE, @POS_VALUE_VARIANCE)";
        private const string SQL_UPDATE = "UPDATE {0}CYCLE_COUNT_CLASS SET POS_QTY_VARIANCE = @POS_QTY_VARIANCE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), CYCLE_DAYS = @CYCLE_DAYS, IS_ACTIVE = @IS_ACTIVE, NEG_CNT_VARIANCE = @NEG_CNT_VARIANCE, NEG_VALUE_VARIANCE = @NEG_VALUE_VARIANCE, POS_VALUE_VARIANCE = @POS_VALUE_VARIANCE WHERE CLASS_ID = @CLASS_ID";
        private const string SQL_DELETE = "DELETE FROM {0}CYCLE_COUNT_CLASS WHERE CLASS_ID = ANY(@IDS)";

        #region ICycleCountClassDA

        public bool CheckCycleCountClassIDUnique(DataBase dataBase, DbTransaction tran, string classID, string whLoginID)
        {
            // Returns true when the class ID already exists in this warehouse.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", classID));
        }

        public int DeleteCycleCountClass(DataBase dataBase, DbTransaction tran, List<string> classIDs, List<string> dataBaseID)
        {
            // The lambda ignores the formatted text, because the array parameter is the same for
            // every warehouse.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", classIDs.ToArray()) });
        }

        public DataSet GetAllCycleCountClass(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CCC.CLASS_ID");
        }

        public CycleCountClassInfo GetCycleCountClassByID(DataBase dataBase, DbTransaction tran, string classID, string whLoginID)
        {
            return DAHelper.First<CycleCountClassInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", classID)));
        }

        public CycleCountClassInfo GetCycleCountClassByID(string classID, string whLoginID)
        {
            // Same query as the overload above, but with no DataBase or transaction given.
            return DAHelper.First<CycleCountClassInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", classID)));
        }

        public DataSet GetCycleCountClassByQueryList(List<string> sqlList, CycleCountClassQueryEntity info, string whLoginID)
        {
            // Page orders by CCC.CLASS_ID while it adds paging from info to the filtered select.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlList), info, "CCC.CLASS_ID"));
        }

        public int InsertCycleCountClass(DataBase dataBase, DbTransaction tran, CycleCountClassInfo cycleCountClassInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, cycleCountClassInfo));
        }

        public int UpdateCycleCountClass(DataBase dataBase, DbTransaction tran, CycleCountClassInfo cycleCountClassInfo, List<string> dataBaseID)
        {
            // CLASS_ID and the CREATED columns are not in SET, so an update cannot rename a class
            // or change when and by whom it was created.
            return Write(dataBase, tran, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, cycleCountClassInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // Each warehouse gets its own formatted text, and bind is called with that text so
            // that Bind reads the parameter names from the statement actually run; with two
            // warehouses and one matching row in each, the result is 2.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
