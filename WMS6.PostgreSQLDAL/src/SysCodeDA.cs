/*
 * Reads and writes SYS_CODE rows keyed by SYS_CODE_TYPE. Reads target the single schema named by
 * whLoginID and add a TEXT column. Inserts, updates and deletes loop over the dataBaseID list,
 * placing each entry directly before the table name. Inserts fill missing flags and dates in SQL
 * with COALESCE rather than in C#.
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
    /// 代码类型 (SYS_CODE); T.TEXT is the description the screens show and query.
    /// </summary>
    public class SysCodeDA : ISysCodeDA
    {
        /// <summary>
        /// The lateral subquery yields exactly one row per SYS_CODE row. The join therefore adds
        /// TEXT, equal to DESCRIPTION, without changing the row count, and the caller's conditions
        /// can name T.TEXT.
        /// </summary>
        private const string SQL_SELECT = "SELECT SC.*, T.TEXT FROM {0}SYS_CODE SC CROSS JOIN LATERAL (SELECT SC.DESCRIPTION AS TEXT) T";

        public bool CheckSysCodeIDUnique(DataBase dataBase, DbTransaction tran, string sysCodeType, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}SYS_CODE WHERE SYS_CODE_TYPE = @ID", whLoginID), DAHelper.Param("ID", sysCodeType));
        }

        public int DeleteSysCode(DataBase dataBase, DbTransaction tran, List<string> sysCodeType, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                List<DbParameter> ps = new List<DbParameter>();
                // ps is created inside the loop, so each schema's delete gets its own parameter
                // list from InList. The same list of code types is deleted in every schema.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SYS_CODE WHERE SYS_CODE_TYPE IN {1}", whLoginID, DAHelper.InList(sysCodeType, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllSysCode(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SC.SYS_CODE_TYPE");
        }

        public SysCodeInfo GetSysCodeByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetSysCodeByID(null, null, id, whLoginID, pubParasInfo);
        }

        public SysCodeInfo GetSysCodeByID(DataBase dataBase, DbTransaction tran, string sysCodeType, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SC.SYS_CODE_TYPE = @ID";
            return DAHelper.First<SysCodeInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ID", sysCodeType)));
        }

        public DataSet GetSysCodeByQueryList(List<string> queryList, SysCodeQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), queryEntity, "SC.SYS_CODE_TYPE"));
        }

        public void InsertSysCode(DataBase dataBase, DbTransaction tran, SysCodeInfo info, List<string> dataBaseID)
        {
            // COALESCE fills gaps: a null SYSTEM_CREATED is stored as 'N', and a null CREATED_DATE
            // or UPDATED_DATE becomes LOCALTIMESTAMP.
            const string sql = "INSERT INTO {0}SYS_CODE (WH_ID, SYS_CODE_TYPE, DESCRIPTION, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "VALUES (@WH_ID, @SYS_CODE_TYPE, @DESCRIPTION, COALESCE(@SYSTEM_CREATED, 'N'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
            foreach (string whLoginID in dataBaseID)
            {
                // Parameters are bound from the template text. The method returns nothing, so the
                // rows inserted per schema are not counted.
                DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
        }

        public int UpdateSysCode(SysCodeInfo info, List<string> dataBaseID)
        {
            // UPDATED_DATE takes the entity's value here, not LOCALTIMESTAMP. Only DESCRIPTION and
            // the update audit pair change.
            const string sql = "UPDATE {0}SYS_CODE SET DESCRIPTION = @DESCRIPTION, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE WHERE SYS_CODE_TYPE = @SYS_CODE_TYPE";
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Runs with null DataBase and DbTransaction for each schema. count adds up the
                // matched rows, giving 0 for an empty dataBaseID.
                count += DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
