/*
 * Outbound stock operations for one warehouse: manual allocation of order lines to specific
 * lot/location/LPN stock, a greedy proposal of which stock rows could cover a requested quantity,
 * release of pick details into pick tasks, pick confirmation, and back-dating of ship dates. A
 * constructor resolves the warehouse into database IDs in dataBaseID, and every method passes
 * element [0] of that list to the data-access objects, so an instance built without a resolvable
 * warehouse cannot run them. ManualAllocate, both ReleasePickTasks overloads and
 * UpateActualShipDateByPickDetailID share one pattern: open a connection, run all writes in one
 * DbTransaction, commit at the end, and roll back on any exception. ConfirmPicked uses no
 * transaction; it first updates each pick detail and its order line, then recomputes order and
 * wave status once per distinct order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.Common;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public partial class OutboundMgtBLL
    {
        /// <summary>
        /// Session parameters (user ID, language, warehouse) passed on to the other BLL objects and
        /// data-access calls; set only by the PubParasInfo constructor, and only when the warehouse
        /// resolves to database IDs.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Database IDs for CurrentWH; every method reads element [0], so it must be non-null and
        /// non-empty before any method is called.
        /// </summary>
        List<string> dataBaseID = null;


        /// <summary>
        /// CurrentWH
        /// </summary>
        string CurrentWH = null;

        /// <summary>
        /// 出库管理构造函数
        /// </summary>
        public OutboundMgtBLL()
        {

        }

        /// <summary>
        /// 出库管理构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public OutboundMgtBLL(string currentWH)
        {
            // An empty warehouse raises alert C002 and leaves dataBaseID null; a warehouse with no
            // database mapping raises C001.
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.CurrentWH = currentWH;
                // This constructor never sets pubParasInfo, so methods that read
                // pubParasInfo.UserID or UserLanguage need the PubParasInfo constructor instead.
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
        /// Same checks as the string constructor, but alerts use the caller's language, and the
        /// session parameters are stored only once the database lookup succeeds.
        /// </summary>
        public OutboundMgtBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.CurrentWH = tempPubParasInfo.CurrentWH;
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new object is replaced at once by the caller's instance, so pubParasInfo
                    // refers to the caller's object.
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();

                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
 
        /// <summary>
        /// 手工分配库存
        /// </summary>
        /// <param name="pickDetailInfo"></param>
        /// <returns></returns>
        public string ManualAllocate(List<PickDetailInfo> pickDetailInfo)
        {
            // Both helpers get the same session parameters and are used after the loop to
            // recompute order-line and order status.
            OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
            OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);

            // flag is "0" while allocation succeeds and "1" after the first line that fails the
            // lot/location availability check; it decides both the commit and the shape of the
            // returned string.
            string flag = "0";
            string revertStr = string.Empty;
            string pickDetailIDStr = string.Empty;
            // All reads and writes below share this connection and transaction, so stock, pick
            // detail and order changes are committed or rolled back together.
            DataBase dbCommonInfo = new DataBase();
            DbConnection conn = dbCommonInfo.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // Throws when dataBaseID is null; that happens before the try, so the opened
            // connection and transaction are left as they are.
            string database = dataBaseID[0];
            try
            {
                InboundHelper inboundHelper = new InboundHelper();
                #region  --分别在拣货明细，库存批次，库存批次数量，货位SKU库存，表中增加、改动对应数据（按照货位方式分配）--

                // Caches each lot's InvLotInfo by lot number, so several lines on the same lot see
                // the AllocatedQty already added by earlier lines in this call instead of
                // rereading the database.
                Dictionary<string, InvLotInfo> dicInvLotInfo = new Dictionary<string, InvLotInfo>();
                // Running total of converted quantity allocated in this call; it is added to the
                // single order line named by the first pick detail.
                decimal qtyInLotSum = 0;
                foreach (var item in pickDetailInfo)
                {
                    // Once a line fails, later lines are not processed; the else branch leaves the
                    // loop.
                    if (flag != "1")
                    {
                        InvLotInfo invLotInfo = null;
                        // A lot seen earlier in this call is taken from the cache; otherwise it is
                        // read inside the transaction and cached. A missing lot would give a null
                        // here and the next line would throw.
                        if (dicInvLotInfo.ContainsKey(item.Lot))
                        {
                            dicInvLotInfo.TryGetValue(item.Lot, out invLotInfo);
                        }
                        else
                        {
                            invLotInfo = invLotDA.GetInvLotByID(dbCommonInfo, tran, item.Lot, database);
                            dicInvLotInfo.Add(item.Lot, invLotInfo);
                        }
                        // Lot availability = on hand minus preallocated, allocated and picked.
                        // Example: Qty 100, preallocated 10, allocated 30, picked 5 gives 55.
                        decimal Lot_avalible_qty = invLotInfo.Qty - invLotInfo.PreallocatedQty - invLotInfo.AllocatedQty - invLotInfo.PickedQty;

                        // The location-level record for this exact lot, location and LPN; when it
                        // is missing the line is skipped without setting the flag, so no pick
                        // detail is created for it.
                        InvLotLocLpnInfo invLotLocLpnInfo = invLotLocLpnDA.GetInvLotLocLpnByID(dbCommonInfo, tran, item.Lot, item.Loc, item.LpnID, database);
                        if (invLotLocLpnInfo != null)
                        {
                            // Location availability also subtracts expected, pick-in-process and
                            // pending move-in quantities, so it is usually lower than the lot
                            // figure.
                            decimal Loc_Lot_avalible_qty = invLotLocLpnInfo.Qty - invLotLocLpnInfo.AllocatedQty - invLotLocLpnInfo.PickedQty - invLotLocLpnInfo.ExpectedQty - invLotLocLpnInfo.PickinprocessQty - invLotLocLpnInfo.PendingMoveIn; ;
                            //货位中可用数量小于批次可用数量
                            if (Loc_Lot_avalible_qty <= Lot_avalible_qty)
                            {
                                // The requested quantity is converted from the line's pack and UOM
                                // before it is compared with the stock, because stock quantities
                                // are held in the converted unit.
                                decimal exchangedQty = inboundHelper.ExchangeUom(dbCommonInfo, tran, item.PackID, item.UomID, item.Qty, "W",database);
                                // When the location cannot cover the converted quantity, the line
                                // is skipped silently: no pick detail, no stock change and no
                                // error flag. Example: location availability 8, lot availability
                                // 20, converted request 10 gives 8 <= 20 but 8 < 10, so the line
                                // is skipped.
                                if (Loc_Lot_avalible_qty >= exchangedQty)
                                {
                                    // Raises the cached lot's allocated quantity, so a later line
                                    // on the same lot computes a smaller lot availability and is
                                    // more likely to take the error branch.
                                    invLotInfo.AllocatedQty += exchangedQty;
                                    dicInvLotInfo.Remove(item.Lot);
                                    dicInvLotInfo.Add(item.Lot, invLotInfo);

                                    // The caller's quantity is kept as UomQty, and Qty is replaced
                                    // by the converted quantity, which is what the pick detail and
                                    // the stock updates use.
                                    item.UomQty = item.Qty;
                                    item.Qty = inboundHelper.ExchangeUom(dbCommonInfo, tran, item.PackID, item.UomID, item.Qty, "W",database);

                                    // The pick destination is derived from the source location by
                                    // GetDetailPickToLocByFromLoc, within the same transaction.
                                    item.ToLoc = GetDetailPickToLocByFromLoc(dbCommonInfo, tran, item.Loc,database);
                                    item.Status = PickDetailStatus.New;
                                    item.PreallocatePickDetailID = "";
                                    // Each pick detail gets the next number from the PICK_DETAIL
                                    // sequence inside this transaction; only rows whose insert
                                    // reports more than zero affected rows appear in the returned
                                    // ID list.
                                    item.PickDetailID = commonMethod.GenNextNumStr(dbCommonInfo, tran, "PICK_DETAIL",database);
                                    if (pickDetailDa.InsertPickDetail(dbCommonInfo, tran, item,database) > 0)
                                    {
                                        pickDetailIDStr += item.PickDetailID + ",";
                                    }
                                    // The update entity carries only the delta: AllocatedQty holds
                                    // this line's converted quantity and the weights are zero, and
                                    // the AllocatedQtyWgtOnly update type limits which columns are
                                    // touched.
                                    InvLotInfo invLotUpdateInfo = new InvLotInfo();
                                    invLotUpdateInfo.Lot = item.Lot;
                                    invLotUpdateInfo.UpdatedBy = item.UpdatedBy;
                                    invLotUpdateInfo.AllocatedQty = item.Qty;
                                    invLotUpdateInfo.AllocatedGrossWgt = 0;
                                    invLotUpdateInfo.AllocatedNetWgt = 0;
                                    invLotDA.UpdateInvLot(dbCommonInfo, tran, invLotUpdateInfo, WMS6.DataEntity.InvLotUpdateType.AllocatedQtyWgtOnly, database);

                                    // Same delta raises AllocatedQty on the lot/location/LPN
                                    // record, keeping it in step with the lot total.
                                    InvLotLocLpnInfo lotLocLpnInfo = new InvLotLocLpnInfo();
                                    lotLocLpnInfo.Lot = item.Lot;
                                    lotLocLpnInfo.Loc = item.Loc;
                                    lotLocLpnInfo.LpnID = item.LpnID;
                                    lotLocLpnInfo.AllocatedQty = item.Qty;
                                    lotLocLpnInfo.UpdatedBy = item.UpdatedBy;
                                    invLotLocLpnDA.UpdateInvLotLocLpn(dbCommonInfo, tran, lotLocLpnInfo, InvLotLocLpnUpdateType.AllocatedQty, database);

                                    // The SKU-by-location summary, keyed by owner, SKU and
                                    // location, receives the same allocated delta.
                                    InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                                    invSkuLocInfo.Loc = item.Loc;
                                    invSkuLocInfo.SkuID = item.SkuID;
                                    invSkuLocInfo.OwnerID = item.OwnerID;
                                    invSkuLocInfo.UpdatedBy = item.UpdatedBy;
                                    invSkuLocInfo.AllocatedQty = item.Qty;
                                    invSkuLocDA.UpdateInvSkuLoc(dbCommonInfo, tran, invSkuLocInfo, WMS6.DataEntity.InvSkuLocUpdateType.AllocatedQty, database);
                                    // Only lines that passed both checks add to the total; skipped
                                    // lines contribute nothing.
                                    qtyInLotSum += item.Qty;
                                }
                            }
                            else
                            {
                                // Once flag is "1", the loop breaks on the next item. The stock
                                // updates already made for earlier lines are rolled back,
                                // because Commit runs only when the flag is "0".
                                flag = "1";
                                // The message starts with "Error:", which is how the caller tells
                                // it from a list of pick detail IDs, and it reports the lot's
                                // preallocated quantity.
                                revertStr = "Error:分配失败! 货位" + item.Loc + ",批次号" + item.Lot + " 的库存记录可用数量不足,其中有预分配数量" + invLotInfo.PreallocatedQty + ".";
                            }
                        }
                    }
                    else
                    {
                        // Reached only after flag became "1"; the lines after the failed one are
                        // never examined.
                        break;
                    }
                }
                #endregion
                // All pick details are treated as lines of one order line: the first element
                // supplies OrderID and OrderLineID. An empty input list makes this index throw, so
                // the catch rolls back and the call returns an empty string.
                if (flag == "0")
                {
                    // The order line is read inside the transaction, and the new allocation total
                    // is added in memory first so the status is computed from the post-allocation
                    // quantity.
                    OrderDetailInfo orderDetail = orderDetailDA.GetOrderDetailByID(dbCommonInfo, tran, pickDetailInfo[0].OrderID, pickDetailInfo[0].OrderLineID.ToString(), database,pubParasInfo);
                    // Example: order line AllocatedQty 20, qtyInLotSum 15 gives 35, and
                    // GetOrderDetailStatus decides the line status from that.
                    orderDetail.AllocatedQty += qtyInLotSum;
                    // The stored quantity is raised by the delta qtyInLotSum, while the status
                    // passed alongside is the one computed from the in-memory total.
                    string calcOrderDetailStatus = orderDetailBLL.GetOrderDetailStatus(orderDetail);
                    orderDetailDA.UpdateOrderDetailStatusAndQty(dbCommonInfo, tran, pickDetailInfo[0].OrderID, pickDetailInfo[0].OrderLineID.ToString(),
                        calcOrderDetailStatus, qtyInLotSum, pubParasInfo.UserID, OrderDetailUpdateType.AllocatedQtyOnly, database);
                    //计算销售订单状态 BLL方法
                    string strNewOrderStatus = ordersBLL.GetOrderStatus(dbCommonInfo, tran, pickDetailInfo[0].OrderID, database, pubParasInfo);
                    //更新单据状态
                    ordersDA.UpdateOrdersStatus(dbCommonInfo, tran, pickDetailInfo[0].OrderID, strNewOrderStatus, pickDetailInfo[0].UpdatedBy, database);
                    // The same line status is then pushed to the linked sales order line with a
                    // zero quantity delta, and the returned OrdersInfo supplies the ID for the
                    // sales order status update.
                    OrdersInfo ordersInfo = UpdateSalesOrderDetailStatusAndQty(dbCommonInfo, tran, pickDetailInfo[0].OrderID, pickDetailInfo[0].OrderLineID.ToString(), calcOrderDetailStatus, 0, database, pubParasInfo);
                    // The order header status is computed only after the line update above, inside
                    // the same transaction, so it reflects the new line status.
                    UpdateSalesOrderStatus(dbCommonInfo, tran, ordersInfo.OrderID, database, pubParasInfo);
                }
                // Even a failed line discards every allocation made earlier in this call.
                if (flag == "0")
                {
                    tran.Commit();
                }
                else
                {
                    tran.Rollback();
                }
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Writing);
            }
            finally
            {
                conn.Close();
            }
            // On success the trailing comma is trimmed. Example: "P1,P2," becomes "P1,P2"; if no
            // insert reported a row, the result is an empty string.
            string revertStr_ = string.Empty;
            if (flag == "0")
            {
                revertStr_ = pickDetailIDStr.Length > 0 ? pickDetailIDStr.Substring(0, pickDetailIDStr.Length - 1) : pickDetailIDStr;
            }
            else if (flag == "1")
            {
                // On failure the caller receives only the error message, never partial IDs.
                revertStr_ = revertStr;
            }
            return revertStr_;
        }

        /// <summary>
        /// 根据输入的参数检查库位数量并返回相应的库存
        /// </summary>
        /// <param name="manualAllocateParams"></param>
        /// <returns></returns>
        public List<InvLotLocLpnInfo> CheckLocationQty4Allocation(ManualAllocateParams manualAllocateParams) 
        {
            // Result list of proposed stock rows; it stays empty when no lot matches the
            // attributes or no row has availability.
            List<InvLotLocLpnInfo> invloclotlpns = new List<InvLotLocLpnInfo>();
            // Every lot attribute from the request is copied, including empty ones, and
            // GetInvLotByLotAttribute4ManualAllocate decides how each is matched.
            LotAttributeInfo lotAttribute = new LotAttributeInfo();
            lotAttribute.OwnerID = manualAllocateParams.OwnerID;
            lotAttribute.SkuID = manualAllocateParams.SkuID;
            lotAttribute.LotAttr01 = manualAllocateParams.LotAttr01;
            lotAttribute.LotAttr02 = manualAllocateParams.LotAttr02;
            lotAttribute.LotAttr03 = manualAllocateParams.LotAttr03;
            lotAttribute.LotAttr04 = manualAllocateParams.LotAttr04;
            lotAttribute.LotAttr05 = manualAllocateParams.LotAttr05;
            lotAttribute.LotAttr06 = manualAllocateParams.LotAttr06;
            lotAttribute.LotAttr07 = manualAllocateParams.LotAttr07;
            lotAttribute.LotAttr08 = manualAllocateParams.LotAttr08;
            lotAttribute.LotAttr09 = manualAllocateParams.LotAttr09;
            lotAttribute.LotAttr10 = manualAllocateParams.LotAttr10;
            lotAttribute.ProduceDate = manualAllocateParams.ProduceDate;
            lotAttribute.ExpiryDate = manualAllocateParams.ExpiryDate;
            lotAttribute.ExternalLot = manualAllocateParams.ExternalLot;
            lotAttribute.VendorID = manualAllocateParams.VendorID;
            // Candidate lots for the owner, SKU and attributes; they limit the location query
            // below to these lot numbers.
            List<InvLotInfo> invlots = GetInvLotByLotAttribute4ManualAllocate(lotAttribute, dataBaseID[0]);
            // With no matching lot, no location query runs and the empty list is returned.
            if (invlots != null && invlots.Count > 0)
            {
                string lotstrs = string.Empty;
                // Builds a quoted, comma-separated lot list for an SQL IN clause. Example: lots L1
                // and L2 give 'L1','L2', after the trailing comma is removed.
                for (int i = 0; i < invlots.Count; i++)
                {
                    lotstrs += "'" + invlots[i].Lot + "',";
                }
                // Safe here because the list has at least one lot, so the string ends with a
                // comma.
                lotstrs = lotstrs.Substring(0, lotstrs.Length - 1);
                // Each entry is a raw SQL condition on alias A; the data-access layer combines
                // them with the query entity.
                List<string> sqlWhere = new List<string>();
                if (!string.IsNullOrEmpty(manualAllocateParams.Loc))
                {
                    // User-supplied filter values have single quotes doubled before being placed
                    // in the SQL literal; filters left empty are not added.
                    sqlWhere.Add(" A.LOC = '" + manualAllocateParams.Loc.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(manualAllocateParams.OwnerID))
                {
                    sqlWhere.Add(" A.OWNER_ID ='" + manualAllocateParams.OwnerID.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(manualAllocateParams.SkuID))
                {
                    sqlWhere.Add(" A.SKU_ID ='" + manualAllocateParams.SkuID.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrEmpty(lotstrs))
                {
                    // Always true here, since lotstrs holds at least one quoted lot.
                    sqlWhere.Add(" A.LOT IN (" + lotstrs + ")");
                }
                if (!string.IsNullOrEmpty(manualAllocateParams.Lpn))
                {
                    sqlWhere.Add(" A.LPN_ID ='" + manualAllocateParams.Lpn.Replace("'", "''") + "'");
                }
                // Only rows with stock that are not on hold are offered.
                sqlWhere.Add(" A.QTY > 0 ");
                sqlWhere.Add(" A.STATUS <> 'HOLD' ");
                // Same availability formula as the location check in ManualAllocate, so only rows
                // that would pass its location step are returned.
                sqlWhere.Add(" A.QTY-A.ALLOCATED_QTY-A.PICKED_QTY-A.EXPECTED_QTY- A.PICKINPROCESS_QTY- A.PENDING_MOVE_IN > 0 ");

                // IsGetAll requests every matching row; the page values are still set on the
                // entity.
                InvLotLocLpnQueryEntity queryEntity = new InvLotLocLpnQueryEntity();
                queryEntity.IsGetAll = true;
                queryEntity.CurrentPage = "0";
                queryEntity.PageSize = "100";
                // Rows are ordered newest receipt first, and the greedy fill below consumes them
                // in that order.
                queryEntity.SortField = "L.RECEIPT_DATE";
                queryEntity.SortDirection = "DESC";
                List<InvLotLocLpnInfo> invloclotlpn = new List<InvLotLocLpnInfo>();
                IInvLotLocLpnDA invLotLocLpnDA = WMS6.DALFactory.DataAccess.CreateInvLotLocLpnDA();
                // The query goes through a data-access object created here from the factory.
                DataSet dstemp = invLotLocLpnDA.GetInvLotLocLpnByQueryList(sqlWhere, queryEntity, dataBaseID[0],pubParasInfo);
                if (dstemp != null && dstemp.Tables[0].Rows.Count > 0)
                {
                    // Maps every returned row, including its AVAILABLE_QTY column, into entities.
                    invloclotlpn = AddInvLotLocLpn2List(invloclotlpn, dstemp.Tables[0]);
		            InboundHelper inboundHelper = new InboundHelper();
                    // The requested quantity is converted from the request's pack and UOM into the
                    // unit that AvailableQty is held in.
                    decimal targetqty = inboundHelper.ExchangeUom(manualAllocateParams.PackID, manualAllocateParams.UomID, manualAllocateParams.Qty, "W", dataBaseID[0]);
                    if (invloclotlpn.Count > 0)
                    {
                        // Greedy fill: rows are taken whole until one row can cover what remains,
                        // which is then taken partly and the loop stops. Example: request 30, rows
                        // with availability 12 and 25 give 12 from the first (18 left), then 18
                        // from the second.
                        for (int i = 0; i < invloclotlpn.Count; i++) 
                        {
                            decimal remainqty = 0;
                            // Rows with zero or negative availability are passed over.
                            if(invloclotlpn[i].AvailableQty > 0)
                            {
                                InvLotLocLpnInfo invloclotlpntemp = new InvLotLocLpnInfo();
                                // A non-negative remainder means this row alone covers what is
                                // still needed.
                                remainqty = invloclotlpn[i].AvailableQty - targetqty;
                                if (remainqty >= 0)
                                {
                                    // The row object itself is added and its Qty overwritten, so
                                    // Qty in the result is the proposed quantity, not the stock on
                                    // hand.
                                    invloclotlpntemp = invloclotlpn[i];
                                    invloclotlpntemp.Qty = targetqty;
                                    invloclotlpns.Add(invloclotlpntemp);
                                    break;
                                }
                                else {
                                    // The whole row availability is taken and subtracted from the
                                    // target; if all rows together fall short, every available row
                                    // is returned and their Qty sum is below the request.
                                    targetqty -=invloclotlpn[i].AvailableQty;
                                    invloclotlpntemp = invloclotlpn[i];
                                    invloclotlpntemp.Qty = invloclotlpn[i].AvailableQty;
                                    invloclotlpns.Add(invloclotlpntemp);
                                }
                                
                            }
                        }
                    }
                }
            }
            // Each entry's Qty is the proposed quantity from that row, and the list follows
            // receipt date, newest first.
            return invloclotlpns;
 
        }

        /// <summary>
        /// Appends one entity per row of the table to the given list and returns that same list; a
        /// null or empty table leaves it unchanged.
        /// </summary>
        private List<InvLotLocLpnInfo> AddInvLotLocLpn2List(List<InvLotLocLpnInfo> invloclotlpns, System.Data.DataTable dt)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                InvLotLocLpnInfo invloclotlpn = null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Every listed column must be present; numeric and date columns are read
                    // through their text form, so a null or non-numeric value makes Parse throw,
                    // and TS must be a byte array.
                    invloclotlpn = new InvLotLocLpnInfo(int.Parse(dt.Rows[i]["ROWID"].ToString()), dt.Rows[i]["WH_ID"].ToString(),
                        dt.Rows[i]["LOT"].ToString(), dt.Rows[i]["LOC"].ToString(), dt.Rows[i]["LPN_ID"].ToString(),
                        dt.Rows[i]["OWNER_ID"].ToString(), dt.Rows[i]["SKU_ID"].ToString(), decimal.Parse(dt.Rows[i]["QTY"].ToString()),
                        decimal.Parse(dt.Rows[i]["ALLOCATED_QTY"].ToString()), decimal.Parse(dt.Rows[i]["PICKED_QTY"].ToString()), decimal.Parse(dt.Rows[i]["EXPECTED_QTY"].ToString()),
                        decimal.Parse(dt.Rows[i]["PICKINPROCESS_QTY"].ToString()), decimal.Parse(dt.Rows[i]["PENDING_MOVE_IN"].ToString()),
                        decimal.Parse(dt.Rows[i]["ARCHIVE_QTY"].ToString()), DateTime.Parse(dt.Rows[i]["ARCHIVE_DATE"].ToString()),
                        dt.Rows[i]["HOLD_STATUS"].ToString(), (byte[])dt.Rows[i]["TS"], dt.Rows[i]["CREATED_BY"].ToString(),
                        DateTime.Parse(dt.Rows[i]["CREATED_DATE"].ToString()), dt.Rows[i]["UPDATED_BY"].ToString(),
                        DateTime.Parse(dt.Rows[i]["UPDATED_DATE"].ToString()), decimal.Parse(dt.Rows[i]["AVAILABLE_QTY"].ToString()));
                    invloclotlpns.Add(invloclotlpn);
                }
            }
            // The same list instance that was passed in, so the caller's list and the result are
            // one object.
            return invloclotlpns;
                    
        }

        /// <summary>
        /// 释放拣货任务
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <param name="updateBy"></param>
        public string ReleasePickTasks(List<string> pickDetailID, string updateBy) 
        {
            // Task detail IDs are appended with no separator, so the result is their plain
            // concatenation.
            string task = string.Empty;
            string database = dataBaseID[0];
            // All status changes and task inserts share one transaction, so any exception rolls
            // back the whole batch.
            DataBase dbCommonInfo = new DataBase ();
            DbConnection conn = dbCommonInfo.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // Pick detail IDs are processed in list order, one task per pick detail.
                for (int i = 0; pickDetailID.Count > i; i++)
                {
                    // The status is set to Released before the row is read back; the read runs in
                    // the same transaction, so it sees that change.
                    pickDetailDa.UpdatePickDetailStatus(dbCommonInfo, tran, pickDetailID[i], WMS6.DataEntity.PickDetailStatus.Released, updateBy, database);
                    // A pick detail ID that does not exist gives no entity, and the field copies
                    // below would then throw, rolling back every pick detail in the batch.
                    PickDetailInfo pickDetailInfo = pickDetailDa.GetPickDetailByID(dbCommonInfo, tran, pickDetailID[i],database, pubParasInfo);
                    TaskDetailInfo taskDetailInfo = new TaskDetailInfo();
                    // The task number comes from the GenNextNumStr overload that takes no
                    // connection or transaction arguments.
                    taskDetailInfo.TaskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL",database);
                    taskDetailInfo.TaskType = WMS6.DataEntity.TaskType.PK;
                    taskDetailInfo.OwnerID = pickDetailInfo.OwnerID;
                    taskDetailInfo.SkuID = pickDetailInfo.SkuID;
                    taskDetailInfo.Lot = pickDetailInfo.Lot;
                    taskDetailInfo.UomID = pickDetailInfo.UomID;
                    taskDetailInfo.UomQty = pickDetailInfo.UomQty;
                    taskDetailInfo.Qty = pickDetailInfo.Qty;
                    taskDetailInfo.FromLoc = pickDetailInfo.Loc;
                    taskDetailInfo.LogicalFromLoc = pickDetailInfo.Loc;
                    taskDetailInfo.FromLpnID = pickDetailInfo.LpnID;
                    taskDetailInfo.ToLoc = pickDetailInfo.ToLoc;
                    taskDetailInfo.LogicalToLoc = pickDetailInfo.ToLoc;
                    // The task's target LPN is the source LPN, so the picked units keep their LPN
                    // at the destination.
                    taskDetailInfo.ToLpnID = pickDetailInfo.LpnID;
                    taskDetailInfo.CaseID = pickDetailInfo.CaseID;
                    taskDetailInfo.PickMethod = pickDetailInfo.PickMethod;
                    // Every task starts as a pending PK task with priority five and with no user
                    // assigned in this overload.
                    taskDetailInfo.Status = TaskStatus.Pending;
                    taskDetailInfo.StatusMsg = "";
                    taskDetailInfo.Priority = TaskPriority.five;
                    taskDetailInfo.SourcePriority="";
                    taskDetailInfo.HoldID = ""; 
                    taskDetailInfo.UserID = "";
                    taskDetailInfo.UserPosition = "";
                    taskDetailInfo.UserIdOverride = "";
                    // Start and end time are both set to the moment of creation.
                    taskDetailInfo.StartTime = DateTime.Now;
                    taskDetailInfo.EndTime = DateTime.Now;
                    taskDetailInfo.SourceType = "";
                    taskDetailInfo.DocID = pickDetailInfo.OrderID;
                    taskDetailInfo.DocLineID = pickDetailInfo.OrderLineID;
                    taskDetailInfo.PickDetailID = pickDetailInfo.PickDetailID;
                    taskDetailInfo.OrderID = pickDetailInfo.OrderID;
                    taskDetailInfo.OrderLineID = pickDetailInfo.OrderLineID;
                    taskDetailInfo.ListID = "";
                    taskDetailInfo.WaveID = "";
                    taskDetailInfo.ReasonID = "";
                    taskDetailInfo.Message01 = "";
                    taskDetailInfo.Message02 = "";
                    taskDetailInfo.Message03 = "";
                    taskDetailInfo.FinalToLoc = "";
                    taskDetailInfo.FromTransID = "";
                    taskDetailInfo.CreatedBy = updateBy;
                    taskDetailInfo.UpdatedBy = updateBy;
                    taskDetailDa.InsertTaskDetail(dbCommonInfo, tran, taskDetailInfo, database);
                    // IDs are added only after their insert returns, so a failure leaves out the
                    // ID of the failed task.
                    task += taskDetailInfo.TaskDetailID;
                }
                // Commit runs only when every pick detail in the list was released and its task
                // inserted.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Writing);
            }
            finally
            {
                conn.Close();
            }
            return task;
            }

        /// <summary>
        /// 释放拣货任务
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string ReleasePickTasks(List<string> pickDetailID, string userID, string updateBy)
        {
            // Same release steps as the two-argument overload; the difference is that the task is
            // assigned to userID instead of being left unassigned.
            string task = string.Empty;
            string database = dataBaseID[0];
            DataBase dbCommonInfo = new DataBase ();
            DbConnection conn = dbCommonInfo.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // Each pick detail is set to Released, reread, and turned into one pending PK
                // task, all inside the shared transaction.
                for (int i = 0; pickDetailID.Count > i; i++)
                {
                    pickDetailDa.UpdatePickDetailStatus(dbCommonInfo, tran, pickDetailID[i], WMS6.DataEntity.PickDetailStatus.Released, updateBy, database);
                    PickDetailInfo pickDetailInfo = pickDetailDa.GetPickDetailByID(dbCommonInfo, tran, pickDetailID[i],database, pubParasInfo);
                    TaskDetailInfo taskDetailInfo = new TaskDetailInfo();
                    taskDetailInfo.TaskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL",database);
                    taskDetailInfo.TaskType = WMS6.DataEntity.TaskType.PK;
                    taskDetailInfo.OwnerID = pickDetailInfo.OwnerID;
                    taskDetailInfo.SkuID = pickDetailInfo.SkuID;
                    taskDetailInfo.Lot = pickDetailInfo.Lot;
                    taskDetailInfo.UomID = pickDetailInfo.UomID;
                    taskDetailInfo.UomQty = pickDetailInfo.UomQty;
                    taskDetailInfo.Qty = pickDetailInfo.Qty;
                    taskDetailInfo.FromLoc = pickDetailInfo.Loc;
                    taskDetailInfo.LogicalFromLoc = pickDetailInfo.Loc;
                    taskDetailInfo.FromLpnID = pickDetailInfo.LpnID;
                    taskDetailInfo.ToLoc = pickDetailInfo.ToLoc;
                    taskDetailInfo.LogicalToLoc = pickDetailInfo.ToLoc;
                    taskDetailInfo.ToLpnID = pickDetailInfo.LpnID;
                    taskDetailInfo.CaseID = pickDetailInfo.CaseID;
                    taskDetailInfo.PickMethod = pickDetailInfo.PickMethod;
                    taskDetailInfo.Status = TaskStatus.Pending;
                    taskDetailInfo.StatusMsg = "";
                    taskDetailInfo.Priority = TaskPriority.five;
                    taskDetailInfo.SourcePriority = "";
                    taskDetailInfo.HoldID = "";
                    // The task is assigned to the given user; elsewhere the fields match the other
                    // overload.
                    taskDetailInfo.UserID = userID;
                    taskDetailInfo.UserPosition = "";
                    taskDetailInfo.UserIdOverride = "";
                    taskDetailInfo.StartTime = DateTime.Now;
                    taskDetailInfo.EndTime = DateTime.Now;
                    taskDetailInfo.SourceType = "";
                    taskDetailInfo.DocID = pickDetailInfo.OrderID;// 经认真考虑，决定将销售订单作为任务的单据ID
                    taskDetailInfo.DocLineID = pickDetailInfo.OrderLineID;// 同ID，将销售订单作为任务的单据行ID，以唯一标识任务明细
                    taskDetailInfo.PickDetailID = pickDetailInfo.PickDetailID;
                    taskDetailInfo.OrderID = pickDetailInfo.OrderID;
                    taskDetailInfo.OrderLineID = pickDetailInfo.OrderLineID;
                    taskDetailInfo.ListID = "";
                    taskDetailInfo.WaveID = "";
                    taskDetailInfo.ReasonID = "";
                    taskDetailInfo.Message01 = "";
                    taskDetailInfo.Message02 = "";
                    taskDetailInfo.Message03 = "";
                    taskDetailInfo.FinalToLoc = "";
                    taskDetailInfo.FromTransID = "";
                    taskDetailInfo.CreatedBy = updateBy;
                    taskDetailInfo.UpdatedBy = updateBy;
                    taskDetailDa.InsertTaskDetail(dbCommonInfo, tran, taskDetailInfo, database);
                    // The concatenated task IDs are returned without separators, as in the other
                    // overload.
                    task += taskDetailInfo.TaskDetailID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Writing);
            }
            finally
            {
                conn.Close();
            }
            return task;
        } 
        
        /// <summary>
        /// 根据工作区订单明细的定义和库位中的数量进行比较判断分配是否可行
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="lot"></param>
        /// <param name="loc"></param>
        /// <param name="lpn"></param>
        /// <param name="qty"></param>
        /// <returns></returns>
        public bool CheckLocationAndQty(DataBase database, DbTransaction tran, string lot, string loc, string lpn, decimal qty)
        {
            // Defaults to false, so a missing record, a hold, too little stock or an exception all
            // give false.
            bool isTrue = false; 
            try
            {
                // The record is read with the caller's connection and transaction, so uncommitted
                // changes in that transaction are visible; the database key still comes from
                // dataBaseID[0].
                InvLotLocLpnInfo _invLocLotInfo = invLotLocLpnDA.GetInvLotLocLpnByID(database,tran, lot, loc, lpn, dataBaseID[0]);
                if (_invLocLotInfo != null)
                {
                    // Held stock is refused before any quantity check, with alert F7100_008 naming
                    // the location.
                    if (_invLocLotInfo.Status != InvHoldStatus.HOLD)
                    {
                        // Availability here is on hand minus allocated minus picked only, which is
                        // looser than the formula used by ManualAllocate. Example: Qty 50,
                        // allocated 20, picked 5 allows up to 25.
                        if (qty <= (_invLocLotInfo.Qty - _invLocLotInfo.AllocatedQty - _invLocLotInfo.PickedQty))
                        {
                            isTrue = true;
                        }
                        else
                        {
                            // The alert texts are looked up in the session language, so
                            // pubParasInfo must be set for these branches.
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_007", pubParasInfo.UserLanguage, new List<string> { _invLocLotInfo.Loc });
                        }
                    }
                    else
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_008", pubParasInfo.UserLanguage, new List<string> { _invLocLotInfo.Loc});
                    }
                }
                else
                {
                    // No record for the lot, location and LPN combination gives alert F7100_009.
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_009", pubParasInfo.UserLanguage);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method then returns false rather than true.
                CommonErrorHandler.ErrorHandler(ex, LogType.Writing);
            }
            return isTrue;
        }

        /// <summary>
        /// 确认拣货数据更新拣货明细状态、库位信息、在途信息、订单信息等
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <returns></returns>
        public string ConfirmPicked(List<string> pickDetailID,List<string> toLoc, string updateBy) 
        {
            OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
            OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
            InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL(pubParasInfo);
            // Despite its name, this collects the IDs of pick details that were confirmed, each
            // followed by a comma.
            string error = string.Empty;
            string database = dataBaseID[0];
            // Distinct order IDs touched in this call; order and wave status are recomputed once
            // per order after all pick details are done.
            List<string> orderIDPicked = new List<string>();
            // No transaction is used: each data-access call commits on its own, so pick details
            // handled before a failure stay confirmed.
            try
            {
                for (int i = 0; i < pickDetailID.Count; i++)
                {
                    #region 检查目标库位是否存在
                    // When toLoc is given it must align by index with pickDetailID and be at least
                    // as long.
                    if (toLoc != null)
                    {
                        // When this check on the target location returns false, the pick detail is
                        // skipped and not reported as confirmed.
                        if (!locationDA.CheckLocationIDUnique(toLoc[i],database))
                        {
                            continue;
                        }
                    }
                    #endregion
                    // A pick detail ID that is not found is skipped without error.
                    PickDetailInfo _pickDetailInfo = pickDetailDa.GetPickDetailByID(pickDetailID[i],database, pubParasInfo);
                    if (_pickDetailInfo != null)
                    {

                        // Only pick details in New or Released status are confirmed; anything else
                        // is skipped, so a repeated call does not confirm the same pick twice.
                        if (_pickDetailInfo.Status == PickDetailStatus.New || _pickDetailInfo.Status == PickDetailStatus.Released)
                        {
                            // Without a toLoc list the pick detail keeps the destination set at
                            // allocation.
                            if (toLoc != null)
                            {
                                _pickDetailInfo.ToLoc = toLoc[i];
                            }
                            _pickDetailInfo.Status = PickDetailStatus.Picked;
                            _pickDetailInfo.UpdatedBy = pubParasInfo.UserID;

                            #region InnerProject采购端逻辑，根据拣货明细的目标库位取得货位信息，没有则创建一个；检查库位SKU记录是否存在，否则创建一个

                            // When no lot/location/LPN record for the destination is found by this
                            // check, one is inserted with only keys and audit fields set, so the
                            // picked quantity has a record to move into.
                            if (!invLotLocLpnDA.CheckInvLotLocLpnIDUnique(_pickDetailInfo.Lot, _pickDetailInfo.ToLoc, _pickDetailInfo.LpnID, database))
                            {
                                InvLotLocLpnInfo _lotLocLpnInfo = new InvLotLocLpnInfo();
                                _lotLocLpnInfo.Lot = _pickDetailInfo.Lot;
                                _lotLocLpnInfo.Loc = _pickDetailInfo.ToLoc;
                                _lotLocLpnInfo.LpnID = _pickDetailInfo.LpnID;
                                _lotLocLpnInfo.OwnerID = _pickDetailInfo.OwnerID;
                                _lotLocLpnInfo.SkuID = _pickDetailInfo.SkuID;
                                _lotLocLpnInfo.CreatedBy = pubParasInfo.UserID;
                                _lotLocLpnInfo.UpdatedBy = pubParasInfo.UserID;
                                // A fixed archive date is written because the record needs a value
                                // in that field.
                                _lotLocLpnInfo.ArchiveDate = DateTime.Parse("2000-01-01");
                                invLotLocLpnDA.InsertInvLotLocLpn(_lotLocLpnInfo, database);
                            }

                            //检查库位SKU记录是否存在，否则创建一个
                            if (!invSkuLocDA.CheckInvSkuLocIDUnique(_pickDetailInfo.OwnerID, _pickDetailInfo.SkuID, _pickDetailInfo.ToLoc, database))
                            {
                                // Same pattern for the SKU-by-location summary at the destination,
                                // keyed by owner, SKU and location.
                                InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                                invSkuLocInfo.OwnerID = _pickDetailInfo.OwnerID;
                                invSkuLocInfo.SkuID = _pickDetailInfo.SkuID;
                                invSkuLocInfo.Loc = _pickDetailInfo.ToLoc;
                                invSkuLocInfo.CreatedBy = pubParasInfo.UserID;
                                invSkuLocInfo.UpdatedBy = pubParasInfo.UserID;
                                invSkuLocDA.InsertInvSkuLoc(invSkuLocInfo, database);
                            }

                            #endregion
                            
                            // The entity handed to the data layer already carries the Picked
                            // status and the final destination; only when it reports success are
                            // the transaction record, the status updates and the returned ID
                            // produced.
                            if (orderDetailDA.ConfirmPicked(_pickDetailInfo, database))
                            {
                                // Records a "Picked" inventory transaction for this pick detail.
                                InsertConfirmPickedAndShippedTrans(_pickDetailInfo, "Picked", "", database);

                                // Each order is kept once, so its header and wave status are
                                // recomputed once however many of its pick details were confirmed.
                                if (!orderIDPicked.Contains(_pickDetailInfo.OrderID))
                                {
                                    orderIDPicked.Add(_pickDetailInfo.OrderID);
                                }

                                #region InnerProject采购端逻辑，计算订单明细状态并更新

                                // The line status is recomputed from the database after the
                                // confirmation, then written to the order line, to the wave detail
                                // rows for that line, and to the linked sales order line with a
                                // zero quantity delta, before the sales order status is refreshed.
                                string strOrderDetailStatus = orderDetailBLL.GetOrderDetailStatus(_pickDetailInfo.OrderID, _pickDetailInfo.OrderLineID,database);
                                //计算订单明细状态
                                orderDetailDA.UpdateOrderDetailStatus(_pickDetailInfo.OrderID, _pickDetailInfo.OrderLineID.ToString(), strOrderDetailStatus,
                                    pubParasInfo.UserID, database);

                                //InnerProject的逻辑，交付更新波次状态

                                waveDetailDA.UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(_pickDetailInfo.OrderID, _pickDetailInfo.OrderLineID.ToString(), strOrderDetailStatus,
                                        pubParasInfo.UserID, database);

                                #endregion

                                #region 调用内部单据的BLL层方法

                                //更新内部单据信息
                                OrdersInfo _ordersInfo = UpdateSalesOrderDetailStatusAndQty(_pickDetailInfo.OrderID, _pickDetailInfo.OrderLineID.ToString(), strOrderDetailStatus, 0, database, pubParasInfo);

                                //更新内部单据状态
                                UpdateSalesOrderStatus(_ordersInfo.OrderID, database, pubParasInfo);

                                //成功完成一条拣货明细则记录之
                                error = error + pickDetailID[i] + ",";

                                #endregion
                            }
                        }
                    }
                }

                // Order-level work runs only after every pick detail is processed, so each order's
                // status reflects all of its lines confirmed in this call.
                if (orderIDPicked != null && orderIDPicked.Count > 0)
                {
                    // One WaveBLL instance serves every order in the list.
                    WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                    for (int j = 0; j < orderIDPicked.Count; j++)
                    {
                        #region InnerProject采购端逻辑，订单状态处理

                        // The order status is computed from the current state of its lines and
                        // written with the caller's updateBy, not the session user.
                        string strOrderStatus = ordersBLL.GetOrderStatus(orderIDPicked[j], database,pubParasInfo);

                        //计算订单状态，并更新
                        ordersDA.UpdateOrdersStatus(orderIDPicked[j], strOrderStatus, updateBy, database);

                        //根据订单状态强制更新波次明细状态（至少断货确认按钮需要的话）
                        waveDetailDA.UpdateWaveDetailStatusByOrderID(orderIDPicked[j], strOrderStatus,updateBy, database);

                        // The wave header status is refreshed last, after its wave details were
                        // updated from the order status.
                        waveBLL.UpdateWaveStatusByOrderID(orderIDPicked[j]);

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here stops processing and is thrown to the caller; the picks
                // confirmed before it stay confirmed, as no transaction holds them.
                CommonErrorHandler.ErrorHandler(ex, LogType.Writing);
            }
            // Returns the confirmed IDs without the trailing comma, or an empty string when none
            // were confirmed.
            return error.Length > 0 ? error.Substring(0, error.Length - 1) : "";
        }


        /// <summary>
        /// 根据拣货明细ID更新实际出货时间 确认装车
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <param name="OrderID"></param>
        /// <param name="LineID"></param>
        /// <param name="actualShipDate"></param>
        /// <returns></returns>
        public string UpateActualShipDateByPickDetailID(List<string> pickDetailID, List<string> OrderID, List<string> LineID, string actualShipDate)
        {
            // Collects every pick detail ID handled in the first loop, each followed by a comma;
            // the trailing comma is not trimmed.
            string revertStr = string.Empty;
            string database = dataBaseID[0];
            DataBase dbCommonInfo = new DataBase();
            DbConnection conn = dbCommonInfo.connection;
            conn.Open();
            // Transaction records, pick details, order lines and order headers are all updated in
            // one transaction, so a failure anywhere undoes all of them.
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // For each pick detail, the shipment transaction created by picking update and the
                // pick detail's update date are both set to the given ship date.
                for (int i = 0; pickDetailID.Count > i; i++)
                {
                    // The transaction rows are matched by using the pick detail ID as the document
                    // ID, with transaction type Shipment and source type PickingUpdate.
                    invTransDA.UpdateTransCreatedDateByDocID(dbCommonInfo, tran, pickDetailID[i], WMS6.DataEntity.TransType.Shipment, TransSourceType.PickingUpdate, pubParasInfo.UserID, actualShipDate, database);
                    pickDetailDa.UpdatePickDetailUpdateDateByPickDetailID(dbCommonInfo, tran, pickDetailID[i], actualShipDate, pubParasInfo.UserID, database);
                    revertStr = revertStr + pickDetailID[i] + ",";
                }
                // OrderID and LineID align by index, and LineID must be at least as long as
                // OrderID.
                for (int i = 0; OrderID.Count > i; i++)
                {
                    // The number of pick details on the order line decides whether the ship date
                    // may move backwards.
                    List<PickDetailInfo> _pickDetailInfo = pickDetailDa.GetPickDetailByOrderID(dbCommonInfo, tran, OrderID[i], LineID[i], database, pubParasInfo);

                    if (_pickDetailInfo != null && _pickDetailInfo.Count > 0)
                    {
                        OrderDetailInfo orderDetailInfo;
                        // With several pick details the line keeps its latest ship date: the
                        // stored date is replaced only when it is earlier. Example: stored day 5,
                        // new day 3 leaves day 5; new day 7 sets day 7.
                        if (_pickDetailInfo.Count > 1)
                        {
                            orderDetailInfo = orderDetailDA.GetOrderDetailByID(dbCommonInfo, tran, OrderID[i], LineID[i], database, pubParasInfo);
                            if (orderDetailInfo != null)
                            {
                                // actualShipDate must parse as a date; a value that does not parse
                                // throws, and the whole batch is rolled back.
                                if (orderDetailInfo.ActualShipDate < DateTime.Parse(actualShipDate))
                                {
                                    orderDetailDA.UpdateOrderDetailActualShipDateByOrderID(dbCommonInfo, tran, OrderID[i], LineID[i], actualShipDate, pubParasInfo.UserID, database);
                                }
                            }
                        }
                        else
                        {
                            // With a single pick detail the line's ship date is simply
                            // overwritten, so it can move earlier.
                            orderDetailDA.UpdateOrderDetailActualShipDateByOrderID(dbCommonInfo, tran, OrderID[i], LineID[i], actualShipDate, pubParasInfo.UserID, database);
                        }

                    }

                    // The order header gets the same rule, based on the number of order lines
                    // rather than pick details; a missing order is skipped.
                    OrdersInfo _ordersInfo = ordersDA.GetOrdersByID(dbCommonInfo, tran, OrderID[i], database, pubParasInfo);
                    if (_ordersInfo != null)
                    {
                        List<OrderDetailInfo> orderdetailinfolist = orderDetailDA.GetOrderDetailListByOrderID(dbCommonInfo, tran, OrderID[i], database, pubParasInfo);
                        // An order with several lines only moves its ship date later; an order
                        // with one line takes the given date as is.
                        if (orderdetailinfolist.Count > 1)
                        {
                            // Compared against the header's stored ship date, not against its
                            // lines' dates.
                            if (_ordersInfo.ActualShipDate < DateTime.Parse(actualShipDate))
                            {
                                ordersDA.UpdateOrderActualShipDateByOrderID(dbCommonInfo, tran, OrderID[i], actualShipDate, pubParasInfo.UserID, database);
                            }
                        }
                        else
                        {
                            // Single-line order: the header date follows the given value, even
                            // when it is earlier.
                            ordersDA.UpdateOrderActualShipDateByOrderID(dbCommonInfo, tran, OrderID[i], actualShipDate, pubParasInfo.UserID, database);
                        }

                    }
                }
                // Committed only after every pick detail and every order line in both lists was
                // handled.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Writing);
            }
            finally
            {
                conn.Close();
            }
            // The string still ends with a comma when any pick detail was handled, and is empty
            // when none was.
            return revertStr;
        }
    }
}
