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
    /// Data access for putaway rule.
    /// </summary>
    public interface IPutawayRuleDA
    {
        /// <summary>
        /// Checks whether the putaway rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckPutawayRuleIDUnique(DataBase dataBase, DbTransaction tran, string putawayRuleID, string whLoginID);

        /// <summary>
        /// Deletes putaway rule (in the given transaction).
        /// </summary>
        int DeletePutawayRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all putaway rule records.
        /// </summary>
        DataSet GetAllPutawayRule(string whLoginID);

        /// <summary>
        /// Gets putaway rule by ID.
        /// </summary>
        PutawayRuleInfo GetPutawayRuleByID(string putawayRuleID, string whLoginID);

        /// <summary>
        /// Gets putaway rule by ID (in the given transaction).
        /// </summary>
        PutawayRuleInfo GetPutawayRuleByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Gets the putaway rule records matching the query conditions.
        /// </summary>
        DataSet GetPutawayRuleByQueryList(List<string> sqlQuery, PutawayRuleQueryEntity putawayRuleQueryInfo, string whLoginID);

        /// <summary>
        /// Inserts putaway rule (in the given transaction).
        /// </summary>
        int InsertPutawayRule(DataBase dataBase, DbTransaction tran, PutawayRuleInfo putawayRuleInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates putaway rule.
        /// </summary>
        int UpdatePutawayRule(PutawayRuleInfo putawayRuleInfo, List<string> dataBaseID);
    }
}
