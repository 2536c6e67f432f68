using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for invoice.</summary>
    public interface IInvoiceDA
    {
        /// <summary>Checks whether the invoice ID already exists.</summary>
        bool CheckInvoiceIDUnique(string invoiceID, string whLoginID);

        /// <summary>Checks whether the invoice ID already exists.</summary>
        bool CheckInvoiceIDUnique(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID);

        /// <summary>Deletes invoice.</summary>
        int DeleteInvoice(DataBase dataBase, DbTransaction tran, List<string> invoiceID, List<string> dataBaseID);

        /// <summary>Gets all invoice records.</summary>
        DataSet GetAllInvoice(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets invoice by ID.</summary>
        InvoiceInfo GetInvoiceByID(string id, string whLoginID);

        /// <summary>Gets invoice by ID.</summary>
        InvoiceInfo GetInvoiceByID(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID);

        /// <summary>Gets the invoice records matching the query conditions.</summary>
        DataSet GetInvoiceByQueryList(List<string> filter, InvoiceQueryEntity invoiceQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts invoice.</summary>
        int InsertInvoice(DataBase dataBase, DbTransaction tran, InvoiceInfo invoiceInfo, List<string> dataBaseID);

        /// <summary>Updates invoice.</summary>
        int UpdateInvoice(DataBase dataBase, DbTransaction tran, InvoiceInfo invoiceInfo, List<string> dataBaseID);
    }
}
