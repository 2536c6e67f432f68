using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for invoice payment detail.</summary>
    public interface IInvoicePaymentDetailDA
    {
        /// <summary>Gets the invoice payment detail list of a document.</summary>
        List<InvoicePaymentDetailInfo> GetInvoicePaymentDetailListByID(string id, string whLoginID);

        /// <summary>Gets invoice payment detail max seq.</summary>
        string GetInvoicePaymentDetailMaxSeq(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID);

        /// <summary>Inserts invoice payment detail.</summary>
        int InsertInvoicePaymentDetail(DataBase dataBase, DbTransaction tran, InvoicePaymentDetailInfo invoicePaymentDetailInfo, List<string> dataBaseID);
    }
}
