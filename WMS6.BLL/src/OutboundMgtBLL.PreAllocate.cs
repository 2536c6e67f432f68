/*
 * Reserves inventory for outbound order lines and records related inventory movements.
 * BatchPreAllocate and AutoPreAllocate load the eligible lines of one order, cache each line's
 * preallocation rule, pack and SKU, and pass every line to PreallocatedByOrderDetail. That method
 * runs in its own database transaction: it first releases the line's earlier preallocation, then
 * walks the rule's active details in order, and PreAllocateByStrategy takes whole pack units out
 * of the candidate lots. After all lines, the order, sales order and wave detail statuses are
 * recomputed outside those per-line transactions. The other methods post an inventory transaction
 * for a pick detail in one of four confirm modes, refresh intransit statuses in a single
 * transaction, and resolve a zone's pick-to location.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.Common;
namespace WMS6.BLL
{
    public partial class OutboundMgtBLL
    {
        /// <summary>
        /// 更新intransit 的状态
        /// </summary>
        /// <param name="intransitIDs">需更新的ID</param>
        private void UpdateIntransitStatus(List<string> intransitIDs, IntransitBLL intransitBll, string updateBy, string whLoginID)
        {
            // A null or empty list returns at once without opening a connection.
            if (intransitIDs != null && intransitIDs.Count > 0)
            {
                DataBase dataBase = new DataBase();
                DbConnection conn = dataBase.connection;
                conn.Open();
                // All status updates share this one transaction, so either every listed record is
                // updated or, after any failure, none is.
                DbTransaction tran = conn.BeginTransaction();
                try
                {
                    for (int i = 0; i < intransitIDs.Count; i++)
                    {
                        // Each record is re-read inside the transaction and its status is
                        // recomputed by the IntransitBLL from the current data. The read uses
                        // CurrentWH, while the write uses the whLoginID argument.
                        IntransitInfo intransitInfo = intransitBll.GetIntransitInfoByID(dataBase, tran, intransitIDs[i], CurrentWH);
                        string status = intransitBll.GetIntransitInfoStatus(intransitInfo);
                        inTransitDA.UpdateIntransitStatus(dataBase, tran, intransitIDs[i], status, updateBy, whLoginID);
                    }

                    tran.Commit();
                }
                catch
                {
                    // The updates are rolled back and the exception is passed on to the caller.
                    tran.Rollback();
                    throw;
                }
                finally
                {
                    // Runs on both the commit path and the rethrow path, so the connection is
                    // released either way.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 通过pickDetail生成transaction
        /// </summary>
        /// <param name="pickDetailInfo"></param>
        /// <param name="confirmType"></param>
        /// <returns></returns>
        private string InsertConfirmPickedAndShippedTrans(DataBase database, DbTransaction tran, PickDetailInfo pickDetailInfo, string confirmType, string shippDate, string whLoginID)
        {
            //生成Picked的交易
            InvTransInfo invTransInfo = new InvTransInfo();
            // Builds one inventory transaction row from a pick detail, inserts it on the caller's
            // connection and transaction, and returns the new transaction ID. The ID is taken from
            // the INV_TRANS number sequence before any other field is set. Qty starts as the pick
            // quantity, and only the SHIPPED branch changes its sign.
            invTransInfo.TransID = commonMethod.GenNextNumStr(database, tran, "INV_TRANS", whLoginID);
            invTransInfo.OwnerID = pickDetailInfo.OwnerID;
            invTransInfo.SkuID = pickDetailInfo.SkuID;
            invTransInfo.Lot = pickDetailInfo.Lot;
            invTransInfo.DocID = pickDetailInfo.PickDetailID;
            invTransInfo.DocLineID = 0;
            invTransInfo.Qty = pickDetailInfo.Qty;
            // confirmType is matched case-insensitively through ToUpper, so a null value throws.
            // An unrecognised value matches no branch: locations, type, source and status stay
            // unset, and the row is still inserted.
            if (confirmType.ToUpper() == "PICKED")
            {
                // PICKED records a move of the picked quantity from the pick detail's source
                // location to its pick-to location, with the same LPN on both sides.
                invTransInfo.FromLoc = pickDetailInfo.Loc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = pickDetailInfo.ToLoc;
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Movement;
                invTransInfo.SourceTransType = TransSourceType.Picking;
                invTransInfo.Status = TransStatus.OK;
            }
            else if (confirmType.ToUpper() == "SHIPPED")
            {
                // SHIPPED takes stock out of the pick-to location with no destination location,
                // posted as a Shipment sourced from a picking update.
                invTransInfo.FromLoc = pickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Shipment;
                invTransInfo.SourceTransType = TransSourceType.PickingUpdate;
                invTransInfo.Status = TransStatus.OK;

                if (!string.IsNullOrEmpty(shippDate))
                {
                    // An empty shippDate leaves TransDate at whatever the new InvTransInfo holds.
                    // Otherwise the text must parse as a date, or Convert.ToDateTime throws a
                    // FormatException that reaches the caller and its transaction.
                    invTransInfo.TransDate = Convert.ToDateTime(shippDate);
                }

                // Shipments are negative: a pick of 12 units posts Qty = -12, while UomQty and
                // UomCalc below still use +12.
                invTransInfo.Qty = pickDetailInfo.Qty * new decimal(-1);
            }
            else if (confirmType.ToUpper() == "SHIPMENTREVERAL")
            {
                // Mirrors SHIPPED but posts an Adjustment with the ShipmentReversal source, a
                // positive quantity and no date override.
                invTransInfo.FromLoc = pickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Adjustment;
                invTransInfo.SourceTransType = TransSourceType.ShipmentReversal;
                invTransInfo.Status = TransStatus.OK;
            }
            else if (confirmType.ToUpper() == "OT")
            {
                // OT posts a Shipment type but with the ShipmentReversal source and, unlike
                // SHIPPED, a positive quantity and no date override.
                invTransInfo.FromLoc = pickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Shipment;
                invTransInfo.SourceTransType = TransSourceType.ShipmentReversal;
                invTransInfo.Status = TransStatus.OK;
            }
            // Lot attributes are copied onto the transaction when the lot is found; if it is not,
            // those fields keep their defaults.
            LotAttributeInfo lotAttr = lotAttributeDA.GetLotAttributeByID(database, tran, pickDetailInfo.Lot, whLoginID);
            if (lotAttr != null)
            {
                invTransInfo.LotAttr01 = lotAttr.LotAttr01;
                invTransInfo.LotAttr02 = lotAttr.LotAttr02;
                invTransInfo.LotAttr03 = lotAttr.LotAttr03;
                invTransInfo.LotAttr04 = lotAttr.LotAttr04;
                invTransInfo.LotAttr05 = lotAttr.LotAttr05;
                invTransInfo.LotAttr06 = lotAttr.LotAttr06;
                invTransInfo.LotAttr07 = lotAttr.LotAttr07;
                invTransInfo.LotAttr08 = lotAttr.LotAttr08;
                invTransInfo.LotAttr09 = lotAttr.LotAttr09;
                invTransInfo.LotAttr10 = lotAttr.LotAttr10;
                invTransInfo.ProduceDate = lotAttr.ProduceDate;
                invTransInfo.ExpiryDate = lotAttr.ExpiryDate;
                invTransInfo.ReceiptDate = lotAttr.ReceiptDate;
                invTransInfo.ExternalLot = lotAttr.ExternalLot;
                invTransInfo.VendorID = lotAttr.VendorID;
            }
            // Pack-level counts are zeroed. Cube and weights are also zeroed here and then
            // replaced from the inventory lot when one is found.
            invTransInfo.CaseCnt = new decimal(0);
            invTransInfo.InnerPack = new decimal(0);
            invTransInfo.Pallet = new decimal(0);
            invTransInfo.Cube = 0;
            invTransInfo.GrossWgt = 0;
            invTransInfo.NetWgt = 0;
            invTransInfo.OtherUnit1 = 0;
            invTransInfo.OtherUnit2 = 0;
            invTransInfo.PackID = pickDetailInfo.PackID;
            invTransInfo.UomID = pickDetailInfo.UomID;
            // Convert.ToInt32 rounds a fractional quantity to the nearest integer, with halves
            // going to the even number, so 2.5 becomes 2 and 3.5 becomes 4.
            invTransInfo.UomCalc = Convert.ToInt32(pickDetailInfo.Qty);
            invTransInfo.UomQty = pickDetailInfo.Qty;
            InvLotInfo invlot = invLotDA.GetInvLotByID(database, tran, pickDetailInfo.Lot, whLoginID);
            if (invlot != null)
            {
                invTransInfo.UnitPrice = invlot.UnitPrice;
                invTransInfo.Cube = invlot.Cube;
                invTransInfo.GrossWgt = invlot.GrossWgt;
                invTransInfo.NetWgt = invlot.NetWgt;
            }
            // Both audit fields come from the pick detail's UpdatedBy, since the method takes no
            // separate user argument.
            invTransInfo.CreatedBy = pickDetailInfo.UpdatedBy;
            invTransInfo.UpdatedBy = pickDetailInfo.UpdatedBy;
            // The insert runs inside the caller's transaction, so the row only becomes permanent
            // when the caller commits.
            invTransDA.InsertInvTrans(database, tran, invTransInfo, whLoginID);
            return invTransInfo.TransID;
        }

        /// <summary>
        /// Same field mapping as the overload above. Here the sequence number, the lot attribute
        /// and inventory lot lookups and the insert all run without a transaction argument, so they
        /// are not tied to a caller's unit of work.
        /// </summary>
        private string InsertConfirmPickedAndShippedTrans(PickDetailInfo pickDetailInfo, string confirmType, string shippDate, string whLoginID)
        {
            //生成Picked的交易
            InvTransInfo invTransInfo = new InvTransInfo();
            invTransInfo.TransID = commonMethod.GenNextNumStr("INV_TRANS", whLoginID);
            invTransInfo.OwnerID = pickDetailInfo.OwnerID;
            invTransInfo.SkuID = pickDetailInfo.SkuID;
            invTransInfo.Lot = pickDetailInfo.Lot;
            invTransInfo.DocID = pickDetailInfo.PickDetailID;
            invTransInfo.DocLineID = 0;
            invTransInfo.Qty = pickDetailInfo.Qty;
            // The four branches match the transactional overload case for case, including the
            // negative quantity for SHIPPED only.
            if (confirmType.ToUpper() == "PICKED")
            {
                invTransInfo.FromLoc = pickDetailInfo.Loc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = pickDetailInfo.ToLoc;
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Movement;
                invTransInfo.SourceTransType = TransSourceType.Picking;
                invTransInfo.Status = TransStatus.OK;
            }
            else if (confirmType.ToUpper() == "SHIPPED")
            {
                invTransInfo.FromLoc = pickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Shipment;
                invTransInfo.SourceTransType = TransSourceType.PickingUpdate;
                invTransInfo.Status = TransStatus.OK;

                if (!string.IsNullOrEmpty(shippDate))
                {
                    invTransInfo.TransDate = Convert.ToDateTime(shippDate);
                }
                
                // Qty is negated only for SHIPPED, so 8 picked posts -8.
                invTransInfo.Qty = pickDetailInfo.Qty * new decimal(-1);
            }
            else if (confirmType.ToUpper() == "SHIPMENTREVERAL")
            {
                invTransInfo.FromLoc = pickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Adjustment;
                invTransInfo.SourceTransType = TransSourceType.ShipmentReversal;
                invTransInfo.Status = TransStatus.OK;
            }
            else if (confirmType.ToUpper() == "OT")
            {
                invTransInfo.FromLoc = pickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = pickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = pickDetailInfo.LpnID;
                invTransInfo.TransType = TransType.Shipment;
                invTransInfo.SourceTransType = TransSourceType.ShipmentReversal;
                invTransInfo.Status = TransStatus.OK;
            }
            // These lookups take no transaction. A missing lot attribute row or inventory lot row
            // leaves the copied fields at their defaults.
            LotAttributeInfo lotAttr = lotAttributeDA.GetLotAttributeByID(pickDetailInfo.Lot, whLoginID);
            if (lotAttr != null)
            {
                invTransInfo.LotAttr01 = lotAttr.LotAttr01;
                invTransInfo.LotAttr02 = lotAttr.LotAttr02;
                invTransInfo.LotAttr03 = lotAttr.LotAttr03;
                invTransInfo.LotAttr04 = lotAttr.LotAttr04;
                invTransInfo.LotAttr05 = lotAttr.LotAttr05;
                invTransInfo.LotAttr06 = lotAttr.LotAttr06;
                invTransInfo.LotAttr07 = lotAttr.LotAttr07;
                invTransInfo.LotAttr08 = lotAttr.LotAttr08;
                invTransInfo.LotAttr09 = lotAttr.LotAttr09;
                invTransInfo.LotAttr10 = lotAttr.LotAttr10;
                invTransInfo.ProduceDate = lotAttr.ProduceDate;
                invTransInfo.ExpiryDate = lotAttr.ExpiryDate;
                invTransInfo.ReceiptDate = lotAttr.ReceiptDate;
                invTransInfo.ExternalLot = lotAttr.ExternalLot;
                invTransInfo.VendorID = lotAttr.VendorID;
            }
            invTransInfo.CaseCnt = new decimal(0);
            invTransInfo.InnerPack = new decimal(0);
            invTransInfo.Pallet = new decimal(0);
            invTransInfo.Cube = 0;
            invTransInfo.GrossWgt = 0;
            invTransInfo.NetWgt = 0;
            invTransInfo.OtherUnit1 = 0;
            invTransInfo.OtherUnit2 = 0;
            invTransInfo.PackID = pickDetailInfo.PackID;
            invTransInfo.UomID = pickDetailInfo.UomID;
            // As in the other overload, a fractional quantity is rounded to an integer here.
            invTransInfo.UomCalc = Convert.ToInt32(pickDetailInfo.Qty);
            invTransInfo.UomQty = pickDetailInfo.Qty;
            InvLotInfo invlot = invLotDA.GetInvLotByID(pickDetailInfo.Lot, whLoginID);
            if (invlot != null)
            {
                invTransInfo.UnitPrice = invlot.UnitPrice;
                invTransInfo.Cube = invlot.Cube;
                invTransInfo.GrossWgt = invlot.GrossWgt;
                invTransInfo.NetWgt = invlot.NetWgt;
            }
            invTransInfo.CreatedBy = pickDetailInfo.UpdatedBy;
            invTransInfo.UpdatedBy = pickDetailInfo.UpdatedBy;
            // Insert with no transaction argument. The returned ID is the one generated at the top
            // of the method.
            invTransDA.InsertInvTrans(invTransInfo, whLoginID);
            return invTransInfo.TransID;
        }


        /// <summary>
        /// 取得pickDetail中pickTo库位
        /// </summary>
        /// <param name="fromLoc"></param>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public string GetDetailPickToLocByFromLoc(DataBase database, DbTransaction tran, string fromLoc, string whLoginID)
        {
            // Resolves the pick-to location for a source location by going from the location to
            // its zone and taking the zone's PickToLoc. The literal PICKTO is returned when the
            // location or the zone is not found, or when the zone's PickToLoc is null or empty.
            string pickTo = "PICKTO";
            //通过库位
            LocationInfo locationInfo = locationDA.GetLocationByID(database, tran, fromLoc, whLoginID, pubParasInfo);
            if (locationInfo != null)
            {
                //通过区域
                ZoneInfo zoneInfo = zoneDA.GetZoneByID(database, tran, locationInfo.ZoneID, whLoginID);
                if (zoneInfo != null)
                {
                    if (!string.IsNullOrEmpty(zoneInfo.PickToLoc))
                    {
                        pickTo = zoneInfo.PickToLoc;
                    }
                }
            }
            return pickTo;
        }

        /// <summary>
        /// 订单批量预分配
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="orderLineIDS"></param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string BatchPreAllocate(string orderID, List<string> orderLineIDS, string updatedBy)
        {
            string successOrderLine = string.Empty;
            string failOrderLine = string.Empty;
            string whLoginID = dataBaseID[0];
            // SQL fragment appended to the order detail query. It keeps only lines in NEW,
            // PARTPRE-ALLOCATED or PRE-ALLOCATED status and is then limited to the requested line
            // IDs.
            string parampath = " AND OD.STATUS IN ('NEW','PARTPRE-ALLOCATED','PRE-ALLOCATED') AND OD.LINE_ID IN ('";
            if (orderLineIDS != null && orderLineIDS.Count > 0)
            {
                for (int i = 0; i < orderLineIDS.Count; i++)
                {
                    // Each ID has its single quotes doubled before being wrapped in quotes, and a
                    // null entry becomes an empty string. For IDs 1 and 2 the loop leaves ...IN
                    // ('1','2',' and the Substring below cuts the trailing two characters ,'
                    // before ) is added, giving IN ('1','2').
                    parampath += (orderLineIDS[i] ?? string.Empty).Replace("'", "''") + "','";
                }
                parampath = parampath.Substring(0, parampath.Length - 2) + ")";
            }
            else
            {
                // A null or empty list raises the F7100_010 alert message.
                PublicMethod.GetInstance().ShowAlertMessage("F7100_010", pubParasInfo.UserLanguage);
            }

            List<OrderDetailInfo> orderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(orderID, parampath, whLoginID, pubParasInfo);

            if (orderDetailInfos != null && orderDetailInfos.Count > 0)
            {
                // Per-call caches: rules by rule ID, packs by pack ID, and SKUs by owner ID
                // followed directly by SKU ID. Lines sharing a key reuse one fetched object, so a
                // rule's detail list is loaded once and the same PreallocateRuleInfo instance is
                // passed to each of those lines.
                Dictionary<string, PreallocateRuleInfo> ruleInfos = new Dictionary<string, PreallocateRuleInfo>();
                Dictionary<string, PackInfo> packInfos = new Dictionary<string, PackInfo>();
                Dictionary<string, SkuInfo> skuInfos = new Dictionary<string, SkuInfo>();
                OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                foreach (OrderDetailInfo orderDetailInfo in orderDetailInfos)
                {
                    if (!string.IsNullOrEmpty(orderDetailInfo.PreallocateRuleID))
                    {
                        //取得分配规则主表
                        PreallocateRuleInfo preallocateRuleInfo = null;
                        // A rule ID that does not resolve is never cached. Each later line with
                        // that ID queries again and is also reported as a failure with the
                        // F7100_015 text.
                        if (ruleInfos.ContainsKey(orderDetailInfo.PreallocateRuleID))
                        {
                            ruleInfos.TryGetValue(orderDetailInfo.PreallocateRuleID, out preallocateRuleInfo);
                        }
                        else
                        {
                            preallocateRuleInfo = preAllocateRuleDA.GetPreallocateRuleByID(orderDetailInfo.PreallocateRuleID, whLoginID);
                            if (preallocateRuleInfo != null)
                            {
                                preallocateRuleInfo.PreallocateRuleDetailInfos = preAllocateRuleDetailDA.GetPreallocateRuleDetailListByID(preallocateRuleInfo.PreallocateRuleID, whLoginID, pubParasInfo);
                                ruleInfos.Add(orderDetailInfo.PreallocateRuleID, preallocateRuleInfo);
                            }
                            else
                            {
                                failOrderLine = failOrderLine + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_015", pubParasInfo.UserLanguage) + ",";
                                continue;
                            }
                        }

                        //取得pack信息
                        PackInfo packInfo = null;
                        if (packInfos.ContainsKey(orderDetailInfo.PackID))
                        {
                            packInfos.TryGetValue(orderDetailInfo.PackID, out packInfo);
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(orderDetailInfo.PackID, whLoginID);
                            // The pack is cached even when the lookup returns null, so later lines
                            // with the same pack ID reuse that null without querying again.
                            packInfos.Add(orderDetailInfo.PackID, packInfo);
                        }

                        //取得Sku信息
                        SkuInfo skuInfo = null;
                        if (skuInfos.ContainsKey(orderDetailInfo.OwnerID + orderDetailInfo.SkuID))
                        {
                            skuInfos.TryGetValue(orderDetailInfo.OwnerID + orderDetailInfo.SkuID, out skuInfo);
                        }
                        else
                        {
                            skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, whLoginID);
                            // A null SKU result is cached the same way under the owner-plus-SKU
                            // key.
                            skuInfos.Add(orderDetailInfo.OwnerID + orderDetailInfo.SkuID, skuInfo);
                        }
                        bool flag = false;

                        #region 执行明细分配
                        // Runs the line in its own transaction, which is either committed or
                        // rolled back. flag becomes true only when some quantity was reserved;
                        // otherwise errorMsg carries the exception text.
                        string errorMsg = PreallocatedByOrderDetail(orderDetailInfo, orderDetailBLL, preallocateRuleInfo, packInfo, skuInfo, updatedBy, whLoginID, ref flag);
                        #endregion

                        if (flag)
                        {
                            successOrderLine = successOrderLine + orderDetailInfo.LineID.ToString() + ",";
                            // For batch lines, the wave detail row for this order line is updated
                            // right away, passing orderDetailInfo.Status as held on the in-memory
                            // object.
                            if (orderDetailInfo.BatchFlag == "Y")
                            {
                                //更新waveDetail状态
                                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderDetailInfo.LineID.ToString(), orderDetailInfo.Status, updatedBy, whLoginID);
                            }
                        }
                        else
                        {
                            failOrderLine = failOrderLine + errorMsg + ",";
                        }
                    }
                    else
                    {
                        // Lines with no preallocation rule are not attempted and are reported with
                        // the F7100_016 text.
                        failOrderLine = failOrderLine + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_016", pubParasInfo.UserLanguage) + ",";
                    }
                }

                //更新订单表状态
                OrdersBLL ordersBLL = new OrdersBLL();
                // After every line has been attempted, the order status is recomputed and written,
                // then the sales order and the order's wave details are updated. These writes run
                // outside the per-line transactions, so a failure here does not undo lines that
                // were already committed.
                string orderStatus = ordersBLL.GetOrderStatus(orderID, whLoginID, pubParasInfo);
                ordersDA.UpdateOrdersStatus(orderID, orderStatus, updatedBy, whLoginID);

                //update销售订单
                UpdateSalesOrderStatus(orderID, whLoginID, pubParasInfo);

                //更新waveDetail状态
                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderStatus, updatedBy, whLoginID);
            }

            // Failures are prefixed with " //", and successes are wrapped in the F7100_011 and
            // F7100_012 texts. Each part is empty when it has no items, so a call that attempted
            // no lines returns an empty string.
            failOrderLine = string.IsNullOrEmpty(failOrderLine) ? "" : " //" + failOrderLine;
            successOrderLine = string.IsNullOrEmpty(successOrderLine) ? "" : PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + successOrderLine + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_012", pubParasInfo.UserLanguage);
            return successOrderLine + failOrderLine;
        }

        /// <summary>
        /// 订单自动预分配
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string AutoPreAllocate(string orderID, string updatedBy)
        {
            // Pre-allocates every line of the order whose status is NEW, PARTPRE-ALLOCATED or
            // PRE-ALLOCATED, with no line filter, and returns the same summary format as
            // BatchPreAllocate. Unlike the batch path, it does not update wave details per line,
            // but after all lines it also refreshes the wave status for the order.
            string successOrderLine = string.Empty;
            string failOrderLine = string.Empty;
            string whLoginID = dataBaseID[0];
            string parampath = " AND OD.STATUS IN ('NEW','PARTPRE-ALLOCATED','PRE-ALLOCATED') ";
            List<OrderDetailInfo> orderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(orderID, parampath, whLoginID, pubParasInfo);

            if (orderDetailInfos != null && orderDetailInfos.Count > 0)
            {
                // Same per-call caches and failure reporting as BatchPreAllocate: unknown rule IDs
                // are not cached, while null packs and SKUs are.
                Dictionary<string, PreallocateRuleInfo> ruleInfos = new Dictionary<string, PreallocateRuleInfo>();
                Dictionary<string, PackInfo> packInfos = new Dictionary<string, PackInfo>();
                Dictionary<string, SkuInfo> skuInfos = new Dictionary<string, SkuInfo>();
                OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                foreach (OrderDetailInfo orderDetailInfo in orderDetailInfos)
                {
                    if (!string.IsNullOrEmpty(orderDetailInfo.PreallocateRuleID))
                    {
                        //取得分配规则主表
                        PreallocateRuleInfo preallocateRuleInfo = null;
                        if (ruleInfos.ContainsKey(orderDetailInfo.PreallocateRuleID))
                        {
                            ruleInfos.TryGetValue(orderDetailInfo.PreallocateRuleID, out preallocateRuleInfo);
                        }
                        else
                        {
                            preallocateRuleInfo = preAllocateRuleDA.GetPreallocateRuleByID(orderDetailInfo.PreallocateRuleID, whLoginID);
                            if (preallocateRuleInfo != null)
                            {
                                preallocateRuleInfo.PreallocateRuleDetailInfos = preAllocateRuleDetailDA.GetPreallocateRuleDetailListByID(preallocateRuleInfo.PreallocateRuleID, whLoginID, pubParasInfo);
                                ruleInfos.Add(orderDetailInfo.PreallocateRuleID, preallocateRuleInfo);
                            }
                            else
                            {
                                failOrderLine = failOrderLine + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_015", pubParasInfo.UserLanguage) + ",";
                                continue;
                            }
                        }

                        //取得pack信息
                        PackInfo packInfo = null;
                        if (packInfos.ContainsKey(orderDetailInfo.PackID))
                        {
                            packInfos.TryGetValue(orderDetailInfo.PackID, out packInfo);
                        }
                        else
                        {
                            packInfo = packDA.GetPackByID(orderDetailInfo.PackID, whLoginID);
                            packInfos.Add(orderDetailInfo.PackID, packInfo);
                        }

                        //取得Sku信息
                        SkuInfo skuInfo = null;
                        if (skuInfos.ContainsKey(orderDetailInfo.OwnerID + orderDetailInfo.SkuID))
                        {
                            skuInfos.TryGetValue(orderDetailInfo.OwnerID + orderDetailInfo.SkuID, out skuInfo);
                        }
                        else
                        {
                            skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, whLoginID);
                            skuInfos.Add(orderDetailInfo.OwnerID + orderDetailInfo.SkuID, skuInfo);
                        }

                        bool flag = false;
                        #region 执行明细分配
                        // Each line commits or rolls back on its own, so a failed line leaves the
                        // reservations of the other lines in place.
                        string errorMsg = PreallocatedByOrderDetail(orderDetailInfo, orderDetailBLL, preallocateRuleInfo, packInfo, skuInfo, updatedBy, whLoginID, ref flag);
                        #endregion

                        if (flag)
                        {
                            successOrderLine = successOrderLine + orderDetailInfo.LineID.ToString() + ",";
                        }
                        else
                        {
                            failOrderLine = failOrderLine + errorMsg + ",";
                        }
                    }
                    else
                    {
                        failOrderLine = failOrderLine + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_016", pubParasInfo.UserLanguage) + ",";
                    }
                }

                //更新订单表状态
                OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                // Order, sales order, wave detail and then wave statuses are refreshed in that
                // order, all outside the per-line transactions.
                string orderStatus = ordersBLL.GetOrderStatus(orderID, whLoginID, pubParasInfo);
                ordersDA.UpdateOrdersStatus(orderID, orderStatus, updatedBy, whLoginID);

                //update销售订单
                UpdateSalesOrderStatus(orderID, whLoginID, pubParasInfo);

                //更新waveDetail状态
                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderStatus, updatedBy, whLoginID);

                //更新wave状态
                WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                waveBLL.UpdateWaveStatusByOrderID(orderID);
            }

            // Builds the summary string the same way as BatchPreAllocate.
            failOrderLine = string.IsNullOrEmpty(failOrderLine) ? "" : " //" + failOrderLine;
            successOrderLine = string.IsNullOrEmpty(successOrderLine) ? "" : PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + successOrderLine + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_012", pubParasInfo.UserLanguage);
            return successOrderLine + failOrderLine;
        }

        /// <summary>
        /// 以明细为单位进行预分配
        /// </summary>
        /// <param name="orderDetailInfo"></param>
        /// <param name="orderDetailBLL"></param>
        /// <param name="preAllocateRuleInfo"></param>
        /// <param name="packInfo"></param>
        /// <param name="skuInfo"></param>
        /// <param name="updatedBy"></param>
        /// <param name="whLoginID"></param>
        /// <param name="successFlag"></param>
        /// <returns></returns>
        public string PreallocatedByOrderDetail(OrderDetailInfo orderDetailInfo, OrderDetailBLL orderDetailBLL, PreallocateRuleInfo preAllocateRuleInfo, PackInfo packInfo, SkuInfo skuInfo, string updatedBy, string whLoginID, ref bool successFlag)
        {
            // Re-runs preallocation for one order line inside a private transaction. It returns an
            // empty string on success or the exception message on failure. successFlag is only
            // ever set to true, on the two paths that reserve stock before commit, so the caller's
            // initial false is what marks a failure.
            string errorMessage = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //首先释放该orderline已做过的预分配
                decimal revertBacthQty = RevertOrderDetailPreAllocate(dataBase, tran,
                    orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), whLoginID);
                // Earlier reservations for the line are released first, inside the same
                // transaction, so a failure below also rolls back the release and the line keeps
                // its old preallocation. The in-memory PreallocatedQty is then reduced by the
                // released amount.
                orderDetailInfo.PreallocatedQty -= revertBacthQty;
                // Candidate lots are selected by the line's lot attributes. If none are found, the
                // line fails with the F7100_017 text.
                List<InvLotInfo> invLotInfos = GetInvLotByLotAttribute(dataBase, tran, orderDetailInfo, whLoginID);
                if (invLotInfos != null && invLotInfos.Count > 0)
                {
                    if (preAllocateRuleInfo != null && preAllocateRuleInfo.PreallocateRuleDetailInfos != null
                        && preAllocateRuleInfo.PreallocateRuleDetailInfos.Count > 0)
                    {
                        // The outstanding quantity leaves out prior preallocation because it was
                        // just released. For example, 100 ordered, 10 shipped, 20 allocated and 0
                        // picked leaves 70 to reserve.
                        decimal totalNeedPreallocateQty = orderDetailInfo.OriginalQty - orderDetailInfo.ShippedQty
                            - orderDetailInfo.AllocatedQty - orderDetailInfo.PickedQty;
                        decimal remainQty = totalNeedPreallocateQty;

                        // Rule details are tried in list order, and each one reduces remainQty by
                        // whole multiples of its unit. Inactive details are skipped, and the loop
                        // stops as soon as nothing remains.
                        foreach (PreallocateRuleDetailInfo detailInfo in preAllocateRuleInfo.PreallocateRuleDetailInfos)
                        {
                            if (detailInfo.IsActive == "Y")
                            {
                                remainQty = PreAllocateByStrategy(dataBase, tran, detailInfo.UomID,
                                    orderDetailInfo, invLotInfos, packInfo, skuInfo, remainQty, updatedBy, whLoginID);
                            }
                            if (remainQty == 0)
                            {
                                break;
                            }
                        }
                        // If nothing was reserved, the line fails with the F7100_013 text and
                        // everything rolls back. This also happens when the outstanding quantity
                        // is zero, because remainQty then equals it.
                        if (remainQty == totalNeedPreallocateQty)
                        {
                            throw new Exception(PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_013", pubParasInfo.UserLanguage));
                        }
                        else if (remainQty > 0)
                        {
                            // Partial result: with 70 needed and 10 left, PreallocatedQty becomes
                            // 60 and the status PartPreAllocated. The sales order line gets the
                            // same status with a zero quantity argument.
                            orderDetailInfo.PreallocatedQty = totalNeedPreallocateQty - remainQty;
                            orderDetailDA.UpdateOrderDetailStatusAndQty(dataBase, tran, orderDetailInfo.OrderID,
                                orderDetailInfo.LineID.ToString(), OrderStatus.PartPreAllocated, orderDetailInfo.PreallocatedQty,
                                updatedBy, OrderDetailUpdateType.PreAllocatedQty, whLoginID);

                            UpdateSalesOrderDetailStatusAndQty(dataBase, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(),
                                OrderStatus.PartPreAllocated, new decimal(0), whLoginID, pubParasInfo);
                            successFlag = true;
                        }
                        else if (remainQty == 0)
                        {
                            // Full result: the whole outstanding quantity is stored, with the
                            // status that OrderDetailBLL computes from the updated in-memory line.
                            orderDetailInfo.PreallocatedQty += totalNeedPreallocateQty;
                            string status = orderDetailBLL.GetOrderDetailStatus(orderDetailInfo);
                            orderDetailDA.UpdateOrderDetailStatusAndQty(dataBase, tran, orderDetailInfo.OrderID,
                                orderDetailInfo.LineID.ToString(), status, totalNeedPreallocateQty,
                                updatedBy, OrderDetailUpdateType.PreAllocatedQty, whLoginID);

                            UpdateSalesOrderDetailStatusAndQty(dataBase, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(),
                                status, new decimal(0), whLoginID, pubParasInfo);
                            successFlag = true;
                        }

                        // Commit comes only after the line and sales order line updates. The
                        // released old reservation, the new pick details, the lot quantities and
                        // the line status therefore become permanent together.
                        tran.Commit();
                    }
                    else
                    {
                        // A missing rule, or a rule with no details, fails the line with the
                        // F7100_014 text.
                        throw new Exception(PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_014", pubParasInfo.UserLanguage));
                    }
                }
                else
                {
                    throw new Exception(PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_017", pubParasInfo.UserLanguage));
                }
            }
            catch (Exception e)
            {
                // Any exception, including those thrown above for business failures, rolls back
                // all work done for this line. Its message is returned instead of the exception
                // propagating.
                tran.Rollback();
                errorMessage = e.Message;
            }
            finally
            {
                conn.Close();
            }
            return errorMessage;
        }

        /// <summary>
        /// 以单据明细为单位，撤消已分配数量
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="orderID"></param>
        /// <param name="orderLineID"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public decimal RevertOrderDetailPreAllocate(DataBase dataBase, DbTransaction tran,
            string orderID, string orderLineID, string whLoginID)
        {
            // Delegates to the data access layer within the caller's transaction and returns the
            // quantity total it reports for the line.
            decimal totalRevertQty = new decimal(0);
            totalRevertQty = orderDetailDA.RevertOrderDetailPreAllocate(dataBase, tran, orderID,
                orderLineID, whLoginID, pubParasInfo);
            return totalRevertQty;
        }

        /// <summary>
        /// 根据预分配规则明细中预分配策略，进行预分配
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="preallocateStrategy"></param>
        /// <param name="orderDetailInfo"></param>
        /// <param name="invLotInfos"></param>
        /// <param name="packInfo"></param>
        /// <param name="skuInfo"></param>
        /// <param name="remainQty"></param>
        /// <param name="updatedBy"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        private decimal PreAllocateByStrategy(DataBase database, DbTransaction tran,
            string preallocateStrategy, OrderDetailInfo orderDetailInfo, List<InvLotInfo> invLotInfos,
            PackInfo packInfo, SkuInfo skuInfo, decimal remainQty, string updatedBy, string whLoginID)
        {
            // Reserves stock for one rule detail in whole units of its UOM and returns the
            // quantity still unreserved. Example: remainQty 25 with a factor of 12 gives
            // strategyQty 2 and remainQty 1. Lot A with 15 free gives 1 unit (12), leaving
            // strategyQty 1. Lot B with 30 free gives the last unit (12), the loop stops, and 1 is
            // returned.
            decimal preAllocateFactor = new decimal(0);
            decimal strategyQty = new decimal(0);
            decimal sumAllocateQty = new decimal(0);
            //将预分配策略中的Uom 转换为数量
            preAllocateFactor = Convert.ToDecimal(
                ExchangeAllocateStratetyUom2PackFactor(packInfo, preallocateStrategy));
            // The rule detail's UomID, passed in as preallocateStrategy, is converted to a
            // per-unit quantity from the pack. A zero factor skips this strategy and returns
            // remainQty unchanged, and so does a remainder smaller than one unit.
            if (preAllocateFactor != new decimal(0))
            {
                //如果预分配剩余量大于等于预分配策略量，才进行预分配
                if (remainQty >= preAllocateFactor)
                {
                    //取得所需预分配策略数量
                    strategyQty = Math.Floor(remainQty / preAllocateFactor);
                    //系数相减
                    remainQty -= strategyQty * preAllocateFactor;

                    #region 过滤Lot属性有关SKU的批次按系数
                    //根据商品的不同取不同的批次,先近效期或先产期的批次
                    if (skuInfo.ShelfLifeIndicator == "Y")
                    {
                        // With shelf-life control on, code type E keeps only lots whose ShelfQty
                        // is at least the SKU's ShelfLife, and any other code type keeps only lots
                        // whose ValidDay is at most ShelfLife. A ShelfLife of zero or less applies
                        // no filter. FindAll returns a new list, so the filter affects only this
                        // call and the caller's list is unchanged for the next strategy.
                        if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")//先近效期批次
                        {
                            if (skuInfo.ShelfLife > 0)
                            {
                                invLotInfos = invLotInfos.FindAll(delegate(InvLotInfo invLotInfo)
                                {
                                    return invLotInfo.ShelfQty >= skuInfo.ShelfLife;
                                });
                            }
                        }
                        else//先近产期批次
                        {
                            if (skuInfo.ShelfLife > 0)
                            {
                                invLotInfos = invLotInfos.FindAll(delegate(InvLotInfo invLotInfo)
                                {
                                    return invLotInfo.ValidDay <= skuInfo.ShelfLife;
                                });
                            }
                        }
                    }
                    #endregion

                    foreach (InvLotInfo invLotInfo in invLotInfos)
                    {
                        //批次的可预分配数
                        decimal invLotQty = invLotInfo.Qty - invLotInfo.PreallocatedQty - invLotInfo.AllocatedQty
                            - invLotInfo.PickedQty - invLotInfo.OnholdQty;
                        // Free quantity is the lot quantity minus the preallocated, allocated,
                        // picked and on-hold amounts. Lots with nothing free are skipped.
                        if (invLotQty > 0)
                        {
                            //批次数量除以系数取得可以分配多少个预分配策略数量
                            decimal invLotPreQty = Math.Floor(invLotQty / preAllocateFactor);
                            // A lot must hold at least one whole unit: 11 free with a factor of 12
                            // gives 0, and the lot is passed over.
                            if (invLotPreQty > 0)
                            {
                                decimal tempStratigyQty = new decimal(0);
                                decimal invLotPreallocateQty = new decimal(0);
                                //如果该批次所能分配的数量大于等于需要分配的预分配策略量
                                if (invLotPreQty >= strategyQty)
                                {
                                    //待分配的预分配策略数量*系数为实际分配量
                                    tempStratigyQty = strategyQty * preAllocateFactor;
                                    //所有预分配策略数量
                                    invLotPreallocateQty = invLotInfo.PreallocatedQty + strategyQty * preAllocateFactor;
                                    //策略数量等于0 退出
                                    strategyQty = new decimal(0);
                                }
                                //如果该批次能分配的数量小于需要分配的预分配策略量
                                else
                                {
                                    //需要分配的预分配策略数量在该批次所能分配的数量内
                                    strategyQty -= invLotPreQty;
                                    // The lot covers only part of the demand, so it gives all of
                                    // its whole units (for example 1 of the 2 needed) and the next
                                    // lot is asked for the rest.
                                    tempStratigyQty = invLotPreQty * preAllocateFactor;
                                    //所有预分配策略数量
                                    invLotPreallocateQty = invLotInfo.PreallocatedQty + invLotPreQty * preAllocateFactor;
                                }
                                // One pick detail row is written for each lot touched, with the
                                // base quantity and the unit count, for example 12 and 1.
                                InsertPreallocatePickDetailByOrderDetailandInvLot(database, tran,
                                    orderDetailInfo, invLotInfo, tempStratigyQty, preallocateStrategy,
                                    tempStratigyQty / preAllocateFactor, updatedBy, whLoginID);
                                // PreallocatedQty holds only this pass's amount while UpdateInvLot
                                // runs with the PreAllocatedQtyWgt update type. It is then set to
                                // the lot's running total, so later strategies for the same line,
                                // which reuse these lot objects, compute free quantity from the
                                // new figure.
                                invLotInfo.PreallocatedQty = tempStratigyQty;
                                // This pass's weights are the reserved quantity times the SKU's
                                // per-unit gross and net weights, converted to double.
                                invLotInfo.PreallocatedGrossWgt = Convert.ToDouble(tempStratigyQty * Convert.ToDecimal(skuInfo.GrossWgt));
                                invLotInfo.PreallocatedNetWgt = Convert.ToDouble(tempStratigyQty * Convert.ToDecimal(skuInfo.NetWgt));
                                invLotDA.UpdateInvLot(database, tran, invLotInfo, InvLotUpdateType.PreAllocatedQtyWgt, whLoginID);
                                invLotInfo.PreallocatedQty = invLotPreallocateQty;
                            }

                            //需要分配的预分配策略数量等于0 退出
                            if (strategyQty == 0)
                            {
                                break;
                            }
                        }
                    }
                    // Units that no lot could supply are added back to remainQty for the next rule
                    // detail to try. For example, 1 unsupplied unit of 12 turns a remainder of 1
                    // into 13.
                    if (strategyQty > 0)
                    {
                        remainQty += strategyQty * preAllocateFactor;
                    }
                }
            }
            return remainQty;
        }
    }
}
