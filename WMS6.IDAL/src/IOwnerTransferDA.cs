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
    /// Data access for owner transfer.
    /// </summary>
    public interface IOwnerTransferDA
    {
        /// <summary>
        /// Changes owner transfer status.
        /// </summary>
        int ChangeOwnerTransferStatus(string transferID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Changes owner transfer status (in the given transaction).
        /// </summary>
        int ChangeOwnerTransferStatus(DataBase dataBase, DbTransaction tran, string transferID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Deletes owner transfer (in the given transaction).
        /// </summary>
        int DeleteOwnerTransfer(DataBase dataBase, DbTransaction tran, List<string> transferID, string whLoginID);

        /// <summary>
        /// Gets owner transfer by ID.
        /// </summary>
        OwnerTransferInfo GetOwnerTransferByID(string transferID, string whLoginID);

        /// <summary>
        /// Gets owner transfer by ID (in the given transaction).
        /// </summary>
        OwnerTransferInfo GetOwnerTransferByID(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID);

        /// <summary>
        /// Gets the owner transfer records matching the query conditions.
        /// </summary>
        DataSet GetOwnerTransferByQueryList(List<string> strSqlForGet, OwnerTransferQueryEntity transferQuery, string whLoginID);

        /// <summary>
        /// Inserts owner transfer (in the given transaction).
        /// </summary>
        int InsertOwnerTransfer(DataBase dataBase, DbTransaction tran, OwnerTransferInfo ownerTransferInfo, string whLoginID);
    }
}
