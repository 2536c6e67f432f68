/*
 * Allocates outbound order lines against inventory in two stages: preallocation records tie an
 * order line to a lot, and allocation turns each preallocation record into pick details at
 * concrete locations and LPNs. BatchAllocate and AutoAllocate walk an order's open lines and read
 * each line's allocate rule details. For each rule UOM they fetch the preallocate pick details and
 * pass each one to AllocatedByPreallocatePickDetailInfo, which commits its own transaction.
 * Afterwards the line, sales order line, order, sales order and wave statuses are recomputed.
 * BatchAllocate preallocates each line itself first, while AutoAllocate runs AutoPreAllocate for
 * the whole order before reading lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// Business logic of Outbound management module
    /// </summary>
    public partial class OutboundMgtBLL
    {
        /// <summary>
        /// 依据OrderDetailInfo及InvLotInfo生成PreallocatePickDetailInfo
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="orderDetailInfo"></param>
        /// <param name="invLotInfo"></param>
        /// <param name="deductInvLotPreAllocateQty">本次需扣减的预配置数量</param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        private int InsertPreallocatePickDetailByOrderDetailandInvLot(DataBase database, System.Data.Common.DbTransaction tran, OrderDetailInfo orderDetailInfo, InvLotInfo invLotInfo, decimal deductInvLotPreAllocateQty, string preAllocateUom, decimal preAllocateUomQty, string updatedBy, string whLoginID)
        {
            // Uses the caller's database and transaction rather than opening its own, so the
            // caller decides when this insert is committed.
            PreallocatePickDetailInfo info = new PreallocatePickDetailInfo();
            // The ID comes from the numbering sequence named PREALLOCATE_PICK_DETAIL, drawn within
            // the same transaction as the insert.
            info.PreallocatePickDetailID = commonMethod.GenNextNumStr(database, tran, "PREALLOCATE_PICK_DETAIL", whLoginID);
            info.OrderID = orderDetailInfo.OrderID;
            info.OrderLineID = orderDetailInfo.LineID;
            info.OwnerID = orderDetailInfo.OwnerID;
            info.SkuID = orderDetailInfo.SkuID;
            info.Lot = invLotInfo.Lot;
            // UOM and UOM quantity come from the caller, not from the order line; Qty is the
            // quantity the caller deducts from this lot for the record.
            info.UomID = preAllocateUom;          
            info.UomQty = preAllocateUomQty;
            info.Qty = deductInvLotPreAllocateQty;
            info.PackID = orderDetailInfo.PackID;
            // Wave, pick code, cartonize, pick method and run fields start empty, so a new record
            // belongs to no wave.
            info.WaveID = "";
            info.PreallocateRuleID = orderDetailInfo.PreallocateRuleID;
            info.PreallocatePickCode = "";
            info.DoCartonize = "";
            info.PickMethod = "";
            info.RunID = "";
            info.EffectiveDate = DateTime.Now;
            info.CreatedBy = updatedBy;
            info.UpdatedBy = updatedBy;
            // Returns the data layer's insert result unchanged.
            return preAllocatePickDetailDA.InsertPreallocatePickDetail(database, tran, info, whLoginID);
        }

        /// <summary>
        /// To get InvLot by LotAttribute with rotation rule as parameter
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="orderDetailInfo"></param>
        /// <returns></returns>
        private List<InvLotInfo> GetInvLotByLotAttribute(DataBase database, System.Data.Common.DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID)
        {
            // Copies the line's owner, SKU and each lot attribute filter, including the dates,
            // external lot and vendor, into the lookup criteria.
            LotAttributeInfo lotAttributeInfo = new LotAttributeInfo();
            lotAttributeInfo.OwnerID = orderDetailInfo.OwnerID;
            lotAttributeInfo.SkuID = orderDetailInfo.SkuID;
            lotAttributeInfo.LotAttr01 = orderDetailInfo.LotAttr01;
            lotAttributeInfo.LotAttr02 = orderDetailInfo.LotAttr02;
            lotAttributeInfo.LotAttr03 = orderDetailInfo.LotAttr03;
            lotAttributeInfo.LotAttr04 = orderDetailInfo.LotAttr04;
            lotAttributeInfo.LotAttr05 = orderDetailInfo.LotAttr05;
            lotAttributeInfo.LotAttr06 = orderDetailInfo.LotAttr06;
            lotAttributeInfo.LotAttr07 = orderDetailInfo.LotAttr07;
            lotAttributeInfo.LotAttr08 = orderDetailInfo.LotAttr08;
            lotAttributeInfo.LotAttr09 = orderDetailInfo.LotAttr09;
            lotAttributeInfo.LotAttr10 = orderDetailInfo.LotAttr10;
            lotAttributeInfo.ProduceDate = orderDetailInfo.ProduceDate;
            lotAttributeInfo.ExpiryDate = orderDetailInfo.ExpiryDate;
            lotAttributeInfo.ReceiptDate = orderDetailInfo.ReceiptDate;
            lotAttributeInfo.ExternalLot = orderDetailInfo.ExternalLot;
            lotAttributeInfo.VendorID = orderDetailInfo.VendorID;
            // The SKU rotation value on the order line is used as a rotation rule ID;
            // OrganizeRotationRule turns it into an ORDER BY clause, or an empty string when no
            // rule is found, which is passed to the lot query.
            string skuRotation = orderDetailInfo.SkuRotation;
            string rotationRule = OrganizeRotationRule(database, tran, skuRotation, whLoginID);
            //传入LottAttributeInfo与OrderBy子句到DA，得到InvLot集合ListInvLotInfo
            List<InvLotInfo> invLotList = lotAttributeDA.GetLotIDByLotAttribute4PreAllocate(database, tran, lotAttributeInfo, rotationRule, whLoginID);
            return invLotList;
        }

        /// <summary>
        /// Manual allocation passes an empty rotation rule and uses the overload without a caller
        /// transaction, so no ordering clause is supplied from here.
        /// </summary>
        private List<InvLotInfo> GetInvLotByLotAttribute4ManualAllocate(LotAttributeInfo lotAttribute, string whLoginID)
        {
            string rotationRule = "";
            List<InvLotInfo> invLotList = lotAttributeDA.GetLotIDByLotAttribute4PreAllocate(lotAttribute, rotationRule, whLoginID);
            return invLotList;
        }

        /// <summary>
        /// Loads the rotation rule header first; only when it exists are its detail rows loaded and
        /// attached before the other overload builds the clause. An unknown rule ID yields an empty
        /// string, meaning no ORDER BY at all.
        /// </summary>
        public string OrganizeRotationRule(DataBase database, System.Data.Common.DbTransaction tran, string rotataionRuleID, string whLoginID)
        {
            string result = string.Empty;
            RotationRuleInfo rInfo = rotataionRuleDA.GetRotationRuleByID(database, tran, rotataionRuleID, whLoginID);
            if (rInfo != null)
            {
                rInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(database, tran, rotataionRuleID, whLoginID);
                result = OrganizeRotationRule(rInfo);
            }
            return result;
        }

        /// <summary>
        /// Builds an ORDER BY fragment from the rule's active detail rows in list order, each as
        /// its lot attribute column followed by its rotation direction. A null rule returns an
        /// empty string; any non-null rule ends with LOT ASC, even with no details or no active
        /// ones.
        /// </summary>
        public string OrganizeRotationRule(RotationRuleInfo rotationRuleInfo)
        {
            string result = string.Empty;
            if (rotationRuleInfo != null)
            {
                    result = " ORDER BY ";
                if (rotationRuleInfo.RotationRuleDetailInfo != null && rotationRuleInfo.RotationRuleDetailInfo.Count > 0)
                {
                    bool ifExistUsedRotationAttribute = false;
                    for (int i = 0; i < rotationRuleInfo.RotationRuleDetailInfo.Count; i++)
                    {
                        // Only details whose IsActive is Y after upper-casing add a term, and each
                        // term ends with a comma that the closing LOT ASC term completes. Example:
                        // details (A, ASC, Y) and (B, DESC, N) give ' ORDER BY A ASC, LOT ASC '.
                        if (rotationRuleInfo.RotationRuleDetailInfo[i].IsActive.ToUpper() == "Y")  //excluded the not active attributes
                        {
                            result += rotationRuleInfo.RotationRuleDetailInfo[i].LotAttributes + " " 
                                + rotationRuleInfo.RotationRuleDetailInfo[i].Rotation + "," ;
                            ifExistUsedRotationAttribute = true;
                        }
                    }
                    // Both branches append the same LOT ASC tiebreaker, so the active flags only
                    // decide which attribute terms come before it.
                    if (ifExistUsedRotationAttribute)
                    {
                        result += " LOT ASC ";
                    }
                    else
                    {
                        result += " LOT ASC ";
                    }
                }
                else
                {
                    result += " LOT ASC ";
                }
            }
            return result;
        }

        /// <summary>
        /// 对OrderInfo的OrderDetailinfo按PreAllocateRuleInfo进行批量预配库存
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="orderLineIDS"></param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string BatchAllocate(string orderID, List<string> orderLineIDS, string updatedBy)
        {
            // Allocates the listed lines of one order. failedOrderList gathers line IDs that reach
            // the final else branch of the message choice, and failedOrderDetailList gathers
            // per-line messages built from resource text. Both are joined into the return value,
            // which is empty when nothing was recorded.
            string failedOrderList = string.Empty;
            string failedOrderDetailList = string.Empty;
            // Only the first configured database ID is used for all data access in this method.
            string dataBaseID = this.dataBaseID[0];
            // Restricts the lines to those still new, partly preallocated or preallocated, plus
            // the given line IDs.
            string searchCondition = " AND OD.STATUS IN ('NEW','PARTPRE-ALLOCATED','PRE-ALLOCATED') AND OD.LINE_ID IN ('";
            if (orderLineIDS != null && orderLineIDS.Count > 0)
            {
                for (int k = 0; k < orderLineIDS.Count; k++)
                {
                    // Single quotes in each ID are doubled before it is placed inside the quoted
                    // IN list, and a null ID becomes an empty string. Example: IDs 1 and 2 build
                    // IN ('1','2',' and the trim below turns that into IN ('1','2').
                    searchCondition += ((orderLineIDS[k] ?? "").Replace("'", "''") + "','");
                }
                // Drops the trailing comma and opening quote left by the last iteration, then
                // closes the list.
                searchCondition = searchCondition.Substring(0, searchCondition.Length - 2) + ")";
            }
            else
            {
                // With no line IDs, an alert from the message resources is shown in the user's
                // language.
                PublicMethod.GetInstance().ShowAlertMessage("F7100_010", pubParasInfo.UserLanguage);
            }
            //get all new orderdetailinfo list
            List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(orderID, searchCondition, dataBaseID, pubParasInfo);
            if (orderDetailList != null && orderDetailList.Count > 0)
            {
                //cache the PreAllocateRuleInfo to avoid repeatable query DB
                Dictionary<string, PreallocateRuleInfo> dicPreAllocateRuleInfos = new Dictionary<string, PreallocateRuleInfo>();
                //cache the PackInfo to avoid repeatable query DB
                Dictionary<string, PackInfo> dicPackInfos = new Dictionary<string, PackInfo>();
                //cache the SkuInfo to avoid repeatable query DB
                Dictionary<string, SkuInfo> dicSkuInfos = new Dictionary<string, SkuInfo>();
                // The BLL helpers are created once and reused for every line's status computation.
                OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                foreach (OrderDetailInfo orderDetailInfo in orderDetailList)
                {
                    PreallocateRuleInfo preAllocateRuleInfo = null;
                    // A cached rule is reused; otherwise it is loaded with its detail rows and
                    // cached. A missing rule is not cached, so another line with the same rule ID
                    // queries again, and each such line gets a message and is skipped.
                    if (dicPreAllocateRuleInfos.ContainsKey(orderDetailInfo.PreallocateRuleID))
                    {
                        dicPreAllocateRuleInfos.TryGetValue(orderDetailInfo.PreallocateRuleID, out preAllocateRuleInfo);
                    }
                    else
                    {
                        preAllocateRuleInfo = preAllocateRuleDA.GetPreallocateRuleByID(orderDetailInfo.PreallocateRuleID, dataBaseID);
                        if (preAllocateRuleInfo != null)
                        {
                            preAllocateRuleInfo.PreallocateRuleDetailInfos = preAllocateRuleDetailDA.GetPreallocateRuleDetailListByID(preAllocateRuleInfo.PreallocateRuleID, dataBaseID, pubParasInfo);
                            dicPreAllocateRuleInfos.Add(orderDetailInfo.PreallocateRuleID, preAllocateRuleInfo);
                        }
                        else
                        {
                            failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_015", pubParasInfo.UserLanguage) + ",";
                            continue;
                        }
                    }
                    PackInfo packInfo = null;
                    // Pack lookups are cached by pack ID even when the lookup returns null, so
                    // each pack ID is queried once per call.
                    if (dicPackInfos.ContainsKey(orderDetailInfo.PackID))
                    {
                        dicPackInfos.TryGetValue(orderDetailInfo.PackID, out packInfo);
                    }
                    else
                    {
                        packInfo = packDA.GetPackByID(orderDetailInfo.PackID, dataBaseID);
                        dicPackInfos.Add(orderDetailInfo.PackID, packInfo);
                    }
                    SkuInfo skuInfo = null;
                    // SKU entries are keyed by owner ID and SKU ID concatenated without a
                    // separator.
                    if (dicSkuInfos.ContainsKey(orderDetailInfo.OwnerID + orderDetailInfo.SkuID))
                    {
                        dicSkuInfos.TryGetValue(orderDetailInfo.OwnerID + orderDetailInfo.SkuID, out skuInfo);
                    }
                    else
                    {
                        skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dataBaseID);
                        dicSkuInfos.Add(orderDetailInfo.OwnerID + orderDetailInfo.SkuID, skuInfo);
                    }
                    //预配Order明细
                    bool ifPreAllocated = false;
                    // Preallocates this line first; the ref flag reports whether preallocation
                    // took place, and the returned message is not used. A line that did not
                    // preallocate gets a message and is skipped without any status update.
                    string ret = PreallocatedByOrderDetail(orderDetailInfo, orderDetailBLL, preAllocateRuleInfo, packInfo, skuInfo, updatedBy, dataBaseID, ref ifPreAllocated);
                    if (!ifPreAllocated)
                    {
                        failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_024", pubParasInfo.UserLanguage);
                        continue;
                    }
                    // Allocate rule details are read per line here without caching, unlike in
                    // AutoAllocate. Lines whose rule has no details get a message in the else
                    // branch below and no status update.
                    List<AllocateRuleDetailInfo> allocateRuleDetailList = allocateRuleDetailDA.GetAllocateRuleDetailListByID(orderDetailInfo.AllocateRuleID, dataBaseID, pubParasInfo);
                    if (allocateRuleDetailList != null && allocateRuleDetailList.Count > 0)
                    {
                        decimal totalAllocatedQty = 0; // which used for OrderDetail's Status Adjust
                        int allocatedRuleDetailUomCount = 0;
                        int allocatableRuleDetailUomCount = 0;
                        // For each active rule detail, every preallocate pick detail of this line
                        // with that detail's UOM is allocated in turn, each in its own
                        // transaction; totalAllocatedQty accumulates the allocated quantity across
                        // all of them.
                        foreach (AllocateRuleDetailInfo info in allocateRuleDetailList)
                        {
                            if (info.IsActive == "Y")
                            {
                                List<PreallocatePickDetailInfo> preAllocatePickDetailInfoList = preAllocatePickDetailDA.GetPreallocatePickDetailListByAllocateUomID(orderID, orderDetailInfo.LineID, info.UomID, dataBaseID);
                                if (preAllocatePickDetailInfoList != null && preAllocatePickDetailInfoList.Count > 0)
                                {
                                    string ret2 = string.Empty;
                                    foreach (PreallocatePickDetailInfo preInfo in preAllocatePickDetailInfoList)
                                    {
                                        ret2 = AllocatedByPreallocatePickDetailInfo(preInfo, info, orderDetailInfo, packInfo, ref totalAllocatedQty, updatedBy, dataBaseID);
                                    }
                                    // Only the string returned for the last preallocate pick
                                    // detail is checked, and an empty string counts this rule
                                    // detail in allocatedRuleDetailUomCount. An active detail with
                                    // no preallocate pick details counts in
                                    // allocatableRuleDetailUomCount instead.
                                    if (string.IsNullOrEmpty(ret2))
                                    {
                                        allocatedRuleDetailUomCount++;
                                    }
                                }
                                else
                                {
                                    allocatableRuleDetailUomCount++;
                                }
                            }
                        }
                        // Both counts are compared with the full list length, inactive details
                        // included, so either of the first two messages can only arise when every
                        // detail is active. Example: three active details, each with an empty last
                        // result, give a count of 3 and the first message; a mix of outcomes falls
                        // to the else branch, which lists the line ID.
                        if (allocatedRuleDetailUomCount == allocateRuleDetailList.Count && allocatedRuleDetailUomCount > 0 && allocatedRuleDetailUomCount <= allocateRuleDetailList.Count)
                        {
                            failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_024", pubParasInfo.UserLanguage);
                        }
                        else if (allocatableRuleDetailUomCount == allocateRuleDetailList.Count)
                        {
                            failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_023", pubParasInfo.UserLanguage);
                        }
                        else
                        {
                            failedOrderList += orderDetailInfo.LineID.ToString() + ",";
                        }
                        // The status is derived from the line object after
                        // AllocatedByPreallocatePickDetailInfo has lowered its PreallocatedQty and
                        // raised its AllocatedQty in memory.
                        string orderDetailStuats = orderDetailBLL.GetOrderDetailStatus(orderDetailInfo);
                        // Lines flagged as batch also push the new status to their wave detail
                        // row.
                        if (orderDetailInfo.BatchFlag == "Y")
                        {
                            waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderDetailInfo.LineID.ToString(), orderDetailStuats, updatedBy, dataBaseID) ;
                        }
                        // Writes the status together with the quantity allocated in this call as
                        // an AllocatedQty update; the sales order line update then passes the same
                        // status with a quantity of zero.
                        orderDetailDA.UpdateOrderDetailStatusAndQty(orderDetailInfo.OrderID,orderDetailInfo.LineID.ToString(),orderDetailStuats, totalAllocatedQty, updatedBy, OrderDetailUpdateType.AllocatedQty, dataBaseID);
                        UpdateSalesOrderDetailStatusAndQty(orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), orderDetailStuats, 0, dataBaseID, pubParasInfo);
                    }
                    else
                    {
                        failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_022", pubParasInfo.UserLanguage);
                        continue;
                    }
                }
                // The order status is recomputed and written to the order, the sales order and the
                // order's wave detail rows. This happens whenever at least one line was read,
                // whether or not any line succeeded.
                string orderStats = ordersBLL.GetOrderStatus(orderID, dataBaseID, pubParasInfo);
                ordersDA.UpdateOrdersStatus(orderID, orderStats, updatedBy, dataBaseID);
                UpdateSalesOrderStatus(orderID, dataBaseID, pubParasInfo);
                //批配成功后need to update WaveDetail Status
                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderStats, updatedBy, dataBaseID);
            }
            failedOrderList = string.IsNullOrEmpty(failedOrderList) ? "" : PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + failedOrderList + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_021", pubParasInfo.UserLanguage);
            failedOrderDetailList = string.IsNullOrEmpty(failedOrderDetailList) ? "" : " //" + failedOrderDetailList;
            return failedOrderList + failedOrderDetailList;
        }

        /// <summary>
        /// Allocates each order in turn with AutoAllocate. For each order that returns a message,
        /// it concatenates the order ID, a colon and that message, with no separator between
        /// orders. A null or empty list returns an empty string.
        /// </summary>
        public string BatchAutoAllocate(List<string> orderIDS, string updatedBy)
        {
            string ret = string.Empty;
            if (orderIDS != null && orderIDS.Count > 0)
            {
                for (int i = 0; i < orderIDS.Count; i++)
                {
                    string ret1 = AutoAllocate(orderIDS[i], updatedBy);
                    if (!string.IsNullOrEmpty(ret1))
                    {
                        ret += orderIDS[i] + ":" + ret1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Preallocates the whole order, then allocates every line that is still new, partly
        /// preallocated or preallocated. Per-line allocation and messages follow BatchAllocate, but
        /// there is no per-line preallocation step and no batch-flag wave detail update, and the
        /// wave status is refreshed at the end.
        /// </summary>
        public string AutoAllocate(string orderID, string updatedBy)
        {
             // The preallocation result is ignored; the line query below runs afterwards and so
             // sees whatever statuses preallocation left.
             AutoPreAllocate(orderID, updatedBy);
            
            string failedOrderList = string.Empty;
            string failedOrderDetailList = string.Empty;
            string dataBaseID = this.dataBaseID[0];
            // Unlike BatchAllocate, no line ID filter is added, so every line in these statuses is
            // considered.
            string searchCondition = " AND OD.STATUS IN ('NEW','PARTPRE-ALLOCATED','PRE-ALLOCATED') ";
            //get all new orderdetailinfo list
            List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(orderID, searchCondition, dataBaseID, pubParasInfo);
            if (orderDetailList != null && orderDetailList.Count > 0)
            {
                //cache the AllocateRuleDetailInfo list to avoid repeatable query DB
                Dictionary<string, List<AllocateRuleDetailInfo>> dicAllocateRuleDetailInfos = new Dictionary<string, List<AllocateRuleDetailInfo>>();
                //cache the PackInfo to avoid repeatable query DB
                Dictionary<string, PackInfo> dicPackInfos = new Dictionary<string, PackInfo>();
                OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                foreach (OrderDetailInfo orderDetailInfo in orderDetailList)
                {
                    
                    List<AllocateRuleDetailInfo> allocateRuleDetailList = null;
                    // Allocate rule detail lists are cached per rule ID, including null or empty
                    // results, so each rule is read at most once per call.
                    if (dicAllocateRuleDetailInfos.ContainsKey(orderDetailInfo.AllocateRuleID))
                    {
                        dicAllocateRuleDetailInfos.TryGetValue(orderDetailInfo.AllocateRuleID, out allocateRuleDetailList);
                    }
                    else
                    {
                        allocateRuleDetailList = allocateRuleDetailDA.GetAllocateRuleDetailListByID(orderDetailInfo.AllocateRuleID, dataBaseID, pubParasInfo);
                        dicAllocateRuleDetailInfos.Add(orderDetailInfo.AllocateRuleID, allocateRuleDetailList);
                    }

                    PackInfo packInfo = null;
                    if (dicPackInfos.ContainsKey(orderDetailInfo.PackID))
                    {
                        dicPackInfos.TryGetValue(orderDetailInfo.PackID, out packInfo);
                    }
                    else
                    {
                        packInfo = packDA.GetPackByID(orderDetailInfo.PackID, dataBaseID);
                        dicPackInfos.Add(orderDetailInfo.PackID, packInfo);
                    }

                    // Lines whose rule has no details get a message and no status or quantity
                    // update.
                    if (allocateRuleDetailList != null && allocateRuleDetailList.Count > 0)
                    {
                        decimal totalAllocatedQty = 0; // which used for OrderDetail's Status Adjust
                        int allocatedRuleDetailUomCount = 0;
                        int allocatableRuleDetailUomCount = 0;
                        // Each active detail's preallocate pick details are allocated one
                        // transaction at a time; the counters and the message choice below follow
                        // the same rules as in BatchAllocate.
                        foreach (AllocateRuleDetailInfo info in allocateRuleDetailList)
                        {
                            if (info.IsActive == "Y")
                            {
                                List<PreallocatePickDetailInfo> preAllocatePickDetailInfoList = preAllocatePickDetailDA.GetPreallocatePickDetailListByAllocateUomID(orderID, orderDetailInfo.LineID, info.UomID, dataBaseID);
                                if (preAllocatePickDetailInfoList != null && preAllocatePickDetailInfoList.Count > 0)
                                {
                                    string ret = string.Empty;
                                    foreach (PreallocatePickDetailInfo preInfo in preAllocatePickDetailInfoList)
                                    {
                                       ret= AllocatedByPreallocatePickDetailInfo(preInfo, info, orderDetailInfo, packInfo, ref totalAllocatedQty, updatedBy, dataBaseID);
                                    }
                                    if (string.IsNullOrEmpty(ret))
                                    {
                                        allocatedRuleDetailUomCount++;
                                    }
                                }
                                else
                                {
                                    allocatableRuleDetailUomCount++;
                                }
                            }
                        }
                        if (allocatedRuleDetailUomCount == allocateRuleDetailList.Count && allocatedRuleDetailUomCount >0 && allocatedRuleDetailUomCount <= allocateRuleDetailList.Count)
                        {
                            failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_024", pubParasInfo.UserLanguage);
                        }
                        else if (allocatableRuleDetailUomCount == allocateRuleDetailList.Count)
                        {
                            failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_023", pubParasInfo.UserLanguage);
                        }
                        else
                        {
                            failedOrderList += orderDetailInfo.LineID.ToString() + ",";
                        }
                        string orderDetailStuats = orderDetailBLL.GetOrderDetailStatus(orderDetailInfo);
                        orderDetailDA.UpdateOrderDetailStatusAndQty(orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), orderDetailStuats, totalAllocatedQty, updatedBy, OrderDetailUpdateType.AllocatedQty, dataBaseID);
                        // The sales order line takes the computed line status, as in
                        // BatchAllocate.
                        UpdateSalesOrderDetailStatusAndQty(orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), orderDetailStuats, 0, dataBaseID, pubParasInfo);
                    }
                    else
                    {
                        failedOrderDetailList += PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + orderDetailInfo.LineID.ToString() + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_022", pubParasInfo.UserLanguage);
                        continue;
                    }
                }
                // Order, sales order and wave detail statuses are refreshed as in BatchAllocate.
                string orderStats = ordersBLL.GetOrderStatus(orderID, dataBaseID, pubParasInfo);
                ordersDA.UpdateOrdersStatus(orderID, orderStats, updatedBy, dataBaseID);
                UpdateSalesOrderStatus(orderID, dataBaseID, pubParasInfo);
                //批配成功后need to update WaveDetail Status
                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderStats, updatedBy, dataBaseID);

                //批配成功后need to update Wave Status
                WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                // The wave status itself is updated through WaveBLL, which BatchAllocate does not
                // do.
                waveBLL.UpdateWaveStatusByOrderID(orderID);
            }

            // The returned text has the same format as BatchAllocate's.
            failedOrderList = string.IsNullOrEmpty(failedOrderList) ? "" : PublicMethod.GetInstance().GetGlobalMsgResource("F7100_011", pubParasInfo.UserLanguage) + failedOrderList + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_021", pubParasInfo.UserLanguage);
            failedOrderDetailList = string.IsNullOrEmpty(failedOrderDetailList) ? "" : " //" + failedOrderDetailList;           
 
            return failedOrderList + failedOrderDetailList;
        }

        /// <summary>
        /// Allocates one preallocate pick detail against live location inventory in a transaction
        /// of its own, creating one pick detail for each inventory row used. It returns the
        /// concatenated pick detail insert results, which are empty when nothing was inserted. The
        /// order line and preallocation objects change in memory as quantities move, and a rollback
        /// does not undo those in-memory changes.
        /// </summary>
        private string AllocatedByPreallocatePickDetailInfo(PreallocatePickDetailInfo preallocatePickDetailInfo, 
            AllocateRuleDetailInfo allocateRuleDetailInfo, OrderDetailInfo orderDetailInfo, 
            PackInfo packInfo, ref decimal totalAllocatedQty, string updatedBy, string whLoginID)
        {
            string ret = string.Empty;
            // A new connection and transaction are opened here, independent of any caller, and the
            // finally block closes the connection on every path.
            DataBase database = new DataBase();
            System.Data.Common.DbConnection conn = database.connection;
            conn.Open();
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            try
            {
                //Get live qty by allocate strategy            
                DataSet inventoryInfo = orderDetailDA.GetInvQty4AllocateByStrategy(database, tran, allocateRuleDetailInfo.AllocateStrategy, preallocatePickDetailInfo.Lot, (preallocatePickDetailInfo.Qty / preallocatePickDetailInfo.UomQty).ToString(), preallocatePickDetailInfo.OwnerID, preallocatePickDetailInfo.SkuID, whLoginID);
                if (inventoryInfo != null && inventoryInfo.Tables[0].Rows.Count > 0)
                {
                    // allocateNum is the pack factor for the rule detail's UOM code, acting as the
                    // base quantity of one allocation unit. An unknown code or a zero factor gives
                    // 0, which skips every row but still reaches the commit.
                    decimal allocateNum = Convert.ToDecimal(ExchangeAllocateStratetyUom2PackFactor(packInfo, allocateRuleDetailInfo.UomID));
                    decimal preAllocatePickDetailInfoQty = preallocatePickDetailInfo.Qty;
                    if (allocateNum != 0)
                    {
                        for (int i = 0; i < inventoryInfo.Tables[0].Rows.Count; i++)
                        {
                            // currentQty counts the whole allocation units available in this row,
                            // rounded down. Example: factor 12 and 20 available give 1.
                            decimal currentQty = Math.Floor(decimal.Parse(inventoryInfo.Tables[0].Rows[i]["QTYAVAILABLE"].ToString()) / allocateNum);
                            if (currentQty > (decimal)0)
                            {
                                // If the row holds at least the remaining quantity in units, the
                                // whole remainder is taken even when it is not a whole number of
                                // units; otherwise only the row's whole units are taken. Example:
                                // factor 12 and remainder 30: a row with 20 gives 1 unit, so 12 is
                                // taken and 18 remains; a next row with 50 gives 4, which is at
                                // least 1.5, so all 18 are taken.
                                decimal tempAllocatedQty = (decimal)0;
                                if (currentQty >= (decimal)Convert.ToDecimal(preAllocatePickDetailInfoQty / allocateNum))
                                {
                                    tempAllocatedQty = preAllocatePickDetailInfoQty;
                                    // The record's Qty, the local remainder, the line's
                                    // preallocated and allocated quantities and the running total
                                    // all move by the same amount.
                                    preallocatePickDetailInfo.Qty = preallocatePickDetailInfo.Qty - tempAllocatedQty;
                                    preAllocatePickDetailInfoQty -= tempAllocatedQty;
                                    orderDetailInfo.PreallocatedQty -= tempAllocatedQty;
                                    orderDetailInfo.AllocatedQty += tempAllocatedQty;
                                    totalAllocatedQty += tempAllocatedQty;
                                }
                                else
                                {
                                    tempAllocatedQty = currentQty * allocateNum;
                                    preallocatePickDetailInfo.Qty = preallocatePickDetailInfo.Qty - tempAllocatedQty;
                                    preAllocatePickDetailInfoQty -= tempAllocatedQty;
                                    orderDetailInfo.PreallocatedQty -= tempAllocatedQty;
                                    orderDetailInfo.AllocatedQty += tempAllocatedQty;
                                    totalAllocatedQty += tempAllocatedQty;
                                }
                                //New PickDetail
                                PickDetailInfo pickDetailInfo = new PickDetailInfo();
                                // Each pick detail gets its ID from the PICK_DETAIL sequence
                                // inside this transaction and points back to the preallocate pick
                                // detail it came from.
                                pickDetailInfo.PickDetailID = commonMethod.GenNextNumStr(database, tran, "PICK_DETAIL", whLoginID);
                                pickDetailInfo.Lot = preallocatePickDetailInfo.Lot;

                                pickDetailInfo.Loc = inventoryInfo.Tables[0].Rows[i]["LOC"].ToString();
                                pickDetailInfo.LpnID = inventoryInfo.Tables[0].Rows[i]["LPN_ID"].ToString();
                                // The destination location is looked up from the pick location
                                // within the same transaction.
                                pickDetailInfo.ToLoc = GetDetailPickToLocByFromLoc(database, tran, pickDetailInfo.Loc, whLoginID);
                                pickDetailInfo.OrderID = preallocatePickDetailInfo.OrderID;
                                pickDetailInfo.OrderLineID = preallocatePickDetailInfo.OrderLineID;
                                pickDetailInfo.PreallocatePickDetailID = preallocatePickDetailInfo.PreallocatePickDetailID;
                                pickDetailInfo.OwnerID = preallocatePickDetailInfo.OwnerID;
                                pickDetailInfo.PackID = preallocatePickDetailInfo.PackID;
                                pickDetailInfo.Qty = tempAllocatedQty;
                                pickDetailInfo.SkuID = preallocatePickDetailInfo.SkuID;
                                pickDetailInfo.Status = PickDetailStatus.New;
                                // The pick UOM is the pack's UOM name for the rule detail's code,
                                // while UomQty is copied from the preallocation record.
                                pickDetailInfo.UomID = ExchangeAllocateStratetyUom2PackUom(packInfo, allocateRuleDetailInfo.UomID);
                                pickDetailInfo.CaseID = "";
                                pickDetailInfo.AltSkuID = "";
                                pickDetailInfo.DropID = "";
                                pickDetailInfo.UomQty = preallocatePickDetailInfo.UomQty;
                                pickDetailInfo.MovedQty = (decimal)0;
                                pickDetailInfo.UpdateSource = "";
                                pickDetailInfo.PickMethod = "";
                                pickDetailInfo.WaveID = "";
                                pickDetailInfo.FreightCharges = 0;
                                pickDetailInfo.IsClosed = "";
                                pickDetailInfo.QcStatus = "";
                                pickDetailInfo.EffectiveDate = DateTime.Now;
                                pickDetailInfo.CreatedBy = updatedBy;
                                pickDetailInfo.UpdatedBy = updatedBy;

                                // Insert results are appended to the return value, and callers
                                // treat an empty return as one outcome for their counters.
                                ret += pickDetailDa.InsertPickDetail(database, tran, pickDetailInfo, whLoginID);

                                // The stored preallocation record is reduced by the amount just
                                // allocated, which is passed as a negative change.
                                decimal qtyChanged = tempAllocatedQty * -1;
                                preAllocatePickDetailDA.UpdatePreAllocatePickDetailQty(database, tran, preallocatePickDetailInfo.PreallocatePickDetailID, qtyChanged, updatedBy, whLoginID);

                                // The allocated amount is then passed to the lot, lot-location-LPN
                                // and SKU-location inventory updates, all within this transaction,
                                // with the lot's allocated weights set to zero.
                                InvLotInfo invLotInfo = new InvLotInfo();
                                invLotInfo.Lot = preallocatePickDetailInfo.Lot;
                                invLotInfo.UpdatedBy = updatedBy;
                                invLotInfo.AllocatedQty = tempAllocatedQty;
                                invLotInfo.AllocatedGrossWgt = 0;
                                invLotInfo.AllocatedNetWgt = 0;
                                invLotDA.UpdateInvLot(database, tran, invLotInfo, InvLotUpdateType.AllocatedQtyWgt, whLoginID);

                                InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                                invLotLocLpnInfo.Lot = preallocatePickDetailInfo.Lot;
                                invLotLocLpnInfo.Loc = inventoryInfo.Tables[0].Rows[i]["LOC"].ToString();
                                invLotLocLpnInfo.LpnID = inventoryInfo.Tables[0].Rows[i]["LPN_ID"].ToString();
                                invLotLocLpnInfo.AllocatedQty = tempAllocatedQty;
                                invLotLocLpnInfo.UpdatedBy = updatedBy;
                                invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpnInfo, InvLotLocLpnUpdateType.AllocatedQty, whLoginID);

                                InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                                invSkuLocInfo.Loc = inventoryInfo.Tables[0].Rows[i]["LOC"].ToString();
                                invSkuLocInfo.SkuID = preallocatePickDetailInfo.SkuID;
                                invSkuLocInfo.OwnerID = preallocatePickDetailInfo.OwnerID;
                                invSkuLocInfo.UpdatedBy = updatedBy;
                                invSkuLocInfo.AllocatedQty = tempAllocatedQty;
                                invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLocInfo, InvSkuLocUpdateType.AllocatedQty, whLoginID);

                            }
                            // Stops scanning rows once the remainder reaches exactly zero;
                            // otherwise every returned row is tried.
                            if (preAllocatePickDetailInfoQty == (decimal)0)
                            {
                                break;
                            }
                        }
                    }                    
                    // The commit is reached only inside the branch where the inventory query
                    // returned rows.
                    tran.Commit();
                }
            }
            catch (Exception e)
            {
                // On any exception the transaction is rolled back and the exception goes to
                // CommonErrorHandler with the database log type; ret keeps whatever was appended
                // before the failure.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }

        /// <summary>
        /// Maps a rule detail UOM code to the matching UOM name on the pack: 10 to PackUom4, 20 to
        /// PackUom3, 30 to PackUom2, 40 to PackUom8, 50 to PackUom9 and 60 to PackUom1. Any other
        /// code returns an empty string.
        /// </summary>
        public string ExchangeAllocateStratetyUom2PackUom(PackInfo packInfo, string strategy)
        {
            string result = string.Empty;
            switch (strategy)
            {
                case "10":
                    result = packInfo.PackUom4;
                    break;
                case "20":
                    result = packInfo.PackUom3;
                    break;
                case "30":
                    result = packInfo.PackUom2;
                    break;
                case "40":
                    result = packInfo.PackUom8;
                    break;
                case "50":
                    result = packInfo.PackUom9;
                    break;
                case "60":
                    result = packInfo.PackUom1;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps the same codes to the matching pack quantity: 10 to Pallet, 20 to CaseCnt, 30 to
        /// InnerPack, 40 to OtherUnit1, 50 to OtherUnit2 and 60 to Qty. Any other code returns 0,
        /// which AllocatedByPreallocatePickDetailInfo treats as nothing to allocate. Keep both
        /// switches in step so that a pick detail's UOM name matches the factor its quantity was
        /// computed with.
        /// </summary>
        public float ExchangeAllocateStratetyUom2PackFactor(PackInfo packInfo, string strategy)
        {
            float result = 0;
            switch (strategy)
            {
                case "10":
                    result = packInfo.Pallet;
                    break;
                case "20":
                    result = packInfo.CaseCnt;
                    break;
                case "30":
                    result = packInfo.InnerPack;
                    break;
                case "40":
                    result = packInfo.OtherUnit1;
                    break;
                case "50":
                    result = packInfo.OtherUnit2;
                    break;
                case "60":
                    result = packInfo.Qty;
                    break;
            }
            return result;
        }
    }
}
