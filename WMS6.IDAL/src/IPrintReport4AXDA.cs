using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for print report 4 AX.</summary>
    public interface IPrintReport4AXDA
    {
        /// <summary>Gets print express delivery.</summary>
        DataSet GetPrintExpressDelivery(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print handover note.</summary>
        DataSet GetPrintHandoverNote(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print shipping order list.</summary>
        DataSet GetPrintShippingOrderList(string orderID, PrintReportsInfo printReportsInfo);
    }
}
