using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for udf grid report setting detail.</summary>
    public interface IUdfGridReportSettingDetailDA
    {
        /// <summary>Checks whether the udf grid report setting detail ID already exists.</summary>
        bool CheckUdfGridReportSettingDetailIDUnique(DataBase dataBase, DbTransaction tran, string reportID, string lineID, string whLoginID);

        /// <summary>Checks whether the udf grid report setting detail ID already exists.</summary>
        bool CheckUdfGridReportSettingDetailIDUnique(string reportID, string lineID, string whLoginID);

        /// <summary>Deletes udf grid report setting detail.</summary>
        int DeleteUdfGridReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Deletes udf grid report setting detail.</summary>
        int DeleteUdfGridReportSettingDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, string whLoginID);

        /// <summary>Gets all udf grid report setting detail records.</summary>
        DataSet GetAllUdfGridReportSettingDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets udf grid report setting detail by ID.</summary>
        UdfGridReportSettingDetailInfo GetUdfGridReportSettingDetailByID(string reportID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets udf grid report setting detail by ID.</summary>
        UdfGridReportSettingDetailInfo GetUdfGridReportSettingDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the udf grid report setting detail records matching the query conditions.</summary>
        DataSet GetUdfGridReportSettingDetailByQueryList(List<string> queryEntityList, UdfGridReportSettingDetailQueryEntity udfGridReportSettingDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the udf grid report setting detail list of a document.</summary>
        List<UdfGridReportSettingDetailInfo> GetUdfGridReportSettingDetailListByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts udf grid report setting detail.</summary>
        int InsertUdfGridReportSettingDetail(DataBase dataBase, DbTransaction tran, UdfGridReportSettingDetailInfo udfGridReportSettingDetailInfo, string whLoginID);

        /// <summary>Inserts udf grid report setting detail.</summary>
        int InsertUdfGridReportSettingDetail(UdfGridReportSettingDetailInfo udfGridReportSettingDetailInfo, string whLoginID);

        /// <summary>Updates udf grid report setting detail.</summary>
        int UpdateUdfGridReportSettingDetail(UdfGridReportSettingDetailInfo udfGridReportSettingDetailInfo, string whLoginID);
    }
}
