/*
 * Builds and stores per-document pallet rows in INV_PALLET. GetDetailByIDAndType computes, from
 * receipt or order lines, the cases and pallets that each owner's SKU fills. Callers store such
 * rows with InsertInvPallet, check for them with CheckInvPalletUnique and clear them with
 * DeleteInvPallet. The lookups, the check and the delete work by document ID and type, bound
 * through Doc.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 单据托盘数 (INV_PALLET): cases and pallets billed per SKU of a document (DOC_TYPE ASN: a receipt, else an order).
    /// </summary>
    public class InvPalletDA : IInvPalletDA
    {
        private const string SQL_SELECT = "SELECT IP.* FROM {0}INV_PALLET IP";
        private const string SQL_DOC = " WHERE DOC_ID = @DOC_ID AND DOC_TYPE = @DOC_TYPE";
        /// <summary>
        /// CASE is quoted because it is a reserved word in PostgreSQL; a null EXEC_DATE defaults to
        /// the current local time.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INV_PALLET (DOC_ID, DOC_TYPE, LINE_ID, OWNER_ID, SKU_ID, \"CASE\", PALLET, BILLING_CASE, BILLING_PALLET, EXEC_DATE, REMARK, CREATED_BY, UPDATED_BY) VALUES (@DOC_ID, @DOC_TYPE, @LINE_ID, @OWNER_ID, @SKU_ID, @CASE, @PALLET, @BILLING_CASE, @BILLING_PALLET, COALESCE(@EXEC_DATE, LOCALTIMESTAMP), @REMARK, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// The document's lines by SKU with the cases and pallets that their quantity fills (by the SKU's pack).
        /// </summary>
        private const string SQL_DETAIL = "SELECT @DOC_ID AS DOC_ID, @DOC_TYPE AS DOC_TYPE, CAST(ROW_NUMBER() OVER (ORDER BY D.OWNER_ID, D.SKU_ID) * 10 AS INTEGER) AS LINE_ID, D.OWNER_ID, D.SKU_ID, "
            + "SUM(D.QTY / NULLIF(P.CASE_CNT, 0)) AS \"CASE\", SUM(D.QTY / NULLIF(P.PALLET, 0)) AS PALLET, SUM(D.QTY / NULLIF(P.CASE_CNT, 0)) AS BILLING_CASE, SUM(D.QTY / NULLIF(P.PALLET, 0)) AS BILLING_PALLET FROM ({1}) D "
            + "LEFT JOIN {0}PACK P ON P.PACK_ID = D.PACK_ID GROUP BY D.OWNER_ID, D.SKU_ID ORDER BY D.OWNER_ID, D.SKU_ID";
        /// <summary>
        /// A receipt line counts its received quantity once any has been received, else its
        /// expected quantity: received 0 and expected 50 gives 50, while received 30 gives 30.
        /// </summary>
        private const string SQL_RECEIPT_LINES = "SELECT OWNER_ID, SKU_ID, PACK_ID, CASE WHEN RECEIVED_QTY > 0 THEN RECEIVED_QTY ELSE EXPECTED_QTY END AS QTY FROM {0}RECEIPT_DETAIL WHERE RECEIPT_ID = @DOC_ID";
        /// <summary>
        /// Order lines count their original ordered quantity.
        /// </summary>
        private const string SQL_ORDER_LINES = "SELECT OWNER_ID, SKU_ID, PACK_ID, ORIGINAL_QTY AS QTY FROM {0}ORDER_DETAIL WHERE ORDER_ID = @DOC_ID";

        private static DbParameter[] Doc(string docID, string docType)
        {
            return new DbParameter[] { DAHelper.Param("DOC_ID", docID), DAHelper.Param("DOC_TYPE", docType) };
        }

        public bool CheckInvPalletUnique(string docID, string docType, string whLoginID)
        {
            return CheckInvPalletUnique(null, null, docID, docType, whLoginID);
        }

        /// <summary>
        /// Whether the document has pallet rows.
        /// </summary>
        public bool CheckInvPalletUnique(DataBase dataBase, DbTransaction tran, string docID, string docType, string whLoginID)
        {
            // True when the document already has rows of this type.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}INV_PALLET" + SQL_DOC, whLoginID), Doc(docID, docType));
        }

        public int DeleteInvPallet(DataBase dataBase, DbTransaction tran, string docID, string docType, string whLoginID)
        {
            // Removes all of the document's rows of this type and returns how many were removed.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INV_PALLET" + SQL_DOC, whLoginID), Doc(docID, docType));
        }

        public DataSet GetAllInvPallet(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY IP.DOC_ID, IP.LINE_ID");
        }

        public List<InvPalletInfo> GetDetailByIDAndType(string docID, string docType, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Only the exact string "ASN" selects receipt lines; any other type, including null,
            // reads order lines.
            string lines = string.Format(docType == "ASN" ? SQL_RECEIPT_LINES : SQL_ORDER_LINES, whLoginID);
            // The lines query fills {1} and shares the DOC_ID parameter. Lines are grouped per
            // owner and SKU and numbered 10, 20, 30 in that order; a missing pack or a zero count
            // gives null through the LEFT JOIN or NULLIF, which SUM skips. Two lines of 120 and 60
            // with CASE_CNT 12 give 10 + 5 = 15 cases.
            return DAHelper.ToList<InvPalletInfo>(DAHelper.Query(string.Format(SQL_DETAIL, whLoginID, lines), Doc(docID, docType)));
        }

        public List<InvPalletInfo> GetInvPalletByIDAndType(string docID, string docType, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.ToList<InvPalletInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE IP.DOC_ID = @DOC_ID AND IP.DOC_TYPE = @DOC_TYPE ORDER BY IP.LINE_ID", Doc(docID, docType)));
        }

        public int InsertInvPallet(DataBase dataBase, DbTransaction tran, InvPalletInfo invPalletInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invPalletInfo));
        }
    }
}
