/*
 * Stores the pallet and case counts recorded against a document, either a receipt (DocType "ASN")
 * or another document type checked against order detail, and reads them back. A constructor
 * resolves the warehouse to a database ID list, and every method passes only its first entry to
 * the data-access objects. Reading returns the stored pallet rows when CheckInvPalletUnique
 * reports the document, otherwise the rows from GetDetailByIDAndType. Saving first checks each SKU
 * against the receipt or order detail, then deletes the document's stored rows and inserts the new
 * list, renumbered, in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// Inv Pallet Business Layer
    /// </summary>
    public class InvPalletBLL
    {
        #region Field

        /// <summary>
        /// Data-access objects are static and shared by all instances; each call is given the
        /// database ID explicitly, so they carry no per-warehouse state.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();       

        /// <summary>
        /// Reads and writes the pallet rows themselves, and decides whether a document already has
        /// stored rows.
        /// </summary>
        private static readonly IInvPalletDA invPalletDA = DataAccess.CreateInvPalletDA();
        /// <summary>
        /// Receipt and order detail objects are used only to confirm that each SKU belongs to the
        /// document before saving.
        /// </summary>
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();

        /// <summary>
        /// Filled from GetDataBaseID by a warehouse constructor; only element 0 is used. The
        /// parameterless constructor leaves it null, so methods need an instance built with a
        /// warehouse.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Supplies UserLanguage for alerts; only the PubParasInfo constructor sets it, and only
        /// when the database lookup succeeds.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        #endregion        

        #region Construct Method
        /// <summary>
        /// Default Construct Method 
        /// </summary>
        public InvPalletBLL()
        { }

        /// <summary>
        /// Construct Method 
        /// </summary>
        /// <param name="currentWH">Current WH ID</param>
        public InvPalletBLL(string currentWH)
        {
            // An empty warehouse ID reports alert C002 and leaves dataBaseID null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result means the warehouse has no database mapping and reports alert
                // C001.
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
        /// Construct Method 
        /// </summary>
        /// <param name="tempPubParasInfo">PubParasInfo</param>
        public InvPalletBLL(PubParasInfo tempPubParasInfo)
        {
            // Same lookup as the string constructor, but alerts are shown in the caller's
            // UserLanguage.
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
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion
        #region Select
        /// <summary>
        /// Get All InvPalletInfo And Infos From Default Data Base
        /// </summary>
        /// <returns>InvPalletInfo Entity List DataSet</returns>
        public DataSet GetAllInvPallet()
        {
            return invPalletDA.GetAllInvPallet(dataBaseID[0],pubParasInfo);
        }
        #endregion


        #region New Method

        /// <summary>
        /// Get Inv Pallet Info by DocID and DocType
        /// </summary>
        /// <returns>List of Inv Pallet Info Entity</returns>
        public List<InvPalletInfo> GetInvPalletByIDAndType(string docID, string docType)
        {
            // The same check InsertInvPallet uses to decide whether old rows must be deleted; when
            // it is false the list comes from GetDetailByIDAndType instead of stored pallet rows.
            if (invPalletDA.CheckInvPalletUnique(docID, docType, dataBaseID[0]))
            {
                return invPalletDA.GetInvPalletByIDAndType(docID, docType, dataBaseID[0],pubParasInfo);
            }
            else
            {
                return invPalletDA.GetDetailByIDAndType(docID, docType, dataBaseID[0],pubParasInfo);
            }
        }

        /// <summary>
        /// Insert Inv Pallet
        /// </summary>
        /// <param name="invPalletListInfo">Inv Pallet Info Entity List</param>
        public string InsertInvPallet(List<InvPalletInfo> invPalletListInfo)
        {
            // strLineID collects every entry whose SKU is not on its document, as "SKU(line);"
            // pairs.
            string strLineID= string.Empty;
            // New line numbers are assigned from this counter, not copied from the input.
            int lineID = 0;
            string strDatabase = (dataBaseID[0]);

            //lost detail validation.
            for (int i = 0; i < invPalletListInfo.Count; i++)
            {
                // "ASN" entries are checked against receipt detail; every other DocType is checked
                // against order detail.
                if (invPalletListInfo[i].DocType == "ASN")
                {
                    if (!receiptDetailDA.CheckReceiptDetailSkuExist(invPalletListInfo[i].DocID, invPalletListInfo[i].SkuID, strDatabase))
                    {
                        strLineID = strLineID + invPalletListInfo[i].SkuID + "(" + invPalletListInfo[i].LineID + ");";
                    }
                  
                }
                else
                {
                    if (!orderDetailDA.CheckOrderDetailSkuExist(invPalletListInfo[i].DocID, invPalletListInfo[i].SkuID, strDatabase))
                    {
                        strLineID = strLineID + invPalletListInfo[i].SkuID + "(" + invPalletListInfo[i].LineID + ");";
                    }
                }
            }

            if (!string.IsNullOrEmpty(strLineID))
            {
                // The alert names only the first entry's DocID, so the list is expected to hold
                // rows for a single document.
                PublicMethod.GetInstance().ShowAlertMessage("F4200_024", pubParasInfo.UserLanguage, new List<string>() { invPalletListInfo[0].DocID, strLineID });
            }


            // Each call opens its own connection and transaction; the finally block closes the
            // connection on every path.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strCannotInsertIDS = string.Empty;
            try
            {
                //单据id
                string strDOCID= invPalletListInfo[0].DocID;
                //单据类型
                string strDocType = invPalletListInfo[0].DocType;
                // DocID and DocType come from the first entry only, so the delete clears that one
                // document's rows. An empty list fails at index 0 here and goes to the catch
                // block.
                if (invPalletDA.CheckInvPalletUnique(db, trans, strDOCID, strDocType, strDatabase))
                {
                    // Existing rows are removed first so the inserted list replaces the stored set
                    // instead of adding to it.
                    invPalletDA.DeleteInvPallet(db, trans, strDOCID, strDocType, strDatabase);
                }

                for (int i = 0; i < invPalletListInfo.Count; i++)
                {
                    InvPalletInfo rateDetailInfo = new InvPalletInfo();
                    // Lines are renumbered in steps of 10 in list order: three entries get 10, 20
                    // and 30 whatever LineID they carried.
                    lineID = lineID+10;
                    rateDetailInfo.LineID = lineID;
                    rateDetailInfo.DocID = invPalletListInfo[i].DocID;
                    rateDetailInfo.DocType = invPalletListInfo[i].DocType;
                    rateDetailInfo.OwnerID = invPalletListInfo[i].OwnerID;
                    rateDetailInfo.SkuID = invPalletListInfo[i].SkuID;
                    rateDetailInfo.Case = invPalletListInfo[i].Case;
                    rateDetailInfo.Pallet = invPalletListInfo[i].Pallet;
                    rateDetailInfo.BillingCase = invPalletListInfo[i].BillingCase;
                    rateDetailInfo.BillingPallet = invPalletListInfo[i].BillingPallet;
                    rateDetailInfo.ExecDate = invPalletListInfo[i].ExecDate;
                    rateDetailInfo.Remark = invPalletListInfo[i].Remark;
                    rateDetailInfo.CreatedBy = invPalletListInfo[i].CreatedBy;
                    rateDetailInfo.UpdatedBy = invPalletListInfo[i].UpdatedBy;
                    // A zero row count stops the loop at the first failing line, rolls back the
                    // delete and earlier inserts, and records that line, for example "20;".
                    if (invPalletDA.InsertInvPallet(db, trans, rateDetailInfo, strDatabase) == 0)
                    {
                        strCannotInsertIDS = strCannotInsertIDS + rateDetailInfo.LineID.ToString() + ";";
                        trans.Rollback();
                        break;
                    }
                }
                // Commit happens only when no insert failed, because the failure path has already
                // rolled back.
                if (string.IsNullOrEmpty(strCannotInsertIDS))
                {
                    trans.Commit();
                }
            }
            catch (Exception ex)
            {
                // Exceptions roll back the whole replacement and are passed to CommonErrorHandler
                // rather than rethrown from here.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            // An empty string means success; otherwise it holds the line number that could not be
            // inserted, followed by ";".
            return strCannotInsertIDS;
        }

        #endregion
       
    }
}
