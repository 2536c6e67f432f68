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
    /// Data access for movement.
    /// </summary>
    public interface IMovementDA
    {
        /// <summary>
        /// Deletes movement (in the given transaction).
        /// </summary>
        int DeleteMovement(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all movement records.
        /// </summary>
        DataSet GetAllMovement(string whLoginID);

        /// <summary>
        /// Gets movement by ID.
        /// </summary>
        MovementInfo GetMovementByID(string id, string whLoginID);

        /// <summary>
        /// Gets movement by ID (in the given transaction).
        /// </summary>
        MovementInfo GetMovementByID(DataBase dataBase, DbTransaction tran, string movementID, string whLoginID);

        /// <summary>
        /// Gets the movement records matching the query conditions.
        /// </summary>
        DataSet GetMovementByQueryList(List<string> queryWherelist, MovementQueryEntity movementQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts movement (in the given transaction).
        /// </summary>
        int InsertMovement(DataBase dataBase, DbTransaction tran, MovementInfo movementInfo, string whLoginID);

        /// <summary>
        /// Updates movement (in the given transaction).
        /// </summary>
        int UpdateMovement(DataBase dataBase, DbTransaction tran, MovementInfo movementInfo, string whLoginID);

        /// <summary>
        /// Updates movement status (in the given transaction).
        /// </summary>
        int UpdateMovementStatus(DataBase dataBase, DbTransaction tran, string status, string movementID, string userID, string whLoginID);

        /// <summary>
        /// Updates movement status2 (in the given transaction).
        /// </summary>
        int UpdateMovementStatus2(DataBase dataBase, DbTransaction tran, string status, string docID, string userID, string whLoginID);
    }
}
