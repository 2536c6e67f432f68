using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for rate detail.</summary>
    public interface IRateDetailDA
    {
        /// <summary>Deletes rate detail.</summary>
        int DeleteRateDetail(DataBase dataBase, DbTransaction tran, string strRateID, string whLoginID);

        /// <summary>Deletes rate detail.</summary>
        int DeleteRateDetail(DataBase dataBase, DbTransaction tran, string mainID, List<string> subId, string whLoginID);

        /// <summary>Gets all rate detail records.</summary>
        DataSet GetAllRateDetail(string whLoginID);

        /// <summary>Gets rate detail by ID.</summary>
        List<RateDetailInfo> GetRateDetailByID(string rateType, string whLoginID);

        /// <summary>Gets rate detail by ID.</summary>
        List<RateDetailInfo> GetRateDetailByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets rate detail by ID.</summary>
        RateDetailInfo GetRateDetailByID(string mainID, string subID, string whLoginID);

        /// <summary>Gets rate detail by ID.</summary>
        RateDetailInfo GetRateDetailByID(DataBase dataBase, DbTransaction tran, string rateID, string lineID, string whLoginID);

        /// <summary>Returns the rate detail rows that match the where-clause list.</summary>
        DataSet GetRateDetailByQueryList(List<string> sqlWhere, RateQueryEntity rateQueryEntity, string whLoginID);

        /// <summary>Inserts rate detail.</summary>
        int InsertRateDetail(RateDetailInfo rateDetailInfo, string whLoginID);

        /// <summary>Inserts rate detail.</summary>
        int InsertRateDetail(DataBase dataBase, DbTransaction tran, RateDetailInfo rateDetailInfo, string whLoginID);

        /// <summary>Updates rate detail.</summary>
        int UpdateRateDetail(DataBase dataBase, DbTransaction tran, RateDetailInfo rateDetailInfo, string whLoginID);
    }
}
