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
    /// Data access for cycle count rule.
    /// </summary>
    public interface ICycleCountRuleDA
    {
        /// <summary>
        /// Checks whether the cycle count rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckCycleCountRuleIDUnique(DataBase dataBase, DbTransaction tran, string ccAdjRuleID, string whLoginID);

        /// <summary>
        /// Deletes cycle count rule (in the given transaction).
        /// </summary>
        int DeleteCycleCountRule(DataBase dataBase, DbTransaction tran, List<string> ccAdjRuleIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all cycle count rule records.
        /// </summary>
        DataSet GetAllCycleCountRule(string whLoginID);

        /// <summary>
        /// Gets cycle count rule by ID.
        /// </summary>
        CycleCountRuleInfo GetCycleCountRuleByID(string ccAdjRuleID, string whLoginID);

        /// <summary>
        /// Gets cycle count rule by ID (in the given transaction).
        /// </summary>
        CycleCountRuleInfo GetCycleCountRuleByID(DataBase dataBase, DbTransaction tran, string ccAdjRuleID, string whLoginID);

        /// <summary>
        /// Gets the cycle count rule records matching the query conditions.
        /// </summary>
        DataSet GetCycleCountRuleByQueryList(List<string> paramList, CycleCountRuleQueryEntity cycleCountRuleQuery, string whLoginID);

        /// <summary>
        /// Inserts cycle count rule (in the given transaction).
        /// </summary>
        int InsertCycleCountRule(DataBase dataBase, DbTransaction tran, CycleCountRuleInfo cycleCountRule, List<string> dataBaseID);

        /// <summary>
        /// Updates cycle count rule (in the given transaction).
        /// </summary>
        int UpdateCycleCountRule(DataBase dataBase, DbTransaction tran, CycleCountRuleInfo cycleCountRule, List<string> dataBaseID);
    }
}
