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
    /// Data access for rotation rule detail.
    /// </summary>
    public interface IRotationRuleDetailDA
    {
        /// <summary>
        /// Checks whether the rotation rule detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckRotationRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string rotationRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Checks whether the rotation rule detail ID already exists.
        /// </summary>
        bool CheckRotationRuleDetailIDUnique(string rotationRuleID, string lotAttributes, string whLoginID);

        /// <summary>
        /// Deletes rotation rule detail (in the given transaction).
        /// </summary>
        int DeleteRotationRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Deletes rotation rule detail (in the given transaction).
        /// </summary>
        int DeleteRotationRuleDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID);

        /// <summary>
        /// Gets all rotation rule detail records.
        /// </summary>
        DataSet GetAllRotationRuleDetail(string whLoginID);

        /// <summary>
        /// Gets rotation rule detail by ID.
        /// </summary>
        RotationRuleDetailInfo GetRotationRuleDetailByID(string mainID, string subID, string whLoginID);

        /// <summary>
        /// Gets rotation rule detail by ID (in the given transaction).
        /// </summary>
        RotationRuleDetailInfo GetRotationRuleDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID);

        /// <summary>
        /// Gets rotation rule detail list by ID (in the given transaction).
        /// </summary>
        List<RotationRuleDetailInfo> GetRotationRuleDetailListByID(DataBase dataBase, DbTransaction tran, string rotationRuleID, string whLoginID);

        /// <summary>
        /// Gets rotation rule detail list by ID.
        /// </summary>
        List<RotationRuleDetailInfo> GetRotationRuleDetailListByID(string rotationRuleID, string whLoginID);

        /// <summary>
        /// Inserts rotation rule detail (in the given transaction).
        /// </summary>
        int InsertRotationRuleDetail(DataBase dataBase, DbTransaction tran, RotationRuleDetailInfo rotationRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts rotation rule detail.
        /// </summary>
        int InsertRotationRuleDetail(RotationRuleDetailInfo rotationRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates rotation rule detail.
        /// </summary>
        int UpdateRotationRuleDetail(RotationRuleDetailInfo rotationRuleDetailInfo, List<string> dataBaseID);
    }
}
