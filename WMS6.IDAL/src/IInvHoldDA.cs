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
    /// Data access for inv hold.
    /// </summary>
    public interface IInvHoldDA
    {
        /// <summary>
        /// Deletes inv hold (in the given transaction).
        /// </summary>
        int DeleteInvHold(DataBase dataBase, DbTransaction tran, List<string> invHoldIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets inv hold by ID.
        /// </summary>
        InvHoldInfo GetInvHoldByID(string invHoldID, string whLoginID);

        /// <summary>
        /// Gets inv hold by ID (in the given transaction).
        /// </summary>
        InvHoldInfo GetInvHoldByID(DataBase dataBase, DbTransaction tran, string sentInvHoldID, string whLoginID);

        /// <summary>
        /// Gets the inv hold records matching the query conditions.
        /// </summary>
        DataSet GetInvHoldByQueryList(List<string> conditionList, InvHoldQueryEntity invHoldQueryEntityTemp, string whLoginID);

        /// <summary>
        /// Inserts inv hold (in the given transaction).
        /// </summary>
        int InsertInvHold(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string whLoginID);

        /// <summary>
        /// Inserts inv hold.
        /// </summary>
        int InsertInvHold(InvHoldInfo invHoldInfo, string whLoginID);

        /// <summary>
        /// Updates inv hold (in the given transaction).
        /// </summary>
        int UpdateInvHold(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string whLoginID);
    }
}
