/*
 * Manages accessorial charge records for one warehouse database. Each constructor turns a
 * warehouse code into a list of database IDs, and most data-access calls use its first entry.
 * Queries build filter fragments for each charge type and pass them to the data layer. Lookups by
 * ID assemble an order header, its detail lines and its charges. Insert, update and delete each
 * open their own connection and transaction, write the record and its audit rows (plus a billing
 * credence entry on insert), then commit, or roll back and pass the exception to the common error
 * handler. Audit writes read the user ID from pubParasInfo, which only the PubParasInfo
 * constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// The base information management BLL
    /// </summary>
    public class AccessorialChargesBLL
    {
        #region Init the static variables

        /// <summary>
        /// the data access objects
        /// </summary>
        private static readonly IAccessorialChargesDA AccessorialChargesDA = DataAccess.CreateAccessorialChargesDA();
        /// <summary>
        /// Each data-access object is created once through the DataAccess factory and shared by
        /// every instance. The trade partner, vendor, customer, carrier and billing entity objects
        /// serve only the billing object name lookup in InsertAccessorialCharges. The receipt and
        /// orders objects serve only its external document ID lookup.
        /// </summary>
        private static readonly IAccessorialDA accessorialDA = DataAccess.CreateAccessorialDA();
        private static readonly IGeneralLedgerDA generalLedgerDA = DataAccess.CreateGeneralLedgerDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IBillingCredenceDA billingCredenceDA = DataAccess.CreateBillingCredenceDA();
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IMovementDA movementDA = DataAccess.CreateMovementDA();
        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        private static readonly ITradePartnerDA tradePartnerDA = DataAccess.CreateTradePartnerDA();
        private static readonly IVendorDA vendorDA = DataAccess.CreateVendorDA();
        private static readonly IBillingEntityDA billingEntityDA = DataAccess.CreateBillingEntityDA();


        #endregion

        /// <summary>
        /// Database IDs resolved from the current warehouse. Queries and writes use element 0, and
        /// the billing credence insert receives the whole list. Stays null after the parameterless
        /// constructor or when the warehouse code is empty.
        /// </summary>
        List<String> dataBaseID;

        /// <summary>
        /// Session parameters used for the user ID in audit rows, the language of alerts, and
        /// data-layer calls. Set only by the PubParasInfo constructor, and only once the warehouse
        /// resolves.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        #region Init

        /// <summary>
        /// Initializes a new instance of the AccessorialChargesBLL class
        /// </summary>
        public AccessorialChargesBLL() { }

        /// <summary>
        /// Resolves the warehouse code to database IDs. An empty code raises alert C002 and an
        /// unresolved one raises C001, both in the default language. pubParasInfo stays null with
        /// this constructor.
        /// </summary>
        public AccessorialChargesBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if(dataBaseID ==null)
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
        /// Same resolution as the string constructor, but alerts use the user's language and the
        /// session parameters are kept when the warehouse resolves.
        /// </summary>
        public AccessorialChargesBLL(PubParasInfo tempPubParasInfo)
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
                    // The field now refers to the caller's own object, so changes the caller makes
                    // to it later are seen here as well.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);

            }
        }
        #endregion

        #region GetAllAccessorialCharges
        /// <summary>
        /// Gets all the accessorial charges
        /// </summary>
        /// <returns>AccessorialCharges DataSet</returns>
        public DataSet GetAllAccessorialCharges()
        {
            // Needs a constructor that resolved the warehouse; otherwise dataBaseID is null.
            return AccessorialChargesDA.GetAllAccessorialCharges(dataBaseID[0]);

        }
        #endregion


        #region GetAccessorialChargesByQueryList

        /// <summary>
        /// Gets the AccessorialChargesInfos information for a paritcular uQueryList.
        /// </summary>
        public DataSet GetAccessorialChargesByQueryList(AccessorialChargesQueryEntity accessorialChargesQueryEntity)
        {
            // Each fragment is a column name with the query value appended directly. The value
            // must therefore already hold the comparison: an OrderID of "= 'R001'" gives "
            // RECEIPT_ID = 'R001'".
            List<string> whereClause = new List<string>();
            DataSet accessorialChargesOrderDetailDS = null;

            // AccessorialType chooses both the ID column and the data-layer query. InBound filters
            // on RECEIPT_ID, OutBound on R.ORDER_ID and Movement on R.MOVEMENT_ID. Owner, creator
            // and date filters use the R alias in every case.
            switch (accessorialChargesQueryEntity.AccessorialType)
            {
                case "InBound":
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OrderID))
                    {
                        whereClause.Add(" RECEIPT_ID " + accessorialChargesQueryEntity.OrderID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OwnerID))
                    {
                        whereClause.Add(" R.OWNER_ID " + accessorialChargesQueryEntity.OwnerID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedBy))
                    {
                        whereClause.Add(" R.CREATED_BY " + accessorialChargesQueryEntity.CreatedBy);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedDate))
                    {
                        // CreatedDate holds a complete condition with an @CreatedDate@ placeholder
                        // that is swapped for the column name. For example, "@CreatedDate@ IS NOT
                        // NULL" becomes "R.CREATED_DATE IS NOT NULL".
                        whereClause.Add(accessorialChargesQueryEntity.CreatedDate.Replace("@CreatedDate@", "R.CREATED_DATE"));
                    }
                    accessorialChargesOrderDetailDS = AccessorialChargesDA.GetAccessorialChargesInBoundByQueryList(whereClause, accessorialChargesQueryEntity, dataBaseID[0], pubParasInfo);
                    break;
                case "OutBound":
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OrderID))
                    {
                        whereClause.Add(" R.ORDER_ID " + accessorialChargesQueryEntity.OrderID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OwnerID))
                    {
                        whereClause.Add(" R.OWNER_ID " + accessorialChargesQueryEntity.OwnerID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedBy))
                    {
                        whereClause.Add(" R.CREATED_BY " + accessorialChargesQueryEntity.CreatedBy);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedDate))
                    {
                        whereClause.Add(accessorialChargesQueryEntity.CreatedDate.Replace("@CreatedDate@", "R.CREATED_DATE"));
                    }
                    accessorialChargesOrderDetailDS = AccessorialChargesDA.GetAccessorialChargesOutBoundByQueryList(whereClause, accessorialChargesQueryEntity, dataBaseID[0], pubParasInfo);
                    break;
                case "Movement":
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OrderID))
                    {
                        whereClause.Add(" R.MOVEMENT_ID " + accessorialChargesQueryEntity.OrderID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OwnerID))
                    {
                        whereClause.Add(" R.OWNER_ID " + accessorialChargesQueryEntity.OwnerID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedBy))
                    {
                        whereClause.Add(" R.CREATED_BY " + accessorialChargesQueryEntity.CreatedBy);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedDate))
                    {
                        whereClause.Add(accessorialChargesQueryEntity.CreatedDate.Replace("@CreatedDate@", "R.CREATED_DATE"));
                    }
                    accessorialChargesOrderDetailDS = AccessorialChargesDA.GetAccessorialChargesMovementByQueryList(whereClause, accessorialChargesQueryEntity, dataBaseID[0], pubParasInfo);
                    break;
                case "Vas":
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OrderID))
                    {
                        whereClause.Add(" R.ORDER_ID " + accessorialChargesQueryEntity.OrderID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.OwnerID))
                    {
                        whereClause.Add(" R.OWNER_ID " + accessorialChargesQueryEntity.OwnerID);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedBy))
                    {
                        whereClause.Add(" R.CREATED_BY " + accessorialChargesQueryEntity.CreatedBy);
                    }
                    if (!string.IsNullOrEmpty(accessorialChargesQueryEntity.CreatedDate))
                    {
                        whereClause.Add(accessorialChargesQueryEntity.CreatedDate.Replace("@CreatedDate@", "R.CREATED_DATE"));
                    }
                    accessorialChargesOrderDetailDS = null;
                    break;
            }

            

            // Null when AccessorialType matches none of the cases that call the data layer.
            return accessorialChargesOrderDetailDS;
        }

        #endregion

        #region GetAccessorialChargesInfoByID
        /// <summary>
        /// Gets a AccessorialChargesOrderInfo object by order ID and accessorial type
        /// </summary>
        /// <param name="orderID">orderID</param>
        /// <param name="accessorialType">accessorialType</param>
        public AccessorialChargesOrderInfo GetAccessorialChargesByID(string orderID,string accessorialType)
        {
            // For a type matching no case, this empty object is returned unchanged. For a matched
            // type it is replaced by the header lookup, which may return null.
            AccessorialChargesOrderInfo accessorialChargesOrderInfo = new AccessorialChargesOrderInfo();

            switch (accessorialType)
            {
                case "InBound":
                    accessorialChargesOrderInfo = AccessorialChargesDA.GetAccessorialChargesInBoundOrderByID(orderID, dataBaseID[0], pubParasInfo);
                    // Details and charges are loaded only when the header exists, so an unknown
                    // order ID returns null rather than a partly filled object.
                    if (accessorialChargesOrderInfo != null)
                    {
                        accessorialChargesOrderInfo.AccessorialChargesOrderDetailInfos = AccessorialChargesDA.GetAccessorialChargesInBoundOrderDetailByID(orderID, dataBaseID[0], pubParasInfo);
                        // Unlike the header and detail queries, the charge query takes the
                        // accessorial type and omits the session parameters.
                        accessorialChargesOrderInfo.AccessorialChargesInfos = AccessorialChargesDA.GetAccessorialChargesByID(orderID,accessorialType, dataBaseID[0]);
                    }
                    
                    break;
                case "OutBound":
                    accessorialChargesOrderInfo = AccessorialChargesDA.GetAccessorialChargesOutBoundOrderByID(orderID, dataBaseID[0], pubParasInfo);
                    if (accessorialChargesOrderInfo != null)
                    {
                        accessorialChargesOrderInfo.AccessorialChargesOrderDetailInfos = AccessorialChargesDA.GetAccessorialChargesOutBoundOrderDetailByID(orderID, dataBaseID[0], pubParasInfo);
                        accessorialChargesOrderInfo.AccessorialChargesInfos = AccessorialChargesDA.GetAccessorialChargesByID(orderID, accessorialType, dataBaseID[0]);
                    }
                    break;
                case "Movement":
                    accessorialChargesOrderInfo = AccessorialChargesDA.GetAccessorialChargesMovementByID(orderID, dataBaseID[0], pubParasInfo);
                    if (accessorialChargesOrderInfo != null)
                    {
                        accessorialChargesOrderInfo.AccessorialChargesOrderDetailInfos = AccessorialChargesDA.GetAccessorialChargesMovementDetailByID(orderID, dataBaseID[0], pubParasInfo);
                        accessorialChargesOrderInfo.AccessorialChargesInfos = AccessorialChargesDA.GetAccessorialChargesByID(orderID, accessorialType, dataBaseID[0]);
                    }
                    break;
            }

            return accessorialChargesOrderInfo;
        }
        #endregion

        #region InsertAccessorialCharges
        /// <summary>
        /// Inserts a AccessorialCharges.
        /// </summary>
        /// <returns>AccessorialCharges ID</returns>
        public string InsertAccessorialCharges(AccessorialChargesInfo obj)
        {
            // The lookups, both number generations, the charge row, the billing credence and the
            // audit row all share one connection and transaction. They are committed or rolled
            // back together.
            string currentDataBaseID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string AccessorialChargesID = string.Empty;
            string billingObjectName = string.Empty;
            // Starts true, so a BillingObject that matches none of the five kinds passes the check
            // below with an empty name. Only a failed lookup of a known kind clears it.
            bool isGetBillingObjectName = true;
            try
            {

                //check the BillingObject is exist.
                //Owner,Vendor,Customer,Carrier,BillingEntity
                if (obj.BillingObject.ToUpper() == "Owner".ToUpper())
                {
                  // BillingObject is compared case-insensitively against Owner, Vendor, Customer,
                  // Carrier and BillingEntity. The Company of the matching record becomes the
                  // billing object name stored on the credence.
                  TradePartnerInfo tradePartnerInfo = new TradePartnerInfo() ;
                  // Owner charges are resolved against trade partners, inside the open
                  // transaction.
                  tradePartnerInfo = tradePartnerDA.GetTradePartnerByID(dataBase, transaction, obj.BillingObjectID, currentDataBaseID, pubParasInfo);
                  if (tradePartnerInfo != null)
                  {
                      billingObjectName = tradePartnerInfo.Company;
                  }
                  else
                  {
                      isGetBillingObjectName = false;
                  }
                }
                else if (obj.BillingObject.ToUpper() == "Vendor".ToUpper())
                {
                    VendorInfo vendorInfo = new VendorInfo();
                    vendorInfo = vendorDA.GetVendorByID(dataBase, transaction, obj.BillingObjectID, currentDataBaseID, pubParasInfo);
                    if (vendorInfo != null)
                    {
                        billingObjectName = vendorInfo.Company;
                    }
                    else
                    {
                        isGetBillingObjectName = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "Customer".ToUpper())
                {
                    CustomerInfo customerInfo = new CustomerInfo();
                    customerInfo = customerDA.GetCustomerByID(dataBase, transaction, obj.BillingObjectID, currentDataBaseID, pubParasInfo);
                    if (customerInfo != null)
                    {
                        billingObjectName = customerInfo.Company;
                    }
                    else
                    {
                        isGetBillingObjectName = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "Carrier".ToUpper())
                {
                    CarrierInfo carrierInfo = new CarrierInfo();
                    carrierInfo = carrierDA.GetCarrierByID(dataBase, transaction, obj.BillingObjectID, currentDataBaseID, pubParasInfo);
                    if (carrierInfo != null)
                    {
                        billingObjectName = carrierInfo.Company;
                    }
                    else
                    {
                        isGetBillingObjectName = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "BillingEntity".ToUpper())
                {
                    BillingEntityInfo billingEntityInfo = new BillingEntityInfo();
                    billingEntityInfo = billingEntityDA.GetBillingEntityByID(dataBase, transaction, obj.BillingObjectID, currentDataBaseID, pubParasInfo);
                    if (billingEntityInfo != null)
                    {
                        billingObjectName = billingEntityInfo.Company;
                    }
                    else
                    {
                        isGetBillingObjectName = false;
                    }
                }


                if (!isGetBillingObjectName)
                {
                    // The unresolved BillingObjectID is passed as the alert's only argument.
                    PublicMethod.GetInstance().ShowAlertMessage("F9180_003", pubParasInfo.UserLanguage, new List<string>() { obj.BillingObjectID });
                }
                //if the ID is empty, get the next number from database.

                if (String.IsNullOrEmpty(obj.AccessorialChargesID))
                {
                    // A caller-supplied ID is kept. Otherwise the next ACCESSORIAL_CHARGES number
                    // is taken within the same transaction.
                    obj.AccessorialChargesID = commonMethod.GenNextNumStr(dataBase, transaction, "ACCESSORIAL_CHARGES", currentDataBaseID);
                }

                // The creator is also recorded as the first updater. Both timestamps read the
                // local clock separately, so they can differ slightly.
                obj.UpdatedBy = obj.CreatedBy;
                obj.CreatedDate = System.DateTime.Now;
                obj.UpdatedDate = System.DateTime.Now;
                // The credence and audit steps run only when the insert reports affected rows.
                // With zero rows the transaction still commits and an empty ID is returned.
                if (AccessorialChargesDA.InsertAccessorialCharges(dataBase, transaction, obj, currentDataBaseID) > 0)
                {



                    // Mirrors the charge as a billing credence of type AccessorialCharges. The
                    // order and line become the document and ChargeType the document type, and
                    // AccessorialChargesID links the credence back to the charge.
                    BillingCredenceInfo billingCredenceInfo = new BillingCredenceInfo();
                    billingCredenceInfo.WhID = obj.WhID;
                    billingCredenceInfo.CredenceType = "AccessorialCharges";
                    billingCredenceInfo.DocID = obj.OrderID;
                    billingCredenceInfo.DocLineID = obj.OrderLineID;
                    billingCredenceInfo.DocType = obj.ChargeType;
                    billingCredenceInfo.OwnerID = obj.OwnerID;
                    billingCredenceInfo.SkuID = obj.SkuID;
                    billingCredenceInfo.TotalNetWeight = obj.TotalNetWeight;
                    billingCredenceInfo.TotalVolume = obj.TotalNetVolume;
                    billingCredenceInfo.BillingObject = obj.BillingObject;
                    billingCredenceInfo.BillingObjectID = obj.BillingObjectID;
                    billingCredenceInfo.BillingObjectName = billingObjectName;
                    billingCredenceInfo.CostType = obj.CostType;
                    billingCredenceInfo.DueFromTo = obj.DueFromTo;
                    billingCredenceInfo.ChargeUnit = obj.ChargeUnit;
                    // RateID is parsed under the current culture to give the fixed rate, so "12.5"
                    // yields 12.5 where the period is the decimal separator. A non-numeric or null
                    // RateID throws, and the catch then rolls everything back.
                    billingCredenceInfo.FixedRate = decimal.Parse(obj.RateID);
                    billingCredenceInfo.Quantity = obj.BillingQty;
                    billingCredenceInfo.BillingAmount = obj.BillingAmount;
                    billingCredenceInfo.Remark = obj.Remark;
                    billingCredenceInfo.CreatedBy = obj.CreatedBy;
                    billingCredenceInfo.CreatedDate = obj.CreatedDate;
                    billingCredenceInfo.UpdatedBy = obj.UpdatedBy;
                    billingCredenceInfo.UpdatedDate = obj.UpdatedDate;
                    billingCredenceInfo.AccessorialChargesID = obj.AccessorialChargesID;
                    // The credence ID comes from the BILLING_CREDENCE numbering, taken in the same
                    // transaction.
                    billingCredenceInfo.BillingCredenceID = commonMethod.GenNextNumStr(dataBase,transaction,"BILLING_CREDENCE",currentDataBaseID);

                    // The external document ID is filled only for InBound charges (the receipt's
                    // ExternalReceiptID) and OutBound charges (the order's ExternOrderID). Other
                    // charge types, or a document that is not found, leave it unset.
                    if(obj.ChargeType.ToUpper() == "InBound".ToUpper())
                    {
                        ReceiptInfo receiptInfo = new ReceiptInfo();

                        receiptInfo = receiptDA.GetReceiptByID(dataBase, transaction, obj.OrderID, currentDataBaseID, pubParasInfo);
                        if (receiptInfo != null)
                        {
                            billingCredenceInfo.ExternalDocID = receiptInfo.ExternalReceiptID;
                        }
                    }
                    else if(obj.ChargeType.ToUpper() == "OutBound".ToUpper())
                    {
                        OrdersInfo ordersInfo = new OrdersInfo();

                        ordersInfo = ordersDA.GetOrdersByID(dataBase, transaction, obj.OrderID, currentDataBaseID, pubParasInfo);
                        if (ordersInfo != null)
                        {
                            billingCredenceInfo.ExternalDocID = ordersInfo.ExternOrderID;
                        }
                    }

                    // Receives the full dataBaseID list, whereas the charge insert receives only
                    // its first entry.
                    billingCredenceDA.InsertBillingCredence(dataBase, transaction, billingCredenceInfo, dataBaseID);

                    // The return value is set only in this branch, so it stays empty when the
                    // insert affected no rows.
                    AccessorialChargesID = obj.AccessorialChargesID;
                    //Insert the audit data
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit row has no before image and the new charge as its after image. It
                    // is keyed to ACCESSORIAL_CHARGES and the session user.
                    auditDataBLL.InsertAuditData<AccessorialChargesInfo>(dataBase, transaction, null, obj, AuditAction.Insert, pubParasInfo.UserID, "ACCESSORIAL_CHARGES", dataBaseID[0]);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Any exception from the lookups, parsing or writes undoes every statement in the
                // transaction before it is handed to CommonErrorHandler.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // The connection is closed on every path, after the commit or the rollback.
                connection.Close();
            }

            return AccessorialChargesID;
        }
        #endregion

        #region UpdateAccessorialCharges
        /// <summary>
        /// Update AccessorialCharges information
        /// </summary>
        public string UpdateAccessorialCharges(AccessorialChargesInfo obj)
        {
            string currentDataBaseID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string AccessorialChargesID = string.Empty;
            try
            {
                // The stored row is read inside the same transaction before it is overwritten, and
                // serves as the audit's before image.
                AccessorialChargesInfo beforeTarAccessorialChargesInfo = AccessorialChargesDA.GetAccessorialChargesByID(dataBase, transaction, obj.AccessorialChargesID, dataBaseID[0]);

                // The ID and the audit row follow only when rows were updated; otherwise an empty
                // ID is returned after commit.
                if (AccessorialChargesDA.UpdateAccessorialCharges(dataBase, transaction, obj, currentDataBaseID) > 0)
                {
                    AccessorialChargesID = obj.AccessorialChargesID;
                    //Insert the audit data
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<AccessorialChargesInfo>(dataBase, transaction, beforeTarAccessorialChargesInfo, obj, AuditAction.Update, pubParasInfo.UserID, "ACCESSORIAL_CHARGES", dataBaseID[0]);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                connection.Close();
            }

            return AccessorialChargesID;
        }

        #endregion

        #region DeleteAccessorialCharges
        /// <summary>
        /// Deletes the accessorial charges with the specified IDs
        /// <returns>the deleted accessorial charges IDs</returns>
        /// </summary>
        public String DeleteAccessorialCharges(List<string> IDS)
        {
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            String strs = string.Empty;
            try
            {
                // Before images are collected in the order of IDS, so index i below pairs each
                // requested ID with its own stored row. Whatever the lookup returns for an ID,
                // including null, is added.
                List<AccessorialChargesInfo> deleteAccessorialChargesInfoList = new List<AccessorialChargesInfo>();
                AccessorialChargesInfo deleteAccessorialChargesInfo = null;
                foreach (string ID in IDS)
                {
                    deleteAccessorialChargesInfo = AccessorialChargesDA.GetAccessorialChargesByID(dataBase, transaction, ID, dataBaseID[0]);
                    deleteAccessorialChargesInfoList.Add(deleteAccessorialChargesInfo);
                }

                //Insert the audit data
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // One call deletes all IDs. If it reports any rows, one audit row is written for
                // every requested ID.
                if (AccessorialChargesDA.DeleteAccessorialCharges(dataBase, transaction, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<AccessorialChargesInfo>(dataBase, transaction, deleteAccessorialChargesInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "ACCESSORIAL_CHARGES", dataBaseID[0]);

                        strs += IDS[i] + ",";
                    }
                    // Drops the trailing comma: IDS ["A1", "B2"] gives "A1,B2".
                    strs = strs.Substring(0, strs.Length - 1);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                connection.Close();
            }

            // Empty when the delete reported no rows.
            return strs;
        }
        #endregion



    }
}
