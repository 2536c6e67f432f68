/*
 * Reads and writes APP_SETTING rows, one value per APP_SETTING_ID. Single lookups and the ID check
 * format the given whLoginID prefix in front of the table name, while GetAllAppSetting always
 * reads under ConstUtils.CONST_GLOBAL_TABLE. Inserts and updates go through ForEach, which runs
 * the statement once per prefix and returns nothing.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 应用设置 (APP_SETTING): the registration code and the limits read from it.
    /// </summary>
    public class AppSettingDA : IAppSettingDA
    {
        private const string SQL_SELECT = "SELECT APS.* FROM {0}APP_SETTING APS";

        public bool CheckAppSettingIDUnique(DataBase dataBase, DbTransaction tran, string appSettingID, string whLoginID)
        {
            // Selects a constant instead of columns, because only the presence of a row is tested.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}APP_SETTING WHERE APP_SETTING_ID = @ID", whLoginID), DAHelper.Param("ID", appSettingID));
        }

        public List<AppSettingInfo> GetAllAppSetting()
        {
            // Ignores any warehouse and reads under the global prefix constant.
            return DAHelper.ToList<AppSettingInfo>(DAHelper.Query(string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " ORDER BY APS.APP_SETTING_ID"));
        }

        public AppSettingInfo GetAppSettingByID(string appSettingID, string whLoginID)
        {
            return DAHelper.First<AppSettingInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE APS.APP_SETTING_ID = @ID", DAHelper.Param("ID", appSettingID)));
        }

        public void InsertAppSetting(DataBase dataBase, DbTransaction tran, AppSettingInfo appSettingInfo, List<string> dataBaseID)
        {
            // CREATED_DATE and UPDATED_DATE default to LOCALTIMESTAMP when the entity leaves them
            // null.
            ForEach(dataBase, tran, "INSERT INTO {0}APP_SETTING (APP_SETTING_ID, DESCR, VALUE, IS_MODIFIABLE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "VALUES (@APP_SETTING_ID, @DESCR, @VALUE, @IS_MODIFIABLE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))", appSettingInfo, dataBaseID);
        }

        public void UpdateAppSetting(DataBase dataBase, DbTransaction tran, AppSettingInfo appSettingInfo, List<string> dataBaseID)
        {
            // UPDATED_DATE takes the bound value directly, with no COALESCE fallback as in the
            // insert.
            ForEach(dataBase, tran, "UPDATE {0}APP_SETTING SET DESCR = @DESCR, VALUE = @VALUE, IS_MODIFIABLE = @IS_MODIFIABLE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE WHERE APP_SETTING_ID = @APP_SETTING_ID",
                appSettingInfo, dataBaseID);
        }

        private static void ForEach(DataBase dataBase, DbTransaction tran, string sql, AppSettingInfo info, List<string> dataBaseID)
        {
            foreach (string whLoginID in dataBaseID)
            {
                // Counts returned by Execute are discarded, so callers get no count of changed
                // rows.
                DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
        }
    }
}
