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
    /// Data access for rotation rule.
    /// </summary>
    public interface IRotationRuleDA
    {
        /// <summary>
        /// Checks whether the rotation rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckRotationRuleIDUnique(DataBase dataBase, DbTransaction tran, string rotationRuleID, string whLoginID);

        /// <summary>
        /// Deletes rotation rule (in the given transaction).
        /// </summary>
        int DeleteRotationRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all rotation rule records.
        /// </summary>
        DataSet GetAllRotationRule(string whLoginID);

        /// <summary>
        /// Gets rotation rule by ID (in the given transaction).
        /// </summary>
        RotationRuleInfo GetRotationRuleByID(DataBase dataBase, DbTransaction tran, string rotationRuleID, string whLoginID);

        /// <summary>
        /// Gets rotation rule by ID.
        /// </summary>
        RotationRuleInfo GetRotationRuleByID(string rotationRuleID, string whLoginID);

        /// <summary>
        /// Gets the rotation rule records matching the query conditions.
        /// </summary>
        DataSet GetRotationRuleByQueryList(List<string> whereStr, RotationRuleQueryEntity rotationRuleQueryEntity, string whLoginID);

        /// <summary>
        /// Inserts rotation rule (in the given transaction).
        /// </summary>
        int InsertRotationRule(DataBase dataBase, DbTransaction tran, RotationRuleInfo rotationRuleInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates rotation rule.
        /// </summary>
        int UpdateRotationRule(RotationRuleInfo rotationRuleInfo, List<string> dataBaseID);
    }
}
