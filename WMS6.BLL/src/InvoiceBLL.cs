/*
 * Business logic for invoices, their detail lines and their payment lines, kept in step with the
 * statement record that each detail line points to. A constructor resolves the warehouse to a list
 * of database IDs. Every query and write then targets dataBaseID[0] or passes the whole list to
 * the data-access layer. Each write method opens its own connection and transaction, commits when
 * all steps finish, and rolls back on any exception. It then hands the exception to
 * CommonErrorHandler and returns an empty string. Adding, changing, deleting or paying detail
 * lines also moves the linked statement's InvoiceAmount or PayAmount, and recomputes statement,
 * line and invoice statuses inside that same transaction.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.Common;
using System.Data.SqlClient;
using System.Data.Common;


namespace WMS6.BLL
{
    public class InvoiceBLL
    {
        /// <summary>
        /// The data-access objects are static and shared by all instances; the DataAccess factory
        /// creates them once, when the class is first used.
        /// </summary>
        private static readonly IInvoiceDA InvoiceDA = DataAccess.CreateInvoiceDA();
        private static readonly IInvoiceDetailDA invoiceDetailDA = DataAccess.CreateInvoiceDetailDA();
        private static readonly IStatementDA statementDA = DataAccess.CreateStatementDA();
        private static readonly IStatementDetailDA statementDetailDA = DataAccess.CreateStatementDetailDA();
        private static readonly IDbConfigDA dbConfigDA = DataAccess.CreateDbConfigDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvoicePaymentDetailDA invoicePaymentDetailDA = DataAccess.CreateInvoicePaymentDetailDA();
        /// <summary>
        /// Database IDs for the current warehouse, set only by the warehouse constructors. Every
        /// public method indexes it, so an instance built with the parameterless constructor, or
        /// one whose lookup returned null, cannot run them.
        /// </summary>
        private List<string> dataBaseID;
        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        private static readonly ITradePartnerDA tradePartnerDA = DataAccess.CreateTradePartnerDA();
        private static readonly IVendorDA vendorDA = DataAccess.CreateVendorDA();
        private static readonly IBillingEntityDA billingEntityDA = DataAccess.CreateBillingEntityDA();
        private static readonly IBillingDailyInvDA billingDailyInvDA = DataAccess.CreateBillingDailyInvDA();

        /// <summary>
        /// Caller session data: UserID stamps UpdatedBy and UserLanguage selects alert text. Only
        /// the PubParasInfo constructor sets it, and only when the warehouse lookup succeeds, so
        /// the write methods need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        public InvoiceBLL()
        {

        }
        /// <summary>
        /// Resolves the warehouse name to its database IDs. An empty name raises alert C002 and a
        /// null lookup result raises C001; in both cases pubParasInfo stays null.
        /// </summary>
        public InvoiceBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }


            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Same lookup as the string constructor, but alerts use the user's language;
        /// tempPubParasInfo itself must not be null, since CurrentWH is read first.
        /// </summary>
        public InvoiceBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Keeps a reference to the caller's own object, so later changes the caller
                    // makes to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);

            }
        }

        #region Select


        public DataSet GetAllInvoiceInfo()
        {
            return InvoiceDA.GetAllInvoice(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// Builds one filter string per non-empty criterion: a column name followed directly by the
        /// entity's text, so that text must carry whatever comparison the data layer expects. Empty
        /// criteria add nothing, and with none set the list passed on is empty.
        /// </summary>
        public DataSet GetInvoiceInfoByQueryEntity(InvoiceQueryEntity invoiceQueryEntity)
        {
            List<string> filter = new List<string>();
            if (!string.IsNullOrEmpty(invoiceQueryEntity.InvoiceID))
            {
                filter.Add("INVOICE_ID " + invoiceQueryEntity.InvoiceID);
            }
            if (!string.IsNullOrEmpty(invoiceQueryEntity.BillingObject))
            {
                filter.Add(" BILLING_OBJECT " + invoiceQueryEntity.BillingObject);
            }
            if (!string.IsNullOrEmpty(invoiceQueryEntity.BillingObjectID))
            {
                filter.Add(" BILLING_OBJECT_ID " + invoiceQueryEntity.BillingObjectID);
            }

            if (!string.IsNullOrEmpty(invoiceQueryEntity.DueFromTo))
            {
                filter.Add(" DUE_FROM_TO " + invoiceQueryEntity.DueFromTo);
            }

            if (!string.IsNullOrEmpty(invoiceQueryEntity.Status))
            {
                filter.Add(" STATUS " + invoiceQueryEntity.Status);
            }

            DataSet result = InvoiceDA.GetInvoiceByQueryList(filter, invoiceQueryEntity, dataBaseID[0], pubParasInfo);
            return result;
        }

        /// <summary>
        /// Attaches the detail lines and payment lines only when the header is found; otherwise the
        /// header lookup's result is returned as is, without child queries.
        /// </summary>
        public InvoiceInfo GetInvoiceInfoByID(string id)
        {
            InvoiceInfo invoiceInfo = InvoiceDA.GetInvoiceByID(id, dataBaseID[0]);
            if (invoiceInfo != null)
            {
                invoiceInfo.InvoiceDetailListInfo = invoiceDetailDA.GetInvoiceDetailListByID(id, dataBaseID[0], pubParasInfo);
                invoiceInfo.InvoicePaymentDetailListInfo = invoicePaymentDetailDA.GetInvoicePaymentDetailListByID(id, dataBaseID[0]);
            }
            return invoiceInfo;
        }

        public InvoiceDetailInfo GetInvoiceDetailInfoByID(string invoiceID, string lineID)
        {
            InvoiceDetailInfo invoiceDetailInfo = invoiceDetailDA.GetInvoiceDetailByID(invoiceID, lineID, dataBaseID[0], pubParasInfo);
            return invoiceDetailInfo;
        }

        #endregion

        #region InsertInvoice

        /// <summary>
        /// Checks the billing object and the invoice ID, then inserts the header in its own
        /// transaction through InsertInvoiceInfo. Returns the invoice ID when a row was written,
        /// else an empty string.
        /// </summary>
        public string InsertInvoice(InvoiceInfo obj)
        {
            string result = string.Empty;

            bool returnValue = true;
            string database = dataBaseID[0];
            // BillingObject is compared case-insensitively against five kinds, each checked with
            // its own master-data lookup. Any other value skips the check and leaves returnValue
            // true.
            if (obj.BillingObject.ToUpper() == "Owner".ToUpper())
            {
                if (!tradePartnerDA.CheckTradePartnerIDUnique(obj.BillingObjectID, database))
                {
                    returnValue = false;
                }
            }
            else if (obj.BillingObject.ToUpper() == "Vendor".ToUpper())
            {
                if (!vendorDA.CheckVendorIDUnique(obj.BillingObjectID, database))
                {
                    returnValue = false;
                }
            }
            else if (obj.BillingObject.ToUpper() == "Customer".ToUpper())
            {
                if (!customerDA.CheckCustomerIDUnique(obj.BillingObjectID, database))
                {
                    returnValue = false;
                }
            }
            else if (obj.BillingObject.ToUpper() == "Carrier".ToUpper())
            {
                if (!carrierDA.CheckCarrierIDUnique(obj.BillingObjectID, database))
                {
                    returnValue = false;
                }
            }
            else if (obj.BillingObject.ToUpper() == "BillingEntity".ToUpper())
            {
                if (!billingEntityDA.CheckBillingEntityIDUnique(obj.BillingObjectID, database))
                {
                    returnValue = false;
                }
            }
            // Any failed billing-object check raises F9180_003, carrying the billing object ID.
            if (!returnValue)
            {
                PublicMethod.GetInstance().ShowAlertMessage("F9180_003", pubParasInfo.UserLanguage, new List<string>() { obj.BillingObjectID });
            }

            // Here a true result from CheckInvoiceIDUnique raises F9200_005, whereas UpdateInvoice
            // alerts on a false result from the same check.
            if (InvoiceDA.CheckInvoiceIDUnique(obj.InvoiceID, database))
            {
                PublicMethod.GetInstance().ShowAlertMessage("F9200_005", pubParasInfo.UserLanguage, new List<string>() { obj.InvoiceID });
            }
            result = InsertInvoiceInfo(obj);
            return result;
        }

        /// <summary>
        /// Alerts F9200_004 when the ID check returns false, then writes the caller's object as
        /// given through UpdateInvoiceInfo. Returns the invoice ID, or an empty string.
        /// </summary>
        public string UpdateInvoice(InvoiceInfo obj)
        {
            string result = string.Empty;


            string database = dataBaseID[0];
            if (!InvoiceDA.CheckInvoiceIDUnique(obj.InvoiceID, database))
            {
                PublicMethod.GetInstance().ShowAlertMessage("F9200_004", pubParasInfo.UserLanguage, new List<string>() { obj.InvoiceID });
            }
            result = UpdateInvoiceInfo(obj);
            return result;
        }

        /// <summary>
        /// Removes an invoice and all its detail lines in one transaction, first taking each line's
        /// amount back off its statement. Returns the invoice ID when the header row was deleted,
        /// else an empty string.
        /// </summary>
        public string DeleteInvoice(InvoiceInfo obj)
        {
            string database = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string deleteID = string.Empty;
            try
            {
                List<InvoiceDetailInfo> listInvoiceDetail = invoiceDetailDA.GetInvoiceDetailListByID(db, transaction, obj.InvoiceID, database, pubParasInfo);
                List<string> detailInvoiceIDs = new List<string>();
                List<string> detailLineIDs = new List<string>();
                if (listInvoiceDetail != null && listInvoiceDetail.Count > 0)
                {
                    for (int i = 0; i < listInvoiceDetail.Count; i++)
                    {
                        // Each line not in status New raises F9200_007, checked line by line.
                        if (listInvoiceDetail[i].Status != "New")
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F9200_007", pubParasInfo.UserLanguage);
                        }

                        detailInvoiceIDs.Add(obj.InvoiceID);
                        detailLineIDs.Add(listInvoiceDetail[i].LineID.ToString());
                        StatementInfo statementInfo = statementDA.GetStatementByID(db, transaction, listInvoiceDetail[i].StatementID, dataBaseID[0]);
                        //修改帐单统计费用金额 未收款金额
                        if (statementInfo != null)
                        {
                            // Takes the line's amount back off the statement. For example, 500
                            // invoiced less a 200 line leaves 300 and status Processing, while a
                            // 500 line leaves 0 and reverts the statement to Reviewed.
                            statementInfo.InvoiceAmount = statementInfo.InvoiceAmount - listInvoiceDetail[i].InvoiceAmount;
                            statementInfo.UpdatedBy = pubParasInfo.UserID;
                            if (statementInfo.InvoiceAmount > 0)
                            {
                                statementInfo.Status = "Processing";
                            }
                            else
                            {
                                statementInfo.Status = "Reviewed";
                            }
                            statementDA.UpdateStatement(db, transaction, statementInfo, dataBaseID[0]);
                        }
                    }
                }
                // Lines are deleted before the header, both inside the transaction, so a failure
                // in either step also rolls back the statement changes.
                if (detailInvoiceIDs.Count > 0)
                {
                    invoiceDetailDA.DeleteInvoiceDetail(db, transaction, detailInvoiceIDs, detailLineIDs, dataBaseID);
                }

                int invoiceDelCount = InvoiceDA.DeleteInvoice(db, transaction, new List<string>() { obj.InvoiceID }, dataBaseID);

                if (invoiceDelCount > 0)
                {
                    deleteID = obj.InvoiceID;
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
            }
            finally
            {
                connection.Close();
            }
            return deleteID;
        }

        /// <summary>
        /// Copies only the IsAmountSubmit and IsInvoiceSubmit flags onto each stored invoice, so
        /// every other field the caller sends is ignored. All invoices share one transaction, so
        /// one exception rolls back the whole batch.
        /// </summary>
        public string UpdateInvoiceSubmit(List<InvoiceInfo> obj)
        {
            string result = string.Empty;

            string database = dataBaseID[0];

            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {
                for (int i = 0; i < obj.Count; i++)
                {
                    if (!InvoiceDA.CheckInvoiceIDUnique(db, transaction, obj[i].InvoiceID, database))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9200_004", pubParasInfo.UserLanguage, new List<string>() { obj[i].InvoiceID });
                    }

                    // Reloads the stored record, so the update writes its current values plus the
                    // two flags and UpdatedBy.
                    InvoiceInfo tempInvoice = InvoiceDA.GetInvoiceByID(db, transaction, obj[i].InvoiceID, database);
                    tempInvoice.IsAmountSubmit = obj[i].IsAmountSubmit;
                    tempInvoice.IsInvoiceSubmit = obj[i].IsInvoiceSubmit;
                    tempInvoice.UpdatedBy = pubParasInfo.UserID;
                    int submitResult = InvoiceDA.UpdateInvoice(db, transaction, tempInvoice, dataBaseID);
                    if (submitResult > 0)
                    {
                        // IDs are concatenated with no separator; for example, INV1 and INV2 give
                        // "INV1INV2". The result stays empty when nothing was updated or the batch
                        // failed.
                        result += obj[i].InvoiceID;
                    }
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        #endregion

        #region InvoiceDetail
        /// <summary>
        /// Adds a detail line, or replaces it when the InvoiceID and LineID pair already exists,
        /// and moves the linked statement's InvoiceAmount to match. Returns the LineID as text on
        /// success, else an empty string.
        /// </summary>
        public string InsertInvoiceDetail(InvoiceDetailInfo invoiceDetailInfo)
        {


            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                int resultCount = 0;

                // A missing statement is tolerated: the line is still written and no statement is
                // changed.
                StatementInfo statementInfo = statementDA.GetStatementByID(db, transaction, invoiceDetailInfo.StatementID, dataBaseID[0]);

                InvoiceDetailInfo invoiceDetailInfoTemp = invoiceDetailDA.GetInvoiceDetailByID(db, transaction, invoiceDetailInfo.InvoiceID, invoiceDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);

                if (invoiceDetailInfoTemp == null)
                {
                    if (statementInfo != null)
                    {
                        // For a new line, its full amount is added and the statement is set to
                        // Processing.
                        statementInfo.InvoiceAmount = statementInfo.InvoiceAmount + invoiceDetailInfo.InvoiceAmount;
                        statementInfo.UpdatedBy = pubParasInfo.UserID;
                        statementInfo.Status = "Processing";
                        statementDA.UpdateStatement(db, transaction, statementInfo, dataBaseID[0]);
                    }

                    resultCount = invoiceDetailDA.InsertInvoiceDetail(db, transaction, invoiceDetailInfo, dataBaseID);
                }
                else
                {
                    InvoiceDetailInfo tempInfo = invoiceDetailDA.GetInvoiceDetailByID(db, transaction, invoiceDetailInfo.InvoiceID, invoiceDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);
                    if (statementInfo != null)
                    {
                        statementInfo.InvoiceAmount = statementInfo.InvoiceAmount + invoiceDetailInfo.InvoiceAmount - tempInfo.InvoiceAmount;
                        statementInfo.UpdatedBy = pubParasInfo.UserID;
                        statementDA.UpdateStatement(db, transaction, statementInfo, dataBaseID[0]);
                    }

                    resultCount = invoiceDetailDA.UpdateInvoiceDetail(db, transaction, invoiceDetailInfo, dataBaseID);
                }

                if (resultCount > 0)
                {
                    result = invoiceDetailInfo.LineID.ToString();
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Deletes detail lines given as two parallel lists matched by index, so lineID needs at
        /// least as many entries as invoiceID. Statement amounts are reversed first, and each
        /// affected invoice may fall back to New. Returns the deleted row count as text, or an
        /// empty string.
        /// </summary>
        public string DeleteInvoiceDetail(List<string> invoiceID, List<string> lineID)
        {
            string statementID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string deleteID = string.Empty;
            try
            {
                for (int i = 0; i < invoiceID.Count; i++)
                {
                    InvoiceDetailInfo invoiceDetailInfo = invoiceDetailDA.GetInvoiceDetailByID(db, transaction, invoiceID[i], lineID[i], dataBaseID[0], pubParasInfo);
                    // If the lookup returns null, reading Status throws and the whole batch rolls
                    // back. A line not in status New raises F9200_007.
                    if (invoiceDetailInfo.Status != "New")
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9200_007", pubParasInfo.UserLanguage);
                    }

                    statementID = invoiceDetailInfo.StatementID;
                    StatementInfo statementInfo = statementDA.GetStatementByID(db, transaction, statementID, dataBaseID[0]);
                    //修改帐单统计费用金额 未收款金额
                    if (statementInfo != null)
                    {
                        // Same reversal as in DeleteInvoice: a remaining amount above zero sets
                        // Processing, and zero or less reverts the statement to Reviewed.
                        statementInfo.InvoiceAmount = statementInfo.InvoiceAmount - invoiceDetailInfo.InvoiceAmount;
                        statementInfo.UpdatedBy = pubParasInfo.UserID;
                        if (statementInfo.InvoiceAmount > 0)
                        {
                            statementInfo.Status = "Processing";
                        }
                        else
                        {
                            statementInfo.Status = "Reviewed";
                        }
                        statementDA.UpdateStatement(db, transaction, statementInfo, dataBaseID[0]);
                    }
                }

                int result = invoiceDetailDA.DeleteInvoiceDetail(db, transaction, invoiceID, lineID, dataBaseID);

                if (result > 0)
                {
                    // Each invoice ID is revisited, once per deleted line when it repeats. When
                    // all its remaining lines are New, or none remain, the header status is set
                    // back to New.
                    for (int i = 0; i < invoiceID.Count; i++)
                    {
                        bool submit = true;

                        List<InvoiceDetailInfo> listInvoiceDetail = invoiceDetailDA.GetInvoiceDetailListByID(db, transaction, invoiceID[i], dataBaseID[0], pubParasInfo);
                        for (int ii = 0; ii < listInvoiceDetail.Count; ii++)
                        {
                            if (listInvoiceDetail[ii].Status != "New")
                            {
                                submit = false;
                                break;
                            }

                        }

                        if (submit)
                        {
                            InvoiceInfo invoice = InvoiceDA.GetInvoiceByID(db, transaction, invoiceID[i], dataBaseID[0]);
                            invoice.Status = "New";
                            invoice.UpdatedBy = pubParasInfo.UserID;
                            InvoiceDA.UpdateInvoice(db, transaction, invoice, dataBaseID);
                        }

                    }


                    deleteID = result.ToString();
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
            }
            finally
            {
                connection.Close();
            }
            return deleteID;

        }
        #endregion

        #region InvoicePaymentDetail
        /// <summary>
        /// Records payments against detail lines and rolls each payment into its line and
        /// statement, then recomputes the invoice status. A null or empty list returns an empty
        /// string without opening a connection. The sequence base and the final invoice status both
        /// come from the first entry's InvoiceID.
        /// </summary>
        public string InsertInvoicePaymentDetail(List<InvoicePaymentDetailInfo> invoicePaymentDetailListInfo)
        {
            string result = string.Empty;
            if (invoicePaymentDetailListInfo != null && invoicePaymentDetailListInfo.Count > 0)
            {

                DataBase db = new DataBase();
                DbConnection connection = db.connection;
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();

                try
                {
                    int resultCount = 0;

                    string invoiceID = invoicePaymentDetailListInfo[0].InvoiceID;

                    string invoicePaymentDetailMaxSeq = invoicePaymentDetailDA.GetInvoicePaymentDetailMaxSeq(db,
                                                                                        transaction, invoicePaymentDetailListInfo[0].InvoiceID, dataBaseID[0]);

                    // Sequence numbers continue in steps of 10 from the stored maximum; for
                    // example, a maximum of "30" gives 40, 50 and 60 for three payments. A value
                    // int.Parse cannot read throws, and the transaction rolls back.
                    int SeqNo = int.Parse(invoicePaymentDetailMaxSeq) + 10;
                    for (int i = 0; i < invoicePaymentDetailListInfo.Count; i++)
                    {
                        InvoiceDetailInfo invoiceDetailInfoTemp = invoiceDetailDA.GetInvoiceDetailByID(db, transaction, invoicePaymentDetailListInfo[i].InvoiceID, invoicePaymentDetailListInfo[i].LineID.ToString(), dataBaseID[0], pubParasInfo);

                        // The payment row is still inserted when its detail line is not found;
                        // only the line and statement updates are skipped.
                        if (invoiceDetailInfoTemp != null)
                        {
                            StatementInfo statementInfo = statementDA.GetStatementByID(db, transaction, invoiceDetailInfoTemp.StatementID, dataBaseID[0]);
                            //修改帐单付款金额 未收款金额
                            if (statementInfo != null)
                            {
                                statementInfo.PayAmount = statementInfo.PayAmount + invoicePaymentDetailListInfo[i].PayAmount;
                                statementInfo.UpdatedBy = pubParasInfo.UserID;
                                statementInfo.PaymentDate = DateTime.Now;
                                // The statement closes once cumulative payments reach its total.
                                // For example, total 1000, paid 600 and a new 400 give 1000 and
                                // Closed, while a new 300 gives 900 and Processing.
                                if (statementInfo.PayAmount >= statementInfo.TotalAmount)
                                {
                                    statementInfo.Status = "Closed";
                                }
                                else
                                {
                                    statementInfo.Status = "Processing";
                                }
                                statementDA.UpdateStatement(db, transaction, statementInfo, dataBaseID[0]);
                            }

                            //修改应付款的付款金额
                            decimal payAmount = invoiceDetailInfoTemp.PayAmount + invoicePaymentDetailListInfo[i].PayAmount;
                            // The line closes when cumulative payment reaches its invoice amount,
                            // otherwise it becomes PartPayment. For example, amount 200, paid 50
                            // and a new 100 give 150 and PartPayment.
                            if (payAmount >= invoiceDetailInfoTemp.InvoiceAmount)
                            {
                                invoiceDetailInfoTemp.Status = "Closed";
                            }
                            else
                            {
                                invoiceDetailInfoTemp.Status = "PartPayment";
                            }
                            invoiceDetailInfoTemp.PayAmount = payAmount;
                            invoiceDetailInfoTemp.UpdatedBy = pubParasInfo.UserID;
                            invoiceDetailDA.UpdateInvoiceDetail(db, transaction, invoiceDetailInfoTemp, dataBaseID);
                        }


                        invoicePaymentDetailListInfo[i].SeqNo = SeqNo;

                        SeqNo += 10;
                        resultCount += invoicePaymentDetailDA.InsertInvoicePaymentDetail(db, transaction, invoicePaymentDetailListInfo[i], dataBaseID);
                    }

                    if (resultCount > 0)
                    {
                        bool isClosed = true;
                        // The header becomes Closed when every line of the first entry's invoice
                        // is Closed, which also holds when it has no lines; otherwise it becomes
                        // Processing.
                        List<InvoiceDetailInfo> listInfo = invoiceDetailDA.GetInvoiceDetailListByID(db, transaction, invoiceID, dataBaseID[0], pubParasInfo);

                        for (int i = 0; i < listInfo.Count; i++)
                        {
                            if (listInfo[i].Status != "Closed")
                            {
                                isClosed = false;
                                break;
                            }
                        }

                        InvoiceInfo invoice = InvoiceDA.GetInvoiceByID(db, transaction, invoiceID, dataBaseID[0]);
                        if (isClosed)
                        {
                            invoice.Status = "Closed";
                        }
                        else
                        {
                            invoice.Status = "Processing";
                        }

                        invoice.UpdatedBy = pubParasInfo.UserID;
                        InvoiceDA.UpdateInvoice(db, transaction, invoice, dataBaseID);



                        // The result is the count of payment rows inserted, as text.
                        result = resultCount.ToString();
                    }

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
                }
                finally
                {
                    connection.Close();
                }
            }
            return result;
        }
        #endregion

        #region Private

        /// <summary>
        /// Inserts the header in its own transaction. Returns the invoice ID when a row was
        /// written, else an empty string.
        /// </summary>
        private string InsertInvoiceInfo(InvoiceInfo obj)
        {


            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string result = string.Empty;
            try
            {
                int invoiceCount = InvoiceDA.InsertInvoice(db, transaction, obj, dataBaseID);

                if (invoiceCount > 0)
                {
                    result = obj.InvoiceID;
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Writes the header exactly as given in its own transaction. Returns the invoice ID when a
        /// row changed, else an empty string.
        /// </summary>
        private string UpdateInvoiceInfo(InvoiceInfo obj)
        {


            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string result = string.Empty;
            try
            {
                int invoiceCount = InvoiceDA.UpdateInvoice(db, transaction, obj, dataBaseID);


                if (invoiceCount > 0)
                {
                    result = obj.InvoiceID;
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ORM);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        #endregion

    }
}
