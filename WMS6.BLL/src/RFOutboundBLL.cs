/*
 * Runs the outbound steps used from RF handheld screens. It lists orders, waves and loads that are
 * in pickable, shippable or loadable states. It picks by LPN, by pick detail or by scanned
 * LotAttr05, records load and packing (vanning) quantities, and ships by order, load, LPN or wave.
 * A constructor resolves the warehouse code to database IDs, and most methods read the first of
 * them (whLoginID, also read as dataBaseID[0]) together with the stored PubParasInfo for user ID
 * and language, so methods that read the user or language need an instance built with the
 * PubParasInfo constructor. Conditions are built as SQL text with values passed through EscapeSql,
 * then handed to static data access objects that all instances share. Picking paths end by
 * building PickDetailInfo records and calling OutboundMgtBLL.ManualAllocate followed by
 * ConfirmPicked, while loading, sequence and packing paths update pick details or insert rows,
 * some inside a DbTransaction they open themselves.
 */
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.Common;
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.DALFactory;
namespace WMS6.BLL
{
    /// <summary>
    /// 名称：RF出库
    /// 摘要：提供业务逻辑处理功能
    /// </summary>
    public class RFOutboundBLL
    {
        #region 全局变量声明

        /// <summary>
        /// 公共方法数据访问
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 库存服务数据访问
        /// </summary>
        private static readonly IInventoryMgtDA InventoryMgtDA = DataAccess.CreateInventoryMgtDA();

        /// <summary>
        /// 订单明细数据访问
        /// </summary>
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();

        /// <summary>
        ///订单数据访问
        /// </summary>
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();

        /// <summary>
        /// 拣货明细数据访问
        /// </summary>
        private static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();

        /// <summary>
        /// 波次服务数据访问
        /// </summary>
        private static readonly IWaveDA waveDA = DataAccess.CreateWaveDA();

        /// <summary>
        /// 波次明细数据访问
        /// </summary>
        private static readonly IWaveDetailDA waveDetailDA = DataAccess.CreateWaveDetailDA();

        /// <summary>
        /// 批次属性数据访问
        /// </summary>
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();

        /// <summary>
        /// 旋转规则数据访问
        /// </summary>
        private static readonly IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();

        /// <summary>
        /// 旋转规则明细数据访问
        /// </summary>
        private static readonly IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();

        /// <summary>
        /// LPN托盘明细数据访问
        /// </summary>
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();

        /// <summary>
        /// 商品服务数据访问
        /// </summary>
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        /// <summary>
        /// 装车服务数据访问
        /// </summary>
        private static readonly ILoadHeaderDA loadHeaderDA = DataAccess.CreateLoadHeaderDA();

        /// <summary>
        /// 装车明细服务数据访问
        /// </summary>
        private static readonly ILoadDetailDA loadDetailDA = DataAccess.CreateLoadDetailDA();

        /// <summary>
        /// 装车发货明细服务数据访问
        /// </summary>
        private static readonly ILoadPickDetailDA loadPickDetailDA = DataAccess.CreateLoadPickDetailDA();

        /// <summary>
        /// RF出库数据访问
        /// </summary>
        private static readonly IRFOutboundDA rfOutboundDA = DataAccess.CreateRFOutboundDA();

        /// <summary>
        /// 装箱数据访问
        /// </summary>
        private static readonly IVanningDA vanningDA = DataAccess.CreateVanningDA();

        /// <summary>
        ///  装箱明细数据访问
        /// </summary>
        private static readonly IVanningDetailDA vanningDetailDA = DataAccess.CreateVanningDetailDA();

        /// <summary>
        ///  RF出库预分配数据访问
        /// </summary>
        private static readonly IPreallocatePickDetailDA preallocatePickDetailDA = DataAccess.CreatePreallocatePickDetailDA();

        /// <summary>
        /// 数据库ID
        /// </summary>
        private List<String> dataBaseID;

        /// <summary>
        /// 登陆中央库数据库ID
        /// </summary>
        private string whLoginID = string.Empty;

        /// <summary>
        /// 公共参数实体
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #endregion

        /// <summary>
        /// 无参数构造方法
        /// </summary>
        public RFOutboundBLL()
        { }
        
