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
    /// Data access for replenishment.
    /// </summary>
    public interface IReplenishmentDA
    {
        /// <summary>
        /// Deletes replenishment (in the given transaction).
        /// </summary>
        int DeleteReplenishment(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all replenishment records.
        /// </summary>
        DataSet GetAllReplenishment(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets replenishment by ID.
        /// </summary>
        ReplenishmentInfo GetReplenishmentByID(string replenishmentID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets replenishment by ID (in the given transaction).
        /// </summary>
        ReplenishmentInfo GetReplenishmentByID(DataBase dataBase, DbTransaction tran, string replenishmentID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the replenishment records matching the query conditions.
        /// </summary>
        DataSet GetReplenishmentByQueryList(List<string> paraList, ReplenishmentQueryEntity replenishmentQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts replenishment (in the given transaction).
        /// </summary>
        int InsertReplenishment(DataBase dataBase, DbTransaction tran, ReplenishmentInfo replenishmentInfo, string whLoginID);

        /// <summary>
        /// Updates replenishment (in the given transaction).
        /// </summary>
        int UpdateReplenishment(DataBase dataBase, DbTransaction tran, ReplenishmentInfo replenishmentInfo, string whLoginID);
    }
}
