/*
 * Handles UDF_GRID_REPORT_SETTING by forwarding every call to one shared ReportSettingTable, built
 * from the table name, its select text, a column list and a flag. Existence checks, deletes,
 * reads, paged queries, inserts and updates are all carried out by that helper, with whLoginID as
 * the prefix. This table is keyed by report ID alone, so null is passed wherever the helper takes
 * a line ID.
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
    /// 账单报表设定 (UDF_GRID_REPORT_SETTING)
    /// </summary>
    public class UdfGridReportSettingDA : IUdfGridReportSettingDA
    {
        /// <summary>
        /// The helper is static and readonly, so all instances share it; {0} in the select is
        /// filled with the warehouse prefix, and false marks the header rather than the detail
        /// variant.
        /// </summary>
        private static readonly ReportSettingTable<UdfGridReportSettingInfo> table = new ReportSettingTable<UdfGridReportSettingInfo>(
            "UDF_GRID_REPORT_SETTING", "SELECT UGRS.* FROM {0}UDF_GRID_REPORT_SETTING UGRS", "REPORT_NAME", false);

        public bool CheckUdfGridReportSettingIDUnique(DataBase dataBase, DbTransaction tran, string reportID, string whLoginID)
        {
            // Checks the REPORT_ID column with no line ID.
            return table.Exists(dataBase, tran, "REPORT_ID", reportID, null, whLoginID);
        }

        public int DeleteUdfGridReportSetting(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            return table.Delete(dataBase, tran, ids, whLoginID);
        }

        public DataSet GetAllUdfGridReportSetting(string whLoginID)
        {
            return table.All(whLoginID);
        }

        public UdfGridReportSettingInfo GetUdfGridReportSettingByID(string reportID, string whLoginID)
        {
            // Null database and transaction make the read run outside any transaction.
            return table.Get(null, null, reportID, null, whLoginID);
        }

        public UdfGridReportSettingInfo GetUdfGridReportSettingByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            return table.Get(dataBase, tran, id, null, whLoginID);
        }

        public DataSet GetUdfGridReportSettingByQueryList(List<string> queryEntityList, UdfGridReportSettingQueryEntity udfReportSettingQueryEntity, string whLoginID)
        {
            return table.Query(queryEntityList, udfReportSettingQueryEntity, whLoginID);
        }

        public int InsertUdfGridReportSetting(DataBase dataBase, DbTransaction tran, UdfGridReportSettingInfo udfReportSettingInfo, string whLoginID)
        {
            return table.Insert(dataBase, tran, udfReportSettingInfo, whLoginID);
        }

        public int UpdateUdfGridReportSetting(UdfGridReportSettingInfo udfReportSettingInfo, string whLoginID)
        {
            // Update takes no DataBase or transaction, so it cannot join a caller's unit of work.
            return table.Update(udfReportSettingInfo, whLoginID);
        }
    }
}
