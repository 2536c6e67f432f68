/*
 * Business logic for receipt detail lines: querying, inserting, updating and deleting them,
 * receiving goods into inventory, creating and confirming putaway tasks, changing prices and
 * importing lines from a string grid. Public methods read dataBaseID[0], and most also read
 * pubParasInfo, so they need an instance built with the PubParasInfo constructor for a warehouse
 * that resolves. Every receiving path ends in the five-argument ExecuteReceiving, which works on a
 * transaction that a wrapper opens and then commits or rolls back. The wrappers then pass the
 * lines gathered in receiptDetailInfoLists to CEABLL.ReceivingPosting when PRILALIOWebService is
 * "Y". GetLocByPAStrategy picks putaway locations and falls back to "UNKNOWN".
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DALFactory ;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class ReceiptDetailBLL
    {       
        #region | 构造函数 : ReceiptDetailBLL();

        /// <summary>
        /// Data-access objects are created once per type through the DataAccess factory and are
        /// shared by every instance of this class. Because of that, each call made on them below
        /// passes the warehouse database ID explicitly instead of relying on anything set at
        /// construction.
        /// </summary>
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();        
        private static readonly IPutawayRuleDetailDA putawayRuleDetailDA = DataAccess.CreatePutawayRuleDetailDA();
        private static readonly ITaskDetailDA taskDetailDA = DataAccess.CreateTaskDetailDA();
        private static readonly ITradePartnerDA tradePartnerDA = DataAccess.CreateTradePartnerDA();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly IZoneDA zoneDA = DataAccess.CreateZoneDA();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        /// <summary>
        /// InsertReceiptDetail and UpdateReceiptDetail declare a local vendorDA that hides this
        /// field inside their vendor checks. AsnDetailImportByData uses this shared field directly.
        /// </summary>
        private static readonly IVendorDA vendorDA = DataAccess.CreateVendorDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly IFilterConfigDetailDA filterConfigDetailDA = DataAccess.CreateFilterConfigDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IIntransitDA inTransitDA = DataAccess.CreateIntransitDA();
        private static readonly IIntransitDetailDA inTransitDetailDA = DataAccess.CreateIntransitDetailDA();
        private static readonly IReceiptValidationDA receiptValidationDA = DataAccess.CreateReceiptValidationDA();
        private static readonly IInvHoldDA invHoldDA = DataAccess.CreateInvHoldDA();
        private static readonly IInvTransDA invTransDA = DataAccess.CreateInvTransDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
        private static readonly IXorderDetailDA xorderDetailDA = DataAccess.CreateXorderDetailDA();
        private static readonly IXordersDA xordersDA = DataAccess.CreateXordersDA();
        private static readonly IPurchaseOrderDA purchaseOrderDA = DataAccess.CreatePurchaseOrderDA();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        private static readonly IItemNoDA itemNoDA = DataAccess.CreateItemNoDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();

        /// <summary>
        /// Holds the result of commonMethod.GetDataBaseID for the warehouse given to a constructor.
        /// Element 0 is the database ID passed to every data-access call. Only the two warehouse
        /// constructors assign it, so any method reading dataBaseID[0] needs one of them to have
        /// succeeded.
        /// </summary>
        List<string> dataBaseID;
        /// <summary>
        /// Session parameters such as user ID and language, used for audit user IDs, alert language
        /// and many data-access calls. Only the PubParasInfo constructor assigns it, and only after
        /// the warehouse lookup returned a database list.
        /// </summary>
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Collects every line received through the five-argument ExecuteReceiving on this
        /// instance, in receiving order. The public receiving wrappers clear it only in their
        /// rollback paths and hand it to the external posting after the transaction ends. Lines
        /// from earlier successful calls on the same instance therefore stay in the list.
        /// </summary>
        List<ReceiptDetailInfo> receiptDetailInfoLists = new List<ReceiptDetailInfo>();

        /// <summary>
        /// 构造函数1
        /// </summary>
        public ReceiptDetailBLL()
        {
        }
        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="currentWH">传入前台用户登录时候所使用的WH_ID</param>
        public ReceiptDetailBLL(string currentWH)
        {
            // An empty or null warehouse code reports C002 without resolving anything. A code that
            // resolves to no database list reports C001. This constructor never sets pubParasInfo,
            // so methods that read the user ID or language need the PubParasInfo constructor
            // instead.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // The returned list is kept as is; later methods read only its first element as
                // the warehouse database ID.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_C002);
            }
        }
        /// <summary>
        /// 构造函数3
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public ReceiptDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // CurrentWH is read from the argument before any check, so a null argument fails here
            // before either alert code is reported.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);                
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_C001, tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new instance is discarded at once: pubParasInfo ends up referring to the
                    // caller's object, so later changes the caller makes to it are seen by this
                    // instance.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_C002, tempPubParasInfo.UserLanguage);
            }
        }

        #endregion

        #region | 页面初始化 : 接口

        /// <summary>
        /// 获取全部 ReceiptDetail 的信息列表
        /// </summary>       
        public DataSet GetAllReceiptDetail()
        {
            // Delegates directly to the data layer with the warehouse database ID and the session
            // parameters; no conversion of quantities is applied here.
            return receiptDetailDA.GetAllReceiptDetail(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        ///  通过Pager 查询实体类来查询相应结果
        /// </summary>
        /// <param name="receiptDetailQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetReceiptDetailInfoByPagerQueryEntity(ReceiptDetailQueryEntity receiptDetailQueryEntity)
        {
            // Each where entry is a column name followed directly by the raw query-entity value.
            // SkuID and Status must therefore already begin with their own comparison operator and
            // operand, as prepared by the caller.
            List<string> whereList = new List<string>();
            if (!string.IsNullOrEmpty(receiptDetailQueryEntity.SkuID))
            {
                whereList.Add(" RD.SKU_ID " + receiptDetailQueryEntity.SkuID);
            }
            if (!string.IsNullOrEmpty(receiptDetailQueryEntity.Status))
            {
                whereList.Add(" RD.STATUS " + receiptDetailQueryEntity.Status);
            }
            DataSet receiptDetailDs = null;

            // Only the exact value "Y" reads the LPN detail table; any other value, including
            // null, reads the plain receipt detail table.
            if (receiptDetailQueryEntity.IsPalletized == "Y")
            {
                receiptDetailDs = receiptDetailLpnDA.GetReceiptDetailByPagerQueryList(whereList, receiptDetailQueryEntity, dataBaseID[0], pubParasInfo);
            }
            else
            {
                receiptDetailDs = receiptDetailDA.GetReceiptDetailByPagerQueryList(whereList, receiptDetailQueryEntity, dataBaseID[0], pubParasInfo);
            }

            // Totals are added only when the data layer returned at least three tables and the
            // third has rows. Table 1 is then treated as a one-row summary that must hold a row,
            // and table 2 as the current page of detail rows.
            if (receiptDetailDs != null && receiptDetailDs.Tables.Count > 2)
            {
                if (receiptDetailDs.Tables[2] != null && receiptDetailDs.Tables[2].Rows.Count > 0)
                {
                    InboundHelper inboundHelper = new InboundHelper();
                    Dictionary<string, PackInfo> packInfoList = new Dictionary<string, PackInfo>();
                    // Columns.Add with only a name creates string columns, so the running sums
                    // written below are stored as text and parsed back with Convert.ToDecimal on
                    // each iteration.
                    receiptDetailDs.Tables[1].Columns.Add("LineID");
                    receiptDetailDs.Tables[1].Columns.Add("TotalExpectedQty");
                    receiptDetailDs.Tables[1].Columns.Add("TotalReceivedQty");
                    receiptDetailDs.Tables[1].Columns.Add("TotalGrossWgt");
                    receiptDetailDs.Tables[1].Columns.Add("TotalCube");
                    if (receiptDetailQueryEntity.IsPalletized == "Y")
                    {
                        // LineID receives the maximum line ID of this receipt, read from
                        // RECEIPT_DETAIL_LPN or RECEIPT_DETAIL to match the table that was
                        // queried.
                        receiptDetailDs.Tables[1].Rows[0]["LineID"] = commonMethod.GetMaxLineID("RECEIPT_DETAIL_LPN", receiptDetailQueryEntity.ReceiptID,  dataBaseID[0]);
                    }
                    else
                    {
                        receiptDetailDs.Tables[1].Rows[0]["LineID"] = commonMethod.GetMaxLineID("RECEIPT_DETAIL", receiptDetailQueryEntity.ReceiptID, dataBaseID[0]);
                    }

                    // The sums cover only the rows of the current page. Each iteration adds the
                    // row's stored values before the UOM conversion at the end of that same
                    // iteration, so the totals are built from the unconverted quantities while the
                    // displayed row quantities are converted.
                    for (int i = 0; i < receiptDetailDs.Tables[2].Rows.Count; i++)
                    {
                        // An empty total is seeded with the first row's value as text; later rows
                        // add as decimals. Example: expected quantities 10 and then 5 leave "10"
                        // after the first row and 15 after the second.
                        if (!string.IsNullOrEmpty(receiptDetailDs.Tables[1].Rows[0]["TotalExpectedQty"].ToString()))
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalExpectedQty"] = Convert.ToDecimal(receiptDetailDs.Tables[1].Rows[0]["TotalExpectedQty"]) + Convert.ToDecimal(receiptDetailDs.Tables[2].Rows[i]["EXPECTED_QTY"]);
                        }
                        else
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalExpectedQty"] = receiptDetailDs.Tables[2].Rows[i]["EXPECTED_QTY"].ToString();
                        }

                        if (!string.IsNullOrEmpty(receiptDetailDs.Tables[1].Rows[0]["TotalReceivedQty"].ToString()))
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalReceivedQty"] = Convert.ToDecimal(receiptDetailDs.Tables[1].Rows[0]["TotalReceivedQty"]) + Convert.ToDecimal(receiptDetailDs.Tables[2].Rows[i]["RECEIVED_QTY"]);
                        }
                        else
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalReceivedQty"] = receiptDetailDs.Tables[2].Rows[i]["RECEIVED_QTY"].ToString();
                        }
                        if (!string.IsNullOrEmpty(receiptDetailDs.Tables[1].Rows[0]["TotalGrossWgt"].ToString()))
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalGrossWgt"] = Convert.ToDecimal(receiptDetailDs.Tables[1].Rows[0]["TotalGrossWgt"]) + Convert.ToDecimal(receiptDetailDs.Tables[2].Rows[i]["GROSS_WGT"]);
                        }
                        else
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalGrossWgt"] = receiptDetailDs.Tables[2].Rows[i]["GROSS_WGT"].ToString();
                        }

                        if (!string.IsNullOrEmpty(receiptDetailDs.Tables[1].Rows[0]["TotalCube"].ToString()))
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalCube"] = Convert.ToDecimal(receiptDetailDs.Tables[1].Rows[0]["TotalCube"]) + Convert.ToDecimal(receiptDetailDs.Tables[2].Rows[i]["Cube"]);
                        }
                        else
                        {
                            receiptDetailDs.Tables[1].Rows[0]["TotalCube"] = receiptDetailDs.Tables[2].Rows[i]["Cube"].ToString();
                        }
                        // Pack records are cached per PACK_ID for the duration of this call. A
                        // page of 20 rows that uses two packs therefore performs two pack lookups
                        // instead of 20.
                        PackInfo packInfo = null;
                        if (packInfoList.ContainsKey(receiptDetailDs.Tables[2].Rows[i]["PACK_ID"].ToString()))
                        {
                            packInfo = packInfoList[receiptDetailDs.Tables[2].Rows[i]["PACK_ID"].ToString()];
                        }
                        else
                        {                            
                            packInfo = packDA.GetPackByID(receiptDetailDs.Tables[2].Rows[i]["PACK_ID"].ToString(), dataBaseID[0]);
                            packInfoList.Add(receiptDetailDs.Tables[2].Rows[i]["PACK_ID"].ToString(), packInfo);
                        }
                        // Both quantities of the row are replaced in place with values converted
                        // in mode "R" through the row's pack and UOM_ID. The totals in the summary
                        // row were already taken from the values before this replacement.
                        receiptDetailDs.Tables[2].Rows[i]["RECEIVED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptDetailDs.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptDetailDs.Tables[2].Rows[i]["RECEIVED_QTY"]), "R");
                        receiptDetailDs.Tables[2].Rows[i]["EXPECTED_QTY"] = inboundHelper.ExchangeUom(packInfo, receiptDetailDs.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(receiptDetailDs.Tables[2].Rows[i]["EXPECTED_QTY"]), "R");
                    }
                }
            }
            return receiptDetailDs;
        }

        /// <summary>
        ///  通过Pager 查询实体类来查询相应结果
        /// </summary>
        /// <param name="putawayDetailQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetPutAwayDetailByPagerQueryEntity(PutawayDetailQueryEntity putawayDetailQueryEntity)
        {
            // No where fragments are built here; the empty list and the whole query entity are
            // passed to the data layer unchanged.
            List<string> whereList = new List<string>();
            DataSet receiptDetailDs = null;
            receiptDetailDs = receiptDetailDA.GetPutAwayDetailByPagerQueryList(whereList, putawayDetailQueryEntity, dataBaseID[0], pubParasInfo);
            return receiptDetailDs;
        }

        /// <summary>
        /// 通过 获取ReceiptDetail 的信息列表
        /// </summary>
        /// <param name="receiptID"></param>
        /// <param name="receiptLineID"></param>
        /// <returns></returns>
        public ReceiptDetailInfo GetReceiptDetailInfoByID(string receiptID, string receiptLineID)
        {
            // Returns null when no line matches. Otherwise the expected, received and previously
            // received quantities are all converted in mode "R" through the line's pack and UOM
            // before the record is returned.
            ReceiptDetailInfo receiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(receiptID, receiptLineID, dataBaseID[0], pubParasInfo);
            if (receiptDetailInfo != null)
            {
                // HadReceivedQty is filled by a separate read of the quantity already received on
                // this line, and it is converted together with the other two quantities below.
                receiptDetailInfo.HadReceivedQty = receiptDetailDA.GetReceivedQtyByReceiptDetailID(receiptID, receiptLineID, dataBaseID[0]);
                InboundHelper inboundHelper = new InboundHelper();
                PackInfo packInfo = packDA.GetPackByID(receiptDetailInfo.PackID, dataBaseID[0]);
                receiptDetailInfo.ExpectedQty = inboundHelper.ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ExpectedQty, "R");
                receiptDetailInfo.ReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ReceivedQty, "R");
                receiptDetailInfo.HadReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.HadReceivedQty, "R");
            }
            return receiptDetailInfo;
        }

        /// <summary>
        ///  获取单个receiptid的多行明细
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public List<ReceiptDetailInfo> GetReceiptDetailInfoListByID(string receiptID)
        {
            // Returns the data layer's list as is, without any of the UOM conversion applied by
            // the single-line read above.
            return receiptDetailDA.GetReceiptDetailListByID(receiptID, dataBaseID[0], pubParasInfo);
        }


        /// <summary>
        /// 通过查询实体类 获取ReceiptDetial 详细信息
        /// </summary>
        /// <param name="receiptQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetReceiptDetailInfoByQueryEntity(ReceiptDetailQueryEntity receiptQueryEntity)
        {
            // info refers to the same query entity the caller passed in; no copy is made.
            ReceiptDetailQueryEntity info = receiptQueryEntity;
            List<string> whereList = new List<string>();
            if (!string.IsNullOrEmpty(info.ReceiptID))
            {
                whereList.Add(" RD.RECEIPT_ID " + info.ReceiptID);
            }
            if (!string.IsNullOrEmpty(info.ReceiptType))
            {
                whereList.Add(" RD.RECEIPT_TYPE " + info.ReceiptType);
            }
            if (!string.IsNullOrEmpty(info.OwnerID))
            {
                whereList.Add(" RD.OWNER_ID " + info.OwnerID);
            }
            if (!string.IsNullOrEmpty(info.ExternalReceiptID))
            {
                whereList.Add(" RD.EXTERNAL_RECEIPT_ID " + info.ExternalReceiptID);
            }
            if (!string.IsNullOrEmpty(info.ExpectedReceiptDate))
            {
                whereList.Add(" RD.EXPECTED_RECEIPT_DATE " + info.ExpectedReceiptDate);
            }
            if (!string.IsNullOrEmpty(info.LottableMatchRequired))
            {
                whereList.Add(" RD.LOTTABLE_MATCH_REQUIRED " + info.LottableMatchRequired);
            }
            if (!string.IsNullOrEmpty(info.IsActive))
            {
                whereList.Add(" RD.IS_ACTIVE " + info.IsActive);
            }
            if (!string.IsNullOrEmpty(info.Status))
            {
                // Unlike the other entries, this one has no space between the column name and the
                // appended value, so Status must begin with whitespace or an operator that can
                // follow RD.STATUS directly.
                whereList.Add("  RD.STATUS" + info.Status);
            }
            // All collected fragments are passed with the entity; an entity with no filled fields
            // produces an empty where list.
            DataSet ReceiptDetailDs = receiptDetailDA.GetReceiptDetailByQueryList(whereList, info, dataBaseID[0], pubParasInfo);
            return ReceiptDetailDs;
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <returns></returns>
        public string InsertReceiptDetail(ReceiptDetailInfo receiptDetailInfo)
        {
            string currentWH = dataBaseID[0];
            // Returns the new line ID as text on success. It returns an empty string when the
            // argument is null, when the insert affects no row, or when an exception reaches the
            // catch below.
            string insertCount = string.Empty;

            // Exceptions from the checks, the conversion and the insert are all handed to
            // CommonErrorHandler.ErrorHandler.
            try
            {
                // Insert 信息
                if (receiptDetailInfo != null)
                {
                    // 检查 ReceiptDetail ID是否是唯一的       
                    if (receiptDetailDA.CheckReceiptDetailIDUnique(receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), dataBaseID[0]))
                    {
                        // A true result from CheckReceiptDetailIDUnique is treated as a clash: the
                        // receipt and line pair already exists, and F4200_010 is reported with
                        // both IDs.
                        PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_010, pubParasInfo.UserLanguage, new List<string>() { receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString() });
                    }
                    //验证供应商是否存在
                    if (!string.IsNullOrEmpty(receiptDetailInfo.VendorID))
                    {
                        IVendorDA vendorDA = DataAccess.CreateVendorDA();
                        // For vendors the result reads the other way round: a false result from
                        // CheckVendorIDUnique is treated as an unknown vendor (F4200_006). Only a
                        // known vendor goes on to the per-user authorisation check, which reports
                        // F2130_002 when it fails.
                        if (!vendorDA.CheckVendorIDUnique(receiptDetailInfo.VendorID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_006, pubParasInfo.UserLanguage, new List<string>() { receiptDetailInfo.VendorID });
                        }
                        //判断当前用户是否具有该供应商的ID的权限
                        else if (!vendorDA.CheckAuthorizationVendorIDUserID(receiptDetailInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F2130_002, pubParasInfo.UserLanguage, new List<string>() { receiptDetailInfo.VendorID });
                        }
                    }
                    //验证货品是否存在
                    if (!skuDA.CheckSkuIDUnique(receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, dataBaseID[0]))
                    {
                        // The SKU is looked up by owner and SKU ID together; a false result
                        // reports F4200_011 with the SKU ID.
                        PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_011, pubParasInfo.UserLanguage, new List<string>() { receiptDetailInfo.SkuID });
                    }
                    InboundHelper helper = new InboundHelper();
                    
                    // ExpectedQty is converted in mode "W" through the line's pack and UOM before
                    // it is stored. The read paths in this class convert in mode "R" through the
                    // same pack and UOM, so the two directions must stay paired.
                    receiptDetailInfo.ExpectedQty = helper.ExchangeUom(receiptDetailInfo.PackID, receiptDetailInfo.UomID, receiptDetailInfo.ExpectedQty, "W", dataBaseID[0]);
                    // The creator is also recorded as the updater, and both the created and
                    // updated timestamps take the server's current time.
                    receiptDetailInfo.UpdatedBy = receiptDetailInfo.CreatedBy;
                    receiptDetailInfo.CreatedDate = DateTime.Now;
                    receiptDetailInfo.UpdatedDate = DateTime.Now;

                    // Only the exact value "N" goes to RECEIPT_DETAIL; any other value, including
                    // null, goes to the LPN table. This is the reverse of the query paths, which
                    // test for "Y".
                    if (receiptDetailInfo.IsPalletized == "N")
                    {                        
                        if (receiptDetailDA.InsertReceiptDetail(receiptDetailInfo, dataBaseID[0]) > 0)
                        {
                            // The audit record receives null as the old image and the new line as
                            // the new image, tagged with the table that was written.
                            AuditDataBLL auditDataBLL = new AuditDataBLL();
                            auditDataBLL.InsertAuditData(null, receiptDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "RECEIPT_DETAIL", dataBaseID[0]);
                            insertCount = receiptDetailInfo.ReceiptLineID.ToString();

                        }
                    }
                    else
                    {
                        // A palletized line without an LPN takes the next number from the "LPN"
                        // sequence before it is inserted.
                        if (string.IsNullOrEmpty(receiptDetailInfo.LpnID))
                        {
                            receiptDetailInfo.LpnID = commonMethod.GenNextNumStr("LPN", dataBaseID[0]);
                        }
                        if (receiptDetailLpnDA.InsertReceiptDetailLpn(receiptDetailInfo, dataBaseID[0]) > 0)
                        {
                            AuditDataBLL auditDataBLL = new AuditDataBLL();
                            auditDataBLL.InsertAuditData(null, receiptDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "RECEIPT_DETAIL_LPN", dataBaseID[0]);
                            insertCount = receiptDetailInfo.ReceiptLineID.ToString();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }

            return insertCount;
        }

        /// <summary>
        /// 更新 
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <returns></returns>
        public string UpdateReceiptDetail(ReceiptDetailInfo receiptDetailInfo)
        {
            string currentWH = dataBaseID[0];
            // On success the result reads as the receipt ID and line ID separated by " , ";
            // otherwise it stays empty.
            string updateCount = string.Empty;

            try
            {
                // CreatedDate on the passed object is overwritten with the current time, just as
                // UpdatedDate is; the updater comes from the session, so pubParasInfo must be set.
                receiptDetailInfo.CreatedDate = DateTime.Now;
                receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                receiptDetailInfo.UpdatedDate = DateTime.Now;

                //验证供应商是否存在
                if (!string.IsNullOrEmpty(receiptDetailInfo.VendorID))
                {
                    IVendorDA vendorDA = DataAccess.CreateVendorDA();
                    // Same vendor rules as on insert: a false result from CheckVendorIDUnique
                    // means an unknown vendor, and a known vendor must also be authorised for the
                    // current user.
                    if (!vendorDA.CheckVendorIDUnique(receiptDetailInfo.VendorID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_006, pubParasInfo.UserLanguage, new List<string>() { receiptDetailInfo.VendorID });
                    }
                    //判断当前用户是否具有该供应商的ID的权限
                    else if (!vendorDA.CheckAuthorizationVendorIDUserID(receiptDetailInfo.VendorID, dataBaseID[0], pubParasInfo))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F2130_002, pubParasInfo.UserLanguage, new List<string>() { receiptDetailInfo.VendorID });
                    }
                }
                InboundHelper helper = new InboundHelper();
                
                // The incoming ExpectedQty is converted in mode "W" before the write, matching the
                // conversion used on insert.
                receiptDetailInfo.ExpectedQty = helper.ExchangeUom(receiptDetailInfo.PackID, receiptDetailInfo.UomID, receiptDetailInfo.ExpectedQty, "W", dataBaseID[0]);
                // The old image is read before the write so that the audit record can hold both
                // states. It is read through receiptDetailDA for both the plain and the palletized
                // branch.
                ReceiptDetailInfo oldReceiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), dataBaseID[0], pubParasInfo);
                // Only "N" writes to RECEIPT_DETAIL; every other value, including null, writes to
                // the LPN table.
                if (receiptDetailInfo.IsPalletized == "N")
                {
                    if (receiptDetailDA.UpdateReceiptDetail(receiptDetailInfo, dataBaseID[0]) > 0)
                    {
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        auditDataBLL.InsertAuditData(oldReceiptDetailInfo, receiptDetailInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_DETAIL", dataBaseID[0]);
                        updateCount = receiptDetailInfo.ReceiptID + " , " + receiptDetailInfo.ReceiptLineID;
                    }
                }
                else
                {
                    if (receiptDetailLpnDA.UpdateReceiptDetailLpn(receiptDetailInfo, dataBaseID[0]) > 0)
                    {
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        auditDataBLL.InsertAuditData(oldReceiptDetailInfo, receiptDetailInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_DETAIL_LPN", dataBaseID[0]);
                        updateCount = receiptDetailInfo.ReceiptID + " , " + receiptDetailInfo.ReceiptLineID;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }

            return updateCount;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string DeleteReceiptDetail(List<string> receiptID, List<string> receiptLineID)
        {
            string currentWH = dataBaseID[0];
            string deleteCount = string.Empty;
            // Opens its own connection and transaction. The reads of the old images, the delete
            // and the audit records all share it, so an exception rolls back every listed line
            // together.
            DataBase database = new DataBase();
            DbConnection cn = database.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();

            try
            {
                // The two lists are paired by index, so they must have the same length; a mismatch
                // reports F4200_012.
                if (receiptID.Count != receiptLineID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_012, pubParasInfo.UserLanguage);
                }
                List<ReceiptDetailInfo> oldReceiptDetailInfoList = new List<ReceiptDetailInfo>();
                ReceiptDetailInfo oldReceiptDetailInfo = null;
                // Old images are read inside the transaction before the delete, in list order, so
                // oldReceiptDetailInfoList[i] lines up with receiptID[i] and receiptLineID[i].
                for (int i = 0; i < receiptID.Count; i++)
                {
                    oldReceiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(database, tran, receiptID[i], receiptLineID[i], currentWH, pubParasInfo);
                    oldReceiptDetailInfoList.Add(oldReceiptDetailInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // One call deletes all listed lines. Audit records and result text are produced
                // only when it reports at least one affected row, and then for every pair in the
                // lists.
                if (receiptDetailDA.DeleteReceiptDetail(database, tran, receiptID, receiptLineID, currentWH) > 0)
                {
                    for (int i = 0; i < receiptID.Count; i++)
                    {
                        auditDataBLL.InsertAuditData(database, tran, oldReceiptDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "RECEIPT_DETAIL", currentWH);
                        deleteCount += receiptID[i] + " , " + receiptLineID[i] + " ; ";
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }
            // Only the last character, the trailing space, is removed, so the example above
            // returns "R1 , 10 ; R2 , 20 ;".
            if (deleteCount.Length > 0)
            {
                return deleteCount.Substring(0, deleteCount.Length - 1);
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// 执行收货
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <returns></returns>
        public string ExecuteReceiving(ReceiptDetailInfo receiptDetailInfo)
        {
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];

            // Validation runs before any connection is opened and reads outside the transaction.
            // Its exceptions are not caught in this method, so they propagate to the caller and
            // nothing is received.
            ReceivingValidate(receiptDetailInfo, whLoginID);

            // The header is read outside the transaction and handed to the transactional overload,
            // which sets its ReceiptDate and passes it to the header update.
            ReceiptInfo receipt = receiptDA.GetReceiptByID(receiptDetailInfo.ReceiptID, whLoginID, pubParasInfo);
            DataBase database = new DataBase();
            DbConnection cn = database.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();

            try
            {
                insertCount = ExecuteReceiving(database, tran, receipt, receiptDetailInfo, whLoginID);
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // On rollback the collected lines are cleared, so nothing that was rolled back is
                // passed to the posting step below.
                receiptDetailInfoLists.Clear();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }

            //SAP执行交互接口
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("PRILALIOWebService", whLoginID, pubParasInfo);
            // The posting step runs whether the transaction committed or rolled back. After a
            // rollback the list has just been cleared, so nothing is posted.
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receiptDetailInfoLists.Count > 0)
                    {
                        // The header is read again from the receipt of the first collected line.
                        // Its Udf2 and Udf3 are copied into each line's Udf3 and Udf4 before
                        // posting.
                        ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(receiptDetailInfoLists[0].ReceiptID, whLoginID, pubParasInfo);
                        foreach (ReceiptDetailInfo receiptDetailInfo1 in receiptDetailInfoLists)
                        {
                            receiptDetailInfo1.Udf3 = receiptInfo.Udf2;
                            receiptDetailInfo1.Udf4 = receiptInfo.Udf3;
                        }
                        CEABLL cEABLL = new CEABLL(pubParasInfo);
                        // A non-empty result from ReceivingPosting is stored in the header's Udf10
                        // and written with UpdateReceipt, outside any transaction.
                        receiptInfo.Udf10 = cEABLL.ReceivingPosting(receiptDetailInfoLists);
                        if (!string.IsNullOrEmpty(receiptInfo.Udf10))
                        {
                            receiptDA.UpdateReceipt(receiptInfo, whLoginID);
                        }
                    }
                }
            }

            // Returns the received line ID, or an empty string when the transactional step threw.
            return insertCount;
        }

        /// <summary>
        /// 扫描RO执行收货
        /// </summary>
        /// <param name="receiptDetailList"></param>
        /// <returns></returns>
        public string ExecuteScanReceiving(List<ReceiptDetailInfo> receiptDetailList)
        {
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];
            // The header is read for the first element's receipt, so the list must not be empty,
            // and every line is received against that one header.
            ReceiptInfo receipt = receiptDA.GetReceiptByID(receiptDetailList[0].ReceiptID, whLoginID, pubParasInfo);
            DataBase database = new DataBase();
            DbConnection cn = database.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();
            try
            {
                // Entries without a receipt ID or SKU are skipped. The others share one
                // transaction, so a failure in any scanned line rolls back all of them.
                // ReceivingValidate is not called on this path.
                foreach (var rcptD in receiptDetailList)
                {
                    ReceiptDetailInfo receiptDetailInfo = rcptD;
                    if (!String.IsNullOrEmpty(receiptDetailInfo.ReceiptID)
                        && !String.IsNullOrEmpty(receiptDetailInfo.SkuID))
                    {
                        ExecuteReceiving(database, tran, receipt, receiptDetailInfo, whLoginID);
                    }
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                receiptDetailInfoLists.Clear();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }

            //SAP执行交互接口
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("PRILALIOWebService", whLoginID, pubParasInfo);
            // Same posting step as in the single-line overload, based on the lines collected
            // during this call and any left from earlier successful calls.
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receiptDetailInfoLists.Count > 0)
                    {
                        ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(receiptDetailInfoLists[0].ReceiptID, whLoginID, pubParasInfo);
                        foreach (ReceiptDetailInfo receiptDetailInfo1 in receiptDetailInfoLists)
                        {
                            ReceiptDetailInfo receiptDetailInfo = receiptDetailInfo1;
                            receiptDetailInfo.Udf3 = receiptInfo.Udf2;
                            receiptDetailInfo.Udf4 = receiptInfo.Udf3;
                        }
                        CEABLL cEABLL = new CEABLL(pubParasInfo);
                        receiptInfo.Udf10 = cEABLL.ReceivingPosting(receiptDetailInfoLists);
                        if (!string.IsNullOrEmpty(receiptInfo.Udf10))
                        {
                            receiptDA.UpdateReceipt(receiptInfo, whLoginID);
                        }
                    }
                }
            }

            return insertCount;
        }

        /// <summary>
        /// 执行收货 直通收货/传入入库单信息
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <returns></returns>
        public string ExecuteReceiving(ReceiptInfo receipt, ReceiptDetailInfo receiptDetailInfo)
        {
            // Receives one line against a header the caller already holds. No ReceivingValidate
            // call runs first, and the caller's header object is the one updated and later used
            // for posting.
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];
            IntransitDetailBLL intransitDetailBLL = new IntransitDetailBLL();
            IntransitBLL intransitBLL = new IntransitBLL();
            DataBase database = new DataBase();
            DbConnection cn = database.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();
            try
            {
                insertCount = ExecuteReceiving(database, tran, receipt, receiptDetailInfo, whLoginID);
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                receiptDetailInfoLists.Clear();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }
            //SAP执行交互接口
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("PRILALIOWebService", whLoginID, pubParasInfo);
            // Same posting step as above, except that the header is not read again from the
            // database.
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receiptDetailInfoLists.Count > 0)
                    {
                        // receiptInfo ends up referring to the caller's receipt, so Udf10 is set
                        // on that same object and then written with UpdateReceipt.
                        ReceiptInfo receiptInfo = new ReceiptInfo();
                        receiptInfo = receipt;
                        foreach (ReceiptDetailInfo receiptDetailInfo1 in receiptDetailInfoLists)
                        {
                            receiptDetailInfo1.Udf3 = receiptInfo.Udf2;
                            receiptDetailInfo1.Udf4 = receiptInfo.Udf3;
                        }
                        CEABLL cEABLL = new CEABLL(pubParasInfo);
                        receiptInfo.Udf10 = cEABLL.ReceivingPosting(receiptDetailInfoLists);
                        if (!string.IsNullOrEmpty(receiptInfo.Udf10))
                        {
                            receiptDA.UpdateReceipt(receiptInfo, whLoginID);
                        }
                    }
                }
            }

            return insertCount;
        }

        /// <summary>
        /// 批次收货 传入入库单信息
        /// </summary>
        /// <param name="receiptDetailInfoList"></param>
        /// <returns></returns>
        public string ExecuteReceiving(ReceiptInfo receipt, List<ReceiptDetailInfo> receiptDetailInfoList)
        {
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];

            DataBase database = new DataBase();
            DbConnection cn = database.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();

            try
            {                
                for (int i = 0; i < receiptDetailInfoList.Count; i++)
                {
                    insertCount = insertCount + ExecuteReceiving(database, tran, receipt, receiptDetailInfoList[i], whLoginID) + ",";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                receiptDetailInfoLists.Clear();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }

            //SAP执行交互接口
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("PRILALIOWebService", whLoginID, pubParasInfo);
            // Posts the lines collected during this call, plus any kept from earlier successful
            // calls on the same instance, using the caller's header for Udf2, Udf3 and Udf10.
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receiptDetailInfoLists.Count > 0)
                    {
                        ReceiptInfo receiptInfo = new ReceiptInfo();
                        receiptInfo = receipt;
                        foreach (ReceiptDetailInfo receiptDetailInfo in receiptDetailInfoLists)
                        {
                            receiptDetailInfo.Udf3 = receiptInfo.Udf2;
                            receiptDetailInfo.Udf4 = receiptInfo.Udf3;
                        }
                        CEABLL cEABLL = new CEABLL(pubParasInfo);
                        receiptInfo.Udf10=cEABLL.ReceivingPosting(receiptDetailInfoLists);
                        if (!string.IsNullOrEmpty(receiptInfo.Udf10))
                        {
                            receiptDA.UpdateReceipt(receiptInfo, whLoginID);
                        }
                    }
                }
            }

            // The trailing comma is removed. After a rollback, insertCount still holds the IDs
            // gathered before the failing line, and those are returned.
            return string.IsNullOrEmpty(insertCount) ? "" : insertCount.Substring(0, insertCount.Length - 1);
        }


        /// <summary>
        /// Receives one line inside the caller's transaction and returns its line ID as text; it
        /// does not commit or roll back itself. In order, it checks the header setting, status,
        /// location and pack; resolves the lot and location; posts the inventory transaction and
        /// quantity updates; updates the line, header, PO and in-transit records; and may create
        /// putaway tasks and update flow-through orders. Exceptions go to the caller, which must
        /// roll back.
        /// </summary>
        public string ExecuteReceiving(DataBase dataBase, DbTransaction tran, ReceiptInfo receipt, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            string insertCount = string.Empty;
            string transID = string.Empty;
            InboundHelper helper = new InboundHelper();
            IntransitDetailBLL intransitDetailBLL = new IntransitDetailBLL();
            IntransitBLL intransitBLL = new IntransitBLL();

            //是否进行SAP校验
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID(dataBase, tran, "ReceivingCheckSAPValidation", whLoginID, pubParasInfo);
            // When the setting read here is "Y", NORMAL and CROSSDOCK receipts (compared in upper
            // case) need their authentication flag set to "Y", otherwise F4200_025 is reported. A
            // null header skips only this check.
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receipt != null && (receipt.ReceiptType.ToUpper() == "NORMAL" || receipt.ReceiptType.ToUpper() == "CROSSDOCK"))
                    {
                        if (receipt.SAPAuthentication.ToUpper() != "Y")
                        {
                            PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_025, pubParasInfo.UserLanguage);
                        }
                    }
                }
            }

            // Lines already ReceivedComplete, Cancelled or Closed report F4200_013. The status is
            // taken from the passed object, not from a fresh read.
            if (receiptDetailInfo.Status == ReceiptStatus.ReceivedComplete || receiptDetailInfo.Status == ReceiptStatus.Cancelled || receiptDetailInfo.Status == ReceiptStatus.Closed)
            {
                PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_013, pubParasInfo.UserLanguage);
            }
            // A given ToLoc must exist (F4200_014). An empty ToLoc is allowed here and is filled
            // by strategy further down.
            if (!string.IsNullOrEmpty(receiptDetailInfo.ToLoc))
            {
                if (!locationDA.CheckLocationIDUnique(dataBase, tran, receiptDetailInfo.ToLoc, whLoginID))
                {
                    PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_014, pubParasInfo.UserLanguage);
                }
            }
            // The line's pack must exist in this warehouse, otherwise F4200_015 is reported.
            if (!packDA.CheckPackIDUnique(dataBase, tran, receiptDetailInfo.PackID, whLoginID))
            {
                PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_015, pubParasInfo.UserLanguage);
            }

            // LotAttr10 is forced to the receipt ID before the lot lookup, so the receipt number
            // is part of the attributes that CheckLotAttributeInfo uses to supply ToLot.
            receiptDetailInfo.ReceiptLot.LotAttr10 = receiptDetailInfo.ReceiptID;
            receiptDetailInfo.ToLot = helper.CheckLotAttributeInfo(dataBase, tran, receiptDetailInfo.ReceiptLot, receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, whLoginID, pubParasInfo.UserID);

            // A given ToLoc goes through the location attribute check. Otherwise
            // GetLocByPAStrategy picks one from the SKU's putaway rule and may return the literal
            // "UNKNOWN", which is then used as the receiving location.
            if (!string.IsNullOrEmpty(receiptDetailInfo.ToLoc))
            {
                helper.CheckLocationAttribute(dataBase, tran, receiptDetailInfo, whLoginID);
            }
            else
            {
                //如果没有指定收货ToLoc, 则根据策略自动生成
                GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, receiptDetailInfo.ToLot, receiptDetailInfo.ToLoc, receiptDetailInfo.ToLpnID, receiptDetailInfo.ReceivedQty);
                receiptDetailInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
            }

            // The inventory transaction is written first. Its ID becomes TransID on the putaway
            // pieces below and is the key RevertSkuLocExpectQtyAndDeletePendingPATask uses to find
            // tasks of this receipt.
            transID = helper.InsertInvTrans(dataBase, tran, receiptDetailInfo, TransType.Receipt, TransSourceType.ReceiptDetailAdd, TransStatus.OK, receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID, whLoginID);
            // The four inventory tables are updated in the "add" direction with the line's
            // ReceivedQty, ToLot, ToLoc and ToLpnID.
            helper.UpdateInvSkuLocQty(dataBase, tran, receiptDetailInfo, "add", whLoginID);
            helper.UpdateInvLotQty(dataBase, tran, receiptDetailInfo, "add", whLoginID);
            helper.UpdateLpn(dataBase, tran, receiptDetailInfo, "add", whLoginID);
            helper.UpdateInvLotLocLpn(dataBase, tran, receiptDetailInfo, "add", whLoginID);
            // The line's quantities and status are updated before the header, so the header update
            // sees this receipt.
            helper.UpdateReceiptDetailQtyStatus(dataBase, tran, receipt, receiptDetailInfo, "add", whLoginID, pubParasInfo);
            // receipt must not be null from here on. Its ReceiptDate is set from the line's
            // received date before the header update, so the header carries the date of the latest
            // receipt.
            receipt.ReceiptDate = receiptDetailInfo.ReceivedDate;
            helper.UpdateReceiptQtyStatus(dataBase, tran, receipt, whLoginID, pubParasInfo);
            if (!string.IsNullOrEmpty(receiptDetailInfo.PoID))
            {
                helper.UpdatePoQtyStatus(dataBase, tran, receiptDetailInfo, "add", whLoginID, pubParasInfo);
            }
            // For Transfer receipts with a second external ID, the in-transit record named by that
            // ID is updated in the database of the user who created the receipt (lastWH).
            // In-transit lines are matched by OrderLineID equal to this receipt line ID.
            if (receipt.ReceiptType == ReceiptTypes.Transfer)
            {
                if (!string.IsNullOrEmpty(receipt.ExternalReceiptId2))
                {
                    // Element 0 is taken without a check, so the creator must resolve to at least
                    // one database.
                    string lastWH = commonMethod.GetDataBaseID(dataBase, tran, receipt.CreatedBy)[0];                    
                    IntransitInfo intransitInfo = intransitBLL.GetIntransitInfoByID(dataBase, tran, receipt.ExternalReceiptId2, receipt.CreatedBy);
                    if (intransitInfo != null && !string.IsNullOrEmpty(intransitInfo.IntransitID))
                    {
                        if (intransitInfo.IntransitDetailInfos != null && intransitInfo.IntransitDetailInfos.Count > 0)
                        {
                            foreach (IntransitDetailInfo intransitDetailInfo in intransitInfo.IntransitDetailInfos)
                            {
                                if (intransitDetailInfo.OrderLineID == receiptDetailInfo.ReceiptLineID)
                                {
                                    // The in-memory ReceivedQty is raised first so that the
                                    // derived detail status reflects this receipt. The database
                                    // update is then given this line's ReceivedQty together with
                                    // that status.
                                    intransitDetailInfo.ReceivedQty = intransitDetailInfo.ReceivedQty + receiptDetailInfo.ReceivedQty;
                                    string intransitDetailStatus = intransitDetailBLL.GetIntransitDetailStatus(intransitDetailInfo);
                                    inTransitDetailDA.UpdateIntransitDetailQty(dataBase, tran, intransitInfo.OrderID, receiptDetailInfo.ReceiptLineID.ToString(), IntransitUpdateType.ReceivedQty, receiptDetailInfo.ReceivedQty, intransitDetailStatus, receiptDetailInfo.UpdatedBy, lastWH);
                                }
                            }
                        }
                        // The header status is derived from the in-memory details, which now
                        // include the raised quantity. It is written even when no detail line
                        // matched.
                        string intransitInfoStatus = intransitBLL.GetIntransitInfoStatus(intransitInfo);
                        inTransitDA.UpdateIntransitStatus(dataBase, tran, intransitInfo.IntransitID, intransitInfoStatus, receiptDetailInfo.UpdatedBy, lastWH);
                    }
                }
            }
            // The line is recorded for the external posting before the putaway steps. If those
            // steps throw, the wrapper's rollback handler clears the list.
            insertCount = receiptDetailInfo.ReceiptLineID.ToString();
            receiptDetailInfoLists.Add(receiptDetailInfo);

            // Putaway tasks are created in this call only for SKUs whose CalculatePutawayLocation
            // is RECEIVING in any letter case. A missing SKU record skips this block.
            SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, tran, receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, whLoginID);
            if (skuInfo != null)
            {
                if (skuInfo.CalculatePutawayLocation.ToUpper() == "RECEIVING")
                {
                    InventoryMgtBLL inventoryMgtBll = new InventoryMgtBLL(pubParasInfo);
                    // Putaway tasks already linked to this transaction ID are first reversed and
                    // deleted, so their expected and pending quantities are not counted twice.
                    RevertSkuLocExpectQtyAndDeletePendingPATask(dataBase, tran, inventoryMgtBll, transID, pubParasInfo.UserID, whLoginID);
                    List<ReceiptPutawayInfo> receiptPutawayInfoList = null;
                    // Without a target LPN the quantity is split into pack-sized pieces, each with
                    // a new LPN, by PalletizingForReceiving. With a target LPN a single piece
                    // covers the whole received quantity on that LPN.
                    if (string.IsNullOrEmpty(receiptDetailInfo.ToLpnID))
                    {
                        receiptPutawayInfoList = PalletizingForReceiving(dataBase, tran, receiptDetailInfo, skuInfo, transID, whLoginID);
                    }
                    else
                    {
                        receiptPutawayInfoList = new List<ReceiptPutawayInfo>();
                        ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                        receiptPutawayInfo.CaseID = receiptDetailInfo.CaseID;
                        receiptPutawayInfo.CondititonCode = receiptDetailInfo.ConditionCode;
                        // The piece starts where the goods were just received: the line's ToLoc
                        // and ToLpnID become its FromLoc, FromLpnID and Lpn.
                        receiptPutawayInfo.FromLoc = receiptDetailInfo.ToLoc;
                        receiptPutawayInfo.FromLpnID = receiptDetailInfo.ToLpnID;
                        receiptPutawayInfo.Lot = receiptDetailInfo.ToLot;
                        receiptPutawayInfo.Lpn = receiptDetailInfo.ToLpnID;
                        receiptPutawayInfo.OwnerID = receiptDetailInfo.OwnerID;
                        receiptPutawayInfo.PackID = receiptDetailInfo.PackID;
                        receiptPutawayInfo.Qty = receiptDetailInfo.ReceivedQty;
                        receiptPutawayInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                        receiptPutawayInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID.ToString();
                        receiptPutawayInfo.SkuID = receiptDetailInfo.SkuID;
                        GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptPutawayInfo.ReceiptID, receiptPutawayInfo.ReceiptLineID, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.Lpn, receiptPutawayInfo.Qty);
                        // The destination is chosen by strategy again for this piece's LPN and
                        // quantity, independently of the receiving location chosen above.
                        receiptPutawayInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                        receiptPutawayInfo.TransID = transID;
                        receiptPutawayInfo.Uom = receiptDetailInfo.UomID;
                        receiptPutawayInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
                        receiptPutawayInfo.WhID = receiptDetailInfo.WhID;
                        receiptPutawayInfoList.Add(receiptPutawayInfo);

                    }
                    if (receiptPutawayInfoList != null && receiptPutawayInfoList.Count > 0)
                    {
                        for (int i = 0; i < receiptPutawayInfoList.Count; i++)
                        {
                            GeneratePutAway(dataBase, tran, receiptPutawayInfoList[i], whLoginID);
                        }
                    }
                }
            }
            // Lines that carry a PO ID also update the flow-through order lines tied to that PO,
            // inside the same transaction.
            if (!string.IsNullOrEmpty(receiptDetailInfo.PoID))
            {
                // 更新采购单跟直通分配单的数量
                ReceiveingUpdateXorderDetail(dataBase, tran, receiptDetailInfo, whLoginID);
            }            
            return insertCount;
        }

        /// <summary>
        /// 一键收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string ExecuteReceivingAll(string receiptID)
        {
            // Receives every New or InReceiving line of a receipt at its outstanding quantity.
            // Lines are validated and prepared one by one, grouped into batches of 100, and each
            // batch is received in its own transaction through the list overload of
            // ExecuteReceiving. Returns the error entries of failed batches, comma-joined.
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];
            string updatedBy = pubParasInfo.UserID;

            try
            {
                //是否进行SAP校验
                ReceiptInfo receipt = receiptDA.GetReceiptByID(receiptID, whLoginID, pubParasInfo);
                // Same header authentication check as in the transactional receiving method, here
                // done once for the whole receipt before any line is read.
                SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("ReceivingCheckSAPValidation", whLoginID, pubParasInfo);
                if (sysSettingInfo != null)
                {
                    if (sysSettingInfo.Value == "Y")
                    {
                        // A missing header skips this check but then fails at the IsPalletized
                        // read below; that exception reaches the outer catch.
                        if (receipt != null && (receipt.ReceiptType.ToUpper() == "NORMAL" || receipt.ReceiptType.ToUpper() == "CROSSDOCK"))
                        {
                            if (receipt.SAPAuthentication.ToUpper() != "Y")
                            {
                                PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_025, pubParasInfo.UserLanguage);
                            }
                        }
                    }
                }

                //获取入库单明细
                List<ReceiptDetailInfo> receiptDetailInfos = null;
                // A fixed status filter passed to the data layer; no caller input is part of this
                // fragment.
                string sql = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving') ";
                if (receipt.IsPalletized == "Y")
                {
                    receiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailListByWhere(receiptID, sql, whLoginID, pubParasInfo);
                }
                else
                {
                    receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(receiptID, sql, whLoginID, pubParasInfo);
                }

                if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
                {
                    InboundHelper inboundHelper = new InboundHelper();
                    List<List<ReceiptDetailInfo>> receiptDetailInfosList = new List<List<ReceiptDetailInfo>>();
                    List<ReceiptDetailInfo> receiptDetailInfosBatch = new List<ReceiptDetailInfo>();

                    // Per-call caches: SKU records keyed by owner ID and SKU ID concatenated,
                    // validation records keyed by validation ID. They spare repeated lookups for
                    // lines that share a SKU.
                    Dictionary<string, SkuInfo> skuInfoPool = new Dictionary<string, SkuInfo>();
                    Dictionary<string, ReceiptValidationInfo> receiptValidationInfoPool = new Dictionary<string, ReceiptValidationInfo>();

                    // i counts batches already closed, k the lines in the open batch, and j the
                    // lines skipped because they are already ReceivedComplete.
                    int i = 0;
                    int j = 0;
                    int k = 0;
                    for (int n = 0; n < receiptDetailInfos.Count; n++)
                    {
                        // Only lines not yet ReceivedComplete are validated and batched; the rest
                        // are only counted in j.
                        if (receiptDetailInfos[n].Status != ReceiptStatus.ReceivedComplete)
                        {
                            #region | 该行项目没有接收
                            //备注：库存验证-物料验证-条码验证
                            //      批次属性必须验证
                            //      库位编码可以为空（默认以接收库位）

                            SkuInfo skuInfo = null;
                            if (skuInfoPool.ContainsKey(receiptDetailInfos[n].OwnerID + receiptDetailInfos[n].SkuID))
                            {
                                skuInfo = skuInfoPool[receiptDetailInfos[n].OwnerID + receiptDetailInfos[n].SkuID];
                            }
                            else
                            {                                
                                skuInfo = skuDA.GetSkuByID(receiptDetailInfos[n].OwnerID, receiptDetailInfos[n].SkuID, whLoginID);
                                skuInfoPool.Add(receiptDetailInfos[n].OwnerID + receiptDetailInfos[n].SkuID, skuInfo);
                            }

                            ReceiptValidationInfo receiptValidationInfo = null;
                            // skuInfo is read here without a null check, so every line's owner and
                            // SKU must resolve to a SKU record.
                            if (receiptValidationInfoPool.ContainsKey(skuInfo.ReceiptValidationID))
                            {
                                receiptValidationInfo = receiptValidationInfoPool[skuInfo.ReceiptValidationID];
                            }
                            else
                            {
                                receiptValidationInfo = receiptValidationDA.GetReceiptValidationByID(skuInfo.ReceiptValidationID, whLoginID);
                                receiptValidationInfoPool.Add(skuInfo.ReceiptValidationID, receiptValidationInfo);
                            }

                            // The line's own LPN becomes the target LPN before validation, so the
                            // no-LPN rule tests the line's LpnID.
                            receiptDetailInfos[n].ToLpnID = receiptDetailInfos[n].LpnID;
                            // Validation runs on the quantity still held on the line, before
                            // InitReceiptDetailInfo4Receiving replaces ReceivedQty with the
                            // outstanding quantity.
                            ReceivingValidate(receiptDetailInfos[n], receiptValidationInfo, whLoginID);
                            // Maps ASN reference fields into lot attributes, checks mandatory lot
                            // attributes and sets ReceivedQty to ExpectedQty minus the already
                            // received quantity. It throws when a mandatory attribute is missing.
                            receiptDetailInfos[n] = InitReceiptDetailInfo4Receiving(receiptDetailInfos[n], inboundHelper, whLoginID);

                            //保质期验证
                            if (skuInfo.ShelfLifeIndicator == "Y")
                            {

                                // Shelf-life rule: for code type E, the receipt date plus
                                // ShelfLifeOnReceiving days must not be after the expiry date; for
                                // any other type, the produce date plus those days must not be
                                // after the receipt date. Unset dates skip the test.
                                if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                                {
                                    // Example with 30 days: goods received on the 1st with expiry
                                    // on the 20th fail type E, because the 31st is after the 20th.
                                    if (!string.IsNullOrEmpty(receiptDetailInfos[n].ReceiptLot.ExpiryDate.ToString()) && receiptDetailInfos[n].ReceiptLot.ExpiryDate != new DateTime())
                                    {
                                        if (receiptDetailInfos[n].ReceiptLot.ReceiptDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfos[n].ReceiptLot.ExpiryDate)
                                        {
                                            // A throw here, like any failure in this loop, goes to
                                            // the outer catch before any batch runs, so a single
                                            // bad line stops the whole receipt.
                                            throw new Exception("该行项" + receiptDetailInfos[n].ReceiptLineID + "入库保质期不满足!");
                                        }
                                    }
                                }
                                else
                                {

                                    if (!string.IsNullOrEmpty(receiptDetailInfos[n].ReceiptLot.ProduceDate.ToString()) && receiptDetailInfos[n].ReceiptLot.ProduceDate != new DateTime())
                                    {
                                        if (receiptDetailInfos[n].ReceiptLot.ProduceDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfos[n].ReceiptLot.ReceiptDate)
                                        {
                                            throw new Exception("该行项" + receiptDetailInfos[n].ReceiptLineID + "入库保质期不满足!");
                                        }
                                    }
                                }
                            }

                            //检查批次收货日期必须大于生产日期
                            sysSettingInfo = sysSettingDA.GetSysSettingByID("RDMustBeLargerThanPD", whLoginID, pubParasInfo);
                            // The produce-date setting is read again for every line. When it is
                            // "Y", a produce date later than the lot receipt date is refused;
                            // equal dates pass.
                            if (sysSettingInfo != null)
                            {
                                if (sysSettingInfo.Value == "Y")
                                {
                                    if (receiptDetailInfos[n].ReceiptLot.ProduceDate > receiptDetailInfos[n].ReceiptLot.ReceiptDate)
                                    {
                                        throw new Exception("该行项" + receiptDetailInfos[n].ReceiptLineID + "入库日期必须大于生产日期!");
                                    }
                                }
                            }

                            // Target location: the line's ToLoc, else the InLoc of the SKU's zone,
                            // else "Stage". InitReceiptDetailInfo4Receiving has already run and
                            // filled an empty ToLoc with CONST_DETAIL_RECEIVING_LOC.
                            string toLoc = "Stage";
                            if (!string.IsNullOrEmpty(receiptDetailInfos[n].ToLoc))
                            {
                                toLoc = receiptDetailInfos[n].ToLoc;
                            }
                            else
                            {
                                if (skuInfo != null)
                                {
                                    ZoneInfo zoneInfo = zoneDA.GetZoneByID(skuInfo.ZoneID, whLoginID);
                                    if (zoneInfo != null)
                                    {
                                        toLoc = (string.IsNullOrEmpty(zoneInfo.InLoc) ? "Stage" : zoneInfo.InLoc);
                                    }
                                }
                            }
                            receiptDetailInfos[n].ToLoc = toLoc;

                            // The prepared line goes into the open batch.
                            receiptDetailInfosBatch.Add(receiptDetailInfos[n]);
                            k++;
                            #endregion
                        }
                        else
                        {
                            j++;
                        }

                        // When the open batch reaches 100 lines it is closed and a new, empty
                        // batch is started.
                        if (k == 100)
                        {
                            receiptDetailInfosList.Add(receiptDetailInfosBatch);
                            receiptDetailInfosBatch = new List<ReceiptDetailInfo>();
                            k = 0;
                            i++;
                        }
                        else if (i*100 + k == receiptDetailInfos.Count - j)
                        {
                            // Count minus j equals the pending lines seen plus the rows not yet
                            // seen, so this branch fires only on the last row and closes the final
                            // partial batch. Example: 250 pending lines close batches after the
                            // 100th and the 200th lines, and the remaining 50 here.
                            receiptDetailInfosList.Add(receiptDetailInfosBatch);                                    
                        }
                    }

                    // Each batch commits or rolls back on its own, so earlier batches stay
                    // received when a later one fails.
                    for (int n = 0; n < receiptDetailInfosList.Count; n++)
                    {
                        try
                        {
                            ExecuteReceiving(receipt, receiptDetailInfosList [n]);                            
                        }
                        catch (Exception e)
                        {
                            // The batch method routes its own exceptions to
                            // CommonErrorHandler.ErrorHandler, so this catch sees only what
                            // escapes that handler. n * 10 is added as a number before the
                            // message: batch 2 failing with message M appends "20M,".
                            insertCount += (n * 10) + e.Message + ",";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }

            // The trailing comma is removed; an empty result means no batch reported an error
            // here.
            if (!string.IsNullOrEmpty(insertCount))
            {
                return insertCount.Substring(0, insertCount.Length - 1);
            }
            else
            {
                return insertCount;
            }
        }

        /// <summary>
        /// 批次收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <param name="receiptLineID"></param>
        /// <returns></returns>
        public string BatchReceiving(string receiptID, List<string> receiptLineID)
        {
            // Receives the selected lines of a receipt one at a time, each in its own transaction,
            // after the same validation and preparation used for receiving all lines. Returns the
            // line IDs whose receiving threw, comma-joined.
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];
            string updatedBy = pubParasInfo.UserID;
            try
            {
                //是否进行SAP校验
                ReceiptInfo receipt = receiptDA.GetReceiptByID(receiptID, whLoginID, pubParasInfo);
                // Same header authentication check as in ExecuteReceivingAll.
                SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("ReceivingCheckSAPValidation", whLoginID, pubParasInfo);
                if (sysSettingInfo != null)
                {
                    if (sysSettingInfo.Value == "Y")
                    {
                        if (receipt != null && (receipt.ReceiptType.ToUpper() == "NORMAL" || receipt.ReceiptType.ToUpper() == "CROSSDOCK"))
                        {
                            if (receipt.SAPAuthentication.ToUpper() != "Y")
                            {
                                PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_025, pubParasInfo.UserLanguage);
                            }
                        }
                    }
                }
                //获取入库单明细
                List<ReceiptDetailInfo> receiptDetailInfos = null;
                string sql = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving') ";
                if (receipt.IsPalletized == "Y")
                {
                    receiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailListByWhere(receiptID, sql, whLoginID, pubParasInfo);
                }
                else
                {
                    receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(receiptID, sql, whLoginID, pubParasInfo);
                }
                if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
                {
                    InboundHelper inboundHelper = new InboundHelper();
                    Dictionary<string, SkuInfo> skuInfoPool = new Dictionary<string, SkuInfo>();
                    Dictionary<string, ReceiptValidationInfo> receiptValidationInfoPool = new Dictionary<string, ReceiptValidationInfo>();
                    for (int n = 0; n < receiptDetailInfos.Count; n++)
                    {
                        for (int k = 0; k < receiptLineID.Count; k++)
                        {
                            // Only lines returned by the status filter are considered; requested
                            // IDs of lines in other statuses are ignored.
                            if (receiptDetailInfos[n].ReceiptLineID.ToString() == receiptLineID[k])
                            {
                                if (receiptDetailInfos[n].Status != ReceiptStatus.ReceivedComplete)
                                {
                                    #region | 该行项目没有接收

                                    //备注：6.6接口方案详解--2库存验证-物料验证-条码验证
                                    //      批次属性必须验证
                                    //      库位编码可以为空

                                    SkuInfo skuInfo = null;
                                    if (skuInfoPool.ContainsKey(receiptDetailInfos[n].OwnerID + receiptDetailInfos[n].SkuID))
                                    {
                                        skuInfo = skuInfoPool[receiptDetailInfos[n].OwnerID + receiptDetailInfos[n].SkuID];
                                    }
                                    else
                                    {
                                        skuInfo = skuDA.GetSkuByID(receiptDetailInfos[n].OwnerID, receiptDetailInfos[n].SkuID, whLoginID);
                                        skuInfoPool.Add(receiptDetailInfos[n].OwnerID + receiptDetailInfos[n].SkuID, skuInfo);
                                    }

                                    ReceiptValidationInfo receiptValidationInfo = null;
                                    if (receiptValidationInfoPool.ContainsKey(skuInfo.ReceiptValidationID))
                                    {
                                        receiptValidationInfo = receiptValidationInfoPool[skuInfo.ReceiptValidationID];
                                    }
                                    else
                                    {
                                        receiptValidationInfo = receiptValidationDA.GetReceiptValidationByID(skuInfo.ReceiptValidationID, whLoginID);
                                        receiptValidationInfoPool.Add(skuInfo.ReceiptValidationID, receiptValidationInfo);
                                    }

                                    receiptDetailInfos[n].ToLpnID = receiptDetailInfos[n].LpnID;
                                    // Validation and preparation throw outside the inner try, so a
                                    // failing line ends the whole call at the outer catch, while
                                    // lines received before it stay committed.
                                    ReceivingValidate(receiptDetailInfos[n], receiptValidationInfo, whLoginID);
                                    receiptDetailInfos[n] = InitReceiptDetailInfo4Receiving(receiptDetailInfos[n], inboundHelper, whLoginID);

                                    //保质期验证
                                    if (skuInfo.ShelfLifeIndicator == "Y")
                                    {
                                        if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                                        {
                                            if (!string.IsNullOrEmpty(receiptDetailInfos[n].ReceiptLot.ExpiryDate.ToString()) && receiptDetailInfos[n].ReceiptLot.ExpiryDate != new DateTime())
                                            {
                                                if (receiptDetailInfos[n].ReceiptLot.ReceiptDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfos[n].ReceiptLot.ExpiryDate)
                                                {
                                                    throw new Exception("该行项" + receiptDetailInfos[n].ReceiptLineID + "入库保质期不满足!");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(receiptDetailInfos[n].ReceiptLot.ProduceDate.ToString()) && receiptDetailInfos[n].ReceiptLot.ProduceDate != new DateTime())
                                            {
                                                if (receiptDetailInfos[n].ReceiptLot.ProduceDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfos[n].ReceiptLot.ReceiptDate)
                                                {
                                                    throw new Exception("该行项" + receiptDetailInfos[n].ReceiptLineID + "入库保质期不满足!");
                                                }
                                            }
                                        }
                                    }
                                   
                                    string toLoc = "Stage";
                                    if (!string.IsNullOrEmpty(receiptDetailInfos[n].ToLoc))
                                    {
                                        toLoc = receiptDetailInfos[n].ToLoc;
                                    }
                                    else
                                    {
                                        if (skuInfo != null)
                                        {
                                            ZoneInfo zoneInfo = zoneDA.GetZoneByID(skuInfo.ZoneID, whLoginID);
                                            if (zoneInfo != null)
                                            {
                                                toLoc = (string.IsNullOrEmpty(zoneInfo.InLoc) ? "Stage" : zoneInfo.InLoc);
                                            }
                                        }
                                    }
                                    receiptDetailInfos[n].ToLoc = toLoc;

                                    // Only failures escaping the single-line receiving call are
                                    // caught here; the line ID is recorded and the inner loop
                                    // ends.
                                    try
                                    {
                                        ExecuteReceiving(receipt, receiptDetailInfos[n]);
                                    }
                                    catch
                                    {
                                        insertCount = insertCount + receiptDetailInfos[n].ReceiptLineID + ",";
                                        break;
                                    }

                                    #endregion

                                    // After a line is handled the inner loop stops, so an ID
                                    // listed twice in receiptLineID receives its line only once.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }
            if (!string.IsNullOrEmpty(insertCount))
            {
                return insertCount.Substring(0, insertCount.Length - 1);
            }
            else
            {
                return insertCount;
            }
        }

        /// <summary>
        /// 收货时同时更新直通分配进度
        /// </summary>
        private void ReceiveingUpdateXorderDetail(WMS6.DBUtility.DataBase database, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // 流转订单改变
            PurchaseOrderInfo purchaseInfo = purchaseOrderDA.GetPurchaseOrderByID(database, tran, receiptDetailInfo.PoID, whLoginID, pubParasInfo);
            // Only POs of type FLOWTHRU (any letter case) change anything here. A flow-through PO
            // without its flow-through order throws, which rolls back the caller's transaction.
            if (purchaseInfo != null && !string.IsNullOrEmpty(purchaseInfo.PoID))
            {
                if (purchaseInfo.PoType.ToUpper() == "FLOWTHRU")
                {
                    XordersInfo xordersInfo = xordersDA.GetXordersBypoID(database, tran, receiptDetailInfo.PoID, whLoginID);
                    if (xordersInfo != null)
                    {
                        List<XorderDetailInfo> xorderDetailList = xorderDetailDA.GetXorderDetailListByID(database, tran, xordersInfo.OrderID, whLoginID);
                        if (xorderDetailList != null && xorderDetailList.Count > 0)
                        {
                            foreach (XorderDetailInfo xorderDetailInfo in xorderDetailList)
                            {
                                // Every order line with the same SKU and owner is raised, not only
                                // the first one.
                                if (xorderDetailInfo.SkuID == receiptDetailInfo.SkuID && xorderDetailInfo.OwnerID == receiptDetailInfo.OwnerID)
                                {
                                    // OpenQty grows by the received quantity but never past
                                    // OriginalQty. Example: original 100, open 90, received 25:
                                    // the gap of 10 is smaller than 25, so open becomes 100.
                                    if ((xorderDetailInfo.OriginalQty - xorderDetailInfo.OpenQty) >= receiptDetailInfo.ReceivedQty)
                                    {
                                        xorderDetailInfo.OpenQty = xorderDetailInfo.OpenQty + receiptDetailInfo.ReceivedQty;
                                    }
                                    else
                                    {                                       
                                        xorderDetailInfo.OpenQty = xorderDetailInfo.OpenQty + (xorderDetailInfo.OriginalQty - xorderDetailInfo.OpenQty);                                       
                                    }
                                                                       
                                    xorderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                    xorderDetailDA.UpdateXorderDetail(database, tran, xorderDetailInfo, whLoginID);                                   
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("入库单" + receiptDetailInfo.ReceiptID + " 采购订单" + receiptDetailInfo.PoID + "为流转类型,请先创建直通分配订单,后在继续收货!");
                    }

                }

            }
        }

        /// <summary>
        /// Splits a received quantity into putaway pieces, largest unit first: whole pallets,
        /// cases, inner packs and the pack's base quantity, each only when its IsInLabelUom flag is
        /// "yes". One more piece takes any remainder. Each piece gets a new LPN and its own
        /// strategy-chosen ToLoc. The units come from the SKU's pack, not from the line's pack.
        /// </summary>
        public List<ReceiptPutawayInfo> PalletizingForReceiving(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, SkuInfo skuInfo, string transID, string whLoginID)
        {
            #region | 在执行本方法之前,需要执行更改sku表的数量

            List<ReceiptPutawayInfo> receiptPutawayInfoList = new List<ReceiptPutawayInfo>();
            decimal receivedQty = receiptDetailInfo.ReceivedQty;
            PackInfo packInfo = packDA.GetPackByID(dataBase, tran, skuInfo.PackID, whLoginID);
            if (packInfo.IsInLabelUom4 == ConstUtils.COMMON_STR_YES)
            {
                // Example: pallet 100 and case 12, both flags on, 250 received: two pallets take
                // 200, leaving 50; four cases take 48, leaving 2, which becomes the remainder
                // piece.
                if (packInfo.Pallet > 0 && Convert.ToDecimal(packInfo.Pallet) <= receivedQty)
                {
                    // The floor of the quotient is the number of whole units; each loop pass
                    // subtracts one unit from receivedQty.
                    int palletQty = Convert.ToInt32(Math.Floor(receivedQty / Convert.ToDecimal(packInfo.Pallet)));
                    for (int i = 0; i < palletQty; i++)
                    {
                        ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                        receiptPutawayInfo.CaseID = receiptDetailInfo.CaseID;
                        receiptPutawayInfo.CondititonCode = receiptDetailInfo.ConditionCode;
                        receiptPutawayInfo.FromLoc = receiptDetailInfo.ToLoc;
                        receiptPutawayInfo.FromLpnID = receiptDetailInfo.FromLpnID;
                        receiptPutawayInfo.Lot = receiptDetailInfo.ToLot;
                        // Every piece draws the next number from the "LPN" sequence within the
                        // caller's transaction.
                        receiptPutawayInfo.Lpn = commonMethod.GenNextNumStr(dataBase, tran, "LPN", whLoginID);
                        receiptPutawayInfo.OwnerID = receiptDetailInfo.OwnerID;
                        receiptPutawayInfo.PackID = receiptDetailInfo.PackID;
                        receiptPutawayInfo.Qty = Convert.ToDecimal(packInfo.Pallet);
                        receiptPutawayInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                        receiptPutawayInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID.ToString();
                        receiptPutawayInfo.SkuID = receiptDetailInfo.SkuID;
                        GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptPutawayInfo.ReceiptID, receiptPutawayInfo.ReceiptLineID, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.Lpn, receiptPutawayInfo.Qty);
                        receiptPutawayInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                        receiptPutawayInfo.TransID = transID;
                        receiptPutawayInfo.Uom = receiptDetailInfo.UomID;
                        receiptPutawayInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
                        receiptPutawayInfo.WhID = receiptDetailInfo.WhID;
                        receiptPutawayInfoList.Add(receiptPutawayInfo);

                        receivedQty = receivedQty - Convert.ToDecimal(packInfo.Pallet);
                    }
                }
            }
            if (packInfo.IsInLabelUom3 == ConstUtils.COMMON_STR_YES)
            {
                if (packInfo.CaseCnt > 0 && Convert.ToDecimal(packInfo.CaseCnt) <= receivedQty)
                {
                    int casecntQty = Convert.ToInt32(Math.Floor(receivedQty / Convert.ToDecimal(packInfo.CaseCnt)));
                    for (int i = 0; i < casecntQty; i++)
                    {
                        ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                        receiptPutawayInfo.CaseID = receiptDetailInfo.CaseID;
                        receiptPutawayInfo.CondititonCode = receiptDetailInfo.ConditionCode;
                        receiptPutawayInfo.FromLoc = receiptDetailInfo.ToLoc;
                        receiptPutawayInfo.FromLpnID = receiptDetailInfo.FromLpnID;
                        receiptPutawayInfo.Lot = receiptDetailInfo.ToLot;
                        receiptPutawayInfo.Lpn = commonMethod.GenNextNumStr(dataBase, tran, "LPN", whLoginID);
                        receiptPutawayInfo.OwnerID = receiptDetailInfo.OwnerID;
                        receiptPutawayInfo.PackID = receiptDetailInfo.PackID;
                        receiptPutawayInfo.Qty = Convert.ToDecimal(packInfo.CaseCnt);
                        receiptPutawayInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                        receiptPutawayInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID.ToString();
                        receiptPutawayInfo.SkuID = receiptDetailInfo.SkuID;
                        GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptPutawayInfo.ReceiptID, receiptPutawayInfo.ReceiptLineID, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.Lpn, receiptPutawayInfo.Qty);
                        receiptPutawayInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                        receiptPutawayInfo.TransID = transID;
                        receiptPutawayInfo.Uom = receiptDetailInfo.UomID;
                        receiptPutawayInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
                        receiptPutawayInfo.WhID = receiptDetailInfo.WhID;
                        receiptPutawayInfoList.Add(receiptPutawayInfo);

                        receivedQty = receivedQty - Convert.ToDecimal(packInfo.CaseCnt);
                    }
                }
            }
            if (packInfo.IsInLabelUom2 == ConstUtils.COMMON_STR_YES)
            {
                if (packInfo.InnerPack > 0 && Convert.ToDecimal(packInfo.InnerPack) <= receivedQty)
                {
                    int innerpackQty = Convert.ToInt32(Math.Floor(receivedQty / Convert.ToDecimal(packInfo.InnerPack)));
                    for (int i = 0; i < innerpackQty; i++)
                    {
                        ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                        receiptPutawayInfo.CaseID = receiptDetailInfo.CaseID;
                        receiptPutawayInfo.CondititonCode = receiptDetailInfo.ConditionCode;
                        receiptPutawayInfo.FromLoc = receiptDetailInfo.ToLoc;
                        receiptPutawayInfo.FromLpnID = receiptDetailInfo.FromLpnID;
                        receiptPutawayInfo.Lot = receiptDetailInfo.ToLot;
                        receiptPutawayInfo.Lpn = commonMethod.GenNextNumStr(dataBase, tran, "LPN", whLoginID);
                        receiptPutawayInfo.OwnerID = receiptDetailInfo.OwnerID;
                        receiptPutawayInfo.PackID = receiptDetailInfo.PackID;
                        receiptPutawayInfo.Qty = Convert.ToDecimal(packInfo.InnerPack);
                        receiptPutawayInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                        receiptPutawayInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID.ToString();
                        receiptPutawayInfo.SkuID = receiptDetailInfo.SkuID;
                        GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptPutawayInfo.ReceiptID, receiptPutawayInfo.ReceiptLineID, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.Lpn, receiptPutawayInfo.Qty);
                        receiptPutawayInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                        receiptPutawayInfo.TransID = transID;
                        receiptPutawayInfo.Uom = receiptDetailInfo.UomID;
                        receiptPutawayInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
                        receiptPutawayInfo.WhID = receiptDetailInfo.WhID;
                        receiptPutawayInfoList.Add(receiptPutawayInfo);

                        receivedQty = receivedQty - Convert.ToDecimal(packInfo.InnerPack);
                    }
                }
            }
            if (packInfo.IsInLabelUom1 == ConstUtils.COMMON_STR_YES)
            {
                if (packInfo.Qty > 0 && Convert.ToDecimal(packInfo.Qty) <= receivedQty)
                {
                    int qtyQty = Convert.ToInt32(Math.Floor(receivedQty / Convert.ToDecimal(packInfo.Qty)));
                    for (int i = 0; i < qtyQty; i++)
                    {
                        ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                        receiptPutawayInfo.CaseID = receiptDetailInfo.CaseID;
                        receiptPutawayInfo.CondititonCode = receiptDetailInfo.ConditionCode;
                        receiptPutawayInfo.FromLoc = receiptDetailInfo.ToLoc;
                        receiptPutawayInfo.FromLpnID = receiptDetailInfo.FromLpnID;
                        receiptPutawayInfo.Lot = receiptDetailInfo.ToLot;
                        receiptPutawayInfo.Lpn = commonMethod.GenNextNumStr(dataBase, tran, "LPN", whLoginID);
                        receiptPutawayInfo.OwnerID = receiptDetailInfo.OwnerID;
                        receiptPutawayInfo.PackID = receiptDetailInfo.PackID;
                        receiptPutawayInfo.Qty = Convert.ToDecimal(packInfo.Qty);
                        receiptPutawayInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                        receiptPutawayInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID.ToString();
                        receiptPutawayInfo.SkuID = receiptDetailInfo.SkuID;
                        GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptPutawayInfo.ReceiptID, receiptPutawayInfo.ReceiptLineID, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.Lpn, receiptPutawayInfo.Qty);
                        receiptPutawayInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                        receiptPutawayInfo.TransID = transID;
                        receiptPutawayInfo.Uom = receiptDetailInfo.UomID;
                        receiptPutawayInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
                        receiptPutawayInfo.WhID = receiptDetailInfo.WhID;
                        receiptPutawayInfoList.Add(receiptPutawayInfo);

                        receivedQty = receivedQty - Convert.ToDecimal(packInfo.Qty);
                    }
                }
            }
            // Whatever no enabled unit covered, including the whole quantity when no flag is set,
            // becomes a single piece on its own new LPN.
            if (receivedQty > 0)
            {
                ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                receiptPutawayInfo.CaseID = receiptDetailInfo.CaseID;
                receiptPutawayInfo.CondititonCode = receiptDetailInfo.ConditionCode;
                receiptPutawayInfo.FromLoc = receiptDetailInfo.ToLoc;
                receiptPutawayInfo.FromLpnID = receiptDetailInfo.FromLpnID;
                receiptPutawayInfo.Lot = receiptDetailInfo.ToLot;
                receiptPutawayInfo.Lpn = commonMethod.GenNextNumStr(dataBase, tran, "LPN", whLoginID);
                receiptPutawayInfo.OwnerID = receiptDetailInfo.OwnerID;
                receiptPutawayInfo.PackID = receiptDetailInfo.PackID;
                receiptPutawayInfo.Qty = Convert.ToDecimal(receivedQty);
                receiptPutawayInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                receiptPutawayInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID.ToString();
                receiptPutawayInfo.SkuID = receiptDetailInfo.SkuID;
                GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptPutawayInfo.ReceiptID, receiptPutawayInfo.ReceiptLineID, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.Lpn, receiptPutawayInfo.Qty);
                receiptPutawayInfo.ToLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                receiptPutawayInfo.TransID = transID;
                receiptPutawayInfo.Uom = receiptDetailInfo.UomID;
                receiptPutawayInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
                receiptPutawayInfo.WhID = receiptDetailInfo.WhID;
                receiptPutawayInfoList.Add(receiptPutawayInfo);

                receivedQty = receivedQty - Convert.ToDecimal(receivedQty);
            }
            return receiptPutawayInfoList;
            #endregion
        }

        /// <summary>
        /// Builds a new receipt line carrying over the listed properties one by one; properties
        /// that are not listed, such as ExtendedPrice, keep their defaults on the new object.
        /// </summary>
        private ReceiptDetailInfo ConvertToAnotherReceiptDetailInfo(ReceiptDetailInfo receiptDetailinfo)
        {
            return new ReceiptDetailInfo()
            {
                WhID = receiptDetailinfo.WhID,
                ReceiptID = receiptDetailinfo.ReceiptID,
                ReceiptLineID = receiptDetailinfo.ReceiptLineID,
                ExternReceiptID = receiptDetailinfo.ExternReceiptID,
                ExternLineID = receiptDetailinfo.ExternLineID,
                OwnerID = receiptDetailinfo.OwnerID,
                PoID = receiptDetailinfo.PoID,
                PoLineID = receiptDetailinfo.PoLineID,
                TariffID = receiptDetailinfo.TariffID,
                SkuID = receiptDetailinfo.SkuID,
                SkuDescr = receiptDetailinfo.SkuDescr,
                AltSkuID = receiptDetailinfo.AltSkuID,
                LpnID = receiptDetailinfo.LpnID,
                CaseID = receiptDetailinfo.CaseID,
                Status = receiptDetailinfo.Status,
                StatusD = receiptDetailinfo.StatusD,
                ReceivedDate = receiptDetailinfo.ReceivedDate,
                ExpectedQty = receiptDetailinfo.ExpectedQty,
                AdjustedQty = receiptDetailinfo.AdjustedQty,
                ReceivedQty = receiptDetailinfo.ReceivedQty,
                RejectedQty = receiptDetailinfo.RejectedQty,
                UomID = receiptDetailinfo.UomID,
                PackID = receiptDetailinfo.PackID,
                ToLoc = receiptDetailinfo.ToLoc,
                ToLot = receiptDetailinfo.ToLot,
                ToLpnID = receiptDetailinfo.ToLpnID,
                ConditionCode = receiptDetailinfo.ConditionCode,
                ReceiptLot = receiptDetailinfo.ReceiptLot,
                CaseCnt = receiptDetailinfo.CaseCnt,
                InnerPack = receiptDetailinfo.InnerPack,
                Pallet = receiptDetailinfo.Pallet,
                Cube = receiptDetailinfo.Cube,
                GrossWgt = receiptDetailinfo.GrossWgt,
                NetWgt = receiptDetailinfo.NetWgt,
                Length = receiptDetailinfo.Length,
                Width = receiptDetailinfo.Width,
                Height = receiptDetailinfo.Height,
                OtherUnit1 = receiptDetailinfo.OtherUnit1,
                OtherUnit2 = receiptDetailinfo.OtherUnit2,
                UnitPrice = receiptDetailinfo.UnitPrice,
                EffectiveDate = receiptDetailinfo.EffectiveDate,
                Udf1 = receiptDetailinfo.Udf1,
                Udf2 = receiptDetailinfo.Udf2,
                Udf3 = receiptDetailinfo.Udf3,
                Udf4 = receiptDetailinfo.Udf4,
                Udf5 = receiptDetailinfo.Udf5,
                Udf6 = receiptDetailinfo.Udf6,
                Udf7 = receiptDetailinfo.Udf7,
                Udf8 = receiptDetailinfo.Udf8,
                Udf9 = receiptDetailinfo.Udf9,
                Udf10 = receiptDetailinfo.Udf10,
                ReasonCode = receiptDetailinfo.ReasonCode,
                PalletID = receiptDetailinfo.PalletID,
                Type = receiptDetailinfo.Type,
                ReturnType = receiptDetailinfo.ReturnType,
                ReturnReason = receiptDetailinfo.ReturnReason,
                DispositionType = receiptDetailinfo.DispositionType,
                DispositionCode = receiptDetailinfo.DispositionCode,
                ReturnCondition = receiptDetailinfo.ReturnCondition,
                QcRequired = receiptDetailinfo.QcRequired,
                QcInspectedQty = receiptDetailinfo.QcInspectedQty,
                QcRejectedQty = receiptDetailinfo.QcRejectedQty,
                QcRejReason = receiptDetailinfo.QcRejReason,
                QcStatus = receiptDetailinfo.QcStatus,
                QcUser = receiptDetailinfo.QcUser,
                QcAutoAdjust = receiptDetailinfo.QcAutoAdjust,
                Rma = receiptDetailinfo.Rma,
                VendorID = receiptDetailinfo.VendorID,
                VendorName = receiptDetailinfo.VendorName,
                MatchLottable = receiptDetailinfo.MatchLottable,
                CrossDockID = receiptDetailinfo.CrossDockID,
                Remark = receiptDetailinfo.Remark,
                CreatedBy = receiptDetailinfo.CreatedBy,
                CreatedDate = receiptDetailinfo.CreatedDate,
                UpdatedBy = receiptDetailinfo.UpdatedBy,
                UpdatedDate = receiptDetailinfo.UpdatedDate,
                FromLoc = receiptDetailinfo.FromLoc,
                FromLpnID = receiptDetailinfo.FromLpnID,
                IsGenPutAway = receiptDetailinfo.IsGenPutAway,
                IsPalletized = receiptDetailinfo.IsPalletized,
                HadReceivedQty = receiptDetailinfo.HadReceivedQty
            };
        }

        /// <summary>
        /// 收货校验
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <param name="whLoginID"></param>
        private void ReceivingValidate(ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            //订单保质期验证
            SkuInfo skuInfo = skuDA.GetSkuByID(receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, whLoginID);
            // The SKU record is read without a null check, so the line's owner and SKU must exist.
            // The shelf-life rule matches the one in ExecuteReceivingAll.
            if (skuInfo.ShelfLifeIndicator == "Y")
            {
                if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                {
                    if (!string.IsNullOrEmpty(receiptDetailInfo.ReceiptLot.ExpiryDate.ToString()) && receiptDetailInfo.ReceiptLot.ExpiryDate != new DateTime())
                    {
                        if (receiptDetailInfo.ReceiptLot.ReceiptDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfo.ReceiptLot.ExpiryDate)
                        {
                            throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "入库保质期不满足!");
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(receiptDetailInfo.ReceiptLot.ProduceDate.ToString()) && receiptDetailInfo.ReceiptLot.ProduceDate != new DateTime())
                    {
                        if (receiptDetailInfo.ReceiptLot.ProduceDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfo.ReceiptLot.ReceiptDate)
                        {
                            throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "入库保质期不满足!");
                        }
                    }
                }
            }
            //验证批次生产日期
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("RDMustBeLargerThanPD", whLoginID, pubParasInfo);
            // When RDMustBeLargerThanPD is "Y", a produce date later than the lot receipt date
            // throws; equal dates pass.
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receiptDetailInfo.ReceiptLot.ProduceDate > receiptDetailInfo.ReceiptLot.ReceiptDate)
                    {
                        throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "入库日期必须大于生产日期!");
                    }
                }
            }

            //超收验证/接收时没有LPN少于该设置的,不允许接收
            if (!string.IsNullOrEmpty(skuInfo.ReceiptValidationID))
            {
                // The validation record applies only when it exists and IsActive is "Y".
                ReceiptValidationInfo receiptValidationInfo = receiptValidationDA.GetReceiptValidationByID(skuInfo.ReceiptValidationID, whLoginID);
                if (receiptValidationInfo != null)
                {
                    if (receiptValidationInfo.IsActive == "Y")
                    {
                        //超收
                        if (receiptValidationInfo.IsQtyValidation == "Y")
                        {
                            // receivedQty is the quantity already recorded for the line; the check
                            // adds the quantity being received now.
                            decimal receivedQty = receiptDetailDA.GetReceivedQtyByReceiptDetailID(receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), whLoginID);
                            if (receiptDetailInfo.ExpectedQty < receiptDetailInfo.ReceivedQty + receivedQty)
                            {
                                // The allowed overage is ExpectedQty times OveragePercent divided
                                // by 100, rounded up. Example: expected 95 at 10% gives 9.5,
                                // rounded to 10, so a total of 105 passes, while 106 throws and
                                // reports 1.
                                decimal overageQty = Math.Ceiling(receiptDetailInfo.ExpectedQty * (receiptValidationInfo.OveragePercent / 100));
                                if ((receiptDetailInfo.ExpectedQty + overageQty) < receiptDetailInfo.ReceivedQty + receivedQty)
                                {
                                    throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "已经超收,并超出超收范围,超收数量为: " + Convert.ToString(receiptDetailInfo.ReceivedQty + receivedQty - (receiptDetailInfo.ExpectedQty + overageQty)));
                                }
                            }
                        }
                        //入库单没有LPN
                        if (receiptValidationInfo.ReceiptWithoutLpn.ToUpper() != "ALLOW")
                        {
                            // Unless ReceiptWithoutLpn is ALLOW in any letter case, a line without
                            // ToLpnID is refused.
                            if (string.IsNullOrEmpty(receiptDetailInfo.ToLpnID))
                            {
                                throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "没有LPN,不允许接收!");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 收货校验
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <param name="whLoginID"></param>
        private void ReceivingValidate(ReceiptDetailInfo receiptDetailInfo, SkuInfo skuInfo, string whLoginID)
        {
            //订单保质期验证            
            if (skuInfo.ShelfLifeIndicator == "Y")
            {
                // Same checks as the two-argument overload, but using the SKU record the caller
                // supplies; the validation record is still fetched inside.
                if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                {
                    if (!string.IsNullOrEmpty(receiptDetailInfo.ReceiptLot.ExpiryDate.ToString()) && receiptDetailInfo.ReceiptLot.ExpiryDate != new DateTime())
                    {
                        if (receiptDetailInfo.ReceiptLot.ReceiptDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfo.ReceiptLot.ExpiryDate)
                        {
                            throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "入库保质期不满足!");
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(receiptDetailInfo.ReceiptLot.ProduceDate.ToString()) && receiptDetailInfo.ReceiptLot.ProduceDate != new DateTime())
                    {
                        if (receiptDetailInfo.ReceiptLot.ProduceDate.AddDays(skuInfo.ShelfLifeOnReceiving) > receiptDetailInfo.ReceiptLot.ReceiptDate)
                        {
                            throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "入库保质期不满足!");
                        }
                    }
                }
            }
            //验证批次生产日期
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("RDMustBeLargerThanPD", whLoginID, pubParasInfo);
            if (sysSettingInfo != null)
            {
                if (sysSettingInfo.Value == "Y")
                {
                    if (receiptDetailInfo.ReceiptLot.ProduceDate > receiptDetailInfo.ReceiptLot.ReceiptDate)
                    {
                        throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "入库日期必须大于生产日期!");
                    }
                }
            }

            //超收验证/接收时没有LPN少于该设置的,不允许接收
            if (!string.IsNullOrEmpty(skuInfo.ReceiptValidationID))
            {
                // Validation record lookup, overage rule and LPN rule are the same as in the
                // two-argument overload.
                ReceiptValidationInfo receiptValidationInfo = receiptValidationDA.GetReceiptValidationByID(skuInfo.ReceiptValidationID, whLoginID);
                if (receiptValidationInfo != null)
                {
                    if (receiptValidationInfo.IsActive == "Y")
                    {
                        //超收
                        if (receiptValidationInfo.IsQtyValidation == "Y")
                        {
                            decimal receivedQty = receiptDetailDA.GetReceivedQtyByReceiptDetailID(receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), whLoginID);
                            if (receiptDetailInfo.ExpectedQty < receiptDetailInfo.ReceivedQty + receivedQty)
                            {
                                decimal overageQty = Math.Ceiling(receiptDetailInfo.ExpectedQty * (receiptValidationInfo.OveragePercent / 100));
                                if ((receiptDetailInfo.ExpectedQty + overageQty) < receiptDetailInfo.ReceivedQty + receivedQty)
                                {
                                    throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "已经超收,并超出超收范围,超收数量为: " + Convert.ToString(receiptDetailInfo.ReceivedQty + receivedQty - (receiptDetailInfo.ExpectedQty + overageQty)));
                                }
                            }
                        }
                        //入库单没有LPN
                        if (receiptValidationInfo.ReceiptWithoutLpn.ToUpper() != "ALLOW")
                        {
                            if (string.IsNullOrEmpty(receiptDetailInfo.ToLpnID))
                            {
                                throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "没有LPN,不允许接收!");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 收货校验
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <param name="whLoginID"></param>
        private void ReceivingValidate(ReceiptDetailInfo receiptDetailInfo, ReceiptValidationInfo receiptValidationInfo, string whLoginID)
        {
            //超收验证/接收时没有LPN少于该设置的,不允许接收
            if (receiptValidationInfo != null)
            {
                // Only the overage and LPN rules, using a validation record the caller already
                // loaded; a null or inactive record skips both.
                if (receiptValidationInfo.IsActive == "Y")
                {
                    //超收
                    if (receiptValidationInfo.IsQtyValidation == "Y")
                    {
                        decimal receivedQty = receiptDetailDA.GetReceivedQtyByReceiptDetailID(receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), whLoginID);
                        if (receiptDetailInfo.ExpectedQty < receiptDetailInfo.ReceivedQty + receivedQty)
                        {
                            // Example: expected 10 at 5% gives 0.5, rounded up to 1, so a total of
                            // 11 passes and 12 throws, reporting 1.
                            decimal overageQty = Math.Ceiling(receiptDetailInfo.ExpectedQty * (receiptValidationInfo.OveragePercent / 100));
                            if ((receiptDetailInfo.ExpectedQty + overageQty) < receiptDetailInfo.ReceivedQty + receivedQty)
                            {
                                throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "已经超收,并超出超收范围,超收数量为: " + Convert.ToString(receiptDetailInfo.ReceivedQty + receivedQty - (receiptDetailInfo.ExpectedQty + overageQty)));
                            }
                        }
                    }
                    //入库单没有LPN
                    if (receiptValidationInfo.ReceiptWithoutLpn.ToUpper() != "ALLOW")
                    {
                        if (string.IsNullOrEmpty(receiptDetailInfo.ToLpnID))
                        {
                            throw new Exception("该行项" + receiptDetailInfo.ReceiptLineID + "没有LPN,不允许接收!");
                        }
                    }
                }
            }
        }
  
        /// <summary>
        /// Prepares a pending line for receipt of its outstanding quantity. It copies up to five
        /// ASN reference fields into lot attributes as configured on the owner's trade partner
        /// record, checks mandatory lot attributes, then sets locations, target LPN, quantity,
        /// dates, condition code and updater. Throws when a mandatory attribute is missing, and
        /// returns the same object it received.
        /// </summary>
        public ReceiptDetailInfo InitReceiptDetailInfo4Receiving(ReceiptDetailInfo receiptDetailInfo, InboundHelper inboundHelper, string whLoginID)
        {
            //  1.拆分条码
            //  2.把讯息转化为进入明细中
            //  3.转化包装单位的数量 
            TradePartnerInfo tradePartnerInfo = tradePartnerDA.GetTradePartnerByID(receiptDetailInfo.OwnerID, whLoginID, pubParasInfo);
            // Each of the five mappings applies only when its flag is "yes" and both its source
            // field name and its target attribute are given. Targets other than LOT_ATTR01 to
            // LOT_ATTR08 are ignored, and a later mapping overwrites an earlier one aimed at the
            // same attribute.
            if (tradePartnerInfo.IsAsnreferToLot01 == ConstUtils.COMMON_STR_YES)
            {
                if (!string.IsNullOrEmpty(tradePartnerInfo.AsnRefer01) && !string.IsNullOrEmpty(tradePartnerInfo.AsnToLotAttr01))
                {
                    // lotValue is empty when the configured source name is not one of the five
                    // fields GetAsn2LotAttrField knows.
                    string lotValue = GetAsn2LotAttrField(tradePartnerInfo.AsnRefer01, receiptDetailInfo);                  
                    switch (tradePartnerInfo.AsnToLotAttr01.ToUpper())
                    {
                        case ConstUtils.LOT_ATTR01:
                            receiptDetailInfo.ReceiptLot.LotAttr01 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR02:
                            receiptDetailInfo.ReceiptLot.LotAttr02 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR03:
                            receiptDetailInfo.ReceiptLot.LotAttr03 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR04:
                            receiptDetailInfo.ReceiptLot.LotAttr04 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR05:
                            receiptDetailInfo.ReceiptLot.LotAttr05 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR06:
                            receiptDetailInfo.ReceiptLot.LotAttr06 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR07:
                            receiptDetailInfo.ReceiptLot.LotAttr07 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR08:
                            receiptDetailInfo.ReceiptLot.LotAttr08 = lotValue;
                            break;
                    }                    
                }
            }
            if (tradePartnerInfo.IsAsnreferToLot02 == ConstUtils.COMMON_STR_YES)
            {
                if (!string.IsNullOrEmpty(tradePartnerInfo.AsnRefer02) && !string.IsNullOrEmpty(tradePartnerInfo.AsnToLotAttr02))
                {
                    string lotValue = GetAsn2LotAttrField(tradePartnerInfo.AsnRefer02, receiptDetailInfo);
                    switch (tradePartnerInfo.AsnToLotAttr02.ToUpper())
                    {
                        case ConstUtils.LOT_ATTR01:
                            receiptDetailInfo.ReceiptLot.LotAttr01 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR02:
                            receiptDetailInfo.ReceiptLot.LotAttr02 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR03:
                            receiptDetailInfo.ReceiptLot.LotAttr03 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR04:
                            receiptDetailInfo.ReceiptLot.LotAttr04 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR05:
                            receiptDetailInfo.ReceiptLot.LotAttr05 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR06:
                            receiptDetailInfo.ReceiptLot.LotAttr06 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR07:
                            receiptDetailInfo.ReceiptLot.LotAttr07 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR08:
                            receiptDetailInfo.ReceiptLot.LotAttr08 = lotValue;
                            break;
                    }
                }
            }
            if (tradePartnerInfo.IsAsnreferToLot03 == ConstUtils.COMMON_STR_YES)
            {
                if (!string.IsNullOrEmpty(tradePartnerInfo.AsnRefer03) && !string.IsNullOrEmpty(tradePartnerInfo.AsnToLotAttr03))
                {
                    string lotValue = GetAsn2LotAttrField(tradePartnerInfo.AsnRefer03, receiptDetailInfo);
                    switch (tradePartnerInfo.AsnToLotAttr03.ToUpper())
                    {
                        case ConstUtils.LOT_ATTR01:
                            receiptDetailInfo.ReceiptLot.LotAttr01 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR02:
                            receiptDetailInfo.ReceiptLot.LotAttr02 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR03:
                            receiptDetailInfo.ReceiptLot.LotAttr03 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR04:
                            receiptDetailInfo.ReceiptLot.LotAttr04 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR05:
                            receiptDetailInfo.ReceiptLot.LotAttr05 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR06:
                            receiptDetailInfo.ReceiptLot.LotAttr06 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR07:
                            receiptDetailInfo.ReceiptLot.LotAttr07 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR08:
                            receiptDetailInfo.ReceiptLot.LotAttr08 = lotValue;
                            break;
                    }
                }
            }
            if (tradePartnerInfo.IsAsnreferToLot04 == ConstUtils.COMMON_STR_YES)
            {
                if (!string.IsNullOrEmpty(tradePartnerInfo.AsnRefer04) && !string.IsNullOrEmpty(tradePartnerInfo.AsnToLotAttr04))
                {
                    string lotValue = GetAsn2LotAttrField(tradePartnerInfo.AsnRefer04, receiptDetailInfo);
                    switch (tradePartnerInfo.AsnToLotAttr04.ToUpper())
                    {
                        case ConstUtils.LOT_ATTR01:
                            receiptDetailInfo.ReceiptLot.LotAttr01 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR02:
                            receiptDetailInfo.ReceiptLot.LotAttr02 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR03:
                            receiptDetailInfo.ReceiptLot.LotAttr03 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR04:
                            receiptDetailInfo.ReceiptLot.LotAttr04 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR05:
                            receiptDetailInfo.ReceiptLot.LotAttr05 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR06:
                            receiptDetailInfo.ReceiptLot.LotAttr06 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR07:
                            receiptDetailInfo.ReceiptLot.LotAttr07 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR08:
                            receiptDetailInfo.ReceiptLot.LotAttr08 = lotValue;
                            break;
                    }
                }
            }
            if (tradePartnerInfo.IsAsnreferToLot05 == ConstUtils.COMMON_STR_YES)
            {
                if (!string.IsNullOrEmpty(tradePartnerInfo.AsnRefer05) && !string.IsNullOrEmpty(tradePartnerInfo.AsnToLotAttr05))
                {
                    string lotValue = GetAsn2LotAttrField(tradePartnerInfo.AsnRefer05, receiptDetailInfo);
                    switch (tradePartnerInfo.AsnToLotAttr05.ToUpper())
                    {
                        case ConstUtils.LOT_ATTR01:
                            receiptDetailInfo.ReceiptLot.LotAttr01 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR02:
                            receiptDetailInfo.ReceiptLot.LotAttr02 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR03:
                            receiptDetailInfo.ReceiptLot.LotAttr03 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR04:
                            receiptDetailInfo.ReceiptLot.LotAttr04 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR05:
                            receiptDetailInfo.ReceiptLot.LotAttr05 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR06:
                            receiptDetailInfo.ReceiptLot.LotAttr06 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR07:
                            receiptDetailInfo.ReceiptLot.LotAttr07 = lotValue;
                            break;
                        case ConstUtils.LOT_ATTR08:
                            receiptDetailInfo.ReceiptLot.LotAttr08 = lotValue;
                            break;
                    }
                }
            }
            //检查必须输入的批次属性是否已输入
            if (CheckMandatoryLotAttribute(receiptDetailInfo, whLoginID))
            {
                // Source location and LPN are cleared; the receipt records only the destination.
                receiptDetailInfo.FromLoc = ""; 
                receiptDetailInfo.FromLpnID = "";
                if (string.IsNullOrEmpty(receiptDetailInfo.ToLoc))
                {
                    // An empty ToLoc takes CONST_DETAIL_RECEIVING_LOC, so bulk callers always see
                    // a non-empty ToLoc afterwards.
                    receiptDetailInfo.ToLoc = ConstUtils.CONST_DETAIL_RECEIVING_LOC;
                }
                receiptDetailInfo.ToLpnID = receiptDetailInfo.LpnID;

                PackInfo packInfo = packDA.GetPackByID(receiptDetailInfo.PackID, whLoginID);
                // ReceivedQty becomes the outstanding quantity, ExpectedQty minus what the line
                // shows as received, and is then converted in mode "R". Example: expected 100 and
                // received 30 means 70 are received now.
                receiptDetailInfo.ReceivedQty = receiptDetailInfo.ExpectedQty - receiptDetailInfo.ReceivedQty;
                receiptDetailInfo.ReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ReceivedQty, "R");
               
                // An unset lot receipt date takes the current time. An unset line received date
                // then takes the lot receipt date, so both agree when neither was given.
                if (receiptDetailInfo.ReceiptLot.ReceiptDate == new DateTime())
                {
                    receiptDetailInfo.ReceiptLot.ReceiptDate = DateTime.Now;
                }
                if (receiptDetailInfo.ReceivedDate == new DateTime())
                {
                    receiptDetailInfo.ReceivedDate = receiptDetailInfo.ReceiptLot.ReceiptDate;
                }
                // An empty condition code defaults to "OK"; the updater comes from the session.
                receiptDetailInfo.ConditionCode = string.IsNullOrEmpty(receiptDetailInfo.ConditionCode) ? "OK" : receiptDetailInfo.ConditionCode;
                                
                receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;                
            }
            else
            {
                // The message names the line, so bulk callers can report which line lacks lot
                // attributes.
                throw new Exception("订单行" + receiptDetailInfo.ReceiptLineID + " 请输入批次属性信息!");
            }
            return receiptDetailInfo;
        }

        /// <summary>
        ///  根据入库单关联类型获取相应数值
        /// </summary>
        /// <param name="asnRefer"></param>
        /// <param name="receiptDetailInfo"></param>
        /// <returns></returns>
        private string GetAsn2LotAttrField(string asnRefer, ReceiptDetailInfo receiptDetailInfo)
        {           
            // Returns the value of the line field named by asnRefer, compared in upper case; any
            // other name yields an empty string.
            string lotValue = string.Empty;
            switch (asnRefer.ToUpper())
            {
                case "RECEIPT_LINE_ID":
                    lotValue = receiptDetailInfo.ReceiptLineID.ToString();
                    break;
                case "EXTERN_RECEIPT_ID":
                    lotValue = receiptDetailInfo.ExternReceiptID.ToString();
                    break;
                case "EXTERN_LINE_ID":
                    lotValue = receiptDetailInfo.ExternLineID.ToString();
                    break;
                case "PO_ID":
                    lotValue = receiptDetailInfo.PoID.ToString();
                    break;
                case "PO_LINE_ID":
                    lotValue = receiptDetailInfo.PoLineID.ToString();
                    break;
            }     
            return lotValue;
        }

        #region | 是否需要属性检查

        /// <summary>
        /// Returns true when every attribute flagged as required for the owner and SKU has a value.
        /// The flags come back as one row whose column order must match lotAttribute: external lot,
        /// produce date, expiry date, then LotAttr01 to LotAttr10, 13 positions in all.
        /// </summary>
        private bool CheckMandatoryLotAttribute(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            bool mandatory = false;
            List<string> lotAttribute = new List<string>();
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.ExternalLot.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.ProduceDate.ToString().Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.ExpiryDate.ToString().Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr01.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr02.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr03.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr04.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr05.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr06.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr07.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr08.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr09.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr10.Trim());
            DataSet mandatoryDs = receiptDetailDA.GetMandatoryLotAttributeInfo(dataBase, tran, receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, whLoginID);
            // No flag row means nothing is required, and the method returns true.
            if (mandatoryDs != null && mandatoryDs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < mandatoryDs.Tables[0].Columns.Count; i++)
                {
                    if (mandatoryDs.Tables[0].Rows[0][i].ToString() == ConstUtils.COMMON_STR_YES)
                    {
                        // Positions 1 and 2 are dates and count as missing when they parse to the
                        // DateTime default. Other positions count as missing when they are empty
                        // after trimming. Example: flag "yes" at position 3 with LotAttr01 set to
                        // spaces returns false.
                        if (i == 1 || i == 2)
                        {
                            mandatory = (Convert.ToDateTime(lotAttribute[i]) == new DateTime());
                        }
                        else
                        {
                            mandatory = string.IsNullOrEmpty(lotAttribute[i]);
                        }
                        // The first missing required attribute ends the scan.
                        if (mandatory == true)
                        {
                            break;
                        }
                    }
                }
            }
            return !mandatory;
        }

        /// <summary>
        /// Same check outside a transaction; InitReceiptDetailInfo4Receiving uses this one.
        /// </summary>
        public bool CheckMandatoryLotAttribute(ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            bool mandatory = false;
            List<string> lotAttribute = new List<string>();
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.ExternalLot.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.ProduceDate.ToString().Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.ExpiryDate.ToString().Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr01.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr02.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr03.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr04.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr05.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr06.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr07.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr08.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr09.Trim());
            lotAttribute.Add(receiptDetailInfo.ReceiptLot.LotAttr10.Trim());
            DataSet mandatoryDs = receiptDetailDA.GetMandatoryLotAttributeInfo(receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, whLoginID);
            if (mandatoryDs != null && mandatoryDs.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < mandatoryDs.Tables[0].Columns.Count; i++)
                {
                    if (mandatoryDs.Tables[0].Rows[0][i].ToString() == ConstUtils.COMMON_STR_YES)
                    {
                        if (i == 1 || i == 2)
                        {
                            mandatory = (Convert.ToDateTime(lotAttribute[i]) == new DateTime());
                        }
                        else
                        {
                            mandatory = string.IsNullOrEmpty(lotAttribute[i]);
                        }
                        if (mandatory == true)
                        {
                            break;
                        }
                    }
                }
            }
            return !mandatory;
        }

        #endregion

        #region | 创建上架任务

        /// <summary>
        /// 创建上架任务
        /// </summary>
        /// <param name="receiptID"></param>
        /// <param name="receiptLineID"></param>
        /// <returns></returns>
        public string AutoPutAway(string receiptID, List<string> receiptLineID)
        {
            // Creates putaway tasks from the receipt history records of the given lines. Each
            // record is handled in its own transaction by GeneratePutAwayByReceiptHistory, and the
            // results are comma-joined.
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];
            string updatedBy = pubParasInfo.UserID;
            try
            {
                ReceiptInfo receipt = receiptDA.GetReceiptByID(receiptID, whLoginID, pubParasInfo);
                List<ReceiptHistoryInfo> receiptHistoryInfos = null;
                string sql = "RD.RECEIPT_LINE_ID IN(";
                foreach (string ID in receiptLineID)
                {
                    sql = sql + "'" + (ID ?? string.Empty).Replace("'", "''") + "',";
                }
                // Substring drops the last comma before the list is closed.
                sql = sql.Substring(0, sql.Length - 1) + ") ";
                if (receipt.IsPalletized == "Y")
                {
                    receiptHistoryInfos = receiptDetailLpnDA.GetReceiptHistoryInfoListByWhere(receiptID, sql, whLoginID);
                }
                else
                {
                    receiptHistoryInfos = receiptDetailDA.GetReceiptHistoryInfoListByWhere(receiptID, sql, whLoginID);
                }
                if (receiptHistoryInfos != null && receiptHistoryInfos.Count > 0)
                {
                    InventoryMgtBLL invBLL = new InventoryMgtBLL();
                    for (int i = 0; i < receiptHistoryInfos.Count; i++)
                    {
                        // A completed record, or one whose transaction rolled back, contributes an
                        // empty entry, so the joined result can contain ",,".
                        insertCount = insertCount + GeneratePutAwayByReceiptHistory(receiptHistoryInfos[i], invBLL, updatedBy, whLoginID) + ",";
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }
            return string.IsNullOrEmpty(insertCount) ? "" : insertCount.Substring(0, insertCount.Length - 1);
        }

        /// <summary>
        /// Creates one putaway task for the remaining quantity of a receipt history record, in its
        /// own transaction, and returns the task result or an empty string.
        /// </summary>
        public string GeneratePutAwayByReceiptHistory(ReceiptHistoryInfo receiptHistoryInfo, InventoryMgtBLL inventoryMgtBll, string updatedBy, string whLoginID)
        {
            string insertCount = string.Empty;
            // Records already Completed are skipped and return an empty string.
            if (receiptHistoryInfo.Status != TaskStatus.Completed)
            {
                DataBase dataBase = new DataBase();
                DbConnection cn = dataBase.connection;
                cn.Open();
                DbTransaction tran = cn.BeginTransaction();
                try
                {
                    //撤销预分配单
                    receiptHistoryInfo.ReceivedQty = receiptHistoryInfo.RemainQty;
                    // The putaway quantity is the record's RemainQty, placed in ReceivedQty just
                    // before this call. Existing tasks of the same transaction are reversed and
                    // deleted before a new one is created, so regenerating replaces the tasks
                    // instead of adding to them.
                    RevertSkuLocExpectQtyAndDeletePendingPATask(dataBase, tran, inventoryMgtBll, receiptHistoryInfo.TransID, updatedBy, whLoginID);
                    GenPutawayLocInfo genPutawayLocInfo = new GenPutawayLocInfo(receiptHistoryInfo.ReceiptID, receiptHistoryInfo.ReceiptLineID, receiptHistoryInfo.OwnerID, receiptHistoryInfo.SkuID, receiptHistoryInfo.LotID, receiptHistoryInfo.Loc, receiptHistoryInfo.Lpn, receiptHistoryInfo.ReceivedQty);
                    string toLoc = GetLocByPAStrategy(dataBase, tran, genPutawayLocInfo, whLoginID);
                    ReceiptPutawayInfo receiptPutawayInfo = new ReceiptPutawayInfo();
                    receiptPutawayInfo.CondititonCode = receiptHistoryInfo.CondititonCode;
                    receiptPutawayInfo.FromLpnID = receiptHistoryInfo.Lpn;
                    receiptPutawayInfo.Lpn = receiptHistoryInfo.Lpn;
                    receiptPutawayInfo.OwnerID = receiptHistoryInfo.OwnerID;
                    receiptPutawayInfo.FromLoc = receiptHistoryInfo.Loc;
                    receiptPutawayInfo.PackID = receiptHistoryInfo.PackID;
                    receiptPutawayInfo.Qty = receiptHistoryInfo.ReceivedQty;
                    receiptPutawayInfo.ReceiptID = receiptHistoryInfo.ReceiptID;
                    receiptPutawayInfo.ReceiptLineID = receiptHistoryInfo.ReceiptLineID;
                    receiptPutawayInfo.SkuID = receiptHistoryInfo.SkuID;
                    receiptPutawayInfo.ToLoc = toLoc;
                    receiptPutawayInfo.TransID = receiptHistoryInfo.TransID;
                    receiptPutawayInfo.Uom = receiptHistoryInfo.Uom;
                    receiptPutawayInfo.Lot = receiptHistoryInfo.LotID;
                    receiptPutawayInfo.UpdatedBy = updatedBy;
                    // WhID is the login ID without its last character. Example: "ABC1" gives
                    // "ABC".
                    receiptPutawayInfo.WhID = whLoginID.Substring(0, whLoginID.Length - 1);
                    insertCount = GeneratePutAway(dataBase, tran, receiptPutawayInfo, whLoginID);
                    tran.Commit();
                }
                catch (Exception)
                {
                    // Exceptions are rolled back without rethrowing or calling the error handler,
                    // so the caller receives an empty string.
                    tran.Rollback();
                }
                finally
                {
                    cn.Close();
                }
            }
            return insertCount;
        }

        /// <summary>
        /// Chooses a putaway location from the SKU's putaway rule. Rule lines are tried in the
        /// order returned, and inactive ones are skipped. Each active line yields candidate
        /// locations by its PaStrategy code, and the first candidate that passes the filter,
        /// location-status and dimension checks wins. Returns "UNKNOWN" when nothing passes.
        /// </summary>
        public string GetLocByPAStrategy(DataBase dataBase, DbTransaction tran, GenPutawayLocInfo genPutawayLocInfo, string whLoginID)
        {
            string toLoc = string.Empty;
            //获取预上架策略
            SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, tran, genPutawayLocInfo.OwnerID, genPutawayLocInfo.SkuID, whLoginID);
            // The SKU record is read without a null check, so it must exist; its PutawayRuleID
            // selects the rule lines.
            List<PutawayRuleDetailInfo> putawayRuleDetailInfoList = putawayRuleDetailDA.GetPutawayRuleDetailListByID(dataBase, tran, skuInfo.PutawayRuleID, whLoginID, pubParasInfo);
            if (putawayRuleDetailInfoList != null && putawayRuleDetailInfoList.Count > 0)
            {
                for (int i = 0; i < putawayRuleDetailInfoList.Count; i++)
                {
                    // Only lines with IsActive "Y" are considered.
                    if (putawayRuleDetailInfoList[i].IsActive == "Y")
                    {

                        List<string> loclist = new List<string>();

                        string tempLoc = string.Empty;
                        DataSet locDs = null;
                        // Codes 10, 20, 70 and 80 query by owner and SKU; 30 queries by the rule's
                        // zone; 40 uses the rule's ToLoc. Codes 50 and 60 apply only when the
                        // piece's location equals the rule's FromLoc ignoring case, 50 then using
                        // ToLoc and 60 the zone query. Other codes yield no candidates.
                        switch (putawayRuleDetailInfoList[i].PaStrategy)
                        {
                            case "10":
                                locDs = receiptDetailDA.GetPutAwayLocByPaStrategy(dataBase, tran, "10", "", genPutawayLocInfo.OwnerID, genPutawayLocInfo.SkuID, whLoginID);
                                break;
                            case "20":
                                locDs = receiptDetailDA.GetPutAwayLocByPaStrategy(dataBase, tran, "20", "", genPutawayLocInfo.OwnerID, genPutawayLocInfo.SkuID, whLoginID);
                                break;
                            case "30":
                                locDs = receiptDetailDA.GetPutAwayLocByPaStrategy(dataBase, tran, "30", putawayRuleDetailInfoList[i].Zone, "", "", whLoginID);
                                break;
                            case "40":
                                tempLoc = putawayRuleDetailInfoList[i].ToLoc;
                                loclist.Add(tempLoc);
                                break;
                            case "50":
                                if (genPutawayLocInfo.Loc.ToUpper() == putawayRuleDetailInfoList[i].FromLoc.ToUpper())
                                {
                                    tempLoc = putawayRuleDetailInfoList[i].ToLoc;
                                    loclist.Add(tempLoc);
                                }
                                break;
                            case "60":
                                if (genPutawayLocInfo.Loc.ToUpper() == putawayRuleDetailInfoList[i].FromLoc.ToUpper())
                                {
                                    locDs = receiptDetailDA.GetPutAwayLocByPaStrategy(dataBase, tran, "60", putawayRuleDetailInfoList[i].Zone, "", "", whLoginID);
                                }
                                break;
                            case "70":
                                locDs = receiptDetailDA.GetPutAwayLocByPaStrategy(dataBase, tran, "70", "", genPutawayLocInfo.OwnerID, genPutawayLocInfo.SkuID, whLoginID);
                                break;
                            case "80":
                                locDs = receiptDetailDA.GetPutAwayLocByPaStrategy(dataBase, tran, "80", "", genPutawayLocInfo.OwnerID, genPutawayLocInfo.SkuID, whLoginID);
                                break;
                        }

                        if (locDs != null && locDs.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j < locDs.Tables[0].Rows.Count; j++)
                            {
                                // Only the first column of each returned row is taken as a
                                // location ID, in the order returned.
                                loclist.Add(locDs.Tables[0].Rows[j][0].ToString());
                            }
                        }
                        if (loclist != null && loclist.Count > 0)
                        {
                            // With a LocSelection filter name, a candidate must first pass
                            // CheckLocByLocFilter; without one, only the status and dimension
                            // checks apply.
                            for (int k = 0; k < loclist.Count; k++)
                            {
                                //是否进行库位过滤
                                if (!string.IsNullOrEmpty(putawayRuleDetailInfoList[i].LocSelection))
                                {
                                    //检查是否符合LocFilter的规则定义
                                    if (CheckLocByLocFilter(dataBase, tran, loclist[k], putawayRuleDetailInfoList[i].LocSelection, genPutawayLocInfo, whLoginID))
                                    {
                                        //检查是否符合LocStatusLimit的规则定义
                                        if (CheckLocStatusLimitByPAStrategy(dataBase, tran, loclist[k], putawayRuleDetailInfoList[i], genPutawayLocInfo, whLoginID))
                                        {
                                            //检查是否符合CheckDimRestriction的规则定义
                                            if (CheckDimRestrictionByPAStratety(dataBase, tran, loclist[k], skuInfo, genPutawayLocInfo, putawayRuleDetailInfoList[i], whLoginID))
                                            {
                                                toLoc = loclist[k];
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //检查是否符合LocStatusLimit的规则定义
                                    if (CheckLocStatusLimitByPAStrategy(dataBase, tran, loclist[k], putawayRuleDetailInfoList[i], genPutawayLocInfo, whLoginID))
                                    {
                                        //检查是否符合CheckDimRestriction的规则定义
                                        if (CheckDimRestrictionByPAStratety(dataBase, tran, loclist[k], skuInfo, genPutawayLocInfo, putawayRuleDetailInfoList[i], whLoginID))
                                        {
                                            toLoc = loclist[k];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // A location found under one rule line ends the search; the next rule line
                        // is tried only when none of this line's candidates passed.
                        if (!string.IsNullOrEmpty(toLoc))
                        {
                            break;
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(toLoc))
            {
                // Callers use this literal as a real location value, for example as the receiving
                // ToLoc in ExecuteReceiving.
                toLoc = "UNKNOWN";
            }
            return toLoc;

        }


        /// <summary>
        ///  检查是否符合库位过滤规则
        /// </summary>
        /// <param name="suggestLoc"></param>
        /// <param name="filterName"></param>
        /// <param name="genPutawayLocInfo"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public bool CheckLocByLocFilter(DataBase dataBase, DbTransaction tran, string suggestLoc, string filterName, GenPutawayLocInfo genPutawayLocInfo, string whLoginID)
        {
            // An unknown filter name passes. Otherwise the candidate passes when the data layer's
            // filter query returns a non-null value for this location and receipt line.
            bool temp = true;
            FilterConfigDetailInfo filterInfo = filterConfigDetailDA.GetFilterConfigDetailByID(dataBase, tran, FilterRecordType.LocSel, filterName, whLoginID);
            if (filterInfo != null)
            {
                object filterOB = receiptDetailDA.CheckLocByLocFilter(dataBase, tran, suggestLoc, genPutawayLocInfo.ReceiptID, genPutawayLocInfo.ReceiptLineID, filterInfo.FilterStatement, whLoginID);
                if (filterOB == null)
                {
                    temp = false;
                }
            }
            return temp;
        }

        /// <summary>
        /// Runs the five status checks with codes 10 to 50 in order, each told whether its
        /// restriction on the rule line is set; all must pass. The codes are fixed here, so the
        /// rule's restriction values act only as on or off flags.
        /// </summary>
        public bool CheckLocStatusLimitByPAStrategy(DataBase dataBase, DbTransaction tran, string suggestLoc, PutawayRuleDetailInfo putAwayRuleDetailInfo, GenPutawayLocInfo genPutawayLocInfo, string whLoginID)
        {
            bool temp = false;
            if (SwitchLocStatusLimit(dataBase, tran, suggestLoc, "10", !string.IsNullOrEmpty(putAwayRuleDetailInfo.LocStateRestriction01), genPutawayLocInfo, whLoginID))
            {
                if (SwitchLocStatusLimit(dataBase, tran, suggestLoc, "20", !string.IsNullOrEmpty(putAwayRuleDetailInfo.LocStateRestriction02), genPutawayLocInfo, whLoginID))
                {
                    if (SwitchLocStatusLimit(dataBase, tran, suggestLoc, "30", !string.IsNullOrEmpty(putAwayRuleDetailInfo.LocStateRestriction03), genPutawayLocInfo, whLoginID))
                    {
                        if (SwitchLocStatusLimit(dataBase, tran, suggestLoc, "40", !string.IsNullOrEmpty(putAwayRuleDetailInfo.LocStateRestriction04), genPutawayLocInfo, whLoginID))
                        {
                            if (SwitchLocStatusLimit(dataBase, tran, suggestLoc, "50", !string.IsNullOrEmpty(putAwayRuleDetailInfo.LocStateRestriction05), genPutawayLocInfo, whLoginID))
                            {
                                temp = true;
                            }
                        }
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Applies one location-status code to a candidate and returns whether the location may
        /// take the goods; an empty code passes.
        /// </summary>
        private bool SwitchLocStatusLimit(DataBase dataBase, DbTransaction tran, string suggestLoc, string locStatusLimit, bool isSelect, GenPutawayLocInfo genPutawayLocInfo, string whLoginID)
        {
            bool temp = true;
            if (!string.IsNullOrEmpty(locStatusLimit))
            {
                // Code 10 passes without a query.
                if (locStatusLimit == "10")//检查该位置是否完全为空
                {
                    temp = true;
                }
                else
                {
                    // One scalar query per code; how its result is read depends on the code below.
                    object locStatusLimitOB = receiptDetailDA.CheckLocStatusLimitByPAStrategy(dataBase, tran, suggestLoc, locStatusLimit, whLoginID);
                    DataSet dataSet=null;
                    switch (locStatusLimit)
                    {
                        case "20"://检查该位置是否只有发送传来的货品(如果该位置上有多品则做验证是否能放)
                            // Code 20, only when selected: a non-empty numeric result other than 0
                            // refuses the location, while 0, null or empty passes. Example: "3"
                            // refuses and "0" passes.
                            if (isSelect)
                            {
                                if (locStatusLimitOB != null && !string.IsNullOrEmpty(locStatusLimitOB.ToString()))
                                {
                                    if (decimal.Parse(locStatusLimitOB.ToString()) == 0)
                                        temp = true;
                                    else
                                        temp = false;
                                }
                                else
                                {
                                    temp = true;
                                }
                            }
                            else
                            {
                                temp = true;
                            }
                            break;
                       
                        case "30"://检查该位置是否不为空
                            // Code 30, when selected, needs a result greater than 0; a null or
                            // empty result refuses the location. When not selected it passes.
                            if (isSelect)
                            {
                                if (locStatusLimitOB != null && !string.IsNullOrEmpty(locStatusLimitOB.ToString()))
                                {
                                    if (decimal.Parse(locStatusLimitOB.ToString()) > 0)
                                        temp = true;
                                    else
                                        temp = false;
                                }
                                else
                                {
                                    temp = false;
                                }
                            }
                            else
                            {
                                temp = true;
                            }
                            break;
                        case "40"://检查该位置是否包含货品
                            // Code 40: a null or empty result refuses the location even when the
                            // restriction is not selected. A result of "N" always runs the
                            // mixed-SKU check; any other value runs it only when selected.
                            if (locStatusLimitOB != null && !string.IsNullOrEmpty(locStatusLimitOB.ToString()))
                            {
                                if (locStatusLimitOB.ToString() == "N")
                                {                                    
                                    #region | 获取该货位上的货品
                                        dataSet = receiptDetailDA.GetSkuOnLoc(dataBase, tran, suggestLoc, whLoginID);
                                        if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                                        {
                                            temp = CheckIsMulitSkuCanPutAway2Loc(dataSet, genPutawayLocInfo, temp);
                                        }
                                        else
                                        {
                                            temp = true;
                                        }  
                                    #endregion
                                }
                                else
                                {
                                    if (isSelect)
                                    {
                                        #region | 获取该货位上的货品
                                            dataSet = receiptDetailDA.GetSkuOnLoc(dataBase, tran, suggestLoc, whLoginID);
                                            if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                                            {
                                                temp = CheckIsMulitSkuCanPutAway2Loc(dataSet, genPutawayLocInfo, temp);
                                            }
                                            else
                                            {
                                                temp = true;
                                            }   
                                        #endregion                                       
                                    }
                                    else
                                    {
                                        temp = true;
                                    }
                                }
                            }
                            else
                            {
                                temp = false;
                            }
                            break;
                        case "50"://检查该位置是否包含批次
                            // Code 50 follows the same pattern as 40, using the lots on the
                            // location and the mixed-lot check.
                            if (locStatusLimitOB != null && !string.IsNullOrEmpty(locStatusLimitOB.ToString()))
                            {
                                if (locStatusLimitOB.ToString() == "N")
                                {
                                    #region | 获取该货位上的批次
                                        dataSet = receiptDetailDA.GetLotOnLoc(dataBase, tran, suggestLoc, whLoginID);
                                        if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                                        {
                                            temp = CheckIsMulitLotCanPutAway2Loc(dataSet, genPutawayLocInfo, temp);
                                        }
                                        else
                                        {
                                            temp = true;
                                        }   
                                    #endregion
                                }
                                else
                                {
                                    if (isSelect)
                                    {
                                        #region | 获取该货位上的批次
                                            dataSet = receiptDetailDA.GetLotOnLoc(dataBase, tran, suggestLoc, whLoginID);
                                            if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                                            {
                                                temp = CheckIsMulitLotCanPutAway2Loc(dataSet, genPutawayLocInfo, temp);
                                            }
                                            else
                                            {
                                                temp = true;
                                            }  
                                        #endregion  
                                    }
                                    else
                                    {
                                        temp = true;
                                    }
                                }
                            }
                            else
                            {
                                temp = false;
                            }
                            break;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Decides whether the goods may join the SKUs already on the location; the caller
        /// guarantees at least one row. With several rows, zero-quantity rows and rows of the same
        /// owner and SKU (ignoring case) pass, and the first row of another SKU with stock refuses.
        /// With one row, same owner and SKU passes, otherwise only zero stock passes. The incoming
        /// temp is overwritten on every path.
        /// </summary>
        public bool CheckIsMulitSkuCanPutAway2Loc(DataSet ds, GenPutawayLocInfo genPutawayLocInfo, bool temp)
        {
            if (ds.Tables[0].Rows.Count > 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    // QTY must parse as a decimal; a zero row sets true without ending the loop,
                    // so later rows can still refuse.
                    if (decimal.Parse(ds.Tables[0].Rows[i]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[i]["OWNER_ID"].ToString().ToUpper() == genPutawayLocInfo.OwnerID.ToUpper()
                                            && ds.Tables[0].Rows[i]["SKU_ID"].ToString().ToUpper() == genPutawayLocInfo.SkuID.ToUpper())
                        {
                            temp = true;
                        }
                        else
                        {
                            temp = false;
                            break;
                        }
                    }
                }

            }
            else
            {
                // Example: one row of another SKU with QTY 5 refuses; the same row with QTY 0
                // passes.
                if (ds.Tables[0].Rows[0]["OWNER_ID"].ToString().ToUpper() == genPutawayLocInfo.OwnerID.ToUpper() && ds.Tables[0].Rows[0]["SKU_ID"].ToString().ToUpper() == genPutawayLocInfo.SkuID.ToUpper())
                {
                    temp = true;
                }
                else
                {
                    if (decimal.Parse(ds.Tables[0].Rows[0]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = false;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Same rule as the overload above, comparing against the receipt line's owner and SKU
        /// instead.
        /// </summary>
        public bool CheckIsMulitSkuCanPutAway2Loc(DataSet ds, ReceiptDetailInfo receiptDetailInfo, bool temp)
        {
            if (ds.Tables[0].Rows.Count > 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    if (decimal.Parse(ds.Tables[0].Rows[i]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[i]["OWNER_ID"].ToString().ToUpper() == receiptDetailInfo.OwnerID.ToUpper()
                                            && ds.Tables[0].Rows[i]["SKU_ID"].ToString().ToUpper() == receiptDetailInfo.SkuID.ToUpper())
                        {
                            temp = true;
                        }
                        else
                        {
                            temp = false;
                            break;
                        }
                    }
                }

            }
            else
            {
                if (ds.Tables[0].Rows[0]["OWNER_ID"].ToString().ToUpper() == receiptDetailInfo.OwnerID.ToUpper() && ds.Tables[0].Rows[0]["SKU_ID"].ToString().ToUpper() == receiptDetailInfo.SkuID.ToUpper())
                {
                    temp = true;
                }
                else
                {
                    if (decimal.Parse(ds.Tables[0].Rows[0]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = false;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Same rule applied to lots: rows are compared by LOT with the piece's lot, ignoring case,
        /// and zero-quantity rows pass.
        /// </summary>
        public bool CheckIsMulitLotCanPutAway2Loc(DataSet ds, GenPutawayLocInfo genPutawayLocInfo, bool temp)
        {
            if (ds.Tables[0].Rows.Count > 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    if (decimal.Parse(ds.Tables[0].Rows[i]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[i]["LOT"].ToString().ToUpper() == genPutawayLocInfo.Lot.ToUpper()
                                         )
                        {
                            temp = true;
                        }
                        else
                        {
                            temp = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (ds.Tables[0].Rows[0]["LOT"].ToString().ToUpper() == genPutawayLocInfo.Lot.ToUpper())
                {
                    temp = true;
                }
                else
                {
                    if (decimal.Parse(ds.Tables[0].Rows[0]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = false;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Same lot rule, comparing against the receipt line's ToLot.
        /// </summary>
        public bool CheckIsMulitLotCanPutAway2Loc(DataSet ds, ReceiptDetailInfo receiptDetailInfo, bool temp)
        {
            if (ds.Tables[0].Rows.Count > 1)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    if (decimal.Parse(ds.Tables[0].Rows[i]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[i]["LOT"].ToString().ToUpper() == receiptDetailInfo.ToLot.ToUpper()
                                         )
                        {
                            temp = true;
                        }
                        else
                        {
                            temp = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (ds.Tables[0].Rows[0]["LOT"].ToString().ToUpper() == receiptDetailInfo.ToLot.ToUpper())
                {
                    temp = true;
                }
                else
                {
                    if (decimal.Parse(ds.Tables[0].Rows[0]["QTY"].ToString()) == 0)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = false;
                    }
                }
            }
            return temp;
        }


        /// <summary>
        /// All six dimension restrictions on the rule line must pass, evaluated in order, and an
        /// empty restriction passes. Exceptions are rethrown to the strategy search.
        /// </summary>
        public bool CheckDimRestrictionByPAStratety(DataBase dataBase, DbTransaction tran, string suggestLoc, SkuInfo skuInfo, GenPutawayLocInfo genPutawayLocInfo, PutawayRuleDetailInfo putAwayRuleDetailInfo, string whLoginID)
        {
            bool temp = false;
            try
            {
                if (SwitchDimRestriction(dataBase, tran, suggestLoc, skuInfo, genPutawayLocInfo, putAwayRuleDetailInfo.DimRestriction01, whLoginID))
                {
                    if (SwitchDimRestriction(dataBase, tran, suggestLoc, skuInfo, genPutawayLocInfo, putAwayRuleDetailInfo.DimRestriction02, whLoginID))
                    {
                        if (SwitchDimRestriction(dataBase, tran, suggestLoc, skuInfo, genPutawayLocInfo, putAwayRuleDetailInfo.DimRestriction03, whLoginID))
                        {
                            if (SwitchDimRestriction(dataBase, tran, suggestLoc, skuInfo, genPutawayLocInfo, putAwayRuleDetailInfo.DimRestriction04, whLoginID))
                            {
                                if (SwitchDimRestriction(dataBase, tran, suggestLoc, skuInfo, genPutawayLocInfo, putAwayRuleDetailInfo.DimRestriction05, whLoginID))
                                {
                                    if (SwitchDimRestriction(dataBase, tran, suggestLoc, skuInfo, genPutawayLocInfo, putAwayRuleDetailInfo.DimRestriction06, whLoginID))
                                    {
                                        temp = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return temp;
        }

        /// <summary>
        /// Applies one dimension code to a candidate; an empty code passes, and each other code
        /// reads one scalar from the data layer.
        /// </summary>
        private bool SwitchDimRestriction(DataBase dataBase, DbTransaction tran, string suggestLoc, SkuInfo skuInfo, GenPutawayLocInfo genPutawayLocInfo, string dimRestriction, string whLoginID)
        {
            bool temp = true;
            if (!string.IsNullOrEmpty(dimRestriction))
            {
                // Code 10 passes without a query.
                if (dimRestriction == "10")//忽略体积、重量的检查，该位置可以无限放置此货品
                {
                    temp = true;
                }
                else
                {
                    object dimRestrictionOB = receiptDetailDA.CheckDimRestrictionByPAStratety(dataBase, tran, suggestLoc, dimRestriction, whLoginID);
                    switch (dimRestriction)
                    {
                        // Code 20: remaining cube must cover SKU cube times quantity. Example:
                        // remaining 10, cube 0.5 and quantity 15 leave 2.5 and pass; quantity 25
                        // leaves -2.5 and fails. A negative remaining value fails, a null or empty
                        // value passes, and a SKU cube of 0 passes.
                        case "20"://检查该位置的剩余体积是否可以放置该货品
                            if (dimRestrictionOB != null && !string.IsNullOrEmpty(dimRestrictionOB.ToString()))
                            {
                                if (decimal.Parse(dimRestrictionOB.ToString()) >= 0)
                                {
                                    if (skuInfo.Cube > 0)
                                    {
                                        if (decimal.Parse(dimRestrictionOB.ToString()) - decimal.Parse(skuInfo.Cube.ToString()) * genPutawayLocInfo.Qty >= 0)
                                            temp = true;
                                        else
                                            temp = false;
                                    }
                                    else //货品没有体积 ,表示可以无限放置
                                    {
                                        temp = true;
                                    }
                                }
                                else//剩余体积为负数
                                {
                                    temp = false;
                                }
                            }
                            else
                            {
                                temp = true;//剩余体积为空,表示无限体积可放置
                            }
                            break;
                        // Code 30 is the same test using gross weight. Example: remaining 100,
                        // weight 4 and quantity 30 leave -20 and fail.
                        case "30"://检查该位置的剩余的承重是否可以放置该货品
                            if (dimRestrictionOB != null && !string.IsNullOrEmpty(dimRestrictionOB.ToString()))
                            {
                                if (decimal.Parse(dimRestrictionOB.ToString()) >= 0)
                                {
                                    if (skuInfo.GrossWgt > 0)
                                    {
                                        if (decimal.Parse(dimRestrictionOB.ToString()) - decimal.Parse(skuInfo.GrossWgt.ToString()) * genPutawayLocInfo.Qty >= 0)
                                            temp = true;
                                        else
                                            temp = false;
                                    }
                                    else  //货品没有重量 ,表示可以无限放置
                                    {
                                        temp = true;
                                    }
                                }
                                else//剩余承重为负数
                                {
                                    temp = false;
                                }
                            }
                            else
                            {
                                temp = true;//剩余承重为空,表示无限承重可放置
                            }

                            break;
                        case "40"://检查该位置的货品是否够该货品的体积

                            if (dimRestrictionOB != null && !string.IsNullOrEmpty(dimRestrictionOB.ToString()))
                            {
                                // Code 40 needs a strictly positive result; the number of units
                                // that fit is result divided by SKU cube, and it must reach the
                                // quantity. Example: 12 / 0.5 = 24, so 24 passes and 25 fails. A
                                // result of exactly 0 fails here.
                                if (decimal.Parse(dimRestrictionOB.ToString()) > 0)
                                {
                                    if (skuInfo.Cube > 0)
                                    {
                                        decimal needRemainCube = decimal.Parse(dimRestrictionOB.ToString()) / decimal.Parse(skuInfo.Cube.ToString());
                                        if (needRemainCube - genPutawayLocInfo.Qty >= 0)
                                        {
                                            temp = true;
                                        }
                                        else
                                        {
                                            temp = false;
                                        }
                                    }
                                    else //货品没有体积 ,表示剩余体积符合货品体积要求
                                    {
                                        temp = true;
                                    }
                                }
                                else
                                {
                                    temp = false;
                                }
                            }
                            else
                            {
                                temp = true; //该位置无限 ,表示剩余体积符合货品体积要求
                            }
                            break;
                        case "50"://检查该位置的货品是否等于或大于该货品的体积
                            if (dimRestrictionOB != null && !string.IsNullOrEmpty(dimRestrictionOB.ToString()))
                            {
                                // Code 50 is like 40, but a result of exactly 0 is tested too, so
                                // it passes only when the quantity is 0 or less or the SKU cube is
                                // 0.
                                if (decimal.Parse(dimRestrictionOB.ToString()) >= 0)//该位置的剩余体积为0或大于0;可以放入
                                {
                                    if (skuInfo.Cube > 0)
                                    {
                                        decimal needRemainCube = decimal.Parse(dimRestrictionOB.ToString()) / decimal.Parse(skuInfo.Cube.ToString());
                                        if (needRemainCube - genPutawayLocInfo.Qty >= 0)//该位置剩余的体积可以放下该货品
                                        {
                                            temp = true;
                                        }
                                        else
                                        {
                                            temp = false;
                                        }
                                    }
                                    else //货品没有体积 ,表示剩余体积满足该货品的体积要求
                                    {
                                        temp = true;
                                    }
                                }
                                else //该位置的剩余体积为负数，不可以放入
                                {
                                    temp = false;
                                }
                            }
                            else
                            {
                                temp = true; //该位置无限 ,表示剩余体积满足该货品的体积要求
                            }
                            break;
                        case "60"://检查该位置的货品是否等于该货品的折算体积
                            if (dimRestrictionOB != null && !string.IsNullOrEmpty(dimRestrictionOB.ToString()))
                            {
                                if (decimal.Parse(dimRestrictionOB.ToString()) >= 0)//该位置的剩余体积为0或大于0;可以放入
                                {
                                    // Code 60 has no zero-cube shortcut: SKU cube times quantity
                                    // is subtracted directly, so a zero cube passes whenever the
                                    // result is not negative.
                                    decimal needRemainCube= decimal.Parse(skuInfo.Cube.ToString()) * genPutawayLocInfo.Qty;
                                    if (decimal.Parse(dimRestrictionOB.ToString()) - needRemainCube >= 0)
                                    {
                                        temp = true;
                                    }
                                    else
                                    {
                                        temp = false;
                                    }
                                }
                                else //该位置的剩余体积为负数，不可以放入
                                {
                                    temp = false;
                                }
                            }
                            else
                            {
                                temp = true; //该位置无限 ,表示剩余体积满足该货品的体积要求
                            }
                            break;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Creates putaway tasks for pieces the caller has already planned, all belonging to the
        /// receipt line of the first element, in one transaction. It reverses and deletes the
        /// existing tasks of every piece's transaction, then converts each quantity in mode "W" to
        /// the pack's first unit, raises expected quantity at the target and pending quantity at
        /// the source, and inserts a PA task.
        /// </summary>
        public string GeneratePutAway(List<ReceiptPutawayInfo> receiptPutawayInfo)
        {
            string insertCount = string.Empty;
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection cn = dataBase.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();
            try
            {
                InboundHelper inboundHelper = new InboundHelper();
                InventoryMgtBLL invMgtBLL = new InventoryMgtBLL();

                // The line is read once for the first element; every piece is treated as belonging
                // to it for pack, warehouse and case ID.
                ReceiptDetailInfo receiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(dataBase, tran, receiptPutawayInfo[0].ReceiptID, receiptPutawayInfo[0].ReceiptLineID, whLoginID, pubParasInfo);

                // All reversals run before any task is inserted, so pieces that share a
                // transaction ID do not delete each other's new tasks.
                for (int i = 0; i < receiptPutawayInfo.Count; i++)
                {
                    RevertSkuLocExpectQtyAndDeletePendingPATask(dataBase, tran, invMgtBLL, receiptPutawayInfo[i].TransID, pubParasInfo.UserID, whLoginID);
                }
                //转化uom
                PackInfo packInfo = packDA.GetPackByID(dataBase, tran, receiptDetailInfo.PackID, whLoginID);

                for (int i = 0; i < receiptPutawayInfo.Count; i++)
                {
                    receiptPutawayInfo[i].WhID = receiptDetailInfo.WhID;
                    receiptPutawayInfo[i].CaseID = receiptDetailInfo.CaseID;
                    receiptPutawayInfo[i].FromLpnID = receiptPutawayInfo[i].Lpn;
                    receiptPutawayInfo[i].UpdatedBy = pubParasInfo.UserID;

                    // receiptDetailInfo.ReceivedQty only holds the converted quantity for the
                    // piece on the next line.
                    receiptDetailInfo.ReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptPutawayInfo[i].Uom, receiptPutawayInfo[i].Qty, "W");
                    receiptPutawayInfo[i].Qty = receiptDetailInfo.ReceivedQty;
                    // After conversion, the piece's unit becomes PackUom1, so the stored quantity
                    // and its unit agree.
                    receiptDetailInfo.UomID = packInfo.PackUom1;
                    receiptPutawayInfo[i].Uom = packInfo.PackUom1;
                    receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                    //更新sku_loc
                    invMgtBLL.UpdateInvSkuLocExceptedQty(dataBase, tran, receiptPutawayInfo[i].OwnerID, receiptPutawayInfo[i].SkuID, receiptPutawayInfo[i].ToLoc, receiptPutawayInfo[i].Qty, pubParasInfo.UserID, whLoginID);
                    //更新库存批次货位lpn
                    invMgtBLL.UpdateInvLotLocLpnPendingQty(dataBase, tran, receiptPutawayInfo[i].Lot, receiptPutawayInfo[i].FromLoc, receiptPutawayInfo[i].Lpn, receiptPutawayInfo[i].Qty, pubParasInfo.UserID, whLoginID);
                    //创建上架任务
                    inboundHelper.InsertPutawayTaskDetail(dataBase, tran, receiptPutawayInfo[i], TaskType.PA, TaskPriority.nine, whLoginID);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }
            return insertCount;
        }

        /// <summary>
        /// Creates one putaway task inside the caller's transaction. Qty is used as given and only
        /// the unit label is set to the pack's PackUom1, so Qty must already be in that unit.
        /// </summary>
        public string GeneratePutAway(DataBase dataBase, DbTransaction tran, ReceiptPutawayInfo receiptPutawayInfo, string whLoginID)
        {
            string insertCount = string.Empty;
            InboundHelper inboundHelper = new InboundHelper();
            InventoryMgtBLL invMgtBLL = new InventoryMgtBLL();
            PackInfo packInfo = packDA.GetPackByID(dataBase, tran, receiptPutawayInfo.PackID, whLoginID);
            receiptPutawayInfo.Uom = packInfo.PackUom1;

            // Expected quantity rises at ToLoc and pending quantity at the source lot, location
            // and FromLpnID, and then the task is inserted. The task insert's result is returned.
            invMgtBLL.UpdateInvSkuLocExceptedQty(dataBase, tran, receiptPutawayInfo.OwnerID, receiptPutawayInfo.SkuID, receiptPutawayInfo.ToLoc, receiptPutawayInfo.Qty, pubParasInfo.UserID, whLoginID);
            invMgtBLL.UpdateInvLotLocLpnPendingQty(dataBase, tran, receiptPutawayInfo.Lot, receiptPutawayInfo.FromLoc, receiptPutawayInfo.FromLpnID, receiptPutawayInfo.Qty, pubParasInfo.UserID, whLoginID);
            insertCount = inboundHelper.InsertPutawayTaskDetail(dataBase, tran, receiptPutawayInfo, TaskType.PA, TaskPriority.nine, whLoginID);

            return insertCount;
        }

        /// <summary>
        /// Undoes the inventory effect of tasks created from one transaction. For each task found
        /// by FromTransID, the expected quantity at its ToLoc and the pending quantity at its
        /// source are reduced by the task quantity, and then DeletePutawayTaskDetail runs for that
        /// transaction. Nothing happens when no task is found.
        /// </summary>
        public void RevertSkuLocExpectQtyAndDeletePendingPATask(DataBase dataBase, DbTransaction tran, InventoryMgtBLL inventoryMgtBll, string transID, string updatedBy, string whLoginID)
        {
            List<TaskDetailInfo> taskDetailInfoList = taskDetailDA.GetTaskDetailByFromTransID(dataBase, tran, transID, whLoginID, pubParasInfo);
            if (taskDetailInfoList != null && taskDetailInfoList.Count > 0)
            {
                foreach (TaskDetailInfo taskDetailInfo in taskDetailInfoList)
                {
                    inventoryMgtBll.UpdateInvSkuLocExceptedQty(dataBase, tran, taskDetailInfo.OwnerID, taskDetailInfo.SkuID, taskDetailInfo.ToLoc, taskDetailInfo.Qty * -1, updatedBy, whLoginID);
                    inventoryMgtBll.UpdateInvLotLocLpnPendingQty(dataBase, tran, taskDetailInfo.Lot, taskDetailInfo.FromLoc, taskDetailInfo.FromLpnID, taskDetailInfo.Qty * -1, updatedBy, whLoginID);
                }
                //删除pending状态的任务
                receiptDetailDA.DeletePutawayTaskDetail(dataBase, tran, transID, whLoginID);
            }
        }

        #endregion

        #region | 确认上架任务完成

        /// <summary>
        /// Completes putaway tasks in one transaction. For each entry it checks the final location,
        /// writes a movement transaction, marks the task Completed, moves the inventory, and
        /// reverses the expected quantity at the suggested location and the pending quantity at the
        /// source. Returns the row count of the last task update only.
        /// </summary>
        public string ConfirmPutAway(List<PutawayDetailInfo> putawayDetailInfo)
        {

            int count = 0;
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection cn = dataBase.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();
            try
            {
                InboundHelper inboundHelper = new InboundHelper();
                InventoryMgtBLL invMgtBLL = new InventoryMgtBLL(pubParasInfo);
                // This local locationDA hides the shared field for the rest of the method.
                ILocationDA locationDA = DataAccess.CreateLocationDA();
                InvMovesInfo invMovesInfo = null;

                for (int i = 0; i < putawayDetailInfo.Count; i++)
                {
                    // The final location must exist, otherwise F4200_014 is reported.
                    if (!locationDA.CheckLocationIDUnique(dataBase, tran, putawayDetailInfo[i].FinalLoc, whLoginID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage(ConstUtils.ERROR_CODE_F4200_014, pubParasInfo.UserLanguage);
                    }
                    ReceiptDetailInfo receiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(dataBase, tran, putawayDetailInfo[i].ReceiptID, putawayDetailInfo[i].ReceiptLineID, whLoginID, pubParasInfo);
                    // When the lot record exists, its stored attributes replace the line's lot
                    // information, so the movement transaction is written with the attributes of
                    // the lot actually moved.
                    LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(dataBase, tran, putawayDetailInfo[i].LotID, whLoginID);
                    if (lotAttributeInfo != null)
                    {
                        ReceiptLotInfo receiptLotInfo = new ReceiptLotInfo();
                        receiptLotInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                        receiptLotInfo.LotAttr02 = lotAttributeInfo.LotAttr02;
                        receiptLotInfo.LotAttr03 = lotAttributeInfo.LotAttr03;
                        receiptLotInfo.LotAttr04 = lotAttributeInfo.LotAttr04;
                        receiptLotInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
                        receiptLotInfo.LotAttr06 = lotAttributeInfo.LotAttr06;
                        receiptLotInfo.LotAttr07 = lotAttributeInfo.LotAttr07;
                        receiptLotInfo.LotAttr08 = lotAttributeInfo.LotAttr08;
                        receiptLotInfo.LotAttr09 = lotAttributeInfo.LotAttr09;
                        receiptLotInfo.LotAttr10 = lotAttributeInfo.LotAttr10;
                        receiptLotInfo.ProduceDate = lotAttributeInfo.ProduceDate;
                        receiptLotInfo.ExpiryDate = lotAttributeInfo.ExpiryDate;
                        receiptLotInfo.ExternalLot = lotAttributeInfo.ExternalLot;
                        receiptLotInfo.VendorID = lotAttributeInfo.VendorID;
                        receiptLotInfo.ReceiptDate = lotAttributeInfo.ReceiptDate;
                        receiptDetailInfo.ReceiptLot = receiptLotInfo;
                    }

                    // The line object is reused as the movement record: its current ToLoc and
                    // ToLpnID become the source, and the final location and task LPN the
                    // destination. The line itself is not written back.
                    receiptDetailInfo.ReceivedQty = putawayDetailInfo[i].Qty;
                    receiptDetailInfo.UomID = putawayDetailInfo[i].UomID;

                    receiptDetailInfo.FromLoc = receiptDetailInfo.ToLoc;
                    receiptDetailInfo.FromLpnID = receiptDetailInfo.ToLpnID;
                    receiptDetailInfo.ToLoc = putawayDetailInfo[i].FinalLoc;
                    receiptDetailInfo.ToLpnID = putawayDetailInfo[i].LpnID;
                    receiptDetailInfo.UpdatedBy = putawayDetailInfo[i].UpdatedBy;
                    // The task detail ID serves as the source reference, with line number 0.
                    string transID = inboundHelper.InsertInvTrans(dataBase, tran, receiptDetailInfo, TransType.Movement, TransSourceType.PutawayMove, TransStatus.OK,
                        putawayDetailInfo[i].TaskDetailID, 0, whLoginID);
                    count = receiptDetailDA.UpdatePutawayTaskDetailStatus(dataBase, tran, putawayDetailInfo[i].TaskDetailID, TaskStatus.Completed, putawayDetailInfo[i].FinalLoc, transID, pubParasInfo.UserID, whLoginID);

                    // Source and target share owner, SKU, lot, pack, UOM and quantity; only
                    // location and LPN change.
                    invMovesInfo = new InvMovesInfo(putawayDetailInfo[i].OwnerID, putawayDetailInfo[i].SkuID, putawayDetailInfo[i].LotID, putawayDetailInfo[i].FromLoc, putawayDetailInfo[i].FromLpnID,
                        putawayDetailInfo[i].OwnerID, putawayDetailInfo[i].SkuID, putawayDetailInfo[i].LotID, putawayDetailInfo[i].FinalLoc, putawayDetailInfo[i].LpnID,
                        putawayDetailInfo[i].Qty, putawayDetailInfo[i].PackID, putawayDetailInfo[i].UomID,
                        putawayDetailInfo[i].Qty, putawayDetailInfo[i].PackID, putawayDetailInfo[i].UomID, pubParasInfo.UserID);
                    // After the move, the expected quantity is reduced at SuggestLoc, where task
                    // creation raised it, even when FinalLoc differs, and the pending quantity is
                    // released at the source.
                    invMgtBLL.UpdateInvLotLocLpn4Moves(dataBase, tran, invMovesInfo, InvMoveType.Move, whLoginID);
                    invMgtBLL.UpdateInvSkuLoc4Moves(dataBase, tran, invMovesInfo, InvMoveType.Move, whLoginID);
                    //更新对源库位的QTY_EXPECTED数量
                    invMgtBLL.UpdateInvSkuLocExceptedQty(dataBase, tran, putawayDetailInfo[i].OwnerID, putawayDetailInfo[i].SkuID, putawayDetailInfo[i].SuggestLoc, putawayDetailInfo[i].Qty * -1, pubParasInfo.UserID, whLoginID);
                    //更新 库存批次货位lpn
                    invMgtBLL.UpdateInvLotLocLpnPendingQty(dataBase, tran, putawayDetailInfo[i].LotID, putawayDetailInfo[i].FromLoc, putawayDetailInfo[i].FromLpnID, putawayDetailInfo[i].Qty * -1, pubParasInfo.UserID, whLoginID);

                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                cn.Close();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }
            // Only the count from the last task update is returned, as text; "0" when the list is
            // empty or the transaction failed before any update.
            return count.ToString();
        }
        #endregion

        /// <summary>
        /// 收货明细查询，通过Pager 查询实体类来查询相应结果
        /// </summary>
        /// <param name="receiptQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetReceiptInquiryInfoByQueryEntity(ReceiptDetailQueryEntity receiptQueryEntity)
        {
            // Builds R-prefixed where fragments in the same way as the RD-prefixed query. Values
            // must already start with their comparison operator.
            ReceiptDetailQueryEntity info = receiptQueryEntity;
            List<string> whereList = new List<string>();
            if (!string.IsNullOrEmpty(info.ReceiptID))
            {
                whereList.Add(" R.RECEIPT_ID " + info.ReceiptID);
            }
            if (!string.IsNullOrEmpty(info.PoID))
            {
                whereList.Add(" R.PO_ID " + info.PoID);
            }
            if (!string.IsNullOrEmpty(info.ReceiptType))
            {
                whereList.Add(" R.RECEIPT_TYPE " + info.ReceiptType);
            }
            if (!string.IsNullOrEmpty(info.OwnerID))
            {
                whereList.Add(" R.OWNER_ID " + info.OwnerID);
            }
            if (!string.IsNullOrEmpty(info.ExternalReceiptID))
            {
                whereList.Add(" R.EXTERNAL_RECEIPT_ID " + info.ExternalReceiptID);
            }
            if (!string.IsNullOrEmpty(info.ExpectedReceiptDate))
            {
                // The two date filters arrive as complete expressions whose placeholder,
                // @ExpectedReceiptData@ or @ReceiptDate@, is replaced with the column name.
                whereList.Add(info.ExpectedReceiptDate.Replace("@ExpectedReceiptData@", " R.EXPECTED_RECEIPT_DATE "));
            }
            if (!string.IsNullOrEmpty(info.ReceiptDate))
            {
                whereList.Add(info.ReceiptDate.Replace("@ReceiptDate@", " R.RECEIPT_DATE "));
            }
            if (!string.IsNullOrEmpty(info.LottableMatchRequired))
            {
                whereList.Add(" R.LOTTABLE_MATCH_REQUIRED " + info.LottableMatchRequired);
            }
            if (!string.IsNullOrEmpty(info.IsActive))
            {
                whereList.Add(" R.IS_ACTIVE " + info.IsActive);
            }
            if (!string.IsNullOrEmpty(info.Status))
            {
                whereList.Add("  R.STATUS " + info.Status);
            }
            if (!string.IsNullOrEmpty(info.SkuID))
            {
                whereList.Add("  R.SKU_ID " + info.SkuID);
            }
            if (!string.IsNullOrEmpty(info.SkuClassID))
            {
                whereList.Add("  R.SKU_CLASS_ID " + info.SkuClassID);
            }
            if (!string.IsNullOrEmpty(info.VendorID))
            {
                whereList.Add("  R.VENDOR_ID " + info.VendorID);
            }
            if (!string.IsNullOrEmpty(info.ExternalLot))
            {
                whereList.Add("  R.EXTERNAL_LOT " + info.ExternalLot);
            }
            DataSet ReceiptDetailDs = receiptDetailDA.GetReceiptInquiryInfoByQueryEntity(whereList, info, dataBaseID[0], pubParasInfo);
            return ReceiptDetailDs;
        }

        /// <summary>
        /// 获取待上架的任务信息
        /// </summary>
        /// <param name="transID"></param>
        /// <returns></returns>
        public List<ReceiptPutawayInfo> GetPendingPutAwayTaskByTransID(string transID)
        {
            // Returns the data layer's pending tasks for a transaction with quantities converted
            // for display.
            List<ReceiptPutawayInfo> receiptPutawayInfoList = receiptDetailDA.GetPendingPutAwayTaskByTransID(transID, dataBaseID[0]);
            if (receiptPutawayInfoList != null && receiptPutawayInfoList.Count > 0)
            {
                // The pack of the first task is used to convert every task's quantity in mode "R",
                // so all tasks of one transaction must share a pack.
                PackInfo packInfo = packDA.GetPackByID(receiptPutawayInfoList[0].PackID, dataBaseID[0]);
                InboundHelper helper = new InboundHelper();
                for (int i = 0; i < receiptPutawayInfoList.Count; i++)
                {
                    receiptPutawayInfoList[i].Qty = helper.ExchangeUom(packInfo, receiptPutawayInfoList[i].Uom, receiptPutawayInfoList[i].Qty, "R");
                }
            }
            return receiptPutawayInfoList;
        }

        /// <summary>
        /// 获取单前入库单最大的未收货入库单明细
        /// </summary>       
        public ReceiptDetailInfo GetNextUncompletedReceiptDetailInfo(string receiptID)
        {
            // Delegates to the data layer for the next line of the receipt that is not yet
            // completed.
            return receiptDetailDA.GetNextUncompletedReceiptDetailInfo(receiptID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 根据ReceiptDetail 更改当前行价格
        /// </summary>
        public string ReceiptDetailPriceChanges(string receiptID, string lineID, string IsPalletized, float price, float totalPrice)
        {
            // Changes a line's price and pushes the unit price to inventory in one transaction.
            // The detail update gets price and totalPrice widened to double. Then, for each lot
            // found on the line's inventory transactions, the lot-based updates of inventory
            // transactions and inventory lots receive price.
            string updateCount = string.Empty;
            DataBase database = new DataBase();
            DbConnection cn = database.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();
            try
            {
                // Only "Y" updates the LPN table; any other value updates the plain detail table.
                if (IsPalletized == "Y")
                {
                    receiptDetailLpnDA.ReceiptDetailLpnPriceChanges(database, tran, receiptID, lineID, (double)price, (double)totalPrice, dataBaseID[0], pubParasInfo.UserID);
                }
                else
                {
                    receiptDetailDA.ReceiptDetailPriceChanges(database, tran, receiptID, lineID, (double)price, (double)totalPrice, dataBaseID[0], pubParasInfo.UserID);
                }
                // Transactions are looked up by receipt and line inside the same transaction,
                // after the detail update.
                List<InvTransInfo> invTransInfoList = invTransDA.GetInvTransListByReceiptID(database, tran, receiptID, lineID, dataBaseID[0], pubParasInfo);
                if (invTransInfoList != null && invTransInfoList.Count > 0)
                {
                    foreach (InvTransInfo invTransInfo in invTransInfoList)
                    {
                        // totalPrice is not passed on; only the unit price reaches the inventory
                        // tables.
                        invTransDA.UpdateInvTransUnitPriceByLot(database, tran, invTransInfo.Lot, price, dataBaseID[0], pubParasInfo.UserID);
                        invLotDA.UpdateInvLotUnitPriceBylot(database, tran, invTransInfo.Lot, price, pubParasInfo.UserID, dataBaseID[0]);
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }
            return updateCount;
        }

        #region 根据sku查询入库单明细返回是否存在

        /// <summary>
        /// Returns ConstUtils.COMMON_STR_YES when the receipt has a line with this SKU, otherwise
        /// COMMON_STR_NO.
        /// </summary>
        public string CheckSkuIDExist(string orderID, string skuID)
        {
            string whLoginID = dataBaseID[0];
            bool flag = receiptDetailDA.CheckReceiptDetailSkuExist(orderID, skuID, whLoginID);
            if (flag)
            {
                return ConstUtils.COMMON_STR_YES;
            }
            else
            {
                return ConstUtils.COMMON_STR_NO;
            }
        }

        #endregion

        /// <summary>
        /// 通过入库单主键获取未打印的入库任务
        /// </summary>       
        public List<string> GetUnPrintPutawayTaskIDByReceiptID(string receiptID)
        {
            // Returns an empty list, never null, when nothing is found; IDs keep the order of the
            // returned rows.
            List<string> taskList = new List<string>();
            DataSet ds = receiptDetailDA.GetUnPrintPutawayTaskIDByReceiptID(receiptID, dataBaseID[0]);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    taskList.Add(row[ReceiptDetailTable.TASK_DETAIL_ID].ToString());
                }
            }
            return taskList;
        }

        /// <summary>
        /// 入库单明细导入
        /// </summary>
        public string AsnDetailImportByData(string[][] ImportByData)
        {
            // Imports receipt lines from a grid whose first row holds column headers, matched in
            // upper case, and each later row one line. All rows share one transaction and are
            // inserted into RECEIPT_DETAIL. The result lists each inserted SKU followed by ";".
            // Any error that escapes rolls back the whole import. The ItemNo setting is read once,
            // before the transaction.
            SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("AutomaticallyWithTheItemNo", dataBaseID[0], pubParasInfo);
            string insertMsg = string.Empty;
            string insertCount = string.Empty;
            DataBase cdbID = new DataBase();
            DbConnection cn = cdbID.connection;
            cn.Open();
            DbTransaction tran = cn.BeginTransaction();
            try
            {
                List<string> vendorInfoList = new List<string>();
                List<string> locInfoList = new List<string>();
                ReceiptInfo receipt = null;
                int receiptLine = 0;
                // Row 0 is the header row, so data starts at index 1.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    ReceiptDetailInfo receiptDetailInfo = new ReceiptDetailInfo();
                    ReceiptLotInfo receiptLotInfo = new ReceiptLotInfo();

                    // Cells are matched to headers by position; headers not listed in the switch
                    // are ignored.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        // A conversion error in a cell is rethrown with the SKU only if the row's
                        // ReceiptID is already set at that point, which depends on column order.
                        // Otherwise the cell keeps its default and the row continues.
                        try
                        {
                            switch (ImportByData[0][j].ToUpper())
                            {
                                case "SKU":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.SkuID = ImportByData[i][j];
                                    }
                                    break;
                                case "QTY":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.ExpectedQty = Convert.ToDecimal(ImportByData[i][j]);
                                    }
                                    break;
                                case "LOC":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.ToLoc = ImportByData[i][j];
                                    }
                                    break;
                                // An empty CONDITION CODE defaults to COMMON_STR_OK.
                                case "CONDITION CODE":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.ConditionCode = ConstUtils.COMMON_STR_OK;
                                    }
                                    else
                                    {
                                        receiptDetailInfo.ConditionCode = ImportByData[i][j];
                                    }
                                    break;
                                case "VENDOR ID":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.VendorID = ImportByData[i][j];
                                    }
                                    break;
                                case "CUBE":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.Cube = Convert.ToSingle(ImportByData[i][j]);
                                    }
                                    break;
                                case "GROSS WEIGHT":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.GrossWgt = Convert.ToSingle(ImportByData[i][j]);
                                    }
                                    break;
                                case "NET WEIGHT":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.NetWgt = Convert.ToSingle(ImportByData[i][j]);
                                    }
                                    break;
                                case "LOTTABLE01":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr01 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr01 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE02":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr02 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr02 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE03":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr03 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr03 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE04":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr04 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr04 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE05":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr05 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr05 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE06":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr06 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr06 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE07":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr07 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr07 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE08":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr08 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr08 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE09":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        // An empty LOTTABLE09 also defaults to COMMON_STR_OK; a
                                        // given value is upper-cased and trimmed at the end.
                                        receiptLotInfo.LotAttr09 = ConstUtils.COMMON_STR_OK;
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr09 = ImportByData[i][j].ToUpper().TrimEnd();
                                    }
                                    break;
                                case "LOTTABLE10":
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.LotAttr10 = "";
                                    }
                                    else
                                    {
                                        receiptLotInfo.LotAttr10 = ImportByData[i][j];
                                    }
                                    break;
                                case "RECEIPT DATE":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.ReceiptDate = Convert.ToDateTime(ImportByData[i][j]);
                                    }
                                    break;
                                case "PRODUCE DATE":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.ProduceDate = Convert.ToDateTime(ImportByData[i][j]);
                                    }
                                    break;
                                case "EXPIRY DATE":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.ExpiryDate = Convert.ToDateTime(ImportByData[i][j]);
                                    }
                                    break;
                                case "EXTERNAL LOT":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptLotInfo.ExternalLot = ImportByData[i][j];
                                    }
                                    break;
                                case "CREATEDBY":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.CreatedBy = ImportByData[i][j];
                                    }
                                    break;
                                case "OWNERID":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.OwnerID = ImportByData[i][j];
                                    }
                                    break;
                                case "LPN":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.LpnID = ImportByData[i][j];
                                    }
                                    break;
                                case "ORDERID":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        receiptDetailInfo.ReceiptID = ImportByData[i][j];
                                        if (receiptLine == 0)
                                        {
                                            // Line IDs: the first row with an order ID reads the
                                            // receipt's maximum line ID and adds 10, and each
                                            // later row adds 10 more. Example: maximum 30 gives
                                            // 40, 50, 60. The maximum is read only once, from the
                                            // first row's receipt.
                                            receiptLine = commonMethod.GetMaxLineID("RECEIPT_DETAIL", receiptDetailInfo.ReceiptID, dataBaseID[0]);
                                            receiptLine = receiptLine + 10;
                                        }
                                        else
                                        {
                                            receiptLine = receiptLine + 10;
                                        }
                                        receiptDetailInfo.ReceiptLineID = receiptLine;
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (!string.IsNullOrEmpty(receiptDetailInfo.ReceiptID))
                            {
                                throw new Exception(receiptDetailInfo.SkuID + "（导入数据内容异常:" + ex.Message + ")");
                            }
                        }
                    }
                    // Lot information is attached after all cells of the row are read.
                    receiptDetailInfo.ReceiptLot = receiptLotInfo;
                    if (string.IsNullOrEmpty(receiptDetailInfo.ToLoc))
                    {
                        receiptDetailInfo.ToLoc = "";
                    }
                    SkuInfo skuInfo = skuDA.GetSkuByID(cdbID, tran, receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, dataBaseID[0]);
                    // When the row has no LotAttr03 and the setting is "Y", the SKU's ItemNoID
                    // fills it; the SKU was looked up above with the row's owner.
                    if (string.IsNullOrEmpty(receiptLotInfo.LotAttr03))
                    {
                        if (sysSettingInfo != null && sysSettingInfo.Value == "Y")
                        {
                            if (skuInfo != null)
                            {
                                receiptLotInfo.LotAttr03 = skuInfo.ItemNoID;
                            }
                        }
                    }
                    // Fixed defaults for an imported line: New status, empty references, zero pack
                    // units, dimensions and prices, and EffectiveDate formatted from today by
                    // StrUtils.
                    receiptDetailInfo.UpdatedBy = receiptDetailInfo.CreatedBy;
                    receiptDetailInfo.EffectiveDate = StrUtils.FormatDate(DateTime.Now);
                    receiptDetailInfo.ExternReceiptID = "";
                    receiptDetailInfo.ExternLineID = "";
                    if (string.IsNullOrEmpty(receiptDetailInfo.LpnID))
                    {
                        receiptDetailInfo.LpnID = "";
                    }
                    receiptDetailInfo.PoID = "";
                    receiptDetailInfo.AltSkuID = "";
                    receiptDetailInfo.Status = ReceiptStatus.New;
                    receiptDetailInfo.CaseCnt = 0;
                    receiptDetailInfo.InnerPack = 0;
                    receiptDetailInfo.Pallet = 0;
                    receiptDetailInfo.OtherUnit1 = 0;
                    receiptDetailInfo.OtherUnit2 = 0;
                    receiptDetailInfo.UnitPrice = 0;
                    receiptDetailInfo.ExtendedPrice = 0;
                    receiptDetailInfo.QcRequired = "";
                    receiptDetailInfo.Length = 0;
                    receiptDetailInfo.Width = 0;
                    receiptDetailInfo.Height = 0;
                    // A row without an order ID throws, which ends and rolls back the whole
                    // import.
                    if (!string.IsNullOrEmpty(receiptDetailInfo.ReceiptID))
                    {
                        try
                        {
                            if (receipt == null)
                            {
                                // The header is read once, for the first row, and reused for every
                                // row, so its VendorID fills every row that lacks one.
                                receipt = receiptDA.GetReceiptByID(cdbID, tran, receiptDetailInfo.ReceiptID, dataBaseID[0], pubParasInfo);
                            }
                            if (string.IsNullOrEmpty(receiptDetailInfo.VendorID))
                            {
                                if (!string.IsNullOrEmpty(receipt.VendorID))
                                {
                                    receiptDetailInfo.VendorID = receipt.VendorID;
                                }
                            }
                            // The owner must exist and be authorised for the current user, and the
                            // SKU must exist and be active; each failure throws with the SKU and
                            // owner in the message.
                            if (!ownerDA.CheckTradePartnerIDUnique(receiptDetailInfo.OwnerID, dataBaseID[0]))
                            {
                                throw new Exception(receiptDetailInfo.SkuID + "( 货主" + receiptDetailInfo.OwnerID + ")不存在,导入失败);");
                            }
                            else if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, receiptDetailInfo.OwnerID))
                            {
                                throw new Exception(receiptDetailInfo.SkuID + "( 货主" + receiptDetailInfo.OwnerID + ")没有权限,导入失败);");
                            }
                            else if (skuInfo != null)
                            {
                                if (skuInfo.IsActive != "Y")
                                {
                                    throw new Exception(receiptDetailInfo.SkuID + "( 货主" + receiptDetailInfo.OwnerID + "  Sku(货品 " + receiptDetailInfo.SkuID + ")未启用,导入失败");
                                }
                                else
                                {
                                    // UnitPrice takes the SKU's cost price, and ExtendedPrice is
                                    // cost times expected quantity in float. Example: cost 2.5 and
                                    // quantity 4 give 10.
                                    receiptDetailInfo.UnitPrice = Convert.ToSingle(skuInfo.CostPrice);
                                    receiptDetailInfo.ExtendedPrice = Convert.ToSingle(skuInfo.CostPrice) * Convert.ToSingle(receiptDetailInfo.ExpectedQty);
                                    if (!string.IsNullOrEmpty(receiptDetailInfo.VendorID))
                                    {
                                        // An unknown or unauthorised vendor skips the row and
                                        // records the vendor; after all rows are read, the first
                                        // recorded vendor is thrown, so the import fails as a
                                        // whole.
                                        if (!vendorDA.CheckVendorIDUnique(cdbID, tran, receiptDetailInfo.VendorID, dataBaseID[0]))
                                        {
                                            if (!vendorInfoList.Contains(receiptDetailInfo.VendorID))
                                            {
                                                vendorInfoList.Add(receiptDetailInfo.VendorID);
                                            }
                                            continue;
                                        }
                                        //判断当前用户是否具有该供应商的ID的权限
                                        else if (!vendorDA.CheckAuthorizationVendorIDUserID(cdbID, tran, receiptDetailInfo.VendorID, dataBaseID[0], pubParasInfo))
                                        {
                                            if (!vendorInfoList.Contains(receiptDetailInfo.VendorID))
                                            {
                                                vendorInfoList.Add(receiptDetailInfo.VendorID);
                                            }
                                            continue;
                                        }
                                        VendorInfo vendorInfo = vendorDA.GetVendorByID(cdbID, tran, receiptDetailInfo.VendorID, dataBaseID[0], pubParasInfo);
                                        receiptDetailInfo.VendorName = vendorInfo.Company;
                                    }
                                    if (!string.IsNullOrEmpty(receiptDetailInfo.ToLoc))
                                    {
                                        // 检查 LocationInfo是否已经存在
                                        if (!locationDA.CheckLocationIDUnique(cdbID, tran, receiptDetailInfo.ToLoc, dataBaseID[0]))
                                        {
                                            // An unknown location is handled the same way: the row
                                            // is skipped, the location recorded, and the import
                                            // fails after the loop.
                                            if (!locInfoList.Contains(receiptDetailInfo.ToLoc))
                                            {
                                                locInfoList.Add(receiptDetailInfo.ToLoc);
                                            }                                           
                                            continue;
                                        }
                                    }

                                    // PackID and UomID come from the SKU and its pack's first
                                    // unit, replacing any value from the grid.
                                    receiptDetailInfo.PackID = skuInfo.PackID;
                                    PackInfo packInfo = packDA.GetPackByID(cdbID, tran, receiptDetailInfo.PackID, dataBaseID[0]);
                                    receiptDetailInfo.UomID = packInfo.PackUom1;

                                    if (receiptDetailDA.InsertReceiptDetail(cdbID, tran, receiptDetailInfo, dataBaseID[0]) > 0)
                                    {
                                        insertCount = insertCount + receiptDetailInfo.SkuID + ";";
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception(receiptDetailInfo.SkuID + "( 货主" + receiptDetailInfo.OwnerID + "  Sku(货品 " + receiptDetailInfo.SkuID + ")不存在,导入失败");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from the checks are rethrown with the SKU prefix; a row with
                            // no SKU is skipped instead.
                            if (!string.IsNullOrEmpty(receiptDetailInfo.SkuID))
                            {
                                throw new Exception(receiptDetailInfo.SkuID + "（交互异常:" + ex.Message + "）");
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("（导入异常:主单据未保存");
                    }
                }
                // Only the first recorded vendor or location is reported, because the throw ends
                // the loop.
                if (vendorInfoList.Count > 0)
                {
                    foreach(string vendorInfo in vendorInfoList)
                    {
                        throw new Exception(vendorInfo + "(导入数据Vendor ID(供应商)不存在)");
                    }
                }
                if (locInfoList.Count > 0)
                {
                    foreach (string locInfo in locInfoList)
                    {
                        throw new Exception(locInfo + "(导入数据Loc(货位)不存在)");
                    }
                }

                // Commit happens only when every row passed and no vendor or location was
                // recorded.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                cn.Close();
            }
            return insertCount;
        }
        #endregion
    }
}
