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
    /// Data access for putaway rule detail.
    /// </summary>
    public interface IPutawayRuleDetailDA
    {
        /// <summary>
        /// Checks whether the putaway rule detail ID already exists.
        /// </summary>
        bool CheckPutawayRuleDetailIDUnique(string putawayRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Checks whether the putaway rule detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckPutawayRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string putawayRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes putaway rule detail (in the given transaction).
        /// </summary>
        int DeletePutawayRuleDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID);

        /// <summary>
        /// Deletes putaway rule detail (in the given transaction).
        /// </summary>
        int DeletePutawayRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all putaway rule detail records.
        /// </summary>
        DataSet GetAllPutawayRuleDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets putaway rule detail by ID.
        /// </summary>
        PutawayRuleDetailInfo GetPutawayRuleDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets putaway rule detail by ID (in the given transaction).
        /// </summary>
        PutawayRuleDetailInfo GetPutawayRuleDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the putaway rule detail records matching the query conditions.
        /// </summary>
        DataSet GetPutawayRuleDetailByQueryList(List<string> whereList, PutawayRuleDetailQueryEntity entity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets putaway rule detail list by ID (in the given transaction).
        /// </summary>
        List<PutawayRuleDetailInfo> GetPutawayRuleDetailListByID(DataBase dataBase, DbTransaction tran, string putawayRuleID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets putaway rule detail list by ID.
        /// </summary>
        List<PutawayRuleDetailInfo> GetPutawayRuleDetailListByID(string mainID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts putaway rule detail.
        /// </summary>
        int InsertPutawayRuleDetail(PutawayRuleDetailInfo objasPutawayRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts putaway rule detail (in the given transaction).
        /// </summary>
        int InsertPutawayRuleDetail(DataBase dataBase, DbTransaction tran, PutawayRuleDetailInfo putawayRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates putaway rule detail.
        /// </summary>
        int UpdatePutawayRuleDetail(PutawayRuleDetailInfo entity, List<string> dataBaseID);
    }
}
