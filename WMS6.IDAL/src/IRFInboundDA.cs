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
    /// Data access of RF inbound rows.
    /// </summary>
    public interface IRFInboundDA
    {
        /// <summary>
        /// Gets RF receipt detail info by barcode and lot.
        /// </summary>
        RFReceiptDetailInfo GetRFReceiptDetailInfoByBarcodeAndLot(string barcode, string lotAttributeWhere, string whLoginID);

        /// <summary>
        /// Gets RF receipt info by lpn ID.
        /// </summary>
        RFReceiptInfo GetRFReceiptInfoByLpnID(string lpnID, string whLoginID);

        /// <summary>
        /// Gets RF receipt validation by asn ID and sku bar code.
        /// </summary>
        RFReceiptValidationInfo GetRFReceiptValidationByAsnIDAndSkuBarCode(string receiptID, string ownerID, string skuBarCode, string whLoginID);
    }
}
