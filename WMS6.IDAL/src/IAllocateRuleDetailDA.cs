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
    /// Data access for allocate rule detail.
    /// </summary>
    public interface IAllocateRuleDetailDA
    {
        /// <summary>
        /// Checks whether the allocate rule detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckAllocateRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string allocateRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Checks whether the allocate rule detail ID already exists.
        /// </summary>
        bool CheckAllocateRuleDetailIDUnique(string allocateRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes allocate rule detail (in the given transaction).
        /// </summary>
        int DeleteAllocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> allocateRuleIDs, List<string> dataBaseID);

        /// <summary>
        /// Deletes allocate rule detail (in the given transaction).
        /// </summary>
        int DeleteAllocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> allocateRuleID, List<string> lineID, List<string> dataBaseID);

        /// <summary>
        /// Gets all allocate rule detail records.
        /// </summary>
        DataSet GetAllAllocateRuleDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets all rule detail by ID records.
        /// </summary>
        AllocateRuleDetailInfo GetAllocateRuleDetailByID(string allocateRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets all rule detail by ID records.
        /// </summary>
        AllocateRuleDetailInfo GetAllocateRuleDetailByID(DataBase dataBase, DbTransaction tran, string allocateRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets all rule detail by query list records.
        /// </summary>
        DataSet GetAllocateRuleDetailByQueryList(List<string> strWhere, AllocateRuleDetailQueryEntity allocateRuleQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets all rule detail list by ID records.
        /// </summary>
        List<AllocateRuleDetailInfo> GetAllocateRuleDetailListByID(string allocateRuleID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts allocate rule detail (in the given transaction).
        /// </summary>
        int InsertAllocateRuleDetail(DataBase dataBase, DbTransaction tran, AllocateRuleDetailInfo allocateRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts allocate rule detail.
        /// </summary>
        int InsertAllocateRuleDetail(AllocateRuleDetailInfo allocateRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates allocate rule detail.
        /// </summary>
        int UpdateAllocateRuleDetail(AllocateRuleDetailInfo allocateRuleDetailInfo, List<string> dataBaseID);
    }
}
