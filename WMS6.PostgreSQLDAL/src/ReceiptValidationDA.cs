/*
 * Stores receipt validation settings in RECEIPT_VALIDATION, one row per RECEIPT_VALIDATION_ID, in
 * the schema named by whLoginID. Reads format SQL_SELECT and go straight to DAHelper. Inserts,
 * updates and deletes pass through Write, which formats the statement for each prefix and asks a
 * callback for the parameters that match that text. Every caller here hands Write a single prefix,
 * so one statement runs per call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 收货验证 (RECEIPT_VALIDATION)
    /// </summary>
    public class ReceiptValidationDA : IReceiptValidationDA
    {
        private const string SQL_SELECT = "SELECT RV.* FROM {0}RECEIPT_VALIDATION RV";
        private const string SQL_KEY = " WHERE RV.RECEIPT_VALIDATION_ID = @ID";
        /// <summary>
        /// COALESCE keeps the entity's created and updated dates when they are set and uses the
        /// database's current time when they are null.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}RECEIPT_VALIDATION (CREATED_BY, CREATED_DATE, IS_ACTIVE, IS_QTY_VALIDATION, OVERAGE_PERCENT, RECEIPT_VALIDATION_ID, RECEIPT_WITHOUT_LPN, UPDATED_BY, UPDATED_DATE, DESCR) VALUES (@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @IS_ACTIVE, @IS_QTY_VALIDATION, @OVERAGE_PERCENT, @RECEIPT_VALIDATION_ID, @RECEIPT_WITHOUT_LPN, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCR)";
        /// <summary>
        /// CREATED_BY and CREATED_DATE are not in the SET list, so an update keeps them. The row is
        /// matched on RECEIPT_VALIDATION_ID, which is not changed.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}RECEIPT_VALIDATION SET IS_ACTIVE = @IS_ACTIVE, IS_QTY_VALIDATION = @IS_QTY_VALIDATION, OVERAGE_PERCENT = @OVERAGE_PERCENT, RECEIPT_WITHOUT_LPN = @RECEIPT_WITHOUT_LPN, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), DESCR = @DESCR WHERE RECEIPT_VALIDATION_ID = @RECEIPT_VALIDATION_ID";
        /// <summary>
        /// Takes the whole ID list as one array parameter, so an empty array matches no rows.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}RECEIPT_VALIDATION WHERE RECEIPT_VALIDATION_ID = ANY(@IDS)";

        #region IReceiptValidationDA

        public bool CheckReceiptValidationIDUnique(DataBase dataBase, DbTransaction tran, string receiptValidationID, string whLoginID)
        {
            // Runs the key lookup for this ID, so the result depends on whether a row with that
            // RECEIPT_VALIDATION_ID is found.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", receiptValidationID));
        }

        public int DeleteReceiptValidation(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            // The callback ignores the SQL text, because the one array parameter is the same for
            // every prefix.
            return Write(dataBase, tran, SQL_DELETE, new[] { whLoginID }, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllReceiptValidation(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RV.RECEIPT_VALIDATION_ID");
        }

        public ReceiptValidationInfo GetReceiptValidationByID(string receiptValidationID, string whLoginID)
        {
            return DAHelper.First<ReceiptValidationInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", receiptValidationID)));
        }

        public ReceiptValidationInfo GetReceiptValidationByID(DataBase dataBase, DbTransaction tran, string receiptValidationID, string whLoginID)
        {
            return DAHelper.First<ReceiptValidationInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", receiptValidationID)));
        }

        public DataSet GetReceiptValidationByQueryList(List<string> whereList, ReceiptValidationQueryEntity info, string whLoginID)
        {
            // Pages the filtered rows in ID order.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereList), info, "RV.RECEIPT_VALIDATION_ID"));
        }

        public int InsertReceiptValidation(DataBase dataBase, DbTransaction tran, ReceiptValidationInfo receiptValidationInfo, string whLoginID)
        {
            // Bind receives the formatted text, so the parameters it builds match what that
            // statement names.
            return Write(dataBase, tran, SQL_INSERT, new[] { whLoginID }, sql => DAHelper.Bind(sql, receiptValidationInfo));
        }

        public int UpdateReceiptValidation(DataBase dataBase, DbTransaction tran, ReceiptValidationInfo receiptValidationInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_UPDATE, new[] { whLoginID }, sql => DAHelper.Bind(sql, receiptValidationInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // Sums the affected rows over all prefixes, so an empty prefix list runs nothing and
            // returns 0.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                // Parameters are built after formatting and once per statement, so bind sees the
                // exact text it has to match.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
