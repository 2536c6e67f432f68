/*
 * Handles the line rows of UDF_GRID_REPORT_SETTING_DETAIL through a shared ReportSettingTable.
 * Here the helper is built with the line's control fields and audit columns, and its flag set to
 * true. Unlike the header class, these calls pass a line ID alongside the report ID, so rows are
 * found by report and line together. Each overload without DataBase and DbTransaction passes
 * nulls, so its work runs outside any transaction.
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
    /// 账单报表设定明细 (UDF_GRID_REPORT_SETTING_DETAIL).
    /// </summary>
    public class UdfGridReportSettingDetailDA : IUdfGridReportSettingDetailDA
    {
        /// <summary>
        /// True as the last argument sets this helper apart from the two header classes, which pass
        /// false; the column list names the fields written for each line.
        /// </summary>
        private static readonly ReportSettingTable<UdfGridReportSettingDetailInfo> table = new ReportSettingTable<UdfGridReportSettingDetailInfo>(
            "UDF_GRID_REPORT_SETTING_DETAIL", "SELECT UGRSD.* FROM {0}UDF_GRID_REPORT_SETTING_DETAIL UGRSD",
            "CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, CTRL_ID, CTRL_LABEL, CTRL_TYPE, DEFAULT_VALUE, IS_MUST_INPUT, PARAM_NAME, UDF1, UDF2, UDF3, UDF4, UDF5", true);

        public bool CheckUdfGridReportSettingDetailIDUnique(string reportID, string lineID, string whLoginID)
        {
            // Looks for the row by report and line, with no transaction.
            return table.Exists(null, null, "REPORT_ID", reportID, lineID, whLoginID);
        }

        public bool CheckUdfGridReportSettingDetailIDUnique(DataBase dataBase, DbTransaction tran, string reportID, string lineID, string whLoginID)
        {
            return table.Exists(dataBase, tran, "REPORT_ID", reportID, lineID, whLoginID);
        }

        public int DeleteUdfGridReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, string whLoginID)
        {
            // Report IDs and line IDs come in as two separate lists; ReportSettingTable.Delete
            // decides how they pair up.
            return table.Delete(dataBase, tran, mainID, subId, whLoginID);
        }

        public int DeleteUdfGridReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            // This overload deletes by a single list of IDs, with no line list.
            return table.Delete(dataBase, tran, ids, whLoginID);
        }

        public DataSet GetAllUdfGridReportSettingDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // pubParasInfo is accepted but not passed on to the helper.
            return table.All(whLoginID);
        }

        public UdfGridReportSettingDetailInfo GetUdfGridReportSettingDetailByID(string reportID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return table.Get(null, null, reportID, lineID, whLoginID);
        }

        public UdfGridReportSettingDetailInfo GetUdfGridReportSettingDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo)
        {
            return table.Get(dataBase, tran, mainID, subId, whLoginID);
        }

        public DataSet GetUdfGridReportSettingDetailByQueryList(List<string> condList, UdfGridReportSettingDetailQueryEntity udfReportSettingDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return table.Query(condList, udfReportSettingDetailQueryEntity, whLoginID);
        }

        public List<UdfGridReportSettingDetailInfo> GetUdfGridReportSettingDetailListByID(string mainID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns every line of the report mainID as a list of entities.
            return table.Lines(mainID, whLoginID);
        }

        public int InsertUdfGridReportSettingDetail(UdfGridReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID)
        {
            // Inserts outside any transaction by passing nulls.
            return table.Insert(null, null, udfReportSettingDetailInfo, whLoginID);
        }

        public int InsertUdfGridReportSettingDetail(DataBase dataBase, DbTransaction tran, UdfGridReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID)
        {
            return table.Insert(dataBase, tran, udfReportSettingDetailInfo, whLoginID);
        }

        public int UpdateUdfGridReportSettingDetail(UdfGridReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID)
        {
            // Update has no transaction overload and runs on its own.
            return table.Update(udfReportSettingDetailInfo, whLoginID);
        }
    }
}
