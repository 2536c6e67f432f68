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
    /// Data access for transfer pick detail.
    /// </summary>
    public interface ITransferPickDetailDA
    {
        /// <summary>
        /// Deletes transfer pick detail (in the given transaction).
        /// </summary>
        int DeleteTransferPickDetail(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID);

        /// <summary>
        /// Deletes transfer pick detail (in the given transaction).
        /// </summary>
        int DeleteTransferPickDetail(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string whLoginID);

        /// <summary>
        /// Gets transfer pick detail by order ID as a list.
        /// </summary>
        List<TransferPickDetailInfo> GetTransferPickDetailByOrderID(string transferID, string whLoginID);

        /// <summary>
        /// Gets transfer pick detail by order ID as a list.
        /// </summary>
        List<TransferPickDetailInfo> GetTransferPickDetailByOrderID(string transferID, string lineID, string whLoginID);

        /// <summary>
        /// Inserts transfer pick detail (in the given transaction).
        /// </summary>
        int InsertTransferPickDetail(DataBase dataBase, DbTransaction tran, TransferPickDetailInfo transferPickDetailInfo, string whLoginID);
    }
}
