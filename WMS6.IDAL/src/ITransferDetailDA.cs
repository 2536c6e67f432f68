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
    /// Data access for transfer detail.
    /// </summary>
    public interface ITransferDetailDA
    {
        /// <summary>
        /// Changes transfer detail status (in the given transaction).
        /// </summary>
        int ChangeTransferDetailStatus(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Deletes transfer detail (in the given transaction).
        /// </summary>
        int DeleteTransferDetail(DataBase dataBase, DbTransaction tran, List<string> transferIDs, List<string> lineIDs, string whLoginID);

        /// <summary>
        /// Gets transfer detail by ID.
        /// </summary>
        TransferDetailInfo GetTransferDetailByID(string transferID, string lineID, string whLoginID);

        /// <summary>
        /// Gets transfer detail by ID (in the given transaction).
        /// </summary>
        TransferDetailInfo GetTransferDetailByID(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string whLoginID);

        /// <summary>
        /// Gets transfer detail list by ID.
        /// </summary>
        List<TransferDetailInfo> GetTransferDetailListByID(string transferID, string whLoginID);

        /// <summary>
        /// Gets transfer detail list by ID (in the given transaction).
        /// </summary>
        List<TransferDetailInfo> GetTransferDetailListByID(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID);

        /// <summary>
        /// Inserts transfer detail (in the given transaction).
        /// </summary>
        int InsertTransferDetail(DataBase dataBase, DbTransaction tran, TransferDetailInfo transferDetailInfo, string whLoginID);

        /// <summary>
        /// Updates transfer detail.
        /// </summary>
        int UpdateTransferDetail(TransferDetailInfo transferDetailInfo, string whLoginID);
    }
}
