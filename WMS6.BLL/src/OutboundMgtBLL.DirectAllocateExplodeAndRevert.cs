/*
 * Turns outbound order lines into pick details by choosing inventory rows for each line, expands
 * kit lines into component lines from their bill of materials, and reverses allocations recorded
 * in pick details. Allocation runs all selected order lines through one transaction. Rotation
 * rules and lot records are cached in dictionaries for the whole call, and inventory rows are
 * capped by what each lot still has free. A row-combination search then picks the rows, and the
 * pick detail, lot, location/LPN, SKU-location and order line records are written before the
 * commit. Explosion deletes a kit line and inserts one line per component, numbered upward in
 * steps of ten; it can recurse through nested kits, using a path list that stops on cycles.
 * Reversal works per pick detail without a shared transaction and then recomputes order, sales
 * order and wave statuses for every order it touched.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;
using System.ServiceModel;


namespace WMS6.BLL
{
    /*出库管理*/
    public partial class OutboundMgtBLL
    {
        /// <summary>
        /// 将订单生成拣货单
        /// </summary>
        public string DirectAllocation(string orderID, List<string> orderLineIDS)
        {
            // Only order lines in status NEW are considered, narrowed to the given line IDs when
            // any are passed. The result is the comma-joined IDs returned by each pick detail
            // insert, or an empty string when no NEW line matched or no inventory was chosen.
            // Order header, sales order and wave statuses are refreshed after the transaction has
            // closed, through separate calls.
            string dbID = dataBaseID[0];
            string condition = string.Empty;
            string pickDetailID = string.Empty;
            List<OrderDetailInfo> orderDetail = null;

            //判断是否传入明细行
            if (orderLineIDS != null && orderLineIDS.Count > 0)
            {
                // Each supplied line ID has its single quotes doubled before it goes into the SQL
                // IN list, and every entry is followed by "','". Example: IDs 1 and 2 build "...
                // IN ('1','2','" before trimming.
                condition = " AND OD.STATUS IN ('NEW') AND OD.LINE_ID IN ('";
                for (int i = 0; i < orderLineIDS.Count; i++)
                {
                    condition = condition + (orderLineIDS[i] ?? string.Empty).Replace("'", "''") + "','";
                }
                // Dropping the last two characters removes the dangling ",'" so the list closes as
                // ('1','2'); a null entry becomes an empty ID.
                condition = condition.Substring(0, condition.Length - 2) + ")";
                orderDetail = orderDetailDA.GetOrderDetailListByOrderID(orderID, condition, dbID, pubParasInfo);
            }
            else//未传入明细行
            {
                condition = " AND OD.STATUS IN ('NEW') ";
                orderDetail = orderDetailDA.GetOrderDetailListByOrderID(orderID, condition, dbID, pubParasInfo);
            }
            // When no NEW line matches, no connection is opened, no status is touched and the
            // method returns an empty string.
            if (orderDetail != null && orderDetail.Count > 0)
            {
                var orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                var orderBLL = new OrdersBLL(pubParasInfo);

                //周转规则对象集合DIC
                var rotationRuleDic = new Dictionary<string, RotationRuleInfo>();
                //批次属性对象集合DIC
                var invLotDic = new Dictionary<string, InvLotInfo>();

                // The two dictionaries above live for the whole call, so a rotation rule or lot
                // read for one order line is reused by later lines. The lot cache also carries the
                // AllocatedQty added for earlier lines, so later lines see less free stock in
                // those lots.
                DataBase dataBase = new DataBase();
                DbConnection conn = dataBase.connection;
                conn.Open();
                // Every read and write for every order line shares this transaction, so an
                // exception on any line rolls back the pick details already written for earlier
                // lines.
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    for (int i = 0; i < orderDetail.Count; i++)
                    {
                        // invList collects the inventory rows chosen for this order line; needQty
                        // is what is still to allocate, the ordered quantity minus what is already
                        // allocated.
                        List<InventoryInfo> invList = new List<InventoryInfo>();
                        //需求数量＝客户订单－已分配数量
                        decimal needQty = orderDetail[i].OriginalQty - orderDetail[i].AllocatedQty;

                        //先判断是否有周转规则,有的话获取周转规则
                        RotationRuleInfo rotationRule = null;
                        //判断该订单行的周转规则是否已经存在于DIC中
                        if (!rotationRuleDic.ContainsKey(orderDetail[i].SkuRotation))
                        {
                            //获取周转规则
                            rotationRule = rotataionRuleDA.GetRotationRuleByID(dataBase, trans, orderDetail[i].SkuRotation, dbID);
                            // A line whose rotation rule cannot be found throws, which aborts and
                            // rolls back the allocation for every line in this call.
                            if (rotationRule != null)
                            {
                                //获取周转规则明细
                                rotationRule.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(dataBase, trans, orderDetail[i].SkuRotation, dbID);
                                //新增周转规则对象到DIC中
                                rotationRuleDic.Add(rotationRule.RotationRuleID, rotationRule);
                            }
                            else
                            {
                                throw new Exception("发货订单行" + orderDetail[i].SkuID + "没有指定周转规则,导入失败");
                            }
                        }
                        else
                        {
                            // Cache hit: the rule and its detail rows were read for an earlier
                            // line in this call.
                            rotationRuleDic.TryGetValue(orderDetail[i].SkuRotation, out rotationRule);
                        }

                        //组织周转规则排序字符串
                        string rotationOrderByStr = OrganizeRotationRule(rotationRule);

                        //获取该订单行的批次属性
                        LotAttributeInfo lotInfo = new LotAttributeInfo();
                        // The lot filter copies owner, SKU and all lot attributes from the order
                        // line. It is passed to the inventory query with the line's LpnID and the
                        // sort string built from the rotation rule, which sets the order of the
                        // returned rows.
                        lotInfo.OwnerID = orderDetail[i].OwnerID;
                        lotInfo.SkuID = orderDetail[i].SkuID;
                        lotInfo.LotAttr01 = orderDetail[i].LotAttr01;
                        lotInfo.LotAttr02 = orderDetail[i].LotAttr02;
                        lotInfo.LotAttr03 = orderDetail[i].LotAttr03;
                        lotInfo.LotAttr04 = orderDetail[i].LotAttr04;
                        lotInfo.LotAttr05 = orderDetail[i].LotAttr05;
                        lotInfo.LotAttr06 = orderDetail[i].LotAttr06;
                        lotInfo.LotAttr07 = orderDetail[i].LotAttr07;
                        lotInfo.LotAttr08 = orderDetail[i].LotAttr08;
                        lotInfo.LotAttr09 = orderDetail[i].LotAttr09;
                        lotInfo.LotAttr10 = orderDetail[i].LotAttr10;
                        lotInfo.ProduceDate = orderDetail[i].ProduceDate;
                        lotInfo.ExpiryDate = orderDetail[i].ExpiryDate;
                        lotInfo.ReceiptDate = orderDetail[i].ReceiptDate;
                        lotInfo.ExternalLot = orderDetail[i].ExternalLot;
                        lotInfo.VendorID = orderDetail[i].VendorID;

                        List<InventoryInfo> inventoryList = inventoryMgtDA.GetInventoryInfoByLotAttribute(dataBase, trans, lotInfo, "", orderDetail[i].LpnID, rotationOrderByStr, dbID);

                        if (inventoryList != null && inventoryList.Count > 0)
                        {
                            // LotInvDic groups the usable rows by lot. modiPreLot keeps each lot's
                            // PreallocatedQty as it was before this order line started, so it can
                            // be restored afterwards.
                            Dictionary<string, List<InventoryInfo>> LotInvDic = new Dictionary<string, List<InventoryInfo>>();
                            Dictionary<string, decimal> modiPreLot = new Dictionary<string, decimal>();

                            for (int j = 0; j < inventoryList.Count; j++)
                            {
                                // Only rows whose status is OK in any letter case, with a positive
                                // available quantity and a non-empty LpnID, are candidates; all
                                // others are ignored.
                                if (inventoryList[j].Status.ToUpper() == "OK" && inventoryList[j].AvailableQty > 0 && !String.IsNullOrEmpty(inventoryList[j].LpnID))
                                {
                                    //可用
                                    decimal availableQty = inventoryList[j].AvailableQty;
                                    InvLotInfo invLot = null;
                                    //判断该库存的批次属性是否已经存在于DIC中
                                    if (invLotDic.ContainsKey(inventoryList[j].Lot))
                                    {
                                        invLotDic.TryGetValue(inventoryList[j].Lot, out invLot);
                                        // The original preallocated value is recorded only on the
                                        // first row of a lot for this order line, before any
                                        // increase below.
                                        if (!modiPreLot.ContainsKey(inventoryList[j].Lot))
                                        {
                                            modiPreLot.Add(inventoryList[j].Lot, invLot.PreallocatedQty);
                                        }
                                    }
                                    else
                                    {
                                        // First time this lot is seen in the call: it is read
                                        // inside the transaction and cached.
                                        invLot = invLotDA.GetInvLotByID(dataBase, trans, inventoryList[j].Lot, dbID);

                                        invLotDic.Add(inventoryList[j].Lot, invLot);
                                        if (!modiPreLot.ContainsKey(inventoryList[j].Lot))
                                        {
                                            modiPreLot.Add(inventoryList[j].Lot, invLot.PreallocatedQty);
                                        }
                                    }
                                    // Free quantity of the lot is Qty minus preallocated,
                                    // allocated, picked and on-hold. Each accepted row raises
                                    // PreallocatedQty in memory, so the next row of the same lot
                                    // sees less. Example: Qty 100 with 30 allocated leaves 70; a
                                    // row of 50 raises preallocated to 50, leaving 20, so a
                                    // following row of 40 in that lot is cut to 20.
                                    decimal invLotAvailableTemp = invLot.Qty - invLot.PreallocatedQty - invLot.AllocatedQty - invLot.PickedQty - invLot.OnholdQty;
                                    if (availableQty > invLotAvailableTemp)
                                    {
                                        availableQty = invLotAvailableTemp;
                                        // The capped value is written back into the row, so both
                                        // the selection below and the pick quantity use it; a lot
                                        // with nothing left makes the row be skipped.
                                        inventoryList[j].AvailableQty = availableQty;
                                        if (availableQty <= 0)
                                        {
                                            continue;
                                        }
                                        invLot.PreallocatedQty += availableQty;
                                    }
                                    else if (availableQty <= invLotAvailableTemp)
                                    {
                                        invLot.PreallocatedQty += availableQty;
                                    }
                                    // Grouping by lot keeps each lot's rows together for the
                                    // per-lot selection that follows.
                                    invLotDic[inventoryList[j].Lot] = invLot;

                                    List<InventoryInfo> temp = null;
                                    if (LotInvDic.ContainsKey(inventoryList[j].Lot))
                                    {
                                        temp = LotInvDic[inventoryList[j].Lot];
                                        temp.Add(inventoryList[j]);
                                        LotInvDic[inventoryList[j].Lot] = temp;
                                    }
                                    else
                                    {
                                        temp = new List<InventoryInfo>();
                                        temp.Add(inventoryList[j]);
                                        LotInvDic.Add(inventoryList[j].Lot, temp);
                                    }
                                }
                            }
                            // 还原批次属性预分配量.
                            if (modiPreLot != null && modiPreLot.Count > 0)
                            {
                                // The preallocated increases above were only a running tally for
                                // capping this line's rows. Restoring them keeps the cached lots
                                // from carrying that tally into later order lines, which see only
                                // the AllocatedQty added for real picks.
                                foreach (KeyValuePair<string, decimal> kv in modiPreLot)
                                {
                                    invLotDic[kv.Key].PreallocatedQty = kv.Value;
                                }
                            }
                            // Lots are tried in dictionary order, and each lot gets its own
                            // isSuccess flag. If one lot covers only part of the need, the
                            // remainder is sought in the next lot. The loop stops once needQty
                            // reaches zero or below.
                            foreach (KeyValuePair<string, List<InventoryInfo>> kv in LotInvDic)
                            {
                                bool isSuccess = false;
                                if (needQty > 0)
                                {
                                    List<InventoryInfo> tempList = kv.Value;
                                    // Sorting largest first lets the search below walk from big
                                    // rows to small ones and treat the last row as the lot's
                                    // smallest.
                                    tempList.Sort(delegate(InventoryInfo i1, InventoryInfo i2)
                                    {
                                        //对库存从大到小进行排序
                                        return Comparer<decimal>.Default.Compare(i2.AvailableQty, i1.AvailableQty);
                                    });
                                    //需求-库存
                                    for (int j = 0; j < tempList.Count; j++)
                                    {
                                        // Walking down the sorted rows, a row larger than the need
                                        // is passed over unless it equals the need or the lot's
                                        // smallest row also exceeds it. Index j therefore stops at
                                        // the first row at or below the need, and every row before
                                        // j is strictly larger than the need.
                                        if (!isSuccess)
                                        {
                                            //库存小于需求
                                            if (tempList[j].AvailableQty < needQty)
                                            {
                                                // The current row alone is short of the need, so the
                                                // code first checks whether it and the smaller rows
                                                // after it can add up to the need.
                                                decimal inventoryTotal = 0;
                                                bool isMeet = false;
                                                int kj = j;
                                                for (int k = kj; k < tempList.Count; k++)
                                                {
                                                    inventoryTotal = inventoryTotal + tempList[k].AvailableQty;
                                                    if (inventoryTotal >= needQty)
                                                    {
                                                        isMeet = true;
                                                        break;
                                                    }
                                                }
                                                //库存加起来比需求大
                                                if (isMeet)
                                                {
                                                    //达到需求的库存
                                                    List<InventoryInfo> Meets = new List<InventoryInfo>();
                                                    //需求的临时变量
                                                    decimal needQtyTemp = needQty;
                                                    decimal totalQty = 0;
                                                    // Greedy pass from row j. A row no larger than the
                                                    // remaining need is taken. A larger row is skipped
                                                    // while the rows after it could still cover the
                                                    // remainder; otherwise it is taken and overshoots.
                                                    // Example: need 30 with rows [50, 40, 20, 15, 5]
                                                    // reaches j=2. Row 20 is taken (10 left); 15 exceeds
                                                    // 10 and only 5 follows, so 15 is taken too, giving
                                                    // Meets [20, 15] with totalQty 35.
                                                    for (int k = kj; k < tempList.Count; k++)
                                                    {
                                                        if (needQtyTemp > 0)
                                                        {
                                                            if (tempList[k].AvailableQty <= needQtyTemp)
                                                            {
                                                                Meets.Add(tempList[k]);
                                                                needQtyTemp = needQtyTemp - tempList[k].AvailableQty;
                                                                totalQty = totalQty + tempList[k].AvailableQty;
                                                            }
                                                            else
                                                            {
                                                                if (k != tempList.Count - 1)
                                                                {
                                                                    decimal tmep2 = 0;
                                                                    for (int y = k + 1; y < tempList.Count; y++)
                                                                    {
                                                                        tmep2 = tmep2 + tempList[y].AvailableQty;
                                                                    }
                                                                    if (tmep2 >= needQtyTemp)
                                                                    {
                                                                        continue;
                                                                    }
                                                                    Meets.Add(tempList[k]);
                                                                    needQtyTemp = needQtyTemp - tempList[k].AvailableQty;
                                                                    totalQty = totalQty + tempList[k].AvailableQty;
                                                                }
                                                                else
                                                                {
                                                                    Meets.Add(tempList[k]);
                                                                    needQtyTemp = needQtyTemp - tempList[k].AvailableQty;
                                                                    totalQty = totalQty + tempList[k].AvailableQty;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    // Meets always has at least row j here, because that
                                                    // row is below the need and is taken first.
                                                    if (Meets.Count > 0)
                                                    {
                                                        if (j > 0)
                                                        {
                                                            //跳出
                                                            bool isBreak = false;
                                                            // When larger rows were passed over, each is
                                                            // compared with the combination, starting from the
                                                            // nearest; a single row wins if its distance from
                                                            // the need is not greater. In the example,
                                                            // |40−30|=10 and |50−30|=20 both exceed |35−30|=5,
                                                            // so the combination [20, 15] is used and needQty
                                                            // ends at −5.
                                                            for (int cj = j - 1; cj >= 0; cj--)
                                                            {
                                                                if (Math.Abs(tempList[cj].AvailableQty - needQty) <= Math.Abs(totalQty - needQty))
                                                                {
                                                                    invList.Add(tempList[cj]);
                                                                    needQty = needQty - tempList[cj].AvailableQty;
                                                                    isSuccess = true;
                                                                    isBreak = true;
                                                                    break;
                                                                }
                                                            }
                                                            if (!isBreak)
                                                            {
                                                                for (int cj = 0; cj < Meets.Count; cj++)
                                                                {
                                                                    invList.Add(Meets[cj]);
                                                                    needQty = needQty - Meets[cj].AvailableQty;
                                                                }
                                                                isSuccess = true;
                                                                break;//从最后一条到第一条匹配不出来,只能逐条分配
                                                            }
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            // No larger row exists in this lot, so the
                                                            // combination is used as it is.
                                                            for (int cj = 0; cj < Meets.Count; cj++)
                                                            {
                                                                invList.Add(Meets[cj]);
                                                                needQty = needQty - Meets[cj].AvailableQty;
                                                            }
                                                            isSuccess = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else//不满足需求
                                                {
                                                    // Rows from j onward cannot reach the need together.
                                                    // If a larger row was passed over, the smallest of
                                                    // those, j−1, covers the need by itself and is taken
                                                    // alone.
                                                    if (j > 0)//如果J>0就拿j-1值
                                                    {
                                                        invList.Add(tempList[j - 1]);
                                                        needQty = needQty - tempList[j - 1].AvailableQty;
                                                        isSuccess = true;//成功,获取一条满足条件的库存
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // Every row of this lot is smaller than the need and
                                                        // together they still fall short, so all are taken;
                                                        // the positive remainder carries on to the next lot.
                                                        for (int cj = j; cj < tempList.Count; cj++)
                                                        {
                                                            invList.Add(tempList[cj]);
                                                            needQty = needQty - tempList[cj].AvailableQty;
                                                        }
                                                        isSuccess = true;//成功,获取一批库存
                                                        break;
                                                    }
                                                }
                                            }
                                            else//库存不小于需求
                                            {
                                                // A row exactly equal to the need is taken alone and
                                                // ends the search in this lot.
                                                if (tempList[j].AvailableQty == needQty)
                                                {
                                                    invList.Add(tempList[j]);
                                                    needQty = needQty - tempList[j].AvailableQty;
                                                    isSuccess = true;//成功,获取一条满足条件的库存
                                                    break;
                                                }
                                                else//取最小的一条大于需求的库存
                                                {
                                                    // The lot's smallest row (last after the sort) still
                                                    // exceeds the need, so it gives the least overshoot
                                                    // here. needQty is reduced by row j's quantity,
                                                    // which is at least the need, so no further lot is
                                                    // tried.
                                                    if (tempList[tempList.Count - 1].AvailableQty > needQty)
                                                    {
                                                        invList.Add(tempList[tempList.Count - 1]);
                                                        needQty = needQty - tempList[j].AvailableQty;
                                                        isSuccess = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                                else//needQty<=0时,直接退出该循环即可
                                {
                                    break;
                                }
                            }
                            // 如果为该订单行找到了库存
                            if (invList != null && invList.Count > 0)
                            {
                                // One pick detail is written per chosen row, for the row's full
                                // AvailableQty, so a single row chosen above can allocate more
                                // than the line still needed; total sums these quantities for the
                                // order line.
                                decimal total = 0;
                                for (int j = 0; j < invList.Count; j++)
                                {
                                    PickDetailInfo pickDetail = new PickDetailInfo();
                                    //拣货明细ID
                                    pickDetail.PickDetailID = commonMethod.GenNextNumStr(dataBase, trans, "PICK_DETAIL", dbID);
                                    //批次属性
                                    pickDetail.Lot = invList[j].Lot;
                                    //旧库位
                                    pickDetail.Loc = invList[j].Loc;
                                    //LPNID
                                    pickDetail.LpnID = invList[j].LpnID;
                                    //新库位
                                    pickDetail.ToLoc = GetDetailPickToLocByFromLoc(dataBase, trans, pickDetail.Loc, dbID);
                                    //订单号
                                    pickDetail.OrderID = orderDetail[i].OrderID;
                                    //订单行号
                                    pickDetail.OrderLineID = orderDetail[i].LineID;
                                    //预分配拣货单号
                                    pickDetail.PreallocatePickDetailID = "";
                                    //货主ID 继承订单行
                                    pickDetail.OwnerID = orderDetail[i].OwnerID;
                                    //商品编码 继承订单行
                                    pickDetail.SkuID = orderDetail[i].SkuID;
                                    //包装类型ID 继承订单行
                                    pickDetail.PackID = orderDetail[i].PackID;
                                    // The pack is read for each chosen row; its first unit of
                                    // measure becomes the pick's UomID.
                                    PackInfo pack = packDA.GetPackByID(dataBase, trans, orderDetail[i].PackID, dbID);
                                    //商品数量
                                    pickDetail.Qty = invList[j].AvailableQty;
                                    //拣货状态为NEW
                                    pickDetail.Status = PickDetailStatus.New;
                                    pickDetail.UomID = pack.PackUom1;
                                    pickDetail.CaseID = "";
                                    pickDetail.AltSkuID = "";
                                    pickDetail.DropID = "";
                                    //商品明细转换数量
                                    pickDetail.UomQty = invList[j].AvailableQty;
                                    //已移动数量
                                    pickDetail.MovedQty = 0;
                                    pickDetail.UpdateSource = "";
                                    pickDetail.PickMethod = "";
                                    pickDetail.WaveID = "";
                                    pickDetail.FreightCharges = 0;
                                    pickDetail.IsClosed = "";
                                    pickDetail.QcStatus = "";
                                    pickDetail.EffectiveDate = System.DateTime.Now;
                                    pickDetail.CreatedBy = pubParasInfo.UserID;
                                    pickDetail.UpdatedBy = pubParasInfo.UserID;

                                    //执行插入拣货明细表
                                    pickDetailID = pickDetailID + pickDetailDa.InsertPickDetail(dataBase, trans, pickDetail, dbID) + ",";
                                    //批次属性
                                    InvLotInfo invLot = new InvLotInfo();
                                    // The lot, location/LPN and SKU-location records each receive
                                    // the row's quantity as AllocatedQty through their own update
                                    // type, all inside the same transaction.
                                    invLot.Lot = invList[j].Lot;
                                    invLot.UpdatedBy = pubParasInfo.UserID;
                                    invLot.AllocatedQty = invList[j].AvailableQty;
                                    invLot.AllocatedGrossWgt = 0;
                                    invLot.AllocatedNetWgt = 0;
                                    invLotDA.UpdateInvLot(dataBase, trans, invLot, InvLotUpdateType.AllocatedQtyWgtOnly, dbID);

                                    //库位，库存
                                    InvLotLocLpnInfo invLotLpn = new InvLotLocLpnInfo();
                                    invLotLpn.Lot = invList[j].Lot;
                                    invLotLpn.Loc = invList[j].Loc;
                                    invLotLpn.LpnID = invList[j].LpnID;
                                    invLotLpn.AllocatedQty = invList[j].AvailableQty;
                                    invLotLpn.UpdatedBy = pubParasInfo.UserID;
                                    invLotLocLpnDA.UpdateInvLotLocLpn(dataBase, trans, invLotLpn, InvLotLocLpnUpdateType.AllocatedQty, dbID);

                                    //库存SKULOC
                                    InvSkuLocInfo invSkuLoc = new InvSkuLocInfo();
                                    invSkuLoc.Loc = invList[j].Loc;
                                    invSkuLoc.SkuID = invList[j].SkuID;
                                    invSkuLoc.OwnerID = invList[j].OwnerID;
                                    invSkuLoc.UpdatedBy = pubParasInfo.UserID;
                                    invSkuLoc.AllocatedQty = invList[j].AvailableQty;
                                    invSkuLocDA.UpdateInvSkuLoc(dataBase, trans, invSkuLoc, InvSkuLocUpdateType.AllocatedQty, dbID);

                                    // 修改内存中库存批次的分配数量
                                    invLotDic[pickDetail.Lot].AllocatedQty += pickDetail.Qty;
                                    // The cached lot's AllocatedQty was raised just above, so any
                                    // later order line computing that lot's free quantity from the
                                    // cache sees this allocation.
                                    total = total + invList[j].AvailableQty;
                                }

                                // 该行总分配数量
                                orderDetail[i].AllocatedQty += total;

                                //更新该订单行的实际状态(取值为Allocated,PartialAllocated,NEW... )
                                string status = orderDetailBLL.GetOrderDetailStatus(orderDetail[i]);
                                //更新实际订单行的状态,分配量
                                orderDetailDA.UpdateOrderDetailStatusAndQty(dataBase, trans, orderDetail[i].OrderID, orderDetail[i].LineID.ToString(), status, total, pubParasInfo.UserID, OrderDetailUpdateType.AllocatedQtyOnly, dbID);
                                //更新虚拟订单行的状态,分配量
                                UpdateSalesOrderDetailStatusAndQty(dataBase, trans, orderDetail[i].OrderID, orderDetail[i].LineID.ToString(), status, 0, dbID, pubParasInfo);
                            }
                        }
                    }
                    // The commit happens only after every order line has been processed.
                    trans.Commit();
                }
                catch (Exception e)
                {
                    // On any failure, all lines are rolled back and the exception goes to
                    // CommonErrorHandler; if that handler returns, the status refresh after the
                    // finally block still runs.
                    trans.Rollback();
                    CommonErrorHandler.ErrorHandler(e, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }

                //当该订单的所有行都分配完毕的情况下更新订单头和虚拟订单头的状态（不考虑波次管理的情况）
                string orderStatus = orderBLL.GetOrderStatus(orderID, dbID, pubParasInfo);
                // The header status is recomputed from the stored lines and written through
                // separate calls outside the closed transaction; the sales order header, wave
                // detail rows and wave status follow.
                ordersDA.UpdateOrdersStatus(orderID, orderStatus, pubParasInfo.UserID, dbID);
                UpdateSalesOrderStatus(orderID, dbID, pubParasInfo);
                //更新订单在所有波次明细中的状态
                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, orderStatus, pubParasInfo.UserID, dbID);
                //更新波次状态
                var waveBLL = new WaveBLL(pubParasInfo);
                waveBLL.UpdateWaveStatusByOrderID(orderID);
            }
            // The trailing comma left by the concatenation is removed.
            return string.IsNullOrEmpty(pickDetailID) ? "" : pickDetailID.Substring(0, pickDetailID.Length - 1);
        }



        #region 订单分解
        /// <summary>
        /// 订单分解
        /// </summary>
        public string ExecuteExploding(List<string> orderIDs, List<string> lineIDs)
        {
            // For each requested line of the first order in orderIDs, a kit line is replaced with
            // its BOM component lines, each kit line in its own transaction. The result lists,
            // each followed by ";", the SKUs that had no BOM, an empty BOM or an exception. Where
            // automatic exploding refused a component, it also lists that component's SKU followed
            // by a localized message.
            string outCome = string.Empty;
            string dbID = dataBaseID[0];
            decimal qty = 0;

            //获取系统设置，判断是否自动分解（N：手工  Y：自动）
            WMS6.DataEntity.SysSettingInfo ssInfo = sysSettingDA.GetSysSettingByID("CompleteExplode", dbID, pubParasInfo);

            // The setting CompleteExplode with value "Y" makes each inserted component be exploded
            // further through AutomaticExecuteExploaing; any other value, or a missing setting,
            // inserts only the first level of components.
            for (int i = 0; lineIDs.Count > i; i++)
            {
                // skuName starts with the kit SKU and serves as the ancestor path that the
                // recursion checks for cycles.
                List<string> skuName = new List<string>();
                OrderDetailInfo oldItem = orderDetailDA.GetOrderDetailByID(orderIDs[0], lineIDs[i], dbID, pubParasInfo);
                // qty is the kit line's ordered quantity, read before oldItem is reused as a
                // template; it multiplies each component's BOM quantity.
                qty = oldItem.OriginalQty;
                skuName.Add(oldItem.SkuID);

                BomInfo bomInfo = bomDA.GetBomByID(oldItem.OwnerID, oldItem.SkuID, dbID);
                if (bomInfo != null)
                {
                    bomInfo.BomDetailInfo = bomDetailDA.GetBomDetailListByID(oldItem.OwnerID, oldItem.SkuID, dbID);
                    // A kit with BOM header but no component rows is reported and left untouched,
                    // like a SKU with no BOM at all.
                    if (bomInfo.BomDetailInfo.Count > 0)
                    {
                        DataBase dataBase = new DataBase();
                        DbConnection conn = dataBase.connection;
                        conn.Open();
                        DbTransaction trans = conn.BeginTransaction();

                        // Component lines are numbered upward from the order's current highest
                        // line ID. The kit line is deleted in the same transaction, so a rollback
                        // restores it.
                        int orderDetailLineID = orderDetailDA.GetMaxOrderDetailLineID(dataBase, trans, orderIDs[0], dbID);

                        orderDetailDA.DeleteOrderDetail(dataBase, trans, new List<string> { oldItem.OrderID }, new List<string> { oldItem.LineID.ToString() }, dataBaseID);

                        try
                        {

                            bool isSuccess = true;
                            foreach (BomDetailInfo info in bomInfo.BomDetailInfo)
                            {
                                // A component whose SKU cannot be found is skipped without
                                // inserting a line.
                                SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, trans, info.OwnerID, info.ComponentSkuID, dbID);


                                if (skuInfo != null)
                                {
                                    PackInfo pack = packDA.GetPackByID(dataBase, trans, skuInfo.PackID, dbID);
                                    oldItem.LineID = orderDetailLineID + 10;
                                    oldItem.SkuID = info.ComponentSkuID;
                                    oldItem.OriginalQty = qty * info.Qty;
                                    oldItem.PackID = skuInfo.PackID;
                                    oldItem.UomID = pack.PackUom1;
                                    orderDetailDA.InsertOrderDetail(dataBase, trans, oldItem, dbID);
                                    if (ssInfo != null)
                                    {
                                        if (ssInfo.Value == "Y")
                                        {
                                            // A refused recursion ends this kit's components and
                                            // leads to a rollback below, so the kit line and its
                                            // earlier component lines are restored.
                                            if (!AutomaticExecuteExploaing(dataBase, trans, oldItem, skuName))
                                            {
                                                isSuccess = false;
                                                outCome = outCome + oldItem.SkuID + PublicMethod.GetInstance().GetGlobalMsgResource("F7100_025", pubParasInfo.UserLanguage);
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The recursion advances oldItem.LineID for every nested line it
                                // inserts, so copying it back makes the next component continue
                                // numbering after those lines.
                                orderDetailLineID = oldItem.LineID;
                            }

                            // The whole kit line is committed only when no recursion was refused.
                            if (isSuccess)
                            {
                                trans.Commit();
                            }
                            else
                            {
                                trans.Rollback();
                            }
                        }
                        catch (Exception)
                        {
                            trans.Rollback();
                            // On an exception this kit line is rolled back, its kit SKU is added
                            // to the result, and the loop moves to the next line.
                            outCome = outCome + skuName[0] + ";";
                            continue;
                        }
                        finally
                        {
                            // The connection is closed for each kit line, whether it was
                            // committed, rolled back or failed.
                            conn.Close();
                        }
                    }
                    else
                    {
                        // A BOM with no component rows adds the SKU to the result and leaves the
                        // line as it is.
                        outCome = outCome + oldItem.SkuID + ";";
                    }
                }
                else
                {
                    // A SKU with no BOM adds the SKU to the result and leaves the line as it is.
                    outCome = outCome + oldItem.SkuID + ";";
                }
            }

            return outCome;
        }

        /// <summary>
        /// 自动分解
        /// </summary>
        private bool AutomaticExecuteExploaing(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, List<string> SkuName)
        {
            // Recursively explodes one component line that has just been inserted. If its SKU has
            // a BOM with components, the line is deleted and replaced with component lines, and
            // each of these is exploded in turn, so only SKUs without components remain as lines.
            // SkuName holds the SKUs on the path from the kit down to this line. The method
            // returns false as soon as a component already on that path appears, otherwise true.
            // The passed line object is overwritten in place and ends with the last inserted
            // LineID, which the caller reads back.
            string dbID = dataBaseID[0];
            // The quantity is captured before orderDetailInfo is overwritten by child lines;
            // without this, later components would be multiplied from the previous component's
            // quantity.
            decimal qty = orderDetailInfo.OriginalQty;
            BomInfo bomInfo = bomDA.GetBomByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dbID);

            // The current SKU is pushed onto the path, so a BOM that lists its own SKU is caught
            // as well.
            SkuName.Add(orderDetailInfo.SkuID);
            if (bomInfo != null)
            {
                bomInfo.BomDetailInfo = bomDetailDA.GetBomDetailListByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, dbID);

                if (bomInfo.BomDetailInfo.Count > 0)
                {
                    // Deleting the line that was just inserted leaves only its components, so a
                    // nested kit does not stay on the order beside its parts.
                    orderDetailDA.DeleteOrderDetail(dataBase, tran, new List<string> { orderDetailInfo.OrderID }, new List<string> { orderDetailInfo.LineID.ToString() }, dataBaseID);

                    foreach (BomDetailInfo info in bomInfo.BomDetailInfo)
                    {
                        // Cycle check against the whole ancestor path. Example: with path [K, A],
                        // a BOM for A that lists K returns false, and the caller rolls back the
                        // kit. Nothing is popped on false because the caller abandons the whole
                        // explosion.
                        for (int i = 0; SkuName.Count > i; i++)
                        {
                            if (info.ComponentSkuID == SkuName[i])
                            {
                                return false;
                            }
                        }
                        SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, tran, info.OwnerID, info.ComponentSkuID, dbID);
                        if (skuInfo != null)
                        {
                            PackInfo pack = packDA.GetPackByID(dataBase, tran, skuInfo.PackID, dbID);
                            // Numbering continues from the object's current LineID, which after a
                            // deeper recursion already points past the nested lines.
                            orderDetailInfo.LineID = orderDetailInfo.LineID + 10;
                            orderDetailInfo.SkuID = info.ComponentSkuID;
                            orderDetailInfo.OriginalQty = qty * info.Qty;
                            orderDetailInfo.PackID = skuInfo.PackID;
                            orderDetailInfo.UomID = pack.PackUom1;
                            orderDetailDA.InsertOrderDetail(dataBase, tran, orderDetailInfo, dbID);
                            if (!AutomaticExecuteExploaing(dataBase, tran, orderDetailInfo, SkuName))
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Popping on success means sibling components are checked only against their
                    // own ancestors, not against each other.
                    SkuName.RemoveAt(SkuName.Count - 1);
                    return true;
                }
            }
            // Popping here also covers a SKU with no BOM, which is the normal end of the
            // recursion.
            SkuName.RemoveAt(SkuName.Count - 1);
            return true;
        }

        /// <summary>
        /// 手工分解
        /// </summary>
        private string ManipulatingExecuteExploaing(List<string> orderIDs, List<string> lineIDs, string whLoginID)
        {
            // Explodes one level of every given line of orderIDs[0] in a single transaction, with
            // no recursion and no cycle check. whLoginID is passed as the database ID to most data
            // calls. The result lists, each followed by ";", the SKUs with no BOM or an empty BOM.
            // Any exception rolls back every line and is passed to CommonErrorHandler.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string s = string.Empty;
            decimal qty = 0;

            try
            {
                // The numbering counter is read once and shared across the loop, so components of
                // later kit lines continue after those of earlier ones, ten apart.
                int orderDetailLineID = orderDetailDA.GetMaxOrderDetailLineID(dataBase, trans, orderIDs[0], whLoginID);

                for (int i = 0; lineIDs.Count > i; i++)
                {
                    OrderDetailInfo oldItem = orderDetailDA.GetOrderDetailByID(dataBase, trans, orderIDs[0], lineIDs[i], whLoginID, pubParasInfo);
                    // The kit quantity is taken before oldItem is overwritten by its components.
                    qty = oldItem.OriginalQty;

                    BomInfo bomInfo = bomDA.GetBomByID(dataBase, trans, oldItem.OwnerID, oldItem.SkuID, whLoginID);
                    if (bomInfo != null)
                    {
                        bomInfo.BomDetailInfo = bomDetailDA.GetBomDetailListByID(oldItem.OwnerID, oldItem.SkuID, whLoginID);
                        if (bomInfo.BomDetailInfo.Count > 0)
                        {
                            orderDetailDA.DeleteOrderDetail(dataBase, trans, new List<string> { oldItem.OrderID }, new List<string> { oldItem.LineID.ToString() }, dataBaseID);

                            foreach (BomDetailInfo info in bomInfo.BomDetailInfo)
                            {
                                SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, trans, info.OwnerID, info.ComponentSkuID, whLoginID);
                                if (skuInfo != null)
                                {
                                    PackInfo pack = packDA.GetPackByID(dataBase, trans, skuInfo.PackID, whLoginID);
                                    orderDetailLineID = orderDetailLineID + 10;
                                    oldItem.LineID = orderDetailLineID;
                                    oldItem.SkuID = info.ComponentSkuID;
                                    oldItem.OriginalQty = qty * info.Qty;
                                    oldItem.PackID = skuInfo.PackID;
                                    oldItem.UomID = pack.PackUom1;
                                    orderDetailDA.InsertOrderDetail(dataBase, trans, oldItem, whLoginID);
                                }
                            }
                        }
                        else
                        {
                            // A BOM without component rows is reported and the line is kept.
                            s = s + oldItem.SkuID + ";";
                        }
                    }
                    else
                    {
                        // A SKU without a BOM is reported and the line is kept.
                        s = s + oldItem.SkuID + ";";
                    }
                }
                // All kit lines become visible together at this commit.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return s;
        }
        #endregion

        /// <summary>
        /// 取消拣货单分配
        /// </summary>
        public string RevertAllocate(List<string> pickDetailIDS, string updatedBy)
        {
            // Loads the pick details for the given IDs and delegates to the list overload. Errors
            // go to CommonErrorHandler, and whatever outcome was set before the failure is
            // returned, which is empty when the failure came first.
            string outcome = string.Empty;
            string dbID = dataBaseID[0];
            try
            {
                // 查询出拣货明细集合
                List<PickDetailInfo> pickDetailsInfo = pickDetailDa.GetPickDetailsByID(pickDetailIDS, dbID, pubParasInfo);
                outcome = RevertAllocate(pickDetailsInfo, updatedBy);
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.ERROR);
            }
            return outcome;

        }

        /// <summary>
        /// Reverses the pick details of one order that match status 'New', through the list
        /// overload; errors are handled the same way as in the ID-based overload.
        /// </summary>
        public string AutoRevertAllocate(string orderID, string updatedBy)
        {
            string outcome = string.Empty;
            string dbID = dataBaseID[0];
            try
            {
                const string condition = " AND PD.STATUS = 'New' ";
                // 查询出拣货明细集合
                List<PickDetailInfo> pickDetailsInfo = pickDetailDa.GetPickDetailByOrderID(orderID, condition, dbID, pubParasInfo);
                outcome = RevertAllocate(pickDetailsInfo, updatedBy);
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.ERROR);
            }
            return outcome;

        }

        /// <summary>
        /// Releases each pick detail in status New. It reverts the line's allocation through
        /// RevertOrderDetailAllocate, recomputes the line status from the re-read line, updates
        /// wave detail for lines flagged BatchFlag "Y" and updates the sales order line. No
        /// transaction spans these calls, so each one stands on its own. The result is the
        /// comma-joined IDs of pick details whose revert reported success; an empty or null list
        /// gives an empty string.
        /// </summary>
        public string RevertAllocate(List<PickDetailInfo> pickDetailInfos, string updatedBy)
        {
            string outcome = string.Empty;

            if (pickDetailInfos != null && pickDetailInfos.Count > 0)
            {
                string dbID = dataBaseID[0];

                // 释放的订单头集合
                List<string> ordersList = new List<string>();
                OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);

                for (int i = 0; i < pickDetailInfos.Count; i++)
                {
                    //刷新已分配数量 订单拣货明细ID 释放订单分配
                    if (pickDetailInfos[i].Status == PickDetailStatus.New)
                    {

                        // The order is recorded before the revert is tried, so its header status
                        // is recomputed even when that revert returns false; the list holds each
                        // order only once.
                        if (!ordersList.Contains(pickDetailInfos[i].OrderID))
                        {
                            ordersList.Add(pickDetailInfos[i].OrderID);
                        }

                        if (orderDetailDA.RevertOrderDetailAllocate(pickDetailInfos[i], dbID, pubParasInfo))
                        {
                            // The line is re-read after the revert so the computed status reflects
                            // the lowered allocation.
                            OrderDetailInfo orderDetail = orderDetailDA.GetOrderDetailByID(pickDetailInfos[i].OrderID, pickDetailInfos[i].OrderLineID.ToString(), dbID, pubParasInfo);
                            string status = orderDetailBLL.GetOrderDetailStatus(orderDetail);
                            //更新实际订单行的状态
                            orderDetailDA.UpdateOrderDetailStatus(orderDetail.OrderID, orderDetail.LineID.ToString(), status, updatedBy, dbID);

                            //如果是波次订单，则必须更新波次明细的行状态
                            if (orderDetail.BatchFlag == "Y")
                            {
                                waveDetailDA.UpdateWaveDetailStatusByOrderID(orderDetail.OrderID, orderDetail.LineID.ToString(), orderDetail.Status, updatedBy, dbID);
                            }

                            //更新虚拟订单行的状态
                            UpdateSalesOrderDetailStatusAndQty(orderDetail.OrderID, orderDetail.LineID.ToString(), status, 0, dbID, pubParasInfo);

                            //拼接释放成功的拣货明细号
                            outcome = outcome + pickDetailInfos[i].PickDetailID + ",";
                        }
                    }
                }

                //当该订单的所有行都释放完毕的情况下更新订单头和虚拟订单头的状态（不考虑波次管理的情况）
                if (ordersList != null && ordersList.Count > 0)
                {
                    // Statuses for the order header, wave detail, wave and sales order header are
                    // refreshed once per distinct order, after all of its pick details have been
                    // handled.
                    WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                    for (int i = 0; i < ordersList.Count; i++)
                    {
                        string orderStatus = ordersBLL.GetOrderStatus(ordersList[i], dbID, pubParasInfo);
                        ordersDA.UpdateOrdersStatus(ordersList[i], orderStatus, updatedBy, dbID);
                        //更新订单在所有波次明细中的状态
                        waveDetailDA.UpdateWaveDetailStatusByOrderID(ordersList[i], orderStatus, updatedBy, dbID);
                        //更新波次状态
                        waveBLL.UpdateWaveStatusByOrderID(ordersList[i]);
                        UpdateSalesOrderStatus(ordersList[i], dbID, pubParasInfo);
                    }
                }
            }
            // The trailing comma left by the concatenation is removed.
            return string.IsNullOrEmpty(outcome) ? "" : outcome.Substring(0, outcome.Length - 1);

        }
    }
}
