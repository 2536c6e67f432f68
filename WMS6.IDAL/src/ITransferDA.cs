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
    /// Data access for transfer.
    /// </summary>
    public interface ITransferDA
    {
        /// <summary>
        /// Changes transfer status (in the given transaction).
        /// </summary>
        int ChangeTransferStatus(DataBase dataBase, DbTransaction tran, string transferID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Gets transfer by ID.
        /// </summary>
        TransferInfo GetTransferByID(string transferID, string whLoginID);

        /// <summary>
        /// Gets transfer by ID (in the given transaction).
        /// </summary>
        TransferInfo GetTransferByID(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID);

        /// <summary>
        /// Gets the transfer records matching the query conditions.
        /// </summary>
        DataSet GetTransferByQueryList(List<string> queryConditionList, TransferQueryEntity transferQuery, string whLoginID);

        /// <summary>
        /// Inserts transfer (in the given transaction).
        /// </summary>
        int InsertTransfer(DataBase dataBase, DbTransaction tran, TransferInfo transferInfo, string whLoginID);
    }
}
