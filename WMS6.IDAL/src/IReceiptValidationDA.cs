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
    /// Data access for receipt validation.
    /// </summary>
    public interface IReceiptValidationDA
    {
        /// <summary>
        /// Checks whether the receipt validation ID already exists (in the given transaction).
        /// </summary>
        bool CheckReceiptValidationIDUnique(DataBase dataBase, DbTransaction tran, string receiptValidationID, string whLoginID);

        /// <summary>
        /// Deletes receipt validation (in the given transaction).
        /// </summary>
        int DeleteReceiptValidation(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all receipt validation records.
        /// </summary>
        DataSet GetAllReceiptValidation(string whLoginID);

        /// <summary>
        /// Gets receipt validation by ID.
        /// </summary>
        ReceiptValidationInfo GetReceiptValidationByID(string receiptValidationID, string whLoginID);

        /// <summary>
        /// Gets receipt validation by ID (in the given transaction).
        /// </summary>
        ReceiptValidationInfo GetReceiptValidationByID(DataBase dataBase, DbTransaction tran, string receiptValidationID, string whLoginID);

        /// <summary>
        /// Gets the receipt validation records matching the query conditions.
        /// </summary>
        DataSet GetReceiptValidationByQueryList(List<string> whereList, ReceiptValidationQueryEntity info, string whLoginID);

        /// <summary>
        /// Inserts receipt validation (in the given transaction).
        /// </summary>
        int InsertReceiptValidation(DataBase dataBase, DbTransaction tran, ReceiptValidationInfo receiptValidationInfo, string whLoginID);

        /// <summary>
        /// Updates receipt validation (in the given transaction).
        /// </summary>
        int UpdateReceiptValidation(DataBase dataBase, DbTransaction tran, ReceiptValidationInfo receiptValidationInfo, string whLoginID);
    }
}
