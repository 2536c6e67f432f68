using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for udf report setting detail.</summary>
    public interface IUdfReportSettingDetailDA
    {
        /// <summary>Checks whether the udf report setting detail ID already exists.</summary>
        bool CheckUdfReportSettingDetailIDUnique(string reportID, string lineID, string whLoginID);

        /// <summary>Checks whether the udf report setting detail ID already exists.</summary>
        bool CheckUdfReportSettingDetailIDUnique(DataBase dataBase, DbTransaction tran, string reportID, string lineID, string whLoginID);

        /// <summary>Deletes udf report setting detail.</summary>
        int DeleteUdfReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, string whLoginID);

        /// <summary>Deletes udf report setting detail.</summary>
        int DeleteUdfReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all udf report setting detail records.</summary>
        DataSet GetAllUdfReportSettingDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets udf report setting detail by ID.</summary>
        UdfReportSettingDetailInfo GetUdfReportSettingDetailByID(string reportID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets udf report setting detail by ID.</summary>
        UdfReportSettingDetailInfo GetUdfReportSettingDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the udf report setting detail records matching the query conditions.</summary>
        DataSet GetUdfReportSettingDetailByQueryList(List<string> condList, UdfReportSettingDetailQueryEntity udfReportSettingDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the udf report setting detail list of a document.</summary>
        List<UdfReportSettingDetailInfo> GetUdfReportSettingDetailListByID(string mainID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts udf report setting detail.</summary>
        int InsertUdfReportSettingDetail(UdfReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID);

        /// <summary>Inserts udf report setting detail.</summary>
        int InsertUdfReportSettingDetail(DataBase dataBase, DbTransaction tran, UdfReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID);

        /// <summary>Updates udf report setting detail.</summary>
        int UpdateUdfReportSettingDetail(UdfReportSettingDetailInfo udfReportSettingDetailInfo, string whLoginID);
    }
}
