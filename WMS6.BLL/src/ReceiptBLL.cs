/*
 * Implements the business layer for inbound receipts (ASNs). It covers searching, loading with
 * quantities converted for display, creating, updating, deleting, reversing received quantity
 * through an adjustment, closing with billing, and building receipts from purchase orders or
 * picked sales-order lines. Every method resolves its warehouse database as dataBaseID[0] and
 * hands pubParasInfo to the data-access objects, so an instance must come from a constructor that
 * sets both. Writing methods open a DataBase connection, begin one transaction, call the
 * transaction-aware DA overloads, then commit, or roll back and pass the exception to
 * CommonErrorHandler. Read methods convert stored quantities with InboundHelper.ExchangeUom in
 * mode "R", reading each pack once per call through a local cache.
 */
using System.Collections.Generic;
using System.Data;
using WMS6.Common;
using WMS6.DALFactory;
using System.Data.Common;
using System;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// 收货业务层
    /// </summary>
    public class ReceiptBLL
    {
        /// <summary>
        /// The data-access objects are static and readonly, so every ReceiptBLL instance shares the
        /// same objects, built once by the DataAccess factory when the class is first used. The
        /// fields below follow the same pattern.
        /// </summary>
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();

        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();

        private static readonly IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();

        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();

        private static readonly IPackDA packDA = DataAccess.CreatePackDA();

        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        private static readonly IPurchaseOrderDA purchaseOrderDA = DataAccess.CreatePurchaseOrderDA();

        private static readonly IPurchaseOrderDetailDA purchaseOrderDetailDA = DataAccess.CreatePurchaseOrderDetailDA();

        private static readonly IInvTransDA invTransDA = DataAccess.CreateInvTransDA();

        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();

        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();

        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();

        private static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();

        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();

        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();

        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();

        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();

        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();

        private static readonly IManPowerResourceDA manpowerResourceDA = DataAccess.CreateManPowerResourceDA();

        private static readonly IPortDA portDA = DataAccess.CreatePortDA();

        private static readonly IEdiLogDA edilogDA = DataAccess.CreateEdiLogDA();

        /// <summary>
        /// List filled by commonMethod.GetDataBaseID for the current warehouse. Element 0 is passed
        /// as the warehouse login ID to every DA call in this class. It stays null after the
        /// parameterless constructor or after a failed lookup, and then any method that indexes it
        /// throws.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// User context (user ID, language, current warehouse) passed to most DA calls and used to
        /// localise alerts. Only the PubParasInfo constructor assigns it, and only when the
        /// database lookup succeeds.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Warehouse name given to the string constructor; the other constructors leave it empty.
        /// </summary>
        private string strCurrentWhName = "";

        /// <summary>
        /// 无参数构造调用父类的无参数构造
        /// </summary>
        public ReceiptBLL()
        {
        }

        /// <summary>
        /// Resolves the database list from the warehouse name but never sets pubParasInfo. Methods
        /// called on such an instance therefore pass null user context to the DA layer.
        /// </summary>
        public ReceiptBLL(string currentWH)
        {
            strCurrentWhName = currentWH;
            // An empty or null warehouse name skips the lookup entirely, leaving dataBaseID null,
            // and raises alert C002 instead.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null result from GetDataBaseID raises alert C001; dataBaseID stays null.
                if (dataBaseID == null)
                {
                    // 查询DB设置信息(数据库集合信息)失败！
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                // 没有指定仓库，DAL无法连接数据库。
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Preferred constructor: the warehouse comes from tempPubParasInfo.CurrentWH and alerts
        /// are shown in the caller's UserLanguage.
        /// </summary>
        public ReceiptBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo itself must not be null, since its CurrentWH is read before any
            // check.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    // 查询DB设置信息(数据库集合信息)失败！
                    PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Stores the caller's own PubParasInfo reference, so later changes the caller
                    // makes to that object are seen by this instance too.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                // 没有指定仓库，DAL无法连接数据库。
                PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }
        }

        #region 查询单据信息

        /// <summary>
        /// 获取ASN初始化判断信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            // Returns whatever DataSet GetAllReceipt builds for the warehouse and user. No
            // filtering is done at this layer.
            return receiptDA.GetAllReceipt(dataBaseID[0],pubParasInfo);
        }

        //检索入库单
        /// <summary>
        /// 检索单据信息
        /// </summary>
        /// <param name="receiptQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetReceiptInfoByQueryEntity(ReceiptQueryEntity receiptQueryEntity)
        {
            // Builds a list of SQL condition fragments, one per non-empty field of the query
            // entity. The field value is concatenated right after the column name, so it must
            // already contain its own operator and quoted operand. For example, a ReceiptID of "=
            // 'R1'" yields " R.RECEIPT_ID = 'R1'". How the fragments are joined is up to
            // GetReceiptByQueryList.
            ReceiptQueryEntity tempReceiptQueryEntity = receiptQueryEntity;

            List<string> queryString = new List<string>();

            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.ReceiptID))
            {
                queryString.Add(" R.RECEIPT_ID " + tempReceiptQueryEntity.ReceiptID);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.ReceiptType))
            {
                queryString.Add(" R.RECEIPT_TYPE " + tempReceiptQueryEntity.ReceiptType);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.OwnerID))
            {
                queryString.Add(" R.OWNER_ID " + tempReceiptQueryEntity.OwnerID);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.PoID))
            {
                queryString.Add(" R.PO_ID " + tempReceiptQueryEntity.PoID);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.ExternalReceiptID))
            {
                queryString.Add(" R.EXTERNAL_RECEIPT_ID " + tempReceiptQueryEntity.ExternalReceiptID);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.VendorID))
            {
                queryString.Add(" R.VENDOR_ID " + tempReceiptQueryEntity.VendorID);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.VendorName))
            {
                queryString.Add(" R.VENDOR_NAME " + tempReceiptQueryEntity.VendorName);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.ExpectedReceiptDate))
            {
                // The date field holds a complete condition with the placeholder
                // @ExpectedReceiptDate@ standing for the column. For example,
                // "@ExpectedReceiptDate@ >= '...'" becomes "R.EXPECTED_RECEIPT_DATE >= '...'",
                // which allows range conditions.
                queryString.Add(tempReceiptQueryEntity.ExpectedReceiptDate.Replace("@ExpectedReceiptDate@", "R.EXPECTED_RECEIPT_DATE"));
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.LottableMatchRequired))
            {
                queryString.Add(" R.LOTTABLE_MATCH_REQUIRED " + tempReceiptQueryEntity.LottableMatchRequired);
            }

            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.IsActive))
            {
                queryString.Add(" R.IS_ACTIVE " + tempReceiptQueryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.CarrierID))
            {
                queryString.Add(" R.CARRIER_ID " + tempReceiptQueryEntity.CarrierID);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.Status))
            {
                // Here the column text has no trailing space, so the Status value is appended
                // directly. A value of "= 'New'" produces " R.STATUS= 'New'".
                queryString.Add(" R.STATUS" + tempReceiptQueryEntity.Status);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.DiffQty))
            {
                // This filter targets the alias diff rather than R, so the DA query must expose a
                // diff source with a DIFF_QTY column for it to resolve.
                queryString.Add(" diff.DIFF_QTY " + tempReceiptQueryEntity.DiffQty);
            }
            if (!string.IsNullOrEmpty(tempReceiptQueryEntity.DeclarationsType))
            {
                // Unlike the other filters, DeclarationsType is a plain literal. The code wraps it
                // in quotes and doubles any embedded single quote, so the filter is always an
                // equality test. For example, O'Neil becomes R.DECLARATIONS_TYPE = 'O''Neil'.
                queryString.Add(" R.DECLARATIONS_TYPE = '" + tempReceiptQueryEntity.DeclarationsType.Replace("'", "''") + "'");
            }



            // The fragments and the whole entity are passed together. Any paging or sorting
            // settings in the entity reach the DA layer unchanged.
            DataSet ds = receiptDA.GetReceiptByQueryList(queryString, tempReceiptQueryEntity, dataBaseID[0],pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 得到出库查询中的信息
        /// </summary>
        /// <param name="receiptQuery"></param>
        /// <returns></returns>
        public DataSet GetOutReceiptByQueryList(ReceiptQueryEntity receiptQuery)
        {
            // Same fragment-building scheme as GetReceiptInfoByQueryEntity, with a smaller set of
            // fields. Each non-empty value must carry its own operator and operand.
            List<string> queryString = new List<string>();
            if (!string.IsNullOrEmpty(receiptQuery.ReceiptID))
            {
                queryString.Add(" R.RECEIPT_ID " + receiptQuery.ReceiptID);
            }
            if (!string.IsNullOrEmpty(receiptQuery.OwnerID))
            {
                queryString.Add(" R.OWNER_ID " + receiptQuery.OwnerID);
            }
            if (!string.IsNullOrEmpty(receiptQuery.PoID))
            {
                queryString.Add(" R.PO_ID " + receiptQuery.PoID);
            }
            if (!string.IsNullOrEmpty(receiptQuery.ExternalReceiptID))
            {
                queryString.Add(" R.EXTERNAL_RECEIPT_ID " + receiptQuery.ExternalReceiptID);
            }
            if (!string.IsNullOrEmpty(receiptQuery.VendorID))
            {
                queryString.Add(" R.VENDOR_ID " + receiptQuery.VendorID);
            }
            if (!string.IsNullOrEmpty(receiptQuery.VendorName))
            {
                queryString.Add(" R.VENDOR_NAME " + receiptQuery.VendorName);
            }
            if (!string.IsNullOrEmpty(receiptQuery.ReceiptDate))
            {
                // ReceiptDate works like the expected-date filter: the placeholder @ReceiptDate@
                // inside the caller's condition is swapped for R.RECEIPT_DATE.
                queryString.Add(receiptQuery.ReceiptDate.Replace("@ReceiptDate@", "R.RECEIPT_DATE"));
            }
            DataSet ds = receiptDA.GetOutReceiptByQueryList(queryString, receiptQuery, dataBaseID[0],pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据ID获取单据
        /// </summary>
        /// <param name="recepitID"></param>
        /// <param name="receiptDetailQueryEntity"></param>
        /// <returns></returns>
        public ReceiptInfo GetReceiptInfoByID(string recepitID,ReceiptDetailQueryEntity receiptDetailQueryEntity)
        {
            // Loads the header first. The detail page is fetched only when a header with a
            // non-empty ReceiptID comes back; otherwise the header (or null) is returned as is.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(recepitID, dataBaseID[0],pubParasInfo);
            if (receiptInfo != null && !string.IsNullOrEmpty(receiptInfo.ReceiptID))
            {
                // The condition list stays empty, so the detail page is filtered only by what
                // receiptDetailQueryEntity carries.
                List<string> queryString = new List<string>();
                DataSet ds = null;
                // Palletized receipts keep their lines in the LPN detail table, so the paged query
                // must go to receiptDetailLpnDA. Otherwise it goes to the plain detail DA.
                if (receiptInfo.IsPalletized == "Y")
                {
                    ds = receiptDetailLpnDA.GetReceiptDetailByPagerQueryList(queryString, receiptDetailQueryEntity, dataBaseID[0],pubParasInfo);
                }
                else
                {
                    ds = receiptDetailDA.GetReceiptDetailByPagerQueryList(queryString, receiptDetailQueryEntity,dataBaseID[0],pubParasInfo);
                }
                // The DataSet is read positionally. Table 1 is treated as a one-row summary that
                // gets a LineID column, and table 2 as the detail rows. Fewer than three tables,
                // or an empty table 2, leaves the DataSet untouched.
                if (ds != null && ds.Tables.Count > 2)
                {
                    if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                    {
                        InboundHelper inboundHelper = new InboundHelper();
                        // Caches PackInfo by PACK_ID so rows sharing a pack trigger one
                        // GetPackByID call. A null pack result is cached as well and reused for
                        // later rows.
                        Dictionary<string, PackInfo> packCache = new Dictionary<string, PackInfo>();
                        // Adds the current maximum line number to the summary row. It is looked up
                        // with the entity's ReceiptID and the table matching the palletized flag,
                        // not with the recepitID argument.
                        ds.Tables[1].Columns.Add("LineID");
                        if (receiptInfo.IsPalletized == "Y")
                        {
                            ds.Tables[1].Rows[0]["LineID"] = commonMethod.GetMaxLineID("RECEIPT_DETAIL_LPN", receiptDetailQueryEntity.ReceiptID, dataBaseID[0]);
                        }
                        else
                        {
                            ds.Tables[1].Rows[0]["LineID"] = commonMethod.GetMaxLineID("RECEIPT_DETAIL", receiptDetailQueryEntity.ReceiptID, dataBaseID[0]);
                        }
                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                        {
                            PackInfo packInfo = null;
                            if (packCache.ContainsKey(ds.Tables[2].Rows[i]["PACK_ID"].ToString()))
                            {
                                packInfo = packCache[ds.Tables[2].Rows[i]["PACK_ID"].ToString()];
                            }
                            else
                            {
                                packInfo = packDA.GetPackByID(ds.Tables[2].Rows[i]["PACK_ID"].ToString(), dataBaseID[0]);
                                packCache.Add(ds.Tables[2].Rows[i]["PACK_ID"].ToString(), packInfo);
                            }
                            // Both quantities are converted in place from the stored value to the
                            // row's UOM_ID using mode "R", the mode all read paths in this class
                            // use. The insert path uses "W". Each cell must hold a value
                            // Convert.ToDecimal accepts.
                            ds.Tables[2].Rows[i]["RECEIVED_QTY"] = inboundHelper.ExchangeUom(packInfo, ds.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(ds.Tables[2].Rows[i]["RECEIVED_QTY"]), "R");
                            ds.Tables[2].Rows[i]["EXPECTED_QTY"] = inboundHelper.ExchangeUom(packInfo, ds.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(ds.Tables[2].Rows[i]["EXPECTED_QTY"]), "R");
                        }
                    }
                }
                // The DataSet is attached whether or not conversion ran, including a null result
                // from the DA.
                receiptInfo.DataSetReceiptDetails = ds;
            }

            return receiptInfo;
        }

        /// <summary>
        /// 查询采购单是否已经生成ASN
        /// </summary>
        /// <param name="PoID"></param>
        /// <returns></returns>
        public string CheckPoIsGeneratedASN(string PoID)
        {
            // Returns "Y" as soon as any receipt references the PO, and "N" when the lookup yields
            // null. The result is a flag string, not a bool.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByPoID(PoID, dataBaseID[0],pubParasInfo);
            if (receiptInfo != null)
            {
                return "Y";
            }
            return "N";
        }

        /// <summary>
        /// 查询外部编号是否已经存在
        /// </summary>
        /// <param name="externalID"></param>
        /// <returns></returns>
        public string CheckExternalIDExist(string externalID)
        {
            // Same "Y"/"N" convention as the PO check, keyed on the external receipt number.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByExternalID(externalID, dataBaseID[0],pubParasInfo);
            if (receiptInfo != null)
            {
                return "Y";
            }
            return "N";
        }

        /// <summary>
        /// 根据ID初始化信息
        /// </summary>
        /// <param name="recepitID"></param>
        /// <returns></returns>
        public ReceiptInfo GetReceiptInfoByID4Exec(string recepitID)
        {
            // Fills an execution view: detail lines, receipt history and putaway details as typed
            // lists. It then adds up totals, converts quantities to display units, and marks which
            // lines already have putaway work. A null header is returned unchanged.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(recepitID, dataBaseID[0],pubParasInfo);
            if (receiptInfo != null)
            {
                #region 查询收货单明细，上架单明细，收货记录单明细，出金单。

                // For palletized receipts, both detail lines and history come from the LPN DA;
                // otherwise from the plain detail DA. Putaway details always come from
                // receiptDetailDA.
                if (receiptInfo.IsPalletized == "Y")
                {
                    receiptInfo.ReceiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailLpnListByID(recepitID, dataBaseID[0],pubParasInfo);
                    receiptInfo.ReceiptHistoryInfos = receiptDetailLpnDA.GetReceiptHistoryInfoListByID(recepitID, dataBaseID[0]);
                }
                else
                {
                    receiptInfo.ReceiptDetailInfos = receiptDetailDA.GetReceiptDetailListByID(recepitID, dataBaseID[0],pubParasInfo);
                    receiptInfo.ReceiptHistoryInfos = receiptDetailDA.GetReceiptHistoryInfoListByID(recepitID, dataBaseID[0]);
                }

                receiptInfo.PutawayDetailInfos = receiptDetailDA.GetPutAwayDetailInfoListByID(recepitID, dataBaseID[0],pubParasInfo);

                #endregion 查询收货单明细，上架单明细，收货记录单明细，出金单。

                #region 转换单位为入库单元

                InboundHelper inboundHelper = new InboundHelper();
                // One pack cache serves both the detail loop and the history loop below, so a pack
                // used by both is read once.
                Dictionary<string, PackInfo> packCache = new Dictionary<string, PackInfo>();
                if (receiptInfo.ReceiptDetailInfos != null && receiptInfo.ReceiptDetailInfos.Count > 0)
                {
                    for (int i = 0; i < receiptInfo.ReceiptDetailInfos.Count; i++)
                    {
                        // The totals are accumulated before the UOM conversion below, so
                        // TotalExpectedQty and TotalReceivedQty are sums of stored quantities.
                        // They are added onto whatever values the header already held. For
                        // example, stored quantities 12 and 24 add 36, whatever each line shows
                        // after conversion.
                        receiptInfo.TotalExpectedQty += receiptInfo.ReceiptDetailInfos[i].ExpectedQty;
                        receiptInfo.TotalReceivedQty += receiptInfo.ReceiptDetailInfos[i].ReceivedQty;
                        receiptInfo.TotalGrossWgt += receiptInfo.ReceiptDetailInfos[i].GrossWgt;
                        receiptInfo.TotalCube += receiptInfo.ReceiptDetailInfos[i].Cube;

                        PackInfo packInfo = null;
                        if (packCache.ContainsKey(receiptInfo.ReceiptDetailInfos[i].PackID))
                        {
                            packInfo = packCache[receiptInfo.ReceiptDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(receiptInfo.ReceiptDetailInfos[i].PackID, dataBaseID[0]);
                            packCache.Add(receiptInfo.ReceiptDetailInfos[i].PackID, packInfo);
                        }
                        // The conversion overwrites the line's own quantities. Anything reading
                        // ReceivedQty or ExpectedQty from these objects afterwards sees converted
                        // values, not stored ones.
                        receiptInfo.ReceiptDetailInfos[i].ReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptInfo.ReceiptDetailInfos[i].UomID, receiptInfo.ReceiptDetailInfos[i].ReceivedQty, "R");
                        receiptInfo.ReceiptDetailInfos[i].ExpectedQty = inboundHelper.ExchangeUom(packInfo, receiptInfo.ReceiptDetailInfos[i].UomID, receiptInfo.ReceiptDetailInfos[i].ExpectedQty, "R");

                        // IsGenPutAway ends as "Y" if any putaway detail has the same
                        // ReceiptLineID. Each miss writes "N" until a match breaks the loop, and
                        // with no putaway rows at all the else branch writes "N".
                        if (receiptInfo.PutawayDetailInfos != null && receiptInfo.PutawayDetailInfos.Count > 0)
                        {
                            for (int j = 0; j < receiptInfo.PutawayDetailInfos.Count; j++)
                            {
                                // The detail's numeric line ID is turned into a string to compare
                                // against the putaway detail's ReceiptLineID. For example, 10
                                // matches "10" but not "0010".
                                if (receiptInfo.ReceiptDetailInfos[i].ReceiptLineID.ToString() == receiptInfo.PutawayDetailInfos[j].ReceiptLineID)
                                {
                                    receiptInfo.ReceiptDetailInfos[i].IsGenPutAway = "Y";
                                    break;
                                }
                                else
                                {
                                    receiptInfo.ReceiptDetailInfos[i].IsGenPutAway = "N";
                                }
                            }
                        }
                        else
                        {
                            receiptInfo.ReceiptDetailInfos[i].IsGenPutAway = "N";
                        }
                    }
                }
                // History rows get the same pack lookup and mode "R" conversion for all four
                // quantities. The same putaway-match rule sets their IsGenPutAway flag.
                if (receiptInfo.ReceiptHistoryInfos != null && receiptInfo.ReceiptHistoryInfos.Count > 0)
                {
                    for (int i = 0; i < receiptInfo.ReceiptHistoryInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (packCache.ContainsKey(receiptInfo.ReceiptHistoryInfos[i].PackID))
                        {
                            packInfo = packCache[receiptInfo.ReceiptHistoryInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(receiptInfo.ReceiptHistoryInfos[i].PackID, dataBaseID[0]);
                            packCache.Add(receiptInfo.ReceiptHistoryInfos[i].PackID, packInfo);
                        }
                        receiptInfo.ReceiptHistoryInfos[i].ReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptInfo.ReceiptHistoryInfos[i].Uom, receiptInfo.ReceiptHistoryInfos[i].ReceivedQty, "R");
                        receiptInfo.ReceiptHistoryInfos[i].CompletedQty = inboundHelper.ExchangeUom(packInfo, receiptInfo.ReceiptHistoryInfos[i].Uom, receiptInfo.ReceiptHistoryInfos[i].CompletedQty, "R");
                        receiptInfo.ReceiptHistoryInfos[i].RemainQty = inboundHelper.ExchangeUom(packInfo, receiptInfo.ReceiptHistoryInfos[i].Uom, receiptInfo.ReceiptHistoryInfos[i].RemainQty, "R");
                        receiptInfo.ReceiptHistoryInfos[i].AllocatedQty = inboundHelper.ExchangeUom(packInfo, receiptInfo.ReceiptHistoryInfos[i].Uom, receiptInfo.ReceiptHistoryInfos[i].AllocatedQty, "R");

                        if (receiptInfo.PutawayDetailInfos != null && receiptInfo.PutawayDetailInfos.Count > 0)
                        {
                            for (int j = 0; j < receiptInfo.PutawayDetailInfos.Count; j++)
                            {
                                // History line IDs are compared with == directly against the
                                // putaway line IDs, without a ToString call.
                                if (receiptInfo.ReceiptHistoryInfos[i].ReceiptLineID == receiptInfo.PutawayDetailInfos[j].ReceiptLineID)
                                {
                                    receiptInfo.ReceiptHistoryInfos[i].IsGenPutAway = "Y";
                                    break;
                                }
                                else
                                {
                                    receiptInfo.ReceiptHistoryInfos[i].IsGenPutAway = "N";
                                }
                            }
                        }
                        else
                        {
                            receiptInfo.ReceiptHistoryInfos[i].IsGenPutAway = "N";
                        }
                    }
                }

                #endregion 转换单位为入库单元
            }

            return receiptInfo;
        }

        /// <summary>
        /// 根据ID初始化信息
        /// </summary>
        /// <param name="recepitID"></param>
        /// <param name="receiptDetailQueryEntity"></param>
        /// <param name="receiptHistoryQueryEntity"></param>
        /// <param name="putawayDetailQueryEntity"></param>
        /// <returns></returns>
        public ReceiptInfo GetReceiptInfoByID4Exec(string recepitID, ReceiptDetailQueryEntity receiptDetailQueryEntity,
                                                   ReceiptHistoryQueryEntity receiptHistoryQueryEntity, PutawayDetailQueryEntity putawayDetailQueryEntity)
        {
            // Paged variant of the execution view. It returns three DataSets (detail, history,
            // putaway) instead of typed lists, and each is shaped by its own query entity.
            string whLoginID = dataBaseID[0];
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(recepitID, whLoginID,pubParasInfo);
            if (receiptInfo != null)
            {
                // A single empty condition list is shared by all three paged queries, so only the
                // query entities filter them.
                List<string> queryString = new List<string>();
                DataSet receiptDetail = null;
                DataSet receiptHistory = null;
                // As in the list variant, the palletized flag decides whether detail and history
                // come from the LPN DA. Putaway always comes from receiptDetailDA.
                if (receiptInfo.IsPalletized == "Y")
                {
                    receiptDetail = receiptDetailLpnDA.GetReceiptDetailByPagerQueryList(queryString, receiptDetailQueryEntity, whLoginID,pubParasInfo);
                    receiptHistory = receiptDetailLpnDA.GetReceiptHistoryByPagerQueryList(queryString, receiptHistoryQueryEntity, whLoginID,pubParasInfo);
                }
                else
                {
                    receiptDetail = receiptDetailDA.GetReceiptDetailByPagerQueryList(queryString, receiptDetailQueryEntity, whLoginID,pubParasInfo);
                    receiptHistory = receiptDetailDA.GetReceiptHistoryByPagerQueryList(queryString, receiptHistoryQueryEntity, whLoginID,pubParasInfo);
                }

                DataSet putawayDetail = receiptDetailDA.GetPutAwayDetailByPagerQueryList(queryString, putawayDetailQueryEntity, whLoginID,pubParasInfo);

                InboundHelper inboundHelper = new InboundHelper();
                Dictionary<string, PackInfo> packCache = new Dictionary<string, PackInfo>();
                // Same positional handling as GetReceiptInfoByID: table 1 gets a LineID holding
                // the current maximum line, and table 2 rows have RECEIVED_QTY and EXPECTED_QTY
                // converted in place.
                if (receiptDetail != null && receiptDetail.Tables.Count > 2)
                {
                    if (receiptDetail.Tables[2] != null && receiptDetail.Tables[2].Rows.Count > 0)
                    {
                        receiptDetail.Tables[1].Columns.Add("LineID");
                        if (receiptInfo.IsPalletized == "Y")
                        {
                            receiptDetail.Tables[1].Rows[0]["LineID"] = commonMethod.GetMaxLineID("RECEIPT_DETAIL_LPN", receiptDetailQueryEntity.ReceiptID, dataBaseID[0]);
                        }
                        else
                        {
                            receiptDetail.Tables[1].Rows[0]["LineID"] = commonMethod.GetMaxLineID("RECEIPT_DETAIL", receiptDetailQueryEntity.ReceiptID, dataBaseID[0]);
                        }
                        for (int i = 0; i < receiptDetail.Tables[2].Rows.Count; i++)
                        {
                            PackInfo packInfo = null;
                            if (packCache.ContainsKey(receiptDetail.Tables[2].Rows[i]["PACK_ID"].ToString()))
                            {
                                packInfo = packCache[receiptDetail.Tables[2].Rows[i]["PACK_ID"].ToString()];
                            }
                            else
                            {
                                packInfo = packDA.GetPackByID(receiptDetail.Tables[2].Rows[i]["PACK_ID"].ToString(), dataBaseID[0]);
                                packCache.Add(receiptDetail.Tables[2].Rows[i]["PACK_ID"].ToString(), packInfo);
                            }
                            receiptDetail.Tables[2].Rows[i]["RECEIVED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptDetail.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptDetail.Tables[2].Rows[i]["RECEIVED_QTY"]), "R");
                            receiptDetail.Tables[2].Rows[i]["EXPECTED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptDetail.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptDetail.Tables[2].Rows[i]["EXPECTED_QTY"]), "R");
                        }
                    }
                }
                // History conversion needs only at least three tables. An empty table 2 just skips
                // the loop, and no LineID column is added here.
                if (receiptHistory != null && receiptHistory.Tables.Count > 2)
                {
                    for (int i = 0; i < receiptHistory.Tables[2].Rows.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (packCache.ContainsKey(receiptHistory.Tables[2].Rows[i]["PACK_ID"].ToString()))
                        {
                            packInfo = packCache[receiptHistory.Tables[2].Rows[i]["PACK_ID"].ToString()];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(receiptHistory.Tables[2].Rows[i]["PACK_ID"].ToString(), dataBaseID[0]);
                            packCache.Add(receiptHistory.Tables[2].Rows[i]["PACK_ID"].ToString(), packInfo);
                        }
                        receiptHistory.Tables[2].Rows[i]["RECEIVED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptHistory.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptHistory.Tables[2].Rows[i]["RECEIVED_QTY"]), "R");
                        receiptHistory.Tables[2].Rows[i]["COMPLETED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptHistory.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptHistory.Tables[2].Rows[i]["COMPLETED_QTY"]), "R");
                        receiptHistory.Tables[2].Rows[i]["REMAIN_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptHistory.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptHistory.Tables[2].Rows[i]["REMAIN_QTY"]), "R");
                        receiptHistory.Tables[2].Rows[i]["ALLOCATED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptHistory.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptHistory.Tables[2].Rows[i]["ALLOCATED_QTY"]), "R");
                    }
                }
                // All three DataSets are attached as returned, including null ones.
                receiptInfo.DataSetPutawayDetails = putawayDetail;
                receiptInfo.DataSetReceiptDetails = receiptDetail;
                receiptInfo.DataSetReceiptHistorys = receiptHistory;
            }

            return receiptInfo;
        }

        /// <summary>
        /// 根据ASN号查询明细
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public ReceiptInfo GetReceiptScanReceivingByID(string receiptID)
        {
            // Prepares scan receiving. Only palletized receipts qualify; for them both the plain
            // detail list and the LPN detail list are loaded, so the caller can work at either
            // level.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(receiptID, dataBaseID[0],pubParasInfo);
            if (receiptInfo != null)
            {
                if (receiptInfo.IsPalletized == "Y")
                {
                    receiptInfo.ReceiptDetailInfos = receiptDetailDA.GetReceiptDetailListByID(receiptID, dataBaseID[0],pubParasInfo);
                    receiptInfo.ReceiptDetailLpnInfos = receiptDetailLpnDA.GetReceiptDetailLpnListByID(receiptID, dataBaseID[0],pubParasInfo);
                }
                else
                {
                    // Any unpalletized receipt raises an exception with a Chinese message naming
                    // the receipt. A missing receipt skips this and returns null.
                    throw new Exception("单据：" + receiptID + "未码盘,无法进行扫描收货!");
                }
            }
            return receiptInfo;
        }

        /// <summary>
        /// 根据入库单号查询信息
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public ReceiptInfo GetReceiptByReceiptID(string receiptID)
        {
            // Prepares inbound weighing. The receipt must be palletized and in status
            // RECEIVEDCOMPLETE (compared case-insensitively through ToUpper). The code then
            // reduces the weight rows to one per SKU or per SKU style, depending on the owner
            // setting.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByReceiptID(receiptID, dataBaseID[0],pubParasInfo);
            if (receiptInfo != null)
            {
                if (receiptInfo.IsPalletized != "Y")
                {
                    throw new Exception("单据：" + receiptID + "未码盘,无法进行入库称重!");
                }
                // Status is dereferenced directly, so a header with a null Status throws here
                // instead of getting the Chinese message.
                if (receiptInfo.Status.ToUpper() != "RECEIVEDCOMPLETE")
                {
                    throw new Exception("单据：" + receiptID + "没有收货完成,无法进行入库称重!");
                }
                // The DA returns a receipt object whose ReceivingWeightInfos holds one entry per
                // LPN detail row. The deduplication below works on that list.
                receiptInfo = receiptDA.GetReceiptDetailLPNByReceiptID(receiptInfo, dataBaseID[0]);
                List<string> skuIDCaches = new List<string>();
                List<ReceivingWeightInfo> receivingWeightInfos = new List<ReceivingWeightInfo>();
                // When the owner shares weights by style, a row with a SkuStyle is kept only for
                // the first occurrence of that style, and a row without one only for the first
                // occurrence of its SKU. For example, rows (A, style S), (B, style S), (C, no
                // style) keep A and C, so IsWeight becomes "2".
                if (ownerDA.CheckSameWeightByStyle(receiptInfo.OwnerID, dataBaseID[0]))
                {
                    List<string> skuStyleCaches = new List<string>();
                    foreach (ReceivingWeightInfo receivingWeightInfo in receiptInfo.ReceivingWeightInfos)
                    {
                        if (String.IsNullOrEmpty(receivingWeightInfo.SkuStyle))
                        {
                            if (!skuIDCaches.Contains(receivingWeightInfo.SkuID))
                            {
                                receivingWeightInfos.Add(receivingWeightInfo);
                                skuIDCaches.Add(receivingWeightInfo.SkuID);
                            }
                        }
                        else
                        {
                            if (!skuStyleCaches.Contains(receivingWeightInfo.SkuStyle))
                            {
                                receivingWeightInfos.Add(receivingWeightInfo);
                                skuStyleCaches.Add(receivingWeightInfo.SkuStyle);
                                skuIDCaches.Add(receivingWeightInfo.SkuID);
                            }
                        }
                    }
                }
                else
                {
                    // Without style sharing, the list named skuStyleCaches holds SKU IDs here, so
                    // rows are simply kept once per SKU.
                    List<string> skuStyleCaches = new List<string>();
                    foreach (ReceivingWeightInfo receivingWeightInfo in receiptInfo.ReceivingWeightInfos)
                    {
                        if (!skuStyleCaches.Contains(receivingWeightInfo.SkuID))
                        {
                            receivingWeightInfos.Add(receivingWeightInfo);
                            skuStyleCaches.Add(receivingWeightInfo.SkuID);
                            skuIDCaches.Add(receivingWeightInfo.SkuID);
                        }
                    }
                }
                // IsWeight carries the number of distinct SKUs kept, as a string; the reduced list
                // replaces the full weight list.
                receiptInfo.IsWeight = skuIDCaches.Count.ToString();
                receiptInfo.ReceivingWeightInfos = receivingWeightInfos;
            }
            return receiptInfo;
        }

        /// <summary>
        /// Writes entered weights back to SKU master data. skuID, weight and skuStyle are parallel
        /// lists read by the same index, so weight and skuStyle must be at least as long as skuID.
        /// It returns a summary string of what was updated.
        /// </summary>
        public string UpdateSkuWeight(string ownerID, List<string> skuID, List<string> weight, List<string> skuStyle)
        {
            string returnSkus = "";
            if (ownerDA.CheckSameWeightByStyle(ownerID, dataBaseID[0]))
            {
                // The summary always starts with the owner prefix. Each successful update appends
                // an entry ending in "/". For example, owner O1 with SKU A and style S updated
                // gives "货主O1|货品A/型号S/" before trimming.
                returnSkus = "货主" + ownerID + "|";
                List<string> skuStyleCaches = new List<string>();
                for (int i = 0; i < skuID.Count; i++)
                {
                    // Only the first occurrence of each SKU ID is processed, and only when its
                    // weight parses to a value above zero. decimal.Parse throws on non-numeric
                    // text, which ends the whole call.
                    if (!skuStyleCaches.Contains(skuID[i]) && decimal.Parse(weight[i]) > 0)
                    {
                        if (String.IsNullOrEmpty(skuStyle[i]))
                        {
                            if (skuDA.UpdateSkuWeight(skuID[i], ownerID, weight[i], dataBaseID[0],pubParasInfo) > 0)
                            {
                                returnSkus += "货品" + skuID[i] + "/";
                            }
                        }
                        else
                        {
                            // A row with a style updates every SKU of that owner and style in one
                            // call. Duplicates are still tracked by SKU ID, so two different SKUs
                            // sharing a style each issue this update.
                            if (skuDA.UpdateSkuWeightSameStyle(ownerID, weight[i], skuStyle[i], dataBaseID[0],pubParasInfo) > 0)
                            {
                                returnSkus += "型号" + skuStyle[i] + "/";
                            }
                        }
                        // The SKU is recorded as handled even when the update affected no rows, so
                        // a later duplicate cannot retry it.
                        skuStyleCaches.Add(skuID[i]);
                    }
                }
            }
            else
            {
                returnSkus = "货主" + ownerID + "|";
                List<string> skuStyleCaches = new List<string>();
                for (int i = 0; i < skuID.Count; i++)
                {
                    if (!skuStyleCaches.Contains(skuID[i]) && decimal.Parse(weight[i]) > 0)
                    {
                        if (skuDA.UpdateSkuWeight(skuID[i], ownerID, weight[i], dataBaseID[0],pubParasInfo) > 0)
                        {
                            returnSkus += "货品" + skuID[i] + "/";
                        }
                        skuStyleCaches.Add(skuID[i]);
                    }
                }
            }
            // If nothing was appended after the owner prefix, no update succeeded, and the method
            // throws instead of returning the bare prefix.
            if (returnSkus == ("货主" + ownerID + "|"))
            {
                throw new Exception("没有可更新数据!");
            }
            // Drops the final "/" so the example above returns "货主O1|货品A/型号S".
            if (!string.IsNullOrEmpty(returnSkus)) returnSkus = returnSkus.Substring(0, returnSkus.Length - 1);
            return returnSkus;
        }

        #endregion 查询单据信息

        #region 操作收货单

        /// <summary>
        /// 添加单据信息
        /// </summary>
        /// <param name="receiptInfo"></param>
        /// <returns></returns>
        public string InsertReceipt(ReceiptInfo receiptInfo)
        {
            // Standalone insert: opens its own connection and transaction, delegates to the
            // overload, and commits. Exceptions that reach this catch roll back and go to
            // CommonErrorHandler; the connection is closed either way.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string id = string.Empty;
            try
            {
                // The palletized flag is forced to "N" before delegating. The overload saves this
                // value to choose its copy path, so copies made through this entry point always
                // copy plain detail rows.
                receiptInfo.IsPalletized = "N";//新规则 Y为收货立展
                id = InsertReceipt(db, tran, receiptInfo, dataBaseID[0]);

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// 添加单据信息
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="receiptInfo"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public string InsertReceipt(DataBase dataBase, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID)
        {
            // Shared insert routine that works inside the caller's transaction. The order of work
            // is: owner, port, vendor or customer and carrier validation; choosing the receipt ID;
            // applying the owner's ASN prefix; then inserting the header, labour record, audit row
            // and copied or transferred lines. It never commits or rolls back itself.
            string id = string.Empty;
            try
            {
                #region 检查WarehouseOwner的TradePartnerID(出/入货主ID)，是不是在Warehouse-to-Owner里。

                // This local ownerDA hides the static field of the same name for the rest of the
                // method, including the trade-partner lookup further down.
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                if (!ownerDA.CheckTradePartnerIDUnique(receiptInfo.OwnerID, whLoginID))
                {
                    // Alerts here read pubParasInfo.UserLanguage, so the instance must have been
                    // built with the PubParasInfo constructor.
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_004", pubParasInfo.UserLanguage, new List<string> { receiptInfo.OwnerID });
                }
                else
                {
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, receiptInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_005", pubParasInfo.UserLanguage, new List<string> { receiptInfo.OwnerID });
                    }
                }

                #endregion 检查WarehouseOwner的TradePartnerID(出/入货主ID)，是不是在Warehouse-to-Owner里。

                #region 检查物流港口是否正确

                if (!string.IsNullOrEmpty(receiptInfo.DestinationPort))
                {
                    // Port lookups run without the transaction arguments. A port that is missing,
                    // or whose IsActive is "N", raises the alert.
                    PortInfo port = portDA.GetPortByID(receiptInfo.DestinationPort, dataBaseID[0]);
                    if (port == null || port.IsActive == "N")
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_004", pubParasInfo.UserLanguage, new List<string> { receiptInfo.DestinationPort });
                    }
                }

                if (!string.IsNullOrEmpty(receiptInfo.DeparturePort))
                {
                    PortInfo departurePort = portDA.GetPortByID(receiptInfo.DeparturePort,
                                                                dataBaseID[0]);
                    if (departurePort == null || departurePort.IsActive == "N")
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_005", pubParasInfo.UserLanguage, new List<string> { receiptInfo.DeparturePort });
                    }
                }

                #endregion 检查物流港口是否正确

                #region 单据类型为退货，不检查供应商，检查的是客户

                if (!string.IsNullOrEmpty(receiptInfo.VendorID))
                {
                    // The type comparison ignores case, so "RETURN" or "return" also counts. For
                    // those receipts VendorID is checked as a customer, both for existence and for
                    // the user's authorisation; all other types check it as a vendor.
                    if (string.Compare(receiptInfo.ReceiptType, "Return", true) == 0)
                    {
                        if (!customerDA.CheckCustomerIDUnique(dataBase, tran, receiptInfo.VendorID, whLoginID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                        }
                        else
                        {
                            if (!customerDA.CheckAuthorizationCustomerIDUserID(dataBase, tran, receiptInfo.VendorID, whLoginID, pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                            }
                        }
                    }
                    else
                    {
                        #region 检查系统中是否已存在对应的供应商

                        IVendorDA vendorDA = DataAccess.CreateVendorDA();
                        if (!vendorDA.CheckVendorIDUnique(dataBase, tran, receiptInfo.VendorID, whLoginID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                        }
                        else
                        {
                            if (!vendorDA.CheckAuthorizationVendorIDUserID(dataBase, tran, receiptInfo.VendorID, whLoginID, pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2130_002", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                            }
                        }

                        #endregion 检查系统中是否已存在对应的供应商
                    }
                }

                #endregion 单据类型为退货，不检查供应商，检查的是客户

                #region 检查系统中是否已存在对于的承运商

                if (!string.IsNullOrEmpty(receiptInfo.CarrierID))
                {
                    ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
                    if (!carrierDA.CheckCarrierIDUnique(dataBase, tran, receiptInfo.CarrierID, whLoginID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(dataBase, tran, receiptInfo.CarrierID, whLoginID, pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                        }
                    }
                }

                #endregion 检查系统中是否已存在对于的承运商

                #region 检查单号是否已存在，不存在重新生成单据号

                // A caller-supplied ID is kept only when CheckReceiptIDUnique returns false; when
                // it returns true, alert F4200_007 is raised. An empty ID gets the next "RECEIPT"
                // number, generated inside the same transaction.
                if (!string.IsNullOrEmpty(receiptInfo.ReceiptID))
                {
                    if (receiptDA.CheckReceiptIDUnique(dataBase, tran, receiptInfo.ReceiptID, whLoginID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_007", pubParasInfo.UserLanguage, new List<string> { receiptInfo.ReceiptID });
                    }
                    else
                    {
                        id = receiptInfo.ReceiptID;
                    }
                }
                else
                {
                    id = commonMethod.GenNextNumStr(dataBase, tran, "RECEIPT", whLoginID);
                }

                #endregion 检查单号是否已存在，不存在重新生成单据号

                #region 生成唯一单号

                // The owner's AsnAlphaPrefix, when present, is put in front of the chosen ID
                // whether it was supplied or generated. For example, prefix "IN" with number "123"
                // gives "IN123". An owner with no trade-partner record raises alert F4200_008
                // instead.
                TradePartnerInfo tradePartnerInfo = ownerDA.GetTradePartnerByID(dataBase, tran, receiptInfo.OwnerID,
                                                                                whLoginID);
                if (tradePartnerInfo != null && !string.IsNullOrEmpty(tradePartnerInfo.OwnerID))
                {
                    if (!string.IsNullOrEmpty(tradePartnerInfo.AsnAlphaPrefix))
                    {
                        id = tradePartnerInfo.AsnAlphaPrefix + id;
                    }
                }
                else
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_008", pubParasInfo.UserLanguage, new List<string> { receiptInfo.OwnerID });
                }
                receiptInfo.ReceiptID = id;
                // The incoming palletized flag is saved before the header is forced to "N". The
                // header is therefore always stored unpalletized, and the saved value only picks
                // the copy source below.
                string isPalletized = receiptInfo.IsPalletized;
                receiptInfo.IsPalletized = "N";
                receiptInfo.UpdatedBy = receiptInfo.CreatedBy;
                // Created and updated timestamps use the server's local DateTime.Now. UpdatedBy
                // mirrors CreatedBy so a new header shows one author.
                receiptInfo.CreatedDate = DateTime.Now;
                receiptInfo.UpdatedDate = DateTime.Now;

                #endregion 生成唯一单号

                #region 插入到数据库

                receiptDA.InsertReceipt(dataBase, tran, receiptInfo, whLoginID);

                #endregion 插入到数据库

                #region 添加劳动力信息

                if (receiptInfo.ManPowerResourceInfo != null)
                {
                    // The labour record is keyed to the final receipt ID, prefix included, so it
                    // stays linked to the stored header.
                    receiptInfo.ManPowerResourceInfo.OrderID = receiptInfo.ReceiptID;
                    receiptInfo.ManPowerResourceInfo.CreatedDate = DateTime.Now;
                    receiptInfo.ManPowerResourceInfo.UpdatedDate = DateTime.Now;
                    ManPowerResourceInfo manPowerResourceInfo = receiptInfo.ManPowerResourceInfo;
                    manpowerResourceDA.InsertManPowerResource(dataBase, tran, manPowerResourceInfo, dataBaseID[0]);
                }

                #endregion 添加劳动力信息

                #region 添加审计信息

                AuditDataBLL auditDataBll = new AuditDataBLL();
                // The audit row has a null "before" image and the full receipt as its "after"
                // image, which is how an insert is recorded.
                auditDataBll.InsertAuditData(dataBase, tran, null, receiptInfo, AuditAction.Insert,
                                             pubParasInfo.UserID, "RECEIPT", whLoginID);

                #endregion 添加审计信息

                id = receiptInfo.ReceiptID;

                // Copy and transfer are mutually exclusive, and copy wins when both flags are "Y".
                // A copy duplicates the lines of OldReceiptID under the new ID; a transfer inserts
                // the lines supplied in ReceiptDetailInfos.
                if (receiptInfo.IsCopy == "Y")
                {
                    #region 复制的复制信息

                    if (isPalletized == "Y")
                    {
                        receiptDetailLpnDA.IsCopyReceiptDetailLpn(dataBase, tran, receiptInfo.ReceiptID,
                                                                  receiptInfo.OldReceiptID,
                                                                  pubParasInfo.UserID, whLoginID);
                    }
                    else
                    {
                        receiptDetailDA.IsCopyReceiptDetail(dataBase, tran, receiptInfo.ReceiptID,
                                                            receiptInfo.OldReceiptID,
                                                            pubParasInfo.UserID, whLoginID);
                    }

                    #endregion 复制的复制信息
                }
                else if (receiptInfo.IsTransfer == "Y")
                {
                    if (receiptInfo.ReceiptDetailInfos != null && receiptInfo.ReceiptDetailInfos.Count > 0)
                    {
                        InboundHelper inboundHelper = new InboundHelper();
                        //加载收货明细
                        for (int i = 0; i < receiptInfo.ReceiptDetailInfos.Count; i++)
                        {
                            //绑定入库单
                            receiptInfo.ReceiptDetailInfos[i].ReceiptID = id;
                            // Each transferred line is bound to the new receipt ID before its
                            // uniqueness is checked. A line whose check returns true raises alert
                            // F4200_009 instead of being inserted.
                            if (receiptDetailDA.CheckReceiptDetailIDUnique(dataBase, tran,
                                                                           receiptInfo.ReceiptDetailInfos[i].ReceiptID,
                                                                           receiptInfo.ReceiptDetailInfos[i].
                                                                               ReceiptLineID.ToString(),
                                                                           whLoginID))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F4200_009", pubParasInfo.UserLanguage, new List<string> { receiptInfo.ReceiptDetailInfos[i].ReceiptID, receiptInfo.ReceiptDetailInfos[i].ReceiptLineID.ToString() });
                            }
                            else
                            {
                                #region 转换规格值

                                //转换规格值
                                //收货是规格到件
                                receiptInfo.ReceiptDetailInfos[i].ExpectedQty = inboundHelper.ExchangeUom(dataBase, tran,
                                                                                                          receiptInfo.
                                                                                                              ReceiptDetailInfos
                                                                                                              [i].PackID,
                                                                                                          receiptInfo.
                                                                                                              ReceiptDetailInfos
                                                                                                              [i].UomID,
                                                                                                          receiptInfo.
                                                                                                              ReceiptDetailInfos
                                                                                                              [i].ExpectedQty,
                                                                                                          "W",
                                                                                                          whLoginID);

                                #endregion 转换规格值

                                //添加日期
                                receiptInfo.ReceiptDetailInfos[i].CreatedDate = DateTime.Now;
                                receiptInfo.ReceiptDetailInfos[i].UpdatedDate = DateTime.Now;
                                receiptInfo.ReceiptDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                                receiptInfo.ReceiptDetailInfos[i].UpdatedBy = pubParasInfo.UserID;
                                //添加入库单明细
                                receiptDetailDA.InsertReceiptDetail(dataBase, tran, receiptInfo.ReceiptDetailInfos[i],
                                                                    whLoginID);
                                //添加审计表
                                auditDataBll.InsertAuditData(dataBase, tran, null, receiptInfo.ReceiptDetailInfos[i],
                                                             AuditAction.Insert,
                                                             pubParasInfo.UserID, "RECEIPT_DETAIL", whLoginID);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors inside this routine go to CommonErrorHandler without a rollback, because
                // the transaction belongs to the caller. If the handler returns, the method
                // returns whatever ID had been assigned so far.
                CommonErrorHandler.ErrorHandler(exception, LogType.DataBaseLog);
            }
            return id;
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="receiptInfo"></param>
        /// <returns></returns>
        public string UpdateReceipt(ReceiptInfo receiptInfo)
        {
            // Update path without a transaction. Validation repeats the insert checks through the
            // non-transactional DA overloads; ports are checked with CheckPortIDUnique rather than
            // the active flag.
            string id = string.Empty;
            #region 单据类型为退货，不检查供应商，检查的是客户

            if (!string.IsNullOrEmpty(receiptInfo.VendorID))
            {
                if (string.Compare(receiptInfo.ReceiptType, "Return", true) == 0)
                {
                    if (!customerDA.CheckCustomerIDUnique(receiptInfo.VendorID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(receiptInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                        }
                    }
                }
                else
                {
                    #region 检查系统中是否已存在对应的供应商

                    IVendorDA vendorDA = DataAccess.CreateVendorDA();
                    if (!vendorDA.CheckVendorIDUnique(receiptInfo.VendorID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                    }
                    else
                    {
                        if (!vendorDA.CheckAuthorizationVendorIDUserID(receiptInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2130_002", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                        }
                    }

                    #endregion 检查系统中是否已存在对应的供应商
                }
            }

            #endregion 单据类型为退货，不检查供应商，检查的是客户

            #region 检查系统中是否已存在对于的承运商

            if (!string.IsNullOrEmpty(receiptInfo.CarrierID))
            {
                ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
                if (!carrierDA.CheckCarrierIDUnique(receiptInfo.CarrierID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                }
                else
                {
                    if (!carrierDA.CheckAuthorizationCarrierUserID(receiptInfo.CarrierID, dataBaseID[0], pubParasInfo))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { receiptInfo.VendorID });
                    }
                }
            }

            #endregion 检查系统中是否已存在对于的承运商

            #region 检查物流港口是否正确

            if (!string.IsNullOrEmpty(receiptInfo.DestinationPort))
            {
                if (!portDA.CheckPortIDUnique(receiptInfo.DestinationPort, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_004", pubParasInfo.UserLanguage, new List<string> { receiptInfo.DestinationPort });
                }
            }
            if (!string.IsNullOrEmpty(receiptInfo.DeparturePort))
            {
                if (!portDA.CheckPortIDUnique(receiptInfo.DeparturePort, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_005", pubParasInfo.UserLanguage, new List<string> { receiptInfo.DeparturePort });
                }
            }

            #endregion 检查物流港口是否正确

            try
            {
                // The current header is read before the update so the audit row can record the
                // before and after images.
                ReceiptInfo receiptInfoOld = receiptDA.GetReceiptByID(receiptInfo.ReceiptID, dataBaseID[0],pubParasInfo);
                // Labour, audit and the returned ID depend on the update touching at least one
                // row. If no row matched, the method returns an empty string and writes nothing
                // else.
                if (receiptDA.UpdateReceipt(receiptInfo, dataBaseID[0]) > 0)
                {
                    #region 添加劳动力信息

                    if (receiptInfo.ManPowerResourceInfo != null)
                    {
                        ManPowerResourceInfo manPowerResourceInfo = receiptInfo.ManPowerResourceInfo;
                        // Labour is looked up by its own OrderID and OrderType. An existing record
                        // is updated with its incoming keys unchanged; a new one is inserted under
                        // this receipt's ID.
                        bool isExist = manpowerResourceDA.CheckManPowerResourceUnique(manPowerResourceInfo.OrderID,
                                                                                      manPowerResourceInfo.OrderType,
                                                                                      dataBaseID[0]);
                        if (isExist)
                        {
                            manPowerResourceInfo.UpdatedDate = DateTime.Now;
                            manpowerResourceDA.UpdateManPowerResource(manPowerResourceInfo, dataBaseID[0]);
                        }
                        else
                        {
                            manPowerResourceInfo.OrderID = receiptInfo.ReceiptID;
                            manPowerResourceInfo.CreatedDate = DateTime.Now;
                            manPowerResourceInfo.UpdatedDate = DateTime.Now;
                            manpowerResourceDA.InsertManPowerResource(manPowerResourceInfo, dataBaseID[0]);
                        }
                    }

                    #endregion 添加劳动力信息

                    #region 添加审计数据

                    AuditDataBLL auditDataBll = new AuditDataBLL();
                    auditDataBll.InsertAuditData(receiptInfoOld, receiptInfo, AuditAction.Update, pubParasInfo.UserID,
                                                 "RECEIPT", dataBaseID[0]);

                    #endregion 添加审计数据
                    id = receiptInfo.ReceiptID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            return id;
        }

        #endregion 操作收货单

        #region 一对多操作

        /// <summary>
        /// 删除单据，单据对应的明细表，明细历史表
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns>若删除成功，返回true</returns>
        public string DeleteReceipt(List<string> IDS)
        {
            // Deletes a batch of receipts in one transaction. Headers and lines are loaded first
            // because the delete audit rows need their full images after the rows are gone. It
            // returns the IDs joined by commas.
            string id = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                #region 根据ID查询所数据对象

                List<ReceiptInfo> receiptInfos = new List<ReceiptInfo>();
                ReceiptInfo receiptInfo = null;
                foreach (string tempID in IDS)
                {
                    receiptInfo = receiptDA.GetReceiptByID(db, tran, tempID, dataBaseID[0],pubParasInfo);
                    // If an ID has no receipt, receiptInfo is null and this access throws. The
                    // whole batch then rolls back and an empty string is returned.
                    if (receiptInfo.IsPalletized == "Y")
                    {
                        receiptInfo.ReceiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailLpnListByID(db, tran,
                                                                                                        tempID,
                                                                                                        dataBaseID[0],
                                                                                                        pubParasInfo);
                    }
                    else
                    {
                        receiptInfo.ReceiptDetailInfos = receiptDetailDA.GetReceiptDetailListByID(db, tran, tempID,
                                                                                                  dataBaseID[0],pubParasInfo);
                    }
                    // receiptInfos is filled in the same order as IDS, and the audit loop below
                    // relies on that shared index.
                    receiptInfos.Add(receiptInfo);

                }

                #endregion 根据ID查询所数据对象

                AuditDataBLL auditDataBll = new AuditDataBLL();
                // Both LPN and plain detail rows are deleted for every ID regardless of its
                // palletized flag. The headers go next, then the LPN records linked to these IDs
                // as inbound documents.
                receiptDetailLpnDA.DeleteReceiptDetailLpn(db, tran, IDS, dataBaseID[0]);
                receiptDetailDA.DeleteReceiptDetail(db, tran, IDS, dataBaseID[0]);
                receiptDA.DeleteReceipt(db, tran, IDS, dataBaseID[0]);
                lpnDA.DeleteLpnByDocID(db, tran, IDS, LpnDocType.InBound, dataBaseID[0]);

                // The labour delete takes parallel lists, so "ASN" is repeated once per ID. For
                // example, IDS ["R1","R2"] pairs with types ["ASN","ASN"].
                List<string> orderTypes = new List<string>();
                List<string> orderIDS = new List<string>();
                for (int i = 0; i < IDS.Count; i++)
                {
                    orderTypes.Add("ASN");
                    orderIDS.Add(IDS[i]);
                }

                manpowerResourceDA.DeleteManPowerResource(db, tran, orderIDS, orderTypes, dataBaseID[0]);
                for (int i = 0; i < IDS.Count; i++)
                {
                    #region 添加DELETE审计表

                    auditDataBll.InsertAuditData(db, tran, receiptInfos[i], null, AuditAction.Delete, pubParasInfo.UserID,
                                                 "RECEIPT", dataBaseID[0]);

                    if (receiptInfos[i].ReceiptDetailInfos != null && receiptInfos[i].ReceiptDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < receiptInfos[i].ReceiptDetailInfos.Count; j++)
                        {
                            // Each line's audit row names the table it was deleted from,
                            // RECEIPT_DETAIL_LPN or RECEIPT_DETAIL, according to the header's
                            // palletized flag.
                            if (receiptInfos[i].IsPalletized == "Y")
                            {
                                auditDataBll.InsertAuditData(db, tran, receiptInfos[i].ReceiptDetailInfos[j], null,
                                                             AuditAction.Delete,
                                                             pubParasInfo.UserID, "RECEIPT_DETAIL_LPN",
                                                             dataBaseID[0]);
                            }
                            else
                            {
                                auditDataBll.InsertAuditData(db, tran, receiptInfos[i].ReceiptDetailInfos[j], null,
                                                             AuditAction.Delete,
                                                             pubParasInfo.UserID, "RECEIPT_DETAIL",
                                                             dataBaseID[0]);
                            }
                        }
                    }

                    #endregion 添加DELETE审计表

                    id += IDS[i] + ",";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            if (id.Length > 0)
            {
                // Removes the trailing comma, so ["R1","R2"] returns "R1,R2". If the failure
                // happens before the audit loop, id stays empty and "" is returned.
                return id.Substring(0, id.Length - 1);
            }
            else
            {
                return "";
            }
        }

        #endregion 一对多操作

        #region 收货单-作业操作

        /// <summary>
        /// 收货单-作业操作-隔离调整单的修改
        /// </summary>
        /// <param name="adjustmentInfo"></param>
        /// <returns></returns>
        public string ReceiptRevert(AdjustmentInfo adjustmentInfo)
        {
            // Reverses received quantity through an adjustment document, all in one transaction.
            // For each adjustment detail it restores inventory, cancels the original inventory
            // transaction, and writes a negative receiving transaction. It then reduces the line's
            // received quantity, records the adjustment line, and finally recomputes the receipt
            // status.
            string id = string.Empty;
            string whLoginID = dataBaseID[0];
            InboundHelper inboundHelper = new InboundHelper();

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // A null adjustment, or one with no details, does nothing; id stays empty and the
                // method returns "".
                if (adjustmentInfo != null && adjustmentInfo.AdjustmentDetail.Count > 0)
                {

                    // The receipt is taken from the first adjustment detail only. Its status is
                    // the one recomputed at the end, so all details are expected to belong to that
                    // receipt.
                    ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(db, tran,
                                                              adjustmentInfo.AdjustmentDetail[0].ReceiptID, whLoginID,pubParasInfo);

                    // When that receipt is missing, the transaction is neither committed nor
                    // rolled back here; the connection is closed and "" is returned.
                    if (receiptInfo != null)
                    {
                        id = receiptInfo.ReceiptID;

                        #region 插入调整表和调整详细表

                        IAdjustmentDA adjustmentDA = DataAccess.CreateAdjustmentDA();
                        // The adjustment gets a new "ADJUSTMENT" number generated inside the
                        // transaction, and any remark the caller set is cleared.
                        adjustmentInfo.AdjustmentID = commonMethod.GenNextNumStr(db, tran, "ADJUSTMENT",
                                                                                 whLoginID);

                        adjustmentInfo.Remark = "";
                        adjustmentDA.InsertAdjustment(db, tran, adjustmentInfo, whLoginID);


                        #endregion 插入调整表和调整详细表

                        #region 明细
                        foreach (AdjustmentDetailInfo adjustmentDetailInfo in adjustmentInfo.AdjustmentDetail)
                        {
                            #region 修改库存转移表的状态

                            // The inventory transaction named by the detail's TransID leads to the
                            // receipt line it created, through its ReceiptID and ReceiptLineID.
                            InvTransInfo invTransInfo = invTransDA.GetInvTransByID(db, tran, adjustmentDetailInfo.TransID,
                                                                                   whLoginID,pubParasInfo);

                            #region 恢复库存信息

                            ReceiptDetailInfo receiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(db, tran,
                                                                                                        invTransInfo.
                                                                                                            ReceiptID,
                                                                                                        invTransInfo.
                                                                                                            ReceiptLineID
                                                                                                            .ToString(),
                                                                                                        whLoginID,pubParasInfo);
                            invTransInfo.UpdatedBy = pubParasInfo.UserID;
                            // Inventory is restored from the original transaction first, and only
                            // then is that transaction marked Cancelled.
                            inboundHelper.UpdateInvInRevertReceiving(db, tran, invTransInfo, whLoginID);

                            #endregion 恢复库存信息

                            inboundHelper.UpdateTransStatus(db, tran, invTransInfo.TransID, pubParasInfo.UserID,
                                                            TransStatus.Cancelled, whLoginID);

                            #endregion 修改库存转移表的状态

                            #region 添加收货记录

                            // The line's current received quantity is saved because the same
                            // object is reused below to describe the reversal transaction.
                            decimal holdQty = receiptDetailInfo.ReceivedQty;

                            // The reversal transaction moves the quantity back out: the amount is
                            // negated and the line's destination location and LPN become the
                            // source. For example, an original transaction of 5 yields a
                            // ReceivedQty of -5 here.
                            receiptDetailInfo.ReceivedQty = invTransInfo.Qty * -1;
                            receiptDetailInfo.FromLoc = receiptDetailInfo.ToLoc;
                            receiptDetailInfo.FromLpnID = receiptDetailInfo.ToLpnID;
                            receiptDetailInfo.ToLpnID = "";
                            receiptDetailInfo.Cube = receiptDetailInfo.Cube;
                            receiptDetailInfo.GrossWgt = receiptDetailInfo.GrossWgt;
                            receiptDetailInfo.NetWgt = receiptDetailInfo.NetWgt;
                            //如果批属性发生变化
                            ReceiptLotInfo receiptLot = new ReceiptLotInfo();
                            receiptLot.LotAttr01 = invTransInfo.LotAttr01;
                            receiptLot.LotAttr02 = invTransInfo.LotAttr02;
                            receiptLot.LotAttr03 = invTransInfo.LotAttr03;
                            receiptLot.LotAttr04 = invTransInfo.LotAttr04;
                            receiptLot.LotAttr05 = invTransInfo.LotAttr05;
                            receiptLot.LotAttr06 = invTransInfo.LotAttr06;
                            receiptLot.LotAttr07 = invTransInfo.LotAttr07;
                            receiptLot.LotAttr08 = invTransInfo.LotAttr08;
                            receiptLot.LotAttr09 = invTransInfo.LotAttr09;
                            receiptLot.LotAttr10 = invTransInfo.LotAttr10;
                            receiptLot.ProduceDate = invTransInfo.ProduceDate;
                            receiptLot.ExpiryDate = invTransInfo.ExpiryDate;
                            receiptLot.ExternalLot = invTransInfo.ExternalLot;
                            receiptLot.VendorID = invTransInfo.VendorID;
                            receiptLot.ReceiptDate = invTransInfo.ReceiptDate;

                            receiptDetailInfo.ReceiptLot = receiptLot;

                            // The new transaction is typed Adjustment with source ReceiptReversal,
                            // and its ID is stored on the adjustment line below.
                            string transID = inboundHelper.InsertInvTrans(db, tran, receiptDetailInfo,
                                                                          TransType.Adjustment,
                                                                          TransSourceType.ReceiptReversal,
                                                                          TransStatus.OK,
                                                                          receiptDetailInfo.ReceiptID,
                                                                          receiptDetailInfo.ReceiptLineID, whLoginID);

                            #region 更新采购单已收数量

                            // The PO update runs with "subtract" while ReceivedQty still holds the
                            // negative reversal amount, before it is reset further down.
                            if (!string.IsNullOrEmpty(receiptDetailInfo.PoID))
                            {
                                InboundHelper helper = new InboundHelper();
                                helper.UpdatePoQtyStatus(db, tran, receiptDetailInfo, "subtract", whLoginID,pubParasInfo);
                            }

                            #endregion 更新采购单已收数量

                            #region 修改收货情况

                            receiptDetailInfo.ToLot = "";
                            receiptDetailInfo.FromLoc = "";
                            receiptDetailInfo.FromLpnID = "";
                            // The line's new received quantity is the saved value minus the
                            // reversed amount. For example, 20 received minus 5 reversed gives 15,
                            // and the line status is derived from that.
                            receiptDetailInfo.ReceivedQty = holdQty - invTransInfo.Qty;
                            receiptDetailInfo.Status = inboundHelper.GetASNDetailStatus(receiptDetailInfo);

                            // The status write goes to the LPN detail table for palletized
                            // receipts and to the plain detail table otherwise.
                            if (receiptInfo.IsPalletized != "Y")
                            {
                                receiptDetailDA.UpdateReceiptDetailStatus4Receiving(db, tran, receiptDetailInfo,
                                                                                    whLoginID);
                            }
                            else
                            {
                                receiptDetailLpnDA.UpdateReceiptDetailStatus4Receiving(db, tran, receiptDetailInfo,
                                                                                       whLoginID);
                            }

                            adjustmentDetailInfo.CreatedBy = adjustmentInfo.CreatedBy;
                            adjustmentDetailInfo.UpdatedBy = adjustmentInfo.UpdatedBy;
                            adjustmentDetailInfo.TransID = transID;
                            adjustmentDetailInfo.AdjustmentID = adjustmentInfo.AdjustmentID;
                            // Every adjustment line created here carries reason code UnReceive and
                            // points at the new reversal transaction.
                            adjustmentDetailInfo.ReasonCode = AdjReasonCode.UnReceive;

                            IAdjustmentDetailDA adjustmentDetailDA = DataAccess.CreateAdjustmentDetailDA();
                            adjustmentDetailDA.InsertAdjustmentDetail(db, tran, adjustmentDetailInfo, whLoginID);

                            #endregion 修改收货情况

                            #endregion 添加收货记录
                        }

                        #endregion 明细

                        // The header status is recomputed after all lines change, inside the same
                        // transaction, so it reflects the reduced quantities.
                        receiptInfo.Status = inboundHelper.GetASNStatus(db, tran, receiptInfo, whLoginID,pubParasInfo);

                        receiptDA.UpdateReceipt(db, tran, receiptInfo, whLoginID);

                        tran.Commit();
                    }
                }

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            if (!string.IsNullOrEmpty(id))
            {
                // The caller gets the generated adjustment number, not the receipt ID, when a
                // receipt was found.
                return adjustmentInfo.AdjustmentID;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 收货单-作业操作-订单关闭(计价1次)
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string CloseReceipt(List<string> receiptID)
        {
            // Closes each receipt in its own transaction and generates closing billing documents.
            // Receipts that fail are skipped silently, and the IDs that committed are returned
            // joined by commas.
            string id = string.Empty;
            string whLoginID = dataBaseID[0];
            BillingOrderBLL billingOrderBLL = new BillingOrderBLL(pubParasInfo);

            Dictionary<string, List<BillingCredenceInfo>> BillingCredenceInfoDic = new Dictionary<string, List<BillingCredenceInfo>>();
            // Billing credence lists are fetched for every receipt before any transaction starts.
            // A receipt ID listed twice makes Dictionary.Add throw here, before anything is
            // closed.
            for (int i = 0; receiptID.Count > i; i++)
            {
                List<BillingCredenceInfo> billingCredenceInfo = billingOrderBLL.GetInboundBillingCredenceListInfo(receiptID[i]);
                BillingCredenceInfoDic.Add(receiptID[i], billingCredenceInfo);
            }

            if (receiptID != null && receiptID.Count > 0)
            {
                for (int i = 0; i < receiptID.Count; i++)
                {
                    // A fresh connection and transaction per receipt means one failure does not
                    // undo the others. The empty catch rolls back only that receipt, so
                    // ["R1","R2"] with R2 failing returns "R1".
                    DataBase db = new DataBase();
                    DbConnection conn = db.connection;
                    conn.Open();
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        string status = ReceiptStatus.Closed;

                        // The header status is written before the header is read back in the same
                        // transaction, so the palletized flag chooses which line table also gets
                        // the Closed status.
                        receiptDA.UpdateReceiptStatus(db, tran, receiptID[i], status, whLoginID,pubParasInfo.UserID);
                        ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(db, tran, receiptID[i], whLoginID,pubParasInfo);
                        if (receiptInfo.IsPalletized == "Y")
                        {
                            receiptDetailLpnDA.UpdateReceiptDetailLpnStatus(db, tran, receiptID[i], status,
                                                                            pubParasInfo.UserID, whLoginID);
                        }
                        else
                        {
                            receiptDetailDA.UpdateReceiptDetailStatus(db, tran, receiptID[i], status, pubParasInfo.UserID,
                                                                      whLoginID);
                        }
                        if (BillingCredenceInfoDic.ContainsKey(receiptID[i]))
                        {
                            List<BillingCredenceInfo> billingCredenceInfo = new List<BillingCredenceInfo>();
                            BillingCredenceInfoDic.TryGetValue(receiptID[i], out billingCredenceInfo);
                            // Billing documents are generated inside the receipt's transaction
                            // from the list fetched earlier, so they commit or roll back with the
                            // status change.
                            billingOrderBLL.GenerateBillingCredenceByCloseOrder(db, tran, receiptID[i], "InBound", billingCredenceInfo);
                        }

                        tran.Commit();
                        id += receiptID[i] + ",";
                    }
                    catch
                    {
                        tran.Rollback();
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return string.IsNullOrEmpty(id) ? "" : id.Substring(0, id.Length - 1);
        }

        #endregion 收货单-作业操作

        #region ASN创建界面需要绑定的功能

        /// <summary>
        /// Maps purchase-order lines to new receipt lines. Line numbers step by ten from lineID, so
        /// lineID 3 gives 30, 40, 50. Quantities, pack, UOM, user-defined fields and prices are
        /// copied, and lot attributes get defaults.
        /// </summary>
        private List<ReceiptDetailInfo> ChangePurchaseOrderDetail2ReceiptDetailInfo(string strReceiptID, List<PurchaseOrderDetailInfo> purchaseOrderDetailInfos, int lineID, string createdBy, string vendorID, string vendorName)
        {
            string _currentReceiptID = strReceiptID;
            int receiptLineID = lineID;

            List<ReceiptDetailInfo> resultList = new List<ReceiptDetailInfo>();
            ReceiptDetailInfo receiptDetailInfo = null;

            if (purchaseOrderDetailInfos != null && purchaseOrderDetailInfos.Count > 0)
            {
                for (int i = 0; i < purchaseOrderDetailInfos.Count; i++)
                {
                    receiptDetailInfo = new ReceiptDetailInfo();
                    receiptDetailInfo.ReceiptID = _currentReceiptID;
                    // Numbering multiplies a counter that increases by one per PO line, rather
                    // than adding ten to the previous line number.
                    receiptDetailInfo.ReceiptLineID = receiptLineID * 10;
                    receiptDetailInfo.OwnerID = purchaseOrderDetailInfos[i].OwnerID;
                    receiptDetailInfo.ExternReceiptID = purchaseOrderDetailInfos[i].ExternalPoID;
                    receiptDetailInfo.ExternLineID = purchaseOrderDetailInfos[i].ExternalLineID;
                    receiptDetailInfo.PoID = purchaseOrderDetailInfos[i].PoID;
                    receiptDetailInfo.PoLineID = purchaseOrderDetailInfos[i].LineID;
                    receiptDetailInfo.SkuID = purchaseOrderDetailInfos[i].SkuID;
                    receiptDetailInfo.AltSkuID = "";
                    receiptDetailInfo.LpnID = "";
                    receiptDetailInfo.ReceivedDate = DateTime.Now;
                    // The PO's ordered quantity becomes the expected quantity and nothing is
                    // marked received yet.
                    receiptDetailInfo.ExpectedQty = purchaseOrderDetailInfos[i].OrderedQty;
                    receiptDetailInfo.AdjustedQty = purchaseOrderDetailInfos[i].AdjustedQty;
                    receiptDetailInfo.RejectedQty = purchaseOrderDetailInfos[i].RejectedQty;
                    receiptDetailInfo.ReceivedQty = (decimal)0.0;
                    receiptDetailInfo.UomID = purchaseOrderDetailInfos[i].UomID;
                    receiptDetailInfo.PackID = purchaseOrderDetailInfos[i].PackID;
                    receiptDetailInfo.ToLoc = "";
                    receiptDetailInfo.ToLpnID = "";
                    receiptDetailInfo.ConditionCode = "OK";
                    receiptDetailInfo.SkuDescr = purchaseOrderDetailInfos[i].SkuDesc;
                    receiptDetailInfo.Udf1 = purchaseOrderDetailInfos[i].Udf1;
                    receiptDetailInfo.Udf2 = purchaseOrderDetailInfos[i].Udf2;
                    receiptDetailInfo.Udf3 = purchaseOrderDetailInfos[i].Udf3;
                    receiptDetailInfo.Udf4 = purchaseOrderDetailInfos[i].Udf4;
                    receiptDetailInfo.Udf5 = purchaseOrderDetailInfos[i].Udf5;
                    receiptDetailInfo.Udf6 = purchaseOrderDetailInfos[i].Udf6;
                    receiptDetailInfo.Udf7 = purchaseOrderDetailInfos[i].Udf7;
                    receiptDetailInfo.Udf8 = purchaseOrderDetailInfos[i].Udf8;
                    receiptDetailInfo.Udf9 = purchaseOrderDetailInfos[i].Udf9;
                    receiptDetailInfo.Udf10 = purchaseOrderDetailInfos[i].Udf10;
                    receiptDetailInfo.Remark = purchaseOrderDetailInfos[i].Remark;
                    ReceiptLotInfo receiptLot = new ReceiptLotInfo();
                    receiptLot.LotAttr01 = "";
                    receiptLot.LotAttr02 = "";
                    receiptLot.LotAttr03 = "";
                    // The AutomaticallyWithTheItemNo setting is read again for every PO line. When
                    // it is "Y" and the SKU exists, LotAttr03 takes the SKU's ItemNoID; otherwise
                    // it stays empty.
                    SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("AutomaticallyWithTheItemNo",dataBaseID[0],pubParasInfo);
                    if(sysSettingInfo!=null && sysSettingInfo.Value =="Y")
                    {
                       SkuInfo skuInfo = skuDA.GetSkuByID(purchaseOrderDetailInfos[i].OwnerID,purchaseOrderDetailInfos[i].SkuID,dataBaseID[0]);
                       if(skuInfo!=null)
                       {
                            receiptLot.LotAttr03 = skuInfo.ItemNoID;
                       }
                    }
                    receiptLot.LotAttr04 = "";
                    receiptLot.LotAttr05 = "";
                    receiptLot.LotAttr06 = "";
                    receiptLot.LotAttr07 = "";
                    receiptLot.LotAttr08 = "";
                    // LotAttr09 defaults to "OK", matching the line's ConditionCode set above.
                    receiptLot.LotAttr09 = "OK";
                    receiptLot.LotAttr10 = "";
                    receiptLot.ReceiptDate = DateTime.Now;
                    receiptDetailInfo.ReceiptLot = receiptLot;

                    receiptDetailInfo.Status = ReceiptStatus.New;
                    receiptDetailInfo.CreatedBy = createdBy;
                    receiptDetailInfo.UpdatedBy = createdBy;
                    receiptDetailInfo.VendorID = vendorID;
                    receiptDetailInfo.VendorName = vendorName;

                    // Cube, weights and unit price pass through ToString and float.Parse under the
                    // current culture, narrowing to float; TotalPrice is cast directly.
                    receiptDetailInfo.Cube = float.Parse(purchaseOrderDetailInfos[i].TotalCube.ToString());
                    receiptDetailInfo.GrossWgt = float.Parse(purchaseOrderDetailInfos[i].TotalGrossWeight.ToString());
                    receiptDetailInfo.NetWgt = float.Parse(purchaseOrderDetailInfos[i].TotalNetWeight.ToString());
                    receiptDetailInfo.UnitPrice = float.Parse(purchaseOrderDetailInfos[i].UnitPrice.ToString());
                    receiptDetailInfo.ExtendedPrice = (float)purchaseOrderDetailInfos[i].TotalPrice;
                    receiptDetailInfo.EffectiveDate = DateTime.Now;
                    receiptDetailInfo.QcRequired = "N";
                    resultList.Add(receiptDetailInfo);
                    receiptLineID++;
                }
            }

            return resultList;
        }

        /// <summary>
        /// ASN创建界面的生成--加载入库单详细表--根据PO,如果vreceipt是空值,直接通过Po添加, 不是空则是Append.
        /// </summary>
        /// <param name="poID"></param>
        /// <param name="vreceiptID"></param>
        /// <param name="type"></param>
        /// <param name="createdBy"></param>
        /// <returns>插入的入库单编号.</returns>
        public string ImportFormPo(string poID, string vreceiptID, string type, string createdBy)
        {
            // Creates a receipt from a purchase order when vreceiptID is empty, or appends the
            // PO's lines to an existing receipt. Both cases run in one transaction, and the method
            // returns the receipt ID.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            int currentReceiptLineID = 0;
            List<ReceiptDetailInfo> receiptDetailInfos = null;
            List<ReceiptDetailInfo> resultList = new List<ReceiptDetailInfo>();

            CarrierInfo carrierInfo = null;

            string currentReceiptID = vreceiptID;

            try
            {

                // Only the exact empty string selects the create path; a null vreceiptID goes to
                // the append path.
                if (currentReceiptID == "")
                {
                    PurchaseOrderInfo purchaseOrderInfo = null;
                    ReceiptInfo receiptInfo = new ReceiptInfo();
                    purchaseOrderInfo = purchaseOrderDA.GetPurchaseOrderByID(poID, dataBaseID[0],pubParasInfo);
                    if (purchaseOrderInfo == null)
                    {
                        // A missing PO throws; the catch rolls back and the initial empty ID is
                        // returned.
                        throw new Exception(poID + " 不存在!");
                    }
                    if (!string.IsNullOrEmpty(purchaseOrderInfo.Carrier))
                    {
                        carrierInfo = carrierDA.GetCarrierByID(purchaseOrderInfo.Carrier, dataBaseID[0],pubParasInfo);
                    }
                    if (purchaseOrderInfo != null)
                    {
                        purchaseOrderInfo.PurchaseOrderDetailInfos = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(poID, dataBaseID[0],pubParasInfo);
                        currentReceiptLineID = 1;
                        receiptInfo.ReceiptType = type;
                        receiptInfo.OwnerID = purchaseOrderInfo.OwnerID;
                        receiptInfo.PoID = purchaseOrderInfo.PoID;
                        receiptInfo.ExternalReceiptID = purchaseOrderInfo.ExternalPoID;
                        receiptInfo.ExternalReceiptId2 = purchaseOrderInfo.ExternalPoId2;
                        // A PO without a requested delivery date (default DateTime) gets the
                        // current time as its expected receipt date.
                        if (purchaseOrderInfo.RequestDeliveryDate != default(DateTime))
                        {
                            receiptInfo.ExpectedReceiptDate = purchaseOrderInfo.RequestDeliveryDate;
                        }
                        else
                        {
                            receiptInfo.ExpectedReceiptDate = DateTime.Now;
                        }
                        receiptInfo.Status = ReceiptStatus.New;
                        receiptInfo.LottableMatchRequired = "N";
                        receiptInfo.IsPalletized = "N";
                        receiptInfo.IsActive = "Y";
                        receiptInfo.CreatedBy = createdBy;
                        receiptInfo.UpdatedBy = createdBy;
                        receiptInfo.ArrivalDate = DateTime.Now;
                        receiptInfo.VendorID = purchaseOrderInfo.VendorID;
                        receiptInfo.VendorName = purchaseOrderInfo.VendorName;
                        receiptInfo.VendorCity = purchaseOrderInfo.VendorCity;
                        receiptInfo.VendorProv = purchaseOrderInfo.VendorProv;
                        receiptInfo.VendorContact = purchaseOrderInfo.VendorContact;
                        receiptInfo.VendorFax = purchaseOrderInfo.VendorFax;
                        receiptInfo.VendorEmail = purchaseOrderInfo.VendorEmail;
                        receiptInfo.VendorPhone = purchaseOrderInfo.VendorPhone;
                        receiptInfo.VendorZip = purchaseOrderInfo.VendorZip;
                        receiptInfo.VendorCountry = purchaseOrderInfo.VendorCountry;
                        receiptInfo.VendorRef = purchaseOrderInfo.VendorRef;
                        receiptInfo.VendorAddress = purchaseOrderInfo.VendorAddress;
                        receiptInfo.Udf1 = purchaseOrderInfo.Udf1;
                        receiptInfo.Udf2 = purchaseOrderInfo.Udf2;
                        receiptInfo.Udf3 = purchaseOrderInfo.Udf3;
                        receiptInfo.Udf4 = purchaseOrderInfo.Udf4;
                        receiptInfo.Udf5 = purchaseOrderInfo.Udf5;
                        receiptInfo.Udf6 = purchaseOrderInfo.Udf6;
                        receiptInfo.Udf7 = purchaseOrderInfo.Udf7;
                        receiptInfo.Udf8 = purchaseOrderInfo.Udf8;
                        receiptInfo.Udf9 = purchaseOrderInfo.Udf9;
                        receiptInfo.Udf10 = purchaseOrderInfo.Udf10;
                        receiptInfo.Remark = purchaseOrderInfo.Remark;
                        receiptInfo.SrcCountry = purchaseOrderInfo.SrcCountry;
                        receiptInfo.DestCountry = purchaseOrderInfo.DestCountry;
                        receiptInfo.PaymentTerm = purchaseOrderInfo.PaymentTerm;
                        receiptInfo.PlaceOfLoading = purchaseOrderInfo.PlaceOfLoading;
                        receiptInfo.IncoTerms = purchaseOrderInfo.IncoTerms;
                        receiptInfo.PlaceOfDischarge = purchaseOrderInfo.PlaceOfDischarge;
                        receiptInfo.PlaceOfDelivery = purchaseOrderInfo.PlaceOfDelivery;
                        receiptInfo.TransportationMode = purchaseOrderInfo.TransMode;
                        receiptInfo.ShipName = purchaseOrderInfo.Vessel;
                        receiptInfo.Voyage = purchaseOrderInfo.Voyage;
                        if (carrierInfo != null)
                        {
                            receiptInfo.CarrierAddress = carrierInfo.Address;
                            receiptInfo.CarrierCity = carrierInfo.City;
                            receiptInfo.CarrierContact = carrierInfo.Contact1;
                            receiptInfo.CarrierCountry = carrierInfo.Country;
                            receiptInfo.CarrierEmail = carrierInfo.Email1;
                            receiptInfo.CarrierFax = carrierInfo.Fax1;
                            receiptInfo.CarrierID = carrierInfo.CarrierID;
                            receiptInfo.CarrierName = carrierInfo.Company;
                            receiptInfo.CarrierPhone = carrierInfo.Phone1;
                            receiptInfo.CarrierProv = carrierInfo.State;
                            receiptInfo.CarrierZip = carrierInfo.Zip;
                        }
                        receiptInfo.CoreReleaseID = "";
                        receiptInfo.IsDeclartion = "N";

                        #region 处理入库单明细

                        string tempVendorID = String.IsNullOrEmpty(receiptInfo.VendorID)
                                                  ? ""
                                                  : receiptInfo.VendorID;
                        string tempVendorName = String.IsNullOrEmpty(receiptInfo.VendorName)
                                                ? ""
                                                : receiptInfo.VendorName;
                        // The lines are mapped while currentReceiptID is still empty. They receive
                        // their real receipt ID and renumbered line IDs in the insert loop below.
                        receiptDetailInfos = ChangePurchaseOrderDetail2ReceiptDetailInfo(currentReceiptID, purchaseOrderInfo.PurchaseOrderDetailInfos, currentReceiptLineID, createdBy, tempVendorID, tempVendorName);
                        for (int i = 0; i < receiptDetailInfos.Count; i++)
                        {
                            resultList.Add(receiptDetailInfos[i]);
                        }
                        receiptInfo.ReceiptDetailInfos = resultList;
                        #endregion 处理入库单明细

                        #region 根据单据ID和PO

                        if (!string.IsNullOrEmpty(receiptInfo.ReceiptID))
                        {
                            if (receiptDA.CheckReceiptIDUnique(db, tran, receiptInfo.ReceiptID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F4200_007",pubParasInfo.UserLanguage, new List<string> { receiptInfo.ReceiptID });
                            }
                            else
                            {
                                currentReceiptID = receiptInfo.ReceiptID;
                            }
                        }
                        else
                        {
                            // The receipt number is generated inside the transaction, so a
                            // rollback also discards the insert that uses it.
                            currentReceiptID = commonMethod.GenNextNumStr(db, tran, "RECEIPT", dataBaseID[0]);
                        }

                        #endregion 根据单据ID和PO

                        receiptInfo.ReceiptID = currentReceiptID;
                        // The header is written directly through receiptDA rather than the
                        // InsertReceipt overload. None of that routine's owner checks, ASN prefix,
                        // labour or audit steps run here.
                        receiptDA.InsertReceipt(db, tran, receiptInfo, dataBaseID[0]);

                        for (int i = 0; receiptInfo.ReceiptDetailInfos.Count > i; i++)
                        {
                            receiptInfo.ReceiptDetailInfos[i].ReceiptID = currentReceiptID;
                            // Line IDs are reset to 10, 20, 30 and so on, in the order of the PO
                            // lines.
                            receiptInfo.ReceiptDetailInfos[i].ReceiptLineID = (i + 1) * 10;
                            receiptDetailDA.InsertReceiptDetail(db, tran, receiptInfo.ReceiptDetailInfos[i], dataBaseID[0]);
                        }
                    }
                }
                else
                {
                    // In the append path the receipt and its existing lines are read without the
                    // transaction arguments. A missing receipt throws and rolls back.
                    ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(vreceiptID, dataBaseID[0],pubParasInfo);
                    if (receiptInfo != null)
                    {
                        receiptInfo.ReceiptDetailInfos = receiptDetailDA.GetReceiptDetailListByID(vreceiptID, dataBaseID[0],pubParasInfo);
                    }
                    else
                    {
                        throw new Exception(poID + " 不存在!");
                    }

                    PurchaseOrderInfo purchaseOrderInfo = purchaseOrderDA.GetPurchaseOrderByID(poID,
                                                                                               dataBaseID[0],pubParasInfo);
                    if (purchaseOrderInfo != null)
                    {
                        if (!string.IsNullOrEmpty(purchaseOrderInfo.Carrier))
                        {
                            carrierInfo = carrierDA.GetCarrierByID(purchaseOrderInfo.Carrier, dataBaseID[0],pubParasInfo);
                        }

                        purchaseOrderInfo.PurchaseOrderDetailInfos = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(poID, dataBaseID[0],pubParasInfo);
                    }

                    if (receiptInfo != null)
                    {
                        if (carrierInfo != null)
                        {
                            receiptInfo.CarrierAddress = carrierInfo.Address;
                            receiptInfo.CarrierCity = carrierInfo.City;
                            receiptInfo.CarrierContact = carrierInfo.Contact1;
                            receiptInfo.CarrierCountry = carrierInfo.Country;
                            receiptInfo.CarrierEmail = carrierInfo.Email1;
                            receiptInfo.CarrierFax = carrierInfo.Fax1;
                            receiptInfo.CarrierID = carrierInfo.CarrierID;
                            receiptInfo.CarrierName = carrierInfo.Company;
                            receiptInfo.CarrierPhone = carrierInfo.Phone1;
                            receiptInfo.CarrierProv = carrierInfo.State;
                            receiptInfo.CarrierZip = carrierInfo.Zip;
                        }

                        if (receiptInfo.ReceiptDetailInfos != null)
                        {
                            // New lines continue from the existing line count plus one, which the
                            // mapper multiplies by ten. With three existing lines the new ones
                            // become 40, 50 and so on.
                            currentReceiptLineID = receiptInfo.ReceiptDetailInfos.Count;
                            currentReceiptLineID++;
                        }
                        else
                        {
                            currentReceiptLineID = 1;
                        }
                        string tempVendor = string.IsNullOrEmpty(purchaseOrderInfo.VendorID) ? "":purchaseOrderInfo.VendorID;
                        string tempVendorName = string.IsNullOrEmpty(purchaseOrderInfo.VendorName) ? "" : purchaseOrderInfo.VendorName;
                        // Appended lines take the PO's CreatedBy as their creator and updater, not
                        // the createdBy argument.
                        receiptDetailInfos = ChangePurchaseOrderDetail2ReceiptDetailInfo(receiptInfo.ReceiptID, purchaseOrderInfo.PurchaseOrderDetailInfos, currentReceiptLineID, purchaseOrderInfo.CreatedBy, tempVendor, tempVendorName);
                        ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                        for (int i = 0; i < receiptDetailInfos.Count; i++)
                        {
                            receiptInfo.ReceiptDetailInfos.Add(receiptDetailInfos[i]);
                            receiptDetailDA.InsertReceiptDetail(db, tran, receiptDetailInfos[i], dataBaseID[0]);
                        }

                        InboundHelper inboundHelper = new InboundHelper();
                        // The status is derived from the in-memory line list, which now holds the
                        // old and the new lines, before the header and its carrier fields are
                        // saved.
                        string status = inboundHelper.GetASNStatus(receiptInfo.ReceiptDetailInfos);
                        receiptInfo.Status = status;

                        receiptDA.UpdateReceipt(db, tran, receiptInfo, dataBaseID[0]);

                        currentReceiptID = receiptInfo.ReceiptID;
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            return currentReceiptID;
        }

        /// <summary>
        ///  ASN创建界面的生成--加载入库单详细表--SO
        /// </summary>
        /// <returns></returns>
        public ReceiptInfo ImporFormSo(string soID, List<string> lineID, string vreceiptID, string maxLineID, string type)
        {
            // Builds a return receipt from picked sales-order lines. With an empty vreceiptID a
            // new Return-type header is created through the InsertReceipt overload; otherwise
            // lines are added to vreceiptID. The receipt is then reloaded through
            // GetReceiptInfoByID for the caller.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(soID, dataBaseID[0],pubParasInfo);
            ReceiptInfo receiptInfo = new ReceiptInfo();
            string tempReceiptID = string.Empty;
            string isSuccess = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The new header copies the order's consignee as the vendor. Because its type is
                // Return, the insert routine validates that ID as a customer.
                if (string.IsNullOrEmpty(vreceiptID))
                {
                    receiptInfo.OwnerID = ordersInfo.OwnerID;
                    receiptInfo.IsPalletized = "N";
                    receiptInfo.ReceiptType = ReceiptTypes.Return;
                    receiptInfo.Status = ReceiptStatus.New;
                    receiptInfo.ExpectedReceiptDate = DateTime.Now;
                    receiptInfo.ExternalReceiptID = ordersInfo.OrderID;
                    receiptInfo.Rma = "";
                    receiptInfo.PackingSlipNumber = "";
                    receiptInfo.WarehouseRef = "";
                    receiptInfo.VendorID = ordersInfo.ConsigneeID;//退货收货方是当前客户
                    receiptInfo.VendorName = ordersInfo.CCompany;
                    receiptInfo.VendorCity = ordersInfo.CCity;
                    receiptInfo.VendorProv = ordersInfo.CProv;
                    receiptInfo.VendorContact = ordersInfo.CContact1;
                    receiptInfo.VendorAddress = ordersInfo.CAddress;
                    receiptInfo.VendorFax = ordersInfo.CFax1;
                    receiptInfo.VendorEmail = ordersInfo.CEmail1;
                    receiptInfo.VendorPhone = ordersInfo.CPhone1;
                    receiptInfo.VendorZip = ordersInfo.CZip;
                    receiptInfo.VendorCountry = ordersInfo.CCountry;
                    receiptInfo.VendorRef = "";
                    receiptInfo.CarrierID = ordersInfo.CarrierID;
                    if (!string.IsNullOrEmpty(receiptInfo.CarrierID))
                    {
                        // Carrier contact details are copied from the carrier record only when the
                        // order names a carrier.
                        CarrierInfo carrierInfo = carrierDA.GetCarrierByID(receiptInfo.CarrierID,dataBaseID[0],pubParasInfo);
                        receiptInfo.CarrierName = carrierInfo.Company;
                        receiptInfo.CarrierPhone = carrierInfo.Phone1;
                        receiptInfo.CarrierProv = carrierInfo.State;
                        receiptInfo.CarrierRef = "";
                        receiptInfo.CarrierZip = carrierInfo.Zip;
                        receiptInfo.CarrierEmail = carrierInfo.Email1;
                        receiptInfo.CarrierFax = carrierInfo.Fax1;
                        receiptInfo.CarrierCountry = carrierInfo.Country;
                        receiptInfo.CarrierContact = carrierInfo.Contact1;
                        receiptInfo.CarrierCity = carrierInfo.City;
                        receiptInfo.CarrierAddress = carrierInfo.Address;
                    }
                    receiptInfo.VehicleNumber = "";
                    receiptInfo.SrcCountry = "";
                    receiptInfo.ContainerType = "";
                    receiptInfo.ContainerQty = (decimal)0;
                    receiptInfo.TransportationMode = ordersInfo.TransportationMode;
                    receiptInfo.DestCountry = "";
                    receiptInfo.TrailerNumber = ordersInfo.TrailerNumber;
                    receiptInfo.PaymentTerm = ordersInfo.PaymentTerm;
                    receiptInfo.PlaceOfLoading = "";
                    receiptInfo.TrailerOwner = ordersInfo.TrailerOwner;
                    receiptInfo.IncoTerms = "CFR";
                    receiptInfo.PlaceOfDischarge = "";
                    receiptInfo.DriverName = ordersInfo.DriverName;
                    receiptInfo.PlaceOfDelivery = "";
                    receiptInfo.ArrivalDate = DateTime.Now;
                    receiptInfo.CarrierRef = "";
                    receiptInfo.Udf1 = ordersInfo.Udf1;
                    receiptInfo.Udf2 = ordersInfo.Udf2;
                    receiptInfo.Udf3 = ordersInfo.Udf3;
                    receiptInfo.Udf4 = ordersInfo.Udf4;
                    receiptInfo.Udf5 = ordersInfo.Udf5;
                    receiptInfo.Udf6 = ordersInfo.Udf6;
                    receiptInfo.Udf7 = ordersInfo.Udf7;
                    receiptInfo.Udf8 = ordersInfo.Udf8;
                    receiptInfo.Udf9 = ordersInfo.Udf9;
                    receiptInfo.Udf10 = ordersInfo.Udf10;
                    receiptInfo.Remark = ordersInfo.Remark;
                    receiptInfo.LottableMatchRequired = "";
                    receiptInfo.IsActive = "Y";
                    receiptInfo.CreatedBy = pubParasInfo.UserID;

                    // Going through the shared insert routine inside this transaction applies its
                    // ID generation, owner prefix and audit rows to the new return receipt.
                    tempReceiptID = InsertReceipt(db, tran, receiptInfo, dataBaseID[0]);

                    maxLineID = "10";
                }
                else
                {
                    tempReceiptID = vreceiptID;
                }

                if (ordersInfo != null)
                {
                    if (!string.IsNullOrEmpty(tempReceiptID))
                    {
                        receiptInfo.ReceiptDetailInfos = new List<ReceiptDetailInfo>();

                        int inMaxLineID = 0;
                        if (!string.IsNullOrEmpty(maxLineID))
                        {
                            // In the append path the first new line uses maxLineID as given, and
                            // each later line adds ten. The caller must therefore pass the first
                            // free line number, for example "40" for 40, 50.
                            inMaxLineID = int.Parse(maxLineID);
                        }

                        PickDetailInfo pickDetailInfo = null;
                        OrderDetailInfo orderDetailInfo = null;
                        ReceiptDetailInfo receiptDetailInfo = null;

                        for (int i = 0; lineID.Count > i; i++)
                        {
                            // lineID holds pick-detail IDs. Each pick row gives the SKU, lot,
                            // pack, UOM and quantity, and its order line gives the user-defined
                            // fields.
                            pickDetailInfo = pickDetailDA.GetPickDetailByID(db, tran, lineID[i],dataBaseID[0],pubParasInfo);

                            orderDetailInfo = orderDetailDA.GetOrderDetailByID(db, tran, pickDetailInfo.OrderID, pickDetailInfo.OrderLineID.ToString(),
                                                                               dataBaseID[0],pubParasInfo);

                            receiptDetailInfo = new ReceiptDetailInfo();
                            receiptDetailInfo.ReceiptID = tempReceiptID;
                            receiptDetailInfo.ReceiptLineID = inMaxLineID;
                            receiptDetailInfo.OwnerID = pickDetailInfo.OwnerID;
                            receiptDetailInfo.SkuID = pickDetailInfo.SkuID;
                            receiptDetailInfo.Type = type;
                            receiptDetailInfo.Status = ReceiptStatus.New;
                            receiptDetailInfo.Udf1 = orderDetailInfo.Udf1;
                            receiptDetailInfo.Udf2 = orderDetailInfo.Udf2;
                            receiptDetailInfo.Udf3 = orderDetailInfo.Udf3;
                            receiptDetailInfo.Udf4 = orderDetailInfo.Udf4;
                            receiptDetailInfo.Udf5 = orderDetailInfo.Udf5;
                            receiptDetailInfo.Udf6 = orderDetailInfo.Udf6;
                            receiptDetailInfo.Udf7 = orderDetailInfo.Udf7;
                            receiptDetailInfo.Udf8 = orderDetailInfo.Udf8;
                            receiptDetailInfo.Udf9 = orderDetailInfo.Udf9;
                            receiptDetailInfo.Udf10 = orderDetailInfo.Udf10;
                            // The expected quantity is the picked quantity in the pick row's UOM.
                            receiptDetailInfo.ExpectedQty = pickDetailInfo.Qty; //拣货数量
                            receiptDetailInfo.PackID = pickDetailInfo.PackID;
                            receiptDetailInfo.UomID = pickDetailInfo.UomID;
                            receiptDetailInfo.IsPalletized = "N";
                            SkuInfo skuInfo = skuDA.GetSkuByID(db, tran, orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID[0]);
                            // Weight and cube are the SKU's unit values times the picked quantity,
                            // computed in decimal and narrowed to float. For example, a gross
                            // weight of 1.5 and a quantity of 4 give 6.
                            receiptDetailInfo.GrossWgt = Convert.ToSingle(Convert.ToDecimal(skuInfo.GrossWgt) * pickDetailInfo.Qty);
                            receiptDetailInfo.Cube = Convert.ToSingle(Convert.ToDecimal(skuInfo.Cube) * pickDetailInfo.Qty);
                            receiptDetailInfo.AltSkuID = orderDetailInfo.AltSkuID;
                            receiptDetailInfo.CreatedBy = pubParasInfo.UserID;
                            receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                            receiptDetailInfo.EffectiveDate = DateTime.Now;
                            receiptDetailInfo.ExternReceiptID = pickDetailInfo.OrderID;
                            receiptDetailInfo.ExternLineID = pickDetailInfo.OrderLineID.ToString();
                            receiptDetailInfo.PoID = "";
                            receiptDetailInfo.PoLineID = 0;
                            receiptDetailInfo.LpnID = "";
                            receiptDetailInfo.TariffID = "";
                            receiptDetailInfo.AdjustedQty = (decimal)0.0;
                            receiptDetailInfo.ReceivedQty = (decimal)0.0;
                            receiptDetailInfo.RejectedQty = (decimal)0.0;
                            receiptDetailInfo.ToLoc = "";
                            receiptDetailInfo.ConditionCode = "";
                            receiptDetailInfo.CaseCnt = (decimal)0.0;
                            receiptDetailInfo.InnerPack = (decimal)0.0;
                            receiptDetailInfo.Pallet = (decimal)0.0;
                            receiptDetailInfo.OtherUnit1 = 0.0f;
                            receiptDetailInfo.OtherUnit2 = 0.0f;
                            receiptDetailInfo.QcRequired = "";
                            receiptDetailInfo.DeclarationQty = (decimal)0;
                            InvLotInfo lottable = invLotDA.GetInvLotByID(db, tran, pickDetailInfo.Lot, dataBaseID[0]);
                            receiptDetailInfo.UnitPrice = lottable.UnitPrice;
                            // The extended price multiplies the lot's float unit price by the
                            // picked quantity converted to float.
                            receiptDetailInfo.ExtendedPrice = lottable.UnitPrice*Convert.ToSingle(pickDetailInfo.Qty);
                            // The returned goods target the original lot. ToLot and the lot
                            // attributes are copied from it, so receiving can put them back under
                            // the same lot values.
                            LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(db,tran,lottable.Lot,dataBaseID[0]);
                            receiptDetailInfo.ToLot = pickDetailInfo.Lot;
                            receiptDetailInfo.ReceiptLot = new ReceiptLotInfo();
                            receiptDetailInfo.ReceiptLot.LotAttr01 = lotAttributeInfo.LotAttr01;
                            receiptDetailInfo.ReceiptLot.LotAttr02 = lotAttributeInfo.LotAttr02;
                            receiptDetailInfo.ReceiptLot.LotAttr03 = lotAttributeInfo.LotAttr03;
                            // LotAttr03 falls back to the SKU's ItemNoID only when the original
                            // lot left it empty and the AutomaticallyWithTheItemNo setting is "Y".
                            if(string.IsNullOrEmpty(receiptDetailInfo.ReceiptLot.LotAttr03))
                            {
                                 SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("AutomaticallyWithTheItemNo",dataBaseID[0],pubParasInfo);
                                 if(sysSettingInfo!=null && sysSettingInfo.Value =="Y")
                                 {
                                    if(skuInfo!=null)
                                    {
                                     receiptDetailInfo.ReceiptLot.LotAttr03 = skuInfo.ItemNoID;
                                    }
                                 }
                            }
                            receiptDetailInfo.ReceiptLot.LotAttr04 = lotAttributeInfo.LotAttr04;
                            receiptDetailInfo.ReceiptLot.LotAttr05 = lotAttributeInfo.LotAttr05;
                            receiptDetailInfo.ReceiptLot.LotAttr06 = lotAttributeInfo.LotAttr06;
                            receiptDetailInfo.ReceiptLot.LotAttr07 = lotAttributeInfo.LotAttr07;
                            receiptDetailInfo.ReceiptLot.LotAttr08 = lotAttributeInfo.LotAttr08;
                            // LotAttr09 is upper-cased when copied.
                            receiptDetailInfo.ReceiptLot.LotAttr09 = lotAttributeInfo.LotAttr09.ToUpper();
                            receiptDetailInfo.ReceiptLot.LotAttr10 = lotAttributeInfo.LotAttr10;
                            receiptDetailInfo.ReceiptLot.ExternalLot = lotAttributeInfo.ExternalLot;
                            receiptDetailInfo.ReceiptLot.VendorID = lotAttributeInfo.VendorID;
                            receiptDetailInfo.ReceiptLot.ProduceDate = lotAttributeInfo.ProduceDate;
                            receiptDetailInfo.ReceiptLot.ExpiryDate = lotAttributeInfo.ExpiryDate;
                            // The receipt date in the lot is left at its default rather than taken
                            // from the original lot.
                            receiptDetailInfo.ReceiptLot.ReceiptDate = default(DateTime);
                            receiptDetailDA.InsertReceiptDetail(db, tran, receiptDetailInfo, dataBaseID[0]);

                            inMaxLineID += 10;
                        }
                    }
                    // The commit happens only when the order exists; lines with no pick rows
                    // produce a header-only commit.
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            if (!string.IsNullOrEmpty(tempReceiptID))
            {
                // The reload fetches the first 100 detail rows sorted by RD.RECEIPT_ID descending.
                // The returned ReceiptInfo is this fresh load, not the object built above.
                ReceiptDetailQueryEntity queryEntity = new ReceiptDetailQueryEntity();

                queryEntity.IsGetAll = false;
                queryEntity.CurrentPage = "0";
                queryEntity.PageSize = "100";
                queryEntity.SortField = "RD.RECEIPT_ID";
                queryEntity.SortDirection = "DESC";

                queryEntity.IsPalletized = "N";
                queryEntity.ReceiptID = tempReceiptID;

                receiptInfo = GetReceiptInfoByID(tempReceiptID, queryEntity);
            }

            return receiptInfo;
        }

        #endregion ASN创建界面需要绑定的功能

    }
}
