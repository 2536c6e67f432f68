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
    /// Data access for opp order rule.
    /// </summary>
    public interface IOppOrderRuleDA
    {
        /// <summary>
        /// Checks whether the opp order rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckOppOrderRuleIDUnique(DataBase dataBase, DbTransaction tran, string oppOrderRuleID, string whLoginID);

        /// <summary>
        /// Deletes opp order rule (in the given transaction).
        /// </summary>
        int DeleteOppOrderRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all opp order rule records.
        /// </summary>
        DataSet GetAllOppOrderRule(string whLoginID);

        /// <summary>
        /// Gets opp order rule by ID.
        /// </summary>
        OppOrderRuleInfo GetOppOrderRuleByID(string oppOrderRuleID, string whLoginID);

        /// <summary>
        /// Gets opp order rule by ID (in the given transaction).
        /// </summary>
        OppOrderRuleInfo GetOppOrderRuleByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Gets the opp order rule records matching the query conditions.
        /// </summary>
        DataSet GetOppOrderRuleByQueryList(List<string> sqlWhere, OppOrderRuleQueryEntity oppOrderRuleQuery, string whLoginID);

        /// <summary>
        /// Inserts opp order rule (in the given transaction).
        /// </summary>
        int InsertOppOrderRule(DataBase dataBase, DbTransaction tran, OppOrderRuleInfo oppOrderRuleInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates opp order rule.
        /// </summary>
        int UpdateOppOrderRule(OppOrderRuleInfo oppOrderRuleInfo, List<string> dataBaseID);
    }
}
