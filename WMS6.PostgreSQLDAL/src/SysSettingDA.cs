/*
 * Stores system settings in SYS_SETTING, one row per SYS_SETTING_ID. Reads go to the single table
 * prefix whLoginID, while insert, update and delete repeat their statement once for each prefix in
 * dataBaseID and return the summed affected-row count. Insert and update go through ForEach, which
 * always runs without a caller's database or transaction; delete and the keyed lookup accept them.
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
    /// 系统参数 (SYS_SETTING)
    /// </summary>
    public class SysSettingDA : ISysSettingDA
    {
        /// <summary>
        /// Lookups and the query list append their clauses to this base and may refer to the SS
        /// alias.
        /// </summary>
        private const string SQL_SELECT = "SELECT SS.* FROM {0}SYS_SETTING SS";
        /// <summary>
        /// Only the two dates get a SQL fallback to the current local time; every other column,
        /// IS_MODIFIABLE and EFFECTIVE included, is stored as bound.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SYS_SETTING (WH_ID, SYS_SETTING_ID, DESCR, VALUE, VALUE_DEFAULT, PARAM_TYPE, IS_MODIFIABLE, EFFECTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "VALUES (@WH_ID, @SYS_SETTING_ID, @DESCR, @VALUE, @VALUE_DEFAULT, @PARAM_TYPE, @IS_MODIFIABLE, @EFFECTIVE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// Keyed by SYS_SETTING_ID alone, leaving WH_ID and the created columns untouched. Unlike
        /// the insert, UPDATED_DATE takes the bound value directly with no fallback to the current
        /// time.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SYS_SETTING SET DESCR = @DESCR, VALUE = @VALUE, VALUE_DEFAULT = @VALUE_DEFAULT, PARAM_TYPE = @PARAM_TYPE, IS_MODIFIABLE = @IS_MODIFIABLE, EFFECTIVE = @EFFECTIVE, "
            + "UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE WHERE SYS_SETTING_ID = @SYS_SETTING_ID";

        public int DeleteSysSetting(DataBase dataBase, DbTransaction tran, List<string> sysSettingIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list per prefix, so the IN parameters InList adds for one statement are
                // not carried into the next.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SYS_SETTING WHERE SYS_SETTING_ID IN {1}", whLoginID, DAHelper.InList(sysSettingIDs, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllSysSetting(string whLoginID)
        {
            // Returns every setting of the prefix ordered by its ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SS.SYS_SETTING_ID");
        }

        public SysSettingInfo GetSysSettingByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetSysSettingByID(null, null, id, whLoginID, pubParasInfo);
        }

        /// <summary>
        /// Returns DAHelper.First of the rows matching the ID; under a transaction the read also
        /// sees that transaction's uncommitted changes.
        /// </summary>
        public SysSettingInfo GetSysSettingByID(DataBase dataBase, DbTransaction tran, string sysSettingID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SS.SYS_SETTING_ID = @ID";
            return DAHelper.First<SysSettingInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ID", sysSettingID)));
        }

        public DataSet GetSysSettingByQueryList(List<string> queryColumn, SysSettingQueryEntity sysSettingQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Caller conditions are SQL text joined by DAHelper.Where and may use SS; paging is
            // ordered by setting ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryColumn), sysSettingQueryEntity, "SS.SYS_SETTING_ID"));
        }

        public int InsertSysSetting(SysSettingInfo sysSettingInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_INSERT, sysSettingInfo, dataBaseID);
        }

        public int UpdateSysSetting(SysSettingInfo sysSettingInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_UPDATE, sysSettingInfo, dataBaseID);
        }

        /// <summary>
        /// With three prefixes in dataBaseID, three statements run and the result is the sum of
        /// their counts, or 0 when the list is empty.
        /// </summary>
        private static int ForEach(string sql, SysSettingInfo info, List<string> dataBaseID)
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
