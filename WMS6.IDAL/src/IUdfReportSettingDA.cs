using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for udf report setting.</summary>
    public interface IUdfReportSettingDA
    {
        /// <summary>Checks whether the udf report setting ID already exists.</summary>
        bool CheckUdfReportSettingIDUnique(DataBase dataBase, DbTransaction tran, string reportFile, string whLoginID);

        /// <summary>Deletes udf report setting.</summary>
        int DeleteUdfReportSetting(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all udf report setting records.</summary>
        DataSet GetAllUdfReportSetting(string whLoginID);

        /// <summary>Gets udf report setting by ID.</summary>
        UdfReportSettingInfo GetUdfReportSettingByID(string reportID, string whLoginID);

        /// <summary>Gets udf report setting by ID.</summary>
        UdfReportSettingInfo GetUdfReportSettingByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Gets the udf report setting records matching the query conditions.</summary>
        DataSet GetUdfReportSettingByQueryList(List<string> queryEntityList, UdfReportSettingQueryEntity udfReportSettingQueryEntity, string whLoginID);

        /// <summary>Inserts udf report setting.</summary>
        int InsertUdfReportSetting(DataBase dataBase, DbTransaction tran, UdfReportSettingInfo udfReportSettingInfo, string whLoginID);

        /// <summary>Updates udf report setting.</summary>
        int UpdateUdfReportSetting(UdfReportSettingInfo udfReportSettingInfo, string whLoginID);
    }
}
