/*
 * Handles the lines of UDF_REPORT_SETTING_DETAIL through a shared ReportSettingTable, built with
 * the detail flag set to true so report ID and line ID are passed together. Overloads without
 * DataBase and DbTransaction pass nulls and run outside any transaction. Every method is a
 * one-line forward to the helper.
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
    /// 用户报表设定明细 (UDF_REPORT_SETTING_DETAIL). The BLL's conditions name CTRL_LABEL, the column of
    /// CtrlLable is CTRL_LABLE: the select gives both.
    /// </summary>
    public class UdfReportSettingDetailDA : IUdfReportSettingDetailDA
    {
        /// <summary>
        /// The outer SELECT * over a subquery is needed because a column alias cannot be used in
        /// the WHERE of the same query level. Wrapping it and reusing the alias URSD lets
        /// conditions on CTRL_LABEL be appended. The write column list keeps the stored name
        /// CTRL_LABLE.
        /// </summary>
        private static readonly ReportSettingTable<UdfReportSettingDetailInfo> table = new ReportSettingTable<UdfReportSettingDetailInfo>(
            "UDF_REPORT_SETTING_DETAIL", "SELECT * FROM (SELECT URSD.*, URSD.CTRL_LABLE AS CTRL_LABEL FROM {0}UDF_REPORT_SETTING_DETAIL URSD) URSD",
            "WHID, CTRL_ID, CTRL_LABLE, CTRL_TYPE, DEFAULT_VALUE, PARAM_NAME, IS_MUST_INPUT, UDF1, UDF2, UDF3, UDF4, UDF5, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE", true);

        public bool CheckUdfReportSettingDetailIDUnique(string reportID, string lineID, string whLoginID)
        {
            // Checks by report and line, with no transaction.
            return table.Exists(null, null, "REPORT_ID", reportID, lineID, whLoginID);
        }

        public bool CheckUdfReportSettingDetailIDUnique(DataBase dataBase, DbTransaction tran, string reportID, string lineID, string whLoginID)
        {
            return table.Exists(dataBase, tran, "REPORT_ID", reportID, lineID, whLoginID);
        }

        public int DeleteUdfReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, string whLoginID)
        {
            // The two lists of report IDs and line IDs are handed unchanged to
            // ReportSettingTable.Delete.
            return table.Delete(dataBase, tran, mainID, subId, whLoginID);
        }

        public int DeleteUdfReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            // Deletes by one list of IDs, with no line list.
            return table.Delete(dataBase, tran, ids, whLoginID);
        }

        public DataSet GetAllUdfReportSettingDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            return table.All(whLoginID);
        }

        public UdfReportSettingDetailInfo GetUdfReportSettingDetailByID(string reportID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Null database and transaction make the read run on its own.
            return table.Get(null, null, reportID, lineID, whLoginID);
        }

        public UdfReportSettingDetailInfo GetUdfReportSettingDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo)
        {
            return table.Get(dataBase, tran, mainID, subId, whLoginID);
        }

        public DataSet GetUdfReportSettingDetailByQueryList(List<string> condList, UdfReportSettingDetailQueryEntity udfReportSettingDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return table.Query(condList, udfReportSettingDetailQueryEntity, whLoginID);
        }

        public List<UdfReportSettingDetailInfo> GetUdfReportSettingDetailListByID(string mainID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns all lines of the report mainID as a list.
            return table.Lines(mainID, whLoginID);
        }

        public int InsertUdfReportSettingDetail(UdfReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID)
        {
            // Inserts outside any transaction.
            return table.Insert(null, null, udfReportSettingDetailInfo, whLoginID);
        }

        public int InsertUdfReportSettingDetail(DataBase dataBase, DbTransaction tran, UdfReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID)
        {
            return table.Insert(dataBase, tran, udfReportSettingDetailInfo, whLoginID);
        }

        public int UpdateUdfReportSettingDetail(UdfReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID)
        {
            // Update has no transaction overload.
            return table.Update(udfReportSettingDetailInfo, whLoginID);
        }
    }
}
