using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for invoice detail.</summary>
    public interface IInvoiceDetailDA
    {
        /// <summary>Deletes invoice detail.</summary>
        int DeleteInvoiceDetail(List<string> invoiceID, List<string> dataBaseID);

        /// <summary>Deletes invoice detail.</summary>
        int DeleteInvoiceDetail(DataBase dataBase, DbTransaction tran, List<string> invoiceID, List<string> lineID, List<string> dataBaseID);

        /// <summary>Gets invoice detail by ID.</summary>
        InvoiceDetailInfo GetInvoiceDetailByID(string invoiceID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets invoice detail by ID.</summary>
        InvoiceDetailInfo GetInvoiceDetailByID(DataBase dataBase, DbTransaction tran, string invoiceID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the invoice detail list of a document.</summary>
        List<InvoiceDetailInfo> GetInvoiceDetailListByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the invoice detail list of a document.</summary>
        List<InvoiceDetailInfo> GetInvoiceDetailListByID(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts invoice detail.</summary>
        int InsertInvoiceDetail(DataBase dataBase, DbTransaction tran, InvoiceDetailInfo invoiceDetailInfo, List<string> dataBaseID);

        /// <summary>Updates invoice detail.</summary>
        int UpdateInvoiceDetail(DataBase dataBase, DbTransaction tran, InvoiceDetailInfo invoiceDetailInfo, List<string> dataBaseID);

        /// <summary>Updates invoice detail.</summary>
        int UpdateInvoiceDetail(InvoiceDetailInfo invoiceDetailInfo, List<string> dataBaseID);
    }
}
