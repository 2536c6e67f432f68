/*
 * Turns receipts, outbound orders and movements into billing credence lines and then closes those
 * documents. GenerateBillingCredence walks parallel lists of document IDs and types and asks a
 * builder for each type to produce the credence lines. For each document it then opens a
 * transaction, checks that a billing order row exists and that no credence is on record, inserts
 * the lines and sets the document and its lines to Closed. Each builder reads billing detail rows
 * once per billing object and passes them to GetBillingCredenceListInfo, which resolves the SKU,
 * tariff and rate details, uses GetRateByChargeUnit's tier table to decide whether a rate applies,
 * and computes the amount. Lookups are held in instance dictionaries, so one instance reuses SKU,
 * rate, calendar and billing entity data across every document it handles, and every data-access
 * call uses the first entry of dataBaseID.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;

namespace WMS6.BLL
{
    /// <summary>
    /// 计费单
    /// </summary>
    public class BillingOrderBLL
    {
        /// <summary>
        /// 计费单DAL
        /// </summary>
        private static readonly IBillingOrderDA billingOrderDA = DataAccess.CreateBillingOrderDA();

        /// <summary>
        /// 公共方法
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 计费凭证
        /// </summary>
        private static readonly IBillingCredenceDA billingCredenceDA = DataAccess.CreateBillingCredenceDA();

        /// <summary>
        /// 入库单
        /// </summary>
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();

        /// <summary>
        /// 入库单明细
        /// </summary>
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();

        /// <summary>
        /// 入库单Lpn
        /// </summary>
        private static readonly IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();

        /// <summary>
        /// 订单
        /// </summary>
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();

        /// <summary>
        /// 订单明细
        /// </summary>
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();

        /// <summary>
        /// 移动出库单
        /// </summary>
        private static readonly IMovementDA movementDA = DataAccess.CreateMovementDA();

        /// <summary>
        /// 移动出库单明细
        /// </summary>
        private static readonly IMovementDetailDA movementDetailDA = DataAccess.CreateMovementDetailDA();

        /// <summary>
        /// 商品
        /// </summary>
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        /// <summary>
        /// 费率主表
        /// </summary>
        private static readonly IRateDA rateDA = DataAccess.CreateRateDA();

        /// <summary>
        /// 费率从表
        /// </summary>
        private static readonly IRateDetailDA rateDetailDA = DataAccess.CreateRateDetailDA();

        /// <summary>
        /// 收费主表
        /// </summary>
        private static readonly ITariffDA tariffDA = DataAccess.CreateTariffDA();

        /// <summary>
        /// 收费从表
        /// </summary>
        private static readonly ITariffDetailDA tariffDetailDA = DataAccess.CreateTariffDetailDA();

        /// <summary>
        /// 日历组主表
        /// </summary>
        private static readonly ICalendarGroupDA calendarGroupDA = DataAccess.CreateCalendarGroupDA();

        /// <summary>
        /// 日历组从表
        /// </summary>
        private static readonly ICalendarGroupDetailDA calendarGroupDetailDA = DataAccess.CreateCalendarGroupDetailDA();

        /// <summary>
        /// 账单表
        /// </summary>
        private static readonly IBillingEntityDA billingEntityDA = DataAccess.CreateBillingEntityDA();

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 登陆人、仓库、语言信息
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 商品集合
        /// </summary>
        private Dictionary<string, SkuInfo> skuInfoObjects = new Dictionary<string, SkuInfo>();

        /// <summary>
        /// 计费表集合
        /// </summary>
        private Dictionary<string, TariffInfo> tariffInfoObjects = new Dictionary<string, TariffInfo>();

        /// <summary>
        /// 费率集合
        /// </summary>
        private Dictionary<string, List<RateDetailInfo>> rateDetailObjects = new Dictionary<string, List<RateDetailInfo>>();

        /// <summary>
        /// 账单集合
        /// </summary>
        private Dictionary<string, BillingEntityInfo> billingEntityInfoObjects = new Dictionary<string, BillingEntityInfo>();

        /// <summary>
        /// 日历组集合
        /// </summary>
        private Dictionary<string, List<CalendarGroupDetailInfo>> calendarGroupDetailInfoObjects = new Dictionary<string, List<CalendarGroupDetailInfo>>();
        /// <summary>
        /// 计费单构造函数
        /// </summary>
        public BillingOrderBLL()
        {
        }

        /// <summary>
        /// 计费单构造函数
        /// </summary>
        public BillingOrderBLL(string currentWH)
        {
            // This constructor never sets pubParasInfo. Methods that read pubParasInfo.UserID or
            // CurrentWH, which include the status updates and the credence builder, need the
            // PubParasInfo constructor instead.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // GetDataBaseID maps the warehouse code to a list of database IDs. Every method
                // below uses only the first entry of that list.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    // In this branch dataBaseID is left null, so any later method that indexes
                    // dataBaseID[0] cannot run on this instance.
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                // With an empty warehouse code no lookup is made and dataBaseID keeps its default
                // null.
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 计费单构造函数
        /// </summary>
        public BillingOrderBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null, because CurrentWH and UserLanguage are read from
            // it before any check.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    // The alert uses the caller's language. Here pubParasInfo is left null, like
                    // dataBaseID.
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else 
                {
                    pubParasInfo = new PubParasInfo();
                    // Only the caller's object reference is kept, so later changes the caller
                    // makes to it are seen by this instance. pubParasInfo is set only when the
                    // warehouse resolves.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                // On this path both dataBaseID and pubParasInfo stay null.
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取计费单报表接口
        /// </summary>
        /// <returns>返回计费单数据表</returns>
        public DataSet GetAllBillingOrderInfo() 
        {
            // No conditions are built here. The data-access layer receives only the database ID
            // and the session info, and with the string constructor that session info is null.
            return billingOrderDA.GetAllBillingOrder(dataBaseID[0], pubParasInfo);
        }
        
        /// <summary>
        /// 根据给定条件获取计费单列表数据
        /// </summary>
        /// <param name="billingOrderQuery">计费单查询类</param>
        /// <returns>返回计费单列表数据</returns>
        public DataSet GetBillingOrderByQueryList(BillingOrderQueryEntity billingOrderQuery)
        {
            // Each non-empty field of the query adds one condition string and empty fields add
            // nothing, so an all-empty query sends an empty list.
            List<string> queryCondition = new List<string>();
            if (!string.IsNullOrEmpty(billingOrderQuery.DocID))
            {
                // The condition text is the column name followed directly by the query value, with
                // no operator added here. The comparison therefore has to come from the value text
                // itself.
                queryCondition.Add(" ORDERS.DOC_ID " + billingOrderQuery.DocID);
            }
            if (!string.IsNullOrEmpty(billingOrderQuery.DocType))
            {
                queryCondition.Add(" ORDERS.DOC_TYPE " + billingOrderQuery.DocType);
            }
            if (!string.IsNullOrEmpty(billingOrderQuery.OwnerID))
            {
                queryCondition.Add(" ORDERS.OWNER_ID " + billingOrderQuery.OwnerID);
            }
            if (!string.IsNullOrEmpty(billingOrderQuery.IsPalletInput))
            {
                // The pallet-input flag is matched against INV_PALLET.CASED, not against a column
                // of ORDERS.
                queryCondition.Add(" INV_PALLET.CASED " + billingOrderQuery.IsPalletInput);
            }
            if (!string.IsNullOrEmpty(billingOrderQuery.IsPalletAudit))
            {
                queryCondition.Add(" ORDERS.IS_PALLET_AUDIT " + billingOrderQuery.IsPalletAudit);
            }
            if (!string.IsNullOrEmpty(billingOrderQuery.CreatedBy))
            {
                queryCondition.Add(" ORDERS.CREATED_BY " + billingOrderQuery.CreatedBy);
            }
            if (!string.IsNullOrEmpty(billingOrderQuery.CreatedDate))
            {
                // The date value arrives as a ready-made condition that contains the placeholder
                // @CreatedDate@. The placeholder is swapped for the column name rather than having
                // the column prefixed.
                queryCondition.Add(billingOrderQuery.CreatedDate.Replace("@CreatedDate@", " ORDERS.CREATED_DATE "));
            }
            // The whole query entity is passed along with the condition list and the session info.
            DataSet ds = billingOrderDA.GetBillingOrderByQueryList(queryCondition, billingOrderQuery, dataBaseID[0], pubParasInfo);
            return ds;
        }


        /// <summary>
        /// 生成计费凭证
        /// </summary>
        /// <param name="docID">业务单号</param>
        /// <param name="docType">业务单据类型</param>
        /// <returns>未生成计费凭证的单号及原因</returns>
        public string GenerateBillingCredence(List<string> docID, List<string> docType)
        {
            // Gathers the documents that got no credence. A skipped document adds "ID," and a
            // failed transaction adds "ID:message;". An empty result means every document went
            // through.
            string NoCreateCredence = string.Empty;
            // docID and docType are read by the same index, so docType needs at least docID.Count
            // entries.
            for (int i = 0; i < docID.Count; i++)
            {
                List<BillingCredenceInfo> billingCredenceListInfo = new List<BillingCredenceInfo>();
                // A docType outside these four cases leaves the list empty, and the Vas builder
                // returns null. Both cases then take the no-rate path below.
                switch (docType[i])
                {
                    case "InBound":
                        // The credence lines, including their generated numbers, are built before
                        // the connection and transaction open, so that work is not part of this
                        // document's rollback.
                        billingCredenceListInfo = this.GetInboundBillingCredenceListInfo(docID[i]);
                        break;
                    case "OutBound":
                        billingCredenceListInfo = this.GetOutboundBillingCredenceListInfo(docID[i]);
                        break;
                    case "Movement":
                        billingCredenceListInfo = this.GetMovementBillingCredenceListInfo(docID[i]);
                        break;
                    case "Vas":
                        billingCredenceListInfo = this.GetVasBillingCredenceListInfo(docID[i]);
                        break;
                }
                // Each document gets its own connection and transaction. A failure rolls back only
                // that document, and the loop moves on to the next.
                DataBase dataBase = new DataBase();
                DbConnection conn = dataBase.connection;
                conn.Open();
                DbTransaction tran = conn.BeginTransaction();


                try
                {
                    // A document is processed only when its billing order row is found. A null
                    // result sends it to the skipped list.
                    BillingOrderInfo billingOrderInfo = billingOrderDA.GetBillingOrderByOrderIDAndOrderType(dataBase, tran, docID[i], docType[i], dataBaseID[0], pubParasInfo);
                    // When the credence check returns true, the document is also skipped and
                    // listed with a trailing comma, and nothing is written for it.
                    if (billingCredenceDA.CheckBillingCredenceByTypeAndID(dataBase, tran, docType[i], docID[i], docType[i], dataBaseID[0]) == false && billingOrderInfo != null)
                    {

                        // A zero insert result means the document is listed as skipped and not
                        // closed.
                        int insertCredenceIndex = 0;
                        if (billingCredenceListInfo != null && billingCredenceListInfo.Count > 0)
                        {
                            insertCredenceIndex = billingCredenceDA.InsertBillingCredence(dataBase, tran, billingCredenceListInfo, dataBaseID[0]);
                        }
                        else
                        {
                            // With no credence lines the index is forced positive, so the document
                            // is still closed even though nothing is inserted. This covers Vas,
                            // unknown types and documents whose SKUs have no matching rate.
                            insertCredenceIndex = 10;    //未找到费率明细
                        }
                        // Only a positive result leads to the status change.
                        if (insertCredenceIndex > 0)
                        {
                            string status = "Closed";
                            switch (docType[i])
                            {
                                case "InBound":
                                    // The receipt header is closed first. It is then read again
                                    // inside the same transaction to decide which line table to
                                    // close.
                                    receiptDA.UpdateReceiptStatus(dataBase, tran, docID[i], status, dataBaseID[0], pubParasInfo.UserID);
                                    ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(dataBase, tran, docID[i], dataBaseID[0], pubParasInfo);
                                    // Palletized receipts close their LPN rows and other receipts
                                    // close their detail rows.
                                    if (receiptInfo.IsPalletized == "Y")
                                    {
                                        receiptDetailLpnDA.UpdateReceiptDetailLpnStatus(dataBase, tran, docID[i], status, pubParasInfo.UserID, dataBaseID[0]);
                                    }
                                    else
                                    {
                                        receiptDetailDA.UpdateReceiptDetailStatus(dataBase, tran, docID[i], status, pubParasInfo.UserID, dataBaseID[0]);
                                    }
                                    break;
                                case "OutBound":
                                    // Before an outbound order is closed, every line is checked. A
                                    // line with preallocated, allocated or picked quantity throws,
                                    // which rolls back this document and puts the line number into
                                    // the returned message.
                                    List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(dataBase, tran, docID[i], dataBaseID[0], pubParasInfo);
                                    if (orderDetailList != null && orderDetailList.Count > 0)
                                    {
                                        foreach (OrderDetailInfo orderDetailInfo in orderDetailList)
                                        {
                                            if (orderDetailInfo.PreallocatedQty > 0) { throw new Exception(" 行号: " + orderDetailInfo.LineID + " 已有预分配数量!"); }

                                            if (orderDetailInfo.AllocatedQty > 0) { throw new Exception(" 行号: " + orderDetailInfo.LineID + " 已有分配数量!"); }

                                            if (orderDetailInfo.PickedQty > 0) { throw new Exception(" 行号: " + orderDetailInfo.LineID + " 已有拣货数量!"); }

                                        }
                                    }

                                    // Detail lines are closed before the header, and both updates
                                    // share this document's transaction.
                                    orderDetailDA.UpdateOrderDetailStatus(dataBase, tran, docID[i], OrderStatus.Closed, pubParasInfo.UserID, dataBaseID[0]);
                                    ordersDA.UpdateOrdersStatus(dataBase, tran, docID[i], status, pubParasInfo.UserID, dataBaseID[0]);
                                    break;
                                case "Movement":
                                    // A movement is closed through a single header update.
                                    movementDA.UpdateMovementStatus2(dataBase, tran, status, docID[i], pubParasInfo.UserID, dataBaseID[0]);
                                    break;
                                // Vas documents get no status change.
                                case "Vas":
                                    break;
                            }
                        }
                        else
                        {
                            NoCreateCredence = NoCreateCredence + docID[i] + ",";
                        }
                    }
                    else
                    {
                        NoCreateCredence = NoCreateCredence + docID[i] + ",";
                    }
                    // Commit also runs for skipped documents. For those it only ends the
                    // transaction, and the document stays open.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    // The exception message is appended after the document ID, so callers can see
                    // which order line blocked the close.
                    NoCreateCredence = NoCreateCredence + docID[i] + ":" + ex.Message + ";";
                }
                finally
                {
                    // The connection is closed whether commit or rollback ran.
                    conn.Close();
                }
            }

            return NoCreateCredence;
        }

        /// <summary>
        /// 生成计费表
        /// </summary>
        /// <param name="dataBase">数据连接</param>
        /// <param name="tran">事物</param>
        /// <param name="docID">业务单号</param>
        /// <param name="docType">业务单据类型</param>
        /// <param name="billingCredenceListInfo">计费单明细类</param>
        public void GenerateBillingCredenceByCloseOrder(DataBase dataBase, DbTransaction tran, string docID, string docType, List<BillingCredenceInfo> billingCredenceListInfo)
        {
            // Runs inside the caller's transaction and neither commits nor changes any document
            // status; the caller owns both. Lines are inserted only when the check returns false
            // and the list is non-empty. Otherwise nothing happens and no error is raised.
            if (billingCredenceDA.CheckBillingCredenceByTypeAndID(dataBase, tran, docType, docID, docType, dataBaseID[0]) == false)
            {
                if (billingCredenceListInfo != null && billingCredenceListInfo.Count > 0)
                {
                    billingCredenceDA.InsertBillingCredence(dataBase, tran, billingCredenceListInfo, dataBaseID[0]);
                }
            }
        }
     
        /// <summary>
        /// 获取入库单费率明细
        /// </summary>
        /// <param name="docID">单据ID</param>
        /// <returns>费率集合</returns>
        public List<BillingCredenceInfo> GetInboundBillingCredenceListInfo(string docID)
        {
            // The local copy shadows the field, but the calls below read this.dataBaseID[0]
            // directly, so both hold the same value.
            string dataBaseID = this.dataBaseID[0];
            List<BillingCredenceInfo> billingCredenceListInfo = new List<BillingCredenceInfo>();
            List<BillingOrderDetailInfo> billingOrderDetailListInfo = null;

            //1、所有者费率
            billingOrderDetailListInfo = receiptDetailDA.GetReceiptBillingOrderDetailListInfo(docID, "Owner", this.dataBaseID[0]);
            // The Owner rows are priced twice: once as charges to the owner, and once as charges
            // to the billing entity named in each rate detail. GetBillingCredenceListInfo appends
            // to the list it is given and returns it, so this one list keeps growing.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                //1.1所有者费率 
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "InBound", "Owner", billingOrderDetailListInfo);
                //1.2账单费率 
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "InBound", "BillingEntity", billingOrderDetailListInfo);
            }

            //2供应商费率
            billingOrderDetailListInfo = receiptDetailDA.GetReceiptBillingOrderDetailListInfo(docID, "Vendor", this.dataBaseID[0]);
            // Vendor rows come from a separate query and are priced only against rate details
            // whose object is Vendor.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "InBound", "Vendor", billingOrderDetailListInfo);
            }
            //3.1承运人费率
            billingOrderDetailListInfo = receiptDetailDA.GetReceiptBillingOrderDetailListInfo(docID, "Carrier", this.dataBaseID[0]);
            // Carrier rows follow the same path. Items end up ordered Owner, BillingEntity,
            // Vendor, Carrier.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "InBound", "Carrier", billingOrderDetailListInfo);
            }
            // When no rows or no rates match, an empty list is returned, never null.
            return billingCredenceListInfo;
        }

        /// <summary>
        /// 获取计费单费率明细
        /// </summary>
        /// <param name="docID">单据ID</param>
        /// <returns>费率集合</returns>
        public List<BillingCredenceInfo> GetOutboundBillingCredenceListInfo(string docID)
        {
            // Same steps as the inbound builder, reading order detail rows, with a Customer object
            // added between Owner and Vendor.
            string dataBaseID = this.dataBaseID[0];
            List<BillingCredenceInfo> billingCredenceListInfo = new List<BillingCredenceInfo>();
            List<BillingOrderDetailInfo> billingOrderDetailListInfo = null;

            //1、所有者费率
            billingOrderDetailListInfo = orderDetailDA.GetOrderBillingOrderDetailListInfo(docID, "Owner", this.dataBaseID[0]);
            // As with receipts, the Owner rows serve both the owner charges and the billing entity
            // charges.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                //1.1所有者费率 
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "OutBound", "Owner", billingOrderDetailListInfo);
                //1.2账单费率 
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "OutBound", "BillingEntity", billingOrderDetailListInfo);
            }
            //2客户费率
            billingOrderDetailListInfo = orderDetailDA.GetOrderBillingOrderDetailListInfo(docID, "Customer", this.dataBaseID[0]);
            // Customer charges exist only for outbound documents.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "OutBound", "Customer", billingOrderDetailListInfo);
            }
            //3供应商费率
            billingOrderDetailListInfo = orderDetailDA.GetOrderBillingOrderDetailListInfo(docID, "Vendor", this.dataBaseID[0]);
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "OutBound", "Vendor", billingOrderDetailListInfo);
            }
            //4承运人费率
            billingOrderDetailListInfo = orderDetailDA.GetOrderBillingOrderDetailListInfo(docID, "Carrier", this.dataBaseID[0]);
            // Carrier rows are priced last.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "OutBound", "Carrier", billingOrderDetailListInfo);
            }
            // An empty list means no billing object found a matching rate.
            return billingCredenceListInfo;
        }

        /// <summary>
        /// 获取移动出库单费率明细
        /// </summary>
        /// <param name="docID">单据ID</param>
        /// <returns>费率集合</returns>
        public List<BillingCredenceInfo> GetMovementBillingCredenceListInfo(string docID)
        {
            // Movements are priced for Owner, BillingEntity and Vendor only.
            string dataBaseID = this.dataBaseID[0];
            List<BillingCredenceInfo> billingCredenceListInfo = new List<BillingCredenceInfo>();
            List<BillingOrderDetailInfo> billingOrderDetailListInfo = null;

            //1、所有者费率
            billingOrderDetailListInfo = movementDetailDA.GetMovementBillingOrderDetailListInfo(docID, "Owner", this.dataBaseID[0]);
            // The Owner rows again feed both the owner and the billing entity passes.
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                //1.1所有者费率 
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "Movement", "Owner", billingOrderDetailListInfo);
                //1.2账单费率 
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "Movement", "BillingEntity", billingOrderDetailListInfo);
            }
            //2供应商费率
            billingOrderDetailListInfo = movementDetailDA.GetMovementBillingOrderDetailListInfo(docID, "Vendor", this.dataBaseID[0]);
            if (billingOrderDetailListInfo != null && billingOrderDetailListInfo.Count > 0)
            {
                billingCredenceListInfo = GetBillingCredenceListInfo(billingCredenceListInfo, "Movement", "Vendor", billingOrderDetailListInfo);
            }
            // An empty list here leads GenerateBillingCredence to close the movement without
            // inserting lines.
            return billingCredenceListInfo;
        }

        /// <summary>
        /// 获取增值单费率明细
        /// </summary>
        /// <param name="docID">单据ID</param>
        /// <returns>费率集合</returns>
        public List<BillingCredenceInfo> GetVasBillingCredenceListInfo(string docID)
        {
            // Returns null. GenerateBillingCredence treats null like an empty list, so a Vas
            // document is committed with no credence lines and no status change.
            return null;
        }

        /// <summary>
        /// 获取计费凭证类明细
        /// </summary>
        /// <returns>计费凭证类明细列表</returns>
        private List<BillingCredenceInfo> GetBillingCredenceListInfo(List<BillingCredenceInfo> billingCredenceListInfo, string billingType,string billingObject, List<BillingOrderDetailInfo> billingOrderDetailListInfo)
        {
            // The main pricing loop makes one pass per billing detail row. Each row can add
            // several items, one for each rate detail that passes both filters and the tier gate.
            string dataBaseID = this.dataBaseID[0];
            for (int i = 0; i < billingOrderDetailListInfo.Count; i++)
            {
                string ownerID = billingOrderDetailListInfo[i].OwnerID;
                string skuID = billingOrderDetailListInfo[i].SkuID;
               
                List<RateDetailInfo> reteDetail = null;
                SkuInfo skuInfo = null;
                // The SKU cache is keyed by owner ID followed by SKU ID. A SKU that is not found
                // is not cached, so it is read again for every row that names it.
                if (!skuInfoObjects.ContainsKey(ownerID + skuID)) 
                {
                    skuInfo = skuDA.GetSkuByID(ownerID, skuID, dataBaseID);
                    if (skuInfo != null)
                    {
                       skuInfoObjects.Add(ownerID + skuID,skuInfo);
                    }
                }
                else
                {
                    skuInfoObjects.TryGetValue(ownerID + skuID, out skuInfo);
                }

                // Without a SKU, or without a tariff on it, reteDetail stays null and the row adds
                // no items.
                if (skuInfo != null && !string.IsNullOrEmpty(skuInfo.TariffID))
                {
                    // Rate details are cached per owner and SKU. The tariff and calendar choice
                    // made for the first row is reused for all later rows and documents handled by
                    // this instance.
                    if (!rateDetailObjects.ContainsKey(ownerID + skuID)) 
                    {
                        string rateID = string.Empty;
                        TariffInfo tariffInfoTemp = tariffDA.GetTariffByID(skuInfo.TariffID, dataBaseID);
                        if (tariffInfoTemp != null) 
                        {
                            // A Fixed tariff names its rate directly in TypeCode. A CalendarGroup
                            // tariff names a calendar group whose slots each point to a rate.
                            if (tariffInfoTemp.TariffType == "Fixed")
                            {
                                rateID = tariffInfoTemp.TypeCode;
                            }
                            else if (tariffInfoTemp.TariffType == "CalendarGroup")
                            {
                                List<CalendarGroupDetailInfo> calendarGroupDetailInfoListInfo=null;
                                // Calendar group details are cached by group code, and null
                                // results are not cached.
                                if (!calendarGroupDetailInfoObjects.ContainsKey(tariffInfoTemp.TypeCode))
                                {
                                    calendarGroupDetailInfoListInfo = calendarGroupDetailDA.GetCalendarGroupDetailByID(tariffInfoTemp.TypeCode, dataBaseID);
                                    
                                    if (calendarGroupDetailInfoListInfo != null)
                                    {
                                        calendarGroupDetailInfoObjects.Add(tariffInfoTemp.TypeCode, calendarGroupDetailInfoListInfo);
                                    }
                                }
                                else
                                {
                                    calendarGroupDetailInfoObjects.TryGetValue(tariffInfoTemp.TypeCode, out calendarGroupDetailInfoListInfo);
                                }

                                if (calendarGroupDetailInfoListInfo != null && calendarGroupDetailInfoListInfo.Count > 0)
                                {
                                    // The slot is chosen by the current clock, not by any document
                                    // date. The first slot whose inclusive start and end hold the
                                    // current time wins. For example, with slots 08:00–12:00
                                    // giving R1 and 12:00–18:00 giving R2, a run at exactly 12:00
                                    // picks R1.
                                    DateTime nowDateTime = System.DateTime.Now;
                                    for (int j = 0; j < calendarGroupDetailInfoListInfo.Count; j++)
                                    {
                                        if (nowDateTime >= calendarGroupDetailInfoListInfo[j].StartTime && nowDateTime <= calendarGroupDetailInfoListInfo[j].EndTime)
                                        {
                                            rateID = calendarGroupDetailInfoListInfo[j].RateID;
                                            break;
                                        }
                                    }
                                }
                            }
                              // Any other tariff type, or a calendar group with no matching slot,
                              // leaves rateID at its initial value, and the lookup still runs with
                              // it.
                              reteDetail = rateDetailDA.GetRateDetailByID(rateID, dataBaseID);
                             // Only non-empty rate lists are cached, so a SKU whose lookup comes
                             // back empty is looked up again on every row.
                             if (reteDetail != null && reteDetail.Count > 0)
                             {
                                 rateDetailObjects.Add(ownerID + skuID, reteDetail);
                             }
                        }
                    }
                    else
                    {

                        rateDetailObjects.TryGetValue(ownerID + skuID, out reteDetail);
                    }
                 
                }
                if (reteDetail != null && reteDetail.Count > 0)
                {
                    // Keeps the rate lines whose RateType equals the document kind passed in
                    // (InBound, OutBound or Movement) and whose BillingObject equals the current
                    // object. FindAll returns new lists that hold the same RateDetailInfo objects
                    // as the cache.
                    List<RateDetailInfo> rateDetail = reteDetail.FindAll(delegate(RateDetailInfo rateDetailInfo) { return rateDetailInfo.RateType == billingType; }).FindAll(delegate(RateDetailInfo rateDetailInfo) { return rateDetailInfo.BillingObject == billingObject; });
                    if (rateDetail != null && rateDetail.Count > 0)
                    {
                        for (int j = 0; j < rateDetail.Count; j++)
                        {

                            // totalBillingPrice only decides whether an item is created. The
                            // amount stored on the item is computed later from FixedRate and
                            // ChargePerUnit.
                            decimal totalBillingPrice = 0;

                            // Fixed mode gates on FixedRate alone: any non-zero rate produces an
                            // item.
                            if (rateDetail[j].ChargeMode == "Fixed")
                            {
                                totalBillingPrice = rateDetail[j].FixedRate;
                            }
                            else if (rateDetail[j].ChargeMode == "ChargeUnitLevel")
                            {
                                // ChargeUnitLevel first measures the row in the chosen unit and
                                // then looks that total up in the tiers. For example, with the
                                // Weight unit, GrossWgt 2.5 and Qty 40, the total is 100.
                                decimal total = 0;
                                switch (rateDetail[j].ChargeUnit)
                                {
                                    case "Weight":
                                        total = decimal.Parse(skuInfo.GrossWgt.ToString()) * (decimal)billingOrderDetailListInfo[i].Qty;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                    case "Measurement":
                                        total = decimal.Parse(skuInfo.TareWgt.ToString()) * (decimal)billingOrderDetailListInfo[i].Qty;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                    case "AMT":
                                        total = decimal.Parse(skuInfo.CostPrice.ToString()) * (decimal)billingOrderDetailListInfo[i].Qty;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                    case "Area":
                                        // Area is unit length times unit width times quantity; for
                                        // example 0.5 × 0.4 × 10 = 2.
                                        total = decimal.Parse(skuInfo.Length.ToString()) * decimal.Parse(skuInfo.Width.ToString()) * (decimal)billingOrderDetailListInfo[i].Qty;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                    case "Quantity":
                                        total = (decimal)billingOrderDetailListInfo[i].Qty;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                    case "BillingTon":
                                        // BillingTon takes the larger of unit gross weight and
                                        // unit cube, and a tie goes to weight. For example,
                                        // GrossWgt 2, Cube 3 and Qty 10 give a total of 30 from
                                        // the cube.
                                        if (skuInfo.GrossWgt >= skuInfo.Cube)
                                        {
                                            total = decimal.Parse(skuInfo.GrossWgt.ToString()) * (decimal)billingOrderDetailListInfo[i].Qty;
                                            totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        }
                                        else
                                        {
                                            total = decimal.Parse(skuInfo.Cube.ToString()) * (decimal)billingOrderDetailListInfo[i].Qty;
                                            totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        }
                                        break;
                                    // Pallet and Location leave the gate at zero, and the check
                                    // below excludes them as well, so these units never produce
                                    // items.
                                    case "Pallet":
                                        break;
                                    case "Location":
                                        break;
                                    case "FixedRate":
                                        // The FixedRate unit skips the tiers and uses the flat
                                        // rate as the gate.
                                        totalBillingPrice = rateDetail[j].FixedRate;
                                        break;
                                    case "BillingPallet":
                                        // BillingPallet and BillingCase measure the row by its
                                        // pallet and case counts, not by Qty.
                                        total = billingOrderDetailListInfo[i].Pallet;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                    case "BillingCase":
                                        total = billingOrderDetailListInfo[i].Case;
                                        totalBillingPrice = GetRateByChargeUnit(total, rateDetail[j]);
                                        break;
                                }
                            }
                            else if (rateDetail[j].ChargeMode == "StcTimeLevel")
                            {

                            }
                            // Only a non-zero gate creates an item. A total outside every tier
                            // returns zero and drops the rate. StcTimeLevel and any other mode
                            // leave the gate at zero, so those rates add nothing.
                            if (totalBillingPrice != 0 && rateDetail[j].ChargeUnit != "Pallet" && rateDetail[j].ChargeUnit != "Location")
                            {
                                BillingCredenceInfo billingCredenceItem = new BillingCredenceInfo();
                                billingCredenceItem.WhID = pubParasInfo.CurrentWH;
                                // Each item draws its own number from the BILLING_CREDENCE
                                // sequence, and no transaction is passed to that call.
                                billingCredenceItem.BillingCredenceID = commonMethod.GenNextNumStr("BILLING_CREDENCE", dataBaseID);
                                // CredenceType and DocType both come from the row's BillingType.
                                // DocLineID is always 0, so items carry no document line
                                // reference.
                                billingCredenceItem.CredenceType = billingOrderDetailListInfo[i].BillingType;
                                billingCredenceItem.DocID = billingOrderDetailListInfo[i].DocID;
                                billingCredenceItem.ExternalDocID = billingOrderDetailListInfo[i].ExternalDocID;
                                billingCredenceItem.DocType = billingOrderDetailListInfo[i].BillingType;
                                billingCredenceItem.DocLineID = 0;
                                billingCredenceItem.OwnerID = billingOrderDetailListInfo[i].OwnerID;
                                billingCredenceItem.SkuID = billingOrderDetailListInfo[i].SkuID;
                                billingCredenceItem.NetWeight = decimal.Parse(skuInfo.NetWgt.ToString());
                                billingCredenceItem.Volume = decimal.Parse(skuInfo.Cube.ToString());
                                billingCredenceItem.GrossWeight = decimal.Parse(skuInfo.GrossWgt.ToString());
                                // Totals are the unit value times Qty. For example, NetWgt 1.2 and
                                // Qty 50 give a TotalNetWeight of 60.
                                billingCredenceItem.TotalNetWeight = billingCredenceItem.NetWeight * (decimal)billingOrderDetailListInfo[i].Qty;
                                billingCredenceItem.TotalVolume = billingCredenceItem.Volume * (decimal)billingOrderDetailListInfo[i].Qty;
                                billingCredenceItem.TotalGrossWeight = billingCredenceItem.GrossWeight * (decimal)billingOrderDetailListInfo[i].Qty;

                                // For the BillingEntity object, the billed party is the
                                // BillingEntity named in the rate detail, and its Company name
                                // comes from a cached lookup. An entity that is not found leaves
                                // the name unset but still sets the ID.
                                if (billingObject == "BillingEntity")
                                {
                                    BillingEntityInfo billingEntityInfo = new BillingEntityInfo();
                                    if (!billingEntityInfoObjects.ContainsKey(rateDetail[j].BillingEntity)) 
                                    {
                                         billingEntityInfo = billingEntityDA.GetBillingEntityByID(rateDetail[j].BillingEntity, dataBaseID, pubParasInfo);
                                         if (billingEntityInfo != null)
                                         {
                                             billingEntityInfoObjects.Add(rateDetail[j].BillingEntity,billingEntityInfo);
                                         }
                                    }
                                    else
                                    {
                                        billingEntityInfoObjects.TryGetValue(rateDetail[j].BillingEntity, out  billingEntityInfo);
                                    }
                                    if (billingEntityInfo != null)
                                    {
                                        billingCredenceItem.BillingObjectName = billingEntityInfo.Company;
                                    }
                                    billingCredenceItem.BillingObjectID = rateDetail[j].BillingEntity;
                                }
                                else
                                {
                                    // Every other object takes the billed party's ID and name from
                                    // the billing detail row.
                                    billingCredenceItem.BillingObjectID = billingOrderDetailListInfo[i].BillingObjectID;
                                    billingCredenceItem.BillingObjectName = billingOrderDetailListInfo[i].BillingObjectName;
                                }
                                billingCredenceItem.BillingObject = billingObject;
                                billingCredenceItem.RateType = rateDetail[j].RateType;
                                billingCredenceItem.CostType = rateDetail[j].Descr;
                                billingCredenceItem.DueFromTo = rateDetail[j].DueFromTo;
                                billingCredenceItem.ChargeMode = rateDetail[j].ChargeMode;
                                billingCredenceItem.ChargeUnit = rateDetail[j].ChargeUnit;
                                billingCredenceItem.FixedRate = rateDetail[j].FixedRate;
                                billingCredenceItem.CreatedBy = pubParasInfo.UserID;
                                billingCredenceItem.UpdatedBy = pubParasInfo.UserID;
                                billingCredenceItem.Quantity = (decimal)billingOrderDetailListInfo[i].Qty;
                                // A ChargePerUnit of zero or less becomes 1 so the divisions below
                                // cannot divide by zero. This writes into the cached
                                // RateDetailInfo object, so the change stays in place for later
                                // rows.
                                if (rateDetail[j].ChargePerUnit <= 0)
                                {
                                    rateDetail[j].ChargePerUnit = 1;
                                }
                                // The amount is the measured total times FixedRate divided by
                                // ChargePerUnit, whatever tier rate passed the gate. For example,
                                // with the Quantity unit, Qty 40, FixedRate 3 and ChargePerUnit
                                // 10, the amount is 40 × 3 ÷ 10 = 12.
                                switch (rateDetail[j].ChargeUnit)
                                {
                                    case "Weight":
                                        // Weight uses the total gross weight computed above. For
                                        // example, 100 × 3 ÷ 10 = 30.
                                        billingCredenceItem.BillingAmount =   billingCredenceItem.TotalGrossWeight * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                    case "Measurement":                                                        
                                            billingCredenceItem.BillingAmount = billingCredenceItem.TotalVolume * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                    case "AMT":
                                         // AMT multiplies quantity by unit cost price and the
                                         // rate. For example, 10 × 8 × 0.5 ÷ 1 = 40.
                                         billingCredenceItem.BillingAmount = (decimal)billingOrderDetailListInfo[i].Qty * skuInfo.CostPrice * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                    case "Area":
                                         billingCredenceItem.BillingAmount = (decimal)billingOrderDetailListInfo[i].Qty * decimal.Parse(skuInfo.Width.ToString()) * decimal.Parse(skuInfo.Length.ToString()) * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                    case "Quantity":
                                         billingCredenceItem.BillingAmount = (decimal)billingOrderDetailListInfo[i].Qty * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                    case "BillingTon":
                                        // BillingTon uses the same weight-or-cube choice as the
                                        // gate, so the amount is based on the measure that chose
                                        // the tier.
                                        if (skuInfo.GrossWgt >= skuInfo.Cube)
                                        {
                                            billingCredenceItem.BillingAmount = billingCredenceItem.TotalGrossWeight * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        }
                                        else
                                        {
                                            billingCredenceItem.BillingAmount = billingCredenceItem.TotalVolume * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        }
                                        break;
                                    case "Pallet":
                                        billingCredenceItem.BillingAmount = 0;
                                        break;
                                    case "Location":
                                        billingCredenceItem.BillingAmount = 0;
                                        break;
                                    case "FixedRate":
                                        // The FixedRate unit charges the flat rate once per row,
                                        // whatever the quantity.
                                        billingCredenceItem.BillingAmount = billingCredenceItem.FixedRate;
                                        break;
                                    case "BillingPallet":
                                        // Pallet and case units also replace Quantity with the
                                        // count they charge for, so the item's quantity matches
                                        // its amount.
                                        billingCredenceItem.Quantity = billingOrderDetailListInfo[i].Pallet;
                                        billingCredenceItem.BillingAmount = (decimal)billingOrderDetailListInfo[i].Pallet * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                    case "BillingCase":
                                        billingCredenceItem.Quantity = billingOrderDetailListInfo[i].Case;
                                        billingCredenceItem.BillingAmount = (decimal)billingOrderDetailListInfo[i].Case * billingCredenceItem.FixedRate / rateDetail[j].ChargePerUnit;
                                        break;
                                }
                                // Items are appended in rate order within each row, and rows in
                                // detail order.
                                billingCredenceListInfo.Add(billingCredenceItem);
                            }
                        }
                    }
                }
            }
            return billingCredenceListInfo;
        }

        /// <summary>
        /// 根据计费量获取阶梯费率
        /// </summary>
        /// <param name="total">总计算量</param>
        /// <param name="rateDetailInfo">费率类</param>
        /// <returns>所在区间的费率，未匹配时为0</returns>
        private decimal GetRateByChargeUnit(decimal total, RateDetailInfo rateDetailInfo)
        {
            // Ten bands are checked in order from 01 to 10, and the first band whose inclusive
            // range holds total wins. For example, if band 01 is 0–100 at 5 and band 02 is 100–200
            // at 4, a total of 100 returns 5 and a total of 150 returns 4.
            decimal totalBillingPrice = 0;

            // The band bounds are cast to decimal so they can be compared with total.
            if (total >= (decimal)rateDetailInfo.CucFrom01 && total <= (decimal)rateDetailInfo.CucTo01)
            {
                totalBillingPrice = rateDetailInfo.CucRate01;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom02 && total <= (decimal)rateDetailInfo.CucTo02)
            {
                totalBillingPrice = rateDetailInfo.CucRate02;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom03 && total <= (decimal)rateDetailInfo.CucTo03)
            {
                totalBillingPrice = rateDetailInfo.CucRate03;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom04 && total <= (decimal)rateDetailInfo.CucTo04)
            {
                totalBillingPrice = rateDetailInfo.CucRate04;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom05 && total <= (decimal)rateDetailInfo.CucTo05)
            {
                totalBillingPrice = rateDetailInfo.CucRate05;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom06 && total <= (decimal)rateDetailInfo.CucTo06)
            {
                totalBillingPrice = rateDetailInfo.CucRate06;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom07 && total <= (decimal)rateDetailInfo.CucTo07)
            {
                totalBillingPrice = rateDetailInfo.CucRate07;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom08 && total <= (decimal)rateDetailInfo.CucTo08)
            {
                totalBillingPrice = rateDetailInfo.CucRate08;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom09 && total <= (decimal)rateDetailInfo.CucTo09)
            {
                totalBillingPrice = rateDetailInfo.CucRate09;
                return totalBillingPrice;
            }
            if (total >= (decimal)rateDetailInfo.CucFrom10 && total <= (decimal)rateDetailInfo.CucTo10)
            {
                totalBillingPrice = rateDetailInfo.CucRate10;
                return totalBillingPrice;
            }
            // When no band matches, zero is returned, and the caller then drops this rate for the
            // row.
            return totalBillingPrice;
        }
    }
}
