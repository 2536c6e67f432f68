using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for udf grid report setting.</summary>
    public interface IUdfGridReportSettingDA
    {
        /// <summary>Checks whether the udf grid report setting ID already exists.</summary>
        bool CheckUdfGridReportSettingIDUnique(DataBase dataBase, DbTransaction tran, string reportID, string whLoginID);

        /// <summary>Deletes udf grid report setting.</summary>
        int DeleteUdfGridReportSetting(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all udf grid report setting records.</summary>
        DataSet GetAllUdfGridReportSetting(string whLoginID);

        /// <summary>Gets udf grid report setting by ID.</summary>
        UdfGridReportSettingInfo GetUdfGridReportSettingByID(string reportID, string whLoginID);

        /// <summary>Gets udf grid report setting by ID.</summary>
        UdfGridReportSettingInfo GetUdfGridReportSettingByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Gets the udf grid report setting records matching the query conditions.</summary>
        DataSet GetUdfGridReportSettingByQueryList(List<string> conditionList, UdfGridReportSettingQueryEntity udfGridReportSettingQueryEntity, string whLoginID);

        /// <summary>Inserts udf grid report setting.</summary>
        int InsertUdfGridReportSetting(DataBase dataBase, DbTransaction tran, UdfGridReportSettingInfo udfGridReportSettingInfo, string whLoginID);

        /// <summary>Updates udf grid report setting.</summary>
        int UpdateUdfGridReportSetting(UdfGridReportSettingInfo udfGridReportSettingInfo, string whLoginID);
    }
}
