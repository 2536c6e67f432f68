/*
 * Handles UDF_REPORT_SETTING through a shared ReportSettingTable, and each method is a one-line
 * forward to it. The existence check looks up REPORT_FILE, while reads and deletes use the ID the
 * caller passes. Null fills the line ID in every call because this table has no line level.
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
    /// 用户报表设定 (UDF_REPORT_SETTING)
    /// </summary>
    public class UdfReportSettingDA : IUdfReportSettingDA
    {
        /// <summary>
        /// Built with the header flag false and REPORT_FILE and REPORT_NAME as its column list.
        /// </summary>
        private static readonly ReportSettingTable<UdfReportSettingInfo> table = new ReportSettingTable<UdfReportSettingInfo>(
            "UDF_REPORT_SETTING", "SELECT URS.* FROM {0}UDF_REPORT_SETTING URS", "REPORT_FILE, REPORT_NAME", false);

        /// <summary>
        /// Whether a setting for the report file exists.
        /// </summary>
        public bool CheckUdfReportSettingIDUnique(DataBase dataBase, DbTransaction tran, string reportFile, string whLoginID)
        {
            // The key column is given by name, so checking by file rather than by ID differs only
            // in this string.
            return table.Exists(dataBase, tran, "REPORT_FILE", reportFile, null, whLoginID);
        }

        public int DeleteUdfReportSetting(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            return table.Delete(dataBase, tran, ids, whLoginID);
        }

        public DataSet GetAllUdfReportSetting(string whLoginID)
        {
            return table.All(whLoginID);
        }

        public UdfReportSettingInfo GetUdfReportSettingByID(string reportID, string whLoginID)
        {
            // Null database and transaction make the lookup run on its own.
            return table.Get(null, null, reportID, null, whLoginID);
        }

        public UdfReportSettingInfo GetUdfReportSettingByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            return table.Get(dataBase, tran, id, null, whLoginID);
        }

        public DataSet GetUdfReportSettingByQueryList(List<string> queryEntityList, UdfReportSettingQueryEntity udfReportSettingQueryEntity, string whLoginID)
        {
            return table.Query(queryEntityList, udfReportSettingQueryEntity, whLoginID);
        }

        public int InsertUdfReportSetting(DataBase dataBase, DbTransaction tran, UdfReportSettingInfo udfReportSettingInfo, string whLoginID)
        {
            return table.Insert(dataBase, tran, udfReportSettingInfo, whLoginID);
        }

        public int UpdateUdfReportSetting(UdfReportSettingInfo udfReportSettingInfo, string whLoginID)
        {
            // Update takes no transaction and runs apart from any caller's work.
            return table.Update(udfReportSettingInfo, whLoginID);
        }
    }
}
