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
    /// Data access for allocate rule.
    /// </summary>
    public interface IAllocateRuleDA
    {
        /// <summary>
        /// Checks whether the allocate rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckAllocateRuleIDUnique(DataBase dataBase, DbTransaction tran, string allocateRuleID, string whLoginID);

        /// <summary>
        /// Deletes allocate rule (in the given transaction).
        /// </summary>
        int DeleteAllocateRule(DataBase dataBase, DbTransaction tran, List<string> allocateRuleIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all allocate rule records.
        /// </summary>
        DataSet GetAllAllocateRule(string whLoginID);

        /// <summary>
        /// Gets all rule by ID records.
        /// </summary>
        AllocateRuleInfo GetAllocateRuleByID(string allocateRuleID, string whLoginID);

        /// <summary>
        /// Gets all rule by ID records.
        /// </summary>
        AllocateRuleInfo GetAllocateRuleByID(DataBase dataBase, DbTransaction tran, string allocateRuleID, string whLoginID);

        /// <summary>
        /// Gets all rule by query list records.
        /// </summary>
        DataSet GetAllocateRuleByQueryList(List<string> sqlList, AllocateRuleQueryEntity allocateRuleQueryEntity, string whLoginID);

        /// <summary>
        /// Inserts allocate rule.
        /// </summary>
        int InsertAllocateRule(DataBase dataBase, DbTransaction tran, AllocateRuleInfo allocateRuleInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates allocate rule.
        /// </summary>
        int UpdateAllocateRule(AllocateRuleInfo allocateRuleInfo, List<string> dataBaseID);
    }
}
