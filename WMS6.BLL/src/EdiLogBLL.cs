/*
 * Business logic for EDI log records and for EDI imports and exports of warehouse data. The log
 * methods call the static IEdiLogDA instance, and each write opens its own connection and
 * transaction, commits, rolls back on error and closes. The import methods split delimited text
 * lines into product, vendor, alternate SKU, order and receipt records. They check those records
 * and write them through the shared static data-access objects inside one transaction, returning a
 * message string that is empty when nothing was reported. The export methods build SQL against a
 * warehouse table prefix resolved by GetWhDbPrefix, and UpdateOrdersEdiFlag marks exported orders
 * so that the shipment export leaves them out afterwards. The _VELRERA imports read both
 * dataBaseID and pubParasInfo, which only the PubParasInfo constructor sets together.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.QueryEntity;

#endregion

namespace WMS6.BLL
{
    ///<summary>
    /// EdiLog
    ///</summary>
    public class EdiLogBLL
    {
        #region Define Local Instance

        /// <summary>
        /// Every data-access field is static readonly, so the DALFactory creates it once when the
        /// class is first used, and all EdiLogBLL instances share it. Most calls below pass their
        /// own DataBase and transaction, so the shared objects carry no connection of their own
        /// between calls.
        /// </summary>
        private static readonly IEdiLogDA ediLogDA = WMS6.DALFactory.DataAccess.CreateEdiLogDA();
        private static readonly IOwnerDA ownerDA = WMS6.DALFactory.DataAccess.CreateOwnerDA();
        private static readonly ISkuDA skuDA = WMS6.DALFactory.DataAccess.CreateSkuDA();
        private static readonly IVendorDA vendorDA = WMS6.DALFactory.DataAccess.CreateVendorDA();
        private static readonly ICustomerDA customerDA = WMS6.DALFactory.DataAccess.CreateCustomerDA();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();

        /// <summary>
        /// The order, order line, receipt and receipt line accessors are used by the import
        /// methods. They insert headers and lines, and the _VELRERA imports also use them to look
        /// up existing external numbers before anything is written.
        /// </summary>
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();

        /// <summary>
        /// commonMethod serves two purposes: it resolves a warehouse name to its database list in
        /// the constructors, and the imports use it to draw the next ORDERS or RECEIPT number
        /// inside the open transaction.
        /// </summary>
        private static readonly IAlternateSkuDA alternateSkuDA = DataAccess.CreateAlternateSkuDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// These two accessors are used only when the product import creates a new vendor, to link
        /// every global user to that vendor.
        /// </summary>
        private static readonly IUserMstDA userMstDA = DataAccess.CreateUserMstDA();
        private static readonly IUserVendorDA userVendorDA = DataAccess.CreateUserVendorDA();

        /// <summary>
        /// Database IDs of the current warehouse as returned by GetDataBaseID. The _VELRERA imports
        /// use element 0 as the table prefix for every lookup and insert, and pass the whole list
        /// to UpdateSku and UpdateCustomer so that product and customer changes reach every
        /// database in it.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller's session parameters. UserID is written as creator, updater and audit user, and
        /// the object itself is passed to the external-number and customer lookups. It stays null
        /// unless the PubParasInfo constructor found the warehouse.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null. Only the log methods, the VeldeZa imports and
        /// the exports can be used on such an instance, since none of them read either field.
        /// </summary>
        public EdiLogBLL()
        {
        }

        public EdiLogBLL(string currentWH)
        {
            // An empty warehouse only shows an alert and leaves dataBaseID null, so the import
            // methods that read dataBaseID[0] will fail.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // The warehouse name is mapped to the list kept in dataBaseID; only a null result
                // raises alert C001.
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        public EdiLogBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is dereferenced before any check, so a null argument throws here.
            // Its UserLanguage selects the language of the alert text in both failure cases.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                // pubParasInfo is set only when the warehouse lookup succeeds, so methods that
                // read UserID need that case.
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new instance is replaced immediately by the caller's object, so the
                    // caller's object is shared with this class, not copied.
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// GetAllEdiLog
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllEdiLog()
        {
            // No connection or transaction is opened here; the DataSet comes straight from the
            // data layer without any filter.
            return ediLogDA.GetAllEdiLog();
        }

        /// <summary>
        /// GetEdiLogByQueryList
        /// </summary>
        /// <param name="ediLogQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetEdiLogByQueryList(EdiLogQueryEntity ediLogQueryEntity)
        {
            // Conditions are gathered as SQL text fragments and handed to the data layer together
            // with the query entity itself.
            List<string> sqlWhere = new List<string>();
            // The value is quoted with its single quotes doubled. With no warehouse given, no
            // filter is added and all logs are returned.
            if (!string.IsNullOrEmpty(ediLogQueryEntity.WhID))
            {
                sqlWhere.Add(" WH_ID = '" + ediLogQueryEntity.WhID.Replace("'", "''") + "'");
            }
            // The same data-layer method serves GetEdiLogByWhere, which differs only in taking the
            // condition list from the caller.
            DataSet result = ediLogDA.GetEdiLogByQueryList(sqlWhere,ediLogQueryEntity);
            return result;
        }

        /// <summary>
        /// GetEdiLogByWhere
        /// </summary>
        /// <param name="sqlWhere">sqlWhere</param>
        /// <param name="ediLogQueryEntity">ediLogQueryEntity</param>
        /// <returns></returns>
        public DataSet GetEdiLogByWhere(List<string> sqlWhere, EdiLogQueryEntity ediLogQueryEntity)
        {
            // sqlWhere is passed to the data layer as is, so any values in it must already be
            // escaped by the caller.
            DataSet result = ediLogDA.GetEdiLogByQueryList(sqlWhere, ediLogQueryEntity);
            return result;
        }

        /// <summary>
        ///  
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public object GetEdiLogByID(string ID)
        {
            // The ID is passed unchanged and the result comes back typed as object, so callers
            // must cast it to the record type they expect.
            return ediLogDA.GetEdiLogByID(ID);
        }

        /// <summary>
        /// InsertEdiLog
        /// </summary>
        /// <param name="ediLogInfo"></param>
        /// <returns></returns>
        public bool InsertEdiLog(EdiLogInfo ediLogInfo)
        {
            // result stays false on every path except a positive row count from the insert, so a
            // handled exception also yields false.
            bool result = false;

            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            // The connection is opened and the transaction begun before the try block, so a
            // failure in either goes straight to the caller instead of being logged.
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Succeeds only if at least one row was written. The transaction is committed
                // either way.
                if (ediLogDA.InsertEdiLog(database, trans, ediLogInfo) > 0)
                {
                    result = true;
                }     
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                // Errors are logged and the method returns false; it does not rethrow.
                CommonErrorHandler.ErrorHandler(exp, LogType.Error);
            }
            finally
            {
                // The connection is closed in finally whether the transaction was committed or
                // rolled back.
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ediLogInfos"></param>
        /// <returns></returns>
        public bool InsertEdiLogs(List<EdiLogInfo> ediLogInfos)
        {
            // Same transaction pattern as InsertEdiLog, but the whole list goes through one
            // data-layer call inside one transaction, so an exception rolls back every row of the
            // batch together.
            bool result = false;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                // True if the batch insert reports at least one row.
                if (ediLogDA.InsertEdiLogs(database, trans, ediLogInfos) > 0)
                {
                    result = true;
                }
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(exp, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }



        /// <summary>
        ///  
        /// </summary>
        /// <param name="ediLogInfo"></param>
        /// <returns></returns>
        public bool UpdateMessageCommand(EdiLogInfo ediLogInfo)
        {
            // Writes the given record through UpdateEdiLog in its own transaction. An exception is
            // logged through CommonErrorHandler and the method returns false, just as for the
            // inserts.
            bool result = false;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Returns false when no row matched the update.
                if (ediLogDA.UpdateEdiLog(database, trans, ediLogInfo) > 0)
                {
                    result = true;
                }
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(exp, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// DeleteEdiLog
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string DeleteEdiLog(List<string> IDS)
        {
            // Unlike the other writers, this returns a string: the joined IDs on success and an
            // empty string otherwise.
            string result = string.Empty;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // All IDs are deleted in one data-layer call. The joined string below lists every
                // ID that was passed in once the count is positive, so it does not show which IDs
                // actually matched a row.
                if (ediLogDA.DeleteEdiLog(database, trans, IDS) > 0)
                {
                    // Returns the deleted IDs joined with commas, such as "A,B". An empty string
                    // means nothing was deleted or an error was handled.
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        result = result + IDS[i] + ",";
                    }
                    // Drops the trailing comma. For IDS of "A" and "B" the loop builds "A,B," and
                    // this line yields "A,B". It only runs after the loop has added at least one
                    // ID.
                    result = result.Substring(0, result.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(exp, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// SkuImportByEDI_VeldeZa 货品数据同步
        /// </summary>
        /// <returns></returns>
        public string SkuImportByEDI_VeldeZa(List<string> data, string ownerID, string dbLoginID, char splitChar)
        {
            // Collects the per-warehouse messages and any error text; an empty string means every
            // warehouse had the owner and the transaction was committed.
            string result = "";
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Each non-global warehouse database is processed in turn inside one transaction,
                // so a failure in any warehouse undoes all of them.
                DataSet whDS = database.ExecuteDataSet(trans, CommandType.Text, "SELECT WH_DB_ID, WH_DB_NAME, WH_DB_DESC, DB_LOGIN_ID, DB_LOGIN_PASSWD FROM sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N' ORDER BY WH_DB_ID");
                // The rows are processed in WH_DB_ID order, and every warehouse receives the same
                // data rows.
                foreach (DataRow whDR in whDS.Tables[0].Rows)
                {
                    string whDesc = whDR["WH_DB_DESC"].ToString();
                    // The prefix is the warehouse login plus a dot, so a login of X makes the data
                    // layer and the PACK queries address tables such as X.PACK in that warehouse's
                    // database.
                    string whDbPrefix = whDR["DB_LOGIN_ID"].ToString() + ".";

                    // The owner is looked up per warehouse. A null result skips every data row for
                    // that warehouse, and the owner's record supplies the defaults used for new
                    // products.
                    TradePartnerInfo o = ownerDA.GetTradePartnerByID(database, trans, ownerID, whDbPrefix);
                    if (o != null)
                    {
                        #region pack
                        string packID = "STD";
                        string uom = "EA";
                        // Falls back to the first pack found in the warehouse and its first unit.
                        // If the PACK table is empty, Rows[0] throws and the whole import rolls
                        // back.
                        DataSet packDS = database.ExecuteDataSet(trans, CommandType.Text, string.Format("SELECT TOP 1 PACK_ID, PACK_UOM1 FROM {0}PACK", whDbPrefix));
                        try
                        {
                            packID = packDS.Tables[0].Rows[0]["PACK_ID"].ToString();
                            uom = packDS.Tables[0].Rows[0]["PACK_UOM1"].ToString();
                        }
                        finally
                        {
                            // packDS is disposed once its two values are read; the same variable
                            // is reused for the per-product pack query inside the loop.
                            if (packDS != null)
                                packDS.Dispose();
                        }
                        // These keep the warehouse-wide pack so each data row starts from it
                        // again. The existing-product branch overwrites packID and uom for its own
                        // row only, and the reset at the top of the loop undoes that before the
                        // next row.
                        string fallbackPackID = packID;
                        string fallbackUom = uom;
                        #endregion

                        // Stops one short of the end, so the final entry of data is never read.
                        for (int i = 0; i < data.Count - 1; i++)
                        {
                            #region sku

                            // Columns are read by position, up to index 23, so every row needs at
                            // least 24 fields or the import throws and rolls back all warehouses.
                            packID = fallbackPackID;
                            uom = fallbackUom;
                            // Fields by position: 2 product code, 3 description, 4 and 5 alternate
                            // SKU UDF1 and UDF2, 6 alternate code, 7 vendor code, 8 vendor
                            // company, 9 alternate SKU UDF3, 10 reorder quantity, 11, 12, 22 and
                            // 23 product UDF1 to UDF4.
                            string[] row = data[i].Split(splitChar);
                            SkuInfo skuInfo = new SkuInfo();
                            skuInfo.OwnerID = ownerID;
                            skuInfo.SkuID = row[2];
                            // A true result from CheckSkuIDUnique sends the row down the update
                            // path, so the call acts as an existence check here; false leads to a
                            // full insert with defaults.
                            if (skuDA.CheckSkuIDUnique(database, trans, ownerID, skuInfo.SkuID, whDbPrefix))
                            {
                                // The stored record replaces the freshly created SkuInfo. Only the
                                // description, UDF1 to UDF4 and the update stamp are changed, and
                                // every other stored value is written back as it was read.
                                skuInfo = skuDA.GetSkuByID(database, trans, ownerID, skuInfo.SkuID, whDbPrefix);
                                skuInfo.Descr = row[3].Trim();
                                skuInfo.Udf1 = row[11].Trim();
                                skuInfo.Udf2 = row[12].Trim();
                                skuInfo.Udf3 = row[22].Trim();
                                skuInfo.Udf4 = row[23].Trim();
                                skuInfo.UpdatedBy = "EDI";
                                skuInfo.UpdatedDate = DateTime.Now;
                                // For an existing product, this only refreshes packID and uom for
                                // the alternate SKU written below. The product's own pack is left
                                // unchanged.
                                packDS = database.ExecuteDataSet(trans, CommandType.Text, string.Format("SELECT TOP 1 PACK_ID, PACK_UOM1 FROM {0}PACK WHERE PACK_ID = '{1}'", whDbPrefix, (skuInfo.PackID ?? "").Replace("'", "''")));
                                try
                                {
                                    packID = packDS.Tables[0].Rows[0]["PACK_ID"].ToString();
                                    uom = packDS.Tables[0].Rows[0]["PACK_UOM1"].ToString();
                                }
                                finally
                                {
                                    if (packDS != null)
                                        packDS.Dispose();
                                }
                                // The update is applied only under this warehouse's prefix, so
                                // each warehouse in the outer loop gets its own write.
                                skuDA.UpdateSku(database, trans, skuInfo, new List<string>(){whDbPrefix});
                            }
                            else
                            {
                                // A new product gets the trimmed description from row[3] and an
                                // empty second description; the assignments below give every other
                                // column an explicit default.
                                skuInfo.Descr = row[3].Trim();
                                skuInfo.Descr2 = "";
                                // A new product takes the owner's defaults where they are set,
                                // otherwise the fallback pack and the "STD" templates.
                                skuInfo.PackID = !string.IsNullOrEmpty(o.DefaultPackID) ? o.DefaultPackID : packID;
                                skuInfo.CartonGroup = !string.IsNullOrEmpty(o.DefaultCartonGroup) ? o.DefaultCartonGroup : "STD";
                                skuInfo.LotTemplateID = !string.IsNullOrEmpty(o.DefaultLotTemplateID) ? o.DefaultLotTemplateID : "STD";
                                skuInfo.TariffID = "STD";
                                skuInfo.SkuClassID = "";
                                skuInfo.HazmatCode = "";
                                skuInfo.CustomSkuNo = "";
                                skuInfo.CountryOfOrigin = "";
                                skuInfo.ShelfLifeIndicator = "N";
                                skuInfo.ShelfLifeCodeType = "E";
                                skuInfo.ShelfLifeOnReceiving = 0;
                                skuInfo.ShelfLife = 0;
                                skuInfo.DaysToExpire = 0;
                                skuInfo.Length = 0;
                                skuInfo.Width = 0;
                                skuInfo.Height = 0;
                                skuInfo.Cube = 0;
                                skuInfo.GrossWgt = 0;
                                skuInfo.NetWgt = 0;
                                skuInfo.TareWgt = 0;
                                skuInfo.SkuSize = "";
                                skuInfo.SkuColor = "";
                                skuInfo.SkuStyle = "";
                                skuInfo.CostPrice = 0;
                                skuInfo.SalePrice = 0;
                                skuInfo.NetPrice = 0;
                                skuInfo.IsSalePromption = "N";
                                skuInfo.ReceiptValidationTemplate = "";
                                // Both default units come from uom, which for a new product is
                                // still the first unit of the fallback pack read before the loop.
                                skuInfo.DefaultInUom = uom;
                                skuInfo.DefaultOutUom = uom;
                                skuInfo.RfDefaultPack = !string.IsNullOrEmpty(o.DefaultPackID) ? o.DefaultPackID : packID;
                                // Rule IDs and receiving settings are copied from the owner as
                                // they stand, with no fallback when empty, unlike the pack, carton
                                // group, lot template and QC and returns locations.
                                skuInfo.PutawayRuleID = o.DefaultPutawayRuleID;
                                skuInfo.PreallocateRuleID = o.DefaultPreallocateRuleID;
                                skuInfo.AllocateRuleID = o.DefaultAllocateRuleID;
                                skuInfo.RotationRuleID = o.DefaultRotationRuleID;
                                skuInfo.CalculatePutawayLocation = o.CalculatePutawayLocation;
                                skuInfo.ReceiptValidationID = o.ReceiptValidationID;
                                skuInfo.ZoneID = "";
                                // Put-away and inspection locations are fixed values, while the
                                // QC-out, returns and QC locations below use the owner's defaults
                                // when they are set.
                                skuInfo.PutawayLoc = "Stage";
                                skuInfo.ReceiptInspectionLoc = "QC";
                                skuInfo.QcLocOut = !string.IsNullOrEmpty(o.DefaultQcLocOut) ? o.DefaultQcLocOut : "PICKTO";
                                skuInfo.ReturnsLoc = !string.IsNullOrEmpty(o.DefaultReturnsLoc) ? o.DefaultReturnsLoc : "RETURN";
                                skuInfo.QcLoc = !string.IsNullOrEmpty(o.DefaultQcLoc) ? o.DefaultQcLoc : "QC";
                                skuInfo.MinQty = 0;
                                skuInfo.MaxQty = 0;
                                skuInfo.ReorderPoint = 0;
                                // An empty reorder quantity becomes 0; text that is not a decimal
                                // throws.
                                skuInfo.ReorderQty = !string.IsNullOrEmpty(row[10]) ? decimal.Parse(row[10]) : 0;
                                skuInfo.StdOrderCost = 0;
                                skuInfo.CarryCost = 0;
                                skuInfo.Abc = "";
                                skuInfo.CycleCountFrequency = 0;
                                skuInfo.LastCycleCount = DateTime.MinValue;
                                skuInfo.CcDiscrepanCyrule = "STD";
                                skuInfo.SkuGroup = "";
                                skuInfo.SkuGroup2 = "";
                                skuInfo.TransportMode = "Parcel";
                                skuInfo.FreightClass = "Heavy";
                                skuInfo.Udf1 = row[11].Trim();
                                skuInfo.Udf2 = row[12].Trim();
                                skuInfo.Udf3 = row[22].Trim();
                                skuInfo.Udf4 = row[23].Trim();
                                skuInfo.Udf5 = "";
                                skuInfo.Udf6 = "";
                                skuInfo.Udf7 = "";
                                skuInfo.Udf8 = "";
                                skuInfo.Udf9 = "";
                                skuInfo.Udf10 = "";
                                skuInfo.BUdf1 = "";
                                skuInfo.BUdf2 = "";
                                skuInfo.BUdf3 = "";
                                skuInfo.BUdf4 = "";
                                skuInfo.BUdf5 = "";
                                skuInfo.BUdf6 = "";
                                skuInfo.BUdf7 = "";
                                skuInfo.BUdf8 = "";
                                skuInfo.BUdf9 = "";
                                // BUdf10 keeps a copy of the product code.
                                skuInfo.BUdf10 = skuInfo.SkuID;
                                skuInfo.Remark1 = "";
                                skuInfo.Remark2 = "";
                                // New products are active and stamped EDI as both creator and
                                // updater, the same stamp used for the vendors and alternate SKUs
                                // created below.
                                skuInfo.IsActive = "Y";
                                skuInfo.CreatedBy = "EDI";
                                skuInfo.CreatedDate = DateTime.Now;
                                skuInfo.UpdatedBy = "EDI";
                                skuInfo.UpdatedDate = DateTime.Now;
                                // The insert goes only into this warehouse's tables; the other
                                // warehouses get their own insert on their turn of the outer loop.
                                skuDA.InsertSku(database, trans, skuInfo, new List<string>() { whDbPrefix });
                            }
                            #endregion

                            #region  vendor
                            // The vendor code comes from row[7] untrimmed and the company from
                            // row[8]. The same check-then-read pattern as for the product decides
                            // between update and insert, again per warehouse.
                            VendorInfo vendorInfo = new VendorInfo();
                            vendorInfo.VendorID = row[7];
                            if (vendorDA.CheckVendorIDUnique(database, trans, vendorInfo.VendorID, whDbPrefix))
                            {
                                // For an existing vendor only the company name and the update
                                // stamp change; all other stored vendor values are written back as
                                // read.
                                vendorInfo = vendorDA.GetVendorByID(database, trans, vendorInfo.VendorID, whDbPrefix);
                                vendorInfo.Company = row[8].Trim();
                                vendorInfo.UpdatedBy = "EDI";
                                vendorInfo.UpdatedDate = DateTime.Now;
                                vendorDA.UpdateVendor(database, trans, vendorInfo, new List<string>() { whDbPrefix });
                            }
                            else
                            {
                                // A new vendor gets its company from the file; every address,
                                // contact and UDF column is set to an empty string and the record
                                // is made active.
                                vendorInfo.Company = row[8].Trim();
                                vendorInfo.Description = "";
                                vendorInfo.Vat = "";
                                vendorInfo.City = "";
                                vendorInfo.State = "";
                                vendorInfo.Zip = "";
                                vendorInfo.Country = "";
                                vendorInfo.CountryCode = "";
                                vendorInfo.Address = "";
                                vendorInfo.Contact1 = "";
                                vendorInfo.Contact2 = "";
                                vendorInfo.Phone1 = "";
                                vendorInfo.Phone2 = "";
                                vendorInfo.Fax1 = "";
                                vendorInfo.Fax2 = "";
                                vendorInfo.Email1 = "";
                                vendorInfo.Email2 = "";
                                vendorInfo.BCity = "";
                                vendorInfo.BState = "";
                                vendorInfo.BCountry = "";
                                vendorInfo.BCountryCode = "";
                                vendorInfo.BAddress = "";
                                vendorInfo.BContact1 = "";
                                vendorInfo.BContact2 = "";
                                vendorInfo.BPhone1 = "";
                                vendorInfo.BPhone2 = "";
                                vendorInfo.BFax1 = "";
                                vendorInfo.BFax2 = "";
                                vendorInfo.BEmail1 = "";
                                vendorInfo.BEmail2 = "";
                                vendorInfo.Udf1 = "";
                                vendorInfo.Udf2 = "";
                                vendorInfo.Udf3 = "";
                                vendorInfo.Udf4 = "";
                                vendorInfo.Udf5 = "";
                                vendorInfo.Udf6 = "";
                                vendorInfo.Udf7 = "";
                                vendorInfo.Udf8 = "";
                                vendorInfo.Udf9 = "";
                                vendorInfo.Udf10 = "";
                                vendorInfo.Remark = "";
                                vendorInfo.IsActive = "Y";
                                vendorInfo.CreatedBy = "EDI";
                                vendorInfo.CreatedDate = DateTime.Now;
                                vendorInfo.UpdatedBy = "EDI";
                                vendorInfo.UpdatedDate = DateTime.Now;
                                vendorDA.InsertVendor(database, trans, vendorInfo, new List<string>() { whDbPrefix });

                                #region 添加供应商修改供应商权限
                                // For a new vendor, every user in the global user table is given
                                // access to it. Existing links for this vendor are deleted first
                                // so the insert does not create duplicates.
                                DataSet userMstDS = userMstDA.GetAllUserMst(database, trans,ConstUtils.CONST_GLOBAL_TABLE);

                                // The list is filled with one link per global user and written in
                                // one call; it is only used when at least one user row exists.
                                List<UserVendorInfo> userVendorInfoS = new List<UserVendorInfo>();
                                // With no users, no access rows are changed.
                                if (userMstDS != null && userMstDS.Tables.Count > 0 && userMstDS.Tables[0].Rows.Count > 0)
                                {
                                    foreach (DataRow userMstDR in userMstDS.Tables[0].Rows)
                                    {
                                        UserVendorInfo userVendorInfo = new UserVendorInfo();
                                        // User IDs are trimmed before use, and every link is
                                        // created as non-default with the EDI stamp.
                                        userVendorInfo.UserID = userMstDR["USER_ID"].ToString().Trim();
                                        userVendorInfo.VendorID = vendorInfo.VendorID;
                                        userVendorInfo.IsDefault = "N";
                                        userVendorInfo.CreatedBy = "EDI";
                                        userVendorInfo.CreatedDate = DateTime.Now;
                                        userVendorInfo.UpdatedBy = "EDI";
                                        userVendorInfo.UpdatedDate = DateTime.Now;
                                        userVendorInfoS.Add(userVendorInfo);
                                    }
                                    userVendorDA.DeleteUserVendorByVendorID(database, trans, vendorInfo.VendorID, ConstUtils.CONST_GLOBAL_TABLE);
                                    userVendorDA.InsertUserVendorByVendorID(database, trans, userVendorInfoS, ConstUtils.CONST_GLOBAL_TABLE);
                                }
                                #endregion
                            }
                            #endregion

                            #region  alternateSku
                            // Alternate SKU fields are taken trimmed: row[2] product, row[6]
                            // alternate code and row[7] vendor, which together form the lookup key
                            // below.
                            AlternateSkuInfo alternateSkuInfo = new AlternateSkuInfo();
                            alternateSkuInfo.OwnerID = ownerID;
                            alternateSkuInfo.SkuID = row[2].Trim();
                            alternateSkuInfo.AltSkuID = row[6].Trim();
                            alternateSkuInfo.VendorID = row[7].Trim();
                            // The alternate SKU key is owner, product, alternate code and vendor.
                            // A matching row is updated, otherwise one is inserted.
                            if (alternateSkuDA.CheckAlternateSkuIDUnique(database, trans, ownerID, alternateSkuInfo.SkuID, alternateSkuInfo.AltSkuID, alternateSkuInfo.VendorID, whDbPrefix))
                            {
                                alternateSkuInfo = alternateSkuDA.GetAlternateSkuByID(database, trans, ownerID, alternateSkuInfo.SkuID, alternateSkuInfo.AltSkuID, alternateSkuInfo.VendorID, whDbPrefix);
                                // packID and uom hold the existing product's pack, or, for a
                                // product created in this row, the fallback pack read before the
                                // loop.
                                alternateSkuInfo.PackID = packID;
                                alternateSkuInfo.DefaultUomID = uom;
                                alternateSkuInfo.Type = "Vendor";
                                alternateSkuInfo.Udf1 = row[4].Trim();
                                alternateSkuInfo.Udf2 = row[5].Trim();
                                alternateSkuInfo.Udf3 = row[9].Trim();
                                alternateSkuDA.UpdateAlternateSku(database, trans, alternateSkuInfo, new List<string>() { whDbPrefix });
                            }
                            else
                            {
                                // A new alternate SKU gets the same pack, type and UDF1 to UDF3 as
                                // an update would, plus empty UDF4 to UDF10, an active flag and
                                // the EDI stamp.
                                alternateSkuInfo.PackID = packID;
                                alternateSkuInfo.DefaultUomID = uom;
                                alternateSkuInfo.Type = "Vendor";
                                alternateSkuInfo.Udf1 = row[4].Trim();
                                alternateSkuInfo.Udf2 = row[5].Trim();
                                alternateSkuInfo.Udf3 = row[9].Trim();
                                alternateSkuInfo.Udf4 = "";
                                alternateSkuInfo.Udf5 = "";
                                alternateSkuInfo.Udf6 = "";
                                alternateSkuInfo.Udf7 = "";
                                alternateSkuInfo.Udf8 = "";
                                alternateSkuInfo.Udf9 = "";
                                alternateSkuInfo.Udf10 = "";
                                alternateSkuInfo.IsActive = "Y";
                                alternateSkuInfo.CreatedBy = "EDI";
                                alternateSkuInfo.CreatedDate = DateTime.Now;
                                alternateSkuInfo.UpdatedBy = "EDI";
                                alternateSkuInfo.UpdatedDate = DateTime.Now;
                                alternateSkuDA.InsertAlternateSku(database, trans, alternateSkuInfo, new List<string>() { whDbPrefix });
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        // A missing owner in one warehouse is reported, and the other warehouses
                        // are still processed.
                        result += string.Format("仓库:{0},货主:{1}不存在.", whDesc, ownerID);
                    }

                }
                // One commit covers all warehouses. Messages about missing owners do not prevent
                // it, so the warehouses that had the owner keep their changes.
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                // The error text is appended after any owner messages already collected, and
                // everything written by this call, in all warehouses, is rolled back.
                result += string.Format(" Error:{0}", exp.Message);
            }
            finally
            {
                conn.Close();
            }
            // An empty return means every warehouse had the owner and the commit succeeded;
            // otherwise the caller must inspect the text.
            return result;
        }

        /// <summary>
        /// OrderImportByEDI_VeldeZa 发货订单数据同步
        /// </summary>
        /// <returns></returns>
        public string OrderImportByEDI_VeldeZa(List<string> data, string ownerID, string dbLoginID, char splitChar)
        {
            string result = "";
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            AuditDataBLL auditDataBLL = new AuditDataBLL();
            try
            {
                // Only the warehouse whose login matches dbLoginID is used. If there is none,
                // Rows[0] throws and the import returns only the error.
                DataSet whDS = database.ExecuteDataSet(trans, CommandType.Text, string.Format("SELECT WH_DB_ID, WH_DB_NAME, WH_DB_DESC, DB_LOGIN_ID, DB_LOGIN_PASSWD FROM sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N' AND DB_LOGIN_ID = '{0}' ORDER BY WH_DB_ID", (dbLoginID ?? "").Replace("'", "''")));
                // whDesc is used only in the message for a missing owner.
                string whDesc = whDS.Tables[0].Rows[0]["WH_DB_DESC"].ToString();
                string whDbPrefix = whDS.Tables[0].Rows[0]["DB_LOGIN_ID"].ToString() + ".";

                // The owner is checked only in the selected warehouse; when it is missing, no row
                // is parsed and only the message is returned.
                TradePartnerInfo o = ownerDA.GetTradePartnerByID(database, trans, ownerID, whDbPrefix);
                if (o != null)
                {
                    // Line numbers start at 10 and rise by 10 per data row, so three rows get 10,
                    // 20 and 30.
                    int lineID = 10;
                    OrdersInfo orderInfo = new OrdersInfo();
                    // The same list object is attached to orderInfo after every row, so the header
                    // always holds all lines built so far.
                    List<OrderDetailInfo> orderDetailInfoS = new List<OrderDetailInfo>();
                    // The last entry of data is never read here either.
                    for (int i = 0; i < data.Count - 1; i++)
                    {
                        #region sku
                        // Fields by position: 2, 3, 5, 8, 11 and 12 go to line UDF1 to UDF6 (5
                        // also to the external line ID), 4 to the reference number (first row
                        // only), 6 product code, 7 quantity, 9 vendor, 10 lot attribute 08.
                        string[] row = data[i].Split(splitChar);
                        // The order header is filled from the first row only. Every row becomes a
                        // line of this single order, and the reference number comes from row[4] of
                        // that first row.
                        if (i == 0)
                        {
                            // The order number is taken before validation, so it is used up even
                            // if the order is not inserted.
                            orderInfo.OrderID = commonMethod.GenNextNumStr(database, trans, "ORDERS", whDbPrefix);
                            // The owner on the header is copied to every line below, so every line
                            // carries the method's ownerID.
                            orderInfo.OwnerID = ownerID;
                            orderInfo.OrderDate = DateTime.Now;
                            orderInfo.RequestedShipDate = DateTime.Now;
                            orderInfo.ActualShipDate = DateTime.MinValue;
                            orderInfo.DeliveryDate = DateTime.Now;
                            orderInfo.DeliveryDate2 = DateTime.MinValue;
                            orderInfo.Priority = "3";
                            orderInfo.Type = "Standard";
                            orderInfo.OrderGroup = "";
                            orderInfo.OpenQty = 0;
                            orderInfo.Status = "New";
                            orderInfo.ExternOrderID = "";
                            orderInfo.ExternalOrderId2 = "";
                            orderInfo.ReferenceNum = row[4].Trim();
                            orderInfo.TradingPartner = "";
                            orderInfo.ReceiptID = "";
                            orderInfo.ConsigneeID = "";
                            orderInfo.CCompany = "";
                            orderInfo.CAddress = "";
                            orderInfo.CCity = "";
                            orderInfo.CProv = "";
                            orderInfo.CZip = "";
                            orderInfo.CCountry = "";
                            orderInfo.CCountryCode = "";
                            orderInfo.CVat = "";
                            orderInfo.CContact1 = "";
                            orderInfo.CContact2 = "";
                            orderInfo.CEmail1 = "";
                            orderInfo.CEmail2 = "";
                            orderInfo.CPhone1 = "";
                            orderInfo.CPhone2 = "";
                            orderInfo.CFax1 = "";
                            orderInfo.CFax2 = "";
                            orderInfo.BillToID = "";
                            orderInfo.BCompany = "";
                            orderInfo.BAddress = "";
                            orderInfo.BCity = "";
                            orderInfo.BState = "";
                            orderInfo.BZip = "";
                            orderInfo.BCountry = "";
                            orderInfo.BCountryCode = "";
                            orderInfo.BContact1 = "";
                            orderInfo.BContact2 = "";
                            orderInfo.BEmail1 = "";
                            orderInfo.BEmail2 = "";
                            orderInfo.BPhone1 = "";
                            orderInfo.BPhone2 = "";
                            orderInfo.BFax1 = "";
                            orderInfo.BFax2 = "";
                            orderInfo.BVat = "";
                            orderInfo.CarrierID = "";
                            orderInfo.CarrierName = "";
                            orderInfo.CarrierAddress = "";
                            orderInfo.CarrierCity = "";
                            orderInfo.CarrierProv = "";
                            orderInfo.CarrierZip = "";
                            orderInfo.CarrierCountry = "";
                            orderInfo.CarrierCountryCode = "";
                            orderInfo.CarrierPhone = "";
                            orderInfo.DepartureDate = DateTime.Now;
                            orderInfo.TrailerNumber = "";
                            orderInfo.TrailerOwner = "";
                            orderInfo.DriverName = "";
                            orderInfo.ProNumber = "";
                            orderInfo.Door = "";
                            orderInfo.Route = "";
                            orderInfo.Stop = "";
                            orderInfo.Stage = "";
                            orderInfo.TransportationMode = "";
                            orderInfo.TransportationService = "";
                            orderInfo.IncoTerms = "";
                            orderInfo.PaymentTerm = "Cash";
                            orderInfo.ContainerType = "";
                            orderInfo.ContainerQty = 0;
                            orderInfo.LoadID = "";
                            orderInfo.ExternalLoadID = "";
                            orderInfo.CountryOfOrigin = "";
                            orderInfo.CountryDestination = "";
                            orderInfo.DischargePlace = "";
                            orderInfo.DeliveryPlace = "";
                            orderInfo.HandlingType = "";
                            orderInfo.BatchFlag = "N";
                            orderInfo.ShipTogether = "N";
                            orderInfo.SortationLocation = "";
                            orderInfo.OrderBreak = "";
                            orderInfo.EnablePacking = "N";
                            orderInfo.Udf1 = "";
                            orderInfo.Udf2 = "";
                            orderInfo.Udf3 = "";
                            orderInfo.Udf4 = "";
                            orderInfo.Udf5 = "";
                            orderInfo.Udf6 = "";
                            orderInfo.Udf7 = "";
                            orderInfo.Udf8 = "";
                            orderInfo.Udf9 = "";
                            orderInfo.Udf10 = "";
                            orderInfo.BuyerPo = "";
                            orderInfo.OrderValue = 0;
                            orderInfo.IntransitID = "";
                            orderInfo.UpdateSource = "";
                            orderInfo.SplitOrders = "N";
                            orderInfo.ApptStatus = "";
                            orderInfo.Remark = "";
                            orderInfo.Remark2 = "";
                            orderInfo.IsActive = "Y";
                            orderInfo.CreatedBy = "EDI";
                            orderInfo.CreatedDate = DateTime.Now;
                            orderInfo.UpdatedBy = "EDI";
                            orderInfo.UpdatedDate = DateTime.Now;

                        }

                        // One line is built per data row whether or not its product exists, so the
                        // row-number messages line up with the file.
                        OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                        orderDetailInfo.LineID = lineID;
                        orderDetailInfo.ExternOrderID = orderInfo.ExternOrderID;
                        orderDetailInfo.OwnerID = orderInfo.OwnerID;
                        // The product code is trimmed here, and the same trimmed value is used for
                        // the product lookup below.
                        orderDetailInfo.SkuID = row[6].Trim();
                        // The quantity column is trimmed before parsing; blank becomes 0, and text
                        // that is not a decimal throws and rolls back the import.
                        orderDetailInfo.OriginalQty = string.IsNullOrEmpty(row[7].Trim()) ? 0 : decimal.Parse(row[7].Trim());
                        orderDetailInfo.VendorID = row[9].Trim();
                        orderDetailInfo.ExternalLot = "";
                        orderDetailInfo.ProduceDate = DateTime.MinValue;
                        orderDetailInfo.ExpiryDate = DateTime.MinValue;
                        orderDetailInfo.LotAttr01 = "";
                        orderDetailInfo.LotAttr02 = "";
                        orderDetailInfo.LotAttr03 = "";
                        orderDetailInfo.LotAttr04 = "";
                        orderDetailInfo.LotAttr05 = "";
                        orderDetailInfo.LotAttr06 = "";
                        orderDetailInfo.LotAttr07 = "";
                        // Lot attribute 08 on the line carries row[10]; the inventory and shipment
                        // exports group their output by LOT_ATTR08 of the lot attribute table.
                        orderDetailInfo.LotAttr08 = row[10].Trim();
                        orderDetailInfo.LotAttr09 = "";
                        orderDetailInfo.LotAttr10 = "";
                        // Line UDF1 to UDF6 keep file columns 2, 3, 5, 8, 11 and 12, and the
                        // shipment export returns them as OD_UDF1 to OD_UDF6.
                        orderDetailInfo.Udf1 = row[2].Trim();
                        orderDetailInfo.Udf2 = row[3].Trim();
                        orderDetailInfo.Udf3 = row[5].Trim();
                        orderDetailInfo.Udf4 = row[8].Trim();
                        orderDetailInfo.Udf5 = row[11].Trim();
                        orderDetailInfo.Udf6 = row[12].Trim();
                        orderDetailInfo.ExternLineID = row[5].Trim(); //订单项、采购项编码(EDI)
                        orderDetailInfo.AltSkuID = "";
                        orderDetailInfo.OpenQty = 0;
                        orderDetailInfo.ShippedQty = 0;
                        orderDetailInfo.AdjustedQty = 0;
                        orderDetailInfo.PreallocatedQty = 0;
                        orderDetailInfo.AllocatedQty = 0;
                        orderDetailInfo.PickedQty = 0;
                        orderDetailInfo.PickCode = "";
                        orderDetailInfo.LpnID = "";
                        orderDetailInfo.Status = "New";
                        orderDetailInfo.Tax01 = 0;
                        orderDetailInfo.Tax02 = 0;
                        orderDetailInfo.UnitPrice = 0;
                        orderDetailInfo.ExtendedPrice = 0;
                        orderDetailInfo.UpdateSource = "0";
                        orderDetailInfo.QcRequired = "0";
                        orderDetailInfo.QcAutoAdjust = "0";
                        orderDetailInfo.ShipGroup01 = "N";
                        orderDetailInfo.ShipGroup02 = "N";
                        orderDetailInfo.ShipGroup03 = "N";
                        orderDetailInfo.IsSubstitute = 0;
                        orderDetailInfo.OkToSubstitute = 0;
                        orderDetailInfo.Lot = "";
                        orderDetailInfo.EffectiveDate = DateTime.Now;
                        orderDetailInfo.OrigCaseQty = 0;
                        orderDetailInfo.OrigPalletQty = 0;
                        orderDetailInfo.QtyIntransit = 0;
                        orderDetailInfo.WpReleased = "0";
                        orderDetailInfo.MinShipperCent = 0;
                        // These STD values stay on the line only when the product is not found;
                        // when it is found, the block below replaces them.
                        orderDetailInfo.PreallocateRuleID = "STD";
                        orderDetailInfo.AllocateRuleID = "STD";
                        orderDetailInfo.SkuRotation = "STD";
                        // This lookup is called without the transaction, so it reads outside the
                        // open transaction.
                        SkuInfo skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, whDbPrefix);
                        if (skuInfo != null)
                        {
                            // This pack lookup also runs without the transaction. If it returns
                            // null, reading PackUom1 throws and the catch rolls back the whole
                            // import.
                            PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, whDbPrefix);
                            orderDetailInfo.SkuDescr = skuInfo.Descr;
                            orderDetailInfo.PackID = skuInfo.PackID;
                            // The unit of measure is the pack's first unit, and the pack ID is the
                            // product's own pack.
                            orderDetailInfo.UomID = packInfo.PackUom1;
                            orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                            orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                            orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                            orderDetailInfo.CartonGroup = skuInfo.CartonGroup;
                            // Weight and cube are the per-unit values times the ordered quantity.
                            // For example, a gross weight of 1.5 and quantity 4 give 6.
                            orderDetailInfo.ProductWeight = skuInfo.GrossWgt * double.Parse(orderDetailInfo.OriginalQty.ToString());
                            orderDetailInfo.ProductCube = skuInfo.Cube * double.Parse(orderDetailInfo.OriginalQty.ToString());

                            // These re-apply the SKU rules only when they are set. The lines above
                            // have already copied them unconditionally, so an empty rule on the
                            // SKU still replaces "STD".
                            if (!string.IsNullOrEmpty(skuInfo.PreallocateRuleID))
                            {
                                orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                            }
                            if (!string.IsNullOrEmpty(skuInfo.AllocateRuleID))
                            {
                                orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                            }
                            if (!string.IsNullOrEmpty(skuInfo.RotationRuleID))
                            {
                                orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                            }
                        }
                        else
                        {
                            result += string.Format("第{0}行货品{1}不存在!<br />", i + 1, orderDetailInfo.SkuID);
                        }

                        // Line audit fields copy the header's, which were set while the first row
                        // was read.
                        orderDetailInfo.CreatedBy = orderInfo.CreatedBy;
                        orderDetailInfo.CreatedDate = orderInfo.CreatedDate;
                        orderDetailInfo.UpdatedBy = orderInfo.UpdatedBy;
                        orderDetailInfo.UpdatedDate = orderInfo.UpdatedDate;

                        orderDetailInfoS.Add(orderDetailInfo);
                        orderInfo.OrderDetailInfos = orderDetailInfoS;

                        // The counter moves on after each row, including rows whose product was
                        // missing.
                        lineID = lineID + 10;
                        #endregion
                    }

                    // The order is written only if every product was found, a reference number
                    // exists and there is at least one line.
                    if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(orderInfo.OrderID) && !string.IsNullOrEmpty(orderInfo.ReferenceNum) && orderInfo.OrderDetailInfos != null && orderInfo.OrderDetailInfos.Count > 0)
                    {
                        // One order per owner and reference number: if one already exists, the
                        // import is refused and nothing is inserted.
                        string checkSql = string.Format("SELECT ORDER_ID, [STATUS] FROM {0}ORDERS WHERE OWNER_ID = '{1}' AND REFERENCE_NUM = '{2}'", whDbPrefix, (orderInfo.OwnerID ?? "").Replace("'", "''"), orderInfo.ReferenceNum.Replace("'", "''"));
                        // The duplicate check runs inside the open transaction and uses the
                        // reference number with its quotes doubled.
                        DataSet checkDS = database.ExecuteDataSet(trans, CommandType.Text, checkSql);
                        // Any returned row counts as a duplicate, whatever its status.
                        if (checkDS != null && checkDS.Tables.Count > 0 && checkDS.Tables[0].Rows.Count > 0)
                        {
                            result += string.Format("发货订单:货主{0},销售订单号{1}已存在", ownerID, orderInfo.ReferenceNum);
                        }
                        else
                        {
                            ordersDA.InsertOrders(database, trans, orderInfo, whDbPrefix);

                            // Lines get the order number only now, after the header insert,
                            // because OrderID was not copied onto them while they were being
                            // built.
                            foreach (OrderDetailInfo orderDetailInfo in orderDetailInfoS)
                            {
                                orderDetailInfo.OrderID = orderInfo.OrderID;
                                orderDetailDA.InsertOrderDetail(database, trans, orderDetailInfo, whDbPrefix);
                            }
                        }
                    }

                }
                else
                {
                    result += string.Format("仓库:{0},货主:{1}不存在.", whDesc, ownerID);
                }
                // Committed even when the order was refused, so the generated order number is used
                // up.
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                // The error is appended to any messages collected before it, and every insert and
                // number drawn in this call is rolled back.
                result += string.Format(" Error:{0}", exp.Message);
            }
            finally
            {
                conn.Close();
            }
            // An empty return means the owner existed, every product was found and the order was
            // inserted or had nothing to insert.
            return result;
        }

        /// <summary>
        /// InvExportByEDI_VeldeZa 库存数据导出
        /// </summary>
        /// <param name="ownerID"></param>
        /// <param name="dbLoginID"></param>
        /// <returns></returns>
        public DataSet InvExportByEDI_VeldeZa(string ownerID, string dbLoginID)
        {
            // The SQL uses @_@ as a table-prefix placeholder and @OWNER_ID, inside quotes, as the
            // owner placeholder. Both are replaced as plain text further down, not bound as SQL
            // parameters.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" SELECT il.OWNER_ID, il.SKU_ID, la.VENDOR_ID, la.LOT_ATTR08,  ");
            // Available quantity is on-hand minus preallocated, allocated, picked and on-hold. For
            // example, 100 − 5 − 10 − 0 − 20 = 65. HOLD_QTY is the sum of those four: 35.
            sbSql.Append("   SUM(il.QTY - il.PREALLOCATED_QTY - il.ALLOCATED_QTY - il.PICKED_QTY - il.ONHOLD_QTY) AS QTY, ");
            sbSql.Append("   SUM(il.PREALLOCATED_QTY + il.ALLOCATED_QTY + il.PICKED_QTY + il.ONHOLD_QTY) AS HOLD_QTY ");
            // Each INV_LOT row is joined to LOT_ATTRIBUTE on owner, product and lot to obtain the
            // vendor and lot attributes 08 and 09.
            sbSql.Append(" FROM @_@INV_LOT il ");
            sbSql.Append("   LEFT JOIN @_@LOT_ATTRIBUTE la ON la.OWNER_ID = il.OWNER_ID AND la.SKU_ID = il.SKU_ID AND la.LOT = il.LOT ");
            // Filtering on la.LOT_ATTR09 removes lots with no attribute row, so the left join acts
            // as an inner join.
            sbSql.Append(" WHERE la.LOT_ATTR09 = 'OK' AND il.OWNER_ID = '@OWNER_ID' ");
            // One output row per owner, product, vendor and lot attribute 08, summing every
            // INV_LOT row that falls into that group.
            sbSql.Append(" GROUP BY il.OWNER_ID, il.SKU_ID, la.VENDOR_ID, la.LOT_ATTR08 ");
            // Quotes are doubled in the owner ID before it goes into the SQL text. The prefix
            // comes only from the configuration table through GetWhDbPrefix.
            string strSql = sbSql.Replace("@_@", GetWhDbPrefix(dbLoginID)).Replace("@OWNER_ID", (ownerID ?? "").Replace("'", "''")).ToString();
            // DBHelper runs outside any transaction. GetWhDbPrefix has already been called while
            // building strSql, so an unknown login throws ArgumentException before any inventory
            // query runs.
            return DBHelper.ExecuteDataSet(CommandType.Text, strSql);
        }

        /// <summary>
        /// ShipmentExportByEDI_VeldeZa 发货单据导出
        /// </summary>
        /// <param name="ownerID"></param>
        /// <param name="dbLoginID"></param>
        /// <returns></returns>
        public DataSet ShipmentExportByEDI_VeldeZa(string ownerID, string dbLoginID)
        {
            // QTY is the picked quantity from PICK_DETAIL, summed per order, line UDF values,
            // product, vendor and lot attribute 08.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" SELECT o.ORDER_ID, o.REFERENCE_NUM, od.UDF1 AS OD_UDF1, od.UDF2 AS OD_UDF2, od.UDF3 AS OD_UDF3, od.UDF4 AS OD_UDF4, od.UDF5 AS OD_UDF5, od.UDF6 AS OD_UDF6, pd.SKU_ID, la.VENDOR_ID, la.LOT_ATTR08, SUM(pd.QTY) AS QTY ");
            sbSql.Append(" FROM @_@PICK_DETAIL pd  ");
            // Pick rows reach their order line through order ID and line number. The LEFT JOINs
            // keep pick rows without a matching line, but the WHERE on o columns drops pick rows
            // whose order is not found.
            sbSql.Append("   LEFT JOIN @_@ORDER_DETAIL od ON pd.ORDER_ID = od.ORDER_ID AND pd.ORDER_LINE_ID = od.LINE_ID ");
            sbSql.Append("   LEFT JOIN @_@ORDERS o ON o.ORDER_ID = pd.ORDER_ID ");
            sbSql.Append("   LEFT JOIN @_@LOT_ATTRIBUTE la ON pd.OWNER_ID = la.OWNER_ID AND pd.SKU_ID = la.SKU_ID AND pd.LOT = la.LOT ");
            // Exports only shipped or closed orders created by the EDI import and not yet flagged
            // as synchronised. Flag them with UpdateOrdersEdiFlag once they have been sent.
            sbSql.Append(" WHERE o.[STATUS] IN ('Shipped','Closed') AND o.EDI_SYNC_FLG <> 'Y' AND o.CREATED_BY = 'EDI' AND o.OWNER_ID = '@OWNER_ID' ");
            // Grouping by all six line UDFs keeps separate rows for lines with different file
            // values, even when product, vendor and lot attribute 08 are the same.
            sbSql.Append(" GROUP BY o.ORDER_ID, o.REFERENCE_NUM, od.UDF1, od.UDF2, od.UDF3, od.UDF4, od.UDF5, od.UDF6, pd.SKU_ID, la.VENDOR_ID, la.LOT_ATTR08 ");
            // Rows are ordered by reference number and then by od.UDF3, which holds the order item
            // code (row[5]) from the file.
            sbSql.Append(" ORDER BY o.REFERENCE_NUM, od.UDF3 ");
            // Placeholders are filled exactly as in the inventory export, with the prefix resolved
            // through GetWhDbPrefix.
            string strSql = sbSql.Replace("@_@", GetWhDbPrefix(dbLoginID)).Replace("@OWNER_ID", (ownerID ?? "").Replace("'", "''")).ToString();
            // The result covers every matching order at once. The caller passes the ORDER_ID
            // values it sent to UpdateOrdersEdiFlag so that they are not exported again.
            return DBHelper.ExecuteDataSet(CommandType.Text, strSql);
        }

        /// <summary>
        /// Shared by both exports and UpdateOrdersEdiFlag. It reads DB_CONFIG through DBHelper
        /// without a transaction and returns the stored login, so the prefix text always comes from
        /// the table rather than from the argument.
        /// </summary>
        private static string GetWhDbPrefix(string dbLoginID)
        {
            // The login is accepted only if it exists in DB_CONFIG as a non-global database;
            // anything else throws ArgumentException. The returned value ends with "." so it can
            // be placed directly before table names.
            DataSet ds = DBHelper.ExecuteDataSet(CommandType.Text, string.Format("SELECT DB_LOGIN_ID FROM sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N' AND DB_LOGIN_ID = '{0}'", (dbLoginID ?? "").Replace("'", "''")));
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                throw new ArgumentException("Unknown warehouse login.", "dbLoginID");
            return ds.Tables[0].Rows[0]["DB_LOGIN_ID"].ToString() + ".";
        }

        /// <summary>
        /// UpdateOrdersEdiFlag 发货单更新EDI标识
        /// </summary>
        /// <param name="orderIDs"></param>
        /// <returns></returns>
        public int UpdateOrdersEdiFlag(List<string> orderIDs, string ownerID, string dbLoginID)
        {
            // Builds a quoted, comma-separated list. For "A" and "B'C" the loop gives 'A','B''C',
            // with a trailing comma that the next step removes.
            string orderIdArray = "";
            foreach (string orderID in orderIDs)
                orderIdArray += "'" + (orderID ?? "").Replace("'", "''") + "',";

            // Removes the trailing comma. An empty list leaves an empty string here, and
            // Substring(0, -1) throws ArgumentOutOfRangeException.
            orderIdArray = orderIdArray.Substring(0, orderIdArray.Length - 1);
            // Marks all the given orders in one statement. The owner ID is not used in the filter,
            // so orders are matched by ID only.
            string strSql = string.Format("UPDATE {0}ORDERS SET EDI_SYNC_FLG = 'Y' WHERE ORDER_ID IN ({1})", GetWhDbPrefix(dbLoginID), orderIdArray);

            // Runs through DBHelper outside any transaction and returns the number of rows the
            // update reported; IDs that match no order are not reported separately.
            return DBHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }

        /// <summary>
        /// Builds receipts from tab-separated lines. Each run of consecutive lines with the same
        /// external number becomes one receipt, and the owner, vendor, products and existing
        /// external numbers are checked. Receipts, lines and audit rows are inserted only when no
        /// message was produced.
        /// </summary>
        public string ASNImportByEDI_VELRERA(List<string> data, string ownerID,string vendorID)
        {
            // Messages are joined with HTML line breaks and numbered by the 1-based position of
            // the line in data.
            string result = "";
            string rowStr = "";
            string sdata = "";
            // Holds row[1] of the last processed line and starts empty, so the first line with a
            // non-empty external number opens the first receipt.
            string externReceiptNum = "";
            string receiptID = "";
            // The first database in dataBaseID is used as the table prefix for every lookup and
            // insert. The list must be set, so this object has to come from a constructor that
            // found a warehouse. pubParasInfo is also read below for the user ID, so only the
            // PubParasInfo constructor supplies everything this method needs.
            string dbLoginID = this.dataBaseID[0];
            int receiptDetailID = 10;
            // receiptInfos queues finished receipts; receiptInfo and receiptDetailInfoS are the
            // receipt and line list currently being built.
            List<ReceiptInfo> receiptInfos = new List<ReceiptInfo>();
            ReceiptInfo receiptInfo = new ReceiptInfo();
            List<ReceiptDetailInfo> receiptDetailInfoS = new List<ReceiptDetailInfo>();
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            // Writes one audit row for every inserted receipt and line, on the same transaction as
            // the inserts.
            AuditDataBLL auditDataBLL = new AuditDataBLL();

            try
            {
                // A missing owner or vendor is only recorded as a message; the rows are still
                // parsed so that every problem is reported in one pass.
                TradePartnerInfo  tradPartner=ownerDA.GetTradePartnerByID(database,trans,ownerID,dataBaseID[0]);
                if(tradPartner== null)
                     result += string.Format("货主{0}不存在!<br />", ownerID);

                VendorInfo vendorInfo = vendorDA.GetVendorByID(database, trans, vendorID, dataBaseID[0]);
                if (vendorInfo == null)
                    result += string.Format("供应商{0}不存在!<br />", vendorID);
     

                for (int i = 0; i < data.Count; i++)
                {
                    // Spaces are removed from the whole line, not only trimmed, so a space inside
                    // a product code also disappears before the row is split and compared; product
                    // names are read from the original line.
                    rowStr = data[i].Replace(" ", "");
                    // Only the immediately preceding line is checked, case-insensitively, so a
                    // repeated line is skipped only when it is directly adjacent. For example
                    // "A\tB" followed by "a\tb" counts as one row, but A, C, A keeps both A rows.
                    if (string.Compare(sdata, rowStr, true) == 0)
                        continue;
                    else
                    { sdata = rowStr; }
                    // Because sdata was updated first, a blank line also resets the duplicate
                    // check. For A, blank, A, the second A is compared with an empty string and
                    // kept.
                    if (string.IsNullOrEmpty(rowStr))
                        continue;
                    // Removing spaces leaves the tabs in place, so row and rawRow have the same
                    // fields at the same positions. Fields: 0 receipt type, 1 external number, 4
                    // batch, 8 product, 9 and 10 names, 12 quantity, 15 receipt UDF1.
                    string[] row = rowStr.Split('\t');
                    // rawRow keeps the original spacing and is used only for the two product
                    // names, so their inner spaces survive.
                    string[] rawRow = data[i].Split('\t');
                    #region receipt
                    // Lines are grouped by row[1], and a new receipt starts whenever this value
                    // changes from the previous data line. Lines for one external number must
                    // therefore be consecutive; if the same number appears again later, a second
                    // receipt is started for it.
                    if (externReceiptNum != row[1])
                    { 
                        // The check for an existing receipt only reports a problem; the receipt is
                        // still built, so the later checks on the other rows can add their
                        // messages too.
                        ReceiptInfo checkReceipt = receiptDA.GetReceiptByExternalID(database, trans, row[1], dataBaseID[0],pubParasInfo);
                        if (checkReceipt != null)
                            result += string.Format("第{0}行外部订单号{1}已存在!<br />", i + 1, row[1]);

                        // The receipt built so far is queued only once it has a ReceiptID. The
                        // empty ReceiptInfo created before the loop never has one, so it is never
                        // queued.
                        if (receiptInfo != null && !string.IsNullOrEmpty(receiptInfo.ReceiptID))
                        {
                            receiptInfos.Add(receiptInfo);
                            // receiptID remembers the last receipt that was queued, so the check
                            // after the loop can tell whether the receipt still in progress has
                            // already been added.
                            receiptID = receiptInfo.ReceiptID;
                          
                        }

                        // A new receipt starts its own line list and restarts line numbering at
                        // 10.
                        receiptInfo = new ReceiptInfo();
                        receiptDetailInfoS = new List<ReceiptDetailInfo>();
                        receiptDetailID = 10;
                        // A new number is taken inside the transaction for each external receipt
                        // number, including ones that are later rejected.
                        receiptInfo.ReceiptID = commonMethod.GenNextNumStr(database, trans, "RECEIPT", dataBaseID[0]);
                        // The receipt type is row[0] with its spaces removed, as for every field
                        // taken from row.
                        receiptInfo.ReceiptType = row[0];
                        receiptInfo.OwnerID = ownerID;
                        receiptInfo.PoID = "";
                        receiptInfo.ExternalReceiptID = row[1];
                        receiptInfo.PackingSlipNumber = "";
                        receiptInfo.Rma = "";
                        receiptInfo.ReceiptDate = DateTime.Now;
                        receiptInfo.ExpectedReceiptDate = DateTime.Now;
                        receiptInfo.ClosedDate = DateTime.MinValue;
                        receiptInfo.OpenQty = 0;
                        receiptInfo.Status = "New";
                        receiptInfo.ExternalReceiptId2 = "";
                        receiptInfo.WarehouseRef = "";
                        receiptInfo.ArrivalDate = DateTime.Today;
                        receiptInfo.AdviceNumber = "";
                        receiptInfo.AdviceDate = DateTime.MinValue;
                        receiptInfo.TransportationMode = "LTL";
                        // If the vendor is unknown, the vendor fields on the receipt stay unset.
                        // Import then stops anyway because result is no longer empty.
                        if (vendorInfo != null)
                        {
                            receiptInfo.VendorID = vendorInfo.VendorID;
                            receiptInfo.VendorName = vendorInfo.Company;
                            receiptInfo.VendorAddress = vendorInfo.Address;
                            receiptInfo.VendorCity = vendorInfo.City;
                            receiptInfo.VendorProv = vendorInfo.State;
                            receiptInfo.VendorZip = vendorInfo.Zip;
                            receiptInfo.VendorCountry = vendorInfo.Country;
                            receiptInfo.VendorContact = vendorInfo.Contact1;
                            receiptInfo.VendorFax = vendorInfo.Fax1;
                            receiptInfo.VendorPhone = vendorInfo.Phone1;
                            receiptInfo.VendorEmail = vendorInfo.Email1;
                        }
                        receiptInfo.VendorRef = "";
                        receiptInfo.CarrierID = "";
                        receiptInfo.CarrierName = "";
                        receiptInfo.CarrierAddress = "";
                        receiptInfo.CarrierCity = "";
                        receiptInfo.CarrierProv = "";
                        receiptInfo.CarrierZip = "";
                        receiptInfo.CarrierCountry = "";
                        receiptInfo.CarrierContact = "";
                        receiptInfo.CarrierPhone = "";
                        receiptInfo.CarrierFax = "";
                        receiptInfo.CarrierEmail = "";
                        receiptInfo.CarrierRef = "";
                        receiptInfo.DriverName = "";
                        receiptInfo.TrailerNumber = "";
                        receiptInfo.TrailerOwner = "";
                        receiptInfo.SrcCountry = "";
                        receiptInfo.DestCountry = "";
                        receiptInfo.VehicleNumber = "";
                        receiptInfo.VehicleDate = DateTime.MinValue;
                        receiptInfo.PlaceOfLoading = "";
                        receiptInfo.PlaceOfDischarge = "";
                        receiptInfo.PlaceOfDelivery = "";
                        // Incoterms and payment term are fixed values on every imported receipt;
                        // the file does not set them.
                        receiptInfo.IncoTerms = "CFR";
                        receiptInfo.PaymentTerm = "Cash";
                        receiptInfo.ContainerRef = "";
                        receiptInfo.ContainerType = "";
                        receiptInfo.ContainerQty = 0;
                        // UDF1 is taken from row[15] of the first line of the group; later lines
                        // of the same receipt do not change it.
                        receiptInfo.Udf1 = row[15];
                        receiptInfo.Udf2 = "";
                        receiptInfo.Udf3 = "";
                        receiptInfo.Udf4 = "";
                        receiptInfo.Udf5 = "";
                        receiptInfo.Udf6 = "";
                        receiptInfo.Udf7 = "";
                        receiptInfo.Udf8 = "";
                        receiptInfo.Udf9 = "";
                        receiptInfo.Udf10 = "";
                        receiptInfo.AllowAutoReceipt = "";
                        receiptInfo.TrackInventoryBy = "";
                        receiptInfo.LottableMatchRequired = "N";
                        receiptInfo.IsPalletized = "N";
                        receiptInfo.Remark = "";
                        // Imported receipts are created inactive ("N"), unlike orders, which are
                        // created active.
                        receiptInfo.IsActive = "N";
                        receiptInfo.CreatedBy = this.pubParasInfo.UserID;
                        receiptInfo.CreatedDate = DateTime.Now;
                        receiptInfo.UpdatedBy = this.pubParasInfo.UserID;
                        receiptInfo.UpdatedDate = DateTime.Now;
                        receiptInfo.CoreReleaseID = "";
                        receiptInfo.IsDeclartion = "N";
                        receiptInfo.ShipName = "";
                        receiptInfo.Voyage = "";
                        receiptInfo.DestinationPort = "";
                        receiptInfo.DeparturePort = "";
                        receiptInfo.DeclarationsType = "";
                        receiptInfo.WorkOrder = "";
                        receiptInfo.SAPAuthentication = "";

                    }
                    #endregion

                    #region detail
                 
                    // Updated on every line, so the next line's group test compares with this
                    // line's external number.
                    externReceiptNum = row[1];
                    // The product code and batch come from the space-stripped row, so product
                    // codes are compared without any spaces.
                    string skuNo = row[8];
                    string skuName =rawRow[10].Trim();
                    string skuEnName= rawRow[9].Trim();
                    // An empty quantity is treated as 0; any other text that is not a decimal
                    // throws, and the catch below rolls back the whole import.
                    decimal recvQty = string.IsNullOrEmpty(row[12]) ? 0 : decimal.Parse(row[12]);
                    string batch = row[4];
                 
                    ReceiptDetailInfo receiptDetailInfo = new ReceiptDetailInfo();
                    // The line takes the receipt's number directly, because that number was drawn
                    // when the group started.
                    receiptDetailInfo.ReceiptID = receiptInfo.ReceiptID;
                    receiptDetailInfo.ReceiptLineID = receiptDetailID;
                    receiptDetailInfo.ExternReceiptID = receiptInfo.ExternalReceiptID;
                    // The external line number is the generated line number as text: "10", "20",
                    // and so on.
                    receiptDetailInfo.ExternLineID = receiptDetailID.ToString();
                    receiptDetailInfo.OwnerID = ownerID;
                    receiptDetailInfo.PoID = "";
                    receiptDetailInfo.PoLineID = 0;
                    receiptDetailInfo.TariffID = "";
                    receiptDetailInfo.SkuID = skuNo;
                    receiptDetailInfo.SkuDescr = skuName;
                    receiptDetailInfo.LpnID = "";
                    receiptDetailInfo.CaseID = "";
                    receiptDetailInfo.Status = "New";
                    receiptDetailInfo.ReceivedDate = DateTime.Now;
                    // The file quantity becomes the expected quantity; received, adjusted and
                    // rejected quantities start at 0.
                    receiptDetailInfo.ExpectedQty = recvQty;
                    receiptDetailInfo.AdjustedQty = 0;
                    receiptDetailInfo.ReceivedQty = 0;
                    receiptDetailInfo.RejectedQty = 0;
                    receiptDetailInfo.ToLoc = "";
                    receiptDetailInfo.ToLot = "";
                    receiptDetailInfo.ToLpnID = "";
                    // Every imported line is given condition code OK.
                    receiptDetailInfo.ConditionCode = "OK";
                    receiptDetailInfo.LotAttr01 = "";
                    receiptDetailInfo.LotAttr02 = "";
                    receiptDetailInfo.LotAttr03 = "";
                    receiptDetailInfo.LotAttr04 = "";
                    receiptDetailInfo.LotAttr05 = "";
                    // The batch from the file goes into lot attribute 06. Attribute 09 is set to
                    // "OK" so that the stock is available to the inventory export, which only
                    // counts lots marked OK.
                    receiptDetailInfo.LotAttr06 = batch;
                    receiptDetailInfo.LotAttr07 = "";
                    receiptDetailInfo.LotAttr08 = "";
                    receiptDetailInfo.LotAttr09 = "OK";
                    receiptDetailInfo.LotAttr10 = "";
                    receiptDetailInfo.ProduceDate = DateTime.MinValue;
                    receiptDetailInfo.ExpiryDate = DateTime.MinValue;
                    receiptDetailInfo.ReceiptDate = DateTime.Now;
                    receiptDetailInfo.ExternalLot = "";
                    receiptDetailInfo.EffectiveDate = DateTime.Now;
                    receiptDetailInfo.ReasonCode = "";
                    receiptDetailInfo.PalletID = "";
                    receiptDetailInfo.QcRequired = "N";
                    receiptDetailInfo.QcInspectedQty = 0;
                    receiptDetailInfo.QcRejectedQty = 0;
                    receiptDetailInfo.QcAutoAdjust = "N";
                    // The line's vendor copies the receipt's, which stays unset when the vendor
                    // lookup returned null.
                    receiptDetailInfo.VendorID = receiptInfo.VendorID;
                    receiptDetailInfo.VendorName = receiptInfo.VendorName;
                    receiptDetailInfo.DeclarationQty = 0;
                    receiptDetailInfo.CreatedBy = receiptInfo.CreatedBy;
                    receiptDetailInfo.CreatedDate = receiptInfo.CreatedDate;
                    receiptDetailInfo.UpdatedBy = receiptInfo.UpdatedBy;
                    receiptDetailInfo.UpdatedDate = receiptInfo.UpdatedDate;
                    // The lot is built from the line's values as they stand at this point, so any
                    // later change to the LotAttr fields does not reach ReceiptLot.
                    ReceiptLotInfo receiptLot = new ReceiptLotInfo(receiptDetailInfo.LotAttr01, receiptDetailInfo.LotAttr02,
                        receiptDetailInfo.LotAttr03, receiptDetailInfo.LotAttr04, receiptDetailInfo.LotAttr05, receiptDetailInfo.LotAttr06,
                        receiptDetailInfo.LotAttr07, receiptDetailInfo.LotAttr08, receiptDetailInfo.LotAttr09, receiptDetailInfo.LotAttr10, receiptDetailInfo.ProduceDate,
                        receiptDetailInfo.ExpiryDate, receiptDetailInfo.ReceiptDate, receiptDetailInfo.ExternalLot, receiptDetailInfo.VendorID);
                    receiptDetailInfo.ReceiptLot = receiptLot;
                    // The product is read in the first database inside the transaction. A missing
                    // product only adds a message, and the line keeps its defaults.
                    SkuInfo skuInfo = skuDA.GetSkuByID(database, trans, ownerID, skuNo, dataBaseID[0]);
                    if (skuInfo != null)
                    {
                        // The product's Chinese and English descriptions are overwritten from the
                        // file whenever either one differs. This is written to every database in
                        // dataBaseID, not just the first.
                        if (skuInfo.Descr != skuName || skuInfo.Descr2 != skuEnName)
                        {
                            skuInfo.Descr = skuName;
                            skuInfo.Descr2 = skuEnName;
                            skuInfo.UpdatedBy = receiptInfo.UpdatedBy;
                            skuInfo.UpdatedDate = receiptInfo.UpdatedDate;
                            skuDA.UpdateSku(database, trans, skuInfo, dataBaseID);
                        }

                        // Only the first alternate SKU of the product is copied onto the line.
                        if (skuInfo.AlternateSkuInfos != null && skuInfo.AlternateSkuInfos.Count > 0)
                            receiptDetailInfo.AltSkuID = skuInfo.AlternateSkuInfos[0].AltSkuID;
                        else
                            receiptDetailInfo.AltSkuID = "";
                        // Dimensions and weights are copied per unit from the product and are not
                        // multiplied by the quantity on receipt lines.
                        receiptDetailInfo.Length = skuInfo.Length;
                        receiptDetailInfo.Width = skuInfo.Width;
                        receiptDetailInfo.Height = skuInfo.Height;
                        receiptDetailInfo.Cube = skuInfo.Cube;
                        receiptDetailInfo.GrossWgt = skuInfo.GrossWgt;
                        receiptDetailInfo.NetWgt = skuInfo.NetWgt;
                        // The cost price is cast to float for the unit price. The extended price
                        // below is computed in decimal first.
                        receiptDetailInfo.UnitPrice = (float)skuInfo.CostPrice;
                        // The extended price is cost price times the expected quantity. For
                        // example, 2.5 × 4 = 10. It is worked out in decimal and only then
                        // converted to float.
                        receiptDetailInfo.ExtendedPrice = (float)(skuInfo.CostPrice * recvQty);


                        // Assumes the product's pack exists; a null pack throws and rolls back the
                        // import.
                        PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, dataBaseID[0]);
                        receiptDetailInfo.UomID = packInfo.PackUom1;
                        receiptDetailInfo.PackID = packInfo.PackID;
                        // The pack's quantities are cast to decimal for the line, and the two
                        // other units are copied as they are.
                        receiptDetailInfo.InnerPack = (decimal)packInfo.InnerPack;
                        receiptDetailInfo.CaseCnt = (decimal)packInfo.CaseCnt;
                        receiptDetailInfo.Pallet = (decimal)packInfo.Pallet;
                        receiptDetailInfo.OtherUnit1 = packInfo.OtherUnit1;
                        receiptDetailInfo.OtherUnit2 = packInfo.OtherUnit2;
                    }
                    else
                    {
                        result += string.Format("第{0}行货品{1}不存在!<br />", i + 1, skuNo);

                    }

                    // The line is kept even when its product was missing, so line numbers stay in
                    // file order.
                    receiptDetailInfoS.Add(receiptDetailInfo);
                    receiptInfo.ReceiptDetailInfos = receiptDetailInfoS;
                    // With three lines the receipt uses 10, 20 and 30, and the next receipt starts
                    // again at 10.
                    receiptDetailID = receiptDetailID + 10;
                    #endregion
                }
                // Queues the receipt still being built when the loop ends. If no data row was
                // read, receiptInfo is the initial empty object and receiptID is also empty, so
                // both IDs match (both null) and nothing is added.
                if (receiptID != receiptInfo.ReceiptID)
                {
                    receiptInfos.Add(receiptInfo);  
                }
                // Nothing is written unless every row passed its checks. Any message in result,
                // such as an unknown owner, vendor or product, or an existing external number,
                // skips every insert, while the product description updates made above stay in the
                // transaction that is committed.
                if (string.IsNullOrEmpty(result) && receiptInfos.Count>0)
                {
                    // Receipts are inserted in file order. Each header is followed by its audit
                    // row, and then each of its lines with its own audit row.
                    for (int i = 0; i < receiptInfos.Count; i++)
                    {
                        receiptDA.InsertReceipt(database, trans, receiptInfos[i], dataBaseID[0]);
                        // The audit call gets null as the first record and the inserted receipt as
                        // the second, together with AuditAction.Insert, the current user and the
                        // RECEIPT table name.
                        auditDataBLL.InsertAuditData<ReceiptInfo>(database, trans, null, receiptInfos[i], AuditAction.Insert, this.pubParasInfo.UserID, "RECEIPT", dataBaseID[0]);

                        // Lines are written only after their header, so each line's ReceiptID
                        // already exists in RECEIPT when it is inserted.
                        if (receiptInfos[i].ReceiptDetailInfos != null && receiptInfos[i].ReceiptDetailInfos.Count > 0)
                        {
                            for (int j = 0; j < receiptInfos[i].ReceiptDetailInfos.Count; j++)
                            {
                                receiptDetailDA.InsertReceiptDetail(database, trans, receiptInfos[i].ReceiptDetailInfos[j], dataBaseID[0]);
                                auditDataBLL.InsertAuditData<ReceiptDetailInfo>(database, trans, null, receiptInfos[i].ReceiptDetailInfos[j], AuditAction.Insert, this.pubParasInfo.UserID, "RECEIPT_DETAIL", dataBaseID[0]);
                            }
                        }
                    }
                }
             
                // The commit also covers validation failures, so SKU description updates and
                // generated receipt numbers are kept even when no receipt is inserted.
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                // The error is appended after any validation messages, and every change made in
                // this call is undone, including the product description updates.
                result += string.Format(" Error:{0}", exp.Message);
            }
            finally
            {
                conn.Close();
            }
            // An empty return means no message was produced and the commit succeeded; otherwise
            // the caller gets the collected messages, possibly followed by the error text.
            return result;
        }



        /// <summary>
        /// Builds sales orders from tab-separated lines the same way the receipt import builds
        /// receipts. Consecutive lines with one external order number form one order, and each
        /// group is checked against the customer, existing orders and products. Orders, lines and
        /// audit rows are inserted only when no message was produced.
        /// </summary>
        public string OrderImportByEDI_VELRERA(List<string> data, string ownerID)
        {
            string result = "";
            string rowStr = "";
            string sdata = "";
            string externOrderNum = "";
            string orderID = "";
            string dbLoginID = this.dataBaseID[0];
            // Line numbers restart at 10 for each order and rise by 10 per line.
            int orderDetailID = 10;
            List<OrdersInfo> ordersInfos = new List<OrdersInfo>();
            OrdersInfo orderInfo = new OrdersInfo();
            List<OrderDetailInfo> orderDetailInfoS = new List<OrderDetailInfo>();
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            AuditDataBLL auditDataBLL = new AuditDataBLL();

            try
            {
                // Only the owner is checked up front. The customer is checked once per order group
                // below, using row[5].
                TradePartnerInfo tradPartner = ownerDA.GetTradePartnerByID(database, trans, ownerID, dataBaseID[0]);
                if (tradPartner == null)
                    result += string.Format("货主{0}不存在!<br />", ownerID);
             

                // Each line is stripped of spaces and compared with the one before, exactly as in
                // the receipt import, so adjacent duplicates and blank lines are skipped.
                for (int i = 0; i < data.Count; i++)
                {
                    rowStr = data[i].Replace(" ", ""); 
                    if (string.Compare(sdata, rowStr, true) == 0)
                        continue;
                    else
                    { sdata = rowStr; }
                    if (string.IsNullOrEmpty(rowStr))
                        continue;
                    // Fields: 1 external order number, 5 customer ID, 8 product, 12 quantity and
                    // 15 order UDF1 from the stripped row; 6 company and 9 and 10 product names
                    // from rawRow with their spacing kept.
                    string[] row = rowStr.Split('\t');
                    string[] rawRow = data[i].Split('\t');
                    #region orders
                    // Same grouping rule as for receipts: consecutive lines with the same row[1]
                    // become one order, and a new order starts whenever row[1] changes.
                    if (externOrderNum != row[1])
                    {
                        // The existing-order lookup runs once per group, and a match only adds a
                        // message so that the other rows are still checked.
                        OrdersInfo checkReceipt = ordersDA.GetOrdersByExternalID(database, trans, row[1], dataBaseID[0],pubParasInfo);
                        if (checkReceipt != null)
                            result += string.Format("第{0}行外部订单号{1}已存在!<br />", i + 1, row[1]);

                        // The previous order is queued once it has an OrderID, and orderID records
                        // it for the test after the loop.
                        if (orderInfo != null && !string.IsNullOrEmpty(orderInfo.OrderID))
                        {
                            ordersInfos.Add(orderInfo);
                            orderID = orderInfo.OrderID;
                        }
                        // Each order starts a fresh line list with numbering from 10.
                        orderInfo = new OrdersInfo();
                        orderDetailInfoS = new List<OrderDetailInfo>();
                        orderDetailID = 10;
                     
                        // The customer is looked up once per order. If the company name in the
                        // file differs, it is saved to the customer in every database in
                        // dataBaseID before the order is validated.
                        CustomerInfo customerInfo = customerDA.GetCustomerByID(database, trans, row[5], dataBaseID[0],pubParasInfo);
                        if (customerInfo == null)
                        {
                            result += string.Format("客户{0}不存在!<br />", row[5]);
                        }
                        else
                        {
                            // The comparison uses the company name as written in the file, with
                            // only its ends trimmed.
                            if (rawRow[6].Trim() != customerInfo.Company)
                            {
                                customerInfo.Company = rawRow[6].Trim();
                                customerDA.UpdateCustomer(database, trans, customerInfo, dataBaseID);
                            }
                        }

                        // A new order number is taken for each external order, even if the order
                        // is later rejected.
                        orderInfo.OrderID = commonMethod.GenNextNumStr(database, trans, "ORDERS", dataBaseID[0]);
                        orderInfo.OwnerID = ownerID;
                        orderInfo.OrderDate = DateTime.Now;
                        orderInfo.RequestedShipDate = DateTime.Now;
                        orderInfo.ActualShipDate = DateTime.MinValue;
                        orderInfo.DeliveryDate = DateTime.Now;
                        orderInfo.DeliveryDate2 = DateTime.MinValue;
                        orderInfo.Priority = "3";
                        orderInfo.Type = "Standard";
                        orderInfo.OrderGroup = "";
                        orderInfo.OpenQty = 0;
                        orderInfo.Status = "New";
                        // The external number is kept on the header and copied to every line of
                        // the order.
                        orderInfo.ExternOrderID = row[1];
                        orderInfo.ExternalOrderId2 = "";
                        orderInfo.ReferenceNum = "";
                        orderInfo.TradingPartner = "";
                        orderInfo.ReceiptID = "";
                        // The consignee fields come from the customer when it was found, and are
                        // otherwise empty; the missing customer has already added a message, so
                        // the order will not be inserted.
                        if (customerInfo != null)
                        {
                            orderInfo.ConsigneeID = customerInfo.CustomerID;
                            orderInfo.CCompany = customerInfo.Company;
                            orderInfo.CAddress = customerInfo.Address;
                            orderInfo.CCity = customerInfo.City;
                            orderInfo.CProv = customerInfo.State;
                            orderInfo.CZip = customerInfo.Zip;
                            orderInfo.CCountry = customerInfo.Country;
                            orderInfo.CCountryCode = customerInfo.CountryCode;
                            orderInfo.CVat = customerInfo.Vat;
                            orderInfo.CContact1 = customerInfo.Contact1;
                            orderInfo.CContact2 = customerInfo.Contact2;
                            orderInfo.CEmail1 = customerInfo.Email1;
                            orderInfo.CEmail2 = customerInfo.Email2;
                            orderInfo.CPhone1 = customerInfo.Phone1;
                            orderInfo.CPhone2 = customerInfo.Phone2;
                            orderInfo.CFax1 = customerInfo.Fax1;
                            orderInfo.CFax2 = customerInfo.Fax2;
                        }
                        else
                        {
                            orderInfo.ConsigneeID = "";
                            orderInfo.CCompany = "";
                            orderInfo.CAddress = "";
                            orderInfo.CCity = "";
                            orderInfo.CProv = "";
                            orderInfo.CZip = "";
                            orderInfo.CCountry = "";
                            orderInfo.CCountryCode = "";
                            orderInfo.CVat = "";
                            orderInfo.CContact1 = "";
                            orderInfo.CContact2 = "";
                            orderInfo.CEmail1 = "";
                            orderInfo.CEmail2 = "";
                            orderInfo.CPhone1 = "";
                            orderInfo.CPhone2 = "";
                            orderInfo.CFax1 = "";
                            orderInfo.CFax2 = "";
                        }
                        orderInfo.BillToID = "";
                        orderInfo.BCompany = "";
                        orderInfo.BAddress = "";
                        orderInfo.BCity = "";
                        orderInfo.BState = "";
                        orderInfo.BZip = "";
                        orderInfo.BCountry = "";
                        orderInfo.BCountryCode = "";
                        orderInfo.BContact1 = "";
                        orderInfo.BContact2 = "";
                        orderInfo.BEmail1 = "";
                        orderInfo.BEmail2 = "";
                        orderInfo.BPhone1 = "";
                        orderInfo.BPhone2 = "";
                        orderInfo.BFax1 = "";
                        orderInfo.BFax2 = "";
                        orderInfo.BVat = "";
                        orderInfo.CarrierID = "";
                        orderInfo.CarrierName = "";
                        orderInfo.CarrierAddress = "";
                        orderInfo.CarrierCity = "";
                        orderInfo.CarrierProv = "";
                        orderInfo.CarrierZip = "";
                        orderInfo.CarrierCountry = "";
                        orderInfo.CarrierCountryCode = "";
                        orderInfo.CarrierPhone = "";
                        orderInfo.DepartureDate = DateTime.Now;
                        orderInfo.TrailerNumber = "";
                        orderInfo.TrailerOwner = "";
                        orderInfo.DriverName = "";
                        orderInfo.ProNumber = "";
                        orderInfo.Door = "";
                        orderInfo.Route = "";
                        orderInfo.Stop = "";
                        orderInfo.Stage = "";
                        orderInfo.TransportationMode = "";
                        orderInfo.TransportationService = "";
                        orderInfo.IncoTerms = "";
                        orderInfo.PaymentTerm = "Cash";
                        orderInfo.ContainerType = "";
                        orderInfo.ContainerQty = 0;
                        orderInfo.LoadID = "";
                        orderInfo.ExternalLoadID = "";
                        orderInfo.CountryOfOrigin = "";
                        orderInfo.CountryDestination = "";
                        orderInfo.DischargePlace = "";
                        orderInfo.DeliveryPlace = "";
                        orderInfo.HandlingType = "";
                        orderInfo.BatchFlag = "N";
                        orderInfo.ShipTogether = "N";
                        orderInfo.SortationLocation = "";
                        orderInfo.OrderBreak = "";
                        orderInfo.EnablePacking = "N";
                        // UDF1 is taken from row[15] of the first line of the group; later lines
                        // of the same order do not change it.
                        orderInfo.Udf1 = row[15];
                        orderInfo.Udf2 = "";
                        orderInfo.Udf3 = "";
                        orderInfo.Udf4 = "";
                        orderInfo.Udf5 = "";
                        orderInfo.Udf6 = "";
                        orderInfo.Udf7 = "";
                        orderInfo.Udf8 = "";
                        orderInfo.Udf9 = "";
                        orderInfo.Udf10 = "";
                        orderInfo.BuyerPo = "";
                        orderInfo.OrderValue = 0;
                        orderInfo.IntransitID = "";
                        orderInfo.UpdateSource = "";
                        orderInfo.SplitOrders = "N";
                        orderInfo.ApptStatus = "";
                        orderInfo.Remark = "";
                        orderInfo.Remark2 = "";
                        orderInfo.IsActive = "Y";
                        // The current user from pubParasInfo stamps the header, and the lines copy
                        // these values below.
                        orderInfo.CreatedBy = this.pubParasInfo.UserID;
                        orderInfo.CreatedDate = DateTime.Now;
                        orderInfo.UpdatedBy = this.pubParasInfo.UserID;
                        orderInfo.UpdatedDate = DateTime.Now;


                    }
                    #endregion

                    #region detail

                    // Updated on every line, so the next line's group test compares with this
                    // line's external number.
                    externOrderNum = row[1];
                    string skuNo = row[8];
                    string skuName = rawRow[10].Trim();
                    string skuEnName = rawRow[9].Trim();
                    // The quantity column is read as for receipts: empty becomes 0, and text that
                    // is not a decimal aborts the whole import.
                    decimal recvQty = string.IsNullOrEmpty(row[12]) ? 0 : decimal.Parse(row[12]);

                    OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                    // The line takes the order number directly, because that number was drawn when
                    // the group started.
                    orderDetailInfo.OrderID = orderInfo.OrderID;
                    orderDetailInfo.LineID = orderDetailID;
                    orderDetailInfo.ExternOrderID = orderInfo.ExternOrderID;
                    orderDetailInfo.OwnerID = ownerID;
                    orderDetailInfo.SkuID = skuNo;
                    // The parsed file quantity becomes the original quantity; every other quantity
                    // on the line starts at 0.
                    orderDetailInfo.OriginalQty = recvQty;
                    orderDetailInfo.VendorID = "";
                    orderDetailInfo.ExternalLot = "";
                    orderDetailInfo.ProduceDate = DateTime.MinValue;
                    orderDetailInfo.ExpiryDate = DateTime.MinValue;              
                    orderDetailInfo.LotAttr01 = "";
                    orderDetailInfo.LotAttr02 = "";
                    orderDetailInfo.LotAttr03 = "";
                    orderDetailInfo.LotAttr04 = "";
                    orderDetailInfo.LotAttr05 = "";
                    orderDetailInfo.LotAttr06 = "";
                    orderDetailInfo.LotAttr07 = "";
                    orderDetailInfo.LotAttr08 = "";
                    orderDetailInfo.LotAttr09 = "";
                    orderDetailInfo.LotAttr10 = "";
                    orderDetailInfo.Udf1 = "";
                    orderDetailInfo.Udf2 = "";
                    orderDetailInfo.Udf3 = "";
                    orderDetailInfo.Udf4 = "";
                    orderDetailInfo.Udf5 = "";
                    orderDetailInfo.Udf6 = "";
                    orderDetailInfo.Udf7 = "";
                    orderDetailInfo.Udf8 = "";
                    orderDetailInfo.Udf9 = "";
                    orderDetailInfo.Udf10 = "";
                    orderDetailInfo.ExternLineID = "";
                    orderDetailInfo.AltSkuID = "";
                    orderDetailInfo.OpenQty = 0;
                    orderDetailInfo.ShippedQty = 0;
                    orderDetailInfo.AdjustedQty = 0;
                    orderDetailInfo.PreallocatedQty = 0;
                    orderDetailInfo.AllocatedQty = 0;
                    orderDetailInfo.PickedQty = 0;
                    orderDetailInfo.PickCode = "";
                    orderDetailInfo.LpnID = "";
                    orderDetailInfo.Status = "New";
                    orderDetailInfo.Tax01 = 0;
                    orderDetailInfo.Tax02 = 0;
                    orderDetailInfo.UnitPrice = 0;
                    orderDetailInfo.ExtendedPrice = 0;
                    orderDetailInfo.UpdateSource = "0";
                    orderDetailInfo.QcRequired = "0";
                    orderDetailInfo.QcAutoAdjust = "0";
                    orderDetailInfo.ShipGroup01 = "N";
                    orderDetailInfo.ShipGroup02 = "N";
                    orderDetailInfo.ShipGroup03 = "N";
                    orderDetailInfo.IsSubstitute = 0;
                    orderDetailInfo.OkToSubstitute = 0;
                    orderDetailInfo.Lot = "";
                    orderDetailInfo.EffectiveDate = DateTime.Now;
                    orderDetailInfo.OrigCaseQty = 0;
                    orderDetailInfo.OrigPalletQty = 0;
                    orderDetailInfo.QtyIntransit = 0;
                    orderDetailInfo.WpReleased = "0";
                    orderDetailInfo.MinShipperCent = 0;
                    // The three rule fields stay STD on every line, because the product lookup
                    // below does not change them.
                    orderDetailInfo.PreallocateRuleID = "STD";
                    orderDetailInfo.AllocateRuleID = "STD";
                    orderDetailInfo.SkuRotation = "STD";          
                    orderDetailInfo.CreatedBy = orderInfo.CreatedBy;
                    orderDetailInfo.CreatedDate = orderInfo.CreatedDate;
                    orderDetailInfo.UpdatedBy = orderInfo.UpdatedBy;
                    orderDetailInfo.UpdatedDate = orderInfo.UpdatedDate;


                    // The product is read in the first database inside the transaction, and its
                    // names are synchronised with the file the same way as in the receipt import.
                    SkuInfo skuInfo = skuDA.GetSkuByID(database, trans, ownerID, skuNo, dataBaseID[0]);
                    if (skuInfo != null)
                    {
                        if (skuInfo.Descr != skuName || skuInfo.Descr2 != skuEnName)
                        {
                            skuInfo.Descr = skuName;
                            skuInfo.Descr2 = skuEnName;
                            skuInfo.UpdatedBy = orderInfo.UpdatedBy;
                            skuInfo.UpdatedDate = orderInfo.UpdatedDate;
                            skuDA.UpdateSku(database, trans, skuInfo, dataBaseID);
                        }

                        // AltSkuID keeps the empty value set above when the product has no
                        // alternate SKUs; otherwise it takes the first one.
                        if (skuInfo.AlternateSkuInfos != null && skuInfo.AlternateSkuInfos.Count > 0)
                            orderDetailInfo.AltSkuID = skuInfo.AlternateSkuInfos[0].AltSkuID;
                    
                        orderDetailInfo.Length = skuInfo.Length;
                        orderDetailInfo.Width = skuInfo.Width;
                        orderDetailInfo.Height = skuInfo.Height;
                        orderDetailInfo.Cube = skuInfo.Cube;
                        orderDetailInfo.GrossWGT = skuInfo.GrossWgt;
                        orderDetailInfo.NetWGT = skuInfo.NetWgt;
                        // The cost price is cast to double, and the extended price is computed in
                        // decimal before its cast.
                        orderDetailInfo.UnitPrice = (double)skuInfo.CostPrice;
                        // The extended price is cost price times quantity in decimal, then
                        // converted to double. For example, 2.5 × 4 = 10.
                        orderDetailInfo.ExtendedPrice = (double)(skuInfo.CostPrice * recvQty);



                        orderDetailInfo.CartonGroup = skuInfo.CartonGroup;
                        // The line's cube and weight are the per-unit values times the quantity.
                        // For example, a cube of 0.02 with quantity 50 gives 1.0.
                        orderDetailInfo.ProductCube = skuInfo.Cube * (double)recvQty;
                        orderDetailInfo.ProductWeight = skuInfo.GrossWgt * (double)recvQty;
                        // If the pack lookup returns null, reading PackUom1 throws and the catch
                        // rolls back the whole import.
                        PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, dataBaseID[0]);
                        orderDetailInfo.UomID = packInfo.PackUom1;
                        orderDetailInfo.PackID = packInfo.PackID;
                    }
                    else
                    {
                        result += string.Format("第{0}行货品{1}不存在!<br />", i + 1, skuNo);

                    }

                    // The line is kept even when its product was missing, so line numbers follow
                    // the file.
                    orderDetailInfoS.Add(orderDetailInfo);
                    orderInfo.OrderDetailInfos = orderDetailInfoS;
                    orderDetailID = orderDetailID + 10;
                    #endregion
                }
                // Queues the last order; the rule is the same as for receipts at the end of the
                // receipt import.
                if (orderID != orderInfo.OrderID)
                {
                    // The order still being built when the loop ends is queued here.
                    ordersInfos.Add(orderInfo);
                }
                // All orders are inserted only when no row produced a message; otherwise only the
                // customer and SKU updates are committed.
                if (string.IsNullOrEmpty(result) && ordersInfos.Count > 0)
                {
                    // Orders are inserted in file order, each header before its lines, with an
                    // audit row after every insert.
                    for (int i = 0; i < ordersInfos.Count; i++)
                    {
                        ordersDA.InsertOrders(database, trans, ordersInfos[i], dataBaseID[0]);
                        // The audit call gets null as the first record and the inserted order as
                        // the second, with AuditAction.Insert, the current user and the ORDERS
                        // table name.
                        auditDataBLL.InsertAuditData<OrdersInfo>(database, trans, null, ordersInfos[i], AuditAction.Insert, this.pubParasInfo.UserID, "ORDERS", dataBaseID[0]);

                        if (ordersInfos[i].OrderDetailInfos != null && ordersInfos[i].OrderDetailInfos.Count > 0)
                        {
                            for (int j = 0; j < ordersInfos[i].OrderDetailInfos.Count; j++)
                            {
                                orderDetailDA.InsertOrderDetail(database, trans, ordersInfos[i].OrderDetailInfos[j], dataBaseID[0]);
                                auditDataBLL.InsertAuditData<OrderDetailInfo>(database, trans, null, ordersInfos[i].OrderDetailInfos[j], AuditAction.Insert, this.pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                            }
                        }
                    }
                }
                

                // One commit covers every order. When validation failed, it commits only the
                // customer and product updates and the order numbers that were drawn.
                trans.Commit();
            }
            catch (Exception exp)
            {
                trans.Rollback();
                // The error is appended to any validation messages, and all changes from this
                // call, including customer and product updates, are rolled back.
                result += string.Format(" Error:{0}", exp.Message);
            }
            finally
            {
                conn.Close();
            }
            // An empty return means every check passed and the commit succeeded; otherwise the
            // caller gets the messages, possibly followed by the error text.
            return result;
        }
    }
}
