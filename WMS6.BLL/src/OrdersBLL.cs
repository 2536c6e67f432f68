/*
 * Business logic for outbound orders. It queries orders with their detail, pick and preallocation
 * lines, converts stored quantities with each line's pack and unit, and flags lot expiry. It also
 * creates, updates, deletes, reviews, imports and tracks orders. Each instance first resolves a
 * warehouse to the database ID list in dataBaseID, and the methods pass dataBaseID[0] to
 * data-access objects shared statically by all instances. Writing methods open a DataBase
 * connection and run all inserts, updates and audit records in one DbTransaction. They commit at
 * the end, and on an exception they roll back and pass the error to CommonErrorHandler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.IDAL;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// 发货订单业务类
    /// </summary>
    public class OrdersBLL
    {
        /// <summary>
        /// The data-access objects are static readonly. DALFactory.DataAccess creates each one
        /// once, when the class is first used, and every OrdersBLL instance then shares it. The
        /// warehouse is not bound to these objects: each call chooses it through the database ID
        /// argument, usually dataBaseID[0].
        /// </summary>
        private static readonly IOrdersDA ordersDA = DALFactory.DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DALFactory.DataAccess.CreateOrderDetailDA();
        /// <summary>
        /// The in-transit accessors serve transfer orders. InsertOrders creates the in-transit
        /// header and lines, UpdateOrdres keeps the header's dates in step with the order, and
        /// DeleteOrders removes in-transit details and headers by order ID before deleting the
        /// orders.
        /// </summary>
        private static readonly IIntransitDA IntransitDA = DALFactory.DataAccess.CreateIntransitDA();
        private static readonly IIntransitDetailDA IntransitDetailDA = DALFactory.DataAccess.CreateIntransitDetailDA();
        private static readonly IPreallocatePickDetailDA preallocatePickDetailDA = DALFactory.DataAccess.CreatePreallocatePickDetailDA();
        private static readonly IPickDetailDA pickDetailDA = DALFactory.DataAccess.CreatePickDetailDA();
        private static readonly ICommonMethodDA commonMethod = DALFactory.DataAccess.CreateCommonMethod();
        private static readonly IPackDA packDA = DALFactory.DataAccess.CreatePackDA();
        private static readonly IShipmentContainerDA shipmentContainerDA = DALFactory.DataAccess.CreateShipmentContainerDA();
        private static readonly ICustomerDA customerDA = DALFactory.DataAccess.CreateCustomerDA();
        private static readonly IBillingEntityDA billingEntityDA = DALFactory.DataAccess.CreateBillingEntityDA();
        private static readonly ICarrierDA carrierDA = DALFactory.DataAccess.CreateCarrierDA();
        private static readonly IVendorDA vendorDA = DALFactory.DataAccess.CreateVendorDA();
        private static readonly ISkuDA skuDA = DALFactory.DataAccess.CreateSkuDA();
        private static readonly IOwnerDA ownerDA = DALFactory.DataAccess.CreateOwnerDA();
        private static readonly ILotAttributeDA lotAttributeDA = DALFactory.DataAccess.CreateLotAttributeDA();
        /// <summary>
        /// Manpower resource rows are linked to an order by OrderID. InsertOrders inserts them with
        /// a new order, UpdateOrdres updates or inserts them, and DeleteOrders removes them with
        /// the order type "SO".
        /// </summary>
        private static readonly IManPowerResourceDA manpowerResourceDA = DALFactory.DataAccess.CreateManPowerResourceDA();
        private static readonly IWaveDetailDA waveDetailDA = DALFactory.DataAccess.CreateWaveDetailDA();
        private static readonly IWaveDA waveDA = DALFactory.DataAccess.CreateWaveDA();
        private static readonly IEdiLogDA edilogDA = DALFactory.DataAccess.CreateEdiLogDA();
        private static readonly IPortDA portDA = DALFactory.DataAccess.CreatePortDA();

        //声明一个DataBaseID
        private List<string> dataBaseID;

        //声明一个PubParasInfo
        private PubParasInfo pubParasInfo = null;

        //声明一个创建OrderBLLd的仓库
        private string currentWhName = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrdersBLL()
        {
        }

        /// <summary>
        /// 构造函数，需要传入DataBaseID
        /// </summary>
        /// <param name="currentWH"></param>
        public OrdersBLL(string currentWH)
        {
            // A null or empty warehouse leaves dataBaseID null and raises alert C002. Otherwise
            // the warehouse is resolved to its database IDs, and a null result raises alert C001.
            // Alerts here use the default language, because no PubParasInfo is available.
            if (!string.IsNullOrEmpty(currentWH))
            {
                currentWhName = currentWH;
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
        /// 构造函数（公共参数类）
        /// </summary>
        /// <param name="currentWH"></param>
        public OrdersBLL(PubParasInfo tempPubParasInfo)
        {
            // Resolves the warehouse the same way as the string constructor, but the alerts use
            // the caller's UserLanguage. The parameter object is kept only when database IDs were
            // found. tempPubParasInfo must not be null, because CurrentWH is read before any
            // check.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                currentWhName = tempPubParasInfo.CurrentWH;
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The field ends up pointing to the caller's own PubParasInfo instance, not a
                    // copy, so changes the caller makes to it later are visible to this object.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 根据发货订单查询先查询订单实体 查询发货订单
        /// </summary>
        /// <param name="ordersQuery"></param>
        /// <returns></returns>
        public DataSet GetOrdersByQueryEntity(OrdersQueryEntity ordersQuery)
        {
            // Builds a list of SQL condition fragments, one for each non-empty filter property,
            // and passes the list with the query entity to GetOrdersByQueryList against
            // dataBaseID[0]. Order columns use the alias O and the wave filter uses the alias WD.
            // Null or empty properties add nothing, so an entity with no filters produces an empty
            // list.
            List<string> whereConditionList = new List<string>();

            if (!string.IsNullOrEmpty(ordersQuery.OrderID))
            {
                // Plain filters are appended directly after the column name, so the property must
                // already hold the operator and the operand. For example, OrderID "= 'SO1'"
                // becomes " O.ORDER_ID = 'SO1'", and "LIKE 'SO%'" becomes a pattern match.
                whereConditionList.Add(" O.ORDER_ID " + ordersQuery.OrderID);
            }
            if (!string.IsNullOrEmpty(ordersQuery.OwnerID))
            {
                whereConditionList.Add(" O.OWNER_ID " + ordersQuery.OwnerID);
            }

            if (!string.IsNullOrEmpty(ordersQuery.OrderDate))
            {
                // Date filters carry a placeholder token that is replaced by the column name. For
                // example, "@OrderDate@ IS NOT NULL" becomes " O.ORDER_DATE  IS NOT NULL". The
                // other date filters below follow the same pattern, each with its own token, so
                // the operator and the date both come from the caller.
                whereConditionList.Add(ordersQuery.OrderDate.Replace("@OrderDate@", " O.ORDER_DATE "));
            }

            if (!string.IsNullOrEmpty(ordersQuery.RequestedShipDate))
            {
                whereConditionList.Add(ordersQuery.RequestedShipDate.Replace("@RequestedShipDate@", " O.REQUESTED_SHIP_DATE "));
            }

            if (!string.IsNullOrEmpty(ordersQuery.ActualShipDate))
            {
                whereConditionList.Add(ordersQuery.ActualShipDate.Replace("@ActualShipDate@", " O.ACTUAL_SHIP_DATE "));
            }

            if (!string.IsNullOrEmpty(ordersQuery.DeliveryDate))
            {
                whereConditionList.Add(ordersQuery.DeliveryDate.Replace("@DeliveryDate@", " O.DELIVERY_DATE "));
            }

            if (!string.IsNullOrEmpty(ordersQuery.DepartureDate))
            {
                whereConditionList.Add(ordersQuery.DepartureDate.Replace("@DepartureDate@", " O.DEPARTURE_DATE "));
            }

            if (!string.IsNullOrEmpty(ordersQuery.Priority))
            {
                whereConditionList.Add(" O.PRIORITY " + ordersQuery.Priority);
            }
            if (!string.IsNullOrEmpty(ordersQuery.Type))
            {
                whereConditionList.Add(" O.TYPE " + ordersQuery.Type);
            }

            if (!string.IsNullOrEmpty(ordersQuery.OrderGroup))
            {
                whereConditionList.Add(" O.ORDER_GROUP " + ordersQuery.OrderGroup);
            }

            if (!string.IsNullOrEmpty(ordersQuery.ExternOrderID))
            {
                whereConditionList.Add(" O.EXTERN_ORDER_ID " + ordersQuery.ExternOrderID);
            }

            if (!string.IsNullOrEmpty(ordersQuery.ConsigneeID))
            {
                whereConditionList.Add(" O.CONSIGNEE_ID " + ordersQuery.ConsigneeID);
            }

            if (!string.IsNullOrEmpty(ordersQuery.BillToID))
            {
                whereConditionList.Add(" O.BILL_TO_ID " + ordersQuery.BillToID);
            }

            if (!string.IsNullOrEmpty(ordersQuery.BatchFlag))
            {
                whereConditionList.Add(" O.BATCH_FLAG " + ordersQuery.BatchFlag);
            }

            if (!string.IsNullOrEmpty(ordersQuery.ShipTogether))
            {
                whereConditionList.Add(" O.SHIP_TOGETHER " + ordersQuery.ShipTogether);
            }

            if (!string.IsNullOrEmpty(ordersQuery.OrderValue))
            {
                whereConditionList.Add(" O.ORDER_VALUE " + ordersQuery.OrderValue);
            }

            if (!string.IsNullOrEmpty(ordersQuery.UpdateSource))
            {
                whereConditionList.Add(" O.UPDATE_SOURCE " + ordersQuery.UpdateSource);
            }

            if (!string.IsNullOrEmpty(ordersQuery.IsActive))
            {
                whereConditionList.Add(" O.IS_ACTIVE " + ordersQuery.IsActive);
            }

            if (!string.IsNullOrEmpty(ordersQuery.Door))
            {
                whereConditionList.Add(" O.DOOR " + ordersQuery.Door);
            }

            if (!string.IsNullOrEmpty(ordersQuery.Route))
            {
                whereConditionList.Add(" O.ROUTE " + ordersQuery.Route);
            }

            if (!string.IsNullOrEmpty(ordersQuery.Stop))
            {
                whereConditionList.Add(" O.Stop " + ordersQuery.Stop);
            }

            if (!string.IsNullOrEmpty(ordersQuery.Status))
            {
                whereConditionList.Add(" O.Status " + ordersQuery.Status);
            }

            if (!string.IsNullOrEmpty(ordersQuery.ReferenceNum))
            {
                whereConditionList.Add(" O.REFERENCE_NUM " + ordersQuery.ReferenceNum);
            }

            if (!string.IsNullOrEmpty(ordersQuery.WaveID))
            {
                // The wave ID filter is the only one on alias WD rather than O. Like the plain
                // filters, its value must carry the operator.
                whereConditionList.Add(" WD.WAVE_ID " + ordersQuery.WaveID);
            }
            if (!string.IsNullOrEmpty(ordersQuery.DriverName))
            {
                whereConditionList.Add(" O.DRIVER_NAME " + ordersQuery.DriverName);
            }
            if (!string.IsNullOrEmpty(ordersQuery.TransportationMode))
            {
                whereConditionList.Add(" O.TRANSPORTATION_MODE " + ordersQuery.TransportationMode);
            }
            if (!string.IsNullOrEmpty(ordersQuery.Operator))
            {
                whereConditionList.Add(" O.OPERATOR " + ordersQuery.Operator);
            }
            if (!string.IsNullOrEmpty(ordersQuery.OperatingDate))
            {
                whereConditionList.Add(ordersQuery.OperatingDate.Replace("@OperatingDate@", " O.OPERATINGDATE "));
            }
            if (!string.IsNullOrEmpty(ordersQuery.DeclarationsType))
            {
                // DeclarationsType works the other way round: the code writes the equality and the
                // quotes itself. It doubles every single quote so the raw value stays inside one
                // SQL string literal, so ab'c becomes 'ab''c'.
                whereConditionList.Add(" O.DECLARATIONS_TYPE = '" + ordersQuery.DeclarationsType.Replace("'", "''") + "'"); 
            }
            // The query runs only against the first database ID, so a constructor must have
            // resolved dataBaseID first.
            DataSet dataSet = ordersDA.GetOrdersByQueryList(whereConditionList, ordersQuery, dataBaseID[0], pubParasInfo);
            return dataSet;
        }

        /// <summary>
        /// 根据订单查询体查询发货订单详情
        /// </summary>
        /// <param name="ordersBasicQuery"></param>
        /// <returns></returns>
        public OrdersInfo GetOrdersInfoByQueryEntity(OrderDetailQueryEntity orderDetailQueryEntity)
        {
            // Loads the order header. A null header is returned as is and all detail work is
            // skipped. Otherwise the method attaches to the same OrdersInfo object: the detail
            // list, the totals, a detail DataSet, and the preallocation, pick, shipped and
            // container data.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderDetailQueryEntity.OrderID, dataBaseID[0], pubParasInfo);
            if (ordersInfo != null)
            {
                // OrderDetailInfos is loaded here but its quantities are not converted in this
                // method. Only the DataSet rows, the pick lines and the preallocation lines below
                // are changed.
                ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(orderDetailQueryEntity.OrderID, dataBaseID[0], pubParasInfo);
                if (ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                {
                    // The totals come back as a list of strings read by position: 0 original, 1
                    // preallocated, 2 allocated, 3 picked, 4 shipped quantity, 5 extended price, 6
                    // cube, 7 net weight, 8 gross weight. decimal.Parse throws on a null or
                    // non-numeric entry, and a list with fewer than nine entries raises an index
                    // error.
                    List<string> result = orderDetailDA.GetTotalQTYPriceByOrderID(orderDetailQueryEntity.OrderID, dataBaseID[0]);
                    ordersInfo.TotalOriginalQTY = decimal.Parse(result[0]);
                    ordersInfo.TotalPreAllocatedQTY = decimal.Parse(result[1]);
                    ordersInfo.TotalAllocatedQTY = decimal.Parse(result[2]);
                    ordersInfo.TotalPickedQTY = decimal.Parse(result[3]);
                    ordersInfo.TotalShippedQTY = decimal.Parse(result[4]);
                    ordersInfo.TotalExtendedPrice = decimal.Parse(result[5]);
                    ordersInfo.TotalCube = decimal.Parse(result[6]);
                    ordersInfo.TotalNetWgt = decimal.Parse(result[7]);
                    ordersInfo.TotalGrossWgt = decimal.Parse(result[8]);
                }

                List<string> searchConditionList = new List<string>();
                // No extra conditions are added; the paged detail query gets an empty condition
                // list and the query entity as received.
                ordersInfo.DataSetOrderDetailInfo = orderDetailDA.GetOrderDetailByPagerQueryList(searchConditionList, orderDetailQueryEntity, dataBaseID[0], pubParasInfo);

                InboundHelper inboundHelper = new InboundHelper();
                OutboundMgtBLL outboundMgtBLL = new OutboundMgtBLL();
                Dictionary<string, PackInfo> dicPack = new Dictionary<string, PackInfo>();
                //获取商品和明细表中的有效期。 有效期状态: 
                if (ordersInfo.DataSetOrderDetailInfo != null && ordersInfo.DataSetOrderDetailInfo.Tables.Count > 2)
                {
                    // Per-call caches keyed by OwnerID concatenated with SkuID, so a SKU and its
                    // lot attributes are fetched once even when many rows share them. A null SKU
                    // lookup is cached as well, so a missing SKU is not queried again.
                    Dictionary<string, SkuInfo> dicOrderInfos = new Dictionary<string, SkuInfo>();
                    Dictionary<string, List<LotAttributeInfo>> dicLotAtts = new Dictionary<string, List<LotAttributeInfo>>();
                    //创建有效期状态字段
                    ordersInfo.DataSetOrderDetailInfo.Tables[2].Columns.Add("EXPIRY_TYPE");
                    // This block expects at least three tables in the DataSet. Table 1 must have
                    // at least one row; its first row gets LINE_ID from GetMaxLineID for
                    // ORDER_DETAIL. Table 2 has one row per detail line, with OWNER_ID, SKU_ID,
                    // PACK_ID, UOM_ID and the quantity columns. Each row of table 2 gets a new
                    // EXPIRY_TYPE column.
                    ordersInfo.DataSetOrderDetailInfo.Tables[1].Columns.Add("LINE_ID");
                    ordersInfo.DataSetOrderDetailInfo.Tables[1].Rows[0]["LINE_ID"] = commonMethod.GetMaxLineID("ORDER_DETAIL", orderDetailQueryEntity.OrderID, dataBaseID[0]);
                    for (int count = 0; ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows.Count > count; count++)
                    {
                        string expireType = string.Empty;
                        SkuInfo skuInfo = null;
                        if (dicOrderInfos.ContainsKey(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString() + ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString()))
                        {
                            skuInfo = dicOrderInfos[ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString() + ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString()];
                        }
                        else
                        {
                            skuInfo = skuDA.GetSkuByID(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString(), ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString(), dataBaseID[0]);
                            dicOrderInfos.Add(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString() + ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString(), skuInfo);
                        }

                        if (skuInfo != null)
                        {
                            //如果1：启用效期判断。 2：按照有效期、生成日期判断
                            if (skuInfo.ShelfLifeIndicator == "Y")
                            {
                                // Lot attributes are fetched only when the SKU has
                                // ShelfLifeIndicator "Y"; for any other value EXPIRY_TYPE stays
                                // empty. The lot list covers every lot of the owner and SKU, not
                                // only the lot on this row, and it is cached by the same
                                // owner-plus-SKU key.
                                List<LotAttributeInfo> lotAttributeInfos = null;
                                if (dicLotAtts.ContainsKey(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString() + ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString()))
                                {
                                    lotAttributeInfos = dicLotAtts[ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString() + ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString()];
                                }
                                else
                                {
                                    lotAttributeInfos = lotAttributeDA.GetInvLotAttributeByID(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString(), ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString(), dataBaseID[0]);
                                    dicLotAtts.Add(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OWNER_ID"].ToString() + ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SKU_ID"].ToString(), lotAttributeInfos);
                                }
                                // Code type "E", compared in upper case, checks each lot's own
                                // ExpiryDate. Any other code type computes the expiry as
                                // ProduceDate plus ShelfLife days. In both branches nothing is
                                // flagged when ShelfLife is zero or negative.
                                if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                                {
                                    if (skuInfo.ShelfLife > 0) //大于零 计算出
                                    {
                                        // The warning window runs from now to now plus ShelfLife
                                        // days. With ShelfLife 30, a lot expiring in 10 days
                                        // satisfies now <= expiry <= now+30 and gives
                                        // ABoutToExpire. A lot that expired yesterday gives
                                        // Expired and ends the loop. A lot expiring in 40 days
                                        // matches neither test and leaves the previous value.
                                        DateTime now = DateTime.Now;
                                        DateTime nowFromExpirydate = DateTime.Now.AddDays(Convert.ToDouble(skuInfo.ShelfLife));

                                        // A default DateTime means a lot has no expiry date, and
                                        // such lots are left out of the comparison.
                                        DateTime tmp = new DateTime();
                                        foreach (LotAttributeInfo lot in lotAttributeInfos)
                                        {
                                            if (lot.ExpiryDate != tmp)
                                            {
                                                if (now <= lot.ExpiryDate && nowFromExpirydate >= lot.ExpiryDate)
                                                {
                                                    expireType = "ABoutToExpire";
                                                }
                                                else if (now > lot.ExpiryDate)
                                                {
                                                    expireType = "Expired";
                                                    // Expired takes precedence. The break stops the scan
                                                    // at the first expired lot, while ABoutToExpire can
                                                    // still be overwritten by an expired lot later in
                                                    // the list.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (skuInfo.ShelfLife > 0) //大于零 计算出
                                    {
                                        DateTime now = DateTime.Now;
                                        DateTime nowFromExpirydate = DateTime.Now.AddDays(Convert.ToDouble(skuInfo.ShelfLife));

                                        foreach (LotAttributeInfo lot in lotAttributeInfos)
                                        {
                                            // Computed expiry: take a lot produced 100 days ago.
                                            // With ShelfLife 120 the expiry is 20 days ahead,
                                            // which lies inside the window now..now+120, so the
                                            // result is ABoutToExpire. With ShelfLife 90 the
                                            // expiry is 10 days past, so the result is Expired.
                                            DateTime lotExpiryDate = lot.ProduceDate.AddDays(Convert.ToDouble(skuInfo.ShelfLife));
                                            if (now <= lotExpiryDate && nowFromExpirydate >= lotExpiryDate)
                                            {
                                                expireType = "ABoutToExpire";
                                            }
                                            else if (now > lotExpiryDate)
                                            {
                                                expireType = "Expired";
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The flag is written on every row. It is an empty string when the SKU is
                        // missing, when expiry checking is off, when ShelfLife is not positive, or
                        // when no lot falls in the window.
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["EXPIRY_TYPE"] = expireType;
                        PackInfo packInfo = null;
                        // Packs are cached by PACK_ID in dicPack. The pick and preallocation loops
                        // below share this cache, so a pack already loaded for a detail row is
                        // reused there without another query.
                        if (dicPack.ContainsKey(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PACK_ID"].ToString()))
                        {
                            packInfo = dicPack[ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PACK_ID"].ToString()];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PACK_ID"].ToString(), dataBaseID[0]);
                            dicPack.Add(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PACK_ID"].ToString(), packInfo);
                        }
                        // Each stored quantity in the row is replaced in place by
                        // InboundHelper.ExchangeUom, using the row's pack, its UOM_ID and the mode
                        // "R". Convert.ToDecimal throws if a quantity column holds DBNull, and the
                        // remaining quantity columns are handled the same way.
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["ORIGINAL_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["ORIGINAL_QTY"]), "R");
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OPEN_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["OPEN_QTY"]), "R");
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SHIPPED_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["SHIPPED_QTY"]), "R");
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["ADJUSTED_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["ADJUSTED_QTY"]), "R");
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PREALLOCATED_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PREALLOCATED_QTY"]), "R");
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["ALLOCATED_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["ALLOCATED_QTY"]), "R");
                        ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PICKED_QTY"] = inboundHelper.ExchangeUom(packInfo, ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["UOM_ID"].ToString(), Convert.ToDecimal(ordersInfo.DataSetOrderDetailInfo.Tables[2].Rows[count]["PICKED_QTY"]), "R");
                    }
                }

                // Shipped details use the pick-detail query with an extra condition that limits
                // PD.STATUS to Shipped. The unfiltered call fills PickDetailInfos. Only
                // PickDetailInfos and PreallocatePickDetailInfos are converted below;
                // ShippedDetailInfos and the container rows keep their stored quantities.
                ordersInfo.PreallocatePickDetailInfos = preallocatePickDetailDA.GetPreallocatePickDetailListByID(ordersInfo.OrderID, dataBaseID[0]);
                ordersInfo.PickDetailInfos = pickDetailDA.GetPickDetailByOrderID(ordersInfo.OrderID, dataBaseID[0], pubParasInfo);
                ordersInfo.ShippedDetailInfos = pickDetailDA.GetPickDetailByOrderID(ordersInfo.OrderID, " AND PD.STATUS = 'Shipped' ", dataBaseID[0], pubParasInfo);
                ordersInfo.ShipmentContainerInfos = shipmentContainerDA.GetShipmentContainerByOrderID(ordersInfo.OrderID, dataBaseID[0]);

                if (ordersInfo.PickDetailInfos != null && ordersInfo.PickDetailInfos.Count > 0)
                {
                    // Each pick line is converted in place with its own PackID and UomID, reusing
                    // the packs already cached from the DataSet rows.
                    for (int i = 0; i < ordersInfo.PickDetailInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (dicPack.ContainsKey(ordersInfo.PickDetailInfos[i].PackID))
                        {
                            packInfo = dicPack[ordersInfo.PickDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.PickDetailInfos[i].PackID, dataBaseID[0]);
                            dicPack.Add(ordersInfo.PickDetailInfos[i].PackID, packInfo);
                        }
                        ordersInfo.PickDetailInfos[i].Qty = inboundHelper.ExchangeUom(packInfo, ordersInfo.PickDetailInfos[i].UomID, ordersInfo.PickDetailInfos[i].Qty, "R");
                    }
                }

                if (ordersInfo.PreallocatePickDetailInfos != null && ordersInfo.PreallocatePickDetailInfos.Count > 0)
                {
                    for (int i = 0; i < ordersInfo.PreallocatePickDetailInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (dicPack.ContainsKey(ordersInfo.PreallocatePickDetailInfos[i].PackID))
                        {
                            packInfo = dicPack[ordersInfo.PreallocatePickDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.PreallocatePickDetailInfos[i].PackID, dataBaseID[0]);
                            dicPack.Add(ordersInfo.PreallocatePickDetailInfos[i].PackID, packInfo);
                        }

                        //修改预分配的UomID为预分配的单位所对应的Uom
                        string allowedUom = outboundMgtBLL.ExchangeAllocateStratetyUom2PackUom(packInfo, ordersInfo.PreallocatePickDetailInfos[i].UomID);

                        // A preallocation line arrives with a UomID from the allocation strategy.
                        // ExchangeAllocateStratetyUom2PackUom maps it to a pack UOM, which is
                        // written back to the line before Qty and AllocatedQty are converted with
                        // it. The line's UomID and its converted quantities therefore refer to the
                        // same unit.
                        ordersInfo.PreallocatePickDetailInfos[i].UomID = allowedUom;
                        ordersInfo.PreallocatePickDetailInfos[i].Qty = inboundHelper.ExchangeUom(packInfo, allowedUom, ordersInfo.PreallocatePickDetailInfos[i].Qty, "R");
                        ordersInfo.PreallocatePickDetailInfos[i].AllocatedQty = inboundHelper.ExchangeUom(packInfo, allowedUom, ordersInfo.PreallocatePickDetailInfos[i].AllocatedQty, "R");
                    }
                }
            }

            // Returns null when no order with that ID exists; otherwise the header comes back with
            // all lists attached and their quantities converted.
            return ordersInfo;
        }

        /// <summary>
        /// 根据发货订单ID查询 明细表信息 （根据ID查询订单）
        /// </summary>
        /// <param name="ordersID"></param>
        /// <returns></returns>
        public OrdersInfo GetOrdersInfoByID(string ordersID)
        {
            // Works on the OrderDetailInfos object list rather than a DataSet, and computes no
            // totals. It sets ExpiryType on each detail line and then converts all seven quantity
            // fields of every line. A missing header returns null.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(ordersID, dataBaseID[0], pubParasInfo);
            if (ordersInfo != null)
            {
                ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(ordersInfo.OrderID, dataBaseID[0], pubParasInfo);
                if (ordersInfo.OrderDetailInfos != null)
                {
                    // Uses the same owner-plus-SKU caches and expiry rules as
                    // GetOrdersInfoByQueryEntity, applied to each OrderDetailInfo; the result goes
                    // into info.ExpiryType.
                    Dictionary<string, SkuInfo> dicOrderInfos = new Dictionary<string, SkuInfo>();
                    Dictionary<string, List<LotAttributeInfo>> dicLotAtts = new Dictionary<string, List<LotAttributeInfo>>();
                    foreach (OrderDetailInfo info in ordersInfo.OrderDetailInfos)
                    {
                        string expireType = string.Empty;
                        SkuInfo skuInfo = null;
                        if (dicOrderInfos.ContainsKey(info.OwnerID + info.SkuID))
                        {
                            skuInfo = dicOrderInfos[info.OwnerID + info.SkuID];
                        }
                        else
                        {
                            skuInfo = skuDA.GetSkuByID(info.OwnerID, info.SkuID, dataBaseID[0]);
                            dicOrderInfos.Add(info.OwnerID + info.SkuID, skuInfo);
                        }

                        if (skuInfo != null)
                        {
                            //如果1：启用效期判断。 2：按照有效期、生成日期判断
                            if (skuInfo.ShelfLifeIndicator == "Y")
                            {
                                List<LotAttributeInfo> lotAttributeInfos = null;
                                if (dicLotAtts.ContainsKey(info.OwnerID + info.SkuID))
                                {
                                    lotAttributeInfos = dicLotAtts[info.OwnerID + info.SkuID];
                                }
                                else
                                {
                                    lotAttributeInfos = lotAttributeDA.GetInvLotAttributeByID(info.OwnerID, info.SkuID, dataBaseID[0]);
                                    dicLotAtts.Add(info.OwnerID + info.SkuID, lotAttributeInfos);
                                }
                                // For code type E, each lot's stored ExpiryDate is compared with
                                // the window now..now+ShelfLife, and lots with a default
                                // ExpiryDate are skipped. For other code types the expiry is
                                // ProduceDate plus ShelfLife days.
                                if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                                {
                                    if (skuInfo.ShelfLife > 0) //大于零 计算出
                                    {
                                        DateTime now = DateTime.Now;
                                        DateTime nowFromExpirydate = DateTime.Now.AddDays(Convert.ToDouble(skuInfo.ShelfLife));

                                        DateTime tmp = new DateTime();
                                        foreach (LotAttributeInfo lot in lotAttributeInfos)
                                        {
                                            if (lot.ExpiryDate != tmp)
                                            {
                                                if (now <= lot.ExpiryDate && nowFromExpirydate >= lot.ExpiryDate)
                                                {
                                                    expireType = "ABoutToExpire";
                                                }
                                                else if (now > lot.ExpiryDate)
                                                {
                                                    expireType = "Expired";
                                                    // One expired lot of the owner and SKU ends the scan
                                                    // and sets Expired for this line.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (skuInfo.ShelfLife > 0) //大于零 计算出
                                    {
                                        DateTime now = DateTime.Now;
                                        DateTime nowFromExpirydate = DateTime.Now.AddDays(Convert.ToDouble(skuInfo.ShelfLife));

                                        foreach (LotAttributeInfo lot in lotAttributeInfos)
                                        {
                                            DateTime lotExpiryDate = lot.ProduceDate.AddDays(Convert.ToDouble(skuInfo.ShelfLife));
                                            if (now <= lotExpiryDate && nowFromExpirydate >= lotExpiryDate)
                                            {
                                                expireType = "ABoutToExpire";
                                            }
                                            else if (now > lotExpiryDate)
                                            {
                                                expireType = "Expired";
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // A line gets an empty ExpiryType when its SKU is not found, when checking
                        // is off for the SKU, or when no lot of that SKU falls in or past the
                        // window.
                        info.ExpiryType = expireType;
                    }
                    
                }

                // The related lists are loaded before any conversion. dicPack is created once, so
                // the detail, pick and preallocation loops share the packs they have already
                // looked up.
                ordersInfo.PreallocatePickDetailInfos = preallocatePickDetailDA.GetPreallocatePickDetailListByID(ordersInfo.OrderID, dataBaseID[0]);
                ordersInfo.PickDetailInfos = pickDetailDA.GetPickDetailByOrderID(ordersInfo.OrderID, dataBaseID[0], pubParasInfo);
                ordersInfo.ShippedDetailInfos = pickDetailDA.GetPickDetailByOrderID(ordersInfo.OrderID, " AND PD.STATUS = 'Shipped' ", dataBaseID[0], pubParasInfo);
                ordersInfo.ShipmentContainerInfos = shipmentContainerDA.GetShipmentContainerByOrderID(ordersInfo.OrderID, dataBaseID[0]);

                InboundHelper inboundHelper = new InboundHelper();
                OutboundMgtBLL outboundMgtBLL = new OutboundMgtBLL();
                Dictionary<string, PackInfo> dicPack = new Dictionary<string, PackInfo>();

                if (ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                {
                    for (int i = 0; i < ordersInfo.OrderDetailInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (dicPack.ContainsKey(ordersInfo.OrderDetailInfos[i].PackID))
                        {
                            packInfo = dicPack[ordersInfo.OrderDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.OrderDetailInfos[i].PackID, dataBaseID[0]);
                            dicPack.Add(ordersInfo.OrderDetailInfos[i].PackID, packInfo);
                        }
                        // Conversion runs after the expiry pass and changes OriginalQty, OpenQty,
                        // ShippedQty, AdjustedQty, PreallocatedQty, AllocatedQty and PickedQty in
                        // place. Each call uses the line's PackID and UomID with the mode "R".
                        ordersInfo.OrderDetailInfos[i].OriginalQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].OriginalQty, "R");
                        ordersInfo.OrderDetailInfos[i].OpenQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].OpenQty, "R");
                        ordersInfo.OrderDetailInfos[i].ShippedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].ShippedQty, "R");
                        ordersInfo.OrderDetailInfos[i].AdjustedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].AdjustedQty, "R");
                        ordersInfo.OrderDetailInfos[i].PreallocatedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].PreallocatedQty, "R");
                        ordersInfo.OrderDetailInfos[i].AllocatedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].AllocatedQty, "R");
                        ordersInfo.OrderDetailInfos[i].PickedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].PickedQty, "R");
                    }
                }

                if (ordersInfo.PickDetailInfos != null && ordersInfo.PickDetailInfos.Count > 0)
                {
                    for (int i = 0; i < ordersInfo.PickDetailInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (dicPack.ContainsKey(ordersInfo.PickDetailInfos[i].PackID))
                        {
                            packInfo = dicPack[ordersInfo.PickDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.PickDetailInfos[i].PackID, dataBaseID[0]);
                            dicPack.Add(ordersInfo.PickDetailInfos[i].PackID, packInfo);
                        }
                        // Pick lines are converted with their own pack and UOM, like the detail
                        // lines.
                        ordersInfo.PickDetailInfos[i].Qty = inboundHelper.ExchangeUom(packInfo, ordersInfo.PickDetailInfos[i].UomID, ordersInfo.PickDetailInfos[i].Qty, "R");
                    }
                }

                if (ordersInfo.PreallocatePickDetailInfos != null && ordersInfo.PreallocatePickDetailInfos.Count > 0)
                {
                    for (int i = 0; i < ordersInfo.PreallocatePickDetailInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (dicPack.ContainsKey(ordersInfo.PreallocatePickDetailInfos[i].PackID))
                        {
                            packInfo = dicPack[ordersInfo.PreallocatePickDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.PreallocatePickDetailInfos[i].PackID, dataBaseID[0]);
                            dicPack.Add(ordersInfo.PreallocatePickDetailInfos[i].PackID, packInfo);
                        }

                        //修改预分配的UomID为预分配的单位所对应的Uom
                        string allowedUom = outboundMgtBLL.ExchangeAllocateStratetyUom2PackUom(packInfo, ordersInfo.PreallocatePickDetailInfos[i].UomID);

                        // As in GetOrdersInfoByQueryEntity, the strategy UOM is replaced by the
                        // matching pack UOM before both quantities are converted with it.
                        ordersInfo.PreallocatePickDetailInfos[i].UomID = allowedUom;
                        ordersInfo.PreallocatePickDetailInfos[i].Qty = inboundHelper.ExchangeUom(packInfo, allowedUom, ordersInfo.PreallocatePickDetailInfos[i].Qty, "R");
                        ordersInfo.PreallocatePickDetailInfos[i].AllocatedQty = inboundHelper.ExchangeUom(packInfo, allowedUom, ordersInfo.PreallocatePickDetailInfos[i].AllocatedQty, "R");
                    }
                }
            }

            return ordersInfo;
        }

        /// <summary>
        /// 根据orderID获取重量方法
        /// 方法：将订单重量数据根据订单数据查询出来，更新成订单的总重量
        /// </summary>
        /// <param name="orderID"></param>
        public OrdersInfo GetShippingWeightByOrderID(string orderID)
        {
            // Passes the call straight to the data layer and returns its result without further
            // processing.
            OrdersInfo ordersInfo = ordersDA.GetShippingWeightByOrderID(orderID, dataBaseID[0], pubParasInfo);
            return ordersInfo;
        }

        /// <summary>
        /// 根据OrderID获取复核信息
        /// </summary>
        /// <param name="orderID"></param>
        public List<OrdersInfo> GetShippingReviewByOrderID(string orderID, string ShippingReviewType)
        {
            // If ShippingReviewType is "ShippingOrder", orderID is treated as a single order ID.
            // Any other value treats it as a wave ID and loads every order in that wave. Each
            // order must be in status PICKED, compared in upper case, or an exception is thrown.
            // Detail lines are attached only after an order passes the check.
            List<OrdersInfo> ordersInfoList = new List<OrdersInfo>();
            if (ShippingReviewType == "ShippingOrder")
            {
                OrdersInfo ordersInfo = ordersDA.GetShippingReviewByOrderID(orderID, dataBaseID[0], pubParasInfo);
                // A missing order produces an empty list, not an error.
                if (ordersInfo != null)
                {
                    if (ordersInfo.Status.ToUpper() != "PICKED")
                    {
                        throw new Exception("发货单" + orderID + "状态不等于拣货完成,无法进行复核!");
                    }
                    else
                    {
                        ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(orderID, dataBaseID[0], pubParasInfo);
                        ordersInfoList.Add(ordersInfo);
                    }
                }
            }
            else
            {
                // In this branch orderID holds a wave ID, and that ID is what the exception text
                // below reports when any order of the wave is not PICKED.
                ordersInfoList = waveDetailDA.GetOrdersInfoByWaveID(orderID, dataBaseID[0], pubParasInfo);
                foreach (OrdersInfo info in ordersInfoList)
                {
                    if (info.Status.ToUpper() != "PICKED")
                    {
                        throw new Exception("发货单" + orderID + "状态不等于拣货完成,无法进行复核!");
                    }
                    else
                    {
                        info.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(info.OrderID, dataBaseID[0], pubParasInfo);
                    }
                }
            }
            return ordersInfoList;
        }

        /// <summary>
        /// 根据OrderID确认复核成功
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string ConfirmShippingReviewByOrderID(List<OrdersInfo> orderList)
        {
            // Marks a batch of orders as Reviewed in one transaction, so a failure on any order
            // rolls back the whole batch and the error goes to CommonErrorHandler. The result
            // lists each order whose header update reported rows, each followed by a semicolon:
            // orders A and B give "A;B;".
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string strSuccess = string.Empty;
            try
            {
                //获取发货单状态
                WaveBLL bll = new WaveBLL(pubParasInfo);
                // One WaveBLL is created with the same session parameters and reused for every
                // order to recompute the wave status.
                foreach (OrdersInfo ordersInfo in orderList)
                {
                    if (!string.IsNullOrEmpty(ordersInfo.OrderID))
                    {
                        // Detail, wave-detail and wave updates run only when the header update
                        // reports at least one row; orders with an empty ID are skipped. The wave
                        // status update comes after the wave-detail rows are set to Reviewed, and
                        // it receives the same database and transaction.
                        if( ordersDA.UpdateOrdersStatus(database, tran,ordersInfo.OrderID, OrderStatus.Reviewed, pubParasInfo.UserID, dataBaseID[0]) > 0)
                        {
                            orderDetailDA.UpdateOrderDetailStatus(database, tran, ordersInfo.OrderID, OrderStatus.Reviewed, pubParasInfo.UserID, dataBaseID[0]);
                            strSuccess = strSuccess + ordersInfo.OrderID + ";";
                            waveDetailDA.UpdateWaveDetailStatusByOrderID(database,tran, ordersInfo.OrderID, OrderStatus.Reviewed, pubParasInfo.UserID, dataBaseID[0]);
                            bll.UpdateWaveStatusByOrderID(database, tran, ordersInfo.OrderID);
                        }
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            finally
            {
                conn.Close();
            }
            return strSuccess;
        }

        /// <summary>
        /// 根据订单ID查询 明细表信息 （根据ID查询订单）
        /// </summary>
        /// <param name="ordersID"></param>
        /// <returns></returns>
        public OrdersInfo GetOrdersInfoAndDetailListByID(string ordersID,String ContainerID)
        {
            // A variant limited to one container. Detail lines and shipment containers are loaded
            // by order ID and ContainerID together, and only the detail quantities are converted.
            // No expiry flags, pick lines or preallocation lines are loaded.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(ordersID, dataBaseID[0], pubParasInfo);
            if (ordersInfo != null)
            {
                ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderIDAndContainerID(ordersInfo.OrderID, ContainerID, dataBaseID[0], pubParasInfo);
                ordersInfo.ShipmentContainerInfos = shipmentContainerDA.GetShipmentContainerListByOrderID(ordersInfo.OrderID, ContainerID, dataBaseID[0]);

                InboundHelper inboundHelper = new InboundHelper();
                OutboundMgtBLL outboundMgtBLL = new OutboundMgtBLL();

                if (ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                {
                    // A pack cache for this call only, so lines that share a PackID cost one
                    // lookup.
                    Dictionary<string, PackInfo> dicPack = new Dictionary<string, PackInfo>();
                    for (int i = 0; i < ordersInfo.OrderDetailInfos.Count; i++)
                    {
                        PackInfo packInfo = null;
                        if (dicPack.ContainsKey(ordersInfo.OrderDetailInfos[i].PackID))
                        {
                            packInfo = dicPack[ordersInfo.OrderDetailInfos[i].PackID];
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(ordersInfo.OrderDetailInfos[i].PackID, dataBaseID[0]);
                            dicPack.Add(ordersInfo.OrderDetailInfos[i].PackID, packInfo);
                        }
                        ordersInfo.OrderDetailInfos[i].OriginalQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].OriginalQty, "R");
                        ordersInfo.OrderDetailInfos[i].OpenQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].OpenQty, "R");
                        ordersInfo.OrderDetailInfos[i].ShippedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].ShippedQty, "R");
                        ordersInfo.OrderDetailInfos[i].AdjustedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].AdjustedQty, "R");
                        ordersInfo.OrderDetailInfos[i].PreallocatedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].PreallocatedQty, "R");
                        ordersInfo.OrderDetailInfos[i].AllocatedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].AllocatedQty, "R");
                        ordersInfo.OrderDetailInfos[i].PickedQty = inboundHelper.ExchangeUom(packInfo, ordersInfo.OrderDetailInfos[i].UomID, ordersInfo.OrderDetailInfos[i].PickedQty, "R");
                    }
                }
            }


            return ordersInfo;
        }

        /// <summary>
        /// 新增发货订单
        /// </summary>
        /// <param name="ordersInfo"></param>
        public string InsertOrders(OrdersInfo ordersInfo)
        {
            // Validation runs before the transaction opens and uses the non-transactional check
            // overloads. It covers the owner, the ports, the carrier, the consignee, the bill-to
            // party and the order ID. Each failed check calls ShowAlertMessage with a message
            // code, the session language and the offending value. A local owner accessor is
            // created here, separate from the static ownerDA.
            IOwnerDA ownerDataAccess = DALFactory.DataAccess.CreateOwnerDA();
            // A false result from CheckTradePartnerIDUnique raises F7100_003 and skips the
            // authorization check. Otherwise CheckAuthorizationOwnerByUserID must return true for
            // the session user.
            if (!ownerDataAccess.CheckTradePartnerIDUnique(ordersInfo.OwnerID, dataBaseID[0]))
            {
                PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OwnerID });
            }
            else
            {
                if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, ordersInfo.OwnerID))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OwnerID });
                }
            }

            PortInfo portInfo;
            if (!string.IsNullOrEmpty(ordersInfo.DestinationPort))
            {
                portInfo = portDA.GetPortByID(ordersInfo.DestinationPort, dataBaseID[0]);
                // A port is rejected when it is not found or when IsActive is "N"; any other
                // IsActive value passes. UpdateOrdres checks ports with CheckPortIDUnique instead.
                if (portInfo == null || portInfo.IsActive == "N")
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DestinationPort });
                }
            }
            if (!string.IsNullOrEmpty(ordersInfo.DeparturePort))
            {
                portInfo = portDA.GetPortByID(ordersInfo.DeparturePort, dataBaseID[0]);
                if (portInfo == null || portInfo.IsActive == "N")
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DeparturePort });
                }
            }

            if (!string.IsNullOrEmpty(ordersInfo.CarrierID))
            {
                if (!carrierDA.CheckCarrierIDUnique(ordersInfo.CarrierID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                }
                else
                {
                    if (!carrierDA.CheckAuthorizationCarrierUserID(ordersInfo.CarrierID, dataBaseID[0], pubParasInfo))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                    }
                }
            }

            if (!string.IsNullOrEmpty(ordersInfo.ConsigneeID))
            {
                // Consignee validation depends on the order type. For Return, compared ignoring
                // case, the consignee is checked as a vendor. For Transfer it is not checked. For
                // every other type it is checked as a customer. The Transfer test here is an exact
                // comparison with OrderTypes.Transfer, while the transaction below compares
                // Type.ToUpper() with TRANSFER.
                if (string.Compare(ordersInfo.Type, "Return", true) == 0)
                {
                    if (!vendorDA.CheckVendorIDUnique(ordersInfo.ConsigneeID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!vendorDA.CheckAuthorizationVendorIDUserID(ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2130_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                        }
                    }
                }
                else
                {
                    if (ordersInfo.Type != OrderTypes.Transfer)
                    {
                        if (!customerDA.CheckCustomerIDUnique(ordersInfo.ConsigneeID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                        }
                        else
                        {
                            if (!customerDA.CheckAuthorizationCustomerIDUserID(ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(ordersInfo.BillToID))
            {
                if (!billingEntityDA.CheckBillingEntityIDUnique(ordersInfo.BillToID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2150_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                }
                else
                {
                    if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(ordersInfo.BillToID, pubParasInfo, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                    }
                }
            }

            // The polarity differs from the other checks: here a true result from
            // CheckOrdersIDUnique raises F7100_005. An empty OrderID gets the next number from the
            // ORDERS series through GenNextNumStr, before the transaction starts.
            if (!string.IsNullOrEmpty(ordersInfo.OrderID))
            {
                if (ordersDA.CheckOrdersIDUnique(ordersInfo.OrderID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OrderID });
                }
            }
            else
            {
                ordersInfo.OrderID = commonMethod.GenNextNumStr("ORDERS", dataBaseID[0]);
            }

            // The owner record is read here for the copy path, where its Finance_Logistical_Ctrl
            // value decides whether copying is allowed.
            TradePartnerInfo ownerInfo = ownerDataAccess.GetTradePartnerByID(ordersInfo.OwnerID, dataBaseID[0]);

            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string strSuccess = string.Empty;
            AuditDataBLL dal = new AuditDataBLL();
            try
            {
                string intransitID = string.Empty;
                // A transfer order first gets an in-transit header, numbered inside the
                // transaction. The source warehouse comes from currentWhName and the destination
                // from ordersInfo.DestWhDbID, both parsed with int.Parse, so a non-numeric value
                // throws and rolls back the insert. The header starts as New with an empty
                // ReceiptID, and it takes ActualShipDate and DeliveryDate as its ship date and
                // expected receipt date.
                if (ordersInfo.Type.ToUpper() == "TRANSFER")
                {
                    intransitID = commonMethod.GenNextNumStr(database, tran, "INTRANSIT", dataBaseID[0]);
                    IntransitInfo intransitInfo = new IntransitInfo();
                    intransitInfo.IntransitID = intransitID;
                    intransitInfo.SrcWhDbID = int.Parse(currentWhName);
                    intransitInfo.DestWhDbID = int.Parse(ordersInfo.DestWhDbID);
                    intransitInfo.OwnerID = ordersInfo.OwnerID;
                    intransitInfo.OrderID = ordersInfo.OrderID;
                    intransitInfo.ReceiptID = "";//insert时为空，当发货单拆单后有关联的ID
                    intransitInfo.OrderDate = ordersInfo.OrderDate;
                    intransitInfo.Status = "New";
                    intransitInfo.ActualShipDate = ordersInfo.ActualShipDate;
                    intransitInfo.ExpectedReceiptDate = ordersInfo.DeliveryDate;
                    intransitInfo.IsActive = "Y";
                    intransitInfo.CreatedBy = ordersInfo.CreatedBy;
                    intransitInfo.UpdatedBy = ordersInfo.UpdatedBy;
                    intransitInfo.CreatedDate = DateTime.Now;
                    intransitInfo.UpdatedDate = DateTime.Now;
                    
                    // The insert receives the whole dataBaseID list, while the audit call uses
                    // only dataBaseID[0].
                    IntransitDA.InsertIntransit(database, tran, intransitInfo, dataBaseID);
                    dal.InsertAuditData<IntransitInfo>(database, tran, null, intransitInfo, AuditAction.Insert, pubParasInfo.UserID, "INTRANSIT", dataBaseID[0]);
                }

                // IntransitID is set on the order only when a transfer header was created, which
                // links the order to it before the order row is written.
                if (!string.IsNullOrEmpty(intransitID))
                {
                    ordersInfo.IntransitID = intransitID;
                }

                // BatchFlag is always reset to N on insert, whatever value the caller sent.
                ordersInfo.BatchFlag = "N";

                //新增发货订单信息
                ordersInfo.CreatedDate = DateTime.Now;
                ordersInfo.UpdatedDate = DateTime.Now;
                // strSuccess takes the order ID only when the header insert reports a row, and it
                // is the method's return value. An empty result therefore means the header insert
                // did not report a row or failed before that point.
                if (ordersDA.InsertOrders(database, tran, ordersInfo, dataBaseID[0]) > 0)
                {
                    // An attached manpower record is stamped with the final OrderID, which may
                    // have just been generated, and is inserted in the same transaction.
                    if (ordersInfo.ManPowerResourceInfo != null)
                    {
                        ordersInfo.ManPowerResourceInfo.OrderID = ordersInfo.OrderID;
                        ordersInfo.ManPowerResourceInfo.CreatedDate = DateTime.Now;
                        ordersInfo.ManPowerResourceInfo.UpdatedDate = DateTime.Now;
                        ManPowerResourceInfo manpowerInfo = ordersInfo.ManPowerResourceInfo;

                        manpowerResourceDA.InsertManPowerResource(database, tran, manpowerInfo, dataBaseID[0]);
                    }

                    dal.InsertAuditData<OrdersInfo>(database, tran, null, ordersInfo, AuditAction.Insert, pubParasInfo.UserID, "ORDERS", dataBaseID[0]);
                    strSuccess = ordersInfo.OrderID;
                }

                //新增复制明细？
                if (ordersInfo.IsCopy == "Y")
                {
                    // Copy path, for IsCopy "Y": the detail lines of OldOrderID are copied to the
                    // new order in the database, then read back inside the transaction to write
                    // audit rows and, for transfers, one in-transit line per copied line. An owner
                    // whose Finance_Logistical_Ctrl is not "N" raises an exception, which also
                    // rolls back the header.
                    if (ownerInfo.Finance_Logistical_Ctrl == "N")
                    {
                        orderDetailDA.IsCopyOrderDetail(database, tran, ordersInfo.OrderID, ordersInfo.OldOrderID, pubParasInfo.UserID, dataBaseID[0]);
                        //查询 更新过后的Detail
                        ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(database, tran, ordersInfo.OrderID, dataBaseID[0], pubParasInfo);

                        if (ordersInfo.OrderDetailInfos != null)
                        {
                            for (int i = 0; i < ordersInfo.OrderDetailInfos.Count; i++)
                            {
                                // The copied lines get strSuccess as their OrderID for the audit
                                // record; it holds the new order ID only if the header insert
                                // reported a row.
                                ordersInfo.OrderDetailInfos[i].OrderID = strSuccess;
                                if (!string.IsNullOrEmpty(intransitID))
                                {
                                    IntransitDetailInfo idInfo = new IntransitDetailInfo();
                                    idInfo.IntransitID = intransitID;
                                    // Each in-transit line mirrors its order line. OrderLineID and
                                    // LineID both take the order LineID, Qty takes OriginalQty,
                                    // ShippedQty is copied, and ReceiptLineID and ReceivedQty
                                    // start at 0.
                                    idInfo.OrderLineID = ordersInfo.OrderDetailInfos[i].LineID;
                                    idInfo.ReceiptLineID = 0;
                                    idInfo.LineID = ordersInfo.OrderDetailInfos[i].LineID;
                                    idInfo.OwnerID = ordersInfo.OrderDetailInfos[i].OwnerID;
                                    idInfo.SkuID = ordersInfo.OrderDetailInfos[i].SkuID;
                                    idInfo.UomID = ordersInfo.OrderDetailInfos[i].UomID;
                                    idInfo.PackID = ordersInfo.OrderDetailInfos[i].PackID;
                                    idInfo.Qty = ordersInfo.OrderDetailInfos[i].OriginalQty;
                                    idInfo.ShippedQty = ordersInfo.OrderDetailInfos[i].ShippedQty;
                                    idInfo.ReceivedQty = 0;
                                    idInfo.Status = IntransitStatus.New;
                                    idInfo.CreatedBy = pubParasInfo.UserID;
                                    idInfo.UpdatedBy = pubParasInfo.UserID;

                                    IntransitDetailDA.InsertIntransitDetail(database, tran, idInfo, dataBaseID);
                                    dal.InsertAuditData<IntransitDetailInfo>(database, tran, null, idInfo, AuditAction.Insert, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                                }
                                dal.InsertAuditData<OrderDetailInfo>(database, tran, null, ordersInfo.OrderDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("该货主启用了金融物流控制,不允许复制新增发货订单!");
                    }
                }
                else
                {
                    // The non-copy path requires IsCopy to be exactly "N" and at least one line,
                    // so any other IsCopy value inserts no lines. Each line is checked as an order
                    // ID and line ID pair, and a true result raises F7100_006. The line is then
                    // stamped with the session user and the current time, inserted and audited.
                    // Unlike the copy path, this path writes no in-transit lines.
                    if (ordersInfo.IsCopy == "N" && ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                    {
                        for (int i = 0; i < ordersInfo.OrderDetailInfos.Count; i++)
                        {
                            ordersInfo.OrderDetailInfos[i].OrderID = strSuccess;
                            if (orderDetailDA.CheckOrderDetailIDUnique(database, tran, ordersInfo.OrderDetailInfos[i].OrderID, ordersInfo.OrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OrderDetailInfos[i].OrderID, ordersInfo.OrderDetailInfos[i].LineID.ToString() });
                            }
                            else
                            {
                                ordersInfo.OrderDetailInfos[i].CreatedDate = DateTime.Now;
                                ordersInfo.OrderDetailInfos[i].UpdatedDate = DateTime.Now;
                                ordersInfo.OrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                                ordersInfo.OrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                                orderDetailDA.InsertOrderDetail(database, tran, ordersInfo.OrderDetailInfos[i], dataBaseID[0]);
                                dal.InsertAuditData<OrderDetailInfo>(database, tran, null, ordersInfo.OrderDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                            }
                        }
                    }
                }
                // The header, the optional in-transit data, the manpower record, the lines and all
                // audit rows are committed together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            finally
            {
                conn.Close();
            }
            return strSuccess;

        }
        /// <summary>
        /// 删除发货订单
        /// </summary>
        /// <param name="orderID"></param>
        public string DeleteOrders(List<string> orderID)
        {
            // Deletes orders and everything linked to them in one transaction, children first:
            // in-transit details, in-transit headers, order details, then order headers. Each
            // order is read before the deletes so its old values can go into the audit log.
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            AuditDataBLL dal = new AuditDataBLL();
            List<string> list = new List<string>();
            string strSuccess = string.Empty;
            try
            {
                List<OrdersInfo> list_ordersInfo = new List<OrdersInfo>();
                OrdersInfo ordersInfo = null;
                foreach (string id in orderID)
                {
                    // list_ordersInfo stays aligned by index with orderID, because each ID adds
                    // exactly one entry, null if the order is not found. The audit loop below
                    // depends on that alignment.
                    ordersInfo = ordersDA.GetOrdersByID(database, tran, id, dataBaseID[0], pubParasInfo);
                    list_ordersInfo.Add(ordersInfo);
                }
                IntransitDetailDA.DeleteIntransitDetailByOrderID(database, tran, orderID, dataBaseID[0]);
                IntransitDA.DeleteIntransitByOrderID(database, tran, orderID, dataBaseID[0]);
                orderDetailDA.DeleteOrderDetail(database, tran, orderID, dataBaseID);
                // Manpower rows and audit entries are handled only when the header delete reports
                // rows. The manpower delete receives two parallel lists of equal length that pair
                // each order ID with the type "SO".
                if (ordersDA.DeleteOrders(database, tran, orderID, dataBaseID) > 0)
                {
                    List<string> orderTypes = new List<string>();
                    List<string> orderIDs = new List<string>();
                    for (int i = 0; i < orderID.Count; i++)
                    {
                        orderTypes.Add("SO");
                        orderIDs.Add(orderID[i]);
                    }
                    manpowerResourceDA.DeleteManPowerResource(database, tran, orderIDs, orderTypes, dataBaseID[0]);

                    for (int i = 0; i < orderID.Count; i++)
                    {
                        dal.InsertAuditData<OrdersInfo>(database, tran, list_ordersInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "ORDERS", dataBaseID[0]);
                        // IDs A and B build "A,B,", which is returned as "A,B". Once the header
                        // delete reports any rows, the string lists every requested ID.
                        strSuccess = strSuccess + orderID[i] + ",";
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            finally
            {
                conn.Close();
            }
            // Removes the trailing comma. An empty result means the header delete reported no rows
            // or the work failed before the audit loop.
            if (strSuccess.Length > 0)
            {
                return strSuccess.Substring(0, strSuccess.Length - 1);
            }
            else
            {
                return strSuccess;
            }
        }

        /// <summary>
        /// 更新发货订单的重量信息
        /// </summary>
        /// <param name="orderID"></param>
        public string UpdateOrdersByShippingWeight(OrdersInfo ordersInfo)
        {
            // Runs without an explicit transaction. The current order is read for the audit, the
            // weight update runs, and the audit row is written only when the update reports rows.
            // The method returns the order ID on success and an empty string otherwise; exceptions
            // go to CommonErrorHandler.
            string strSuccess = string.Empty;
            AuditDataBLL dal = new AuditDataBLL();
            try
            {
                OrdersInfo ordersOrg = ordersDA.GetOrdersByID(ordersInfo.OrderID, dataBaseID[0], pubParasInfo);

                // UpdatedBy comes from the session user here, whereas UpdateOrdres copies it from
                // CreatedBy.
                ordersInfo.UpdatedBy = pubParasInfo.UserID;
                ordersInfo.UpdatedDate = DateTime.Now;
                if (ordersDA.UpdateOrdersByShippingWeight(ordersInfo, dataBaseID[0]) > 0)
                {
                    dal.InsertAuditData<OrdersInfo>(ordersOrg, ordersInfo, AuditAction.Update, pubParasInfo.UserID, "ORDERS", dataBaseID[0]);
                    strSuccess = ordersInfo.OrderID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            return strSuccess;
        }


        /// <summary>
        /// 修改发货订单是否是取消的订单
        /// </summary>
        /// <param name="orderid"></param>
        /// <param name="isCancel"></param>
        /// <returns></returns>
        public string UpdateOrdersIsCancel(string orderid, string isCancel)
        {
            // A single data-layer update of the cancel flag, with no audit row. The method returns
            // orderid when a row changed and an empty string otherwise; exceptions go to
            // CommonErrorHandler.
            string strSuccess = string.Empty;

            try
            {
                if (ordersDA.UpdateOrdersIsCancel(orderid, isCancel, dataBaseID[0],pubParasInfo) > 0)
                {
                    strSuccess = orderid;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            return strSuccess;
        }

        /// <summary>
        /// 集货的时候修改包装类型
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string UpdateOrdersPackingType(List<string> orderID,string packingType)
        {
            // Each order is updated by its own data-layer call, with no shared transaction.
            // Updated IDs are appended with no separator, so orders A and B give "AB".
            string strSuccess = string.Empty;
            try
            {
                for (int i = 0; orderID.Count > i; i++)
                {
                    if (ordersDA.UpdateOrdersPackingType(orderID[i], packingType, dataBaseID[0], pubParasInfo) > 0)
                    {
                        strSuccess += orderID[i];
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            return strSuccess;
        }

        /// <summary>
        /// 修改发货订单
        /// </summary>
        /// <param name="ordersInfo"></param>
        public string UpdateOrdres(OrdersInfo ordersInfo)
        {
            // Unlike InsertOrders, validation runs inside the transaction through the
            // transactional check overloads. Ports are checked only with CheckPortIDUnique, with
            // no IsActive test, and there is no owner or order-ID check.
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string strSuccess = string.Empty;
            AuditDataBLL dal = new AuditDataBLL();
            try
            {
                if (!string.IsNullOrEmpty(ordersInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(database, tran, ordersInfo.CarrierID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(database, tran, ordersInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                        }
                    }
                }

                if (!string.IsNullOrEmpty(ordersInfo.DestinationPort))
                {
                    if (!portDA.CheckPortIDUnique(database, tran, ordersInfo.DestinationPort, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DestinationPort });
                    }
                }
                if (!string.IsNullOrEmpty(ordersInfo.DeparturePort))
                {
                    if (!portDA.CheckPortIDUnique(database, tran, ordersInfo.DeparturePort, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DeparturePort });
                    }
                }

                if (!string.IsNullOrEmpty(ordersInfo.ConsigneeID))
                {
                    if (string.Compare(ordersInfo.Type, "Return", true) == 0)
                    {
                        if (!vendorDA.CheckVendorIDUnique(database, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                        }
                        else
                        {
                            if (!vendorDA.CheckAuthorizationVendorIDUserID(database, tran, ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2130_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                            }
                        }
                    }
                    else
                    {
                        // As on insert, Transfer orders skip consignee validation, and Return
                        // orders are checked as vendors.
                        if (ordersInfo.Type != OrderTypes.Transfer)
                        {
                            if (!customerDA.CheckCustomerIDUnique(database, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                            }
                            else
                            {
                                if (!customerDA.CheckAuthorizationCustomerIDUserID(database, tran, ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(ordersInfo.BillToID))
                {
                    if (!billingEntityDA.CheckBillingEntityIDUnique(database, tran, ordersInfo.BillToID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                    }
                    else
                    {
                        if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(database, tran, ordersInfo.BillToID, pubParasInfo, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                        }
                    }
                }

                // If the order has an in-transit record, that record's expected receipt date and
                // actual ship date are updated from the order's DeliveryDate and ActualShipDate,
                // which keeps a transfer's in-transit dates in step with edits to the order.
                IntransitInfo inInfo = IntransitDA.GetIntransitByOrderID(database, tran, ordersInfo.OrderID, dataBaseID[0]);
                if (inInfo != null && !string.IsNullOrEmpty(inInfo.IntransitID))
                {
                    IntransitInfo intransitInfo = new IntransitInfo();
                    intransitInfo = inInfo;
                    intransitInfo.ExpectedReceiptDate = ordersInfo.DeliveryDate;
                    intransitInfo.ActualShipDate = ordersInfo.ActualShipDate;
                    intransitInfo.UpdatedBy = ordersInfo.UpdatedBy;
                    IntransitDA.UpdateIntransit(database, tran, intransitInfo, dataBaseID);
                    dal.InsertAuditData<IntransitInfo>(database, tran, inInfo, intransitInfo, AuditAction.Update, pubParasInfo.UserID, "INTRANSIT", dataBaseID[0]);
                }

                // The stored order is read before the update so the audit entry can compare the
                // old and new values.
                OrdersInfo ordersOrg = ordersDA.GetOrdersByID(database, tran, ordersInfo.OrderID, dataBaseID[0], pubParasInfo);

                // UpdatedBy is taken from ordersInfo.CreatedBy, not from the session user, so
                // whatever the caller puts in CreatedBy is recorded as the updater.
                ordersInfo.UpdatedBy = ordersInfo.CreatedBy;
                ordersInfo.UpdatedDate = DateTime.Now;
                if (ordersDA.UpdateOrders(database, tran, ordersInfo, dataBaseID[0]) > 0)
                {
                    if (ordersInfo.ManPowerResourceInfo != null)
                    {
                        ManPowerResourceInfo manpowerInfo = ordersInfo.ManPowerResourceInfo;
                        // The manpower record is updated if one already exists for its OrderID and
                        // OrderType; otherwise it is inserted under this order's ID. Unlike the
                        // rest of the method, these calls are not passed database and tran.
                        bool flag = manpowerResourceDA.CheckManPowerResourceUnique(manpowerInfo.OrderID, manpowerInfo.OrderType, dataBaseID[0]);
                        if (flag)
                        {
                            manpowerInfo.UpdatedDate = DateTime.Now;
                            manpowerResourceDA.UpdateManPowerResource(manpowerInfo, dataBaseID[0]);
                        }
                        else
                        {
                            manpowerInfo.OrderID = ordersInfo.OrderID;
                            manpowerInfo.CreatedDate = DateTime.Now;
                            manpowerInfo.UpdatedDate = DateTime.Now;
                            manpowerResourceDA.InsertManPowerResource(manpowerInfo, dataBaseID[0]);
                        }
                    }

                    dal.InsertAuditData<OrdersInfo>(database, tran, ordersOrg, ordersInfo, AuditAction.Update, pubParasInfo.UserID, "ORDERS", dataBaseID[0]);
                    strSuccess = ordersInfo.OrderID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            finally
            {
                conn.Close();
            }
            return strSuccess;
        }

        /// <summary>
        /// 根据OrderID获取订单状态。如果订单明细中，如果明细状态不一致，则显示最小的明细状态。也就是说必须全部数据达到第二状态，订单才会变化。
        /// </summary>
        /// <param name="orderStatus"></param>
        public string GetOrderStatus(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Derives one order status from the statuses of the order's detail rows, read from
            // table 0 of a DataSet fetched with whLoginID rather than dataBaseID. A null DataSet
            // or a table with no rows gives New. The pubParasInfo parameter hides the field of the
            // same name inside this method.
            string strOrderStatus = OrderStatus.New;//初始化获取的Status为Open
            DataSet ds = ordersDA.GetOrderStatusByOrderDetailStatus(orderID, whLoginID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                int rowCount = ds.Tables[0].Rows.Count;
                int New = 0;
                int partPreAllocated = 0;
                int PreAllocated = 0;
                int PartAllocated = 0;
                int Allocated = 0;
                int PartPicked = 0;
                int Picked = 0;
                int PartShipped = 0;
                int Shipped = 0;

                //判断订单明细前面的几个状态数量
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Counts rows by status, compared in upper case. A row whose status matches
                    // none of the nine known values is not counted anywhere, but it still counts
                    // toward rowCount.
                    string strStatus = ds.Tables[0].Rows[i]["STATUS"].ToString().ToUpper();
                    if (strStatus == OrderStatus.New.ToUpper())
                    {
                        New = New + 1;
                    }
                    if (strStatus == OrderStatus.PartPreAllocated.ToUpper())
                    {
                        partPreAllocated = partPreAllocated + 1;
                    }
                    if (strStatus == OrderStatus.PreAllocated.ToUpper())
                    {
                        PreAllocated = PreAllocated + 1;
                    }
                    if (strStatus == OrderStatus.PartAllocated.ToUpper())
                    {
                        PartAllocated = PartAllocated + 1;
                    }
                    if (strStatus == OrderStatus.Allocated.ToUpper())
                    {
                        Allocated = Allocated + 1;
                    }
                    if (strStatus == OrderStatus.PartPicked.ToUpper())
                    {
                        PartPicked = PartPicked + 1;
                    }
                    if (strStatus == OrderStatus.Picked.ToUpper())
                    {
                        Picked = Picked + 1;
                    }
                    if (strStatus == OrderStatus.PartShipped.ToUpper())
                    {
                        PartShipped = PartShipped + 1;
                    }
                    if (strStatus == OrderStatus.Shipped.ToUpper())
                    {
                        Shipped = Shipped + 1;
                    }
                }
                // The checks run from the earliest stage to the latest, and each later match
                // overwrites the result, so the furthest stage reached by any line decides. A
                // stage counts as full only when every row has it. Example with three lines,
                // Allocated, Allocated and Picked: Allocated 2 < 3 gives PartAllocated, then
                // Picked 1 < 3 gives PartPicked, which is returned.
                if (New == 0)
                {
                    strOrderStatus = OrderStatus.New;
                }
                //有部分预分配，就是部分预分配
                if (partPreAllocated > 0)
                {
                    strOrderStatus = OrderStatus.PartPreAllocated;
                }

                if (PreAllocated > 0 && PreAllocated< rowCount)
                {
                    strOrderStatus = OrderStatus.PartPreAllocated;
                }
                
                // A full stage needs every row: with four lines all PreAllocated, 4 == rowCount
                // selects PreAllocated, and because no later counter is non-zero it is the result.
                // With one New line and three PreAllocated lines the result is PartPreAllocated
                // instead.
                if(PreAllocated == rowCount)
                {
                    strOrderStatus = OrderStatus.PreAllocated;
                }

                //有部分分配，就是部分分配
                if (PartAllocated > 0)
                {
                    strOrderStatus = OrderStatus.PartAllocated;
                }

                if (Allocated > 0 && Allocated < rowCount)
                {
                    strOrderStatus = OrderStatus.PartAllocated;
                }

                if (Allocated == rowCount)
                {
                    strOrderStatus = OrderStatus.Allocated;
                }

                //有部分拣货，就是部分拣货
                if (PartPicked > 0)
                {
                    strOrderStatus = OrderStatus.PartPicked;
                }

                if (Picked > 0 && Picked < rowCount)
                {
                    strOrderStatus = OrderStatus.PartPicked;
                }

                if (Picked == rowCount)
                {
                    strOrderStatus = OrderStatus.Picked;
                }

                //有部分发货，就是部分发货
                if (PartShipped > 0)
                {
                    strOrderStatus = OrderStatus.PartShipped;
                }

                if (Shipped > 0 && Shipped < rowCount)
                {
                    strOrderStatus = OrderStatus.PartShipped;
                }

                // Shipped is returned only when every line is Shipped. One shipped line among
                // other lines leaves PartShipped.
                if (Shipped == rowCount)
                {
                    strOrderStatus = OrderStatus.Shipped;
                }
            }
            return strOrderStatus;
        }

        /// <summary>
        /// An overload for use inside a transaction: it loads the detail lines with the caller's
        /// database and transaction, then applies the list rules below.
        /// </summary>
        public string GetOrderStatus(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            List<OrderDetailInfo> orderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(dataBase, tran, orderID, whLoginID, pubParasInfo);
            return GetOrderStatus(orderDetailInfos);
        }

        public string GetOrderStatus(List<OrderDetailInfo> orderDetailInfos)
        {
            // Applies the same rules as the DataSet overload to OrderDetailInfo.Status. A null or
            // empty list returns New. No line may have a null Status, because ToUpper is called on
            // each one.
            string strOrderStatus = OrderStatus.New;//初始化获取的Status为Open
            if (orderDetailInfos != null && orderDetailInfos.Count > 0)
            {
                int rowCount = orderDetailInfos.Count;
                int New = 0;
                int partPreAllocated = 0;
                int PreAllocated = 0;
                int PartAllocated = 0;
                int Allocated = 0;
                int PartPicked = 0;
                int Picked = 0;
                int PartShipped = 0;
                int Shipped = 0;

                //判断订单明细前面的几个状态数量
                for (int i = 0; i < orderDetailInfos.Count; i++)
                {
                    string strStatus = orderDetailInfos[i].Status.ToUpper();
                    if (strStatus == OrderStatus.New.ToUpper())
                    {
                        New = New + 1;
                    }
                    if (strStatus == OrderStatus.PartPreAllocated.ToUpper())
                    {
                        partPreAllocated = partPreAllocated + 1;
                    }
                    if (strStatus == OrderStatus.PreAllocated.ToUpper())
                    {
                        PreAllocated = PreAllocated + 1;
                    }
                    if (strStatus == OrderStatus.PartAllocated.ToUpper())
                    {
                        PartAllocated = PartAllocated + 1;
                    }
                    if (strStatus == OrderStatus.Allocated.ToUpper())
                    {
                        Allocated = Allocated + 1;
                    }
                    if (strStatus == OrderStatus.PartPicked.ToUpper())
                    {
                        PartPicked = PartPicked + 1;
                    }
                    if (strStatus == OrderStatus.Picked.ToUpper())
                    {
                        Picked = Picked + 1;
                    }
                    if (strStatus == OrderStatus.PartShipped.ToUpper())
                    {
                        PartShipped = PartShipped + 1;
                    }
                    if (strStatus == OrderStatus.Shipped.ToUpper())
                    {
                        Shipped = Shipped + 1;
                    }
                }
                if (New == 0)
                {
                    strOrderStatus = OrderStatus.New;
                }
                //有部分预分配，就是部分预分配
                if (partPreAllocated > 0)
                {
                    strOrderStatus = OrderStatus.PartPreAllocated;
                }

                if (PreAllocated > 0 && PreAllocated < rowCount)
                {
                    strOrderStatus = OrderStatus.PartPreAllocated;
                }

                if (PreAllocated == rowCount)
                {
                    strOrderStatus = OrderStatus.PreAllocated;
                }

                //有部分分配，就是部分分配
                if (PartAllocated > 0)
                {
                    strOrderStatus = OrderStatus.PartAllocated;
                }

                if (Allocated > 0 && Allocated < rowCount)
                {
                    strOrderStatus = OrderStatus.PartAllocated;
                }

                if (Allocated == rowCount)
                {
                    strOrderStatus = OrderStatus.Allocated;
                }

                //有部分拣货，就是部分拣货
                if (PartPicked > 0)
                {
                    strOrderStatus = OrderStatus.PartPicked;
                }

                if (Picked > 0 && Picked < rowCount)
                {
                    strOrderStatus = OrderStatus.PartPicked;
                }

                if (Picked == rowCount)
                {
                    strOrderStatus = OrderStatus.Picked;
                }

                //有部分发货，就是部分发货
                if (PartShipped > 0)
                {
                    // Example with five lines, one PartShipped and four Picked: Picked 4 < 5 first
                    // gives PartPicked, then the PartShipped count of 1 overrides it, so the order
                    // becomes PartShipped.
                    strOrderStatus = OrderStatus.PartShipped;
                }

                if (Shipped > 0 && Shipped < rowCount)
                {
                    strOrderStatus = OrderStatus.PartShipped;
                }

                if (Shipped == rowCount)
                {
                    strOrderStatus = OrderStatus.Shipped;
                }
            }
            return strOrderStatus;
        }

        /// <summary>
        /// 保存销售订单EXCEL
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="currentWH"></param>
        /// <returns></returns>
        public string ImportByDataSet(DataSet ds)
        {
            // Imports orders from table 0 of a spreadsheet-derived DataSet. Consecutive rows with
            // the same value in column 1 form one order. When that value changes, the order built
            // so far is checked and inserted, and a new header starts from the current row. Row
            // problems are collected in returnStr with their row number, and once it is non-empty
            // no further order is inserted. All inserts share one transaction, committed at the
            // end unless an exception occurs.
            string returnStr = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            AuditDataBLL dal = new AuditDataBLL();

            // string_ExternalLineNo holds the grouping key of the order being built, orderID the
            // external ID of the last order written, and itemNo the next line number, starting at
            // 10.
            string string_ExternalLineNo = string.Empty;
            string orderID = string.Empty;
            int itemNo = 10;

            //orderInfo为返回的orderinfo
            OrdersInfo ordersInfo = new OrdersInfo();
            // One detail list object serves every order. It is assigned to each new header and
            // cleared when the next order starts, so the previous order has to be written before
            // the Clear at a group change.
            List<OrderDetailInfo> orderDetailInfos = new List<OrderDetailInfo>();

            try
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                    // Group change, compared ignoring case after trimming. With keys X, X, Y,
                    // order X is written when the third row is reached and order Y starts. On the
                    // first row the initial empty header has no ExternOrderID, so nothing is
                    // written.
                    if (string.Compare(string_ExternalLineNo, ds.Tables[0].Rows[i][1].ToString().Trim(), true) != 0)
                    {
                        // An order is written only when no problem has been recorded and the
                        // pending header has an external ID and lines. The checks repeat those of
                        // InsertOrders through the transactional overloads. Imported headers are
                        // always Standard, so the consignee always takes the customer branch.
                        if (string.IsNullOrEmpty(returnStr) && ordersInfo != null && !string.IsNullOrEmpty(ordersInfo.ExternOrderID) && ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                        {
                            if (!ownerDA.CheckTradePartnerIDUnique(db, tran, ordersInfo.OwnerID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OwnerID });
                            }
                            else
                            {
                                if (!commonMethod.CheckAuthorizationOwnerByUserID(db, tran, pubParasInfo.UserID, ordersInfo.OwnerID))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OwnerID });
                                }
                            }
                            if (!string.IsNullOrEmpty(ordersInfo.CarrierID))
                            {
                                if (!carrierDA.CheckCarrierIDUnique(db, tran, ordersInfo.CarrierID, dataBaseID[0]))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                                }
                                else
                                {
                                    if (!carrierDA.CheckAuthorizationCarrierUserID(db, tran, ordersInfo.CarrierID, dataBaseID[0], pubParasInfo))
                                    {
                                        PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(ordersInfo.DestinationPort))
                            {
                                if (!portDA.CheckPortIDUnique(db, tran, ordersInfo.DestinationPort, dataBaseID[0]))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2140_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DestinationPort });
                                }
                            }
                            if (!string.IsNullOrEmpty(ordersInfo.DeparturePort))
                            {
                                if (!portDA.CheckPortIDUnique(db, tran, ordersInfo.DeparturePort, dataBaseID[0]))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2140_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DeparturePort });
                                }
                            }
                            if (!string.IsNullOrEmpty(ordersInfo.ConsigneeID))
                            {
                                if (string.Compare(ordersInfo.Type, "Return", true) == 0)
                                {
                                    if (!vendorDA.CheckVendorIDUnique(db, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                                    {
                                        PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                    }
                                    else
                                    {
                                        if (!vendorDA.CheckAuthorizationVendorIDUserID(db, tran, ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                                        {
                                            PublicMethod.GetInstance().ShowAlertMessage("F2130_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                        }
                                    }
                                }
                                else
                                {
                                    if (!customerDA.CheckCustomerIDUnique(db, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                                    {
                                        PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                    }
                                    else
                                    {
                                        if (!customerDA.CheckAuthorizationCustomerIDUserID(db, tran, ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                                        {
                                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                        }
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(ordersInfo.BillToID))
                            {
                                if (!billingEntityDA.CheckBillingEntityIDUnique(db, tran, ordersInfo.BillToID, dataBaseID[0]))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2150_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                                }
                                else
                                {
                                    if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(db, tran, ordersInfo.BillToID, pubParasInfo, dataBaseID[0]))
                                    {
                                        PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(ordersInfo.OrderID))
                            {
                                if (ordersDA.CheckOrdersIDUnique(db, tran, ordersInfo.OrderID, dataBaseID[0]))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OrderID });
                                }
                            }
                            else
                            {
                                // Imported headers start with an empty OrderID, so each one gets
                                // the next ORDERS number inside the transaction.
                                ordersInfo.OrderID = commonMethod.GenNextNumStr(db, tran, "ORDERS", dataBaseID[0]);
                            }
                            // returnStr is tested again before every insert, so a problem recorded
                            // at any row blocks every later order. Orders already inserted stay in
                            // the transaction and are committed at the end.
                            if (string.IsNullOrEmpty(returnStr) && ordersDA.InsertOrders(db, tran, ordersInfo, dataBaseID[0]) > 0)
                            {
                                dal.InsertAuditData<OrdersInfo>(db, tran, null, ordersInfo, AuditAction.Insert, pubParasInfo.UserID, "ORDERS", dataBaseID[0]);
                            }
                            if (string.IsNullOrEmpty(returnStr) && ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                            {
                                for (int counter = 0; counter < ordersInfo.OrderDetailInfos.Count; counter++)
                                {
                                    // Each line gets the generated OrderID just before the
                                    // duplicate check on order ID and line ID; a true result
                                    // raises F7100_006.
                                    ordersInfo.OrderDetailInfos[counter].OrderID = ordersInfo.OrderID;
                                    if (orderDetailDA.CheckOrderDetailIDUnique(db, tran, ordersInfo.OrderDetailInfos[counter].OrderID, ordersInfo.OrderDetailInfos[counter].LineID.ToString(), dataBaseID[0]))
                                    {
                                        PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OrderDetailInfos[counter].OrderID, ordersInfo.OrderDetailInfos[counter].LineID.ToString() });
                                    }
                                    else
                                    {
                                        ordersInfo.OrderDetailInfos[counter].CreatedDate = DateTime.Now;
                                        ordersInfo.OrderDetailInfos[counter].UpdatedDate = DateTime.Now;
                                        ordersInfo.OrderDetailInfos[counter].CreatedBy = pubParasInfo.UserID;
                                        ordersInfo.OrderDetailInfos[counter].UpdatedBy = pubParasInfo.UserID;
                                        orderDetailDA.InsertOrderDetail(db, tran, ordersInfo.OrderDetailInfos[counter], dataBaseID[0]);
                                        dal.InsertAuditData<OrderDetailInfo>(db, tran, null, ordersInfo.OrderDetailInfos[counter], AuditAction.Insert, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                                    }
                                }
                            }
                            // Remembers the external ID of the order just written; the last write
                            // after the loop compares against it.
                            orderID = ordersInfo.ExternOrderID;
                        }
                        // Header from the row that starts the group: column 0 owner, 1 external
                        // order ID, 2 order date, 3 consignee, 4 remark, and 12 to 19 the
                        // C-prefixed company, city, province, zip, country, address, contact and
                        // phone. Type is always Standard, status New and priority 5. Delivery and
                        // departure dates are set to the current time.
                        ordersInfo = new OrdersInfo();
                        ordersInfo.OrderID = "";
                        ordersInfo.OwnerID = ds.Tables[0].Rows[i][0].ToString().Trim();
                        ordersInfo.ExternOrderID = ds.Tables[0].Rows[i][1].ToString().Trim();
                        // A blank order date becomes today. DateTime.Parse throws on an unreadable
                        // value, which rolls back the whole import and appends the message to the
                        // result.
                        ordersInfo.OrderDate = ds.Tables[0].Rows[i][2].ToString().Trim() == "" ? System.DateTime.Today : DateTime.Parse(ds.Tables[0].Rows[i][2].ToString().Trim());
                        ordersInfo.ConsigneeID = ds.Tables[0].Rows[i][3].ToString().Trim();
                        ordersInfo.Remark = ds.Tables[0].Rows[i][4].ToString().Trim();
                        ordersInfo.CCompany = ds.Tables[0].Rows[i][12].ToString().Trim();
                        ordersInfo.CCity = ds.Tables[0].Rows[i][13].ToString().Trim();
                        ordersInfo.CProv = ds.Tables[0].Rows[i][14].ToString().Trim();
                        ordersInfo.CZip = ds.Tables[0].Rows[i][15].ToString().Trim();
                        ordersInfo.CCountry = ds.Tables[0].Rows[i][16].ToString().Trim();
                        ordersInfo.CAddress = ds.Tables[0].Rows[i][17].ToString().Trim();
                        ordersInfo.CContact1 = ds.Tables[0].Rows[i][18].ToString().Trim();
                        ordersInfo.CPhone1 = ds.Tables[0].Rows[i][19].ToString().Trim();
                        ordersInfo.CoreReleaseID = "";
                        ordersInfo.IsDeclartion = "N";
                        ordersInfo.CreatedBy = pubParasInfo.UserID;
                        ordersInfo.UpdatedBy = pubParasInfo.UserID;
                        ordersInfo.Status = "New";
                        ordersInfo.Type = "Standard";
                        ordersInfo.IsActive = "Y";
                        ordersInfo.DeliveryDate = System.DateTime.Now;
                        ordersInfo.DepartureDate = System.DateTime.Now;
                        ordersInfo.Priority = "5";
                        ordersInfo.OrderGroup = "";
                        ordersInfo.BillToID = "";
                        ordersInfo.Door = "";
                        ordersInfo.Route = "";
                        ordersInfo.Stop = "";
                        ordersInfo.Stage = "";
                        ordersInfo.BatchFlag = "N";
                        ordersInfo.ShipTogether = "N";
                        ordersInfo.OrderValue = 0;
                        ordersInfo.UpdateSource = "0";
                        ordersInfo.IntransitID = "";
                        ordersInfo.CreatedDate = DateTime.Now;
                        ordersInfo.UpdatedDate = DateTime.Now;
                        string_ExternalLineNo = ds.Tables[0].Rows[i][1].ToString().Trim();
                        // Line numbering restarts at 10 for each new order.
                        itemNo = 10;
                        orderDetailInfos.Clear();

                        //验证货主 客户
                        if (!ownerDA.CheckTradePartnerIDUnique(db, tran, ordersInfo.OwnerID, dataBaseID[0]))
                        {
                            returnStr += string.Format("第{0}行货主{1}不存在!<br />", i + 1, ordersInfo.OwnerID);
                        }
                        if (!string.IsNullOrEmpty(ordersInfo.ConsigneeID))
                        {
                            if (!customerDA.CheckCustomerIDUnique(db, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                            {
                                returnStr += string.Format("第{0}行客户{1}不存在!<br />", i + 1, ordersInfo.ConsigneeID);
                            }
                        }
                    }
                    // Detail columns: 5 SKU, 6 quantity (0 when blank), 7 unit upper-cased into
                    // LotAttr09, 8 vendor, 9 external lot, 10 and 11 produce and expiry dates
                    // (default DateTime when blank), and 20 to 27 LotAttr01 to LotAttr08. Every
                    // row needs at least 28 columns, or the indexing throws.
                    orderDetailInfo.LineID = itemNo;
                    orderDetailInfo.ExternOrderID = ds.Tables[0].Rows[i][1].ToString().Trim();
                    orderDetailInfo.OwnerID = ds.Tables[0].Rows[i][0].ToString().Trim();
                    orderDetailInfo.SkuID = ds.Tables[0].Rows[i][5].ToString().Trim();
                    orderDetailInfo.OriginalQty = ds.Tables[0].Rows[i][6].ToString().Trim() == "" ? 0 : decimal.Parse(ds.Tables[0].Rows[i][6].ToString().Trim());
                    //LotAttr09 为UOM
                    orderDetailInfo.LotAttr09 = ds.Tables[0].Rows[i][7].ToString().Trim().ToUpper();
                    orderDetailInfo.VendorID = ds.Tables[0].Rows[i][8].ToString().Trim();
                    orderDetailInfo.ExternalLot = ds.Tables[0].Rows[i][9].ToString().Trim();
                    orderDetailInfo.ProduceDate = string.IsNullOrEmpty(ds.Tables[0].Rows[i][10].ToString().Trim()) ? new DateTime() : DateTime.Parse(ds.Tables[0].Rows[i][10].ToString().Trim());
                    orderDetailInfo.ExpiryDate = string.IsNullOrEmpty(ds.Tables[0].Rows[i][11].ToString().Trim()) ? new DateTime() : DateTime.Parse(ds.Tables[0].Rows[i][11].ToString().Trim());
                    orderDetailInfo.LotAttr01 = ds.Tables[0].Rows[i][20].ToString().Trim();
                    orderDetailInfo.LotAttr02 = ds.Tables[0].Rows[i][21].ToString().Trim();
                    orderDetailInfo.LotAttr03 = ds.Tables[0].Rows[i][22].ToString().Trim();
                    orderDetailInfo.LotAttr04 = ds.Tables[0].Rows[i][23].ToString().Trim();
                    orderDetailInfo.LotAttr05 = ds.Tables[0].Rows[i][24].ToString().Trim();
                    orderDetailInfo.LotAttr06 = ds.Tables[0].Rows[i][25].ToString().Trim();
                    orderDetailInfo.LotAttr07 = ds.Tables[0].Rows[i][26].ToString().Trim();
                    orderDetailInfo.LotAttr08 = ds.Tables[0].Rows[i][27].ToString().Trim();
                    // The remaining fields get fixed defaults: the open, shipped, adjusted,
                    // allocated and picked quantities start at 0, the status is New, and the
                    // preallocation, allocation and rotation rules start as STD until the SKU's
                    // values replace them.
                    orderDetailInfo.LotAttr10 = "";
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
                    orderDetailInfo.EffectiveDate = System.DateTime.Now;
                    orderDetailInfo.OrigCaseQty = 0;
                    orderDetailInfo.OrigPalletQty = 0;
                    orderDetailInfo.QtyIntransit = 0;
                    orderDetailInfo.WpReleased = "0";
                    orderDetailInfo.MinShipperCent = 0;
                    orderDetailInfo.PreallocateRuleID = "STD";
                    orderDetailInfo.AllocateRuleID = "STD";
                    orderDetailInfo.SkuRotation = "STD";

                    //验证货品 包装 单位
                    SkuInfo skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID[0]);
                    if (skuInfo != null)
                    {
                        if (skuInfo.IsActive != "Y")
                        {
                            throw new Exception(orderDetailInfo.SkuID + "( 货主" + orderDetailInfo.OwnerID + "  Sku(货品 " + orderDetailInfo.SkuID + ")未启用,导入失败");
                        }
                        PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, dataBaseID[0]);
                        orderDetailInfo.SkuDescr = skuInfo.Descr;
                        orderDetailInfo.PackID = skuInfo.PackID;
                        orderDetailInfo.UomID = packInfo.PackUom1;
                        orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                        orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                        orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                        orderDetailInfo.CartonGroup = skuInfo.CartonGroup;
                        // Weight and cube scale with the ordered quantity: GrossWgt 2.5 and
                        // quantity 4 give ProductWeight 10. The decimal quantity is turned into a
                        // double through its string form.
                        orderDetailInfo.ProductWeight = skuInfo.GrossWgt * double.Parse(orderDetailInfo.OriginalQty.ToString());
                        orderDetailInfo.ProductCube = skuInfo.Cube * double.Parse(orderDetailInfo.OriginalQty.ToString());

                        //单子上的预分配规则和分配规则，商品维护界面优先，如果没有的话还是单子上的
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
                        returnStr += string.Format("第{0}行货品{1}不存在!<br />", i + 1, orderDetailInfo.SkuID);

                    }

                    orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                    orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                    // The line is added to the shared list and the list is assigned again to the
                    // current header, so a header started on this row already refers to its lines.
                    orderDetailInfos.Add(orderDetailInfo);
                    ordersInfo.OrderDetailInfos = orderDetailInfos;

                    // Line numbers within one order run 10, 20, 30, and so on.
                    itemNo = itemNo + 10;
                }

                // After the loop the last group is still pending, and it is written here with the
                // same checks. The extra orderID comparison skips it when its external ID equals
                // that of the order written last.
                if (string.IsNullOrEmpty(returnStr) && ordersInfo != null && !string.IsNullOrEmpty(ordersInfo.ExternOrderID) && ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0 && orderID != ordersInfo.ExternOrderID)
                {
                    if (!ownerDA.CheckTradePartnerIDUnique(db, tran, ordersInfo.OwnerID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OwnerID });
                    }
                    else
                    {
                        if (!commonMethod.CheckAuthorizationOwnerByUserID(db, tran, pubParasInfo.UserID, ordersInfo.OwnerID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OwnerID });
                        }
                    }
                    if (!string.IsNullOrEmpty(ordersInfo.CarrierID))
                    {
                        if (!carrierDA.CheckCarrierIDUnique(db, tran, ordersInfo.CarrierID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                        }
                        else
                        {
                            if (!carrierDA.CheckAuthorizationCarrierUserID(db, tran, ordersInfo.CarrierID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.CarrierID });
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(ordersInfo.DestinationPort))
                    {
                        if (!portDA.CheckPortIDUnique(db, tran, ordersInfo.DestinationPort, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_004", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DestinationPort });
                        }
                    }
                    if (!string.IsNullOrEmpty(ordersInfo.DeparturePort))
                    {
                        if (!portDA.CheckPortIDUnique(db, tran, ordersInfo.DeparturePort, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.DeparturePort });
                        }
                    }
                    if (!string.IsNullOrEmpty(ordersInfo.ConsigneeID))
                    {
                        if (string.Compare(ordersInfo.Type, "Return", true) == 0)
                        {
                            if (!vendorDA.CheckVendorIDUnique(db, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                            }
                            else
                            {
                                if (!vendorDA.CheckAuthorizationVendorIDUserID(db, tran, ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2130_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                }
                            }
                        }
                        else
                        {
                            if (!customerDA.CheckCustomerIDUnique(db, tran, ordersInfo.ConsigneeID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                            }
                            else
                            {
                                if (!customerDA.CheckAuthorizationCustomerIDUserID(db, tran, ordersInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                                {
                                    PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.ConsigneeID });
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(ordersInfo.BillToID))
                    {
                        if (!billingEntityDA.CheckBillingEntityIDUnique(db, tran, ordersInfo.BillToID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_001", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                        }
                        else
                        {
                            if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(db, tran, ordersInfo.BillToID, pubParasInfo, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { ordersInfo.BillToID });
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(ordersInfo.OrderID))
                    {
                        if (ordersDA.CheckOrdersIDUnique(db, tran, ordersInfo.OrderID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OrderID });
                        }
                    }
                    else
                    {
                        ordersInfo.OrderID = commonMethod.GenNextNumStr(db, tran, "ORDERS", dataBaseID[0]);
                    }
                    if (string.IsNullOrEmpty(returnStr) && ordersDA.InsertOrders(db, tran, ordersInfo, dataBaseID[0]) > 0)
                    {
                        dal.InsertAuditData<OrdersInfo>(db, tran, null, ordersInfo, AuditAction.Insert, pubParasInfo.UserID, "ORDERS", dataBaseID[0]);
                    }
                    if (string.IsNullOrEmpty(returnStr) && ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                    {
                        for (int counter = 0; counter < ordersInfo.OrderDetailInfos.Count; counter++)
                        {
                            ordersInfo.OrderDetailInfos[counter].OrderID = ordersInfo.OrderID;
                            if (orderDetailDA.CheckOrderDetailIDUnique(db, tran, ordersInfo.OrderDetailInfos[counter].OrderID, ordersInfo.OrderDetailInfos[counter].LineID.ToString(), dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { ordersInfo.OrderDetailInfos[counter].OrderID, ordersInfo.OrderDetailInfos[counter].LineID.ToString() });
                            }
                            else
                            {
                                ordersInfo.OrderDetailInfos[counter].CreatedDate = DateTime.Now;
                                ordersInfo.OrderDetailInfos[counter].UpdatedDate = DateTime.Now;
                                ordersInfo.OrderDetailInfos[counter].CreatedBy = pubParasInfo.UserID;
                                ordersInfo.OrderDetailInfos[counter].UpdatedBy = pubParasInfo.UserID;
                                orderDetailDA.InsertOrderDetail(db, tran, ordersInfo.OrderDetailInfos[counter], dataBaseID[0]);
                                dal.InsertAuditData<OrderDetailInfo>(db, tran, null, ordersInfo.OrderDetailInfos[counter], AuditAction.Insert, pubParasInfo.UserID, "ORDER_DETAIL", dataBaseID[0]);
                            }
                        }
                    }
                }
                // Commit happens even when returnStr holds messages, which keeps the orders
                // inserted before the first problem. An empty returned string means no problem was
                // recorded and nothing threw.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // The exception message is appended to any row messages already collected, and the
                // caller receives them together as the return value.
                returnStr += ex.Message;
            }
            finally
            {
                conn.Close();
            }
            return returnStr;
        }

        /// <summary>
        /// 根据External_Order_ID 查询订单是否存在
        /// </summary>
        /// <param name="externalID"></param>
        /// <returns></returns>
        public string CheckExternalIDExist(string externalID)
        {
            // Returns "Y" when GetOrdersByExternalID finds an order for the external ID, and "N"
            // otherwise.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByExternalID(externalID, dataBaseID[0], pubParasInfo);
            if (ordersInfo != null)
            {
                return "Y";
            }
            else
            {
                return "N";
            }
        }

        /// <summary>
        /// 更新订单的状态
        /// </summary>
        /// <param name="orderIDList"></param>
        /// <param name="ordersStatus"></param>
        /// <param name="operators"></param>
        /// <param name="operatingDate"></param>
        /// <param name="abnormal"></param>
        /// <param name="handling"></param>
        /// <param name="lineID"></param>
        /// <param name="numberLost"></param>
        /// <returns></returns>
        public string UpdateOrderStatusByOrderID(List<string> orderIDList, string ordersStatus, string operators, DateTime operatingDate, string abnormal, string handling, List<string> lineID, List<decimal> numberLost)
        {
            // Writes the tracking data (status, operator, time, abnormal reason, handling) for
            // each order in one transaction, then passes the status on to the detail lines.
            // Delivery, Lost, Rejected and Settlement update every line through
            // UpdateOrderDetailOrderTrackingByID. PartLost updates only the given lines with their
            // lost quantities. Any other status leaves the lines unchanged.
            string whLogincode = dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string strSuccess = string.Empty;
            try
            {
                for (int i = 0; i < orderIDList.Count; i++)
                {
                    if (ordersDA.UpdateOrderTracking(database, tran, orderIDList[i], ordersStatus, operators, operatingDate, abnormal, handling, pubParasInfo.UserID, whLogincode) > 0)
                    {
                        switch (ordersStatus)
                        {
                            case "Delivery": //达完整
                            case "Lost": //全部丢失
                            case "Rejected": //拒收
                            case "Settlement": //结单
                                orderDetailDA.UpdateOrderDetailOrderTrackingByID(database, tran, orderIDList[i], ordersStatus, whLogincode);
                                break;
                            case "PartLost": //部分丢失
                                // lineID and numberLost are parallel lists, passed unchanged for
                                // every order in orderIDList.
                                orderDetailDA.UpdateOrderDetailPartLostByID(database, tran, orderIDList[i], lineID, numberLost, whLogincode);
                                break;
                        }
                    }
                    // Every processed ID is appended with "/", whether or not its tracking update
                    // reported rows, so orders A and B give "A/B/".
                    strSuccess = strSuccess + orderIDList[i] + "/";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            finally
            {
                conn.Close();
            }
            return strSuccess;
        }

        /// <summary>
        /// 订单跟踪导入接口
        /// </summary>
        /// <param name="ImportByData"></param>
        /// <returns></returns>
        public string OrderTrackingImportByData(string[][] ImportByData)
        {
            // Imports delivery tracking from a grid of strings, where row 0 holds the column
            // headers and each later row is one order. Every row is validated before anything is
            // written. The first invalid row throws, the outer catch passes it to
            // CommonErrorHandler, and nothing is updated. Valid rows are then written in one
            // transaction, and the method always returns an empty string.
            try
            {
                string whLogincode = dataBaseID[0];   //现在只支持一个仓库。 为了兼容，共用仓库的dataBaseId

                List<OrdersInfo> importOrders = new List<OrdersInfo>();
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    OrdersInfo ordersInfo = new OrdersInfo();
                    ordersInfo.CreatedBy = pubParasInfo.UserID;
                    ordersInfo.UpdatedBy = pubParasInfo.UserID;

                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        // Columns are matched by header text, so their order in the grid does not
                        // matter; the headers ending in * are the fields that the check below
                        // requires. No data row may be longer than the header row, because
                        // ImportByData[0][j] is read for every cell.
                        switch (ImportByData[0][j].ToUpper().Trim())
                        {
                            case "订单号*":
                                ordersInfo.OrderID = ImportByData[i][j];
                                break;
                            case "投递状态*":
                                ordersInfo.Status = ImportByData[i][j];
                                break;
                            case "操作时间*":
                                // A blank operation time becomes now, and a non-blank one is
                                // parsed with DateTime.Parse, which throws on an unreadable value.
                                if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    ordersInfo.OperatingDate = DateTime.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    ordersInfo.OperatingDate = DateTime.Now;
                                }
                                break;
                            case "操作人*":
                                ordersInfo.Operator = ImportByData[i][j];
                                break;
                            case "承运商代码*":
                                ordersInfo.CarrierID = ImportByData[i][j];
                                break;
                            case "承运商名称":
                                ordersInfo.CarrierName = ImportByData[i][j];
                                break;
                            case "异常原因":
                                ordersInfo.Abnormal = ImportByData[i][j];
                                break;
                            case "处理方式":
                                ordersInfo.Handling = ImportByData[i][j];
                                break;
                        }
                    }
                    if (string.IsNullOrEmpty(ordersInfo.OrderID) || string.IsNullOrEmpty(ordersInfo.Status) || string.IsNullOrEmpty(ordersInfo.Operator) || string.IsNullOrEmpty(ordersInfo.CarrierID) || string.IsNullOrEmpty(ordersInfo.OperatingDate.ToString()))
                    {
                        throw new Exception("有必输项为空,请重新导入!");
                    }
                    else
                    {
                        // Only three delivery statuses are accepted, mapped to Delivery, Rejected
                        // and Lost; any other value throws. PartLost and Settlement, which
                        // UpdateOrderStatusByOrderID handles, cannot arrive through this import.
                        if (ordersInfo.Status == "正常妥投" || ordersInfo.Status == "客户拒收" || ordersInfo.Status == "全部丢失")
                        {
                            if (ordersInfo.Status == "正常妥投")
                            {
                                ordersInfo.Status = "Delivery";
                            }
                            if (ordersInfo.Status == "客户拒收")
                            {
                                ordersInfo.Status = "Rejected";
                            }
                            if (ordersInfo.Status == "全部丢失")
                            {
                                ordersInfo.Status = "Lost";
                            }

                            // The carrier must exist, shown by CheckCarrierIDUnique returning
                            // true, and the order must be PartShipped or Shipped. Otherwise the
                            // row throws and the import stops before any write.
                            if (carrierDA.CheckCarrierIDUnique(ordersInfo.CarrierID, whLogincode)) //判断承运商是否存在
                            {
                                OrdersInfo ordersInfo1 = ordersDA.GetOrdersByID(ordersInfo.OrderID, whLogincode, pubParasInfo);
                                if (ordersInfo1 != null)
                                {
                                    if (ordersInfo1.Status.ToUpper() == "PARTSHIPPED" || ordersInfo1.Status.ToUpper() == "SHIPPED")
                                    {
                                        // A row reaches the write list only after every check has
                                        // passed, so an invalid row further down still prevents
                                        // the earlier valid rows from being written.
                                        importOrders.Add(ordersInfo);
                                    }
                                    else
                                    {
                                        throw new Exception("单据" + ordersInfo.OrderID + "不是发货完成或者部分发货状态,不能更新投递状态!");
                                    }
                                }
                                else
                                {
                                    throw new Exception("单据" + ordersInfo.OrderID + "不存在!");
                                }
                            }
                            else
                            {
                                throw new Exception("承运商" + ordersInfo.CarrierID + "不存在!");
                            }
                        }
                        else
                        {
                            throw new Exception("投递状态" + ordersInfo.Status + "不存在或超出范围!");
                        }
                    }
                }

                if (importOrders!=null && importOrders.Count>0)
                {
                    DataBase database = new DataBase();
                    DbConnection conn = database.connection;
                    conn.Open();
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        // For each order the header tracking and all detail lines are updated with
                        // the order's mapped status. The header update's row count is not checked
                        // here, unlike in UpdateOrderStatusByOrderID.
                        foreach (OrdersInfo ordersInfo in importOrders)
                        {
                            ordersDA.UpdateOrderTracking(database, tran, ordersInfo.OrderID, ordersInfo.Status, ordersInfo.Operator, ordersInfo.OperatingDate, ordersInfo.Abnormal, ordersInfo.Handling, ordersInfo.UpdatedBy, whLogincode);
                            orderDetailDA.UpdateOrderDetailOrderTrackingByID(database, tran, ordersInfo.OrderID, ordersInfo.Status, whLogincode);
                        }
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        // A failure in the write phase rolls back every order of the batch and is
                        // logged here.
                        CommonErrorHandler.ErrorHandler(ex, LogType.APP);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.APP);
            }
            return "";
        }
    }
}
