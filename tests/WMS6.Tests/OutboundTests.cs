/*
 * Exercises the outbound side of schema wh1 against a live database: allocation, picking,
 * shipping, waves, RF screens, loads, containers, sales orders, cross-dock orders and count tasks,
 * all driven through the BLL classes. Most tests build fresh master data with MasterData, stock
 * the bin with Receive and create an order with InsertOrder. Each step then goes through a BLL
 * call, and the outcome is read back with raw SQL. Line, Pre, Stock and Picks reduce table state
 * to short strings such as "Allocated 6/0/0", so each assertion compares one line of text. Steps
 * run in a fixed order because each call expects the state the previous one left. Tests that
 * switch on a SYS_SETTING row delete it again in a finally block, so the shared database never
 * keeps it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// Outbound jobs of warehouse WH1: waves and shipping orders through their BLL classes.
    /// </summary>
    public class OutboundTests
    {
        /// <summary>
        /// An order of one line for owner O1, arranged with plain SQL.
        /// </summary>
        private static string NewOrder(decimal qty)
        {
            // The order and its line are written with plain SQL for owner O1 and SKU1, so no
            // owner, SKU or rule rows are created for them. Only query, weight and status tests
            // use these orders; nothing allocates them.
            string id = TestData.NewID("SO");
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('" + id + "', 'O1', 'Standard', 'New')");
            // CUBE, NET_WGT and GROSS_WGT are fixed at 2, 3 and 4 whatever the quantity.
            // OrdersAreQueriedWeighedAndMaintained expects TotalGrossWgt 4 for a quantity-5 order,
            // which is this column as written, not multiplied by 5.
            TestData.Exec("INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, PREALLOCATED_QTY, ALLOCATED_QTY, PICKED_QTY, SHIPPED_QTY, CUBE, NET_WGT, GROSS_WGT)"
                + " VALUES ('" + id + "', 1, 'O1', 'SKU1', 'New', " + qty + ", 0, 0, 0, 0, 2, 3, 4)");
            return id;
        }

        /// <summary>
        /// Master data for a flow through allocation: owner, a storage bin whose zone picks to a dock, a pack
        /// of eaches, a SKU, and preallocate and allocate rules by the each (code 60). Returns owner, bin, dock, pack, SKU, preallocate rule, allocate rule.
        /// </summary>
        private static string[] MasterData()
        {
            // Every ID comes from TestData.NewID with its own prefix; "lot" is a lot template ID,
            // not a lot.
            string owner = TestData.NewID("O"), dockZone = TestData.NewID("Z"), zone = TestData.NewID("Z"), dock = TestData.NewID("DK"), bin = TestData.NewID("BIN"),
                pack = TestData.NewID("PK"), lot = TestData.NewID("LOT"), sku = TestData.NewID("SKU"), pre = TestData.NewID("PR"), alloc = TestData.NewID("AR");
            // The owner is stored as a trade partner of type "1", and tester is then linked to it
            // in sysadm.USER_OWNER. Every later call runs as tester.
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            // The dock zone and the dock location are created before the storage zone. The storage
            // zone names the dock as its PickToLoc, so confirmed picks from the bin are expected
            // to land on the dock (md[2]).
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = dockZone, CreatedBy = "tester" });
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = dock, ZoneID = dockZone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, PickToLoc = dock, CreatedBy = "tester" });
            // The storage bin takes several SKUs and lots; AnOwnerTransfer... receives a second
            // owner's stock into this same bin.
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = bin, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            // The pack holds one unit per each. Every order line and receipt line made here uses
            // this pack with UOM "EA", so quantities are plain eaches.
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // PutawayLoc is the bin and CalculatePutawayLocation is "NONE"; Receive still names
            // the bin explicitly as ToLoc.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, Descr = "Bolt", PutawayLoc = bin, CalculatePutawayLocation = "NONE", PackID = pack, LotTemplateID = lot, IsActive = "Y", CreatedBy = "tester" });
            // A single active preallocate line with strategy FIFO; InsertOrder stamps this rule
            // (md[5]) on each order line.
            new PreallocateRuleBLL(TestData.Pub()).Insert(new PreallocateRuleInfo { PreallocateRuleID = pre, CreatedBy = "tester", PreallocateRuleDetailInfos = new List<PreallocateRuleDetailInfo> {
                new PreallocateRuleDetailInfo { PreallocateRuleID = pre, LineID = 1, PreallocateStrategy = "FIFO", UomID = "60", IsActive = "Y" } } });
            // A single active allocate line with strategy MIN; InsertOrder stamps this rule
            // (md[6]) on each order line.
            new AllocateRuleBLL(TestData.Pub()).Insert(new AllocateRuleInfo { AllocateRuleID = alloc, IsActive = "Y", CreatedBy = "tester", AllocateRuleDetailInfo = new List<AllocateRuleDetailInfo> {
                new AllocateRuleDetailInfo { AllocateRuleID = alloc, LineID = 1, AllocateStrategy = "MIN", UomID = "60", IsActive = "Y" } } });
            // Callers index the result by position: md[0] owner, md[1] bin, md[2] dock, md[3]
            // pack, md[4] SKU, md[5] preallocate rule, md[6] allocate rule.
            return new[] { owner, bin, dock, pack, sku, pre, alloc };
        }

        /// <summary>
        /// Receives the quantity of the SKU into the bin through a receipt; lot attribute 10 names the receipt (as cross-docking looks for it).
        /// </summary>
        private static string Receive(string[] md, decimal qty)
        {
            // Receiving takes two steps. The receipt header and a "New" line with the expected
            // quantity are written first; then the stored line is read back, filled in and passed
            // to ExecuteReceiving.
            string receiptID = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            ReceiptDetailBLL bll = new ReceiptDetailBLL(TestData.Pub());
            // All other lot attributes and the external lot are empty strings, so lots differ
            // between receipts only by LotAttr10 and ReceiptDate.
            bll.InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receiptID, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", ExpectedQty = qty, Status = "New", IsPalletized = "N", CreatedBy = "tester",
                ReceiptLot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = receiptID, ReceiptDate = DateTime.Today } });
            // The line is read back by the string "1", which matches ReceiptLineID = 1 above.
            ReceiptDetailInfo line = bll.GetReceiptDetailInfoByID(receiptID, "1");
            // Receiving the full expected quantity into the bin means Receive(md, 10) leaves
            // Stock(md, md[1]) at "10/0/0".
            line.ReceivedQty = qty;
            line.ToLoc = md[1];
            // Each receipt gets a new LPN. Lpn() and the manual-allocation tests read the first
            // inventory row in the bin, so they rely on one receipt per SKU there.
            line.ToLpnID = TestData.NewID("LPN");
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            bll.ExecuteReceiving(line);
            // Returns the receipt ID. Cross-dock allocation and InserOrderDetailByReceipt take
            // this ID.
            return receiptID;
        }

        /// <summary>
        /// A shipping order of one line for the SKU, made through OrdersBLL.
        /// </summary>
        private static string InsertOrder(string[] md, decimal qty)
        {
            // Returns the ID that InsertOrders generates. The single line is 1, which Line and Pre
            // read by that number.
            return new OrdersBLL(TestData.Pub()).InsertOrders(new OrdersInfo { OwnerID = md[0], Type = "Normal", Status = "New", IsCopy = "N", CreatedBy = "tester", UpdatedBy = "tester",
                OrderDetailInfos = new List<OrderDetailInfo> { new OrderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OriginalQty = qty, Status = "New",
                    PreallocateRuleID = md[5], AllocateRuleID = md[6] } } });
        }

        /// <summary>
        /// Quantity, allocated and picked quantity of the SKU's stock in the location, and the lot's.
        /// </summary>
        private static string Stock(string[] md, string loc)
        {
            // The sums run over every lot and LPN of the SKU in the location, with no owner
            // filter. COALESCE turns an empty location into 0/0/0 instead of NULL.
            DataTable t = TestData.Sql("SELECT COALESCE(SUM(L.QTY), 0) || '/' || COALESCE(SUM(L.ALLOCATED_QTY), 0) || '/' || COALESCE(SUM(L.PICKED_QTY), 0) FROM wh1.INV_LOT_LOC_LPN L WHERE L.SKU_ID = '" + md[4] + "' AND L.LOC = '" + loc + "'");
            // Each of the three parts is parsed as a decimal and formatted with "0". A stored sum
            // such as 10.00 therefore becomes 10, and assertions compare plain strings like
            // "10/6/0".
            return string.Join("/", Array.ConvertAll(t.Rows[0][0].ToString().Split('/'), v => decimal.Parse(v).ToString("0")));
        }

        private static string Line(string order)
        {
            DataRow r = TestData.Sql("SELECT STATUS, ALLOCATED_QTY, PICKED_QTY, SHIPPED_QTY FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' AND LINE_ID = 1").Rows[0];
            return r["STATUS"] + " " + Convert.ToDecimal(r["ALLOCATED_QTY"]).ToString("0") + "/" + Convert.ToDecimal(r["PICKED_QTY"]).ToString("0") + "/" + Convert.ToDecimal(r["SHIPPED_QTY"]).ToString("0");
        }

        /// <summary>
        /// Walks one order of 6 from 10 received through allocation, picking and shipping. Shipping
        /// happens with the shelf-life check switched on. The shipped order then takes tracking
        /// imports and status updates, and finally an expiry classification.
        /// </summary>
        [Fact]
        public void OrderIsAllocatedPickedAndShippedFromReceivedStock()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 6);
            Assert.Equal("New 0/0/0", Line(order));

            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            // AutoAllocate reports by returning message codes joined by a comma; the exact string
            // is what a full allocation returns.
            Assert.Equal("F7100_0111,F7100_021", bll.AutoAllocate(order, "tester"));
            Assert.Equal("Allocated 6/0/0", Line(order));
            // Allocation reserves in place: the bin still holds 10, of which 6 are allocated and
            // none picked.
            Assert.Equal("10/6/0", Stock(md, md[1]));
            List<string> picks = new List<string>();
            foreach (DataRow r in TestData.Sql("SELECT PICK_DETAIL_ID FROM wh1.PICK_DETAIL WHERE ORDER_ID = '" + order + "'").Rows)
            {
                picks.Add(r[0].ToString());
            }
            // One allocate rule line with one lot and LPN in one bin gives exactly one pick detail
            // for the 6.
            Assert.Single(picks);

            // The second argument is passed as null.
            bll.ConfirmPicked(picks, null, "tester");
            Assert.Equal("Picked 0/6/0", Line(order));
            // After picking, the bin keeps 10 − 6 = 4 with its allocation cleared, and the dock
            // holds the 6, all of it counted as picked.
            Assert.Equal("4/0/0", Stock(md, md[1]));
            Assert.Equal("6/0/6", Stock(md, md[2]));

            // Shelf life is turned on for the SKU with the produce date set to today. The
            // DeliveryTimeCheckTheShelfLife setting makes shipping consult it. The test expects
            // shipping to succeed under these conditions and return the order ID.
            TestData.Exec("UPDATE wh1.SKU SET SHELF_LIFE_INDICATOR = 'Y', SHELF_LIFE_CODE_TYPE = 'M', SHELF_LIFE = 30 WHERE SKU_ID = '" + md[4] + "'");
            TestData.Exec("UPDATE wh1.LOT_ATTRIBUTE SET PRODUCE_DATE = CURRENT_DATE WHERE SKU_ID = '" + md[4] + "'");
            TestData.Exec("INSERT INTO wh1.SYS_SETTING (SYS_SETTING_ID, VALUE, VALUE_DEFAULT) VALUES ('DeliveryTimeCheckTheShelfLife', 'Y', 'N')");
            try
            {
                // The ship date is passed as text in yyyy-MM-dd form.
                Assert.Equal(order, bll.ShippedByOrderID(new List<string> { order }, DateTime.Now.ToString("yyyy-MM-dd"), "tester"));
            }
            finally
            {
                // The setting row is removed in finally so a failing assertion cannot leave the
                // check on for later tests in the same database.
                TestData.Exec("DELETE FROM wh1.SYS_SETTING WHERE SYS_SETTING_ID = 'DeliveryTimeCheckTheShelfLife'");
            }
            Assert.Equal("Shipped 0/0/6", Line(order));
            // Shipping consumes the picked stock on the dock, so the dock goes from 6/0/6 to
            // 0/0/0.
            Assert.Equal("0/0/0", Stock(md, md[2]));
            OrdersBLL orders = new OrdersBLL(TestData.Pub());
            Assert.Equal("Shipped", orders.GetOrdersInfoByID(order).Status);
            // The order read with its details has exactly one line, and that line carries
            // ShippedQty 6.
            Assert.Equal(6m, Assert.Single(orders.GetOrdersInfoAndDetailListByID(order, "").OrderDetailInfos).ShippedQty);

            string carrier = TestData.NewID("CA");
            // The carrier must exist because the tracking import row names it in its carrier
            // column.
            new CarrierBLL(TestData.Pub()).Insert(new CarrierInfo { CarrierID = carrier, CreatedBy = "tester" });
            // The lambda reads header status, header operator and line status; Rows[0] is enough
            // because the order has one line.
            Func<string> tracked = () => string.Join("|", TestData.Sql("SELECT O.STATUS, O.OPERATOR, OD.STATUS FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.ORDER_ID = '" + order + "'").Rows[0].ItemArray);
            // The import takes a jagged array: a header row of column labels, then one row of
            // order ID, delivery state, empty operating time, operator and carrier ID. An empty
            // result means no row failed, and the assertion after it expects header and line both
            // at Rejected with operator courier.
            Assert.Equal("", orders.OrderTrackingImportByData(new[] { new[] { "订单号*", "投递状态*", "操作时间*", "操作人*", "承运商代码*" }, new[] { order, "客户拒收", "", "courier", carrier } }));
            Assert.Equal("Rejected|courier|Rejected", tracked());
            // The result is the order ID followed by "/". Header and line status both become
            // Delivery and the operator becomes driver.
            Assert.Equal(order + "/", orders.UpdateOrderStatusByOrderID(new List<string> { order }, "Delivery", "driver", DateTime.Now, "", "", null, null));
            Assert.Equal("Delivery|driver|Delivery", tracked());
            // Two statements go in one Exec call, separated by a semicolon. The shelf life is
            // raised and the produce date moved ten days back. For such a lot the order's line is
            // expected to report ExpiryType "ABoutToExpire".
            TestData.Exec("UPDATE wh1.SKU SET SHELF_LIFE_INDICATOR = 'Y', SHELF_LIFE_CODE_TYPE = 'M', SHELF_LIFE = 365 WHERE SKU_ID = '" + md[4] + "';"
                + "UPDATE wh1.LOT_ATTRIBUTE SET PRODUCE_DATE = CURRENT_DATE - 10 WHERE SKU_ID = '" + md[4] + "'");
            Assert.Equal("ABoutToExpire", Assert.Single(orders.GetOrdersInfoByID(order).OrderDetailInfos).ExpiryType);
        }

        private static string Pre(string order)
        {
            DataRow r = TestData.Sql("SELECT STATUS, PREALLOCATED_QTY FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' AND LINE_ID = 1").Rows[0];
            return r["STATUS"] + " " + Convert.ToDecimal(r["PREALLOCATED_QTY"]).ToString("0") + " "
                + TestData.Sql("SELECT COUNT(*) FROM wh1.PREALLOCATE_PICK_DETAIL WHERE ORDER_ID = '" + order + "'").Rows[0][0];
        }

        /// <summary>
        /// Pick IDs come back in PICK_DETAIL_ID order, so picks[0] is stable when an order holds
        /// more than one pick.
        /// </summary>
        private static List<string> Picks(string order)
        {
            List<string> picks = new List<string>();
            foreach (DataRow r in TestData.Sql("SELECT PICK_DETAIL_ID FROM wh1.PICK_DETAIL WHERE ORDER_ID = '" + order + "' ORDER BY PICK_DETAIL_ID").Rows)
            {
                picks.Add(r[0].ToString());
            }
            return picks;
        }

        /// <summary>
        /// Preallocates by line, reverts by line, then preallocates and reverts for the whole
        /// order. Each revert returns the reverted line IDs, each followed by a comma.
        /// </summary>
        [Fact]
        public void OrderIsPreallocatedAndRevertedByLineAndWhole()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 6);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            // The code string from preallocation ends differently from the one AutoAllocate
            // returns for a full allocation.
            Assert.Equal("F7100_0111,F7100_012", bll.BatchPreAllocate(order, new List<string> { "1" }, "tester"));
            Assert.Equal("Pre-Allocated 6 1", Pre(order));
            Assert.Equal("1,", bll.RevertPreAllocate(order, new List<string> { "1" }, "tester"));
            Assert.Equal("New 0 0", Pre(order));
            bll.AutoPreAllocate(order, "tester");
            Assert.Equal("Pre-Allocated 6 1", Pre(order));
            Assert.Equal("1,", bll.AutoRevertPreAllocate(order, "tester"));
            Assert.Equal("New 0 0", Pre(order));
            // Preallocation leaves the bin's allocated quantity untouched: it still reads 10/0/0
            // after both round trips.
            Assert.Equal("10/0/0", Stock(md, md[1]));
        }

        /// <summary>
        /// Allocates by line and reverts by pick IDs. It then checks what can be allocated by hand,
        /// allocates 4 of 6 manually, reverts the whole order, and finally allocates it in a batch
        /// call.
        /// </summary>
        [Fact]
        public void OrderIsBatchAllocatedRevertedAndManuallyAllocated()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 6);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            Assert.Equal("F7100_0111,F7100_021", bll.BatchAllocate(order, new List<string> { "1" }, "tester"));
            Assert.Equal("Allocated 6/0/0", Line(order));
            // RevertAllocate takes pick detail IDs rather than an order. It is expected to delete
            // those picks and return both the line and the bin's allocation to zero.
            bll.RevertAllocate(Picks(order), "tester");
            Assert.Equal("New 0/0/0", Line(order));
            Assert.Equal("10/0/0", Stock(md, md[1]));
            Assert.Empty(Picks(order));

            // Receive made one lot on one LPN, so the first inventory row in the bin is the whole
            // stock of 10.
            DataRow inv = TestData.Sql("SELECT LOT, LPN_ID FROM wh1.INV_LOT_LOC_LPN WHERE SKU_ID = '" + md[4] + "' AND LOC = '" + md[1] + "'").Rows[0];
            // Asking for 4 from the bin yields one entry: the received lot with quantity 4, the
            // amount requested, not the 10 on hand.
            Assert.Equal(inv["LOT"] + " 4", string.Join(",", bll.CheckLocationQty4Allocation(new ManualAllocateParams { OwnerID = md[0], SkuID = md[4], Loc = md[1], PackID = md[3], UomID = "EA", Qty = 4 }).ConvertAll(i => i.Lot + " " + i.Qty.ToString("0"))));
            // The quantity bound is the stock of that lot and LPN in the bin. The call returns
            // true for 10, all there is, and throws for 11 with a message starting with F7100_007
            // and the bin.
            Assert.True(bll.CheckLocationAndQty(null, null, inv["LOT"].ToString(), md[1], inv["LPN_ID"].ToString(), 10));
            Assert.StartsWith("F7100_007: " + md[1], Assert.ThrowsAny<Exception>(() => bll.CheckLocationAndQty(null, null, inv["LOT"].ToString(), md[1], inv["LPN_ID"].ToString(), 11)).Message);
            // ManualAllocate returns the ID of the pick detail it creates; that is the only pick
            // on the order afterwards.
            string pick = bll.ManualAllocate(new List<PickDetailInfo> { new PickDetailInfo { OrderID = order, OrderLineID = 1, OwnerID = md[0], SkuID = md[4], Lot = inv["LOT"].ToString(), Loc = md[1],
                LpnID = inv["LPN_ID"].ToString(), PackID = md[3], UomID = "EA", Qty = 4, UpdatedBy = "tester", CreatedBy = "tester" } });
            Assert.Equal(Assert.Single(Picks(order)), pick);
            // 4 allocated against an ordered 6 gives status PartAllocated, and the bin shows 4 of
            // its 10 allocated.
            Assert.Equal("PartAllocated 4/0/0", Line(order));
            Assert.Equal("10/4/0", Stock(md, md[1]));
            // AutoRevertAllocate works per order and also removes the manually created pick.
            bll.AutoRevertAllocate(order, "tester");
            Assert.Equal("New 0/0/0", Line(order));
            Assert.Equal("10/0/0", Stock(md, md[1]));
            // BatchAutoAllocate prefixes each order's allocation codes with the order ID and a
            // colon.
            Assert.Equal(order + ":F7100_0111,F7100_021", bll.BatchAutoAllocate(new List<string> { order }, "tester"));
            Assert.Equal("Allocated 6/0/0", Line(order));
        }

        /// <summary>
        /// Releases, picks, reverts the pick, picks again, ships by line, cancels the shipment and
        /// closes the order. Along the way it checks task creation and where stock sits after each
        /// step.
        /// </summary>
        [Fact]
        public void PicksAreReleasedPickedRevertedShippedCancelledAndTheOrderClosed()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 6);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            bll.AutoAllocate(order, "tester");
            List<string> picks = Picks(order);
            // Releasing a pick is expected to set its status to Released and to create one
            // TASK_DETAIL row of type PK for it.
            Assert.NotEmpty(bll.ReleasePickTasks(picks, "tester"));
            Assert.Equal("Released", TestData.Sql("SELECT STATUS FROM wh1.PICK_DETAIL WHERE PICK_DETAIL_ID = '" + picks[0] + "'").Rows[0][0]);
            Assert.Single(TestData.Sql("SELECT 1 FROM wh1.TASK_DETAIL WHERE PICK_DETAIL_ID = '" + picks[0] + "' AND TASK_TYPE = 'PK'").Rows);

            bll.ConfirmPicked(picks, null, "tester");
            Assert.Equal("Picked 0/6/0", Line(order));
            // RevertPicked returns the reverted pick ID. The goods go back to the bin as allocated
            // stock (10/6/0) and the line returns to Allocated.
            Assert.Equal(picks[0], bll.RevertPicked(picks, "tester"));
            Assert.Equal("Allocated 6/0/0", Line(order));
            Assert.Equal("10/6/0", Stock(md, md[1]));

            bll.ConfirmPicked(picks, null, "tester");
            // Shipping by line takes the order, the ship date text and line IDs, and returns the
            // shipped line IDs.
            Assert.Equal("1", bll.ShippedByOrderLineID(order, DateTime.Now.ToString("yyyy-MM-dd"), new List<string> { "1" }, "tester"));
            Assert.Equal("Shipped 0/0/6", Line(order));
            // Without the ShipmentReversalToPU setting, cancelling shipment takes the order back
            // to New. Stock returns to the bin unallocated and the dock is empty. Compare
            // PicksAreRevertedToTheOrder..., where the setting leaves it Picked.
            Assert.Equal(picks[0] + ";", bll.CancelShipping(picks));
            Assert.Equal("New 0/0/0", Line(order));
            Assert.Equal("10/0/0", Stock(md, md[1]));
            Assert.Equal("0/0/0", Stock(md, md[2]));

            // Closing a New order with no allocation returns the order ID followed by " ;" and
            // sets status Closed.
            Assert.Equal(order + " ;", bll.ClosedByOrderID(new List<string> { order }));
            Assert.Equal("Closed", new OrdersBLL(TestData.Pub()).GetOrdersInfoByID(order).Status);
        }

        [Fact]
        public void OrderLinesAreMaintainedImportedExchangedAndCopiedFromAReceipt()
        {
            string[] md = MasterData();
            string order = InsertOrder(md, 6);
            OrderDetailBLL bll = new OrderDetailBLL(TestData.Pub());
            OrderDetailInfo line = new OrderDetailInfo { OrderID = order, LineID = 20, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OriginalQty = 3, Status = "New", CreatedBy = "tester" };
            Assert.Equal("20", bll.InsertOrderDetail(line));
            Assert.StartsWith("F7100_006: " + order, Assert.ThrowsAny<Exception>(() => bll.InsertOrderDetail(line)).Message);
            line = bll.GetOrderDetailByID(order, "20");
            line.OriginalQty = 5;
            Assert.Equal("20", bll.UpdateOrderDetail(line));
            Assert.Equal(5m, bll.GetOrderDetailByID(order, "20").OriginalQty);
            // CheckSkuIDExist answers "Y" for a SKU on the order and "N" for one that is not.
            Assert.Equal("Y|N", bll.CheckSkuIDExist(order, md[4]) + "|" + bll.CheckSkuIDExist(order, "NONE"));
            // GetOrderDetailStatus takes the line as a number and the schema prefix with its dot.
            Assert.Equal("New", bll.GetOrderDetailStatus(order, 20, "wh1."));
            Assert.Equal(2, bll.GetOrderDetailInfoByPagerQueryEntity(new OrderDetailQueryEntity { OrderID = order, SkuID = "= '" + md[4] + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows.Count);
            // With CaseCnt 12, converting 36 for UOM "CS" is expected to give 3, that is 36 / 12.
            Assert.Equal(3m, bll.ExchangeUom(new PackInfo { PackUom1 = "EA", PackUom3 = "CS", CaseCnt = 12 }, "CS", 36, "R"));

            // DeleteDetail takes parallel lists of order IDs and line IDs and returns the pair as
            // "order , 20".
            Assert.Equal(order + " , 20", bll.DeleteDetail(new List<string> { order }, new List<string> { "20" }));
            Assert.Null(bll.GetOrderDetailByID(order, "20"));

            // The import sheet is a header row plus data rows of order, owner, SKU and quantity.
            // The result lists created line IDs, each followed by ";".
            Assert.Equal("11;", bll.ShippingOrderDetailImportByData(new[] { new[] { "ORDERID", "OWNERID", "SKU", "QTY" }, new[] { order, md[0], md[4], "7" } }));
            DataRow imported = TestData.Sql("SELECT LINE_ID, ORIGINAL_QTY, PACK_ID, UOM_ID FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' AND LINE_ID <> 1").Rows[0];
            Assert.Equal("11 7 " + md[3] + " EA", imported["LINE_ID"] + " " + Convert.ToDecimal(imported["ORIGINAL_QTY"]).ToString("0") + " " + imported["PACK_ID"] + " " + imported["UOM_ID"]);

            // A second receipt of 4 for the same SKU; its ID is what InserOrderDetailByReceipt
            // takes.
            string receipt = Receive(md, 4);
            Assert.Equal(receipt + ", 行号1;", bll.InserOrderDetailByReceipt(order, new List<string> { receipt }, new List<string> { "1" }));
            Assert.Equal(4m, bll.GetOrderDetailByID(order, "21").OriginalQty);
        }

        /// <summary>
        /// Gives a second owner the same SKU with stock of 10, while the order's owner has only 2.
        /// Preallocation covers 2 of 6, and the owner transfer is expected to move the missing 4
        /// from the second owner to the order's owner.
        /// </summary>
        [Fact]
        public void AnOwnerTransferCoversWhatAnOrderLineCouldNotPreallocate()
        {
            string[] md = MasterData();
            // The clone keeps bin, pack, SKU and rules, and only the owner is replaced. Receive
            // and InsertOrder therefore work unchanged for the second owner.
            string[] other = (string[])md.Clone();
            other[0] = TestData.NewID("O");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = other[0], Type = "1", CreatedBy = "tester" });
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + other[0] + "')");
            // The query runs before the insert, when only the first owner's SKU row exists, so it
            // returns that owner's lot template.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = other[0], SkuID = md[4], Descr = "Bolt", PutawayLoc = md[1], CalculatePutawayLocation = "NONE", PackID = md[3], IsActive = "Y", CreatedBy = "tester",
                LotTemplateID = TestData.Sql("SELECT LOT_TEMPLATE_ID FROM wh1.SKU WHERE SKU_ID = '" + md[4] + "'").Rows[0][0].ToString() });
            Receive(md, 2);
            // The second owner's 10 lands in the same bin (other[1] is md[1]).
            Receive(other, 10);
            string order = InsertOrder(md, 6);
            new OutboundMgtBLL(TestData.Pub()).BatchPreAllocate(order, new List<string> { "1" }, "tester");
            // Only the order owner's 2 are preallocated, so the line is PartPre-Allocated with 2
            // in one row.
            Assert.Equal("PartPre-Allocated 2 1", Pre(order));

            string transfer = new OrderDetailBLL(TestData.Pub()).CreateOwnerTransferbyOrderIdLineID(order, new List<string> { "1" });
            // The transfer ID comes back with a trailing ";", which TrimEnd removes before the
            // lookup.
            DataRow row = TestData.Sql("SELECT T.FROM_OWNER_ID, T.TO_OWNER_ID, D.TO_QTY, D.TO_SKU_ID FROM wh1.TRANSFER T JOIN wh1.TRANSFER_DETAIL D ON D.TRANSFER_ID = T.TRANSFER_ID WHERE T.TRANSFER_ID = '" + transfer.TrimEnd(';') + "'").Rows[0];
            // 6 ordered − 2 preallocated = 4, moved from the second owner to the order's owner for
            // the same SKU.
            Assert.Equal(other[0] + " " + md[0] + " 4 " + md[4], row["FROM_OWNER_ID"] + " " + row["TO_OWNER_ID"] + " " + Convert.ToDecimal(row["TO_QTY"]).ToString("0") + " " + row["TO_SKU_ID"]);
        }

        /// <summary>
        /// Builds a wave from two orders, checks the BATCH_FLAG each order gets and releases picks
        /// for the wave. It updates a detail line, then takes orders off the wave one at a time and
        /// all at once.
        /// </summary>
        [Fact]
        public void OrdersAreAddedToAWaveUpdatedAndTakenOff()
        {
            string[] md = MasterData();
            string first = InsertOrder(md, 2), second = InsertOrder(md, 3), wave = TestData.NewID("W");
            WaveBLL waves = new WaveBLL(TestData.Pub());
            waves.InsertWave(new WaveInfo { WaveID = wave, Status = "New", CreatedBy = "tester" });
            // The selection takes ID, owner and status ranges; the range from first to second is
            // expected to hold exactly these two New orders.
            DataSet selected = waves.GetOrdersByOrderSelection(new OrderSelectionInfo { OrderIdStart = first, OrderIdEnd = second, OwnerIdStart = md[0], OwnerIdEnd = md[0], OrderStatusStart = "New" });
            Assert.Equal(first + "|" + second, string.Join("|", Array.ConvertAll(selected.Tables[0].Select(), r => r["ORDER_ID"].ToString())));
            WaveDetailBLL bll = new WaveDetailBLL(TestData.Pub());
            // BATCH_FLAG on the order header shows whether an order sits on a wave: Y on a wave, N
            // once taken off.
            Func<string, string> batch = o => TestData.Sql("SELECT BATCH_FLAG FROM wh1.ORDERS WHERE ORDER_ID = '" + o + "'").Rows[0][0].ToString();
            Assert.Equal(first, bll.InsertWaveDetail(new WaveDetailInfo { WaveID = wave, OrderID = first, ProcessStatus = "New", CreatedBy = "tester" }));
            // Adding the same order to the wave again returns an empty string instead of the order
            // ID.
            Assert.Equal("", bll.InsertWaveDetail(new WaveDetailInfo { WaveID = wave, OrderID = first, ProcessStatus = "New", CreatedBy = "tester" }));
            // SaveWavebyOrderSelection takes parallel lists of order IDs and their statuses,
            // returns the wave ID and marks both orders with BATCH_FLAG Y.
            Assert.Equal(wave, bll.SaveWavebyOrderSelection(new WaveDetailInfo { WaveID = wave, CreatedBy = "tester" }, new List<string> { first, second }, new List<string> { "New", "New" }));
            Assert.Equal("Y|Y", batch(first) + "|" + batch(second));
            Receive(md, 10);
            OutboundMgtBLL mgt = new OutboundMgtBLL(TestData.Pub());
            // Only the second order is allocated, so only it has picks to release.
            mgt.AutoAllocate(second, "tester");
            // Releasing by wave returns the orders whose picks were released and assigns the PK
            // task to the user passed, picker.
            Assert.Equal(second, mgt.WaveReleasePickTasks(new List<string> { wave }, "picker"));
            Assert.Equal("picker", TestData.Sql("SELECT USER_ID FROM wh1.TASK_DETAIL WHERE ORDER_ID = '" + second + "' AND TASK_TYPE = 'PK'").Rows[0][0]);
            // UpdateWaveDetail returns the wave and order joined by " , ".
            Assert.Equal(wave + " , " + second, bll.UpdateWaveDetail(new WaveDetailInfo { WaveID = wave, OrderID = second, ProcessStatus = "Picked", UpdatedBy = "tester" }));
            DataTable all = bll.GetAllWaveDetailInfo().Tables[0];
            // Rows are filtered to this wave and sorted by order, so the statuses read first's
            // then second's.
            Assert.Equal("New|Picked", string.Join("|", Array.ConvertAll(all.Select("WAVE_ID = '" + wave + "'", "ORDER_ID"), r => r["PROCESS_STATUS"].ToString())));

            // Taking one order off clears its BATCH_FLAG and leaves the other order's flag and
            // wave line in place.
            bll.DeleteWave(wave, new List<string> { first });
            Assert.Equal("N|Y", batch(first) + "|" + batch(second));
            Assert.Equal(second, Assert.Single(new RFOutboundBLL(TestData.Pub()).GetWaveDetailListByID(wave)).OrderID);
            // After removal the first order can be added again, and the call returns its ID
            // instead of the empty string seen for a duplicate.
            Assert.Equal(first, bll.InsertWaveDetail(new WaveDetailInfo { WaveID = wave, OrderID = first, ProcessStatus = "New", CreatedBy = "tester" }));
            waves.DeleteWave(new List<string> { wave });
            // Deleting the whole wave clears BATCH_FLAG on every order still on it.
            Assert.Equal("N|N", batch(first) + "|" + batch(second));
        }

        /// <summary>
        /// The RF screens pick to the location PickTo; made once.
        /// </summary>
        private static void PickTo()
        {
            // The location name PickTo is fixed, unlike the generated IDs. The existence check
            // lets any number of tests share one row. Its zone has no PickToLoc.
            if (TestData.Sql("SELECT 1 FROM wh1.LOCATION WHERE LOC = 'PickTo'").Rows.Count == 0)
            {
                string zone = TestData.NewID("Z");
                new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
                new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = "PickTo", ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            }
        }

        /// <summary>
        /// Returns the LPN of the first inventory row of the SKU in the bin; with a single receipt
        /// that is the only LPN.
        /// </summary>
        private static string Lpn(string[] md)
        {
            return TestData.Sql("SELECT LPN_ID FROM wh1.INV_LOT_LOC_LPN WHERE SKU_ID = '" + md[4] + "' AND LOC = '" + md[1] + "'").Rows[0][0].ToString();
        }

        /// <summary>
        /// Picks a whole LPN for an order on the RF screen and ships it by LPN. The same LPN is
        /// then refused for shipping again and for picking once the stock is gone.
        /// </summary>
        [Fact]
        public void AnLpnIsPickedWholeAndShippedOnTheRF()
        {
            PickTo();
            string[] md = MasterData();
            Receive(md, 10);
            // The order asks for 10, the whole quantity on the LPN.
            string order = InsertOrder(md, 10), lpn = Lpn(md);
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            // The lambda builds a fresh order for a different SKU. Picking this LPN for that order
            // is expected to throw with a message containing "SKU is not exist".
            Assert.Contains("SKU is not exist", Assert.ThrowsAny<Exception>(() => bll.GeneratePickingByLpn(InsertOrder(MasterData(), 1), lpn)).Message);
            // GeneratePickingByLpn allocates and picks in one call, returning the single pick ID
            // it creates for the order.
            string picked = bll.GeneratePickingByLpn(order, lpn);
            Assert.Equal(Assert.Single(Picks(order)), picked);
            Assert.Equal("Picked 0/10/0", Line(order));
            // The whole LPN moves: the bin goes to 0/0/0 and PickTo holds 10, all picked.
            Assert.Equal("0/0/0|10/0/10", Stock(md, md[1]) + "|" + Stock(md, "PickTo"));
            Assert.Equal("PickTo", Assert.Single(bll.GetPickDetailListInfoByLpn(lpn)).ToLoc);

            // ShippedByLpnID returns "0" and consumes the stock in PickTo.
            Assert.Equal("0", bll.ShippedByLpnID(lpn));
            Assert.Equal("Shipped 0/0/10", Line(order));
            Assert.Equal("0/0/0", Stock(md, "PickTo"));
            // A second shipment of the same LPN throws with "LPN is already Shipped"; picking it
            // again throws with "Inventory is not exist".
            Assert.Contains("LPN is already Shipped", Assert.ThrowsAny<Exception>(() => bll.ShippedByLpnID(lpn)).Message);
            Assert.Contains("Inventory is not exist", Assert.ThrowsAny<Exception>(() => bll.GeneratePickingByLpn(order, lpn)).Message);
        }

        /// <summary>
        /// Two allocated orders, 6 and 4 out of 10, are picked on the RF screen: the first through
        /// the pick found by location, the second through a single pick detail. Both are then
        /// shipped by order ID.
        /// </summary>
        [Fact]
        public void AllocatedPicksAreFoundByLocationPickedAndShippedOnTheRF()
        {
            PickTo();
            string[] md = MasterData();
            Receive(md, 10);
            string byLoc = InsertOrder(md, 6), bySerial = InsertOrder(md, 4), lpn = Lpn(md);
            OutboundMgtBLL mgt = new OutboundMgtBLL(TestData.Pub());
            mgt.AutoAllocate(byLoc, "tester");
            mgt.AutoAllocate(bySerial, "tester");
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            // The template's Loc and SkuID narrow the search to this bin and SKU; the next pick
            // for the first order is its 6.
            RFPickDetailInfo next = bll.GetPickDetailInfoOrderByLoc(new List<string> { byLoc }, new RFPickDetailInfo { Loc = md[1], SkuID = md[4] });
            Assert.Equal(6m, next.Qty);
            Assert.Equal("1", bll.UpdatePickSeqNoByLoc(new List<string> { byLoc }, md[1]));
            // With "Y" as the last argument, looking up picks by order, LPN and bin is expected to
            // return that same pick with PickMethod "N".
            RFPickDetailInfo found = Assert.Single(bll.GetPickDetailListInfoByOrderIDAndLpn(new List<string> { byLoc }, lpn, md[1], "Y"));
            Assert.Equal(next.PickDetailID + "|N", found.PickDetailID + "|" + found.PickMethod);
            // The quantity to pick is set to the whole 6 before confirming, and the call returns
            // the confirmed pick ID.
            found.Qty = 6;
            Assert.Equal(found.PickDetailID, bll.GeneratePickingByPickDetails(new List<RFPickDetailInfo> { found }));
            Assert.Equal("Picked 0/6/0", Line(byLoc));

            // Empty lot attribute filters leave the order, bin and SKU to pick by. The call
            // returns the order's first pick ID.
            Assert.Equal(Picks(bySerial)[0], bll.GeneratePickingByPickDetail(new RFPickDetailInfo { OrderID = bySerial, Loc = md[1], SkuID = md[4], LotAttr05 = "", LotExternalLot = "" }));
            Assert.Equal("Picked 0/4/0", Line(bySerial));
            // Both picks go to the dock named by the bin zone's PickToLoc: 6 + 4 = 10 picked
            // there, the bin empty.
            Assert.Equal("0/0/0|10/0/10", Stock(md, md[1]) + "|" + Stock(md, md[2]));

            // The RF ShippedByOrderID returns the shipped orders joined by commas in the order
            // given.
            Assert.Equal(byLoc + "," + bySerial, bll.ShippedByOrderID(new List<string> { byLoc, bySerial }));
            Assert.Equal("Shipped 0/0/6|Shipped 0/0/4", Line(byLoc) + "|" + Line(bySerial));
            Assert.Equal("0/0/0", Stock(md, md[2]));
        }

        /// <summary>
        /// Puts one order on a wave, picks the wave by LPN on the RF screen and ships it as a
        /// batch. Wave status is checked after each step.
        /// </summary>
        [Fact]
        public void AWaveIsPickedByLpnAndShippedOnTheRF()
        {
            PickTo();
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 10), lpn = Lpn(md), wave = TestData.NewID("W");
            new WaveBLL(TestData.Pub()).InsertWave(new WaveInfo { WaveID = wave, Status = "New", CreatedBy = "tester" });
            new WaveDetailBLL(TestData.Pub()).SaveWavebyOrderSelection(new WaveDetailInfo { WaveID = wave, CreatedBy = "tester" }, new List<string> { order }, new List<string> { "New" });
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            // The result lists pick IDs, each followed by a comma; the order's 10 match the LPN's
            // 10.
            string picked = bll.BatchPickingByWave(wave, lpn);
            Assert.Equal(Assert.Single(Picks(order)) + ",", picked);
            Assert.Equal("Picked 0/10/0", Line(order));
            // The wave's own status moves to Picked along with its order.
            Assert.Equal("Picked", new WaveBLL(TestData.Pub()).GetWaveByID(wave).Status);

            bll.BatchShippingByWave(wave);
            Assert.Equal("Shipped 0/0/10", Line(order));
            // These picks go to PickTo, not the dock, and batch shipping empties it.
            Assert.Equal("0/0/0", Stock(md, "PickTo"));
            Assert.Equal("Shipped", new WaveBLL(TestData.Pub()).GetWaveByID(wave).Status);
        }

        /// <summary>
        /// Allocates directly with a rotation rule on receipt date, then explodes kit lines into
        /// their component. A kit line of 2 with a component quantity of 3 becomes one line of 6; a
        /// non-kit line is refused; a kit line in its own UOM becomes eaches of the component pack.
        /// </summary>
        [Fact]
        public void OrderIsAllocatedDirectlyAndAKitLineIsExploded()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string rule = TestData.NewID("RR");
            // A single active rotation line sorting lots by RECEIPT_DATE ascending; the SKU and
            // then the order line are pointed at it.
            new RotationRuleBLL(TestData.Pub()).Insert(new RotationRuleInfo { RotationRuleID = rule, IsActive = "Y", CreatedBy = "tester", RotationRuleDetailInfo = new List<RotationRuleDetailInfo> {
                new RotationRuleDetailInfo { RotationRuleID = rule, LineID = 1, LotAttributes = "RECEIPT_DATE", Rotation = "ASC", IsActive = "Y" } } });
            TestData.Exec("UPDATE wh1.SKU SET ROTATION_RULE_ID = '" + rule + "' WHERE SKU_ID = '" + md[4] + "'");
            string order = InsertOrder(md, 6);
            TestData.Exec("UPDATE wh1.ORDER_DETAIL SET SKU_ROTATION = '" + rule + "' WHERE ORDER_ID = '" + order + "'");
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            // DirectAllocation returns the line IDs it handled. For an order of 6 it is expected
            // to allocate the whole 10 on the LPN, which the bin shows as 10/10/0.
            Assert.Equal("1", bll.DirectAllocation(order, new List<string> { "1" }));
            Assert.Equal("Allocated 10/0/0", Line(order));
            Assert.Equal("10/10/0", Stock(md, md[1]));

            string kit = TestData.NewID("KIT");
            // The kit SKU reuses the bin, pack and lot template of the component SKU.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = md[0], SkuID = kit, Descr = "Kit", PutawayLoc = md[1], CalculatePutawayLocation = "NONE", PackID = md[3], IsActive = "Y", CreatedBy = "tester",
                LotTemplateID = TestData.Sql("SELECT LOT_TEMPLATE_ID FROM wh1.SKU WHERE SKU_ID = '" + md[4] + "'").Rows[0][0].ToString() });
            // The BOM says one kit holds 3 of md[4].
            new BomBLL(TestData.Pub()).InsertDetail(new BomInfo { OwnerID = md[0], SkuID = kit, IsActive = "Y", CreatedBy = "tester",
                BomDetailInfo = new List<BomDetailInfo> { new BomDetailInfo { OwnerID = md[0], SkuID = kit, ComponentSkuID = md[4], Qty = 3 } } });
            new OrderDetailBLL(TestData.Pub()).InsertOrderDetail(new OrderDetailInfo { OrderID = order, LineID = 2, OwnerID = md[0], SkuID = kit, PackID = md[3], UomID = "EA", OriginalQty = 2, Status = "New", CreatedBy = "tester" });
            Assert.Equal("", bll.ExecuteExploding(new List<string> { order }, new List<string> { "2" }));
            DataRow exploded = TestData.Sql("SELECT LINE_ID, SKU_ID, ORIGINAL_QTY FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' AND LINE_ID <> 1").Rows[0];
            Assert.Equal("12 " + md[4] + " 6", exploded["LINE_ID"] + " " + exploded["SKU_ID"] + " " + Convert.ToDecimal(exploded["ORIGINAL_QTY"]).ToString("0"));
            Assert.Equal(md[4] + ";", bll.ExecuteExploding(new List<string> { order }, new List<string> { "1" }));
            string kitPack = TestData.NewID("PK");
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = kitPack, PackUom1 = "KT", Qty = 1, CreatedBy = "tester" });
            TestData.Exec("UPDATE wh1.SKU SET PACK_ID = '" + kitPack + "' WHERE SKU_ID = '" + kit + "'");
            new OrderDetailBLL(TestData.Pub()).InsertOrderDetail(new OrderDetailInfo { OrderID = order, LineID = 3, OwnerID = md[0], SkuID = kit, PackID = kitPack, UomID = "KT", OriginalQty = 1, Status = "New", CreatedBy = "tester" });
            Assert.Equal("", bll.ExecuteExploding(new List<string> { order }, new List<string> { "3" }));
            Assert.Equal(md[3] + " EA", TestData.Sql("SELECT PACK_ID || ' ' || UOM_ID FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' AND LINE_ID = 22").Rows[0][0]);
        }

        /// <summary>
        /// With no stock, preallocation and allocation change nothing, and allocating an empty line
        /// list throws. With 10 on hand, manual allocations of 11 eaches or of one case of 12 are
        /// refused. An allocated order cannot be closed, and reverting picks that were never picked
        /// changes nothing.
        /// </summary>
        [Fact]
        public void AllocationWithoutStockOrLinesAndClosingAnAllocatedOrderAreRefused()
        {
            string[] md = MasterData();
            string order = InsertOrder(md, 6);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            // Without stock the result starts with " //" followed by codes with no separator
            // between them. The line stays New.
            Assert.Equal(" //F7100_0111F7100_017,", bll.BatchPreAllocate(order, new List<string> { "1" }, "tester"));
            Assert.Equal(" //F7100_0111F7100_023", bll.AutoAllocate(order, "tester"));
            Assert.Equal("New 0/0/0", Line(order));
            // An empty list of line IDs throws with a message starting with F7100_010.
            Assert.StartsWith("F7100_010", Assert.ThrowsAny<Exception>(() => bll.BatchAllocate(order, new List<string>(), "tester")).Message);

            Receive(md, 10);
            DataRow inv = TestData.Sql("SELECT LOT, LPN_ID FROM wh1.INV_LOT_LOC_LPN WHERE SKU_ID = '" + md[4] + "' AND LOC = '" + md[1] + "'").Rows[0];
            // 11 exceeds the 10 on hand. ManualAllocate returns an empty string instead of a pick
            // ID and leaves the bin unallocated.
            Assert.Equal("", bll.ManualAllocate(new List<PickDetailInfo> { new PickDetailInfo { OrderID = order, OrderLineID = 1, OwnerID = md[0], SkuID = md[4], Lot = inv["LOT"].ToString(), Loc = md[1],
                LpnID = inv["LPN_ID"].ToString(), PackID = md[3], UomID = "EA", Qty = 11, UpdatedBy = "tester" } }));
            Assert.Equal("10/0/0", Stock(md, md[1]));
            string cases = TestData.NewID("PK");
            // A pack with a case of 12 eaches lets the next request ask for one case.
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = cases, PackUom1 = "EA", Qty = 1, PackUom3 = "CS", CaseCnt = 12, CreatedBy = "tester" });
            // One CS is 1 × 12 = 12 eaches, again more than 10, so nothing is allocated.
            Assert.Equal("", bll.ManualAllocate(new List<PickDetailInfo> { new PickDetailInfo { OrderID = order, OrderLineID = 1, OwnerID = md[0], SkuID = md[4], Lot = inv["LOT"].ToString(), Loc = md[1],
                LpnID = inv["LPN_ID"].ToString(), PackID = cases, UomID = "CS", Qty = 1, UpdatedBy = "tester" } }));
            Assert.Equal("10/0/0", Stock(md, md[1]));

            bll.AutoAllocate(order, "tester");
            // Closing an order that has allocated quantity throws with a message containing the
            // text shown, and the status stays Allocated.
            Assert.Contains("已有分配数量", Assert.ThrowsAny<Exception>(() => bll.ClosedByOrderID(new List<string> { order })).Message);
            Assert.Equal("Allocated", new OrdersBLL(TestData.Pub()).GetOrdersInfoByID(order).Status);
            // The picks are allocated but not picked, so RevertPicked returns an empty string and
            // the line stays Allocated 6/0/0.
            Assert.Equal("", bll.RevertPicked(Picks(order), "tester"));
            Assert.Equal("Allocated 6/0/0", Line(order));
        }

        /// <summary>
        /// Builds a New sales order line of the given quantity in eaches for the MasterData owner,
        /// SKU and pack.
        /// </summary>
        private static SalesOrderDetailInfo SalesLine(string[] md, int line, decimal qty)
        {
            return new SalesOrderDetailInfo { LineID = line, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OriginalQty = qty, Status = "New", CreatedBy = "tester" };
        }

        /// <summary>
        /// Maintains a sales order and its lines, converts it to a shipping order, cancels it and
        /// deletes it. The shipping order is found through REFERENCE_NUM, which holds the sales
        /// order ID.
        /// </summary>
        [Fact]
        public void SalesOrderIsMaintainedConvertedToAShippingOrderAndCancelled()
        {
            string[] md = MasterData();
            SalesOrderBLL bll = new SalesOrderBLL(TestData.Pub());
            string id = bll.InsertSalesOrderInfo(new SalesOrderInfo { OwnerID = md[0], Type = "Normal", Status = "New", IsActive = "Y", CreatedBy = "tester", UpdatedBy = "tester",
                SalesOrderDetailInfos = new List<SalesOrderDetailInfo> { SalesLine(md, 1, 4) } });
            SalesOrderInfo read = bll.GetSalesOrderInfoByID(id);
            Assert.Equal(4m, Assert.Single(read.SalesOrderDetailInfos).OriginalQty);
            read.Remark = "call first";
            read.UpdatedBy = "tester";
            Assert.Equal(id, bll.UpdateSalesOrderInfo(read));
            // Query entity filters are SQL fragments; exactly one row matches this ID in status
            // New.
            Assert.Single(bll.GetSalesOrderByQueryEntity(new SalesOrderQueryEntity { OrderID = "= '" + id + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);

            SalesOrderDetailBLL detailBLL = new SalesOrderDetailBLL(TestData.Pub());
            SalesOrderDetailInfo line = SalesLine(md, 2, 3);
            line.OrderID = id;
            detailBLL.InsertSalesOrderDetail(line);
            line = detailBLL.GetSalesOrderDetailByID(id, "2");
            line.OriginalQty = 5;
            line.UpdatedBy = "tester";
            detailBLL.UpdateSalesOrderDetail(line);
            Assert.Equal(5m, detailBLL.GetSalesOrderDetailByID(id, "2").OriginalQty);
            detailBLL.DeleteSalesOrderDetail(id, new List<string> { "2" });
            Assert.Null(detailBLL.GetSalesOrderDetailByID(id, "2"));

            // The result is the new shipping order ID followed by fixed text.
            string converted = bll.ConvertSalesOrder2ShippingOrder(new List<string> { id });
            DataTable orders = TestData.Sql("SELECT O.ORDER_ID, O.TYPE, OD.ORIGINAL_QTY FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.REFERENCE_NUM = '" + id + "'");
            Assert.Equal(orders.Rows[0]["ORDER_ID"] + "提交成功", converted);
            Assert.Equal("Online", orders.Rows[0]["TYPE"]);
            Assert.Equal(4m, Convert.ToDecimal(((DataRow)Assert.Single(orders.Rows))["ORIGINAL_QTY"]));
            // Conversion moves the sales order to Scheduled.
            Assert.Equal("Scheduled", bll.GetSalesOrderInfoByID(id).Status);

            Assert.Equal(id, bll.SalesOrderCancel(id));
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.ORDERS WHERE REFERENCE_NUM = '" + id + "'").Rows);
            Assert.Equal("Cancelled|Cancelled", bll.GetSalesOrderInfoByID(id).Status + "|" + detailBLL.GetSalesOrderDetailByID(id, "1").Status);

            bll.DeleteSalesOrderInfo(new List<string> { id });
            Assert.Null(bll.GetSalesOrderInfoByID(id));
        }

        /// <summary>
        /// Runs the TJ and TT variants of insert, online update and conversion on sales orders
        /// against received stock with a rotation rule. The TJ order's updated quantity, 5, reaches
        /// the shipping order. The TT line's Udf1 shows up in the shipping line's LOT_ATTR09.
        /// </summary>
        [Fact]
        public void TJAndTTSalesOrdersAreMaintainedAndConvertedFromStock()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string rule = TestData.NewID("RR");
            new RotationRuleBLL(TestData.Pub()).Insert(new RotationRuleInfo { RotationRuleID = rule, IsActive = "Y", CreatedBy = "tester", RotationRuleDetailInfo = new List<RotationRuleDetailInfo> {
                new RotationRuleDetailInfo { RotationRuleID = rule, LineID = 1, LotAttributes = "RECEIPT_DATE", Rotation = "ASC", IsActive = "Y" } } });
            TestData.Exec("UPDATE wh1.SKU SET ROTATION_RULE_ID = '" + rule + "' WHERE SKU_ID = '" + md[4] + "'");
            SalesOrderBLL bll = new SalesOrderBLL(TestData.Pub());
            // Each call builds a new sales order object with one line of 4, so TJ and TT start
            // from separate instances.
            Func<SalesOrderInfo> order = () => new SalesOrderInfo { OwnerID = md[0], Type = "Normal", Status = "New", IsActive = "Y", CreatedBy = "tester", UpdatedBy = "tester",
                SalesOrderDetailInfos = new List<SalesOrderDetailInfo> { SalesLine(md, 1, 4) } };
            // Reads "owner type quantity" for each shipping order line that references the sales
            // order; the ::INT cast drops decimals from the quantity.
            Func<string, string> shipped = id => string.Join("|", Array.ConvertAll(TestData.Sql("SELECT O.OWNER_ID || ' ' || O.TYPE || ' ' || OD.ORIGINAL_QTY::INT FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.REFERENCE_NUM = '" + id + "'").Select(), r => r[0].ToString()));

            string tj = bll.TJInsertSalesOrderInfo(order());
            SalesOrderInfo read = bll.GetSalesOrderInfoByID(tj);
            // SalesLine sets UomID "EA", and the TJ insert keeps it.
            Assert.Equal("EA", Assert.Single(read.SalesOrderDetailInfos).UomID);
            read.SalesOrderDetailInfos[0].OriginalQty = 5;
            read.UpdatedBy = "tester";
            // Only the line quantity changes, from 4 to 5, and the TJ online update saves it.
            Assert.Equal(tj, bll.TJUpdateOnLineSO(read));
            Assert.Equal(5m, bll.GetSalesOrderInfoByID(tj).SalesOrderDetailInfos[0].OriginalQty);
            Assert.EndsWith("提交成功", bll.TJConvertSalesOrder2ShippingOrder(new List<string> { tj }));
            // The shipping order made from the TJ order is of type Online with the updated 5.
            Assert.Equal(md[0] + " Online 5", shipped(tj));
            Assert.Equal("Scheduled", bll.GetSalesOrderInfoByID(tj).Status);

            SalesOrderInfo ttOrder = order();
            // Udf1 "ok" on the TT line is expected to reach the shipping line's LOT_ATTR09 as
            // "OK".
            ttOrder.SalesOrderDetailInfos[0].Udf1 = "ok";
            string tt = bll.TTInsertSalesOrderInfo(ttOrder);
            read = bll.GetSalesOrderInfoByID(tt);
            read.Remark = "TT";
            read.UpdatedBy = "tester";
            Assert.Equal(tt, bll.TTUpdateOnLineSO(read));
            Assert.EndsWith("提交成功", bll.TTConvertSalesOrder2ShippingOrder(new List<string> { tt }));
            // The TT order keeps its original 4; only the remark was updated.
            Assert.Equal(md[0] + " Online 4", shipped(tt));
            Assert.Equal("OK", TestData.Sql("SELECT OD.LOT_ATTR09 FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.REFERENCE_NUM = '" + tt + "'").Rows[0][0]);
        }

        /// <summary>
        /// Imports a sales order from a sheet of rows: a preview builds it without saving, the
        /// import saves it, and an online update changes a line. A row with an unknown SKU turns
        /// the import result into an error string.
        /// </summary>
        [Fact]
        public void SalesOrdersAreImportedFromASheetAndUpdatedOnline()
        {
            string[] md = MasterData();
            DataSet ds = new DataSet();
            // The sheet is the first table of the DataSet, with columns Owner, Consignee, Sku, Qty
            // and Remark.
            DataTable sheet = ds.Tables.Add();
            foreach (string c in new[] { "Owner", "Consignee", "Sku", "Qty", "Remark" })
            {
                sheet.Columns.Add(c);
            }
            sheet.Rows.Add(md[0], "", md[4], "4", "first");
            sheet.Rows.Add(md[0], "", md[4], "2", "second");
            // UOM EA is created only when missing, so several tests can share one database.
            if (TestData.Sql("SELECT 1 FROM wh1.UOM WHERE UOM_ID = 'EA'").Rows.Count == 0)
            {
                new UomBLL(TestData.Pub()).Insert(new UomInfo { UomID = "EA", UomDescr = "Each", CreatedBy = "tester" });
            }
            SalesOrderBLL bll = new SalesOrderBLL(TestData.Pub());
            // GetImportByDataSet returns the order it would build; lines are numbered 10 and 20,
            // one per sheet row.
            SalesOrderInfo preview = bll.GetImportByDataSet(ds);
            Assert.Equal("10:4|20:2", string.Join("|", preview.SalesOrderDetailInfos.ConvertAll(l => l.LineID + ":" + l.OriginalQty.ToString("0"))));
            // The preview is not stored: its OrderID cannot be read back.
            Assert.Null(bll.GetSalesOrderInfoByID(preview.OrderID));

            string id = bll.ImportByDataSet(ds);
            SalesOrderInfo read = bll.GetSalesOrderInfoByID(id);
            // Each line keeps the Remark of its own row, in sheet order.
            Assert.Equal("first|second", string.Join("|", read.SalesOrderDetailInfos.ConvertAll(l => l.Remark)));
            read.SalesOrderDetailInfos[1].OriginalQty = 3;
            read.UpdatedBy = "tester";
            Assert.Equal(id, bll.UpdateOnLineSO(read));
            Assert.Equal(3m, bll.GetSalesOrderInfoByID(id).SalesOrderDetailInfos[1].OriginalQty);

            // The SKU cell of the second row is replaced with an unknown ID; the import reports
            // this in a returned string starting with "Error:" instead of throwing.
            sheet.Rows[1][2] = "NONE";
            Assert.StartsWith("Error:", bll.ImportByDataSet(ds));
        }

        /// <summary>
        /// Creates a cross-dock order and allocates it from a receipt. Shipping a cross-dock pick
        /// takes stock straight from the bin. An order of two lines with one shipped becomes
        /// PartShipped.
        /// </summary>
        [Fact]
        public void CrossDockOrderIsAllocatedFromItsReceiptAndShipped()
        {
            string[] md = MasterData();
            string receipt = Receive(md, 10);
            string id = TestData.NewID("X");
            XordersBLL bll = new XordersBLL(TestData.Pub());
            // InsertXorders returns the given OrderID.
            Assert.Equal(id, bll.InsertXorders(new XordersInfo { OrderID = id, OwnerID = md[0], XOrderDetailInfos = new List<XorderDetailInfo> {
                new XorderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], OriginalQty = 4, Status = "New" } } }));
            // Here the filter fragment begins with a space before "=".
            Assert.Single(bll.GetXordersByQueryEntity(new XordersQueryEntity { OrderID = " = '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(4m, Assert.Single(bll.GetXordersInfoByID(id).XOrderDetailInfos).OriginalQty);

            // This BLL is built with TestData.WH, while every other BLL in this class gets
            // TestData.Pub().
            XorderDetailBLL detailBLL = new XorderDetailBLL(TestData.WH);
            // XorderAllocate takes the receipt, the order and line IDs, and returns the allocated
            // line IDs each followed by a comma. 4 of the receipt's 10 are allocated in the bin.
            Assert.Equal("1,", detailBLL.XorderAllocate(receipt, id, new List<string> { "1" }));
            Assert.Equal("Allocated", detailBLL.GetXorderDetailInfoByID(id, "1").Status);
            Assert.Equal("10/4/0", Stock(md, md[1]));
            XpickDetailInfo pick = Assert.Single(bll.GetXordersInfoByID(id).XpickDetailInfos);

            // Shipping the cross-dock pick takes 4 from the bin, leaving 10 − 4 = 6 with nothing
            // allocated; no dock is involved.
            detailBLL.XPickDetailShipping(new List<string> { pick.PickDetailID });
            Assert.Equal("Shipped", detailBLL.GetXorderDetailInfoByID(id, "1").Status);
            Assert.Equal("6/0/0", Stock(md, md[1]));
            string two = TestData.NewID("X");
            bll.InsertXorders(new XordersInfo { OrderID = two, OwnerID = md[0], XOrderDetailInfos = new List<XorderDetailInfo> {
                new XorderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], OriginalQty = 1, Status = "New" }, new XorderDetailInfo { LineID = 2, OwnerID = md[0], SkuID = md[4], OriginalQty = 1, Status = "New" } } });
            // Both one-unit lines are allocated from the same receipt.
            Assert.Equal("1,2,", detailBLL.XorderAllocate(receipt, two, new List<string> { "1", "2" }));
            // Shipping only the first line's pick returns "1", and the order becomes PartShipped.
            Assert.Equal("1", detailBLL.XPickDetailShipping(new List<string> { bll.GetXordersInfoByID(two).XpickDetailInfos[0].PickDetailID }));
            Assert.Equal("PartShipped", bll.GetXordersInfoByID(two).Status);

            bll.DeleteXorders(new List<string> { id });
            Assert.Null(bll.GetXordersInfoByID(id));
        }

        /// <summary>
        /// Packs an order line into a shipment container and refuses a repeated container or an
        /// unknown type. It updates the quantity, nests the container under a parent and clears it,
        /// and a quantity of 0 removes it.
        /// </summary>
        [Fact]
        public void ShipmentContainersArePackedUpdatedEmptiedAndRefusedTwiceOrOfAnUnknownType()
        {
            string[] md = MasterData();
            string order = InsertOrder(md, 6), box = TestData.NewID("BOX"), type = TestData.NewID("CT");
            // The carton type must exist; inserts naming another type are refused.
            new CartonBLL(TestData.Pub()).Insert(new CartonInfo { CartonType = type, CreatedBy = "tester" });
            // Every container built by this lambda shares the same container ID, type and order
            // line, and differs only in quantity.
            Func<decimal, ShipmentContainerInfo> packed = qty => new ShipmentContainerInfo { ContainerID = box, ContainerType = type, OrderID = order, OrderLineID = 1, OwnerID = md[0], SkuID = md[4], Qty = qty, IsActive = "Y", CreatedBy = "tester" };
            ShipmentContainerBLL bll = new ShipmentContainerBLL(TestData.Pub());
            // InsertShipmentContainer returns the container IDs, each followed by a comma.
            Assert.Equal(box + ",", bll.InsertShipmentContainer(new List<ShipmentContainerInfo> { packed(2) }));
            // Inserting the same container ID again throws with a message starting with F7600_002
            // and the container ID.
            Assert.StartsWith("F7600_002: " + box, Assert.ThrowsAny<Exception>(() => bll.InsertShipmentContainer(new List<ShipmentContainerInfo> { packed(1) })).Message);
            ShipmentContainerInfo unknown = packed(1);
            unknown.ContainerType = "NONE";
            // An unknown container type throws with a message starting with F7600_001 and the
            // type.
            Assert.StartsWith("F7600_001: NONE", Assert.ThrowsAny<Exception>(() => bll.InsertShipmentContainer(new List<ShipmentContainerInfo> { unknown })).Message);

            // Updating the same container sets its quantity to 3 instead of adding.
            Assert.Equal(box, bll.UpdateShipmentContainer(new List<ShipmentContainerInfo> { packed(3) }));
            Assert.Equal(3m, Assert.Single(bll.GetShipmentContainerByOrderID(order)).Qty);
            OutboundMgtBLL mgt = new OutboundMgtBLL(TestData.Pub());
            Func<object> parent = () => TestData.Sql("SELECT PARENT_CONTAINER_ID FROM wh1.SHIPMENT_CONTAINER WHERE CONTAINER_ID = '" + box + "'").Rows[0][0];
            // EncaseNesting with a parent ID stores it as PARENT_CONTAINER_ID and returns a
            // message naming the container.
            Assert.Equal("容器" + box + "嵌套成功！", mgt.EncaseNesting(box, "PALLET"));
            Assert.Equal("PALLET", parent());
            Assert.Equal("容器" + box + "清除成功！", mgt.EncaseNesting(box, ""));
            // An empty parent clears it. ToString turns either DBNull or an empty string into "",
            // so both pass.
            Assert.Equal("", parent().ToString());
            // Updating to quantity 0 leaves no container for the order.
            Assert.Equal(box, bll.UpdateShipmentContainer(new List<ShipmentContainerInfo> { packed(0) }));
            Assert.Empty(bll.GetShipmentContainerByOrderID(order));
        }

        /// <summary>
        /// Inserts, reads, updates, queries and deletes a wave, and checks how a status is
        /// converted and how a wave status is derived from its lines.
        /// </summary>
        [Fact]
        public void WavesAreInsertedQueriedUpdatedAndDeleted()
        {
            WaveBLL bll = new WaveBLL(TestData.Pub());
            string id = TestData.NewID("W");
            Assert.Equal(id, bll.InsertWave(new WaveInfo { WaveID = id, Descr = "Morning", Status = "New", CreatedBy = "tester" }));
            Assert.Equal("Morning", bll.GetWaveByID(id).Descr);

            WaveInfo wave = bll.GetWaveByID(id);
            wave.Descr = "Evening";
            Assert.Equal(id, bll.UpdateWave(wave));
            // Query entity fields are SQL fragments, here an exact ID and a LIKE on the
            // description.
            DataSet found = bll.GetWaveByQueryList(new WaveQueryEntity { WaveID = "= '" + id + "'", Descr = "LIKE 'Even%'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);
            Assert.Single(bll.GetAllWaveInfo().Tables[0].Select("WAVE_ID = '" + id + "'"));
            // WaveStatusConvert maps "Picked" to "70", and a wave whose only line is Picked gets
            // status Picked.
            Assert.Equal("70|Picked", bll.WaveStatusConvert("Picked") + "|" + bll.GetWaveStatus(new List<WaveDetailInfo> { new WaveDetailInfo { ProcessStatus = "Picked" } }));

            bll.DeleteWave(new List<string> { id });
            Assert.Null(bll.GetWaveByID(id));
        }

        /// <summary>
        /// A single order on a wave is allocated, picked as a batch, reviewed, shipped as a batch
        /// and closed as a batch. Wave and order status are checked at each step.
        /// </summary>
        [Fact]
        public void AWaveIsPickedReviewedShippedAndClosedAsABatch()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 6), wave = TestData.NewID("W");
            WaveBLL bll = new WaveBLL(TestData.Pub());
            bll.InsertWave(new WaveInfo { WaveID = wave, Status = "New", CreatedBy = "tester" });
            new WaveDetailBLL(TestData.Pub()).SaveWavebyOrderSelection(new WaveDetailInfo { WaveID = wave, CreatedBy = "tester" }, new List<string> { order }, new List<string> { "New" });
            // The wave's order IDs come back wrapped in single quotes; the call also takes a Pub
            // object.
            Assert.Equal("'" + order + "'", bll.GetOrderIDsByWaveID(wave, TestData.Pub()));
            new OutboundMgtBLL(TestData.Pub()).AutoAllocate(order, "tester");
            // UpdateWaveStatusByOrderID returns the status it sets on the order's wave, and
            // reading the wave shows the same.
            Assert.Equal("Allocated|Allocated", bll.UpdateWaveStatusByOrderID(order) + "|" + bll.GetWaveByID(wave).Status);

            bll.BatchConfirmPicked(wave);
            Assert.Equal("Picked 0/6/0", Line(order));
            Assert.Equal("Picked", bll.UpdateWaveStatusByWaveID(wave));
            // GetBatchOrdersInfoAndDetailListByID with "" yields the wave's single line with
            // PickedQty 6.
            Assert.Equal(6m, Assert.Single(bll.GetBatchOrdersInfoAndDetailListByID(wave, "")).PickedQty);
            OrdersBLL orders = new OrdersBLL(TestData.Pub());
            // The review list is built from the wave ID with kind "Wave" and holds the one order.
            List<OrdersInfo> review = orders.GetShippingReviewByOrderID(wave, "Wave");
            Assert.Equal(order, Assert.Single(review).OrderID);
            // Confirming the review returns the order IDs each followed by ";", and the order
            // becomes Reviewed.
            Assert.Equal(order + ";", orders.ConfirmShippingReviewByOrderID(review));
            Assert.Equal("Reviewed", orders.GetOrdersInfoByID(order).Status);

            bll.BatchShipping(wave);
            Assert.Equal("Shipped 0/0/6", Line(order));
            // BatchClosed returns closed wave IDs each followed by a comma; both wave and order
            // become Closed.
            Assert.Equal(wave + ",", bll.BatchClosed(new List<string> { wave }));
            Assert.Equal("Closed|Closed", bll.GetWaveByID(wave).Status + "|" + orders.GetOrdersInfoByID(order).Status);
        }

        /// <summary>
        /// Releasing a count request with one tag gives one PC task. The task takes its location
        /// and quantity from the tag and its document line from the tag number. Request and tag
        /// both take the status passed to the call.
        /// </summary>
        [Fact]
        public void AReleasedCountRequestGivesACountTaskPerTag()
        {
            string request = TestData.NewID("PC");
            TestData.Exec("INSERT INTO wh1.PHYSICAL_REQUEST (PHYSICAL_REQUEST_ID, STATUS) VALUES ('" + request + "', 'New')");
            // The tag names O1, SKU1, lot L1, location A01 and LPN LP1 with a system quantity of
            // 5; no such stock is created.
            TestData.Exec("INSERT INTO wh1.PHYSICAL_TAG (PHYSICAL_REQUEST_ID, TAG_NO, OWNER_ID, SKU_ID, LOT, LOC, LPN_ID, SYS_QTY, STATUS) VALUES ('" + request + "', 1, 'O1', 'SKU1', 'L1', 'A01', 'LP1', 5, 'New')");
            // ReleasePcTasks takes request IDs, a user and the status to set, and returns the
            // created task ID.
            string task = new OutboundMgtBLL(TestData.Pub()).ReleasePcTasks(new List<string> { request }, "tester", "CReleased");
            DataRow row = TestData.Sql("SELECT T.TASK_DETAIL_ID, T.TASK_TYPE, T.FROM_LOC, T.QTY::INT, T.DOC_LINE_ID, R.STATUS, G.STATUS FROM wh1.TASK_DETAIL T, wh1.PHYSICAL_REQUEST R, wh1.PHYSICAL_TAG G"
                + " WHERE T.DOC_ID = R.PHYSICAL_REQUEST_ID AND G.PHYSICAL_REQUEST_ID = R.PHYSICAL_REQUEST_ID AND R.PHYSICAL_REQUEST_ID = '" + request + "'").Rows[0];
            Assert.Equal(task + "|PC|A01|5|1|CReleased|CReleased", string.Join("|", row.ItemArray));
        }

        /// <summary>
        /// Inserting a wave ID that exists throws with a message starting with F7300_001.
        /// </summary>
        [Fact]
        public void DuplicateWaveIsRefused()
        {
            WaveBLL bll = new WaveBLL(TestData.Pub());
            string id = TestData.NewID("W");
            bll.InsertWave(new WaveInfo { WaveID = id, Status = "New", CreatedBy = "tester" });
            Exception ex = Assert.ThrowsAny<Exception>(() => bll.InsertWave(new WaveInfo { WaveID = id, Status = "New", CreatedBy = "tester" }));
            Assert.StartsWith("F7300_001", ex.Message);
        }

        /// <summary>
        /// Exercises OrdersBLL on a plain SQL order of 5: query, weight totals, packing type and
        /// cancel flag, the status overloads, weight and remark updates, and deletion of header and
        /// lines.
        /// </summary>
        [Fact]
        public void OrdersAreQueriedWeighedAndMaintained()
        {
            OrdersBLL bll = new OrdersBLL(TestData.Pub());
            string id = NewOrder(5);

            DataSet found = bll.GetOrdersByQueryEntity(new OrdersQueryEntity { OrderID = "= '" + id + "'", OwnerID = "= 'O1'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);

            OrdersInfo weight = bll.GetShippingWeightByOrderID(id);
            // Totals come from the single line: ORIGINAL_QTY 5 and GROSS_WGT 4 as NewOrder wrote
            // them.
            Assert.Equal(5m, weight.TotalOriginalQTY);
            Assert.Equal(4m, weight.TotalGrossWgt);

            bll.UpdateOrdersPackingType(new List<string> { id }, "BOX");
            bll.UpdateOrdersIsCancel(id, "Y");
            DataRow row = TestData.Sql("SELECT PACKING_TYPE, IS_CANCEL FROM wh1.ORDERS WHERE ORDER_ID = '" + id + "'").Rows[0];
            Assert.Equal("BOX|Y", row["PACKING_TYPE"] + "|" + row["IS_CANCEL"]);

            // This overload takes an OrderDetailQueryEntity and returns the order with its lines
            // and totals.
            OrdersInfo read = bll.GetOrdersInfoByQueryEntity(new OrderDetailQueryEntity { OrderID = id });
            Assert.Equal("5|1", read.TotalOriginalQTY.ToString("0") + "|" + read.OrderDetailInfos.Count);
            // The first two overloads read the stored status. The list overload derives it from
            // the lines passed, here a single Picked line.
            Assert.Equal("New|New|Picked", bll.GetOrderStatus(id, "wh1.", TestData.Pub()) + "|" + bll.GetOrderStatus(null, null, id, "wh1.", TestData.Pub()) + "|" + bll.GetOrderStatus(new List<OrderDetailInfo> { new OrderDetailInfo { Status = "Picked" } }));
            weight.TotalGrossWgt = 9;
            // UpdateOrdersByShippingWeight writes TotalGrossWgt to the header's TOTAL_GROSS_WGT.
            Assert.Equal(id, bll.UpdateOrdersByShippingWeight(weight));
            Assert.Equal(9m, TestData.Sql("SELECT TOTAL_GROSS_WGT FROM wh1.ORDERS WHERE ORDER_ID = '" + id + "'").Rows[0][0]);
            read.Remark = "fragile";
            read.UpdatedBy = "tester";
            Assert.Equal(id, bll.UpdateOrdres(read));
            Assert.Equal("fragile", TestData.Sql("SELECT REMARK FROM wh1.ORDERS WHERE ORDER_ID = '" + id + "'").Rows[0][0]);
            Assert.Equal(id, bll.DeleteOrders(new List<string> { id }));
            // The UNION ALL checks header and lines in one query; deleting the order removes both.
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.ORDERS WHERE ORDER_ID = '" + id + "' UNION ALL SELECT 1 FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + id + "'").Rows);
        }

        /// <summary>
        /// The status update stamps an operating time, and a query bounded to that day finds the
        /// order.
        /// </summary>
        [Fact]
        public void TrackedOrderIsFoundByItsOperatingDate()
        {
            OrdersBLL bll = new OrdersBLL(TestData.Pub());
            string id = NewOrder(1);
            Assert.Equal(id + "/", bll.UpdateOrderStatusByOrderID(new List<string> { id }, "Delivery", "driver", new DateTime(2021, 3, 4, 10, 0, 0), "", "", null, null));
            // The fragment uses the @OperatingDate@ token in place of a column, bounding from the
            // day of the time passed above up to, but not including, the next day.
            OrdersQueryEntity query = new OrdersQueryEntity { OrderID = "= '" + id + "'", OperatingDate = "@OperatingDate@ >= '2021-03-04' AND @OperatingDate@ < '2021-03-05'", IsGetAll = true };
            Assert.Single(bll.GetOrdersByQueryEntity(query).Tables[0].Rows);
        }

        /// <summary>
        /// The pick is written with plain SQL and EXTERN_ORDER_ID is set only on the order line.
        /// The query filter on ExternOrderID therefore has to reach ORDER_DETAIL to find the pick.
        /// </summary>
        [Fact]
        public void PickDetailsAreQueriedWithTheirOrderLine()
        {
            string order = NewOrder(2);
            string pick = TestData.NewID("P");
            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, LOT, LOC, STATUS, QTY) VALUES ('" + pick + "', '" + order + "', 1, 'O1', 'SKU1', 'L1', 'A01', 'New', 2)");
            TestData.Exec("UPDATE wh1.ORDER_DETAIL SET EXTERN_ORDER_ID = 'R-" + order + "' WHERE ORDER_ID = '" + order + "'");

            DataSet found = new PickDetailBLL(TestData.Pub()).GetPickDetailInfoByQueryEntity(
                new PickDetailQueryEntity { OrderID = "= '" + order + "'", Status = "= 'New'", ExternOrderID = "= 'R-" + order + "'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);
            Assert.Equal(pick, found.Tables[0].Rows[0]["PICK_DETAIL_ID"]);
        }

        /// <summary>
        /// The SKU received (10), an order of 6 for it allocated and picked to the dock; returns the order.
        /// </summary>
        private static string PickedOrder(string[] md)
        {
            // Leaves the bin at 4/0/0 and the dock at 6/0/6, with one pick on the order.
            Receive(md, 10);
            string order = InsertOrder(md, 6);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            bll.AutoAllocate(order, "tester");
            bll.ConfirmPicked(Picks(order), null, "tester");
            return order;
        }

        /// <summary>
        /// RevertPickedAllocated undoes picking and allocation at once. Then, with
        /// ShipmentReversalToPU set to Y, cancelling a shipment only goes back to Picked, with the
        /// goods still on the dock.
        /// </summary>
        [Fact]
        public void PicksAreRevertedToTheOrderAndAShipmentIsReversedToPickingWhenTheSettingSaysSo()
        {
            string[] md = MasterData();
            string order = PickedOrder(md);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            List<string> picks = Picks(order);
            // The pick ID comes back, the pick rows are deleted, the order is New again and all 10
            // are back in the bin, unallocated.
            Assert.Equal(picks[0], bll.RevertPickedAllocated(picks));
            Assert.Equal("New 0/0/0", Line(order));
            Assert.Equal("10/0/0|0/0/0", Stock(md, md[1]) + "|" + Stock(md, md[2]));
            Assert.Empty(Picks(order));

            bll.AutoAllocate(order, "tester");
            picks = Picks(order);
            bll.ConfirmPicked(picks, null, "tester");
            // The ship date is passed as an empty string here.
            bll.ShippedByOrderID(new List<string> { order }, "", "tester");
            TestData.Exec("INSERT INTO wh1.SYS_SETTING (SYS_SETTING_ID, VALUE, VALUE_DEFAULT) VALUES ('ShipmentReversalToPU', 'Y', 'N')");
            try
            {
                // The setting row exists only while CancelShipping runs and is deleted in finally.
                Assert.Equal(picks[0] + ";", bll.CancelShipping(picks));
            }
            finally
            {
                TestData.Exec("DELETE FROM wh1.SYS_SETTING WHERE SYS_SETTING_ID = 'ShipmentReversalToPU'");
            }
            Assert.Equal("Picked 0/6/0", Line(order));
            // With the setting, the shipped 6 return to the dock as picked and the bin keeps its
            // 4. The pick itself is Picked again.
            Assert.Equal("4/0/0|6/0/6", Stock(md, md[1]) + "|" + Stock(md, md[2]));
            Assert.Equal("Picked", TestData.Sql("SELECT STATUS FROM wh1.PICK_DETAIL WHERE PICK_DETAIL_ID = '" + picks[0] + "'").Rows[0][0]);
        }

        /// <summary>
        /// Ships a picked order, moves its actual ship date through three overloads, then undoes
        /// the shipment in each of the ways shown: to Picked, by order line, by order and to New.
        /// Each undo is checked by line status and where stock sits.
        /// </summary>
        [Fact]
        public void ShipDatesAreMovedAndShipmentsCancelledToPickingByLineByOrderAndToNew()
        {
            string[] md = MasterData();
            string order = PickedOrder(md);
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            List<string> picks = Picks(order), one = new List<string> { "1" };
            // Reads the month-day of the actual ship date on header and line; each update is
            // expected to set both to the same day.
            Func<string> dates = () => string.Join("|", Array.ConvertAll(TestData.Sql("SELECT TO_CHAR(O.ACTUAL_SHIP_DATE, 'MM-DD'), TO_CHAR(OD.ACTUAL_SHIP_DATE, 'MM-DD') FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.ORDER_ID = '" + order + "'").Rows[0].ItemArray, v => v.ToString()));
            // Each call allocates and picks the order again and returns its new pick IDs; earlier
            // IDs no longer exist after a cancel to New.
            Func<List<string>> ship = () => { bll.AutoAllocate(order, "tester"); bll.ConfirmPicked(Picks(order), null, "tester"); return Picks(order); };
            // ConfirmShipped ships by pick IDs, with an empty ship date.
            Assert.NotEmpty(bll.ConfirmShipped(picks, "", "tester"));
            Assert.Equal("Shipped 0/0/6", Line(order));
            // By order: the result is the order ID.
            Assert.Equal(order, bll.UpateActualShipDateByOrderID(order, "2026-01-02"));
            Assert.Equal("01-02|01-02", dates());
            // By order lines: the result is the line IDs.
            Assert.Equal("1", bll.UpateActualShipDateByOrderID(order, one, "2026-01-03"));
            Assert.Equal("01-03|01-03", dates());
            // By pick details with order and line lists: the result is the pick IDs, each followed
            // by a comma.
            Assert.Equal(picks[0] + ",", bll.UpateActualShipDateByPickDetailID(picks, new List<string> { order }, one, "2026-01-04"));
            Assert.Equal("01-04|01-04", dates());

            // Back to Picked: the 6 stay on the dock as picked stock, and the same pick IDs can be
            // shipped again below.
            Assert.Equal(picks[0] + ";", bll.CancelShippingToPicking(picks));
            Assert.Equal("Picked 0/6/0|6/0/6", Line(order) + "|" + Stock(md, md[2]));
            bll.ConfirmShipped(picks, "", "tester");
            // Cancelling by order and line goes back to New with the 10 returned to the bin.
            Assert.Equal(picks[0] + ";", bll.CancelShippingByOrderIDOrderLineID(order, one));
            Assert.Equal("New 0/0/0|10/0/0", Line(order) + "|" + Stock(md, md[1]));
            bll.ConfirmShipped(ship(), "", "tester");
            // Cancelling by order returns an empty string, yet the line and bin are back to New
            // 0/0/0 and 10/0/0.
            Assert.Equal("", bll.CancelShippingByOrderID(new List<string> { order }));
            Assert.Equal("New 0/0/0|10/0/0", Line(order) + "|" + Stock(md, md[1]));
            picks = ship();
            bll.ConfirmShipped(picks, "", "tester");
            // Cancelling to New by pick IDs returns them with ";" and also leaves the order New
            // and the bin full.
            Assert.Equal(picks[0] + ";", bll.CancelShippingToOrderNew(picks));
            Assert.Equal("New 0/0/0|10/0/0", Line(order) + "|" + Stock(md, md[1]));
        }

        /// <summary>
        /// A picked order shows an unprinted pick. It gets a carrier from a distribution range
        /// matching its province and city, and line UDFs are set. Cancelling by shipping weight
        /// takes it back to Allocated with the goods back in the bin.
        /// </summary>
        [Fact]
        public void APickedOrderGetsItsCarrierAndLineUdfsAndIsWeighedOutBackToAllocated()
        {
            string[] md = MasterData();
            string order = PickedOrder(md), city = TestData.NewID("CITY"), carrier = TestData.NewID("CA");
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            string pick = Assert.Single(Picks(order));
            Assert.Equal(pick, Assert.Single(bll.GetUnPrintShippingPickDetailIDByOrderID(order)));

            // The order's province and city must match the DISTRIBUTION_RANGE row below, whose
            // ALTERNATE_CARRIER_ID is expected to become the order's CARRIER_ID.
            TestData.Exec("UPDATE wh1.ORDERS SET C_PROV = 'P', C_CITY = '" + city + "', C_COUNTIES = 'C' WHERE ORDER_ID = '" + order + "'");
            TestData.Exec("INSERT INTO wh1.DISTRIBUTION_RANGE (PROVINCE, CITY, ALTERNATE_CARRIER_ID) VALUES ('P', '" + city + "', '" + carrier + "')");
            Assert.Equal(order + ",", bll.ShippingCarriersAssigned(new List<string> { order }));
            Assert.Equal(carrier, TestData.Sql("SELECT CARRIER_ID FROM wh1.ORDERS WHERE ORDER_ID = '" + order + "'").Rows[0][0]);

            // Only Udf1 and Udf10 are given. The result lists the updated line IDs, each followed
            // by a comma.
            Assert.Equal("1,", bll.UpdateShippUDFByOrderID(new List<OrderDetailInfo> { new OrderDetailInfo { OrderID = order, LineID = 1, Udf1 = "gift", Udf10 = "wrap" } }));
            Assert.Equal("gift|wrap", string.Join("|", TestData.Sql("SELECT UDF1, UDF10 FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "'").Rows[0].ItemArray));

            Assert.Equal(pick + ",", bll.ShippingWeightCancelOrder(new List<string> { order }));
            // The 6 leave the dock and return to the bin as allocated stock (10/6/0). The line is
            // Allocated and the pick back to New.
            Assert.Equal("Allocated 6/0/0|10/6/0|0/0/0", Line(order) + "|" + Stock(md, md[1]) + "|" + Stock(md, md[2]));
            Assert.Equal("New", TestData.Sql("SELECT STATUS FROM wh1.PICK_DETAIL WHERE PICK_DETAIL_ID = '" + pick + "'").Rows[0][0]);
        }

        /// <summary>
        /// Runs each named action on the orders of a wave: preallocate, revert, allocate, revert
        /// and release. Once picks are released, reverting allocation changes nothing.
        /// </summary>
        [Fact]
        public void AWavesOrdersAreAllocatedRevertedAndReleasedAsABatch()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string order = InsertOrder(md, 6), wave = TestData.NewID("W");
            new WaveBLL(TestData.Pub()).InsertWave(new WaveInfo { WaveID = wave, Status = "New", CreatedBy = "tester" });
            new WaveDetailBLL(TestData.Pub()).SaveWavebyOrderSelection(new WaveDetailInfo { WaveID = wave, CreatedBy = "tester" }, new List<string> { order }, new List<string> { "New" });
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            // The action name chooses the operation, and the result lists the orders it applied
            // to.
            Assert.Equal(order, bll.BatchOrderActions(wave, "PreAllocation", "tester"));
            Assert.Equal("Pre-Allocated 6 1", Pre(order));
            Assert.Equal(order, bll.BatchOrderActions(wave, "RevertPreAllocation", "tester"));
            Assert.Equal("New 0 0", Pre(order));
            Assert.Equal(order, bll.BatchOrderActions(wave, "Allocation", "tester"));
            Assert.Equal("Allocated 6/0/0|10/6/0", Line(order) + "|" + Stock(md, md[1]));
            Assert.Equal(order, bll.BatchOrderActions(wave, "RevertAllocation", "tester"));
            Assert.Equal("New 0/0/0|10/0/0", Line(order) + "|" + Stock(md, md[1]));
            bll.BatchOrderActions(wave, "Allocation", "tester");
            Assert.Equal(order, bll.BatchOrderActions(wave, "ReleaseTasks", "tester"));
            Assert.Equal("Released", TestData.Sql("SELECT STATUS FROM wh1.PICK_DETAIL WHERE ORDER_ID = '" + order + "'").Rows[0][0]);
            // With released picks the revert returns an empty string and the line stays Allocated
            // 6/0/0.
            Assert.Equal("", bll.BatchOrderActions(wave, "RevertAllocation", "tester"));
            Assert.Equal("Allocated 6/0/0", Line(order));
        }

        /// <summary>
        /// BatchOrdersActions works on a comma-joined string of order IDs. After the first order's
        /// picks are released, a revert over both orders affects only the second. waveOrderActions
        /// then works on order and line lists for a wave.
        /// </summary>
        [Fact]
        public void OrdersAndWaveLinesAreAllocatedRevertedAndReleasedByTheirActions()
        {
            string[] md = MasterData();
            Receive(md, 10);
            string first = InsertOrder(md, 6), second = InsertOrder(md, 3), wave = TestData.NewID("W");
            OutboundMgtBLL bll = new OutboundMgtBLL(TestData.Pub());
            string both = first + "," + second;
            Assert.Equal(both, bll.BatchOrdersActions(both, "PreAllocation", "tester"));
            Assert.Equal("Pre-Allocated 6 1|Pre-Allocated 3 1", Pre(first) + "|" + Pre(second));
            Assert.Equal(both, bll.BatchOrdersActions(both, "RevertPreAllocation", "tester"));
            Assert.Equal(both, bll.BatchOrdersActions(both, "Allocation", "tester"));
            // 6 + 3 = 9 of the bin's 10 are allocated.
            Assert.Equal("Allocated 6/0/0|Allocated 3/0/0|10/9/0", Line(first) + "|" + Line(second) + "|" + Stock(md, md[1]));
            Assert.Equal(first, bll.BatchOrdersActions(first, "ReleaseTasks", "tester"));
            // The first order's released picks are left alone, so only the second is reverted and
            // the bin falls back to 10/6/0.
            Assert.Equal(second, bll.BatchOrdersActions(both, "RevertAllocation", "tester"));
            Assert.Equal("Allocated 6/0/0|New 0/0/0|10/6/0", Line(first) + "|" + Line(second) + "|" + Stock(md, md[1]));

            new WaveBLL(TestData.Pub()).InsertWave(new WaveInfo { WaveID = wave, Status = "New", CreatedBy = "tester" });
            new WaveDetailBLL(TestData.Pub()).SaveWavebyOrderSelection(new WaveDetailInfo { WaveID = wave, CreatedBy = "tester" }, new List<string> { second }, new List<string> { "New" });
            List<string> orders = new List<string> { second }, lines = new List<string> { "1" };
            // For Allocation the wave call returns allocation codes and sets the wave status to
            // Allocated.
            Assert.Equal("F7100_0111,F7100_021", bll.waveOrderActions(wave, orders, lines, "Allocation", "tester"));
            Assert.Equal("Allocated 3/0/0|10/9/0", Line(second) + "|" + Stock(md, md[1]));
            Assert.Equal("Allocated", new WaveBLL(TestData.Pub()).GetWaveByID(wave).Status);
            // For RevertAllocation it returns the order IDs, each followed by a comma.
            Assert.Equal(second + ",", bll.waveOrderActions(wave, orders, lines, "RevertAllocation", "tester"));
            Assert.Equal("New 0/0/0|10/6/0", Line(second) + "|" + Stock(md, md[1]));
            bll.waveOrderActions(wave, orders, lines, "PreAllocation", "tester");
            Assert.Equal("Pre-Allocated 3 1", Pre(second));
            // For RevertPreAllocation it returns the line IDs, each followed by a comma.
            Assert.Equal("1,", bll.waveOrderActions(wave, orders, lines, "RevertPreAllocation", "tester"));
            // The orders and lines lists are parallel. The new order of 1 is not added to the
            // wave; both lines are still expected to revert, giving "1,1,".
            List<string> two = new List<string> { second, InsertOrder(md, 1) }, ones = new List<string> { "1", "1" };
            bll.waveOrderActions(wave, two, ones, "PreAllocation", "tester");
            Assert.Equal("1,1,", bll.waveOrderActions(wave, two, ones, "RevertPreAllocation", "tester"));
            bll.waveOrderActions(wave, orders, lines, "Allocation", "tester");
            // For ReleaseTasks it returns the order IDs, each followed by a comma, and the picks
            // become Released.
            Assert.Equal(second + ",", bll.waveOrderActions(wave, orders, lines, "ReleaseTasks", "tester"));
            Assert.Equal("Released", TestData.Sql("SELECT STATUS FROM wh1.PICK_DETAIL WHERE ORDER_ID = '" + second + "'").Rows[0][0]);
        }

        /// <summary>
        /// A picked order is added to a load, loaded on the RF screen by LPN at the dock and
        /// shipped by load. The load goes from Loaded to Shipped.
        /// </summary>
        [Fact]
        public void PickedGoodsAreLoadedAndTheLoadShippedOnTheRF()
        {
            string[] md = MasterData();
            // Lpn reads the bin, where 4 remain after picking 6, so a row exists; the RF lookup
            // then expects to find the pick under that LPN at the dock.
            string order = PickedOrder(md), lpn = Lpn(md);
            LoadBLL loads = new LoadBLL(TestData.Pub());
            string load = loads.InsertLoadInfo(new LoadHeaderInfo { Status = "New" });
            // The order is added to the load with "10" as the third argument.
            loads.InsertLoadDetailInfo(order, load, "10");
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            RFPickDetailInfo pick = Assert.Single(bll.GetLoadDetailListInfoByOrderIDAndLpn(order, lpn, md[2], "Y"));
            Assert.Equal("6|N", pick.Qty.ToString("0") + "|" + pick.PickMethod);
            // Before loading, looking up picks by order with "N" finds the same pick; after
            // loading it finds none.
            Assert.Equal(pick.PickDetailID, Assert.Single(bll.GetPickDetailListInfoByIDS(new List<string> { order }, "N")).PickDetailID);
            pick.LoadQty = 6;
            // LoadQty carries the quantity loaded, and the call returns "1".
            Assert.Equal("1", bll.SaveLoadDetailByPickDetails(load, new List<RFPickDetailInfo> { pick }));
            Assert.Equal("Loaded|6", loads.GetLoadByID(load).Status + "|" + Convert.ToDecimal(TestData.Sql("SELECT LOAD_QTY FROM wh1.PICK_DETAIL WHERE PICK_DETAIL_ID = '" + pick.PickDetailID + "'").Rows[0][0]).ToString("0"));
            Assert.Equal(pick.PickDetailID, TestData.Sql("SELECT PICK_DETAIL_ID FROM wh1.LOAD_PICK_DETAIL WHERE LOAD_ID = '" + load + "'").Rows[0][0]);
            Assert.Empty(bll.GetPickDetailListInfoByIDS(new List<string> { order }, "N"));
            // Loading changes neither the order line nor the dock stock.
            Assert.Equal("Picked 0/6/0|6/0/6", Line(order) + "|" + Stock(md, md[2]));

            // ShippedByLoadID returns the order, ships the 6 from the dock and sets the load to
            // Shipped.
            Assert.Equal(order, bll.ShippedByLoadID(load));
            Assert.Equal("Shipped 0/0/6|0/0/0", Line(order) + "|" + Stock(md, md[2]));
            Assert.Equal("Shipped", loads.GetLoadByID(load).Status);
        }

        /// <summary>
        /// Packs 4 of a picked 6 into a container on the RF screen, and refuses packing into that
        /// container again. Packing leaves order and stock unchanged.
        /// </summary>
        [Fact]
        public void PickedGoodsArePackedIntoAContainerOnTheRF()
        {
            string[] md = MasterData();
            string order = PickedOrder(md);
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            List<RFPickDetailInfo> picks = bll.GetPickDetailListInfoByPack(new List<string> { order });
            Assert.Equal(6m, Assert.Single(picks).Qty);
            // PickMethod "N" and Qty 4 pack part of the 6-unit pick.
            picks[0].PickMethod = "N";
            picks[0].Qty = 4;
            // An empty container ID lets the call name the container itself; it returns "01".
            Assert.Equal("01", bll.GenerateVanningDetailByPickDetails(order, "ORDER", "", picks));
            DataTable packed = TestData.Sql("SELECT D.CONTAINER_ID, D.PICK_DETAIL_ID, D.QTY FROM wh1.VANNING_DETAIL D JOIN wh1.VANNING V ON V.VANNING_ID = D.VANNING_ID WHERE V.ORDER_ID = '" + order + "' ORDER BY D.VANNIND_LINE_ID");
            // Two VANNING_DETAIL rows are expected in line order: one for container 01 with no
            // pick and quantity 0, then one for the pick with quantity 4.
            Assert.Equal("01||0,01|" + picks[0].PickDetailID + "|4", string.Join(",", Array.ConvertAll(packed.Select(), r => r[0] + "|" + r[1] + "|" + Convert.ToDecimal(r[2]).ToString("0"))));
            // Naming container 01 again throws with a message containing the text shown.
            Assert.Contains("容器已经存在", Assert.ThrowsAny<Exception>(() => bll.GenerateVanningDetailByPickDetails(order, "ORDER", "01", picks)).Message);
            Assert.Equal("Picked 0/6/0|6/0/6", Line(order) + "|" + Stock(md, md[2]));
        }
    }
}
