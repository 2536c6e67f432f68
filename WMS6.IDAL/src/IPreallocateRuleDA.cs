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
    /// Data access for preallocate rule.
    /// </summary>
    public interface IPreallocateRuleDA
    {
        /// <summary>
        /// Checks whether the preallocate rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckPreallocateRuleIDUnique(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string whLoginID);

        /// <summary>
        /// Deletes preallocate rule (in the given transaction).
        /// </summary>
        int DeletePreallocateRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all preallocate rule records.
        /// </summary>
        DataSet GetAllPreallocateRule(string whLoginID);

        /// <summary>
        /// Gets preallocate rule by ID.
        /// </summary>
        PreallocateRuleInfo GetPreallocateRuleByID(string preallocateRuleID, string whLoginID);

        /// <summary>
        /// Gets preallocate rule by ID (in the given transaction).
        /// </summary>
        PreallocateRuleInfo GetPreallocateRuleByID(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string whLoginID);

        /// <summary>
        /// Gets the preallocate rule records matching the query conditions.
        /// </summary>
        DataSet GetPreallocateRuleByQueryList(List<string> where, PreallocateRuleQueryEntity preallocateRuleQueryEntity, string whLoginID);

        /// <summary>
        /// Inserts preallocate rule (in the given transaction).
        /// </summary>
        int InsertPreallocateRule(DataBase dataBase, DbTransaction tran, PreallocateRuleInfo preallocateRuleInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates preallocate rule.
        /// </summary>
        int UpdatePreallocateRule(PreallocateRuleInfo preallocateRuleInfo, List<string> dataBaseID);
    }
}