        /// <summary>
        /// 有参构造方法
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public RFOutboundBLL(string currentWH)
        {
            // An empty or null warehouse code only raises alert C002, and dataBaseID, whLoginID
            // and pubParasInfo keep their defaults (null, empty, null), so a later method that
            // indexes dataBaseID[0] would throw NullReferenceException.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Looks up the database IDs for the warehouse; the first entry becomes whLoginID,
                // the same value other methods pass as dataBaseID[0]. This constructor never sets
                // pubParasInfo, so methods that read the user ID or language need the PubParasInfo
                // constructor instead.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                whLoginID = dataBaseID[0];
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
        /// 有参构造方法
        /// </summary>
        /// <param name="tempPubParasInfo">主服务实体</param>
        public RFOutboundBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null: its CurrentWH is read before anything else, and
            // its UserLanguage selects the language of alerts C001 and C002.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                whLoginID = dataBaseID[0];
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // pubParasInfo is filled only on this branch; when alert C001 is raised it
                    // stays null.
                    pubParasInfo = new PubParasInfo();
                    // Keeps a reference to the caller's instance, not a copy, so the UserID,
                    // UserLanguage and CurrentWH read by later methods follow any change the
                    // caller makes to that object.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                // An empty warehouse code raises alert C002 in the user's language and leaves
                // every field at its default.
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">字符串值</param>
        /// <returns>转义后的字符串</returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value spliced between quotes in the SQL fragments
            // below stays one literal: AB'C becomes AB''C. Null comes back as null, and C# string
            // concatenation turns null into nothing, so a null ID yields the empty literal ''.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取所有有效的拣货订单
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <returns>订单信息</returns>
        public DataSet GetAllAvailableSalesOrderPickInfo(string orderID)
        {
          //条件集合
          OrdersQueryEntity  queryBase = new OrdersQueryEntity();
          queryBase.IsGetAll = true;
          queryBase.SortDirection = "DESC";
          queryBase.SortField = "SO.ORDER_ID";
          List<string> lstWhere = new List<string>();
          // Without an order ID the condition lists the pickable statuses New, PartPicked and
          // PartShipped; Picked and the allocated statuses are not among them. With an ID, it is
          // ANDed with those statuses in parentheses. Both texts end with their own ORDER BY
          // O.ORDER_ID DESC.
          if (string.IsNullOrEmpty(orderID))
          {
              lstWhere.Add(" O.STATUS = 'New' OR O.STATUS = 'PartPicked' OR O.STATUS = 'PartShipped' ORDER BY O.ORDER_ID DESC ");
          }
          else
          {
              lstWhere.Add(" O.ORDER_ID = '" + EscapeSql(orderID) + "' AND (O.STATUS = 'New' OR O.STATUS = 'PartPicked' OR O.STATUS = 'PartShipped') ORDER BY O.ORDER_ID DESC ");
          }
          // dataBaseID[0] is the same ID stored in whLoginID; pubParasInfo goes to the data layer
          // with the query.
          DataSet ds = ordersDA.GetOrdersByQueryList(lstWhere, queryBase,dataBaseID[0],pubParasInfo);
          return ds;
        }

        /// <summary>
        /// 获取所有有效的拣货订单
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="where">查询条件</param>
        /// <returns>订单信息</returns>
        public DataSet GetOrdersByPickAllocateInfo(string orderID,string where)
        {
            //条件集合
            OrdersQueryEntity queryBase = new OrdersQueryEntity();
            queryBase.IsGetAll = true;
            queryBase.SortDirection = "DESC";
            queryBase.SortField = "SO.ORDER_ID";
            List<string> lstWhere = new List<string>();
            // The caller's where text is added as given, without EscapeSql, so it must already be
            // a complete SQL condition with its own quoting.
            if (!string.IsNullOrEmpty(where))
            {
                lstWhere.Add(where);
            }
            if (!string.IsNullOrEmpty(orderID))
            {
                lstWhere.Add(" O.ORDER_ID = '" + EscapeSql(orderID) + "'");
            }
            // The status filter has to stay last because it ends with ORDER BY, and any condition
            // added after it would follow that clause. Only allocated orders qualify here
            // (PartAllocated, Allocated, PartPicked, PartShipped), unlike the pick list above,
            // which starts from New.
            lstWhere.Add(" (O.STATUS = 'PartAllocated' OR O.STATUS = 'Allocated' OR O.STATUS = 'PartPicked' OR O.STATUS = 'PartShipped') ORDER BY O.ORDER_ID DESC ");
            DataSet ds = ordersDA.GetOrdersByQueryList(lstWhere, queryBase, dataBaseID[0], pubParasInfo);
            return ds;
        }


        /// <summary>
        /// 获取所有有效的发货订单
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <returns>订单信息</returns>
        public DataSet GetAllAvailableSalesOrderShipInfo(string orderID)
        {
            //条件集合
            OrdersQueryEntity queryBase = new OrdersQueryEntity();
            queryBase.IsGetAll = true;
            queryBase.SortDirection = "DESC";
            queryBase.SortField = "O.ORDER_ID";
            List<string> lstWhere = new List<string>();
            // Ship-ready orders are those in PartPicked, Picked or PartShipped; New and
            // allocated-only orders are left out. An optional order ID is ANDed with the status
            // list in parentheses.
            if (string.IsNullOrEmpty(orderID))
            {
                lstWhere.Add(" O.STATUS = 'PartPicked' OR O.STATUS = 'Picked' OR O.STATUS = 'PartShipped' ORDER BY O.ORDER_ID DESC ");
            }
            else
            {
                lstWhere.Add(" O.ORDER_ID = '" + EscapeSql(orderID) + "' AND (O.STATUS = 'PartPicked' OR O.STATUS = 'Picked' OR O.STATUS = 'PartShipped') ORDER BY O.ORDER_ID DESC ");
            }
            DataSet ds = ordersDA.GetOrdersByQueryList(lstWhere, queryBase, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 获取所有有效的波次
        /// </summary>
        /// <param name="waveID">波次ID</param>
        /// <param name="where">查询条件</param>
        /// <returns>波次信息</returns>
        public DataSet GetWaveByQueryListPickInfo(string waveID, string where)
        {
            //条件集合
            WaveQueryEntity queryBase = new WaveQueryEntity();
            queryBase.IsGetAll = true;

            List<string> lstWhere = new List<string>();
            // The wave ID filter is optional and is applied independently of the status filter
            // below.
            if (!string.IsNullOrEmpty(waveID))
            {
                lstWhere.Add(" WAVE_ID = '" + EscapeSql(waveID) + "'");
            }

            // Without a caller condition, the default allocated-wave statuses apply. A non-empty
            // where replaces that default entirely, so the caller's text must then supply any
            // status limits and ordering itself.
            if (string.IsNullOrEmpty(where))
            {
                lstWhere.Add(" (STATUS = 'PartAllocated' OR STATUS = 'Allocated' OR STATUS = 'PartPicked' OR STATUS = 'PartShipped') ORDER BY WAVE_ID DESC ");
            }
            else
            {
                lstWhere.Add(where);
            }

            // Unlike the order queries, the wave query takes no PubParasInfo.
            DataSet ds = waveDA.GetWaveByQueryList(lstWhere, queryBase, dataBaseID[0]);
            return ds;
        }


        /// <summary>
        /// 获取所有有效的波次
        /// </summary>
        /// <param name="waveID">波次ID</param>
        /// <returns>波次信息</returns>
        public DataSet GetWaveByQueryListShippingInfo(string waveID)
        {
            //条件集合
            WaveQueryEntity queryBase = new WaveQueryEntity();
            queryBase.IsGetAll = true;

            List<string> lstWhere = new List<string>();
            // Waves ready to ship are those in PartPicked, Picked or PartShipped; a given wave ID
            // is ANDed with that status list.
            if (string.IsNullOrEmpty(waveID))
            {
                lstWhere.Add(" STATUS = 'PartPicked' OR STATUS = 'Picked' OR STATUS = 'PartShipped' ORDER BY WAVE_ID DESC ");
            }
            else
            {
                lstWhere.Add(" WAVE_ID = '" + EscapeSql(waveID) + "' AND (STATUS = 'PartPicked' OR STATUS = 'Picked' OR STATUS = 'PartShipped') ORDER BY WAVE_ID DESC ");
            }

            DataSet ds = waveDA.GetWaveByQueryList(lstWhere, queryBase, dataBaseID[0]);
            return ds;
        }
        /// <summary>
        ///  获取波次明细列表
        /// </summary>
        /// <param name="waveID">波次ID</param>
        /// <returns> 波次明细实体列表</returns>
        public List<WaveDetailInfo> GetWaveDetailListByID(string waveID)
        {
            // Passes straight through with whLoginID. BatchPickingByWave and
            // GetRotationRuleByPickInfo read the same wave detail list to find the wave's orders.
            return waveDetailDA.GetWaveDetailListByID(waveID, whLoginID);
        }

       

        /// <summary>
        /// Lists load headers for the shipping screen: loads in New or Loaded status, optionally
        /// narrowed to one LOAD_ID, highest ID first.
        /// </summary>
        public DataSet GetLoadOrdersShippingInfo(string loadID)
        {
            //条件集合
            LoadHeaderQueryEntity queryBase = new LoadHeaderQueryEntity();
            queryBase.IsGetAll = true;

            List<string> lstWhere = new List<string>();
            if (string.IsNullOrEmpty(loadID))
            {
                lstWhere.Add(" STATUS = 'New' OR STATUS = 'Loaded' ORDER BY LOAD_ID DESC ");
            }
            else
            {
                lstWhere.Add(" LOAD_ID = '" + EscapeSql(loadID) + "' AND (STATUS = 'New' OR STATUS = 'Loaded') ORDER BY LOAD_ID DESC ");
            }
            DataSet ds = loadHeaderDA.GetLoadHeaderByQueryList(lstWhere, queryBase, dataBaseID[0], pubParasInfo);
            return ds;
        }
        /// <summary>
        /// 获取所有有效的订单
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <returns>订单信息</returns>
        public DataSet GetPackageShippingInfo(string orderID)
        {
            //条件集合
            OrdersQueryEntity queryBase = new OrdersQueryEntity();
            queryBase.IsGetAll = true;
            queryBase.SortDirection = "DESC";
            queryBase.SortField = "SO.ORDER_ID";
            List<string> lstWhere = new List<string>();
            // Packing offers orders with the same ship-ready statuses as the shipping list:
            // PartPicked, Picked and PartShipped.
            if (string.IsNullOrEmpty(orderID))
            {
                lstWhere.Add("  O.STATUS = 'PartPicked' OR O.STATUS = 'Picked' OR O.STATUS = 'PartShipped' ORDER BY O.ORDER_ID DESC ");
            }
            else
            {
                lstWhere.Add(" O.ORDER_ID = '" + EscapeSql(orderID) + "' AND (O.STATUS = 'PartPicked' OR O.STATUS = 'Picked' OR O.STATUS = 'PartShipped') ORDER BY O.ORDER_ID DESC ");
            }
            DataSet ds = ordersDA.GetOrdersByQueryList(lstWhere, queryBase, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 获取所有有效的波次
        /// </summary>
        /// <param name="waveID">波次ID</param>
        /// <returns>波次信息</returns>
        public DataSet GetPackageWaveInfo(string waveID)
        {
            //条件集合
            WaveQueryEntity queryBase = new WaveQueryEntity();
            queryBase.IsGetAll = true;

            List<string> lstWhere = new List<string>();
            // Waves offered for packing use the ship-ready statuses PartPicked, Picked and
            // PartShipped.
            if (string.IsNullOrEmpty(waveID))
            {
                lstWhere.Add(" STATUS = 'PartPicked' OR STATUS = 'Picked' OR STATUS = 'PartShipped' ORDER BY WAVE_ID DESC ");
            }
            else
            {
                lstWhere.Add(" WAVE_ID = '" + EscapeSql(waveID) + "' AND (STATUS = 'PartPicked' OR STATUS = 'Picked' OR STATUS = 'PartShipped') ORDER BY WAVE_ID DESC ");
            }
            DataSet ds = waveDA.GetWaveByQueryList(lstWhere, queryBase, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 获取订单明细信息根据Lpn的唯一性
        /// </summary>
        /// <param name="lpnID">随订单移动的库存的唯一标识</param>
        /// <returns>拣货信息</returns>
        public List<PickDetailInfo> GetPickDetailListInfoByLpn(string lpnID)
        {
            List<PickDetailInfo> lstPickDetail = new List<PickDetailInfo>();

            // Resolves the LPN to pick detail IDs with dataBaseID[0], then fetches each detail by
            // ID with one query per ID. IDs whose record comes back null are dropped, so the
            // result can be shorter than the ID list, or empty.
            List<string> lstPickDetailid  = pickDetailDA.GetPickDetailIDByLpn(lpnID, dataBaseID[0]);
            for (int i = 0; i < lstPickDetailid.Count; i++)
            {
                PickDetailInfo newPick = new PickDetailInfo();
                newPick = pickDetailDA.GetPickDetailByID(lstPickDetailid[i], whLoginID, pubParasInfo);
                if (newPick != null)
                {
                    lstPickDetail.Add(newPick);
                } 
            }
            return lstPickDetail;
        }

        /// <summary>
        /// LPN直接拣货
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="lpnID">LPNID</param>
        /// <returns>汇流排拣货返回pickdetail</returns>
        public string GeneratePickingByLpn(string orderID,  string lpnID)
        {
            string pickDetailID = string.Empty;
            string alertMessage = string.Empty;
            bool isShipped = false;
            bool isHasData = false;
            bool valiOwnerSkuLot05 = true;
            bool valiOwnerSkuLot09 = true;
            List<OrderDetailInfo> listOrderDetail = new List<OrderDetailInfo>();

            // Both IDs are required; if either is empty, nothing is read or written and an empty
            // string comes back.
            if (!string.IsNullOrEmpty(orderID) && !string.IsNullOrEmpty(lpnID))
            {
                // The LPN's inventory record supplies the owner, SKU, lot and location, the lot
                // attributes compared below, and the quantities that make up the available amount.
                InventoryInfo inventoryInfo = InventoryMgtDA.GetInventoryInfoByLpnID(lpnID, whLoginID);
                if (inventoryInfo != null)
                {
                    // Order lines of the same owner and SKU are fetched in every status up to
                    // Shipped. Shipped lines are therefore seen too, and they can produce the
                    // already-shipped message instead of the not-in-order one.
                    string sqlString = " AND OD.OWNER_ID = '" + EscapeSql(inventoryInfo.OwnerID) + "' AND OD.SKU_ID = '" + EscapeSql(inventoryInfo.SkuID) + "' AND OD.STATUS IN ('New','PartPicked','Picked','PartShipped','Shipped') ";
                    List<OrderDetailInfo> list = orderDetailDA.GetOrderDetailListByOrderID(orderID, sqlString, whLoginID, pubParasInfo);
                    // An order with no line for this owner and SKU fails at once with the
                    // SKU-not-in-order message.
                    if (list.Count == 0)
                    {
                        throw new Exception(PublicMethod.GetInstance().RF_ShowAlertMessage("订单不存在此货品;訂單不存在此貨品;SKU is not exist in this Pick Order", pubParasInfo.UserLanguage));
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Each non-shipped line is matched on LotAttr09 and LotAttr01, ignoring
                        // case, and a blank attribute on the order line accepts any inventory
                        // value. A LotAttr09 mismatch clears valiOwnerSkuLot09, a LotAttr01
                        // mismatch clears valiOwnerSkuLot05, and lines passing both checks are
                        // kept. Example: line LotAttr01 'a' against inventory 'A' matches; line
                        // 'A' against 'B' clears valiOwnerSkuLot05.
                        if (list[i].Status.ToUpper() != "SHIPPED")
                        {
                            if (((!string.IsNullOrEmpty(list[i].LotAttr09) && list[i].LotAttr09.ToUpper() != inventoryInfo.LotAttr09.ToUpper())) || (!string.IsNullOrEmpty(list[i].LotAttr01) && list[i].LotAttr01.ToUpper() != inventoryInfo.LotAttr01.ToUpper()))
                            {
                                if (!string.IsNullOrEmpty(list[i].LotAttr09) && list[i].LotAttr09.ToUpper() != inventoryInfo.LotAttr09.ToUpper())
                                {
                                    valiOwnerSkuLot09 = false;
                                }
                                if (!string.IsNullOrEmpty(list[i].LotAttr01) && list[i].LotAttr01.ToUpper() != inventoryInfo.LotAttr01.ToUpper())
                                {
                                    valiOwnerSkuLot05 = false;
                                }
                            }
                            else
                            {
                                listOrderDetail.Add(list[i]);
                                isHasData = true;
                            }
                        }
                        else
                        {
                            // A shipped line only records that the order has already shipped this
                            // SKU.
                            isShipped = true;
                        }
                    }

                    if (list == null || list.Count == 0)
                    {
                        isHasData = true;
                    }
                    list.Clear();
                    // When no line matched, the cleared flags build the message, with the
                    // LotAttr01 text first and the LotAttr09 text appended, and it is thrown. If
                    // no flag was cleared, every line was shipped, and the method goes on to the
                    // shipped check.
                    if (!isHasData)
                    {
                        if (!valiOwnerSkuLot05)
                        {
                            alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("[版本号不正确];[版本號不正確];LotAttr01 is not match", pubParasInfo.UserLanguage);
                        }
                        if (!valiOwnerSkuLot09)
                        {
                            alertMessage += PublicMethod.GetInstance().RF_ShowAlertMessage("[货品属性不正确];[貨品屬性不正確];LotAttr09 is not match", pubParasInfo.UserLanguage);
                        }
                        if (!string.IsNullOrEmpty(alertMessage))
                        {
                            throw new Exception(alertMessage);
                        }
                    }

                    // Reached when no open line matched and at least one line is shipped: the LPN
                    // is reported as already shipped.
                    if ((listOrderDetail == null || listOrderDetail.Count == 0)&& isShipped)
                    {
                        alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("LPN已发货;LPN已發貨;LPN is already Shipped", pubParasInfo.UserLanguage);
                        throw new Exception(alertMessage);
                    }
                    // OutboundMgtBLL performs the allocation and the pick confirmation with the
                    // same user parameters.
                    OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL(pubParasInfo);
                    if (listOrderDetail != null && listOrderDetail.Count > 0)
                    {
                        // Free quantity on the LPN is Qty minus allocated, archive, expected,
                        // pending move-in and picked quantities. Example: Qty 100, AllocatedQty
                        // 20, PickedQty 30 and the others 0 gives 50. Zero or below fails with the
                        // available-quantity-is-0 message.
                        decimal availableQty = inventoryInfo.Qty - inventoryInfo.AllocatedQty - inventoryInfo.ArchiveQty - inventoryInfo.ExpectedQty - inventoryInfo.PendingMoveIn - inventoryInfo.PickedQty;
                        
                        if (availableQty <= 0)
                        {
                            throw new Exception(PublicMethod.GetInstance().RF_ShowAlertMessage("LPN库存记录可用数量为0;LPN庫存記錄可用數量爲0;LPN inventory available quantity is 0", pubParasInfo.UserLanguage));
                        }
                        // Spreads the free quantity over the matched lines in the order they were
                        // returned, and stops once it reaches zero.
                        for (int i = 0; i < listOrderDetail.Count; i++)
                        {
                            if (availableQty == 0)
                            {
                                break;
                            }
                            // A line in Picked status is passed over unless it is the last matched
                            // line. The last line always takes part, so leftover quantity has
                            // somewhere to go.
                            if (i == listOrderDetail.Count - 1 || (i < listOrderDetail.Count - 1 && listOrderDetail[i].Status.ToUpper() != "PICKED"))
                            {
                                PickDetailInfo pickDetailinfo = new PickDetailInfo();
                                pickDetailinfo.Lot = inventoryInfo.Lot;
                                pickDetailinfo.Loc = inventoryInfo.Loc;
                                pickDetailinfo.LpnID = inventoryInfo.LpnID;
                                pickDetailinfo.OrderID = listOrderDetail[i].OrderID;
                                pickDetailinfo.OrderLineID = listOrderDetail[i].LineID;
                                pickDetailinfo.OwnerID = listOrderDetail[i].OwnerID;
                                pickDetailinfo.PackID = listOrderDetail[i].PackID;
                                pickDetailinfo.SkuID = listOrderDetail[i].SkuID;
                                pickDetailinfo.Status = "New";
                                pickDetailinfo.UomID = listOrderDetail[i].UomID;
                                pickDetailinfo.CaseID = "";
                                pickDetailinfo.AltSkuID = "";
                                pickDetailinfo.DropID = "";
                                pickDetailinfo.UomQty = 0;
                                pickDetailinfo.MovedQty = 0;
                                pickDetailinfo.UpdateSource = "";
                                pickDetailinfo.PickMethod = "";
                                pickDetailinfo.WaveID = "";
                                pickDetailinfo.FreightCharges = 0;
                                pickDetailinfo.IsClosed = "";
                                pickDetailinfo.QcStatus = "";
                                pickDetailinfo.CreatedBy = pubParasInfo.UserID;
                                pickDetailinfo.UpdatedBy = pubParasInfo.UserID;
                                pickDetailinfo.EffectiveDate = System.DateTime.Now;
                                pickDetailinfo.Qty = inventoryInfo.Qty;
                                // A line's open amount is OriginalQty minus PickedQty. If it
                                // covers the free quantity, the line takes all of it. Otherwise a
                                // middle line takes just its open amount, and the last line takes
                                // everything left, even above its open amount. Example: free 50
                                // with open amounts 30 then 15: the first line gets 30, leaving
                                // 20, and the last line gets 20.
                                if (listOrderDetail[i].OriginalQty - listOrderDetail[i].PickedQty >= availableQty)
                                {
                                    pickDetailinfo.Qty = availableQty;
                                    availableQty = 0;
                                }
                                else
                                {
                                    if (i == listOrderDetail.Count - 1)
                                    {
                                        pickDetailinfo.Qty = availableQty;
                                        availableQty = 0;
                                    }
                                    else
                                    {
                                        pickDetailinfo.Qty = listOrderDetail[i].OriginalQty - listOrderDetail[i].PickedQty;
                                        availableQty -= pickDetailinfo.Qty;
                                    }
                                }
                                // A middle line with nothing open gets quantity 0 and is skipped,
                                // so no empty pick detail is allocated and the free amount passes
                                // unchanged to the next line.
                                if (pickDetailinfo.Qty > Decimal.Zero)
                                {
                                    // Each slice is allocated manually against this LPN's lot and
                                    // location, then confirmed to location PickTo. pickDetailID
                                    // keeps only the latest confirm result, so with several slices
                                    // only the last one is returned.
                                    string allocatedID = OutboundMgtBLL.ManualAllocate(new List<PickDetailInfo>() { pickDetailinfo });
                                    if (!string.IsNullOrEmpty(allocatedID))
                                    {
                                        pickDetailID = OutboundMgtBLL.ConfirmPicked(new List<string>() { allocatedID }, new List<string>() { "PickTo" }, pubParasInfo.UserID);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An LPN with no inventory record fails with the inventory-not-found message.
                    throw new Exception(PublicMethod.GetInstance().RF_ShowAlertMessage("未找到相对应库存;未找到相對應庫存;Inventory is not exist", pubParasInfo.UserLanguage));
                }
            }
            return pickDetailID;
        }
        /// <summary>
        ///获取订单明细信息 - 根据具体的订单和具体的货位 - 分组
        /// </summary>
        /// <param name="orderIDS">订单ID集合</param>
        ///<param name="rfPickInfo">拣货调整实体</param>
        /// <returns>拣货RF实体</returns>
        public RFPickDetailInfo GetPickDetailInfoOrderByLoc(List<String> orderIDS, RFPickDetailInfo rfPickInfo)
        {
            // Only pick details still in New status are candidates for the next pick suggestion.
            string strWhere = " WHERE PD.STATUS = 'New' ";
            string orderID = string.Empty;
            // Builds a quoted, comma-separated IN list and trims the trailing comma, so A and B
            // become 'A','B'. orderIDS must hold at least one ID: an empty list gives Substring a
            // length of -1, which throws ArgumentOutOfRangeException.
            for (int i = 0; i < orderIDS.Count; i++)
            {
                orderID += "'" + EscapeSql(orderIDS[i]) + "'" + ",";
            }
            orderID = orderID.Substring(0, orderID.Length - 1);
            strWhere += " AND PD.ORDER_ID IN (" + orderID + ")";
            // Owner, SKU, location, external lot and LotAttr05 narrow the search only when the RF
            // record has a value for them; empty fields leave that filter out.
            if (!string.IsNullOrEmpty(rfPickInfo.OwnerID))
            {
                strWhere += " AND PD.OWNER_ID = '" + EscapeSql(rfPickInfo.OwnerID) + "'";
            }
            if (!string.IsNullOrEmpty(rfPickInfo.SkuID))
            {
                strWhere += " AND PD.SKU_ID = '" + EscapeSql(rfPickInfo.SkuID) + "'";
            }
            if (!string.IsNullOrEmpty(rfPickInfo.Loc))
            {
                strWhere += " AND PD.LOC = '" + EscapeSql(rfPickInfo.Loc) + "'";
            }
            if (!string.IsNullOrEmpty(rfPickInfo.LotExternalLot))
            {
                strWhere += " AND LA.EXTERNAL_LOT = '" + EscapeSql(rfPickInfo.LotExternalLot) + "'";
            }
            if (!string.IsNullOrEmpty(rfPickInfo.LotAttr05))
            {
                strWhere += " AND LA.LOT_ATTR05 = '" + EscapeSql(rfPickInfo.LotAttr05) + "'";
            }
            // Results are ordered by SEQ_NO, then LOC. UpdatePickSeqNoByLoc raises SEQ_NO for
            // every New detail at one location, which can push that location behind others in this
            // order.
            strWhere+=" ORDER BY PD.SEQ_NO,PD.LOC";
            // A single pick detail, or null, comes back for the condition; the RF record copies
            // its IDs, quantity, location, lot, pack and UOM.
            PickDetailInfo pickdetail = pickDetailDA.GetPickDetailByWhere(strWhere, whLoginID, pubParasInfo);
            RFPickDetailInfo rfPickDetailInfo = new RFPickDetailInfo();
            if (pickdetail != null)
            {
                rfPickDetailInfo.PickDetailID = pickdetail.PickDetailID;
                rfPickDetailInfo.OrderID = pickdetail.OrderID;
                rfPickDetailInfo.OrderLineID = pickdetail.OrderLineID;
                rfPickDetailInfo.OwnerID = pickdetail.OwnerID;
                rfPickDetailInfo.SkuID = pickdetail.SkuID;
                rfPickDetailInfo.Qty = pickdetail.Qty;
                rfPickDetailInfo.Loc = pickdetail.Loc;
                rfPickDetailInfo.Lot = pickdetail.Lot;
                rfPickDetailInfo.PackID = pickdetail.PackID;
                rfPickDetailInfo.UomID = pickdetail.UomID;

                rfPickDetailInfo.Qty = pickdetail.Qty;
                // Adds external lot, LotAttr01 and LotAttr05 from the lot attribute record; a
                // missing record leaves those fields unset.
                LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(pickdetail.Lot, whLoginID);
                if (lotAttributeInfo != null)
                {
                    rfPickDetailInfo.LotExternalLot = lotAttributeInfo.ExternalLot;
                    rfPickDetailInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                    rfPickDetailInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
                }
                return rfPickDetailInfo;
            }
            else
            {
                // Null tells the caller that no New pick detail remains for these orders and
                // filters.
                return null ;
            }
        }

        /// <summary>
        ///获取订单明细信息 - 根据具体的订单和具体的货位
        /// </summary>
        /// <param name="orderIDS">订单ID集合</param>
        /// <param name="lpnID">lpnID</param>
        /// <param name="loc">loc</param>
        /// <returns>拣货RF实体</returns>
        public List<RFPickDetailInfo> GetPickDetailListInfoByOrderIDAndLpn(List<String> orderIDS, string lpnID, string loc,string checkPalletPick)
        {
            List<RFPickDetailInfo> lstPickDetail = new List<RFPickDetailInfo>();

            string strWhere = string.Empty;
            string pickMethod = string.Empty;
            decimal qty = 0;
            decimal invQty = 0;
            decimal allocatedQty = 0;
            decimal availableQty = 0;
            string orderID = string.Empty;
            for (int i = 0; i < orderIDS.Count; i++)
            {
                orderID += "'" + EscapeSql(orderIDS[i]) + "'" + ",";
            }
            orderID = orderID.Substring(0, orderID.Length - 1);
            // Selects the New pick details of the given orders that sit on this LPN at this
            // location; the IN list needs at least one order ID for the same reason as above.
            strWhere = " WHERE PD.STATUS = 'New' AND PD.ORDER_ID IN (" + orderID + ") AND PD.LPN_ID = '" + EscapeSql(lpnID) + "' AND PD.LOC = '" + EscapeSql(loc) + "'";
            List<PickDetailInfo> list = pickDetailDA.GetPickDetailsByWhere(strWhere, whLoginID, pubParasInfo);
            foreach (PickDetailInfo pickDetailInfo in list)
            {
               qty+= pickDetailInfo.Qty;
            }
            // If the selected details add up to zero quantity, the result is an empty list.
            if (qty > 0)
            {
                // With checkPalletPick "Y", the method decides whether the whole LPN can be picked
                // as one pallet. With any other value, pickMethod stays an empty string, which
                // GeneratePickingByPickDetails handles like "N" (quantity picking).
                if (checkPalletPick == "Y")
                {
                    string sql_loc = string.Empty;
                    // Totals the LPN's inventory rows: invQty is on-hand quantity and allocatedQty
                    // is allocated quantity. availableQty adds up picked, pick-in-process,
                    // expected, pending move-in and archive quantities. sql_loc takes the location
                    // of the first row.
                    List<InvLotLocLpnInfo> listInvLotLocLpn = invLotLocLpnDA.GetInvLotLocLpnByLpn(lpnID, whLoginID);
                    foreach (InvLotLocLpnInfo invLotLocLpnInfo in listInvLotLocLpn)
                    {
                        sql_loc = listInvLotLocLpn[0].Loc;
                        invQty += invLotLocLpnInfo.Qty;
                        allocatedQty += invLotLocLpnInfo.AllocatedQty;
                        availableQty += (invLotLocLpnInfo.PickedQty + invLotLocLpnInfo.PickinprocessQty + invLotLocLpnInfo.ExpectedQty + invLotLocLpnInfo.PendingMoveIn + invLotLocLpnInfo.ArchiveQty);
                    }
                    // Pallet pick "Y" requires four things: the LPN is fully allocated, the New
                    // pick details cover all of it, none of the other quantities is in use, and
                    // the LPN's location equals the scanned one, ignoring case. Example: rows of
                    // 40 and 60, both allocated, details totalling 100 and nothing else held at
                    // the same location give "Y"; details totalling 90 give "N".
                    if (qty > 0 && invQty == allocatedQty && qty == invQty && availableQty == 0 && sql_loc.ToUpper()==loc.ToUpper())
                    {
                        pickMethod = "Y";
                    }
                    else
                    {
                        pickMethod = "N";
                    }
                }
                // Each selected detail becomes one RF record carrying pickMethod and the full set
                // of lot attributes, dates and vendor from its lot.
                foreach (PickDetailInfo pickDetailInfo in list)
                {
                    RFPickDetailInfo rfPickDetailInfo = new RFPickDetailInfo();
                    rfPickDetailInfo.PickDetailID = pickDetailInfo.PickDetailID;
                    rfPickDetailInfo.OwnerID = pickDetailInfo.OwnerID;
                    rfPickDetailInfo.SkuID = pickDetailInfo.SkuID;
                    rfPickDetailInfo.SkuDescr = pickDetailInfo.SkuDescr;
                    rfPickDetailInfo.Qty = pickDetailInfo.Qty;
                    rfPickDetailInfo.MovedQty = pickDetailInfo.MovedQty;
                    rfPickDetailInfo.PickMethod = pickMethod;
                    LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(pickDetailInfo.Lot, whLoginID);
                    if (lotAttributeInfo != null)
                    {
                        rfPickDetailInfo.LotExternalLot = lotAttributeInfo.ExternalLot;
                        rfPickDetailInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                        rfPickDetailInfo.LotAttr02 = lotAttributeInfo.LotAttr02;
                        rfPickDetailInfo.LotAttr03 = lotAttributeInfo.LotAttr03;
                        rfPickDetailInfo.LotAttr04 = lotAttributeInfo.LotAttr04;
                        rfPickDetailInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
                        rfPickDetailInfo.LotAttr06 = lotAttributeInfo.LotAttr06;
                        rfPickDetailInfo.LotAttr07 = lotAttributeInfo.LotAttr07;
                        rfPickDetailInfo.LotAttr08 = lotAttributeInfo.LotAttr08;
                        rfPickDetailInfo.LotAttr09 = lotAttributeInfo.LotAttr09;
                        rfPickDetailInfo.LotAttr10 = lotAttributeInfo.LotAttr10;
                        rfPickDetailInfo.LotProduceDate = lotAttributeInfo.ProduceDate;
                        rfPickDetailInfo.LotExpiryDate = lotAttributeInfo.ExpiryDate;
                        rfPickDetailInfo.LotVendorID = lotAttributeInfo.VendorID;
                    }
                    lstPickDetail.Add(rfPickDetailInfo);
                }
            }
            return lstPickDetail;
        }

        /// <summary>
        /// 更新拣货明细序号根据货位
        /// </summary>
        /// <param name="orderIDS">订单ID集合</param>
        ///<param name="loc">loc</param>
        /// <returns>更新条数</returns>
        public string UpdatePickSeqNoByLoc(List<String> orderIDS, string loc)
        {
            int result = 0;
            string orderID = string.Empty;
            for (int i = 0; i < orderIDS.Count; i++)
            {
                orderID += "'" + EscapeSql(orderIDS[i]) + "'" + ",";
            }
            orderID = orderID.Substring(0, orderID.Length - 1);
            // Targets the New pick details of the given orders at one location; the ID list needs
            // at least one entry.
            string sqlString = " WHERE PD.STATUS = 'New' AND PD.ORDER_ID IN (" + orderID + ") AND PD.LOC = '" + EscapeSql(loc) + "' ORDER BY PD.SEQ_NO,PD.LOC";
            List<PickDetailInfo> list = pickDetailDA.GetPickDetailsByWhere(sqlString, whLoginID, pubParasInfo);
            if (list != null && list.Count > 0)
            {
                // A connection and a transaction are opened here; the per-row updates below are
                // called with whLoginID only.
                DataBase db = new DataBase();
                DbConnection conn = db.connection;
                conn.Open();
                DbTransaction tran = conn.BeginTransaction();
                try
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Each detail's SEQ_NO goes up by one, so SEQ_NO 1 and 3 become 2 and 4
                        // and their order relative to each other holds.
                        list[i].SeqNo = list[i].SeqNo + 1;
                        result += pickDetailDA.UpdatePickDetail(list[i], whLoginID);
                    }
                    tran.Commit();
                }
                catch
                {
                    // On any exception the transaction is rolled back and the error is not
                    // rethrown; the method returns whatever count had been added up before the
                    // failure.
                    tran.Rollback();
                }
                finally
                {
                    conn.Close();
                }
            }
            // Returns the number of updated rows as text, or "0" when no detail matched.
            return result.ToString();
        }

        /// <summary>
        /// 拣货根据拣货明细
        /// </summary>
        /// <param name="rfPickDetailInfos">拣货明细集合</param>
        /// <returns>拣货信息</returns>
        public string GeneratePickingByPickDetails(List<RFPickDetailInfo> rfPickDetailInfos)
        {
            List<string> lstPickDetailIDS = new List<string>();
            List<string> lstToloc = new List<string>(); 
            List<PickDetailInfo> pickdetailInfos = new List<PickDetailInfo>();
            string pickDetailID = string.Empty;
            int result = 0;
            int i = 0;
            string PickMethod = string.Empty;
            string toloc = string.Empty;

            decimal qty = 0;
            decimal movedQty = 0;
            if (rfPickDetailInfos != null && rfPickDetailInfos.Count > 0)
            {
                // The first record's PickMethod, ToLoc and Qty govern the whole batch. Qty is the
                // total quantity scanned, not the first detail's share.
                PickMethod = rfPickDetailInfos[0].PickMethod;
                toloc = rfPickDetailInfos[0].ToLoc;
                qty = rfPickDetailInfos[0].Qty;
                for (i = 0; i < rfPickDetailInfos.Count; i++)
                {
                    // Each detail is reloaded, so its current status and MovedQty are used rather
                    // than what the screen showed.
                    PickDetailInfo pickdetailInfo = pickDetailDA.GetPickDetailByID(rfPickDetailInfos[i].PickDetailID, whLoginID, pubParasInfo);
                    // A detail no longer in New aborts a pallet pick, since the pallet must be
                    // taken complete; in quantity mode it is simply skipped.
                    if (pickdetailInfo.Status != "New")
                    {
                        if (PickMethod == "Y")
                        {
                            throw new Exception("分配明细发生变化，拣货失败");
                        }
                        continue;
                    }
                    // Pallet mode confirms every New detail whole; lstToloc grows in step with
                    // lstPickDetailIDS, one destination per ID.
                    if (PickMethod == "Y")
                    {
                        lstPickDetailIDS.Add(rfPickDetailInfos[i].PickDetailID);
                        // The destination is the batch ToLoc if given, else the detail's own
                        // ToLoc, else the fixed PickTo location.
                        if (!string.IsNullOrEmpty(toloc))
                        {
                            lstToloc.Add(toloc);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(pickdetailInfo.ToLoc))
                            {
                                pickdetailInfo.ToLoc = "PickTo";
                            }
                            lstToloc.Add(pickdetailInfo.ToLoc);
                        }
                       
                    }
                    else
                    {
                        // In quantity mode, projectQty is the scanned quantity still to place and
                        // AllocationQty is what the detail still has open. Example: scanned 15
                        // against details open 10 and 8: the first takes 10 (moved 10), and the
                        // second takes 5 and stays partial at MovedQty 5 of 8.
                        decimal projectQty = qty - movedQty;
                        decimal AllocationQty = pickdetailInfo.Qty - pickdetailInfo.MovedQty;
                        if (projectQty >= AllocationQty)
                        {
                            movedQty += AllocationQty;
                            pickdetailInfo.MovedQty += AllocationQty;
                            pickdetailInfos.Add(pickdetailInfo);
                        }
                        else
                        {
                            pickdetailInfo.MovedQty += projectQty;
                            pickdetailInfos.Add(pickdetailInfo);
                            movedQty += projectQty;
                        }
                        // Only a detail whose MovedQty reaches its Qty is queued for pick
                        // confirmation; partial ones are only saved below.
                        if (pickdetailInfo.Qty == pickdetailInfo.MovedQty)
                        {
                            lstPickDetailIDS.Add(rfPickDetailInfos[i].PickDetailID);
                            if (!string.IsNullOrEmpty(toloc))
                            {
                                lstToloc.Add(toloc);
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(pickdetailInfo.ToLoc))
                                {
                                    pickdetailInfo.ToLoc = "PickTo";
                                }
                                lstToloc.Add(pickdetailInfo.ToLoc);
                            }
                        }
                        // Stops as soon as the scanned quantity is fully placed.
                        if (movedQty == qty)
                        {
                            break;
                        }
                    }
                }
                if (PickMethod != "Y")
                {
                    // If the details ran out before the scanned quantity was placed, the pick
                    // fails. Example: scanned 20 against 18 open gives moved 18, not 20, and the
                    // method throws before anything is saved.
                    if (movedQty != qty)
                    {
                        throw new Exception("拣货失败：拣货数量大于分配数量");
                    }
                }
            }
            OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL(pubParasInfo);
            if (PickMethod != "Y")
            {
               // Every touched detail is saved. A fully moved one has MovedQty reset to 0 because
               // it is confirmed next; a partial one keeps its running MovedQty for the next scan.
               for (i = 0; i < pickdetailInfos.Count; i++ )
               {
                   if (pickdetailInfos[i].Qty == pickdetailInfos[i].MovedQty)
                   {
                       pickdetailInfos[i].MovedQty = 0;
                   }
                    result += pickDetailDA.UpdatePickDetail(pickdetailInfos[i], whLoginID);
               }
            }
            // Returns the ConfirmPicked result when any detail was completed. Otherwise it returns
            // the count of saved rows as text, for example "1" after a partial scan or "0" for an
            // empty list.
            if (lstPickDetailIDS.Count > 0)
            {
                pickDetailID = OutboundMgtBLL.ConfirmPicked(lstPickDetailIDS, lstToloc, pubParasInfo.UserID);
                return pickDetailID;
            }
            return result.ToString();
        }

        /// <summary>
        /// 拣货根据拣货明细
        /// </summary>
        /// <param name="rfPickDetailInfo">拣货明细</param>
        /// <returns>拣货信息</returns>
        public string GeneratePickingByPickDetail(RFPickDetailInfo rfPickDetailInfo)
        {
            string pickdetailID = string.Empty;
            string alertMessage = string.Empty;
            string lpnid = string.Empty;
            string lot = string.Empty;
            List<string> lstPickDetailID = new List<string>();
            List<string> lstLoc = new List<string>();
            string orderID = rfPickDetailInfo.OrderID;
            OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL(pubParasInfo);
            // Looks for a pick detail of this order whose lot carries the scanned LotAttr05; if
            // one is found, that exact unit is already allocated to the order.
            string strWhere = " WHERE LA.LOT_ATTR05 = '" + EscapeSql(rfPickDetailInfo.LotAttr05) + "' AND PD.ORDER_ID = '" + EscapeSql(orderID) + "'";
            PickDetailInfo pickDetailInfo = pickDetailDA.GetPickDetailByWhere(strWhere, whLoginID, pubParasInfo);
            if (pickDetailInfo != null)
            {
                // The found detail must still be New and lie at the scanned location (case
                // ignored), and its lot must match the suggested SKU and external lot; each
                // failure throws its own message. Without a lot attribute record, the SKU and
                // external-lot checks are skipped.
                if (pickDetailInfo.Status != "New")
                {
                    throw new Exception("拣货失败：序列号货品已经拣货");
                }
                else if (pickDetailInfo.Loc.ToUpper() != rfPickDetailInfo.Loc.ToUpper())
                {
                    throw new Exception("拣货失败：拣货货位和序列号所在货位不一致");
                }
                else
                {
                    LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(pickDetailInfo.Lot, whLoginID);
                    if (lotAttributeInfo != null)
                    {
                        if (lotAttributeInfo.SkuID != rfPickDetailInfo.SkuID)
                        {
                            throw new Exception("拣货失败：序列号所属货品和建议不一致");
                        }
                        if(lotAttributeInfo.ExternalLot.ToUpper()!=rfPickDetailInfo.LotExternalLot.ToUpper())
                        {
                             throw new Exception("拣货失败：序列号所属货品批号和建议不一致");
                        }
                    }
                }
                // The matched detail is queued for confirmation to its ToLoc or PickTo.
                // pickdetailID is set to the marker "Y", which selects the confirm path at the
                // end.
                lstPickDetailID.Add(pickDetailInfo.PickDetailID);
                if (string.IsNullOrEmpty(pickDetailInfo.ToLoc))
                {
                    pickDetailInfo.ToLoc = "PickTo";
                }
                lstLoc.Add(pickDetailInfo.ToLoc);
                pickdetailID = "Y";
            }
            else
            {  
                List<InvLotLocLpnInfo> lstInvLotLocLpn = new List<InvLotLocLpnInfo>();
                //查询相同批次可用数量
                ReceiptLotInfo receiptLot = new ReceiptLotInfo();
                receiptLot.LotAttr05 = rfPickDetailInfo.LotAttr05;
                receiptLot.ExternalLot = rfPickDetailInfo.LotExternalLot;
                // The scanned unit is not allocated to this order, so inventory rows with the same
                // LotAttr05 and external lot for this owner and SKU are fetched to find where it
                // is.
                lstInvLotLocLpn = invLotLocLpnDA.GetInvLotLocLpnByLotAttribute(receiptLot, rfPickDetailInfo.OwnerID, rfPickDetailInfo.SkuID, whLoginID);
                if(lstInvLotLocLpn!=null&&lstInvLotLocLpn.Count>0)
                {
                var availableQty=new decimal(0);
                for (int i = 0;i<lstInvLotLocLpn.Count;i++)
                {
                    // UsedQty adds allocated, picked, pending move-in, pick-in-process, expected
                    // and archive quantities; invQty is what is left free.
                    decimal UsedQty = lstInvLotLocLpn[i].AllocatedQty + lstInvLotLocLpn[i].PickedQty + lstInvLotLocLpn[i].PendingMoveIn + lstInvLotLocLpn[i].PickinprocessQty + lstInvLotLocLpn[i].ExpectedQty + lstInvLotLocLpn[i].ArchiveQty;
                    decimal invQty = lstInvLotLocLpn[i].Qty - UsedQty;
                    // Rows at the scanned location that hold stock add their full Qty to
                    // availableQty. The first of them that is entirely free (Qty equal to its free
                    // quantity) supplies the LPN and lot and ends the search. Example: Qty 1 with
                    // nothing used is chosen; Qty 1 with 1 allocated has 0 free, so it counts
                    // toward availableQty but is not chosen.
                    if (lstInvLotLocLpn[i].Qty > 0 && lstInvLotLocLpn[i].Loc.ToUpper() == rfPickDetailInfo.Loc.ToUpper())
                    {
                                availableQty += lstInvLotLocLpn[i].Qty;
                              if (lstInvLotLocLpn[i].Qty == invQty)
                              {
                                  lpnid = lstInvLotLocLpn[i].LpnID;
                                  lot = lstInvLotLocLpn[i].Lot;
                                  break;
                              }
                    }
                }
                // Stock exists at the location but none of it is free, so the unit is held by
                // another order. A pick detail of a different order with the same LotAttr05,
                // quantity, owner and SKU is looked up to trade lots with.
                if (string.IsNullOrEmpty(lot) && availableQty > 0 )
                {
                    //查询货品属性相同的拣货明细
                    string strWhere_new = " WHERE LA.LOT_ATTR05 = '" + EscapeSql(rfPickDetailInfo.LotAttr05) + "' AND PD.ORDER_ID <> '" + EscapeSql(orderID) + "' AND PD.QTY = " + rfPickDetailInfo.Qty + " AND PD.OWNER_ID = '" + EscapeSql(rfPickDetailInfo.OwnerID) + "' AND PD.SKU_ID = '" + EscapeSql(rfPickDetailInfo.SkuID) + "'";
                    PickDetailInfo pickDetailInfoNew = pickDetailDA.GetPickDetailByWhere(strWhere_new, whLoginID, pubParasInfo);
                    if (pickDetailInfoNew != null)
                    {
                        PreallocatePickDetailInfo preallocatePickDetailInfoold = null;
                        PreallocatePickDetailInfo preallocatePickDetailInfoNew = null;

                        // The other side of the trade is this order's own New detail at the
                        // scanned location for the same external lot, owner and SKU; without one,
                        // the scan fails.
                        string strWhere_old = " WHERE PD.STATUS = 'New' AND LA.EXTERNAL_LOT = '" + EscapeSql(receiptLot.ExternalLot) + "' AND PD.ORDER_ID = '" + EscapeSql(orderID) + "' AND PD.OWNER_ID = '" + EscapeSql(rfPickDetailInfo.OwnerID) + "' AND PD.SKU_ID = '" + EscapeSql(rfPickDetailInfo.SkuID) + "' AND PD.LOC = '" + EscapeSql(rfPickDetailInfo.Loc) + "'";
                        PickDetailInfo pickDetailInfoOld = pickDetailDA.GetPickDetailByWhere(strWhere_old, whLoginID, pubParasInfo);
                        if (pickDetailInfoOld != null)
                        {
                            if (!string.IsNullOrEmpty(pickDetailInfoOld.PreallocatePickDetailID))
                            {
                                preallocatePickDetailInfoold = preallocatePickDetailDA.GetPreallocatePickDetailByID(pickDetailInfoOld.PreallocatePickDetailID, whLoginID);
                            }
                        }
                        else
                        {
                            throw new Exception("未查找到相应拣货明细");
                        }

                        if (!string.IsNullOrEmpty(pickDetailInfoNew.PreallocatePickDetailID))
                        {
                             preallocatePickDetailInfoNew=preallocatePickDetailDA.GetPreallocatePickDetailByID(pickDetailInfoNew.PreallocatePickDetailID,whLoginID);
                        }
                        // Any preallocation records follow the trade. When both exist, each takes
                        // the other pick detail's lot; when only one exists, it takes the opposite
                        // pick detail's lot.
                        if (preallocatePickDetailInfoold != null)
                        {
                            if (preallocatePickDetailInfoNew != null)
                            { 
                                preallocatePickDetailInfoNew.Lot = pickDetailInfoOld.Lot;
                                preallocatePickDetailInfoNew.UpdatedBy = pubParasInfo.UserID;
                                preallocatePickDetailDA.UpdatePreallocatePickDetail(preallocatePickDetailInfoNew, whLoginID);
                                preallocatePickDetailInfoold.Lot = pickDetailInfoNew.Lot;
                                preallocatePickDetailInfoold.UpdatedBy = pubParasInfo.UserID;
                                preallocatePickDetailDA.UpdatePreallocatePickDetail(preallocatePickDetailInfoold, whLoginID);
                            }
                            else
                            {
                                preallocatePickDetailInfoold.Lot = pickDetailInfoNew.Lot;
                                preallocatePickDetailDA.UpdatePreallocatePickDetail(preallocatePickDetailInfoold, whLoginID);
                            }
                        }
                        else
                        {
                            if (preallocatePickDetailInfoNew != null)
                            {
                                preallocatePickDetailInfoNew.Lot = pickDetailInfoOld.Lot;
                                preallocatePickDetailDA.UpdatePreallocatePickDetail(preallocatePickDetailInfoNew, whLoginID);
                            }
                        }
                        // Swaps the lots of the two pick details through a temporary value.
                        // Example: this order's detail on lot L1 and the other order's on L2 end
                        // up on L2 and L1, so this order now holds the lot carrying the scanned
                        // LotAttr05.
                        string lotAttributeID = pickDetailInfoNew.Lot;
                        pickDetailInfoNew.Lot = pickDetailInfoOld.Lot;
                        pickDetailInfoNew.UpdatedBy = pubParasInfo.UserID;
                        pickDetailDA.UpdatePickDetail(pickDetailInfoNew,whLoginID);
                        pickDetailInfoOld.Lot = lotAttributeID;
                        pickDetailInfoOld.UpdatedBy = pubParasInfo.UserID;
                        pickDetailDA.UpdatePickDetail(pickDetailInfoOld,whLoginID);
                        pickdetailID = "Y";
                        // This order's detail, now on the scanned lot, is queued for confirmation
                        // under the "Y" marker.
                        lstPickDetailID.Add(pickDetailInfoOld.PickDetailID);

                        if (string.IsNullOrEmpty(pickDetailInfoOld.ToLoc))
                        {
                            pickDetailInfoOld.ToLoc = "PickTo";
                        }
                        lstLoc.Add(pickDetailInfoOld.ToLoc);
                    }
                    else
                    {
                        throw new Exception("扫描序列号有误，未找到合适库存！");
                    }
                }
                else
                { 
                    // At this point either a fully free row was found or there was no stock at the
                    // location; without a lot, the scan fails.
                    if (string.IsNullOrEmpty(lot))
                    {
                        throw new Exception("扫描序列号有误，未找到合适库存！");
                    }
                    //否则按照拣货PD的货位弄明付进行PD修改
                    PickDetailInfo pickDetailInfoby = pickDetailDA.GetPickDetailByID(rfPickDetailInfo.PickDetailID, whLoginID, pubParasInfo);
                    if (pickDetailInfoby == null)
                    {
                        throw new Exception("单据发生变化，拣货失败！");
                    }
                    // If the suggested detail was picked in the meantime, another New detail of
                    // the same order, owner, SKU, location and external lot replaces it.
                    // rfPickDetailInfo is updated so the revert below targets the replacement. If
                    // there is no replacement, that location and SKU are finished.
                    if (pickDetailInfoby.Status != "New")
                    {
                        string loc = rfPickDetailInfo.Loc;
                        string ske = rfPickDetailInfo.SkuID;
                        string strWhere_new = " WHERE PD.STATUS = 'New' AND LA.EXTERNAL_LOT = '" + EscapeSql(receiptLot.ExternalLot) + "' AND PD.ORDER_ID = '" + EscapeSql(orderID) + "' AND PD.OWNER_ID = '" + EscapeSql(rfPickDetailInfo.OwnerID) + "' AND PD.SKU_ID = '" + EscapeSql(rfPickDetailInfo.SkuID) + "' AND PD.LOC = '" + EscapeSql(rfPickDetailInfo.Loc) + "'";
                        PickDetailInfo pickDetailInfoNew = pickDetailDA.GetPickDetailByWhere(strWhere_new, whLoginID, pubParasInfo);
                        if (pickDetailInfoNew == null)
                        {
                            throw new Exception("货位:" + loc + ",货品：" + ske + "已拣货完毕！");
                        }
                        else
                        {
                            rfPickDetailInfo.PickDetailID = pickDetailInfoNew.PickDetailID;
                            rfPickDetailInfo.OrderLineID = pickDetailInfoNew.OrderLineID;
                        }
                    }
                }
                }
                else
                {
                    throw new Exception("扫描序列号有误，未找到合适库存！");
                }
            }

            // The "Y" marker means an allocated detail was matched or traded and only needs
            // confirming; the return value then becomes the ConfirmPicked result.
            if (pickdetailID == "Y")
            {
                if (lstPickDetailID.Count > 0)
                {
                    pickdetailID = OutboundMgtBLL.ConfirmPicked(lstPickDetailID, lstLoc, pubParasInfo.UserID);
                }
            }
            else
            {
                //撤销分配
                string taskStatus = OutboundMgtBLL.RevertAllocate(new List<string>() { rfPickDetailInfo.PickDetailID },  pubParasInfo.UserID);
                // On the free-stock path the suggested allocation is reverted first. Only if that
                // returns a non-empty status is the order line's preallocation reverted and a new
                // detail built on the free LPN and lot; otherwise the method returns an empty
                // string.
                if (!string.IsNullOrEmpty(taskStatus))
                {
                    OutboundMgtBLL.RevertPreAllocate(orderID, new List<string>() { rfPickDetailInfo.OrderLineID.ToString() }, pubParasInfo.UserID);
                    PickDetailInfo pickDetailInfo_new = new PickDetailInfo();
                    pickDetailInfo_new.Lot = lot;
                    pickDetailInfo_new.Loc = rfPickDetailInfo.Loc;
                    pickDetailInfo_new.LpnID = lpnid;
                    pickDetailInfo_new.OrderID = rfPickDetailInfo.OrderID;
                    pickDetailInfo_new.OrderLineID = rfPickDetailInfo.OrderLineID;
                    pickDetailInfo_new.OwnerID = rfPickDetailInfo.OwnerID;
                    pickDetailInfo_new.PackID = rfPickDetailInfo.PackID;
                    pickDetailInfo_new.SkuID = rfPickDetailInfo.SkuID;
                    pickDetailInfo_new.Status = "New";
                    pickDetailInfo_new.UomID = rfPickDetailInfo.UomID;
                    pickDetailInfo_new.CaseID = "";
                    pickDetailInfo_new.AltSkuID = "";
                    pickDetailInfo_new.DropID = "";
                    pickDetailInfo_new.UomQty = 0;
                    pickDetailInfo_new.MovedQty = 0;
                    pickDetailInfo_new.UpdateSource = "";
                    pickDetailInfo_new.PickMethod = "";
                    pickDetailInfo_new.WaveID = "";
                    pickDetailInfo_new.FreightCharges = 0;
                    pickDetailInfo_new.IsClosed = "";
                    pickDetailInfo_new.QcStatus = "";
                    pickDetailInfo_new.CreatedBy = pubParasInfo.UserID;
                    pickDetailInfo_new.UpdatedBy = pubParasInfo.UserID;
                    pickDetailInfo_new.EffectiveDate = System.DateTime.Now;
                    // The new detail takes the suggested quantity and is allocated manually and
                    // confirmed to PickTo, as in GeneratePickingByLpn. A quantity of zero or less
                    // creates nothing.
                    pickDetailInfo_new.Qty = rfPickDetailInfo.Qty;
                    if (pickDetailInfo_new.Qty > Decimal.Zero)
                    {
                        string pickDetailID = OutboundMgtBLL.ManualAllocate(new List<PickDetailInfo>() { pickDetailInfo_new });
                        if (!string.IsNullOrEmpty(pickDetailID))
                        {
                            pickdetailID = OutboundMgtBLL.ConfirmPicked(new List<string>() { pickDetailID }, new List<string>() { "PickTo" }, pubParasInfo.UserID);
                        }
                    }
                }
            }
            return pickdetailID;
        }

        /// <summary>
        ///获取装车明细信息
        /// </summary>
        /// <param name="orderID">订单ID</param>
        ///<param name="lpnID">LPNID</param>
        ///<param name="loc">loc</param>
        /// <returns>拣货RF实体</returns>
        public List<RFPickDetailInfo> GetLoadDetailListInfoByOrderIDAndLpn(string orderID, string lpnID, string loc, string checkPalletPick)
        {
            List<RFPickDetailInfo> lstPickDetail = new List<RFPickDetailInfo>();

            string strWhere = string.Empty;
            string pickMethod = string.Empty;
            decimal qty = 0;
            decimal invQty = 0;
            decimal allocatedQty = 0;
            decimal availableQty = 0;
            // Loading starts from the Picked details of one order on this LPN whose TO_LOC is the
            // scanned location.
            strWhere = " WHERE PD.STATUS = 'Picked' AND PD.ORDER_ID = '" + EscapeSql(orderID) + "' AND PD.LPN_ID = '" + EscapeSql(lpnID) + "' AND PD.TO_LOC = '" + EscapeSql(loc) + "'";
            List<PickDetailInfo> list = pickDetailDA.GetPickDetailsByWhere(strWhere, whLoginID, pubParasInfo);
            foreach (PickDetailInfo pickDetailInfo in list)
            {
                qty += pickDetailInfo.Qty;
            }
            if (qty > 0)
            {
                // Pallet loading requires the LPN's inventory to be wholly picked (invQty equal to
                // the picked total) and the details to cover it. Allocated, pick-in-process,
                // expected, pending move-in and archive quantities must all be zero, and the
                // location must match. Unlike the pick check, this location comparison is
                // case-sensitive.
                if (checkPalletPick == "Y")
                {
                    string sql_loc = string.Empty;
                    List<InvLotLocLpnInfo> listInvLotLocLpn = invLotLocLpnDA.GetInvLotLocLpnByLpn(lpnID, whLoginID);
                    foreach (InvLotLocLpnInfo invLotLocLpnInfo in listInvLotLocLpn)
                    {
                        sql_loc = listInvLotLocLpn[0].Loc;
                        invQty += invLotLocLpnInfo.Qty;
                        allocatedQty += invLotLocLpnInfo.PickedQty;
                        availableQty += (invLotLocLpnInfo.AllocatedQty + invLotLocLpnInfo.PickinprocessQty + invLotLocLpnInfo.ExpectedQty + invLotLocLpnInfo.PendingMoveIn + invLotLocLpnInfo.ArchiveQty);
                    }
                    if (qty > 0 && invQty == allocatedQty && qty == invQty && availableQty == 0 && sql_loc == loc)
                    {
                        pickMethod = "Y";
                    }
                    else
                    {
                        pickMethod = "N";
                    }
                }
                // Returns one record per detail, with its status and only the external lot and
                // LotAttr01 from its lot.
                foreach (PickDetailInfo pickDetailInfo in list)
                {
                    RFPickDetailInfo rfPickDetailInfo = new RFPickDetailInfo();
                    rfPickDetailInfo.PickDetailID = pickDetailInfo.PickDetailID;
                    rfPickDetailInfo.OwnerID = pickDetailInfo.OwnerID;
                    rfPickDetailInfo.SkuID = pickDetailInfo.SkuID;
                    rfPickDetailInfo.SkuDescr = pickDetailInfo.SkuDescr;
                    rfPickDetailInfo.Qty = pickDetailInfo.Qty;
                    rfPickDetailInfo.MovedQty = pickDetailInfo.MovedQty;
                    rfPickDetailInfo.PickMethod = pickMethod;
                    rfPickDetailInfo.Status = pickDetailInfo.Status;
                    LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(pickDetailInfo.Lot, whLoginID);
                    if (lotAttributeInfo != null)
                    {
                        rfPickDetailInfo.LotExternalLot = lotAttributeInfo.ExternalLot;
                        rfPickDetailInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                    }
                    lstPickDetail.Add(rfPickDetailInfo);
                }
            }
            return lstPickDetail;
        }
        /// <summary>
        /// 获取装车明细
        /// </summary>
        /// <param name="loadID">装车单ID</param>
        /// <returns>装车明细列表</returns>
        public List<LoadDetailInfo> GetLoadDetailListByID(string loadID)
        {
            // Passes through with whLoginID. ShippedByLoadID and SaveLoadDetailByPickDetails read
            // the same load detail list.
            return loadDetailDA.GetLoadDetailByID(loadID, whLoginID);
        }
        /// <summary>
        ///获取发货明细信息 - 根据具体的订单和具体的货位
        /// </summary>
        /// <param name="orderIDS">订单ID集合</param>
        /// <param name="selectAll">是否全选</param>
        /// <returns>拣货RF实体</returns>
        public List<RFPickDetailInfo> GetPickDetailListInfoByIDS(List<string> orderIDS, string selectAll)
        {
            List<RFPickDetailInfo> lstRFPickDetailinfo = new List<RFPickDetailInfo>();
            if (orderIDS != null && orderIDS.Count > 0)
            {
                for (int i = 0; i < orderIDS.Count; i++)
                {
                    string strWhere = string.Empty;
                    // With selectAll "Y", every not-yet-shipped detail of the order is listed;
                    // otherwise only details not fully loaded (QTY different from LOAD_QTY). Both
                    // lists are ordered by LPN.
                    if (selectAll == "Y")
                    {
                        strWhere = " WHERE PD.STATUS <> 'Shipped' AND PD.ORDER_ID = '" + EscapeSql(orderIDS[i]) + "' ORDER BY PD.LPN_ID";
                    }
                    else
                    {
                        strWhere = " WHERE PD.STATUS <> 'Shipped' AND PD.QTY <> PD.LOAD_QTY AND PD.ORDER_ID = '" + EscapeSql(orderIDS[i]) + "' ORDER BY PD.LPN_ID";
                    }
                    // The order header is read once per order, and its consignee and company are
                    // copied onto every detail row of that order.
                    OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderIDS[i], whLoginID, pubParasInfo);
                    List<PickDetailInfo> list = pickDetailDA.GetPickDetailsByWhere(strWhere, whLoginID, pubParasInfo);
                    if (list != null && list.Count > 0)
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            RFPickDetailInfo rfPickDetailInfo = new RFPickDetailInfo();
                            rfPickDetailInfo.OrderID = list[j].OrderID;
                            rfPickDetailInfo.PickDetailID = list[j].PickDetailID;
                            rfPickDetailInfo.OwnerID = list[j].OwnerID;
                            rfPickDetailInfo.SkuID = list[j].SkuID;
                            rfPickDetailInfo.SkuDescr = list[j].SkuDescr;
                            rfPickDetailInfo.Qty = list[j].Qty;
                            rfPickDetailInfo.MovedQty = list[j].MovedQty;
                            rfPickDetailInfo.LoadQty = list[j].LoadQty;
                            rfPickDetailInfo.LpnID = list[j].LpnID;
                            rfPickDetailInfo.Loc = list[j].Loc;
                            rfPickDetailInfo.ToLoc = list[j].ToLoc;
                            rfPickDetailInfo.Status = list[j].Status;
                            LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(list[j].Lot, whLoginID);
                            if (lotAttributeInfo != null)
                            {
                                rfPickDetailInfo.LotExternalLot = lotAttributeInfo.ExternalLot;
                                rfPickDetailInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                            }
                            rfPickDetailInfo.CustID = ordersInfo.ConsigneeID;
                            rfPickDetailInfo.CCompany = ordersInfo.CCompany;
                            lstRFPickDetailinfo.Add(rfPickDetailInfo);
                        }
                    }
                }
            }
           return lstRFPickDetailinfo;
        }

        /// <summary>
        /// 保存装车明细
        /// </summary>
        /// <param name="loadID">装车单ID</param>
        /// <param name="rfPickDetailInfos">拣货明细集合</param>
        /// <returns>更新条数</returns>
        public string SaveLoadDetailByPickDetails(string loadID, List<RFPickDetailInfo> rfPickDetailInfos)
        {
            int result = 0;
            string PickMethod = string.Empty;
            decimal loadqty = 0;
            decimal movedQty = 0;
            // The highest existing line number on the load is read before the transaction starts;
            // new load pick details count up from it.
            int lineid = loadPickDetailDA.GetLoadPickDetailMaxLineID(loadID, whLoginID);

            // Every read and write below passes db and tran, so pick detail updates, load pick
            // detail inserts and the load status change commit or roll back together.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                if (rfPickDetailInfos != null && rfPickDetailInfos.Count > 0)
                {
                    // As in picking, the first record's PickMethod and LoadQty govern the batch;
                    // LoadQty is the total quantity scanned for loading.
                    PickMethod = rfPickDetailInfos[0].PickMethod;
                    loadqty = rfPickDetailInfos[0].LoadQty;
                    for (int i = 0; i < rfPickDetailInfos.Count; i++)
                    {
                        PickDetailInfo pickDetailInfo = pickDetailDA.GetPickDetailByID(db, tran, rfPickDetailInfos[i].PickDetailID, whLoginID, pubParasInfo);
                        if (PickMethod == "Y")
                        {
                            // In pallet mode, a detail that already has any quantity loaded fails
                            // the whole load; otherwise its LoadQty grows by the record's Qty.
                            if (pickDetailInfo.LoadQty > 0)
                            {
                                throw new Exception(" 装车失败：LPN已经部分装车");
                            }
                            else
                            {
                                pickDetailInfo.LoadQty = pickDetailInfo.LoadQty + rfPickDetailInfos[i].Qty;
                            }
                        }
                        else
                        {
                            // In quantity mode, fully loaded details are skipped, and each other
                            // detail receives the smaller of its open amount and what is left of
                            // the scanned quantity. Example: scanned 12 against details open 10
                            // and 5: the first loads 10 and the second 2.
                            if (pickDetailInfo.LoadQty != pickDetailInfo.Qty)
                            {
                                decimal projectQty = loadqty - movedQty;
                                decimal AllocationQty = pickDetailInfo.Qty - pickDetailInfo.LoadQty;
                                if (projectQty >= AllocationQty)
                                {
                                    movedQty += AllocationQty;
                                    pickDetailInfo.LoadQty += AllocationQty;
                                }
                                else
                                {
                                    pickDetailInfo.LoadQty += projectQty;
                                    movedQty += projectQty;
                                }
                            }
                            else
                            {
                                //已经装车
                                continue;
                            }
                        }

                        pickDetailInfo.UpdatedBy = pubParasInfo.UserID;
                        pickDetailInfo.UpdatedDate = System.DateTime.Now;
                        // 更新拣货明细
                        result += pickDetailDA.UpdatePickDetail(db, tran, pickDetailInfo, whLoginID);
                        //装车单明细
                        if (pickDetailInfo.Qty == pickDetailInfo.LoadQty)
                        {
                            //Line_ID每次累加10
                            lineid = lineid + 10;
                            // A load pick detail row is written only once a detail is fully
                            // loaded. Line IDs step by 10 from the stored maximum, so with a
                            // maximum of 30 the next rows get 40 and 50. The insert takes the
                            // dataBaseID list rather than whLoginID.
                            LoadPickDetailInfo loadPickdetailInfo = new LoadPickDetailInfo();
                            loadPickdetailInfo.LoadID = loadID;
                            loadPickdetailInfo.LineID = lineid;
                            loadPickdetailInfo.PickDetailID = pickDetailInfo.PickDetailID;
                            loadPickdetailInfo.Status = pickDetailInfo.Status;
                            loadPickdetailInfo.CreatedBy =pubParasInfo.UserID;
                            loadPickdetailInfo.UpdatedBy = pubParasInfo.UserID;
                            loadPickdetailInfo.CreatedDate = System.DateTime.Now;
                            loadPickdetailInfo.UpdatedDate = loadPickdetailInfo.CreatedDate;
                            loadPickDetailDA.InsertLoadPickDetail(db, tran, loadPickdetailInfo,dataBaseID);
                        }
                          // Only an explicit "N" ends the loop early and gets the total check
                          // below; an empty PickMethod runs the quantity branch over all records
                          // without that check.
                          if (PickMethod == "N" && loadqty == movedQty)
                          {
                              break;
                          }
                    }
                    if (PickMethod == "N")
                    {
                        // Throws when the scanned quantity exceeds what the details had open; the
                        // catch below rolls back every change made so far.
                        if (loadqty != movedQty)
                        {
                            throw new Exception("装车失败：装车数量大于拣货数量");
                        }
                    }
                }
                //更新装车单状态为已装车
                int pickdetailCount = 0;
                // Within the same transaction, each order on the load is checked for details whose
                // QTY differs from LOAD_QTY. Only when no such detail is left on any order are the
                // load and its orders set to Loaded.
                List<LoadDetailInfo> listLoad = loadDetailDA.GetLoadDetailByID(db, tran, loadID, whLoginID);
                if (listLoad != null && listLoad.Count > 0)
                {
                     for (int i = 0; i < listLoad.Count; i++ )
                     {
                        string strWhere = " WHERE PD.QTY <> PD.LOAD_QTY AND PD.ORDER_ID = '" + EscapeSql(listLoad[i].OrderID) + "' ORDER BY PD.LPN_ID";
                        List<PickDetailInfo> list = pickDetailDA.GetPickDetailsByWhere(db, tran, strWhere, whLoginID, pubParasInfo);
                        if (list != null && list.Count > 0)
                        {
                            pickdetailCount += list.Count;
                            continue;
                        }
                     }
                     if (pickdetailCount == 0)
                     {
                         loadHeaderDA.UpdateLoadAndOrderStatusByLoadID(db, tran, "Loaded", loadID, pubParasInfo.UserID, whLoginID);
                     }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any failure, including the quantity checks above, is rolled back and handed to
                // CommonErrorHandler.ErrorHandler with the database log type.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Database);
            }
            finally
            {
                conn.Close();
            }
            // An empty string means no pick detail row was updated; otherwise the count of updated
            // rows is returned as text.
            if (result == 0)
            {
                return "";
            }
            return result.ToString();
        }
        /// <summary>
        /// 装车单发货
        /// </summary>
        /// <param name="loadID">装车单ID</param>
        /// <returns>订单明细ID</returns>
        public string ShippedByLoadID(string loadID)
        {
            string task = string.Empty;
            List<string> lstOrderIDS  = new List<string>();
            // Collects the order IDs of the load's details and ships them together; a load without
            // details returns an empty string and is left unchanged.
            List<LoadDetailInfo> listLoad = loadDetailDA.GetLoadDetailByID(loadID, whLoginID);
            if (listLoad != null && listLoad.Count > 0)
            {
                for (int i = 0; i < listLoad.Count; i++)
                {
                    lstOrderIDS.Add(listLoad[i].OrderID);
                }
                task = ShippedByOrderID(lstOrderIDS);
                // Only a non-empty shipping result moves the load and its orders to Shipped, and
                // that status write is made by load ID.
                if (!string.IsNullOrEmpty(task))
                {
                    LoadHeaderInfo loadHeaderInfo = loadHeaderDA.GetLoadHeaderByID(loadID, whLoginID);
                    if (loadHeaderInfo != null)
                    {
                        loadHeaderInfo.Status = "Shipped";
                        loadHeaderInfo.UpdatedBy = pubParasInfo.UserID;
                        loadHeaderInfo.UpdatedDate = System.DateTime.Now;
                        string loadHeaderStatus = loadHeaderDA.UpdateLoadAndOrderStatusByLoadID("Shipped", loadID, pubParasInfo.UserID, whLoginID);
                    }
                }
                
            }
            return task;
            }

        /// <summary>
        /// 发货订单
        /// </summary>
        /// <param name="orderID">订单ID集合</param>
        /// <returns>发货结果</returns>
        public string ShippedByOrderID(List<string> orderID)
        {
            OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL(pubParasInfo);
            // Delegates to OutboundMgtBLL with an empty second argument and the current user;
            // ShippedByLoadID tests the returned text for emptiness.
            return OutboundMgtBLL.ShippedByOrderID(orderID, "", pubParasInfo.UserID);
        }

        /// <summary>
        /// 发货LPN
        /// </summary>
        /// <param name="lpnID">lpnID</param>
        /// <returns>发货结果</returns>
        public string ShippedByLpnID(string lpnID)
        {
            string alertMessage = string.Empty;
            bool validateIsShipped = true;
            // Pick detail IDs on the LPN are resolved with dataBaseID[0], and each one is then
            // reloaded to read its status.
            List<string> lstPickDetailID = pickDetailDA.GetPickDetailIDByLpn(lpnID, dataBaseID[0]);
            if (lstPickDetailID.Count > 0)
            {
                // If every detail is already Shipped, the LPN is reported as shipped. Otherwise
                // the full ID list, shipped ones included, goes to ConfirmShipped.
                for (int i = 0; i < lstPickDetailID.Count; i++)
                {
                    PickDetailInfo pickDetailInfo = pickDetailDA.GetPickDetailByID(lstPickDetailID[i], whLoginID, pubParasInfo);
                    if (pickDetailInfo.Status.ToUpper() != "SHIPPED")
                    {
                        validateIsShipped = false;
                    }
                }
                if (validateIsShipped)
                {
                    alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("LPN已发货;LPN已發貨;LPN is already Shipped", pubParasInfo.UserLanguage);
                    throw new Exception(alertMessage);
                }
                OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL( pubParasInfo);
                return OutboundMgtBLL.ConfirmShipped(lstPickDetailID, "", pubParasInfo.UserID);
            }
            else
            {
                // With no pick detail on the LPN, the inventory record decides the message. No
                // inventory means an invalid LPN, PickedQty 0 means not yet picked, and any picked
                // quantity means the LPN is missing from pick details. This branch always throws.
                InventoryInfo inventoryInfo = InventoryMgtDA.GetInventoryInfoByLpnID(lpnID, whLoginID);
                if (inventoryInfo != null)
                {
                    if (inventoryInfo.PickedQty == 0)
                    {
                        alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("扫描LPN还未拣货;掃描LPN還未揀貨;LPN have not pick", pubParasInfo.UserLanguage);
                    }
                    else
                    {
                        alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("拣货明细无此LPN;揀貨明細無此LPN;LPN is not exist", pubParasInfo.UserLanguage);
                    }
                }
                else
                {
                    alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("扫描LPN有误;掃描LPN有誤;LPN is invalid", pubParasInfo.UserLanguage);
                }
                throw new Exception(alertMessage);
            }
        }


        /// <summary>
        /// 通过波次批量拣货
        /// </summary>
        /// <param name="waveID">波次ID</param>
        /// <param name="lpnID">LPNID</param>
        /// <returns>拣货明细</returns>
        public string BatchPickingByWave(string waveID, string lpnID)
        {
            string pickDetailIDS = string.Empty;
            string alertMessage = string.Empty;
            bool isAnyShippedOrder = false;
            bool isShipped = false;
            bool isAnyPickedOrder = false;
            bool validateOwnerSkuLot05 = true;
            bool validateOwnerSkuLot09 = true;
            List<OrderDetailInfo> listOrderDetail = new List<OrderDetailInfo>();
            if (!string.IsNullOrEmpty(waveID) && !string.IsNullOrEmpty(lpnID))
            {
                InventoryInfo inventoryInfo = InventoryMgtDA.GetInventoryInfoByLpnID(lpnID, whLoginID);
                if (inventoryInfo != null)
                {
                    // Free quantity on the LPN is computed once, as in GeneratePickingByLpn, and
                    // must be above zero before the wave is examined; otherwise the
                    // available-quantity-is-0 message is thrown.
                    decimal availableQty = inventoryInfo.Qty - inventoryInfo.AllocatedQty - inventoryInfo.ArchiveQty - inventoryInfo.ExpectedQty - inventoryInfo.PendingMoveIn - inventoryInfo.PickedQty;
                    if (availableQty > 0)
                    {
                        List<WaveDetailInfo> lstWaveDetail = waveDetailDA.GetWaveDetailListByID(waveID, whLoginID);
                        if (lstWaveDetail != null && lstWaveDetail.Count > 0)
                        {
                            OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL(pubParasInfo);
                            for (int i = 0; i < lstWaveDetail.Count; i++)
                            {
                                // Wave orders whose process status is Shipped are skipped. For the
                                // rest, the order lines of the LPN's owner and SKU are fetched,
                                // shipped lines included.
                                if (lstWaveDetail[i].ProcessStatus.ToUpper() != "SHIPPED")
                                {
                                    string sqlString = " AND OD.OWNER_ID = '" + EscapeSql(inventoryInfo.OwnerID) + "' AND OD.SKU_ID = '" + EscapeSql(inventoryInfo.SkuID) + "' AND OD.STATUS IN ('New','PartPicked','Picked','PartShipped','Shipped') ";
                                    List<OrderDetailInfo> listOrderDetails = orderDetailDA.GetOrderDetailListByOrderID(lstWaveDetail[i].OrderID, sqlString, whLoginID, pubParasInfo);
                                    for (int j = 0; j < listOrderDetails.Count; j++)
                                    {
                                        // Lines are matched on LotAttr09 and LotAttr01 as in
                                        // GeneratePickingByLpn. isShipped is set for every open
                                        // line, matched or not, so it records that the wave has an
                                        // open line for this owner and SKU; isAnyShippedOrder
                                        // marks a shipped line.
                                        if (listOrderDetails[j].Status.ToUpper() != "SHIPPED")
                                        {
                                            if (((!string.IsNullOrEmpty(listOrderDetails[j].LotAttr09) && listOrderDetails[j].LotAttr09.ToUpper() != inventoryInfo.LotAttr09.ToUpper())) || (!string.IsNullOrEmpty(listOrderDetails[j].LotAttr01) && listOrderDetails[j].LotAttr01.ToUpper() != inventoryInfo.LotAttr01.ToUpper()))
                                            {
                                                if (!string.IsNullOrEmpty(listOrderDetails[j].LotAttr09) && listOrderDetails[j].LotAttr09.ToUpper() != inventoryInfo.LotAttr09.ToUpper())
                                                {
                                                    validateOwnerSkuLot09 = false;
                                                }
                                                if (!string.IsNullOrEmpty(listOrderDetails[j].LotAttr01) && listOrderDetails[j].LotAttr01.ToUpper() != inventoryInfo.LotAttr01.ToUpper())
                                                {
                                                    validateOwnerSkuLot05 = false;
                                                }
                                            }
                                            else
                                            {
                                                listOrderDetail.Add(listOrderDetails[j]);
                                                isAnyPickedOrder = true;
                                            }
                                            isShipped = true;
                                        }
                                        else
                                        {
                                            isAnyShippedOrder = true;
                                        }
                                    }
                                    //单独订单处理
                                    if (listOrderDetails == null || listOrderDetails.Count == 0)
                                    {
                                        isAnyPickedOrder = true;
                                    }
                                    listOrderDetails.Clear();
                                }
                            }
                            if (listOrderDetail != null && listOrderDetail.Count > 0)
                            {
                                // Once any line has matched, the shipped flag is cleared so the
                                // already-shipped message cannot follow.
                                isAnyShippedOrder = false;
                                // Free quantity is spread over the matched lines of all wave
                                // orders by the same rules as GeneratePickingByLpn: Picked lines
                                // are passed over except the last, and the last line takes
                                // everything left.
                                for (int i = 0; i < listOrderDetail.Count; i++)
                                {
                                    if (availableQty == 0)
                                    {
                                        break;
                                    }
                                    if (i == listOrderDetail.Count - 1 || (i < listOrderDetail.Count - 1 && listOrderDetail[i].Status.ToUpper() != "PICKED"))
                                    {
                                        PickDetailInfo pickDetailinfo = new PickDetailInfo();
                                        pickDetailinfo.Lot = inventoryInfo.Lot;
                                        pickDetailinfo.Loc = inventoryInfo.Loc;
                                        pickDetailinfo.LpnID = inventoryInfo.LpnID;
                                        pickDetailinfo.OrderID = listOrderDetail[i].OrderID;
                                        pickDetailinfo.OrderLineID = listOrderDetail[i].LineID;
                                        pickDetailinfo.OwnerID = listOrderDetail[i].OwnerID;
                                        pickDetailinfo.PackID = listOrderDetail[i].PackID;
                                        pickDetailinfo.SkuID = listOrderDetail[i].SkuID;
                                        pickDetailinfo.Status = "New";
                                        pickDetailinfo.UomID = listOrderDetail[i].UomID;
                                        pickDetailinfo.CaseID = "";
                                        pickDetailinfo.AltSkuID = "";
                                        pickDetailinfo.DropID = "";
                                        pickDetailinfo.UomQty = 0;
                                        pickDetailinfo.MovedQty = 0;
                                        pickDetailinfo.UpdateSource = "";
                                        pickDetailinfo.PickMethod = "";
                                        pickDetailinfo.WaveID = "";
                                        pickDetailinfo.FreightCharges = 0;
                                        pickDetailinfo.IsClosed = "";
                                        pickDetailinfo.QcStatus = "";
                                        pickDetailinfo.CreatedBy = pubParasInfo.UserID;
                                        pickDetailinfo.UpdatedBy = pubParasInfo.UserID;
                                        pickDetailinfo.EffectiveDate = System.DateTime.Now;
                                        if (listOrderDetail[i].OriginalQty - listOrderDetail[i].PickedQty >= availableQty)
                                        {
                                            pickDetailinfo.Qty = availableQty;
                                            availableQty = 0;
                                        }
                                        else
                                        {
                                            if (i == listOrderDetail.Count - 1)
                                            {
                                                pickDetailinfo.Qty = availableQty;
                                                availableQty = 0;
                                            }
                                            else
                                            {
                                                pickDetailinfo.Qty = listOrderDetail[i].OriginalQty - listOrderDetail[i].PickedQty;
                                                availableQty -= pickDetailinfo.Qty;
                                            }
                                        }
                                        if (pickDetailinfo.Qty > Decimal.Zero)
                                        {
                                            string pickDetailID = OutboundMgtBLL.ManualAllocate(new List<PickDetailInfo>() { pickDetailinfo });
                                            if (!string.IsNullOrEmpty(pickDetailID))
                                            {
                                                // Each confirmed pick is appended with a trailing
                                                // comma, so two picks give text such as "P1,P2,".
                                                pickDetailIDS = pickDetailIDS + OutboundMgtBLL.ConfirmPicked(new List<string>() { pickDetailID }, new List<string>() { "PickTo" }, pubParasInfo.UserID)+",";
                                            }
                                        }
                                    }
                                }
                            }
                            // When nothing was picked, the reason is chosen in this order: lot
                            // mismatch (only if no line matched and every order had lines for the
                            // SKU), then no open line for the SKU, then an already shipped line.
                            // If none applies, the method returns an empty string.
                            if (string.IsNullOrEmpty(pickDetailIDS))
                            {
                                if (isAnyPickedOrder==false)
                                {
                                    if (!validateOwnerSkuLot05)
                                    {
                                        alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("[版本号不正确];[版本號不正確];LotAttr01 is not match", pubParasInfo.UserLanguage);
                                    }
                                    if (!validateOwnerSkuLot09)
                                    {
                                        alertMessage += PublicMethod.GetInstance().RF_ShowAlertMessage("[货品属性不正确];[貨品屬性不正確];LotAttr09 is not match", pubParasInfo.UserLanguage);
                                    }
                                    if (!string.IsNullOrEmpty(alertMessage))
                                    {
                                        throw new Exception(alertMessage);
                                    }
                                }
                                if (isShipped == false)
                                {
                                    alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("订单不存在此货品;訂單不存在此貨品;SKU is not exist in this Pick Order", pubParasInfo.UserLanguage);
                                    throw new Exception(alertMessage);
                                }
                                if (isAnyShippedOrder)
                                {
                                    alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("LPN已发货;LPN已發貨;LPN is already Shipped", pubParasInfo.UserLanguage);
                                    throw new Exception(alertMessage);
                                }
                            }
                        }
                        else
                        {
                            throw new Exception(PublicMethod.GetInstance().RF_ShowAlertMessage("批量订单没有明细记录;批量訂單沒有明細記錄;Batch order is empty", pubParasInfo.UserLanguage));
                        }
                    }
                    else
                    {
                        throw new Exception(PublicMethod.GetInstance().RF_ShowAlertMessage("LPN库存记录可用数量为0;LPN庫存記錄可用數量爲0;LPN inventory available quantity is 0", pubParasInfo.UserLanguage));
                    }
                }
                // The wave status is recomputed from its details and saved after every call that
                // has both IDs and does not throw. This includes the case where the LPN has no
                // inventory record, which picks nothing and returns an empty string.
                WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                //检查波次是否发生变化并更新波次
                List<WaveDetailInfo> waveDetailInfos = waveDetailDA.GetWaveDetailListByID(waveID, whLoginID);
                var waveStatus = waveBLL.GetWaveStatus(waveDetailInfos);
                waveDA.UpdateWaveStatus(waveID, waveStatus, pubParasInfo.UserID, whLoginID);
            }
            return pickDetailIDS;
        }

        /// <summary>
        /// 发货波次
        /// </summary>
        /// <param name="waveID">波次ID</param>
        public void BatchShippingByWave(string waveID)
        {
            // Shipping of the whole wave is left to WaveBLL.BatchShipping.
            WaveBLL waveBLL = new WaveBLL(pubParasInfo);
            waveBLL.BatchShipping(waveID);
        }

        /// <summary>
        /// 获取旋转规则
        /// </summary>
        /// <param name="lpnID">lpn</param>
        /// <param name="waveID">波次ID</param>
        /// <param name="orderID">订单ID</param>
        /// <returns>提示信息</returns>
        public string GetRotationRuleByPickInfo(string lpnID, string waveID, string orderID)
        {
            decimal orderQty = 0;
            decimal totalMatchQty = 0;
            decimal lotQty=0;
            bool matchLot = false;
            string alertMessage = string.Empty;
            string rotationRuleID = string.Empty;
            List<string> matchLotString = new List<string>();

            InventoryInfo inventoryInfo = InventoryMgtDA.GetInventoryInfoByLpnID(lpnID, whLoginID);
            if (inventoryInfo != null)
            {
                // With a wave ID, open quantity is summed over the wave's orders that are not yet
                // Picked or Shipped; without one, over the given order only.
                if (!string.IsNullOrEmpty(waveID))
                {
                    List<WaveDetailInfo> lstWaveDetail = waveDetailDA.GetWaveDetailListByID(waveID, whLoginID);
                    if (lstWaveDetail != null && lstWaveDetail.Count > 0)
                    {
                        for (int i = 0; i < lstWaveDetail.Count; i++)
                        {
                            if (lstWaveDetail[i].ProcessStatus.ToUpper() != "SHIPPED" && lstWaveDetail[i].ProcessStatus.ToUpper() != "PICKED")
                            {
                                // The SQL itself keeps only open lines (New, PartPicked,
                                // PartShipped) whose LotAttr09 and LotAttr01 are blank or equal to
                                // the LPN's, so no further filtering happens in code.
                                string sqlString = " AND OD.OWNER_ID = '" + EscapeSql(inventoryInfo.OwnerID) + "' AND OD.SKU_ID = '" + EscapeSql(inventoryInfo.SkuID) + "' AND OD.STATUS IN ('New','PartPicked','PartShipped')  AND (OD.LOT_ATTR09 = '' OR OD.LOT_ATTR09 = '" + EscapeSql(inventoryInfo.LotAttr09) + "' ) AND (OD.LOT_ATTR01 = '' OR OD.LOT_ATTR01 = '" + EscapeSql(inventoryInfo.LotAttr01) + "' )";
                                List<OrderDetailInfo> listOrderDetail = orderDetailDA.GetOrderDetailListByOrderID(lstWaveDetail[i].OrderID, sqlString, whLoginID, pubParasInfo);
                                for (int k = 0; k < listOrderDetail.Count; k++)
                                {
                                    //计算订单中相同SKU和LOT属性的数量
                                    orderQty = orderQty + listOrderDetail[k].OriginalQty - listOrderDetail[k].PickedQty;
                                    // orderQty adds OriginalQty minus PickedQty for each line.
                                    // rotationRuleID ends up as the SkuRotation of the last line
                                    // read, so when lines carry different rules only the last one
                                    // is used.
                                    rotationRuleID = listOrderDetail[k].SkuRotation;
                                }
                                listOrderDetail.Clear();
                            }
                        }
                    }
                }
                else
                {
                    string sqlString = " AND OD.OWNER_ID = '" + EscapeSql(inventoryInfo.OwnerID) + "' AND OD.SKU_ID = '" + EscapeSql(inventoryInfo.SkuID) + "' AND OD.STATUS IN ('New','PartPicked','PartShipped')  AND (OD.LOT_ATTR09 = '' OR OD.LOT_ATTR09 = '" + EscapeSql(inventoryInfo.LotAttr09) + "' ) AND (OD.LOT_ATTR01 = '' OR OD.LOT_ATTR01 = '" + EscapeSql(inventoryInfo.LotAttr01) + "' )";
                    List<OrderDetailInfo> listOrderDetail = orderDetailDA.GetOrderDetailListByOrderID(orderID, sqlString, whLoginID, pubParasInfo);
                    for (int k = 0; k < listOrderDetail.Count; k++)
                    {
                        //计算订单中相同SKU和LOT属性的数量
                        orderQty = orderQty + listOrderDetail[k].OriginalQty - listOrderDetail[k].PickedQty;
                        rotationRuleID = listOrderDetail[k].SkuRotation;
                    }
                }
                // Without a rotation rule, or with nothing open, no check is made and the result
                // is an empty string.
                if (!string.IsNullOrEmpty(rotationRuleID) && orderQty > 0)
                {
                    OutboundMgtBLL OutboundMgtBLL = new OutboundMgtBLL(pubParasInfo);
                    RotationRuleInfo rotationRuleInfo = rotataionRuleDA.GetRotationRuleByID(rotationRuleID, whLoginID);
                    if (rotationRuleInfo != null)
                    {
                        // The rule's detail lines are attached before OrganizeRotationRule builds
                        // the text that is appended to the inventory condition below.
                        rotationRuleInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(rotationRuleID, whLoginID);
                        // Candidate inventory shares the LPN's SKU, owner, LotAttr09 and
                        // LotAttr01, with the text built from the rotation rule added after these
                        // conditions.
                        string strWhere = " AND ILLL.SKU_ID ='" + EscapeSql(inventoryInfo.SkuID) + "' AND ILLL.OWNER_ID = '" + EscapeSql(inventoryInfo.OwnerID) + "' AND LA.LOT_ATTR09 = '" + EscapeSql(inventoryInfo.LotAttr09) + "' AND LA.LOT_ATTR01 = '" + EscapeSql(inventoryInfo.LotAttr01) + "'";
                        string sortString = OutboundMgtBLL.OrganizeRotationRule(rotationRuleInfo);
                        strWhere = strWhere + " " + sortString;
                        List<InventoryInfo> lstInventoryInfo = InventoryMgtDA.GetInventoryInfoByWhere(strWhere, whLoginID);
                        if (lstInventoryInfo != null && lstInventoryInfo.Count > 0)
                        {
                            for (int i = 0; i < lstInventoryInfo.Count; i++)
                            {
                                // Walks the inventory rows, adding each row's free quantity until
                                // the total covers the open order quantity; rows with no free
                                // quantity are passed over.
                                if (totalMatchQty >= orderQty)
                                {
                                    break;
                                }
                                lotQty = lstInventoryInfo[i].Qty - lstInventoryInfo[i].AllocatedQty - lstInventoryInfo[i].ArchiveQty - lstInventoryInfo[i].ExpectedQty - lstInventoryInfo[i].PendingMoveIn - lstInventoryInfo[i].PickedQty;
                                if (lotQty > 0)
                                {
                                    totalMatchQty += lotQty;
                                    matchLotString.Add(lstInventoryInfo[i].Lot);
                                    // Reaching the scanned LPN's lot sets matchLot. If an earlier,
                                    // different lot was collected first and this lot alone could
                                    // cover the order, the earlier-lot warning is set. Example:
                                    // order 10 with L1 free 4, then the scanned L2 free 12: the
                                    // list holds L1 and L2, 12 covers 10 and the lots differ, so
                                    // the warning is returned.
                                    if (inventoryInfo.Lot == lstInventoryInfo[i].Lot)
                                    {
                                        matchLot = true;
                                        if (matchLotString.Count >= 2 && lotQty >= orderQty && matchLotString[matchLotString.Count - 1] != matchLotString[matchLotString.Count - 2])
                                        {
                                            alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("库存中有更早的批次，是否继续？;庫存中有更早的批次，是否繼續？;Inventory exist prior Lot,go on？", pubParasInfo.UserLanguage);
                                        }
                                    }
                                }
                            }
                            // Earlier lots covered the order before the scanned lot came up, so
                            // the warning is set. Example: order 10 with a first row of L1 free
                            // 15: the loop stops after L1 and the scanned L2 is never reached.
                            if (matchLotString.Count > 0 && matchLot == false)
                            {
                                alertMessage = PublicMethod.GetInstance().RF_ShowAlertMessage("库存中有更早的批次，是否继续？;庫存中有更早的批次，是否繼續？;Inventory exist prior Lot,go on？", pubParasInfo.UserLanguage);
                            }
                        }
                    }
                }
            }
            return alertMessage;
        }

        /// <summary>
        ///  根据订单获取装箱拣货明细
        /// </summary>
        /// <param name="orderIDS">订单ID集合</param>
        /// <returns>拣货信息</returns>
        public List<RFPickDetailInfo> GetPickDetailListInfoByPack(List<String> orderIDS)
        {
            string orderID = string.Empty;
            for (int i = 0; i < orderIDS.Count; i++)
            {
                orderID += "'" + EscapeSql(orderIDS[i]) + "'" + ",";
            }
            // Builds the same quoted IN list as the pick queries; an empty orderIDS makes
            // Substring throw.
            orderID = orderID.Substring(0, orderID.Length - 1);
            // Returns every not-yet-shipped detail of the orders through the RF outbound data
            // access.
            string strWhere = " WHERE PD.STATUS <> 'Shipped' AND PD.ORDER_ID IN (" + orderID + ")";
            List<RFPickDetailInfo> rfpackPickDetailinfos = rfOutboundDA.GetRFPickDetailListInfoByWhere(strWhere, whLoginID);
            return rfpackPickDetailinfos;
        }

        /// <summary>
        /// 装箱根据拣货明细
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="orderType">订单类型</param>
        /// <param name="containerID">容器ID</param>
        /// <param name="rfPickDetailInfos">拣货明细集合</param>
        /// <returns>容器ID</returns>
        public string GenerateVanningDetailByPickDetails(string orderID, string orderType, string containerID, List<RFPickDetailInfo> rfPickDetailInfos)
        {
            int result = 0;
            bool iSCreate = false;
            string PickMethod = string.Empty;
            decimal qty = 0;
            decimal movedQty = 0;
            bool insertSmallContainer = false;
            VanningInfo vanningInfo;
            // orderType "ORDER" looks up an order packing header; any other value is looked up as
            // a WAVE header with the same ID.
            if (orderType == "ORDER")
            {
                string strWhere = " WHERE ORDER_TYPE = 'ORDER'  AND ORDER_ID = '" + EscapeSql(orderID) + "'";
                vanningInfo = vanningDA.GetVanningByWhere(strWhere, whLoginID, pubParasInfo);
            }
            else
            {
                string strWhere = " WHERE ORDER_TYPE = 'WAVE'  AND ORDER_ID = '" + EscapeSql(orderID) + "'";
                vanningInfo = vanningDA.GetVanningByWhere(strWhere, whLoginID, pubParasInfo);
            }
            // If there is no header yet, one of type ByPickDetail is created through VanningBLL.
            // If no ID comes back, iSCreate stays false and the call ends with the already-packed
            // exception below.
            if (vanningInfo == null)
            {
                vanningInfo = new VanningInfo();
                vanningInfo.VanningID = string.Empty;
                vanningInfo.CreatedBy = pubParasInfo.UserID;
                vanningInfo.CreatedDate = System.DateTime.Now;
                vanningInfo.ExternalOrderID = "";
                vanningInfo.IsActive = "Y";
                vanningInfo.OrderID = orderID;
                vanningInfo.OrderType = orderType;
                vanningInfo.Remark = "";
                vanningInfo.Status = "";
                vanningInfo.UpdatedBy = pubParasInfo.UserID;
                vanningInfo.UpdatedDate = vanningInfo.CreatedDate;
                vanningInfo.VanningType = "ByPickDetail";
                vanningInfo.VanningDate = System.DateTime.Now.ToString();
                VanningBLL vanningBLL = new VanningBLL(pubParasInfo);
                string vanningID = vanningBLL.InsertVanning(vanningInfo);
                if (!string.IsNullOrEmpty(vanningID))
                {
                    vanningInfo.VanningID = vanningID;
                    iSCreate = true;
                }
            }
            else
            {
                iSCreate = true;
            }
            // An existing header is used only when its type is ByPickDetail; any other type fails
            // with the already-packed exception.
            if (iSCreate && vanningInfo.VanningType == "ByPickDetail")
            {
                    List<VanningDetailInfo> vanningDetailInfos = new List<VanningDetailInfo>();
                    // Line numbers continue from the header's current maximum. rfPickDetailInfos
                    // must hold at least one record, since the first one's PickMethod and Qty
                    // govern the batch.
                    int lineid = vanningDetailDA.GetVanningDetailMaxLineID(vanningInfo.VanningID, whLoginID);
                    PickMethod = rfPickDetailInfos[0].PickMethod;
                    
                    qty = rfPickDetailInfos[0].Qty;
                    for (int i = 0; i < rfPickDetailInfos.Count; i++)
                    {
                        decimal pickDetailQty = 0;
                        decimal pickDetailCheckQty = 0;
                        decimal vanningQty=0;
                        // Each detail is reread unless it is shipped: pickDetailQty sums its
                        // LoadQty and pickDetailCheckQty sums its Qty.
                        string strWhere = " WHERE PD.STATUS <> 'Shipped' AND PD.PICK_DETAIL_ID ='" + EscapeSql(rfPickDetailInfos[i].PickDetailID) + "'";
                        List<RFPickDetailInfo> list = rfOutboundDA.GetRFPickDetailListInfoByWhere(strWhere, whLoginID);
                        if (list != null && list.Count > 0)
                        {
                            for (int j = 0; j < list.Count; j++)
                            {
                                pickDetailQty += list[j].LoadQty;
                                pickDetailCheckQty += list[j].Qty;
                            }
                        }
                        // In pallet mode, any quantity already recorded in LoadQty aborts;
                        // otherwise the whole Qty is packed.
                        if (PickMethod == "Y")
                        {
                            if (pickDetailQty > 0)
                            {
                                throw new Exception(" 装车失败：LPN已经部分装箱");
                            }
                            else
                            {
                                vanningQty = pickDetailCheckQty;
                            }
                        }
                        else
                        {
                            // Quantity mode works as in loading: each detail gets the smaller of
                            // its open amount and what remains of the scanned quantity. Example:
                            // scanned 7 against details of 5 and 4 with nothing recorded packs 5,
                            // then 2.
                            if (pickDetailQty < pickDetailCheckQty)
                            {
                                decimal projectQty = qty - movedQty;
                                decimal AllocationQty = pickDetailCheckQty - pickDetailQty;
                                if (projectQty >= AllocationQty)
                                {
                                    movedQty += AllocationQty;
                                    vanningQty = AllocationQty;
                                }
                                else
                                {
                                    movedQty += projectQty;
                                    vanningQty = projectQty;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }

                        VanningDetailInfo vanningDetaiInfo = new VanningDetailInfo();
                        // Every packed detail advances the line number by 10.
                        lineid = lineid + 10;
                        if (!insertSmallContainer)
                        {
                            if (string.IsNullOrEmpty(containerID))
                            {
                                vanningDetaiInfo.ContainerID = "0" + (lineid / 10);
                            }
                            else
                            {
                                vanningDetaiInfo.ContainerID = containerID;
                            }
                            if (vanningDetailDA.CheckVanningDetailIDUnique(vanningInfo.VanningID, vanningDetaiInfo.ContainerID, whLoginID))
                            {
                                throw new Exception("容器已经存在，请输入有效容器！");
                            }
                            containerID = vanningDetaiInfo.ContainerID;
                        }
                        if (!insertSmallContainer)
                        {
                            // The first detail is preceded by a container row with quantity 0,
                            // IsActive "N" and no SKU or pick detail, on its own line number; the
                            // line number then moves on by 10. Example: the container row goes on
                            // 30, the first detail on 40 and the next detail on 50.
                            VanningDetailInfo vanningDetailInfoTemp = new VanningDetailInfo();
                            vanningDetailInfoTemp.ContainerID = containerID;
                            vanningDetailInfoTemp.BarCode = "";
                            vanningDetailInfoTemp.ContainerNo = "";
                            vanningDetailInfoTemp.ContainerType = "Small";
                            vanningDetailInfoTemp.CreatedBy = pubParasInfo.UserID;
                            vanningDetailInfoTemp.CreatedDate = System.DateTime.Now;
                            vanningDetailInfoTemp.ExternLineID = "";
                            vanningDetailInfoTemp.ExternOrderID = "";
                            vanningDetailInfoTemp.Loc = "";
                            vanningDetailInfoTemp.Lot = "";
                            vanningDetailInfoTemp.LpnID = "";
                            vanningDetailInfoTemp.MultiFlag = "Y";
                            vanningDetailInfoTemp.OrderID = rfPickDetailInfos[i].OrderID;
                            vanningDetailInfoTemp.OrderLineID = "";
                            vanningDetailInfoTemp.OwnerID = "";
                            vanningDetailInfoTemp.PackID = "";
                            vanningDetailInfoTemp.ParentContainerID = "";
                            vanningDetailInfoTemp.PickDetailID = "";
                            vanningDetailInfoTemp.Qty = 0;
                            vanningDetailInfoTemp.Remark = "";
                            vanningDetailInfoTemp.SealNo = "";
                            vanningDetailInfoTemp.SkuID = "";
                            vanningDetailInfoTemp.Status = "OK";
                            vanningDetailInfoTemp.TotalQty = Decimal.Zero;
                            vanningDetailInfoTemp.UomID = "";
                            vanningDetailInfoTemp.UpdatedBy = pubParasInfo.UserID;
                            vanningDetailInfoTemp.UpdatedDate = System.DateTime.Now;
                            vanningDetailInfoTemp.VannindLineID = lineid;
                            vanningDetailInfoTemp.VanningID = vanningInfo.VanningID;
                            vanningDetailInfoTemp.IsActive = "N";
                            vanningDetailInfoTemp.Amount = 0;
                            vanningDetailInfoTemp.Length = 0;
                            vanningDetailInfoTemp.Width = 0;
                            vanningDetailInfoTemp.Height = 0;
                            vanningDetailInfoTemp.Volume = 0;
                            vanningDetailInfoTemp.Weight = 0;
                            vanningDetailInfos.Add(vanningDetailInfoTemp);
                            lineid = lineid + 10;
                            insertSmallContainer = true;
                        }
                        // Detail rows share the container and carry the packed quantity in Qty and
                        // the RF record's quantity in TotalQty.
                        vanningDetaiInfo.ContainerID = containerID;
                        vanningDetaiInfo.BarCode = "";
                        vanningDetaiInfo.ContainerNo = "";
                        vanningDetaiInfo.ContainerType = "Small";
                        vanningDetaiInfo.CreatedBy = pubParasInfo.UserID;
                        vanningDetaiInfo.CreatedDate = System.DateTime.Now;
                        vanningDetaiInfo.ExternLineID = "";
                        vanningDetaiInfo.ExternOrderID = "";
                        vanningDetaiInfo.Loc = "";
                        vanningDetaiInfo.Lot = rfPickDetailInfos[i].Lot;
                        vanningDetaiInfo.LpnID = rfPickDetailInfos[i].LpnID;
                        vanningDetaiInfo.MultiFlag = "Y";
                        vanningDetaiInfo.OrderID = rfPickDetailInfos[i].OrderID;
                        vanningDetaiInfo.OrderLineID = rfPickDetailInfos[i].OrderLineID.ToString();
                        vanningDetaiInfo.OwnerID = rfPickDetailInfos[i].OwnerID;
                        vanningDetaiInfo.PackID = rfPickDetailInfos[i].PackID;
                        vanningDetaiInfo.ParentContainerID = "";
                        vanningDetaiInfo.PickDetailID = rfPickDetailInfos[i].PickDetailID;
                        vanningDetaiInfo.Qty = vanningQty;
                        vanningDetaiInfo.Remark = "";
                        vanningDetaiInfo.SealNo = "";
                        vanningDetaiInfo.SkuID = rfPickDetailInfos[i].SkuID;
                        vanningDetaiInfo.Status = "OK";
                        vanningDetaiInfo.TotalQty = rfPickDetailInfos[i].Qty;
                        vanningDetaiInfo.UomID = rfPickDetailInfos[i].UomID;
                        vanningDetaiInfo.UpdatedBy = pubParasInfo.UserID;
                        vanningDetaiInfo.UpdatedDate = System.DateTime.Now;
                        vanningDetaiInfo.VannindLineID = lineid;
                        vanningDetaiInfo.VanningID = vanningInfo.VanningID;
                        vanningDetaiInfo.IsActive = "Y";
                        vanningDetaiInfo.Amount = 0;
                        vanningDetaiInfo.Length = 0;
                        vanningDetaiInfo.Width = 0;
                        vanningDetaiInfo.Height = 0;
                        vanningDetaiInfo.Volume = 0;
                        vanningDetaiInfo.Weight = 0;
                        vanningDetailInfos.Add(vanningDetaiInfo);
                        // Quantity mode stops once the scanned quantity is used up; only an
                        // explicit "N" ends early and is checked below.
                        if (PickMethod == "N" && qty == movedQty)
                        {
                            break;
                        }
                    }
                    if (PickMethod == "N")
                    {
                        // A scanned quantity larger than the open amount throws before any row is
                        // inserted, so a header created above can remain without details.
                        if (qty != movedQty)
                        {
                            throw new Exception("装箱失败：装箱数量大于拣货数量");
                        }
                    }
                    if (vanningDetailInfos != null && vanningDetailInfos.Count > 0)
                    {
                        // All collected rows are inserted under one transaction; on failure it is
                        // rolled back and the error is handed to CommonErrorHandler.ErrorHandler.
                        DataBase db = new DataBase();
                        DbConnection conn = db.connection;
                        conn.Open();
                        DbTransaction tran = conn.BeginTransaction();
                        try
                        {
                            for (int j = 0; j < vanningDetailInfos.Count; j++)
                            {
                                result += vanningDetailDA.InsertVanningDetail(db, tran, vanningDetailInfos[j], whLoginID);
                            }
                            tran.Commit();
                        }
                        catch (Exception ex)
                        {
                            tran.Rollback();
                            CommonErrorHandler.ErrorHandler(ex, LogType.Database);
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
            }
            else
            {
                // Reached when the header exists with another vanning type, or when it could not
                // be created.
                throw new Exception("装箱失败："+orderID+"已按发货明细进行装箱");
            }
            // An empty string means no row was counted as inserted; otherwise the container ID
            // used, supplied or generated, is returned.
            if (result == 0)
            {
                return "";
            }
            return containerID;
        }
    }
}
