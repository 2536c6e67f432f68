/*
 * Business logic for order (sales) detail lines in one warehouse database. It pages and decorates
 * detail rows with an expiry flag and converted quantities, and builds new lines from receipt
 * lines or from an uploaded table. It inserts, updates and deletes lines in a transaction,
 * together with their in-transit detail rows and audit records. It runs a deposit check before a
 * line is saved, and derives a line status from its quantities. For part-preallocated lines it
 * moves stock from other owners through owner-transfer documents. Each instance resolves its
 * database ID list once in a constructor, and every other method reads the first entry.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Data.Common;

using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.DALFactory;

namespace WMS6.BLL
{
    /// <summary>
    /// Instances are per warehouse. Methods that read pubParasInfo.UserID or UserLanguage need an
    /// instance built with the PubParasInfo constructor, because the other constructors never
    /// assign that field.
    /// </summary>
    public class OrderDetailBLL
    {
        #region DAL objects
        //初始化数据接口
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly IOrdersDA orderDA = DataAccess.CreateOrdersDA();
        private static readonly ISalesOrderDetailDA salesOrderDetailDA = DataAccess.CreateSalesOrderDetailDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly IIntransitDetailDA intransitDetailDA = DataAccess.CreateIntransitDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly IInventoryMgtDA inventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        private static readonly IPreallocatePickDetailDA preallocatePickDetailDA = DataAccess.CreatePreallocatePickDetailDA();
        private static readonly IOwnerTransferDA transferDA = DataAccess.CreateOwnerTransferDA();
        private static readonly IOwnerTransferDetailDA transferDetailDA = DataAccess.CreateOwnerTransferDetailDA();
        private static readonly IUserOwnerDA userOwner = DataAccess.CreateUserOwnerDA();
        private static readonly IContractDA contractDA = DataAccess.CreateContractDA();
        #endregion
         
        /// <summary>
        /// Filled by a constructor from the warehouse name. Only element 0 is read as the target
        /// database ID, except where the whole list goes to the in-transit and delete calls. It
        /// stays null if no constructor resolved it, and then any indexed access fails.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Holds the caller's user ID and language. It is set only when the database lookup in the
        /// PubParasInfo constructor succeeds, so it stays null otherwise and after the
        /// parameterless or string constructors.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// 初始化 OrderDetailBLL 类的新实例。
        /// </summary>
        public OrderDetailBLL()
        {
        }

        /// <summary>
        /// 初始化 OrderDetailBLL 类的新实例。
        /// </summary>
        public OrderDetailBLL(string currentWH)
        {
            // An empty or null warehouse name raises alert C002 and resolves nothing. A name that
            // resolves to no database raises C001. In both cases dataBaseID is left null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Maps the warehouse name to the list of database IDs that all later data-access
                // calls use.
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
        /// 初始化 OrderDetailBLL 类的新实例。
        /// </summary>
        public OrderDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // Same resolution as the string constructor, but the alerts are shown in the user's
            // language. The parameters object is kept only when a database was found.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The second assignment replaces the freshly created object, so the field ends
                    // up referencing the caller's own instance, and later changes by the caller
                    // are visible here.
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

        /// <summary>
        /// 根据查询参数获取明细
        /// </summary>
        /// <param name="orderDetailQueryEntity">查询参数</param>
        /// <returns>返回DataSet对象，数据集为DataSet返回值的1个表</returns>
        public DataSet GetOrderDetailInfoByPagerQueryEntity(OrderDetailQueryEntity orderDetailQueryEntity)
        {
            //定义条件容器
            List<string> queryParamList = new List<string>();
            // The SKU and status values are appended as-is after the column name. No operator,
            // quoting or escaping is added here, so the caller's text is passed through to the
            // data layer in its final form.
            if (!string.IsNullOrEmpty(orderDetailQueryEntity.SkuID))
            {
                queryParamList.Add(" OD.SKU_ID " + orderDetailQueryEntity.SkuID);
            }
            
            if (!string.IsNullOrEmpty(orderDetailQueryEntity.Status))
            {
                queryParamList.Add(" OD.STATUS " + orderDetailQueryEntity.Status);
            }

            // The data layer receives the condition list, the paging entity and the user
            // parameters. The detail rows come back in the third table of the result set.
            DataSet orderDetailInfos = orderDetailDA.GetOrderDetailByPagerQueryList(queryParamList, orderDetailQueryEntity, dataBaseID[0], pubParasInfo);

            InboundHelper inboundHelper = new InboundHelper();

            OutboundMgtBLL outBLL = new OutboundMgtBLL();

            Dictionary<string, PackInfo> dicPack = new Dictionary<string, PackInfo>();

            // Decoration runs only when a third table exists and has rows. Otherwise the data set
            // is returned unchanged, including a null result.
            if (orderDetailInfos != null && orderDetailInfos.Tables.Count > 2 && orderDetailInfos.Tables[2].Rows.Count > 0)
            {

                Dictionary<string, SkuInfo> dicSku = new Dictionary<string, SkuInfo>();
                Dictionary<string, List<LotAttributeInfo>> dicLot = new Dictionary<string, List<LotAttributeInfo>>();
                // Added as an extra column before the loop so that every row gets a value. Rows
                // that are not shelf-life controlled keep the empty string.
                orderDetailInfos.Tables[2].Columns.Add("EXPIRY_TYPE");
                //处理返回值
                for (int i = 0; orderDetailInfos.Tables[2].Rows.Count > i; i++)
                {
                    //货品是否即期判断
                    string expiry_type = string.Empty;
                    SkuInfo skuInfo = null;
                    // SKU and lot lookups are cached per call, keyed by owner ID concatenated with
                    // SKU ID. Repeated owner/SKU pairs in one page therefore hit the database only
                    // once. A null SKU result is cached too, so a missing SKU is not looked up
                    // again.
                    if (dicSku.ContainsKey(orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString() + orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString()))
                    {
                        skuInfo = dicSku[orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString() + orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString()];
                    }
                    else
                    {
                        skuInfo = skuDA.GetSkuByID(orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString(), orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString(), dataBaseID[0]);
                        dicSku.Add(orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString() + orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString(), skuInfo);
                    }
                    // Only SKUs that exist and have ShelfLifeIndicator "Y" get an expiry check.
                    // The lot list holds the inventory lot attributes for that owner/SKU pair,
                    // which means all its lots, not just this order line's lot.
                    if (skuInfo != null)
                    {
                        if (skuInfo.ShelfLifeIndicator == "Y")
                        {
                            List<LotAttributeInfo> lotList = null;
                            if (dicLot.ContainsKey(orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString() + orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString()))
                            {
                                lotList = dicLot[orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString() + orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString()];
                            }
                            else
                            {
                                lotList = lotAttributeDA.GetInvLotAttributeByID(orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString(), orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString(), dataBaseID[0]);
                                dicLot.Add(orderDetailInfos.Tables[2].Rows[i]["OWNER_ID"].ToString() + orderDetailInfos.Tables[2].Rows[i]["SKU_ID"].ToString(), lotList);
                            }
                            //保质期计算规则
                            if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                            {//入库效期外推
                                // Code type "E" uses each lot's stored expiry date. The other
                                // branch derives expiry from produce date plus shelf life. A shelf
                                // life of zero or less skips the check, and the flag stays empty.
                                if (skuInfo.ShelfLife > 0)
                                {
                                    DateTime nowTime = System.DateTime.Now;
                                    // The warning window runs from now to now plus ShelfLife days.
                                    // For example, with ShelfLife 30, a lot expiring in 10 days
                                    // falls inside it and is flagged about to expire, while one
                                    // expiring in 40 days is not flagged.
                                    DateTime expityTo = System.DateTime.Now.AddDays(Convert.ToDouble(skuInfo.ShelfLife));

                                    foreach (LotAttributeInfo invLot in lotList)
                                    {
                                        // A lot whose expiry date is the default DateTime value
                                        // has no expiry recorded and is skipped.
                                        if (invLot.ExpiryDate != new DateTime())
                                        {
                                            // About-to-expire does not stop the loop, so a later
                                            // lot that has already expired still overrides it.
                                            // Expired breaks out at once, which makes Expired the
                                            // strongest result for the owner/SKU pair.
                                            if (nowTime <= invLot.ExpiryDate && expityTo >= invLot.ExpiryDate)
                                            {//即期
                                                expiry_type = "ABoutToExpire";
                                            }
                                            else if (nowTime > invLot.ExpiryDate)
                                            {//过期
                                                expiry_type = "Expired";
                                                // Once any lot has expired no further lot can change
                                                // the flag, so the loop stops.
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {//入库保质期外推
                                if (skuInfo.ShelfLife > 0)
                                {
                                    DateTime nowTime = System.DateTime.Now;
                                    DateTime expityTo = System.DateTime.Now.AddDays(Convert.ToDouble(skuInfo.ShelfLife));

                                    foreach (LotAttributeInfo invLot in lotList)
                                    {
                                        // The derived expiry is the lot's produce date plus
                                        // ShelfLife days. For example, a lot produced 25 days ago
                                        // with ShelfLife 30 expires in 5 days. That lies within
                                        // now to now plus 30 days, so it is flagged about to
                                        // expire.
                                        DateTime lotExpiryDate = invLot.ProduceDate.AddDays(Convert.ToDouble(skuInfo.ShelfLife));
                                        if (nowTime <= lotExpiryDate && expityTo >= lotExpiryDate)
                                        {//即期
                                            expiry_type = "ABoutToExpire";
                                        }
                                        else if (nowTime > lotExpiryDate)
                                        {//过期
                                            expiry_type = "Expired";
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The flag describes the owner/SKU pair as a whole. Two order rows for the
                    // same SKU always get the same value.
                    orderDetailInfos.Tables[2].Rows[i]["EXPIRY_TYPE"] = expiry_type;
                    #region 计算罗马上面的所有值

                    PackInfo packInfo = null;
                    // Pack definitions are cached per PACK_ID for the whole page, because they are
                    // needed for every row.
                    if (dicPack.ContainsKey(orderDetailInfos.Tables[2].Rows[i]["PACK_ID"].ToString()))
                    {
                        packInfo = dicPack[orderDetailInfos.Tables[2].Rows[i]["PACK_ID"].ToString()];
                    }
                    else
                    {
                        packInfo = packDA.GetPackByID(orderDetailInfos.Tables[2].Rows[i]["PACK_ID"].ToString(), dataBaseID[0]);
                        dicPack.Add(orderDetailInfos.Tables[2].Rows[i]["PACK_ID"].ToString(), packInfo);
                    }
                    // The stored quantities are in the pack's base unit. Flag "R" divides them by
                    // the row's unit factor, so the grid shows them in the line's own unit. For
                    // example, 24 base units shown in a unit of 12 becomes 2. The cell values are
                    // overwritten in place.
                    orderDetailInfos.Tables[2].Rows[i]["ORIGINAL_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["ORIGINAL_QTY"]), "R");
                    orderDetailInfos.Tables[2].Rows[i]["OPEN_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["OPEN_QTY"]), "R");
                    orderDetailInfos.Tables[2].Rows[i]["SHIPPED_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["SHIPPED_QTY"]), "R");
                    orderDetailInfos.Tables[2].Rows[i]["ADJUSTED_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["ADJUSTED_QTY"]), "R");
                    orderDetailInfos.Tables[2].Rows[i]["PREALLOCATED_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["PREALLOCATED_QTY"]), "R");
                    orderDetailInfos.Tables[2].Rows[i]["ALLOCATED_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["ALLOCATED_QTY"]), "R");
                    orderDetailInfos.Tables[2].Rows[i]["PICKED_QTY"] = inboundHelper.ExchangeUom(packInfo, orderDetailInfos.Tables[2].Rows[i]["UOM_ID"].ToString(), Convert.ToDecimal(orderDetailInfos.Tables[2].Rows[i]["PICKED_QTY"]), "R");
                    #endregion
                }

            }

            return orderDetailInfos;
        }

        #region 入库单内容导入卖货单明细
        /// <summary>
        /// 卖货单导入入库单明细
        /// </summary>
        /// <param name="orderID">卖货单号</param>
        /// <param name="receiptID">入库单号</param>
        /// <param name="receiptLineID">入库单行号</param>
        /// <returns></returns>
        public string InserOrderDetailByReceipt(string orderID, List<string> receiptID, List<string> receiptLineID)
        {
            string strResult = string.Empty;

            // New lines continue from the order's current highest line number in steps of 10. For
            // example, a maximum of 30 gives 40, 50 and so on for each imported receipt line.
            int lineID = commonMethod.GetMaxLineID("ORDER_DETAIL", orderID, dataBaseID[0]);

            DataBase db = new DataBase();

            DbConnection conn = db.connection;

            conn.Open();

            // Every receipt line is read and inserted under this one transaction, so the import
            // either commits as a whole or rolls back as a whole.
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                // receiptID and receiptLineID are paired by index. The loop length comes from
                // receiptID, so receiptLineID needs at least as many entries.
                for (int i = 0; receiptID.Count > i; i++)
                {
                    ReceiptDetailInfo receiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(db, tran, receiptID[i], receiptLineID[i], dataBaseID[0], pubParasInfo);

                    // A receipt line that cannot be found is skipped and does not use up a line
                    // number, so the numbers stay consecutive in steps of 10.
                    if (receiptDetailInfo != null)
                    {
                        lineID += 10;
                        OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                        orderDetailInfo.OrderID = orderID;
                        orderDetailInfo.LineID = lineID;
                        orderDetailInfo.SkuID = receiptDetailInfo.SkuID;
                        orderDetailInfo.OwnerID = receiptDetailInfo.OwnerID;
                        orderDetailInfo.AdjustedQty = 0;
                        orderDetailInfo.AllocatedQty = 0;
                        orderDetailInfo.AllocateRuleID = "STD";
                        orderDetailInfo.AllocateStrategyType = "";
                        orderDetailInfo.AltSkuID = receiptDetailInfo.AltSkuID;
                        orderDetailInfo.BuyerPo = "";
                        orderDetailInfo.CartonBreak = "";
                        orderDetailInfo.CartonGroup = "";
                        orderDetailInfo.CartonQtyBreak = 0;
                        orderDetailInfo.ComponentQty = 0;
                        orderDetailInfo.ComponentReference = "";
                        orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                        orderDetailInfo.EffectiveDate = receiptDetailInfo.EffectiveDate;
                        orderDetailInfo.EncasedQty = 0;
                        orderDetailInfo.ExpiryDate = receiptDetailInfo.ReceiptLot.ExpiryDate;
                        orderDetailInfo.ExpiryType = "";
                        orderDetailInfo.ExtendedPrice = Convert.ToDouble(receiptDetailInfo.ExtendedPrice);
                        orderDetailInfo.ExternalLocSequence = "";
                        orderDetailInfo.ExternalLot = receiptDetailInfo.ExternalLot;
                        orderDetailInfo.ExternLineID = receiptDetailInfo.ReceiptLineID.ToString();
                        orderDetailInfo.ExternOrderID = receiptDetailInfo.ReceiptID;
                        orderDetailInfo.IntransitID = "";
                        orderDetailInfo.IsSubstitute = 0;
                        orderDetailInfo.LineType = "";
                        orderDetailInfo.Lot = "";
                        //批号相关
                        if (receiptDetailInfo.ReceiptLot != null)
                        {
                            // When lot data exists, its ExternalLot overrides the one copied from
                            // the receipt line above, together with the ten lot attributes and the
                            // produce date.
                            orderDetailInfo.ExternalLot = receiptDetailInfo.ReceiptLot.ExternalLot;
                            orderDetailInfo.LotAttr01 = receiptDetailInfo.ReceiptLot.LotAttr01;
                            orderDetailInfo.LotAttr02 = receiptDetailInfo.ReceiptLot.LotAttr02;
                            orderDetailInfo.LotAttr03 = receiptDetailInfo.ReceiptLot.LotAttr03;
                            orderDetailInfo.LotAttr04 = receiptDetailInfo.ReceiptLot.LotAttr04;
                            orderDetailInfo.LotAttr05 = receiptDetailInfo.ReceiptLot.LotAttr05;
                            orderDetailInfo.LotAttr06 = receiptDetailInfo.ReceiptLot.LotAttr06;
                            orderDetailInfo.LotAttr07 = receiptDetailInfo.ReceiptLot.LotAttr07;
                            orderDetailInfo.LotAttr08 = receiptDetailInfo.ReceiptLot.LotAttr08;
                            orderDetailInfo.LotAttr09 = receiptDetailInfo.ReceiptLot.LotAttr09;
                            orderDetailInfo.LotAttr10 = receiptDetailInfo.ReceiptLot.LotAttr10;
                            orderDetailInfo.ProduceDate = receiptDetailInfo.ReceiptLot.ProduceDate;
                        }
                        orderDetailInfo.LpnID = receiptDetailInfo.LpnID;
                        orderDetailInfo.MinShipperCent = 0;
                        orderDetailInfo.OkToSubstitute = 0;
                        orderDetailInfo.OpenQty = 0;
                        orderDetailInfo.OppRequest = "";
                        orderDetailInfo.OrigCaseQty = 0;
                        orderDetailInfo.OriginalLineID = "";
                        // The received quantity becomes the ordered quantity, in whatever unit the
                        // receipt line stored it. No unit conversion happens in this method.
                        orderDetailInfo.OriginalQty = receiptDetailInfo.ReceivedQty;
                        orderDetailInfo.OriginalSku = "";
                        orderDetailInfo.OrigPalletQty = 0;
                        orderDetailInfo.PackID = receiptDetailInfo.PackID;
                        orderDetailInfo.PalletID = receiptDetailInfo.PalletID;
                        orderDetailInfo.PickCode = "";
                        orderDetailInfo.PickedQty = 0;
                        orderDetailInfo.PickingInstructions = "";
                        orderDetailInfo.PreallocatedQty = 0;
                        orderDetailInfo.PreallocateRuleID = "STD";
                        orderDetailInfo.ProductCube = 0;
                        orderDetailInfo.ProductWeight = 0;
                        orderDetailInfo.QcAutoAdjust = "";
                        orderDetailInfo.QcRequired = "";
                        orderDetailInfo.QtyIntransit = 0;
                        orderDetailInfo.ReceiptDate = receiptDetailInfo.ReceiptDate;
                        orderDetailInfo.Remark = receiptDetailInfo.Remark;
                        orderDetailInfo.Rotation = "";
                        orderDetailInfo.ShelfLife = 0;
                        orderDetailInfo.ShipGroup01 = "";
                        orderDetailInfo.ShipGroup02 = "";
                        orderDetailInfo.ShipGroup03 = "";
                        orderDetailInfo.ShippedQty = 0;
                        orderDetailInfo.SkuRotation = "STD";
                        orderDetailInfo.Status = "New";
                        orderDetailInfo.SubFlag = "";
                        orderDetailInfo.TariffID = receiptDetailInfo.TariffID;
                        orderDetailInfo.Tax01 = 0;
                        orderDetailInfo.Tax02 = 0;
                        orderDetailInfo.Udf1 = receiptDetailInfo.Udf1;
                        orderDetailInfo.Udf2 = receiptDetailInfo.Udf2;
                        orderDetailInfo.Udf3 = receiptDetailInfo.Udf3;
                        orderDetailInfo.Udf4 = receiptDetailInfo.Udf4;
                        orderDetailInfo.Udf5 = receiptDetailInfo.Udf5;
                        orderDetailInfo.Udf6 = receiptDetailInfo.Udf6;
                        orderDetailInfo.Udf7 = receiptDetailInfo.Udf7;
                        orderDetailInfo.Udf8 = receiptDetailInfo.Udf8;
                        orderDetailInfo.Udf9 = receiptDetailInfo.Udf9;
                        orderDetailInfo.Udf10 = receiptDetailInfo.Udf10;
                        orderDetailInfo.UnEncasedQty = 0;
                        orderDetailInfo.UnitPrice = Convert.ToDouble(receiptDetailInfo.UnitPrice);
                        orderDetailInfo.UomID = receiptDetailInfo.UomID;
                        orderDetailInfo.UpdatedBy = orderDetailInfo.CreatedBy;
                        orderDetailInfo.UpdateSource = "";
                        orderDetailInfo.VendorID = receiptDetailInfo.VendorID;
                        orderDetailInfo.WorkOrderID = "";
                        orderDetailInfo.WpReleased = "";

                        // Inserted with status New and all process quantities (preallocated,
                        // allocated, picked, shipped) at zero, so the line starts fresh in the
                        // outbound flow.
                        orderDetailDA.InsertOrderDetail(db, tran, orderDetailInfo,dataBaseID[0]);
                        // The result names each imported receipt and line, separated by
                        // semicolons, so the caller can display them.
                        strResult += receiptID[i] + ", 行号" + receiptLineID[i] + ";";
                    }
                }
                // The commit happens only after every pair has been processed.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back all inserted lines and is handed to the common error
                // handler in silent mode instead of being rethrown. The caller only sees the
                // returned string.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Silence);
            }
            finally
            {
                conn.Close();
            }
            // An empty string means that no receipt line was found or inserted.
            return strResult;
        }
        #endregion

        #region 新增

        /// <summary>
        /// 新增订单明细
        /// </summary>
        /// <param name="orderDetailInfo">订单明细Info实体类</param>
        /// <returns>返回新增的订单主键ID</returns>
        public string InsertOrderDetail(OrderDetailInfo orderDetailInfo)
        {
            //判断SKU是否存在
            if (!skuDA.CheckSkuIDUnique(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID[0]))
            {
                // Raises alert F7100_001 with the SKU ID when the owner/SKU check fails. The next
                // check then looks for an existing order/line key.
                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string>{ orderDetailInfo.SkuID});
                
            }
            //判断主键是否存在
            if (orderDetailDA.CheckOrderDetailIDUnique(orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), dataBaseID[0]))
            {
                // A duplicate order ID plus line ID raises alert F7100_006, listing both values.
                PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString() });
            }

            #region 初始化
            // The creator is not set here; CreatedBy must already be filled by the caller. Both
            // timestamps take the server's local time.
            orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
            orderDetailInfo.CreatedDate = DateTime.Now;
            orderDetailInfo.UpdatedDate = DateTime.Now;

            // Flag "W" multiplies the quantity entered in the line's unit by the pack factor. The
            // stored OriginalQty is therefore in the base unit. For example, 2 units of 12 are
            // stored as 24. This happens before the deposit check, so the check prices base units.
            InboundHelper inboundHelper = new InboundHelper();
            AuditDataBLL auditBLL = new AuditDataBLL();

            //单位转换
            orderDetailInfo.OriginalQty = inboundHelper.ExchangeUom(orderDetailInfo.PackID, orderDetailInfo.UomID, orderDetailInfo.OriginalQty, "W", dataBaseID[0]);

            //SO表信息
            OrdersInfo ordersInfo = orderDA.GetOrdersByID(orderDetailInfo.OrderID, dataBaseID[0], pubParasInfo);

            #endregion

            //货主预付款校验
            decimal vDeposit = 0;
            // The three amounts feed the owner deposit check. They stay at zero when the owner has
            // no finance control.
            decimal vTotalDep = 0;
            decimal vTotalAmount = 0;

            // The owner must exist. Its finance settings decide whether the deposit check runs.
            TradePartnerInfo oInfo = ownerDA.GetTradePartnerByID(orderDetailInfo.OwnerID, dataBaseID[0]);
            // The check runs only when finance control is "Y" and the calculation basis is
            // SKUPRICE, compared without regard to case.
            if (oInfo.Finance_Logistical_Ctrl == "Y")
            {
                if (oInfo.Finance_Logistical_Calc_By.ToUpper() == "SKUPRICE") 
                {
                    //合约预付款
                    ContractInfo conInfo = contractDA.GetContractByOwnerID(orderDetailInfo.OwnerID, "Y", dataBaseID[0]);
                    // An owner without an active contract is treated as having a deposit of zero.
                    if (conInfo == null)
                    {
                        vDeposit = 0;
                    }
                    else
                    {
                        vDeposit = conInfo.Deposit;
                    }

                    //获取所有库存价值总和(商品现价)-预付款 
                    vTotalDep = salesOrderDetailDA.GetOwnerAllInvDeposit(orderDetailInfo.OwnerID, dataBaseID[0]);

                    //获取所有未完成订单的总货值
                    vTotalAmount = salesOrderDetailDA.GetAllOrderDetailUnshippingAmount(orderDetailInfo.OwnerID, dataBaseID[0]);
                    // The new line's value is the SKU cost price times the base-unit quantity,
                    // added to the owner's unshipped order value.
                    SkuInfo SkuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID[0]);
                    vTotalAmount = vTotalAmount + (SkuInfo.CostPrice * orderDetailInfo.OriginalQty);
                    // The alert fires when the inventory value left after open orders falls below
                    // the deposit. For example, inventory value 5000, unshipped 3500 and a new
                    // line of 60 at 10 give 5000 − 4100 = 900. That is below a deposit of 1000, so
                    // F3020_001 reports 900 and 1000.
                    if ((vTotalDep - vTotalAmount) < vDeposit)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F3020_001", pubParasInfo.UserLanguage, 
                            new List<string> { (vTotalDep - vTotalAmount).ToString(), vDeposit.ToString() });
                    }
                }
            }

            // The database work begins only after all checks and the conversion, so the checks run
            // outside the transaction.
            DataBase db0 = new DataBase();
            DbConnection conn0 = db0.connection;

            conn0.Open();

            // Any in-transit detail, the order line and both audit rows share this transaction, so
            // a failure leaves none of them.
            DbTransaction tran = conn0.BeginTransaction();

            string insertResult = string.Empty;
            try
            {
                // Only orders of type TRANSFER, compared without regard to case, also get an
                // in-transit detail row. Its line number equals the order line number, which is
                // how update and delete find it again.
                if (ordersInfo.Type.ToUpper() == "TRANSFER")
                {
                    //交接单明细
                    IntransitDetailInfo intransitDetailInfo = new IntransitDetailInfo();
                    intransitDetailInfo.IntransitID = ordersInfo.IntransitID;
                    intransitDetailInfo.LineID = orderDetailInfo.LineID;
                    intransitDetailInfo.OrderLineID = orderDetailInfo.LineID;
                    intransitDetailInfo.ReceiptLineID = 0;
                    intransitDetailInfo.OwnerID = orderDetailInfo.OwnerID;
                    intransitDetailInfo.SkuID = orderDetailInfo.SkuID;
                    intransitDetailInfo.UomID = orderDetailInfo.UomID;
                    intransitDetailInfo.PackID = orderDetailInfo.PackID;
                    intransitDetailInfo.Qty = orderDetailInfo.OriginalQty;
                    intransitDetailInfo.ShippedQty = orderDetailInfo.ShippedQty;
                    intransitDetailInfo.ReceivedQty = 0;
                    intransitDetailInfo.Status = IntransitStatus.New;
                    intransitDetailInfo.CreatedBy = orderDetailInfo.CreatedBy;
                    intransitDetailInfo.CreatedDate = orderDetailInfo.CreatedDate;
                    intransitDetailInfo.UpdatedBy = orderDetailInfo.UpdatedBy;
                    intransitDetailInfo.UpdatedDate = orderDetailInfo.UpdatedDate;

                    // This call receives the whole database ID list, while the other calls receive
                    // only its first entry.
                    intransitDetailDA.InsertIntransitDetail(db0, tran, intransitDetailInfo, dataBaseID);

                    auditBLL.InsertAuditData(db0, tran, null, intransitDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                }

                // The audit row and the returned line number depend on the insert reporting at
                // least one affected row.
                if (orderDetailDA.InsertOrderDetail(db0, tran, orderDetailInfo, dataBaseID[0]) > 0)
                {
                    auditBLL.InsertAuditData(db0, tran, null, orderDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                    // The new line's number is returned as the key of the created detail.
                    insertResult = orderDetailInfo.LineID.ToString();
                }

                // The commit also happens when the insert affected no rows, in which case the
                // method returns an empty string.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // On failure everything in the transaction is undone. The error is logged silently
                // and an empty string is returned.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Silence);
            }
            finally
            {
                conn0.Close();
            }

            // Returns the line number as a string on success, or an empty string otherwise.
            return insertResult;
        }

        #endregion

        #region 修改
        /// <summary>
        /// 更新卖货单明细
        /// </summary>
        /// <param name="orderDetailInfo"></param>
        /// <returns></returns>
        public string UpdateOrderDetail(OrderDetailInfo orderDetailInfo)
        {
            //初始化

            orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
            // Only UpdatedBy is refreshed here. The creator and dates come from the caller's
            // object as passed in.
            AuditDataBLL auditBLL = new AuditDataBLL();

            // Like insert, the quantity is converted from the line's unit to base units before the
            // deposit check and the save. The caller must pass the quantity in the line's unit,
            // not an already stored base value.
            InboundHelper inboundHelper = new InboundHelper();
            //单位转换
            orderDetailInfo.OriginalQty = inboundHelper.ExchangeUom(orderDetailInfo.PackID, orderDetailInfo.UomID, orderDetailInfo.OriginalQty, "W", dataBaseID[0]);

            //货主预付款校验
            decimal vDeposit = 0;
            decimal vTotalDep = 0;
            decimal vTotalAmount = 0;

            // The deposit check repeats the insert rule. It values the whole edited quantity on
            // top of all unshipped order value, and the unshipped total may already include this
            // line's previous quantity.
            TradePartnerInfo oInfo = ownerDA.GetTradePartnerByID(orderDetailInfo.OwnerID, dataBaseID[0]);
            if (oInfo.Finance_Logistical_Ctrl == "Y")
            {
                if (oInfo.Finance_Logistical_Calc_By.ToUpper() == "SKUPRICE")
                {
                    //合约预付款
                    ContractInfo conInfo = contractDA.GetContractByOwnerID(orderDetailInfo.OwnerID, "Y", dataBaseID[0]);
                    if (conInfo == null)
                    {
                        vDeposit = 0;
                    }
                    else
                    {
                        vDeposit = conInfo.Deposit;
                    }

                    //获取所有库存价值总和(商品现价)-预付款 
                    vTotalDep = salesOrderDetailDA.GetOwnerAllInvDeposit(orderDetailInfo.OwnerID, dataBaseID[0]);

                    //获取所有未完成订单的总货值
                    vTotalAmount = salesOrderDetailDA.GetAllOrderDetailUnshippingAmount(orderDetailInfo.OwnerID, dataBaseID[0]); 
                    SkuInfo SkuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID[0]);
                    vTotalAmount = vTotalAmount + (SkuInfo.CostPrice * orderDetailInfo.OriginalQty);

                    if ((vTotalDep - vTotalAmount) < vDeposit)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F3020_001", pubParasInfo.UserLanguage,
                            new List<string> { (vTotalDep - vTotalAmount).ToString(), vDeposit.ToString() });
                    }
                }
            }

            // All writes below share one transaction and one connection, which is closed in
            // finally.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;

            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            string updateResult = string.Empty;

            try
            {
                // The in-transit row is touched only when the line carries an in-transit ID and a
                // matching row exists. Otherwise only the order line is updated.
                if (!string.IsNullOrEmpty(orderDetailInfo.IntransitID))
                {
                    //交接单明细
                    IntransitDetailInfo beforeIntransitDetailInfo = intransitDetailDA.GetIntransitDetailByID(db, tran, orderDetailInfo.IntransitID, orderDetailInfo.LineID.ToString(), dataBaseID[0]);

                    //进行Audit处理的对象
                    IntransitDetailInfo intransitDetailInfo;

                    // The in-transit row is rewritten from the order line. Its status is reset to
                    // New and its received quantity to zero.
                    if (beforeIntransitDetailInfo != null)
                    {
                        intransitDetailInfo = new IntransitDetailInfo();

                        intransitDetailInfo = beforeIntransitDetailInfo;
                        intransitDetailInfo.IntransitID = orderDetailInfo.IntransitID;
                        intransitDetailInfo.LineID = orderDetailInfo.LineID;
                        intransitDetailInfo.OrderLineID = orderDetailInfo.LineID;
                        intransitDetailInfo.ReceiptLineID = 0;
                        intransitDetailInfo.OwnerID = orderDetailInfo.OwnerID;
                        intransitDetailInfo.SkuID = orderDetailInfo.SkuID;
                        intransitDetailInfo.UomID = orderDetailInfo.UomID;
                        intransitDetailInfo.PackID = orderDetailInfo.PackID;
                        intransitDetailInfo.Qty = orderDetailInfo.OriginalQty;
                        intransitDetailInfo.ShippedQty = orderDetailInfo.ShippedQty;
                        intransitDetailInfo.ReceivedQty = 0;
                        intransitDetailInfo.Status = IntransitStatus.New;
                        intransitDetailInfo.UpdatedBy = orderDetailInfo.UpdatedBy;

                        // This call also receives the full database ID list.
                        intransitDetailDA.UpdateIntransitDetail(db, tran, intransitDetailInfo, dataBaseID);

                        auditBLL.InsertAuditData(db, tran, beforeIntransitDetailInfo, intransitDetailInfo, AuditAction.Update, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                    }
                }

                // The current database row is read before the update so that the audit record can
                // store the old values next to the new ones.
                OrderDetailInfo orderDetailInfoTemp = orderDetailDA.GetOrderDetailByID(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);

                // The audit entry and the returned line number depend on at least one row being
                // updated.
                if (orderDetailDA.UpdateOrderDetail(db,tran,orderDetailInfo,dataBaseID[0])>0)
                { 
                    auditBLL.InsertAuditData(db, tran, orderDetailInfoTemp, orderDetailInfo, AuditAction.Update, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                    updateResult = orderDetailInfo.LineID.ToString();
                }
                // The commit also happens when no row matched, in which case an empty string is
                // returned.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Silence);
            }
            finally
            {
                conn.Close();
            }

            return updateResult;
             
        }
        #endregion

        #region 查询相关

        /// <summary>
        /// 根据卖货单号和行号获取明细
        /// </summary>
        /// <param name="OrderID">卖货单号</param>
        /// <param name="LineID">行号</param>
        /// <returns></returns>
        public OrderDetailInfo GetOrderDetailByID(string OrderID,string LineID)
        {
            // This read runs outside any transaction.
            OrderDetailInfo orderDetailInfo = orderDetailDA.GetOrderDetailByID(OrderID, LineID, dataBaseID[0], pubParasInfo);

            if (orderDetailInfo != null)
            {
                // The pack is loaded so that the stored base-unit quantities can be shown in the
                // line's unit. Only OriginalQty and ShippedQty are converted; the other quantity
                // fields keep base units.
                PackInfo packInfo = packDA.GetPackByID(orderDetailInfo.PackID, dataBaseID[0]);
                // Flag "R" divides by the unit factor. For example, 288 base units in a unit of 12
                // becomes 24.
                orderDetailInfo.OriginalQty = ExchangeUom(packInfo, orderDetailInfo.UomID, orderDetailInfo.OriginalQty, "R");
                orderDetailInfo.ShippedQty = ExchangeUom(packInfo, orderDetailInfo.UomID, orderDetailInfo.ShippedQty, "R");
            }          
            return orderDetailInfo;
        }
        #endregion

        #region 单位转换函数
        //转换单位
        public decimal ExchangeUom(PackInfo packInfo, string targetUom, decimal vqty, string flag)
        {
            // The calculation runs in single-precision float and is converted back to decimal at
            // the end, so large or fractional quantities can lose precision.
            float outQty = Convert.ToSingle(vqty);
            float resultQty = 0;

            // A zero quantity returns zero without touching packInfo, so a missing pack does no
            // harm in that case.
            if (outQty == 0)
            {
                resultQty = 0;
            }
            else
            {
                // PackUom1 is the base unit with factor 1. Units 2 to 9 use InnerPack, CaseCnt,
                // Pallet, Cube, GrossWgt, NetWgt, OtherUnit1 and OtherUnit2 as their factors. The
                // first matching unit wins.
                if (packInfo.PackUom1 == targetUom)
                {//比较主计量单位
                    resultQty = outQty;
                }
                else if (packInfo.PackUom2 == targetUom)
                {//计量单位2
                    // "R" (any case) divides a base quantity by the factor for display in that
                    // unit. Any other flag multiplies, turning a quantity in that unit into base
                    // units. For example, with InnerPack 12 and 3 units, "R" gives 0.25 and "W"
                    // gives 36.
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.InnerPack;
                    else
                        resultQty = packInfo.InnerPack * outQty;
                }
                else if (packInfo.PackUom3 == targetUom)
                {//计量单位3
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.CaseCnt;
                    else
                        resultQty = packInfo.CaseCnt * outQty;
                }
                else if (packInfo.PackUom4 == targetUom)
                {//计量单位4
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.Pallet;
                    else
                        resultQty = packInfo.Pallet * outQty;
                }
                else if (packInfo.PackUom5 == targetUom)
                {//计量单位5
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.Cube;
                    else
                        resultQty = packInfo.Cube * outQty;
                }
                else if (packInfo.PackUom6 == targetUom)
                {//计量单位6
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.GrossWgt;
                    else
                        resultQty = packInfo.GrossWgt * outQty;
                }
                else if (packInfo.PackUom7 == targetUom)
                {//计量单位7
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.NetWgt;
                    else
                        resultQty = packInfo.NetWgt * outQty;
                }
                else if (packInfo.PackUom8 == targetUom)
                {//计量单位8
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.OtherUnit1;
                    else
                        resultQty = packInfo.OtherUnit1 * outQty;
                }
                else if (packInfo.PackUom9 == targetUom)
                {//计量单位9
                    if (flag.ToUpper() == "R")
                        resultQty = outQty / packInfo.OtherUnit2;
                    else
                        resultQty = packInfo.OtherUnit2 * outQty;
                }
            }

            // A target unit that matches none of the nine pack units falls through and returns 0.
            return Convert.ToDecimal(resultQty);
        }
        #endregion
        #region 按照卖货单和行号抛转卖货单均保管交接单

        /// <summary>
        /// Covers the shortfall of part-preallocated lines with stock held by other owners of the
        /// same SKU. It collects the available inventory per line, groups it into one
        /// owner-transfer document per source/target owner pair, and writes all documents in one
        /// transaction. It returns the transfer IDs or, on a write error, the error message.
        /// </summary>
        public string CreateOwnerTransferbyOrderIdLineID(string orderID, List<String> lineID)
        {
            // Order data and transfer details use the current warehouse database, while the user's
            // authorized owners are read from the global settings database.
            string currentDb = dataBaseID[0];
            string whid = string.Empty;
            string resultNo = string.Empty;
            // The ID of the global settings database is looked up by its fixed name.
            string gloableDataBaseId = commonMethod.GetDataBaseIDByWhDBName(ConstUtils.CONST_GLOBAL_SETTING);
            try
            {
                #region 1.见多少转多少，找到库存被冻结的数据
                List<OwnerTransferDetailInfo> listTransferDetail = new List<OwnerTransferDetailInfo>();

                // Each listed line is handled on its own. Lines that are missing or not in status
                // PARTPRE-ALLOCATED (compared without regard to case) are skipped.
                for (int i = 0; i < lineID.Count; i++)
                {
                    OrderDetailInfo orderDetailInfo = orderDetailDA.GetOrderDetailByID(orderID, lineID[i], currentDb, pubParasInfo);
                    //当前登录用户选择的货主
                    if (orderDetailInfo != null && orderDetailInfo.Status.ToUpper() == "PARTPRE-ALLOCATED")
                    {
                        // The warehouse of the last matching line is used for every transfer
                        // header and detail written later.
                        whid = orderDetailInfo.WhID;
                        // The shortfall to cover is the ordered quantity minus what is already
                        // preallocated. For example, 100 ordered and 60 preallocated leaves 40.
                        decimal totalQty = orderDetailInfo.OriginalQty - orderDetailInfo.PreallocatedQty; //总数量
                        LotAttributeInfo lotInfo = new LotAttributeInfo();
                        lotInfo.SkuID = orderDetailInfo.SkuID;
                        // The user's authorized owners define which owners' stock may be drawn
                        // from. The list is read again for every matching line.
                        List<OwnerInfo> vOwner = userOwner.GetAuthorizedOwnerByUserID(pubParasInfo.UserID, gloableDataBaseId);
                        if (vOwner != null && vOwner.Count > 0)
                        {
                            //货主权限控制
                            foreach (OwnerInfo owner in vOwner)
                            {
                                //货主权限控制
                                lotInfo.OwnerID = lotInfo.OwnerID + "'" + owner.OwnerID + "',";
                            }
                        }
                        // The owners are concatenated as quoted IDs, each followed by a comma, and
                        // the last comma is cut off. For example, owners A and B give 'A','B'.
                        if (!string.IsNullOrEmpty(lotInfo.OwnerID))
                        {
                            lotInfo.OwnerID = lotInfo.OwnerID.Substring(0, lotInfo.OwnerID.Length - 1);
                        }
                        else
                        {
                            // A user with no authorized owner aborts the whole method. The outer
                            // catch rethrows this message.
                            throw new Exception("用户没有找到有权限的货主!");
                        }
                        
                        // Only inventory with status OK for this SKU is considered. It is sorted
                        // by owner descending, then by quantity descending, so larger stock of an
                        // owner is used first.
                        lotInfo.Status = "OK";
                        string vEndWhere = "ORDER BY OWNER_ID DESC, QTY DESC ";
                        List<InventoryInfo> inventoryInfoList = inventoryMgtDA.GetInventoryInfoByLotAttribute(lotInfo, vEndWhere, dataBaseID[0]);
                        //计算总和数量
                        decimal tempQty = 0;
                        foreach (InventoryInfo inventoryInfo in inventoryInfoList)
                        {
                            // Stock of the order line's own owner is skipped, because the transfer
                            // has to move stock from another owner to it.
                            if (inventoryInfo.OwnerID != orderDetailInfo.OwnerID)
                            {
                                // 库存明细数量计数
                                if (inventoryInfo.Qty > 0)
                                {
                                    // Available stock is the on-hand quantity minus allocated,
                                    // picked, archive, expected and pick-in-process quantities. A
                                    // row with nothing available is skipped.
                                    decimal qty = inventoryInfo.Qty - inventoryInfo.AllocatedQty - inventoryInfo.PickedQty - inventoryInfo.ArchiveQty -
                                        inventoryInfo.ExpectedQty - inventoryInfo.PickinprocessQty;
                                    if (qty > 0)
                                    {
                                        // Each inventory row supplies the smaller of its available
                                        // quantity and the remaining shortfall. For example, with
                                        // a shortfall of 50 and rows of 30 and 40, the first gives
                                        // 30 (20 left) and the second gives 20 (0 left).
                                        if (qty >= totalQty)
                                        {
                                            tempQty = totalQty;
                                            totalQty = 0;
                                        }
                                        else
                                        {
                                            if (qty > 0)
                                            {
                                                totalQty = totalQty - qty;
                                                tempQty = qty;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // One transfer detail is made per inventory row used. It moves
                                // tempQty from the row's owner to the order's owner, with the
                                // order line's SKU, unit and pack on both sides.
                                OwnerTransferDetailInfo transDetailInfo = new OwnerTransferDetailInfo();
                                #region  交接单明细赋值
                                transDetailInfo.WhID = whid;
                                transDetailInfo.FromOwnerID = inventoryInfo.OwnerID;
                                transDetailInfo.FromSkuID = inventoryInfo.SkuID;
                                transDetailInfo.ToOwnerID = orderDetailInfo.OwnerID;
                                transDetailInfo.ToSkuID = orderDetailInfo.SkuID;
                                transDetailInfo.ToQty = tempQty;
                                transDetailInfo.FromUomID = orderDetailInfo.UomID;
                                transDetailInfo.FromPackID = orderDetailInfo.PackID;
                                transDetailInfo.ToUomID = orderDetailInfo.UomID;
                                transDetailInfo.ToPackID = orderDetailInfo.PackID;
                                transDetailInfo.CreatedBy = pubParasInfo.UserID;
                                transDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                // Both SKU descriptions are read by owner and SKU, so each owner
                                // must have the SKU defined, or reading Descr fails.
                                transDetailInfo.ToSkuDescr = skuDA.GetSkuByID(transDetailInfo.ToOwnerID, transDetailInfo.ToSkuID, currentDb).Descr;
                                transDetailInfo.FromSkuDescr = skuDA.GetSkuByID(transDetailInfo.FromOwnerID, transDetailInfo.ToSkuID, currentDb).Descr;
                                transDetailInfo.FromLoc = "";
                                transDetailInfo.ToLoc = "";
                                transDetailInfo.ToLot = "";
                                // Locations, lots and LPNs are left blank and every lot attribute
                                // is empty, so the transfer does not pin specific stock.
                                transDetailInfo.FromLot = "";
                                transDetailInfo.FromLpnID = "";
                                transDetailInfo.ToLpnID = "";
                                transDetailInfo.FromQty = 0;

                                //批号属性等信息
                                transDetailInfo.TransferLotInfo = new ReceiptLotInfo();
                                transDetailInfo.TransferLotInfo.VendorID = "";
                                transDetailInfo.TransferLotInfo.LotAttr01 = "";
                                transDetailInfo.TransferLotInfo.LotAttr02 = "";
                                transDetailInfo.TransferLotInfo.LotAttr03 = "";
                                transDetailInfo.TransferLotInfo.LotAttr04 = "";
                                transDetailInfo.TransferLotInfo.LotAttr05 = "";
                                transDetailInfo.TransferLotInfo.LotAttr06 = "";
                                transDetailInfo.TransferLotInfo.LotAttr07 = "";
                                transDetailInfo.TransferLotInfo.LotAttr08 = "";
                                transDetailInfo.TransferLotInfo.LotAttr09 = "";
                                transDetailInfo.TransferLotInfo.LotAttr10 = "";
                                #endregion

                                listTransferDetail.Add(transDetailInfo);

                                // When the shortfall reaches zero the remaining inventory rows are
                                // not examined.
                                if (totalQty == 0)
                                {
                                    break;
                                }
                            }

                        }
                    }

                }

                #endregion
                #region 按照货主-货主抛转交接单

                // Nothing is written and an empty string is returned when no line produced any
                // transfer detail.
                if (listTransferDetail != null && listTransferDetail.Count > 0)
                {
                    // Details are grouped by the key "fromOwner@toOwner". strKey keeps the order
                    // in which each pair was first seen, and the dictionary holds the list for
                    // each pair.
                    Dictionary<string, List<OwnerTransferDetailInfo>> ownerDic = new Dictionary<string, List<OwnerTransferDetailInfo>>();
                    List<string> strKey = new List<string>();

                    foreach (OwnerTransferDetailInfo transferDetail in listTransferDetail)
                    {
                        List<OwnerTransferDetailInfo> lisInfo = new List<OwnerTransferDetailInfo>();
                        // A new pair starts a new list. For an existing pair the stored list is
                        // fetched, extended, removed and added back under the same key.
                        if (!ownerDic.ContainsKey(transferDetail.FromOwnerID + "@" + transferDetail.ToOwnerID))
                        {
                            lisInfo.Add(transferDetail);
                            strKey.Add(transferDetail.FromOwnerID + "@" + transferDetail.ToOwnerID);
                        }
                        else
                        {
                            ownerDic.TryGetValue(transferDetail.FromOwnerID + "@" + transferDetail.ToOwnerID, out lisInfo);
                            lisInfo.Add(transferDetail);
                            ownerDic.Remove(transferDetail.FromOwnerID + "@" + transferDetail.ToOwnerID);
                        }
                        ownerDic.Add(transferDetail.FromOwnerID + "@" + transferDetail.ToOwnerID, lisInfo);
                    }

                    // All headers and details are written in one transaction on a new connection.
                    DataBase db = new DataBase();
                    DbConnection conn = db.connection;

                    conn.Open();

                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        if (strKey != null && strKey.Count > 0)
                        {
                            // Each owner pair becomes one transfer header. For example, details
                            // A→C, B→C and A→C give two headers: A→C with two lines and B→C with
                            // one.
                            foreach (string key in strKey)
                            {
                                List<OwnerTransferDetailInfo> lis = new List<OwnerTransferDetailInfo>();
                                ownerDic.TryGetValue(key, out lis);
                                // The owner IDs are split back out of the key, so an owner ID
                                // containing "@" would split wrongly.
                                string[] strTran = key.Split('@');
                                OwnerTransferInfo transInfo = new OwnerTransferInfo();
                                transInfo.WhID = whid;
                                transInfo.Status = "New";
                                transInfo.TransferDate = DateTime.Now;
                                transInfo.TransferType = "Owner";
                                transInfo.GenIsInCharges = "N";
                                transInfo.GenOtCharges = "N";
                                transInfo.IsActive = "Y";
                                transInfo.FromOwnerID = strTran[0];
                                transInfo.ToOwnerID = strTran[1];
                                // The transfer number is generated inside the same transaction as
                                // the header it belongs to.
                                transInfo.TransferID = commonMethod.GenNextNumStr(db, tran, "TRANSFER", dataBaseID[0]);
                                transInfo.CreatedBy = pubParasInfo.UserID;
                                transInfo.UpdatedBy = transInfo.CreatedBy;
                                transInfo.CreatedDate = DateTime.Now;
                                transInfo.UpdatedDate = DateTime.Now;

                                //根据明细信息新增交接单
                                int x = transferDA.InsertOwnerTransfer(db, tran, transInfo, dataBaseID[0]);

                                // Details are written only when the header insert reported at
                                // least one row.
                                if (x > 0)
                                {
                                    if (lis != null && lis.Count > 0)
                                    {
                                        for (int i = 0; i < lis.Count; i++)
                                        {
                                            lis[i].WhID = whid;
                                            lis[i].TransferID = transInfo.TransferID;
                                            // Detail lines are numbered 10, 20, 30 within each
                                            // transfer.
                                            lis[i].LineID = (i + 1) * 10;
                                            lis[i].Status = "New";
                                            lis[i].TransferDate = DateTime.Now;
                                            //根据交接单明细信新增交接单明细
                                            int b = transferDetailDA.InsertOwnerTransferDetail(db, tran, lis[i], currentDb);

                                            if (b > 0)
                                            {
                                                // The transfer ID is appended once for each detail
                                                // line inserted, so a transfer with three lines
                                                // appears three times in the result.
                                                resultNo = resultNo + transInfo.TransferID + ";";
                                            }
                                        }
                                    }
                                }
                            }
                            // The commit happens after all pairs are written.
                            tran.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A write failure rolls back every transfer. The exception message, not a
                        // list of IDs, becomes the return value.
                        tran.Rollback();
                        resultNo = ex.Message;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures outside the write transaction, such as the missing-owner check, are
                // rethrown as a new exception carrying only the message.
                throw new Exception(ex.Message);
            }

            // Returns semicolon-separated transfer IDs, an error message, or an empty string.
            return resultNo;
        }

        #endregion
        #region 获取卖货单单位单子状态
        /// <summary>
        /// 获取卖货单单位单子状态
        /// </summary> 
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="orderID"></param>
        /// <param name="lineID"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public string GetOrderDetailStatus(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID)
        {
            string orderDetailStatus = string.Empty;

            // Reads the line inside the caller's transaction, so uncommitted changes by the same
            // transaction are seen.
            OrderDetailInfo orderDetail = orderDetailDA.GetOrderDetailByID(dataBase, tran, orderID, lineID, whLoginID, pubParasInfo);

            if (orderDetail != null)
            {
                // The line's status is derived from its quantities. The stored status is ignored.
                orderDetailStatus = GetOrderDetailStatus(orderDetail);
            }
            // Returns an empty string when the line does not exist, unlike the int-based
            // overloads, which return New.
            return orderDetailStatus;
        }
        /// <summary>
        /// Derives a line status from its quantities. It also writes the result into the passed
        /// object but never saves it. A null line yields New.
        /// </summary>
        public string GetOrderDetailStatus(OrderDetailInfo orderDetail)
        {
            //默认NEW
            string strStatus = OrderStatus.New;

            if (orderDetail != null)
            {
                // The reference quantity is the larger of the ordered quantity and the sum of
                // preallocated, allocated, picked and shipped. A partial status therefore means
                // less than the full line is covered.
                decimal qty = orderDetail.PreallocatedQty + orderDetail.AllocatedQty + orderDetail.PickedQty + orderDetail.ShippedQty;

                // For example, with 100 ordered and stage quantities summing to 80, the reference
                // becomes 100. With 100 ordered but 110 in total, 110 is used.
                if (qty < orderDetail.OriginalQty)
                {
                    qty = orderDetail.OriginalQty;
                }

                // The checks run from the earliest stage to the latest without else, so each later
                // stage with a nonzero quantity overrides the earlier ones. For example, 100
                // ordered, 40 allocated and 40 picked gives PartAllocated, then PartPicked as the
                // final result.
                if (orderDetail.PreallocatedQty > 0 && orderDetail.PreallocatedQty < qty)
                {//部分预配
                    strStatus = OrderStatus.PartPreAllocated;
                }
                if (orderDetail.PreallocatedQty > 0 && orderDetail.PreallocatedQty >= qty)
                {//预配
                    strStatus = OrderStatus.PreAllocated;
                }
                if (orderDetail.AllocatedQty > 0 && orderDetail.AllocatedQty < qty)
                {//部分分配
                    strStatus = OrderStatus.PartAllocated;
                }
                if (orderDetail.AllocatedQty > 0 && orderDetail.AllocatedQty >= qty)
                {//分配
                    strStatus = OrderStatus.Allocated;
                }
                if (orderDetail.PickedQty > 0 && orderDetail.PickedQty < qty)
                {//部分拣货
                    strStatus = OrderStatus.PartPicked;
                }
                if (orderDetail.PickedQty > 0 && orderDetail.PickedQty >= qty)
                {//拣货
                    strStatus = OrderStatus.Picked;
                }
                if (orderDetail.ShippedQty > 0 && orderDetail.ShippedQty < qty)
                {//部分出货
                    strStatus = OrderStatus.PartShipped;
                }
                // Shipping has the last word. For example, 10 ordered and 10 shipped with nothing
                // else gives a reference of 10, and Shipped.
                if (orderDetail.ShippedQty > 0 && orderDetail.ShippedQty >= qty)
                {//出货
                    strStatus = OrderStatus.Shipped;
                }
            }

            // Updates the status only on the object in memory.
            if (orderDetail != null)
            {
                orderDetail.Status = strStatus;
            }
            // Returns the derived status constant.
            return strStatus;
        }

        #region Shipping调用

        /// <summary>
        /// Overload for the shipping step that reads the line outside any transaction. A missing
        /// line gives New.
        /// </summary>
        public string GetOrderDetailStatus(string orderID, int orderLineID, string whLoginID)
        {
            OrderDetailInfo orderDetail = orderDetailDA.GetOrderDetailByID(orderID, orderLineID.ToString(), whLoginID, pubParasInfo);

            return GetOrderDetailStatus(orderDetail);
        }
        /// <summary>
        /// Same as the previous overload but reads within the caller's transaction, so quantities
        /// changed earlier in that transaction are seen.
        /// </summary>
        public string GetOrderDetailStatus(DataBase dataBase, DbTransaction tran, string orderID, int orderLineID, string whLoginID)
        {
            OrderDetailInfo orderDetail = orderDetailDA.GetOrderDetailByID(dataBase, tran, orderID, orderLineID.ToString(), whLoginID, pubParasInfo);

            return GetOrderDetailStatus(orderDetail);
        }
        #endregion



        #region 删除
        /// <summary>
        /// 多文件删除
        /// </summary>
        /// <param name="orderIDs">卖货单号s</param>
        /// <param name="LineIDs">卖货单行号s</param>
        /// <returns></returns>
        public string DeleteDetail(List<string> orderIDs, List<string> LineIDs)
        {
            // Collects "order , line" entries for each deleted line. The trailing separator is
            // removed before returning.
            string saveResult = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;

            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            try
            {
                // orderIDs and LineIDs are paired by index, so different lengths raise alert
                // F7100_002.
                if (orderIDs.Count != LineIDs.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_002", pubParasInfo.UserLanguage);
                }

                // 根据ID取得数据库记录用于Audit

                List<OrderDetailInfo> auditInfoList = new List<OrderDetailInfo>();
                OrderDetailInfo orderDetailInfo = null;
                // The old rows are read inside the transaction before deletion, to serve as audit
                // before-images. An entry is null when its line is not found.
                for (int i = 0; i < orderIDs.Count; i++)
                {
                    orderDetailInfo = orderDetailDA.GetOrderDetailByID(db, tran, orderIDs[i], LineIDs[i], dataBaseID[0], pubParasInfo);
                    auditInfoList.Add(orderDetailInfo);
                }

                AuditDataBLL auditBLL = new AuditDataBLL();
                // Everything that follows, including in-transit cleanup and auditing, depends on
                // at least one order line being deleted.
                if (orderDetailDA.DeleteOrderDetail(db, tran, orderIDs, LineIDs, dataBaseID) > 0)
                {
                    // 查询将要删除的交接单明细
                    List<IntransitDetailInfo> beforeIntransitDetailInfoList = new List<IntransitDetailInfo>();
                    IntransitDetailInfo intransitDetailInfo = null;
                    for (int i = 0; i < orderIDs.Count; i++)
                    {
                        // In-transit rows are found by order ID and line, and are read before
                        // their delete so they can be audited.
                        intransitDetailInfo = intransitDetailDA.GetIntransitDetailByOrderID(db, tran, orderIDs[i], LineIDs[i], dataBaseID[0]);
                        beforeIntransitDetailInfoList.Add(intransitDetailInfo);
                    }

                    //删除交接单明细
                    intransitDetailDA.DeleteIntransitDetailByOrderID(db, tran, orderIDs, LineIDs, dataBaseID);

                    //记录交接单明细的删除信息
                    foreach (IntransitDetailInfo beforeIntransitDetailInfo in beforeIntransitDetailInfoList)
                    {
                        // Each delete audit records the old row with a null new value.
                        auditBLL.InsertAuditData(db, tran, beforeIntransitDetailInfo, null, AuditAction.Delete, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                    }

                    // AUDIT : DELETE FROM      ORDER_DETAIL
                    for (int i = 0; i < orderIDs.Count; i++)
                    {
                        // The order-line audits and the result text follow the order of the input
                        // lists, one entry per requested pair.
                        auditBLL.InsertAuditData(db, tran, auditInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                        saveResult += orderIDs[i] + " , " + LineIDs[i] + ";";
                    }
                }
                // The commit also happens when nothing was deleted. In that case the result stays
                // empty.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Silence);
            }
            finally
            {
                conn.Close();
            }
            // Removes the final ";". For example, "SO1 , 10;SO1 , 20;" becomes "SO1 , 10;SO1 ,
            // 20".
            if (saveResult.Length > 0)
            {
                return saveResult.Substring(0, saveResult.Length - 1);
            }

            return "";
        }
        #endregion

        #region 检查货品ID是否存在
        /// <summary>
        /// 检查货品ID是否存在
        /// </summary>
        /// <param name="orderID">卖货单号</param>        
        /// <param name="skuID">货品ID</param>
        /// <returns>Y表示存在;N 表示没有找到结果</returns>
        public string CheckSkuIDExist(string orderID, string skuID)
        {
            // The variable holds the database ID, not the warehouse name.
            string currentWH = dataBaseID[0];
            bool result = orderDetailDA.CheckOrderDetailSkuExist(orderID, skuID, currentWH);

            // Returns "Y" when the order already has a line for this SKU, otherwise "N".
            if (result)
            {
                return "Y";
            }
            else
            {
                return "N";
            }
        }
        #endregion

        #region 出库拣货采集走
        /// <summary>
        /// Imports order lines from a table whose row 0 holds column headers and whose later rows
        /// hold values. Each data row is parsed, defaulted and checked for SKU, activity and
        /// deposit, then all rows are inserted in one transaction. Validation errors throw before
        /// anything is written. Returns the inserted line numbers separated by ";".
        /// </summary>
        public string ShippingOrderDetailImportByData(string[][] ImportByData)
        { 

            string result = string.Empty;
            string strResult = string.Empty;
            decimal vDeposit = 0;
            decimal vTotalDep = 0;
            decimal vTotalAmount = 0; 
            int lineID = 0;
                // The owner's finance settings are loaded once, for the first row that has an
                // order ID, and are reused for every later row.
                TradePartnerInfo oInfo = null; 
                //需要导入的订单明细数据 
                List<OrderDetailInfo> orderDetailInfoList = new List<OrderDetailInfo>();

                // Starts at 1 because row 0 is the header row.
                for (int i = 1; ImportByData.Length > i; i++)
                {
                    OrderDetailInfo orderDetailInfo = new OrderDetailInfo();

                    // Each cell's meaning comes from the header in the same column, compared in
                    // upper case. Unknown headers are ignored, and empty cells mostly leave the
                    // field unset.
                    for (int j = 0; ImportByData[i].Length > j; j++)
                    {
                        try
                        {
                            // A conversion error in a cell, such as a bad number or date, is
                            // swallowed unless the row's order ID has already been read. Whether a
                            // bad cell aborts the import therefore depends on whether the ORDERID
                            // column comes before it.
                            switch (ImportByData[0][j].ToUpper())
                            {
                                case "SKU": //sku
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.SkuID = ImportByData[i][j];
                                    }
                                    break;
                                case "QTY":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.OriginalQty = Convert.ToDecimal(ImportByData[i][j]);
                                    }
                                    break;
                                case "VENDOR ID": // VENDOR ID
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.VendorID = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE01": // Lottable 01
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr01 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr01 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE02": // Lottable 02
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr02 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr02 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE03": // Lottable 03
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr03 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr03 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE04": // Lottable 04
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr04 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr04 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE05": // Lottable 05
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr05 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr05 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE06": // Lottable 06
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr06 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr06 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE07": // Lottable 07
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr07 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr07 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE08": // Lottable 08
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr08 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr08 = ImportByData[i][j];
                                    }
                                    break;
                                case "LOTTABLE09": // Lottable 09
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        // An empty LOTTABLE09 defaults to "OK", and given values
                                        // are uppercased. The other lottables default to an empty
                                        // string.
                                        orderDetailInfo.LotAttr09 = "OK";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr09 = ImportByData[i][j].ToUpper();
                                    }
                                    break;
                                case "LOTTABLE10": // Lottable 10
                                    if (string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.LotAttr10 = "";
                                    }
                                    else
                                    {
                                        orderDetailInfo.LotAttr10 = ImportByData[i][j];
                                    }
                                    break;
                                case "RECEIPT DATE": // Receipt Date
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.ReceiptDate = Convert.ToDateTime(ImportByData[i][j]);
                                    }
                                    break;
                                case "PRODUCE DATE": // Produce Date
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.ProduceDate = Convert.ToDateTime(ImportByData[i][j]);
                                    }
                                    break;
                                case "EXPIRY DATE": // Expiry Date
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.ExpiryDate = Convert.ToDateTime(ImportByData[i][j]);
                                    }
                                    break;
                                case "EXTERNAL LOT": // External Lot
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.ExternalLot = ImportByData[i][j];
                                    }
                                    break;
                                case "REMARK": // Remark
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Remark = ImportByData[i][j];
                                    }
                                    break;
                                case "CREATEDBY": // CreatedBy
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.CreatedBy = ImportByData[i][j];
                                    }
                                    break;
                                case "OWNERID":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.OwnerID = ImportByData[i][j];
                                    }
                                    break;
                                case "ORDERID":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.OrderID = ImportByData[i][j];
                                        // The line counter is shared by all rows. The highest
                                        // existing line is read only once, from the first row's
                                        // order. For example, a maximum of 20 gives 30, 40 and 50
                                        // to three rows.
                                        if (lineID == 0)
                                        {
                                            // Only the first row with an order ID queries the
                                            // database. Later rows just add 10.
                                            lineID = commonMethod.GetMaxLineID("ORDER_DETAIL", orderDetailInfo.OrderID, dataBaseID[0]);
                                            lineID += 10;
                                        }
                                        else
                                        {
                                            lineID += 10;
                                        }
                                        orderDetailInfo.LineID = lineID;
                                    }
                                    break;
                                case "UDF1":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf1 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF2":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf2 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF3":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf3 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF4":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf4 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF5":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf5 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF6":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf6 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF7":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf7 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF8":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf8 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF9":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf9 = ImportByData[i][j];
                                    }
                                    break;
                                case "UDF10":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        orderDetailInfo.Udf10 = ImportByData[i][j];
                                    }
                                    break;
                            }
                        }
                        catch
                        {
                            if (!string.IsNullOrEmpty(orderDetailInfo.OrderID))
                            {
                                throw new Exception(orderDetailInfo.SkuID + "（数据内容异常）");
                            }
                        }
                    }

                    // The updater is whatever CreatedBy the file gave, and every process quantity,
                    // price and grouping field starts at zero or empty.
                    orderDetailInfo.UpdatedBy = orderDetailInfo.CreatedBy;
                    orderDetailInfo.ExternOrderID = "";
                    orderDetailInfo.ExternLineID = "";
                    orderDetailInfo.AltSkuID = "";
                    orderDetailInfo.OpenQty = 0;
                    orderDetailInfo.ShippedQty = 0;
                    orderDetailInfo.AdjustedQty = 0;
                    orderDetailInfo.PreallocatedQty = 0;
                    orderDetailInfo.AllocatedQty = 0;
                    orderDetailInfo.PickedQty = 0;
                    orderDetailInfo.PickCode = "";
                    orderDetailInfo.CartonGroup = "";
                    orderDetailInfo.LpnID = "";
                    orderDetailInfo.UnitPrice = 0;
                    orderDetailInfo.Tax01 = 0;
                    orderDetailInfo.Tax02 = 0;
                    orderDetailInfo.ExtendedPrice = 0;
                    orderDetailInfo.UpdateSource = "";
                    orderDetailInfo.ProductWeight = 0;
                    orderDetailInfo.ProductCube = 0;
                    orderDetailInfo.CartonBreak = "";
                    orderDetailInfo.CartonQtyBreak = 0;
                    orderDetailInfo.QcRequired = "";
                    orderDetailInfo.QcAutoAdjust = "";
                    orderDetailInfo.ShipGroup01 = "";
                    orderDetailInfo.ShipGroup02 = "";
                    orderDetailInfo.ShipGroup03 = "";
                    orderDetailInfo.TariffID = "";
                    orderDetailInfo.OriginalLineID = "";
                    orderDetailInfo.OriginalSku = "";
                    orderDetailInfo.BuyerPo = "";
                    orderDetailInfo.ActualShipDate = DateTime.Now;
                    orderDetailInfo.IsSubstitute = 0;
                    orderDetailInfo.OkToSubstitute = 0;
                    orderDetailInfo.PreallocateRuleID = "STD";
                    orderDetailInfo.AllocateRuleID = "STD";
                    orderDetailInfo.SkuRotation = "STD";
                    orderDetailInfo.AllocateStrategyType = "";
                    orderDetailInfo.ShelfLife = 0;
                    orderDetailInfo.Rotation = "";
                    orderDetailInfo.SubFlag = "";
                    orderDetailInfo.WorkOrderID = "";
                    orderDetailInfo.LineType = "";
                    orderDetailInfo.ComponentQty = 0;
                    orderDetailInfo.ComponentReference = "";
                    orderDetailInfo.Lot = "";
                    orderDetailInfo.PalletID = "";
                    orderDetailInfo.OrigCaseQty = 0;
                    orderDetailInfo.OrigPalletQty = 0;
                    orderDetailInfo.OppRequest = "";
                    orderDetailInfo.PickingInstructions = "";
                    orderDetailInfo.QtyIntransit = 0;
                    orderDetailInfo.WpReleased = "";
                    orderDetailInfo.ExternalLocSequence = "";
                    orderDetailInfo.MinShipperCent = 0;
                    // Status is "NEW" in capitals here, while other methods in this class use
                    // "New".
                    orderDetailInfo.Status = "NEW";
                    orderDetailInfo.EffectiveDate = DateTime.Now;



                    //货主预付款校验
                    if (!string.IsNullOrEmpty(orderDetailInfo.OrderID))
                    { 
                        // Rows without an order ID skip validation and are never added to the
                        // insert list, so they drop out silently.
                        if (oInfo == null)
                        {
                            oInfo = ownerDA.GetTradePartnerByID(orderDetailInfo.OwnerID, dataBaseID[0]);
                        }
                        // The SKU must exist for the row's owner. A missing or inactive SKU throws
                        // and stops the whole import before any insert.
                        SkuInfo skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID[0]);
                        if (skuInfo != null)
                        {
                            if (skuInfo.IsActive != "Y")
                            {
                                throw new Exception("行号 " + orderDetailInfo.LineID + " 货品" + orderDetailInfo.SkuID + "（未启用,导入失败）");
                            }

                            // Same deposit rule as InsertOrderDetail, but the quantity is used as
                            // given, because imported rows are already in the base unit.
                            if (oInfo.Finance_Logistical_Ctrl == "Y")
                            {
                                if (oInfo.Finance_Logistical_Calc_By.ToUpper() == "SKUPRICE")
                                {
                                    //合约预付款
                                    ContractInfo conInfo = contractDA.GetContractByOwnerID(orderDetailInfo.OwnerID, "Y", dataBaseID[0]);
                                    if (conInfo == null)
                                    {
                                        vDeposit = 0;
                                    }
                                    else
                                    {
                                        vDeposit = conInfo.Deposit;
                                    }

                                    //获取所有库存价值总和(商品现价)-预付款 
                                    vTotalDep = salesOrderDetailDA.GetOwnerAllInvDeposit(orderDetailInfo.OwnerID, dataBaseID[0]);

                                    //获取所有未完成订单的总货值
                                    vTotalAmount = salesOrderDetailDA.GetAllOrderDetailUnshippingAmount(orderDetailInfo.OwnerID, dataBaseID[0]); 
                                    // The new row's value is cost price times quantity. Rows from
                                    // earlier in the file are not added, because nothing is
                                    // inserted until every row has passed.
                                    vTotalAmount = vTotalAmount + (skuInfo.CostPrice * orderDetailInfo.OriginalQty);
                                    if ((vTotalDep - vTotalAmount) < vDeposit)
                                    {
                                        PublicMethod.GetInstance().ShowAlertMessage("F3020_001", pubParasInfo.UserLanguage, 
                                            new List<string> { (vTotalDep - vTotalAmount).ToString(), vDeposit.ToString() });
                                    }
                                }
                            }
                            try
                            {
                                // The pack and unit come from the SKU. The unit is the pack's base
                                // unit, so the imported quantity needs no conversion.
                                orderDetailInfo.PackID = skuInfo.PackID;
                                PackInfo packInfo = packDA.GetPackByID(orderDetailInfo.PackID, dataBaseID[0]);
                                orderDetailInfo.UomID = packInfo.PackUom1;

                                // SKU-level preallocation, allocation and rotation rules replace
                                // the "STD" defaults only when they are set.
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

                                // A row reaches the insert list only after passing every check.
                                orderDetailInfoList.Add(orderDetailInfo);
                            }
                            catch (Exception exceptionE)
                            {
                                throw new Exception(orderDetailInfo.LineID + "（数据交互时出现异常）" + exceptionE.Message);
                            }
                        }
                        else
                        {
                            // The exception message names the line number and SKU for the user.
                            throw new Exception("行号 " + orderDetailInfo.LineID + " 货品" + orderDetailInfo.SkuID + "（不存在,导入失败）");
                        }
                    }
                }
                // An empty list, for example when every row lacked an order ID, writes nothing and
                // returns an empty string.
                if (orderDetailInfoList != null && orderDetailInfoList.Count > 0)
                {
                    DataBase db = new DataBase();

                    DbConnection conn = db.connection;

                    conn.Open();

                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        // All validated rows go in under one transaction, so they are saved
                        // together or not at all.
                        for (int i = 0; i < orderDetailInfoList.Count; i++)
                        {
                            orderDetailDA.InsertOrderDetail(db, tran, orderDetailInfoList[i], dataBaseID[0]);
                            result = result + orderDetailInfoList[i].LineID + ";";
                        }
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // A database failure rolls back every row and is logged silently. The
                        // result string may still list line numbers that were not committed.
                        tran.Rollback();
                        CommonErrorHandler.ErrorHandler(ex, LogType.Silence);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                // Returns the line numbers of the attempted inserts, separated by semicolons.
                return result; 
        }
        #endregion
        #endregion


    }
}
