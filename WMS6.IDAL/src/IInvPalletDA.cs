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
    /// Data access for inv pallet.
    /// </summary>
    public interface IInvPalletDA
    {
        /// <summary>
        /// Checks whether the inv pallet already exists.
        /// </summary>
        bool CheckInvPalletUnique(string docID, string docType, string whLoginID);

        /// <summary>
        /// Checks whether the inv pallet already exists (in the given transaction).
        /// </summary>
        bool CheckInvPalletUnique(DataBase dataBase, DbTransaction tran, string docID, string docType, string whLoginID);

        /// <summary>
        /// Deletes inv pallet (in the given transaction).
        /// </summary>
        int DeleteInvPallet(DataBase dataBase, DbTransaction tran, string docID, string docType, string whLoginID);

        /// <summary>
        /// Gets all inv pallet records.
        /// </summary>
        DataSet GetAllInvPallet(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets detail by ID and type as a list.
        /// </summary>
        List<InvPalletInfo> GetDetailByIDAndType(string docID, string docType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv pallet by ID and type as a list.
        /// </summary>
        List<InvPalletInfo> GetInvPalletByIDAndType(string docID, string docType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts inv pallet (in the given transaction).
        /// </summary>
        int InsertInvPallet(DataBase dataBase, DbTransaction tran, InvPalletInfo invPalletInfo, string whLoginID);
    }
}
