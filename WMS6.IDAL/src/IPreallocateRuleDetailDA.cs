using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for preallocate rule detail.
    /// </summary>
    public interface IPreallocateRuleDetailDA
    {
        /// <summary>
        /// Checks whether the preallocate rule detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckPreallocateRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Checks whether the preallocate rule detail ID already exists.
        /// </summary>
        bool CheckPreallocateRuleDetailIDUnique(string preallocateRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes preallocate rule detail (in the given transaction).
        /// </summary>
        int DeletePreallocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Deletes preallocate rule detail (in the given transaction).
        /// </summary>
        int DeletePreallocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID);

        /// <summary>
        /// Gets all preallocate rule detail records.
        /// </summary>
        DataSet GetAllPreallocateRuleDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets preallocate rule detail by ID.
        /// </summary>
        PreallocateRuleDetailInfo GetPreallocateRuleDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets preallocate rule detail by ID (in the given transaction).
        /// </summary>
        PreallocateRuleDetailInfo GetPreallocateRuleDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the preallocate rule detail records matching the query conditions.
        /// </summary>
        DataSet GetPreallocateRuleDetailByQueryList(List<string> queryStr, PreallocateRuleDetailQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets preallocate rule detail list by ID.
        /// </summary>
        List<PreallocateRuleDetailInfo> GetPreallocateRuleDetailListByID(string preallocateRuleID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets preallocate rule detail list by ID (in the given transaction).
        /// </summary>
        List<PreallocateRuleDetailInfo> GetPreallocateRuleDetailListByID(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts preallocate rule detail (in the given transaction).
        /// </summary>
        int InsertPreallocateRuleDetail(DataBase dataBase, DbTransaction tran, PreallocateRuleDetailInfo preallocateRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts preallocate rule detail.
        /// </summary>
        int InsertPreallocateRuleDetail(PreallocateRuleDetailInfo preallocateRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates preallocate rule detail.
        /// </summary>
        int UpdatePreallocateRuleDetail(PreallocateRuleDetailInfo preallocateRuleDetailInfo, List<string> dataBaseID);
    }
}
