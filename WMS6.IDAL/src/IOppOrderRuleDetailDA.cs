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
    /// Data access for opp order rule detail.
    /// </summary>
    public interface IOppOrderRuleDetailDA
    {
        /// <summary>
        /// Checks whether the opp order rule detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckOppOrderRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string oppOrderRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes opp order rule detail (in the given transaction).
        /// </summary>
        int DeleteOppOrderRuleDetail(DataBase dataBase, DbTransaction tran, List<string> oppOrderRuleIDs, List<string> lineIDs, List<string> dataBaseID);

        /// <summary>
        /// Deletes opp order rule detail (in the given transaction).
        /// </summary>
        int DeleteOppOrderRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all opp order rule detail records.
        /// </summary>
        DataSet GetAllOppOrderRuleDetail(string whLoginID);

        /// <summary>
        /// Gets opp order rule detail by ID.
        /// </summary>
        OppOrderRuleDetailInfo GetOppOrderRuleDetailByID(string mainID, string lineID, string whLoginID);

        /// <summary>
        /// Gets opp order rule detail by ID (in the given transaction).
        /// </summary>
        OppOrderRuleDetailInfo GetOppOrderRuleDetailByID(DataBase dataBase, DbTransaction tran, string oppOrderRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Gets the opp order rule detail records matching the query conditions.
        /// </summary>
        DataSet GetOppOrderRuleDetailByQueryList(List<string> queryParams, OppOrderRuleDetailQueryEntity oppOrderRuleDetailQuery, string whLoginID);

        /// <summary>
        /// Gets opp order rule detail list by ID.
        /// </summary>
        List<OppOrderRuleDetailInfo> GetOppOrderRuleDetailListByID(string mainID, string whLoginID);

        /// <summary>
        /// Gets opp order rule detail list by ID (in the given transaction).
        /// </summary>
        List<OppOrderRuleDetailInfo> GetOppOrderRuleDetailListByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Inserts opp order rule detail (in the given transaction).
        /// </summary>
        int InsertOppOrderRuleDetail(DataBase dataBase, DbTransaction tran, OppOrderRuleDetailInfo oppOrderRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates opp order rule detail.
        /// </summary>
        int UpdateOppOrderRuleDetail(OppOrderRuleDetailInfo oppOrderRuleDetailInfo, List<string> dataBaseID);
    }
}
