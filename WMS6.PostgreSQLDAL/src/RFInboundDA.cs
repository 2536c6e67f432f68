using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// Receiving as the RF screens read it: open receipts and their lines by LPN, barcode and lot.
    /// </summary>
    public class RFInboundDA : IRFInboundDA
    {
        private const string SQL_OPEN_LINES = "(SELECT RECEIPT_ID, LPN_ID, CASE_ID, STATUS FROM {0}RECEIPT_DETAIL UNION ALL SELECT RECEIPT_ID, LPN_ID, CASE_ID, STATUS FROM {0}RECEIPT_DETAIL_LPN) D";
        private const string SQL_LINE = "SELECT RD.*, R.RECEIPT_TYPE, S.DESCR AS SKU_DESCR, RD.EXTERNAL_LOT AS LOT_EXTERNAL_LOT, RD.PRODUCE_DATE AS LOT_PRODUCE_DATE, RD.EXPIRY_DATE AS LOT_EXPIRY_DATE,"
            + " RD.RECEIPT_DATE AS LOT_RECEIPT_DATE, RD.VENDOR_ID AS LOT_VENDOR_ID FROM {0}RECEIPT_DETAIL RD JOIN {0}RECEIPT R ON R.RECEIPT_ID = RD.RECEIPT_ID"
            + " LEFT JOIN {0}SKU S ON S.OWNER_ID = RD.OWNER_ID AND S.SKU_ID = RD.SKU_ID WHERE (RD.SKU_ID = @BARCODE OR RD.ALT_SKU_ID = @BARCODE) AND RD.STATUS IN ('New', 'InReceiving')";

        /// <summary>
        /// The first open line (New or InReceiving) whose SKU or alternate SKU is the barcode and that matches the lot fragment (" AND RD...").
        /// </summary>
        public RFReceiptDetailInfo GetRFReceiptDetailInfoByBarcodeAndLot(string barcode, string lotAttributeWhere, string whLoginID)
        {
            string sql = string.Format(SQL_LINE, whLoginID) + lotAttributeWhere + " ORDER BY RD.RECEIPT_ID, RD.RECEIPT_LINE_ID LIMIT 1";
            return DAHelper.First<RFReceiptDetailInfo>(DAHelper.Query(sql, DAHelper.Param("BARCODE", barcode)));
        }

        /// <summary>
        /// The open receipt that has a line with the LPN (or case) ID.
        /// </summary>
        public RFReceiptInfo GetRFReceiptInfoByLpnID(string lpnID, string whLoginID)
        {
            string sql = string.Format("SELECT R.* FROM {0}RECEIPT R WHERE R.STATUS IN ('New', 'InReceiving') AND EXISTS (SELECT 1 FROM " + SQL_OPEN_LINES
                + " WHERE D.RECEIPT_ID = R.RECEIPT_ID AND (D.LPN_ID = @LPN_ID OR D.CASE_ID = @LPN_ID) AND D.STATUS IN ('New', 'InReceiving')) ORDER BY R.RECEIPT_ID LIMIT 1", whLoginID);
            return DAHelper.First<RFReceiptInfo>(DAHelper.Query(sql, DAHelper.Param("LPN_ID", lpnID)));
        }

        /// <summary>
        /// The receipt validation of the owner's SKU (by ID or alternate SKU) when the receipt has a line of it, else null.
        /// </summary>
        public RFReceiptValidationInfo GetRFReceiptValidationByAsnIDAndSkuBarCode(string receiptID, string ownerID, string skuBarCode, string whLoginID)
        {
            string sql = string.Format("SELECT RV.* FROM {0}RECEIPT_VALIDATION RV JOIN {0}SKU S ON S.RECEIPT_VALIDATION_ID = RV.RECEIPT_VALIDATION_ID"
                + " WHERE S.OWNER_ID = @OWNER_ID AND EXISTS (SELECT 1 FROM {0}RECEIPT_DETAIL RD WHERE RD.RECEIPT_ID = @RECEIPT_ID AND RD.SKU_ID = S.SKU_ID AND (RD.SKU_ID = @BARCODE OR RD.ALT_SKU_ID = @BARCODE)) LIMIT 1", whLoginID);
            return DAHelper.First<RFReceiptValidationInfo>(DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("RECEIPT_ID", receiptID), DAHelper.Param("BARCODE", skuBarCode)));
        }
    }
}
