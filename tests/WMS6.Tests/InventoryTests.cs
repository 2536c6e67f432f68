/*
 * Exercises the warehouse inventory business layer against the database. Each test seeds stock or
 * master data, calls one or more BLL objects built on TestData.Pub(), and then reads the tables
 * back with SQL to check balances, statuses and transaction rows. The helpers share one shape:
 * NewStock writes a lot with its three balance rows, and NewMasterStock adds the zone, locations,
 * owner and SKU that the validating BLL calls look up. Qty and its two wrappers turn a
 * single-value query into a decimal. Most keys come from TestData.NewID and later queries filter
 * on them; failing calls are checked by the error code at the head of, or inside, the exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// The inventory jobs of warehouse WH1: queries, moves, adjustments, holds, counts and tasks. Stock is laid
    /// down with plain SQL (receiving is the inbound module's job): a lot with its attributes, one lot/location/LPN
    /// row and its SKU/location row, so that the three balances can be checked after each job.
    /// </summary>
    public class InventoryTests
    {
        /// <summary>
        /// Holds the five keys of one seeded stock row. A new instance draws each key from
        /// TestData.NewID with its own prefix, so helpers and tests pass one object instead of five
        /// strings.
        /// </summary>
        private sealed class Stock
        {
            public string Owner = TestData.NewID("O"), Sku = TestData.NewID("S"), Lot = TestData.NewID("L"), Loc = TestData.NewID("A"), Lpn = TestData.NewID("P");
        }

        /// <summary>
        /// Seeds qty units of one lot at one location and LPN, with no master data behind them. One
        /// batch inserts the lot attributes (LOT_ATTR01 'A1', receipt date now), the INV_LOT total,
        /// the INV_LOT_LOC_LPN row and the INV_SKU_LOC row. Each row has status OK where it has a
        /// status, and every other quantity column is zero. The three balances start equal, so a
        /// test can compare each one after a job: 20 seeded and -5 adjusted leaves 15 in all three.
        /// </summary>
        private static Stock NewStock(decimal qty)
        {
            Stock s = new Stock();
            // In the format string {0} is the lot, {1} the owner, {2} the SKU, {3} the location,
            // {4} the LPN and {5} the quantity; the four INSERTs are joined with semicolons and
            // run in one Exec call.
            TestData.Exec(string.Format("INSERT INTO wh1.LOT_ATTRIBUTE (LOT, OWNER_ID, SKU_ID, LOT_ATTR01, RECEIPT_DATE) VALUES ('{0}', '{1}', '{2}', 'A1', LOCALTIMESTAMP);"
                + "INSERT INTO wh1.INV_LOT (LOT, OWNER_ID, SKU_ID, QTY, PREALLOCATED_QTY, ALLOCATED_QTY, PICKED_QTY, ONHOLD_QTY, STATUS) VALUES ('{0}', '{1}', '{2}', {5}, 0, 0, 0, 0, 'OK');"
                + "INSERT INTO wh1.INV_LOT_LOC_LPN (LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY, PICKINPROCESS_QTY, PENDING_MOVE_IN, ARCHIVE_QTY, STATUS) VALUES ('{0}', '{3}', '{4}', '{1}', '{2}', {5}, 0, 0, 0, 0, 0, 0, 'OK');"
                + "INSERT INTO wh1.INV_SKU_LOC (OWNER_ID, SKU_ID, LOC, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY) VALUES ('{1}', '{2}', '{3}', {5}, 0, 0, 0)",
                s.Lot, s.Owner, s.Sku, s.Loc, s.Lpn, qty));
            return s;
        }

        /// <summary>
        /// Stock on master data made through their BLLs: an owner the tester may use with its SKU (rotated by receipt date), two locations.
        /// </summary>
        private static Stock NewMasterStock(decimal qty, out string to)
        {
            // Starts from the plain SQL stock and then registers the master rows around it. The
            // seeded location s.Loc becomes a Storage location, and the out parameter receives a
            // second, Piece location in the same zone; tests use it as the move, transfer or
            // replenishment target.
            Stock s = NewStock(qty);
            string zone = TestData.NewID("Z");
            to = TestData.NewID("B");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            // The seeded stock's own location is inserted as a LOCATION row, so the
            // INV_LOT_LOC_LPN row now sits at a registered location; both locations accept several
            // SKUs and lots.
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = s.Loc, ZoneID = zone, LocUsage = "Storage", IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = to, ZoneID = zone, LocUsage = "Piece", IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            // The target location also serves as the SKU's putaway location.
            NewOwnerSku(s.Owner, s.Sku, to);
            return s;
        }

        /// <returns>the SKU's pack</returns>
        private static string NewOwnerSku(string owner, string sku, string putawayLoc)
        {
            // Three fresh keys for the pack, lot template and rotation rule that the SKU points
            // at. Owner and SKU come from the caller, so the same helper serves the seeded stock
            // and the second owner of the owner-transfer test.
            string pack = TestData.NewID("PK"), lot = TestData.NewID("LT"), rr = TestData.NewID("RR");
            // The owner is inserted as a trade partner of type "1" before the SKU refers to it.
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            // Links the user 'tester', the name the BLL calls here pass as CreatedBy or UpdatedBy,
            // to the new owner in sysadm.USER_OWNER.
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            // The pack has a single unit of measure, EA, holding 1 and marked as a replenishment
            // unit, so EA quantities equal base units.
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, IsReplenishUom1 = "Y", CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // The rotation rule has one active line ordering by RECEIPT_DATE ascending.
            new RotationRuleBLL(TestData.Pub()).Insert(new RotationRuleInfo { RotationRuleID = rr, IsActive = "Y", CreatedBy = "tester", RotationRuleDetailInfo = new List<RotationRuleDetailInfo> {
                new RotationRuleDetailInfo { RotationRuleID = rr, LineID = 1, LotAttributes = "RECEIPT_DATE", Rotation = "ASC", IsActive = "Y" } } });
            // The SKU gets the fixed putaway location with CalculatePutawayLocation "NONE", plus
            // the pack, lot template and rotation rule made above.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, Descr = "Bolt", PutawayLoc = putawayLoc, CalculatePutawayLocation = "NONE", PackID = pack,
                LotTemplateID = lot, RotationRuleID = rr, IsActive = "Y", CreatedBy = "tester" });
            // NewMasterStock ignores the returned pack; the pallet test reads it back from wh1.SKU
            // instead.
            return pack;
        }

        /// <summary>
        /// Runs a query expected to yield one value and returns the first column of the first row
        /// as a decimal, or -1 when no row comes back, so a missing row is told apart from a stored
        /// zero. Convert.ToDecimal throws on DBNull, so a NULL result such as SUM over no rows
        /// fails the call instead of returning -1.
        /// </summary>
        private static decimal Qty(string sql)
        {
            DataTable t = TestData.Sql(sql);
            return t.Rows.Count == 0 ? -1 : Convert.ToDecimal(t.Rows[0][0]);
        }

        /// <summary>
        /// QTY of one INV_LOT_LOC_LPN row picked by its full key. -1 means the row does not exist;
        /// 0 means it exists and is empty, as after a whole-LPN move.
        /// </summary>
        private static decimal LotLocLpnQty(string lot, string loc, string lpn)
        {
            return Qty(string.Format("SELECT QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '{0}' AND LOC = '{1}' AND LPN_ID = '{2}'", lot, loc, lpn));
        }

        /// <summary>
        /// QTY of the INV_SKU_LOC row for the stock's owner and SKU at the given location, which
        /// may differ from the stock's own; -1 when that row doesn't exist.
        /// </summary>
        private static decimal SkuLocQty(Stock s, string loc)
        {
            return Qty(string.Format("SELECT QTY FROM wh1.INV_SKU_LOC WHERE OWNER_ID = '{0}' AND SKU_ID = '{1}' AND LOC = '{2}'", s.Owner, s.Sku, loc));
        }

        /// <summary>
        /// Seeds 40 units and marks 15 of them allocated. The LPN-level query then reports 40 - 15
        /// = 25 as available, while the by-key read still returns the full 40.
        /// </summary>
        [Fact]
        public void StockIsFoundByLotLocationLpnWithItsLotAttributesAndAvailableQuantity()
        {
            Stock s = NewStock(40);
            // The update hits the one INV_LOT_LOC_LPN row of the fresh lot; INV_LOT keeps
            // ALLOCATED_QTY 0.
            TestData.Exec("UPDATE wh1.INV_LOT_LOC_LPN SET ALLOCATED_QTY = 15 WHERE LOT = '" + s.Lot + "'");
            InvLotLocLpnBLL bll = new InvLotLocLpnBLL(TestData.Pub());

            // Query-entity fields carry the comparison as text, operator and quoted literal
            // together. Owner plus the LOT_ATTR01 'A1' written by NewStock narrows the result to
            // the one seeded row.
            DataTable rows = bll.GetInvLotLocLpnByQueryEntity(new InvLotLocLpnQueryEntity { OwnerID = "= '" + s.Owner + "'", LotAttr01 = "= 'A1'", IsGetAll = true }).Tables[0];
            Assert.Single(rows.Rows);
            Assert.Equal(s.Lpn, rows.Rows[0]["LPN_ID"]);
            Assert.Equal(25m, Convert.ToDecimal(rows.Rows[0]["AVAILABLE_QTY"]));
            // GetInvLotLocLpnByID returns the stored QTY, which the allocation does not reduce.
            Assert.Equal(40m, bll.GetInvLotLocLpnByID(s.Lot, s.Loc, s.Lpn).Qty);
        }

        /// <summary>
        /// The inventory view query exposes the location under LOC and reports all 12 seeded units
        /// as available, since nothing is allocated.
        /// </summary>
        [Fact]
        public void InventoryQueryNamesTheViewColumns()
        {
            Stock s = NewStock(12);
            // The method name is used as it stands; the filter again pairs the fresh owner with
            // LOT_ATTR01 'A1'.
            DataTable rows = new InventoryMgtBLL(TestData.Pub()).GetInventoryByQueryEnetiy(new InventoryQueryEntity { OwnerID = "= '" + s.Owner + "'", LotAttribute1 = "= 'A1'", IsGetAll = true }).Tables[0];
            Assert.Single(rows.Rows);
            Assert.Equal(s.Loc, rows.Rows[0]["LOC"]);
            Assert.Equal(12m, Convert.ToDecimal(rows.Rows[0]["AVAILABLE_QTY"]));
        }

        /// <summary>
        /// A 12-unit move out of 30 leaves 18 at the source and 12 at the target in both
        /// location-level tables, while the lot total stays 30. A following 19-unit move exceeds
        /// the 18 left and must fail without touching either row.
        /// </summary>
        [Fact]
        public void MoveTakesFromTheSourceAddsToTheTargetAndWritesItsTransaction()
        {
            Stock s = NewStock(30);
            string to = TestData.NewID("B");
            // The target needs only a bare LOCATION row; no zone or SKU master exists for this
            // stock.
            TestData.Exec("INSERT INTO wh1.LOCATION (LOC) VALUES ('" + to + "')");
            // Lot, LPN, owner and SKU are the same on both sides, so only the location changes;
            // FromMoveQty and MoveQty are given equal.
            string trans = new InventoryMgtBLL(TestData.Pub()).ExecuteInvMoves(new List<InvMovesInfo> { new InvMovesInfo {
                FromLot = s.Lot, FromLoc = s.Loc, FromLpn = s.Lpn, FromOwnerID = s.Owner, FromSkuID = s.Sku, FromMoveQty = 12,
                ToLot = s.Lot, ToLoc = to, ToLpn = s.Lpn, ToOwnerID = s.Owner, ToSkuID = s.Sku, MoveQty = 12, UpdatedBy = "tester" } });

            // Source and target each have their own INV_LOT_LOC_LPN and INV_SKU_LOC rows after the
            // move.
            Assert.Equal(18m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(12m, LotLocLpnQty(s.Lot, to, s.Lpn));
            Assert.Equal(18m, SkuLocQty(s, s.Loc));
            Assert.Equal(12m, SkuLocQty(s, to));
            // A move changes where the stock is, not how much of the lot exists, so INV_LOT keeps
            // 30.
            Assert.Equal(30m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            // The returned text ends in a comma; for this single move, trimming it leaves the
            // transaction ID.
            DataTable t = TestData.Sql("SELECT FROM_LOC, TO_LOC, QTY FROM wh1.INV_TRANS WHERE TRANS_ID = '" + trans.TrimEnd(',') + "'");
            Assert.Equal(new object[] { s.Loc, to, 12m }, new[] { t.Rows[0][0], t.Rows[0][1], Convert.ToDecimal(t.Rows[0][2]) });

            // 19 is one more than the 18 left at the source, so the call throws an exception whose
            // message contains F5050_006.
            Assert.Contains("F5050_006", Assert.ThrowsAny<Exception>(() => new InventoryMgtBLL(TestData.Pub()).ExecuteInvMoves(new List<InvMovesInfo> { new InvMovesInfo {
                FromLot = s.Lot, FromLoc = s.Loc, FromLpn = s.Lpn, FromOwnerID = s.Owner, FromSkuID = s.Sku, FromMoveQty = 19,
                ToLot = s.Lot, ToLoc = to, ToLpn = s.Lpn, ToOwnerID = s.Owner, ToSkuID = s.Sku, MoveQty = 19, UpdatedBy = "tester" } })).Message);
            // Both balances still match the state after the first move, so the refused move wrote
            // to neither side.
            Assert.Equal(18m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(12m, LotLocLpnQty(s.Lot, to, s.Lpn));

        }

        /// <summary>
        /// Applies a -5 adjustment to 20 seeded units and checks 15 in INV_LOT, INV_LOT_LOC_LPN and
        /// INV_SKU_LOC, plus a -5 transaction. It then reads, lists, updates and deletes the
        /// adjustment.
        /// </summary>
        [Fact]
        public void AdjustmentChangesTheThreeBalancesAndIsListedWithItsLine()
        {
            Stock s = NewStock(20);
            string adj = TestData.NewID("ADJ");
            // The header row is written with SQL; the detail line read back later is the one
            // ExecuteInvAdjustment creates.
            TestData.Exec(string.Format("INSERT INTO wh1.ADJUSTMENT (ADJUSTMENT_ID, OWNER_ID, ADJUSTMENT_DATE, IS_ACTIVE) VALUES ('{0}', '{1}', LOCALTIMESTAMP, 'Y')", adj, s.Owner));
            AdjustmentBLL bll = new AdjustmentBLL(TestData.Pub());
            // Qty is signed: -5 takes five units off the given lot, location and LPN.
            bll.ExecuteInvAdjustment(new AdjustmentDetailInfo { AdjustmentID = adj, LineID = 10, OwnerID = s.Owner, SkuID = s.Sku, Lot = s.Lot, Loc = s.Loc, LpnID = s.Lpn, Qty = -5, ReasonCode = "DMG", CreatedBy = "tester", UpdatedBy = "tester" });

            Assert.Equal(15m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(15m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(15m, SkuLocQty(s, s.Loc));
            // The fresh lot has no other transaction, so the first INV_TRANS row is the
            // adjustment's and carries the signed -5.
            Assert.Equal(-5m, Qty("SELECT QTY FROM wh1.INV_TRANS WHERE LOT = '" + s.Lot + "'"));

            // Reading by header ID returns the header with its detail lines, here exactly one.
            AdjustmentInfo read = bll.GetAdJustMentInfoByID(adj);
            Assert.Equal("DMG", Assert.Single(read.AdjustmentDetail).ReasonCode);
            Assert.Single(bll.GetAdJustMentInfoByQueryEntity(new AdjustmentQueryEntity { AdjustmentID = "= '" + adj + "'", ReasonCode = "= 'DMG'", IsGetAll = true }).Tables[0].Rows);
            // GetAllAdJustMentInfo returns every adjustment; DataTable.Select narrows that in
            // memory to this one.
            Assert.Single(bll.GetAllAdJustMentInfo().Tables[0].Select("ADJUSTMENT_ID = '" + adj + "'"));
            read.Remark = "counted";
            read.UpdatedBy = "tester";
            // UpdateAdJustMent and DeleteAdJustMent both return the header ID they worked on.
            Assert.Equal(adj, bll.UpdateAdJustMent(read));
            Assert.Equal("counted", bll.GetAdJustMentInfoByID(adj).Remark);
            Assert.Equal(adj, bll.DeleteAdJustMent(new List<string> { adj }));
            // COUNT(*) always yields a row, so Qty returns the count minus one. -1 therefore means
            // no ADJUSTMENT_DETAIL row is left once the header is deleted.
            Assert.Equal(-1m, Qty("SELECT COUNT(*) - 1 FROM wh1.ADJUSTMENT_DETAIL WHERE ADJUSTMENT_ID = '" + adj + "'"));
        }

        /// <summary>
        /// Covers adjustment lines on their own; SKU "S1" has no stock or master row here.
        /// </summary>
        [Fact]
        public void AdjustmentLinesAreInsertedReadUpdatedAndDeleted()
        {
            string owner = TestData.NewID("O");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            // The owner is registered and linked to 'tester' first, as NewOwnerSku does;
            // InsertAdJustMent returns the new adjustment ID.
            string adj = new AdjustmentBLL(TestData.Pub()).InsertAdJustMent(new AdjustmentInfo { OwnerID = owner, AdjustmentDate = DateTime.Now, IsActive = "Y", CreatedBy = "tester" });
            AdjustmentDetailBLL bll = new AdjustmentDetailBLL(TestData.Pub());
            // Builds a new line object with quantity 3 for the given line ID on each call.
            Func<int, AdjustmentDetailInfo> line = id => new AdjustmentDetailInfo { AdjustmentID = adj, LineID = id, OwnerID = owner, SkuID = "S1", Qty = 3, ReasonCode = "DMG", AdjustmentDate = DateTime.Now, CreatedBy = "tester" };
            Assert.Equal(adj, bll.InsertAdJustMentDetail(line(10)));
            Assert.Equal(adj, bll.InsertAdJustMentDetail(line(20)));
            // Line ID 20 already exists for this adjustment, so inserting it again throws.
            Assert.ThrowsAny<Exception>(() => bll.InsertAdJustMentDetail(line(20)));

            // Looked up by the header ID alone; with line IDs 10 and 20 present, it returns line
            // ID 10.
            AdjustmentDetailInfo read = bll.GetAdJustMentDetailInfoByID(adj);
            Assert.Equal(10, read.LineID);
            read.Qty = -2;
            Assert.Equal(adj, bll.UpdateAdJustMentDetail(read));
            Assert.Equal(-2m, bll.GetAdJustMentDetailInfoByID(adj).Qty);
            // The delete returns the line IDs it removed, here "10", which leaves line ID 20 as
            // the header's only detail.
            Assert.Equal("10", bll.DeleteAdJustMentDetail(adj, new List<string> { "10" }));
            Assert.Equal(20, Assert.Single(new AdjustmentBLL(TestData.Pub()).GetAdJustMentInfoByID(adj).AdjustmentDetail).LineID);
        }

        /// <summary>
        /// Movement lifecycle on 20 units: create one 8-unit line, edit it, allocate, revert,
        /// confirm and close. Picked quantities, the MV task and the balances are checked at each
        /// step.
        /// </summary>
        [Fact]
        public void MovementIsAllocatedConfirmedAndClosed()
        {
            string to;
            Stock s = NewMasterStock(20, out to);
            MovementBLL bll = new MovementBLL(TestData.Pub());
            // The movement carries a ManPowerResourceInfo of order type "MV"; Insert returns the
            // generated movement ID.
            string id = bll.Insert(new MovementInfo { OwnerID = s.Owner, MovementType = "Internal", CreatedBy = "tester", ManPowerResourceInfo = new ManPowerResourceInfo { OrderType = "MV", CreatedBy = "tester" } });
            // InsertMovementDetail returns the line ID as text. The line moves 8 units from the
            // seeded location to the Piece location, keeping lot and LPN.
            Assert.Equal("10", new MovementDetailBLL(TestData.Pub()).InsertMovementDetail(new MovementDetailInfo { MovementID = id, LineID = 10, OwnerID = s.Owner, SkuID = s.Sku, Lot = s.Lot,
                FromLoc = s.Loc, FromLpnID = s.Lpn, ToLoc = to, ToLpnID = s.Lpn, Qty = 8, UomID = "EA", Status = "New", CreatedBy = "tester" }));
            // The new line is visible through the header read, the filtered query and the full
            // list.
            Assert.Single(bll.GetInfoByID(id).MovementDetailInfos);
            Assert.Single(bll.GetInfoByQueryEntity(new MovementQueryEntity { MovementID = "= '" + id + "'", MovementType = "= 'Internal'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(bll.GetMovementAllInfo().Tables[0].Select("MOVEMENT_ID = '" + id + "'"));
            MovementDetailBLL details = new MovementDetailBLL(TestData.Pub());
            MovementDetailInfo detail = details.GetAllMovementDetailByID(id, "10");
            Assert.Equal(8m, detail.Qty);
            detail.Remark = "urgent";
            detail.UpdatedBy = "tester";
            // UpdateMovementDetail answers with the movement and line IDs joined by " , ".
            Assert.Equal(id + " , 10", details.UpdateMovementDetail(detail));
            Assert.Equal("urgent", details.GetAllMovementDetailByID(id, "10").Remark);
            Assert.Single(details.GetAllMovementDetailInfo().Tables[0].Select("MOVEMENT_ID = '" + id + "'"));

            // Allocation books the 8 units as picked, not allocated, on both INV_LOT and
            // INV_LOT_LOC_LPN, and creates a Pending MV task for the movement.
            Assert.Equal(id, bll.AllocateMovement(id));
            Assert.Equal(8m, Qty("SELECT PICKED_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(8m, Qty("SELECT PICKED_QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal("Pending", TestData.Sql("SELECT STATUS FROM wh1.TASK_DETAIL WHERE TASK_TYPE = 'MV' AND DOC_ID = '" + id + "'").Rows[0][0]);
            // A putaway task of the receipt with the same number stays when the movement is reverted.
            TaskMgtBLL tasks = new TaskMgtBLL(TestData.Pub());
            string putaway = tasks.InsertTaskDetail(new TaskDetailInfo { TaskType = "PA", DocID = id, DocLineID = 1, Qty = 8, Status = "Pending", Priority = "5", StartTime = DateTime.Now, EndTime = DateTime.Now, CreatedBy = "tester" });
            // Revert removes the movement's MV tasks, so none remain afterwards, while the PA task
            // with the same DocID is still found.
            Assert.Equal(id, bll.RevertAllocateMovement(id));
            Assert.NotNull(tasks.GetTaskDetailByID(putaway));
            // The fresh owner has one SKU, so the first INV_SKU_LOC row at the source is this
            // stock's; its picked quantity is back to 0.
            Assert.Equal(0m, Qty("SELECT PICKED_QTY FROM wh1.INV_SKU_LOC WHERE OWNER_ID = '" + s.Owner + "' AND LOC = '" + s.Loc + "'"));
            Assert.Equal(0m, Qty("SELECT COUNT(*) FROM wh1.TASK_DETAIL WHERE TASK_TYPE = 'MV' AND DOC_ID = '" + id + "'"));

            // Confirm runs on the reverted movement and still moves the 8 units: 20 - 8 = 12 stay
            // at the source, 8 arrive at the target and the lot total remains 20. The returned
            // text ends in a comma, which is trimmed to get the transaction ID.
            string trans = bll.MovementConfirm(id).TrimEnd(',');
            Assert.Equal(12m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(8m, LotLocLpnQty(s.Lot, to, s.Lpn));
            Assert.Equal(8m, SkuLocQty(s, to));
            Assert.Equal(20m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(8m, Qty("SELECT QTY FROM wh1.INV_TRANS WHERE TRANS_ID = '" + trans + "'"));
            // Confirm sets the header to Complete; MovementClose, given a list of IDs, then sets
            // it to Closed.
            Assert.Equal("Complete", TestData.Sql("SELECT STATUS FROM wh1.MOVEMENT WHERE MOVEMENT_ID = '" + id + "'").Rows[0][0]);
            bll.MovementClose(new List<string> { id });
            Assert.Equal("Closed", TestData.Sql("SELECT STATUS FROM wh1.MOVEMENT WHERE MOVEMENT_ID = '" + id + "'").Rows[0][0]);
        }

        /// <summary>
        /// Builds a movement line from an import table rather than an entity. An unknown location
        /// must abort the import, and the imported line can then be deleted.
        /// </summary>
        [Fact]
        public void MovementLinesAreImportedFromTheFreeStockAndDeleted()
        {
            string to;
            Stock s = NewMasterStock(20, out to);
            string id = new MovementBLL(TestData.Pub()).Insert(new MovementInfo { OwnerID = s.Owner, CreatedBy = "tester", ManPowerResourceInfo = new ManPowerResourceInfo { OrderType = "MV", CreatedBy = "tester" } });
            MovementDetailBLL bll = new MovementDetailBLL(TestData.Pub());
            // The first array names the columns; each following array is one row in the same
            // order, with every value as text.
            string[] header = { "ORDERID", "OWNERID", "SKU", "LOC", "LOT", "LPN", "QTY", "TOLOC" };
            // An empty string means the row was imported; the first imported line gets ID "10".
            Assert.Equal(string.Empty, bll.MovementDetailImportByData(new[] { header, new[] { id, s.Owner, s.Sku, s.Loc, s.Lot, s.Lpn, "7", to } }));
            MovementDetailInfo line = bll.GetAllMovementDetailByID(id, "10");
            // No target LPN is among the import columns, and the line comes out with the source
            // LPN as its target LPN and status New.
            Assert.Equal(new object[] { 7m, s.Lot, s.Lpn, to, "New" }, new object[] { line.Qty, line.Lot, line.ToLpnID, line.ToLoc, line.Status });
            string unknown = TestData.NewID("NO");
            // The row names a location that doesn't exist, and the exception message contains that
            // key.
            Assert.Contains(unknown, Assert.ThrowsAny<Exception>(() => bll.MovementDetailImportByData(new[] { header, new[] { id, s.Owner, s.Sku, unknown, s.Lot, s.Lpn, "7", to } })).Message);
            Assert.Equal("10", bll.DeleteMovement(id, new List<string> { "10" }));
            // After DeleteMovement, the by-key read returns null rather than throwing.
            Assert.Null(bll.GetAllMovementDetailByID(id, "10"));
        }

        /// <summary>
        /// Creates a transfer header and two lines in one BatchInsertInvTransfer call, then checks
        /// their quantities and the lot attribute of the created target lot. An unregistered From
        /// owner must be refused.
        /// </summary>
        [Fact]
        public void TransferIsInsertedWithItsLinesInOneCall()
        {
            string to;
            Stock s = NewMasterStock(20, out to);
            TransferBLL bll = new TransferBLL(TestData.Pub());
            Func<int, TransferDetailInfo> line = n => new TransferDetailInfo { LineID = n, FromOwnerID = s.Owner, FromSkuID = s.Sku, FromLot = s.Lot, FromLoc = s.Loc, FromLpnID = s.Lpn, FromQty = n,
                ToOwnerID = s.Owner, ToSkuID = s.Sku, ToLoc = to, ToLpnID = s.Lpn, ToQty = n, Status = "New", TransferLotInfo = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "C3", ReceiptDate = DateTime.Today }, CreatedBy = "tester" };
            string id = bll.BatchInsertInvTransfer(new TransferInfo { FromOwnerID = s.Owner, ToOwnerID = s.Owner, TransferDate = DateTime.Now, CreatedBy = "tester", TransferDetailInfos = new List<TransferDetailInfo> { line(1), line(2) } });
            // BatchInsertInvTransfer returns the new transfer ID, and reading it back brings the
            // lines with it.
            TransferInfo read = bll.GetTransferInfoByID(id);
            // The read-back lines come in line ID order 1, 2, with ToQty 1 and 2.
            Assert.Equal(new[] { 1m, 2m }, read.TransferDetailInfos.ConvertAll(d => d.ToQty));
            // The insert fills ToLot, and that lot's LOT_ATTRIBUTE row carries the "C3" requested
            // for the line.
            Assert.Equal("C3", TestData.Sql("SELECT LOT_ATTR01 FROM wh1.LOT_ATTRIBUTE WHERE LOT = '" + read.TransferDetailInfos[0].ToLot + "'").Rows[0][0]);
            string unknown = TestData.NewID("NO");
            // With a From owner that was never registered, the call fails even with no lines, and
            // the message begins with F5300_001.
            Assert.StartsWith("F5300_001", Assert.ThrowsAny<Exception>(() => bll.BatchInsertInvTransfer(new TransferInfo { FromOwnerID = unknown, ToOwnerID = s.Owner, TransferDate = DateTime.Now, CreatedBy = "tester", TransferDetailInfos = new List<TransferDetailInfo>() })).Message);
        }

        /// <summary>
        /// Imports one transfer line from a DataSet. The row names owner, SKU, location, quantity,
        /// the target's LOT_ATTR08 and the target location, and the test checks the chosen source
        /// lot and the attributes of the target lot.
        /// </summary>
        [Fact]
        public void TransferLinesAreImportedFromUnsplitStockToTheNewLotAttribute()
        {
            string to;
            Stock s = NewMasterStock(20, out to);
            // Sets the source lot's LOT_ATTR08 to one value; the import row below asks for a
            // different value on the target side.
            TestData.Exec("UPDATE wh1.LOT_ATTRIBUTE SET LOT_ATTR08 = '未拆' WHERE LOT = '" + s.Lot + "'");
            string id = new TransferBLL(TestData.Pub()).InsertTransferInfo(new TransferInfo { FromOwnerID = s.Owner, ToOwnerID = s.Owner, TransferDate = DateTime.Now, CreatedBy = "tester" });
            DataTable t = new DataTable();
            // Columns are added untyped, so every cell holds text, including the quantity "6".
            foreach (string c in new[] { "FROM_OWNER_ID", "FROM_SKU_ID", "FROM_LOC", "FROM_QTY", "TO_LOT_ATTR08", "TO_LOC" })
                t.Columns.Add(c);
            t.Rows.Add(s.Owner, s.Sku, s.Loc, "6", "已拆", to);
            DataSet ds = new DataSet();
            ds.Tables.Add(t);
            InventoryMgtBLL bll = new InventoryMgtBLL(TestData.Pub());
            // With type "ST", the import writes into the existing transfer and returns its ID; the
            // created line has ID "10".
            Assert.Equal(id, bll.ImportTransferByDataSet(ds, "ST", id));
            TransferDetailInfo line = new TransferDetailBLL(TestData.Pub()).GetTransferDetailInfoByID(id, "10");
            // FromLot resolves to the seeded lot although the row gives no lot, and the line is
            // New with 6 units for the target location.
            Assert.Equal(new object[] { s.Lot, 6m, to, "New" }, new object[] { line.FromLot, line.ToQty, line.ToLoc, line.Status });
            // The target lot takes the requested LOT_ATTR08 and keeps LOT_ATTR01 "A1" from the
            // source; joining both with '|' checks them in one query.
            Assert.Equal("已拆|A1", TestData.Sql("SELECT LOT_ATTR08 || '|' || LOT_ATTR01 FROM wh1.LOT_ATTRIBUTE WHERE LOT = '" + line.ToLot + "'").Rows[0][0]);
            // Importing the same row again into the same transfer fails with a message that names
            // the transfer.
            Assert.Contains(id, Assert.ThrowsAny<Exception>(() => bll.ImportTransferByDataSet(ds, "ST", id)).Message);
            // With type "XX", the call returns its third argument unchanged, here "T1".
            Assert.Equal("T1", bll.ImportTransferByDataSet(ds, "XX", "T1"));
        }

        /// <summary>
        /// Executes a 5-unit transfer out of 20 units into a new lot at the target location. It
        /// then adds, edits and deletes a second line on the same transfer.
        /// </summary>
        [Fact]
        public void TransferMovesStockToANewLotAndLocation()
        {
            string to;
            Stock s = NewMasterStock(20, out to);
            TransferBLL bll = new TransferBLL(TestData.Pub());
            string id = bll.InsertTransferInfo(new TransferInfo { FromOwnerID = s.Owner, ToOwnerID = s.Owner, TransferDate = DateTime.Now, CreatedBy = "tester" });
            // The attributes for the target lot; the second line and its update reuse the same
            // object.
            ReceiptLotInfo lot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "B2", ReceiptDate = DateTime.Today };
            Assert.Equal("1", new TransferDetailBLL(TestData.Pub()).InsertTransferDetailInfo(new TransferDetailInfo { TransferID = id, LineID = 1, FromOwnerID = s.Owner, FromSkuID = s.Sku, FromLot = s.Lot,
                FromLoc = s.Loc, FromLpnID = s.Lpn, FromQty = 5, ToOwnerID = s.Owner, ToSkuID = s.Sku, ToLoc = to, ToLpnID = s.Lpn, ToQty = 5, Status = "New", TransferLotInfo = lot, CreatedBy = "tester" }));
            // The insert creates the target lot, whose ID differs from the source lot although
            // owner and SKU are unchanged.
            string toLot = new TransferDetailBLL(TestData.Pub()).GetTransferDetailInfoByID(id, "1").ToLot;
            Assert.NotEqual(s.Lot, toLot);

            // Only line "1" is executed, by user 'tester'; the call returns the executed line IDs.
            Assert.Equal("1", bll.ExecuteInvTransfer(id, new List<string> { "1" }, "tester"));
            // 20 - 5 = 15 stays in the source lot and 5 sits in the new lot, in INV_LOT,
            // INV_LOT_LOC_LPN and INV_SKU_LOC. Owner and SKU are the same on both sides, so
            // SkuLocQty reads each side with one Stock.
            Assert.Equal(15m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(5m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + toLot + "'"));
            Assert.Equal(15m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(5m, LotLocLpnQty(toLot, to, s.Lpn));
            Assert.Equal(15m, SkuLocQty(s, s.Loc));
            Assert.Equal(5m, SkuLocQty(s, to));
            // The one executed line leaves two transaction rows carrying the transfer's ID and the
            // owner.
            Assert.Equal(2m, Qty("SELECT COUNT(*) FROM wh1.INV_TRANS WHERE DOC_ID = '" + id + "' AND OWNER_ID = '" + s.Owner + "'"));
            Assert.Equal("Confirmed", bll.GetTransferInfoByID(id).TransferDetailInfos[0].Status);
            // The executed line reads back as Confirmed, and the header is found by its ID.
            Assert.Single(bll.GetInvTransferInfoByQueryEntity(new TransferQueryEntity { TransferID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);

            TransferDetailBLL details = new TransferDetailBLL(TestData.Pub());
            Assert.Equal("2", details.InsertTransferDetailInfo(new TransferDetailInfo { TransferID = id, LineID = 2, FromOwnerID = s.Owner, FromSkuID = s.Sku, FromLot = s.Lot,
                FromLoc = s.Loc, FromLpnID = s.Lpn, FromQty = 5, ToOwnerID = s.Owner, ToSkuID = s.Sku, ToLoc = to, ToLpnID = s.Lpn, ToQty = 5, Status = "New", TransferLotInfo = lot, CreatedBy = "tester" }));
            TransferDetailInfo second = details.GetTransferDetailInfoByID(id, "2");
            // Both sides change from 5 to 4 together, and the update is handed the lot attributes
            // again.
            second.ToQty = second.FromQty = 4;
            second.TransferLotInfo = lot;
            second.UpdatedBy = "tester";
            // Update returns "transfer , line"; delete takes lists of transfer IDs and line IDs
            // and returns the same pair followed by " ;".
            Assert.Equal(id + " , 2", details.UpdateTransferDatail(second));
            Assert.Equal(4m, details.GetTransferDetailInfoByID(id, "2").ToQty);
            Assert.Equal(id + " , 2 ;", details.DeleteTransferDetail(new List<string> { id }, new List<string> { "2" }));
            Assert.Null(details.GetTransferDetailInfoByID(id, "2"));
        }

        /// <summary>
        /// Moves 6 of 20 units from the seeded owner and SKU to a second owner and SKU: allocate,
        /// revert, allocate again and execute. It then edits and deletes a second line, and finally
        /// the whole transfer.
        /// </summary>
        [Fact]
        public void OwnerTransferIsAllocatedRevertedAndConfirmedToTheOtherOwner()
        {
            string to, owner = TestData.NewID("O"), sku = TestData.NewID("S");
            Stock s = NewMasterStock(20, out to);
            // The second owner and SKU get their own pack, template and rotation rule, with the
            // same Piece location as putaway location.
            NewOwnerSku(owner, sku, to);
            OwnerTransferBLL bll = new OwnerTransferBLL(TestData.Pub());
            string id = bll.InsertOwnerTransferInfo(new OwnerTransferInfo { FromOwnerID = s.Owner, ToOwnerID = owner, TransferDate = DateTime.Now, CreatedBy = "tester" });
            // The From side names only owner, SKU and location, no lot or LPN. The seeded row is
            // the only matching stock, and allocation books its 6 units there.
            Assert.Equal("1", new OwnerTransferDetailBLL(TestData.Pub()).InsertOwnerTransferDetailInfo(new OwnerTransferDetailInfo { TransferID = id, LineID = 1, FromOwnerID = s.Owner, FromSkuID = s.Sku,
                FromLoc = s.Loc, FromQty = 6, ToOwnerID = owner, ToSkuID = sku, ToQty = 6, Status = "New", TransferLotInfo = new ReceiptLotInfo(), CreatedBy = "tester" }));

            bll.TransferAllocate(id, "tester");
            Assert.Equal(6m, Qty("SELECT PICKED_QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'"));
            // AutoRevertAllocate clears the picked quantity, which is read back here on INV_LOT.
            bll.AutoRevertAllocate(id, "tester");
            Assert.Equal(0m, Qty("SELECT PICKED_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            // The line is allocated again after the revert, and the execution below runs on that
            // allocation.
            bll.TransferAllocate(id, "tester");
            Assert.Equal("1", bll.ExecuteInvOwnerTransfer(id, "tester"));
            // The source keeps 20 - 6 = 14 at its lot, location and LPN and in its INV_LOT total.
            Assert.Equal(14m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(14m, SkuLocQty(s, s.Loc));
            Assert.Equal(14m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            // The second owner now holds 6 in INV_LOT and, at the seeded location, in
            // INV_LOT_LOC_LPN and INV_SKU_LOC. The stock changed owner without changing location.
            Assert.Equal(6m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE OWNER_ID = '" + owner + "'"));
            Assert.Equal(6m, Qty("SELECT QTY FROM wh1.INV_LOT_LOC_LPN WHERE OWNER_ID = '" + owner + "' AND LOC = '" + s.Loc + "'"));
            Assert.Equal(6m, Qty("SELECT QTY FROM wh1.INV_SKU_LOC WHERE OWNER_ID = '" + owner + "' AND LOC = '" + s.Loc + "'"));
            Assert.Equal("Confirmed", bll.GetOwnerTransferInfoByID(id).OwnerTransferDetailInfos[0].Status);

            OwnerTransferDetailBLL details = new OwnerTransferDetailBLL(TestData.Pub());
            Assert.Equal("2", details.InsertOwnerTransferDetailInfo(new OwnerTransferDetailInfo { TransferID = id, LineID = 2, FromOwnerID = s.Owner, FromSkuID = s.Sku,
                FromLoc = s.Loc, FromQty = 3, ToOwnerID = owner, ToSkuID = sku, ToQty = 3, Status = "New", TransferLotInfo = new ReceiptLotInfo(), CreatedBy = "tester" }));
            OwnerTransferDetailInfo second = details.GetOwnerTransferDetailInfoByID(id, "2");
            Assert.Equal(3m, second.FromQty);
            // From and To quantities are edited together from 3 to 2.
            second.ToQty = second.FromQty = 2;
            second.UpdatedBy = "tester";
            Assert.Equal(id + " , 2", details.UpdateOwnerTransferDatail(second));
            Assert.Equal(2m, details.GetOwnerTransferDetailInfoByID(id, "2").ToQty);
            Assert.Equal(id + " , 2 ;", details.DeleteOwnerTransferDetail(new List<string> { id }, new List<string> { "2" }));
            Assert.Null(details.GetOwnerTransferDetailInfoByID(id, "2"));
            Assert.Single(bll.GetInvOwnerTransferInfoByQueryEntity(new OwnerTransferQueryEntity { TransferID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            // Deleting the header by ID list returns its ID, and the by-key read then gives null.
            Assert.Equal(id, bll.DeleteOwnerTransferInfo(new List<string> { id }));
            Assert.Null(bll.GetOwnerTransferInfoByID(id));
        }

        /// <summary>
        /// Sets up a pick face with minimum 5 and limit 10 and generates replenishment from the 20
        /// units in storage, then confirms it. A manual replenishment for the same face is then
        /// added, edited and deleted.
        /// </summary>
        [Fact]
        public void ReplenishmentFillsThePickFaceUpToItsMinimumFromStorage()
        {
            string face;
            Stock s = NewMasterStock(20, out face);
            // The Piece location becomes the SKU's pick face with minimum 5, limit 10 and
            // replenishment from bulk allowed; it holds no stock yet.
            new InvSkuLocBLL(TestData.Pub()).InsertDetail(new InvSkuLocInfo { OwnerID = s.Owner, SkuID = s.Sku, Loc = face, LocationType = "Piece", ReplenishmentUom = "60", QtyLocationMinimum = 5, QtyLocationLimit = 10,
                AllowReplenishFromBulk = 1, CreatedBy = "tester" });
            ReplenishmentBLL bll = new ReplenishmentBLL(TestData.Pub());
            // For the empty face, the single generated task carries 5 units, and the same 5 are
            // booked as allocated on the storage row.
            TaskDetailInfo task = Assert.Single(bll.GenerateReplenishment(new ReplenishmentGenParamsEntity { StartOwnerID = s.Owner, EndOwnerID = s.Owner }));
            Assert.Equal(5m, task.Qty);
            Assert.Equal(5m, Qty("SELECT ALLOCATED_QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "' AND LOC = '" + s.Loc + "'"));
            // The task's DocID is the replenishment ID, and that replenishment targets the face.
            Assert.Equal(face, bll.GetReplenishmentByID(task.DocID).ToLoc);

            // Confirm takes replenishment IDs and returns the confirmed ID followed by a comma.
            Assert.Equal(task.DocID + ",", bll.ReplenishmentConfirm(new List<string> { task.DocID }));
            // 20 - 5 = 15 remain in storage and 5 sit at the face, in both location-level tables.
            Assert.Equal(15m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(5m, LotLocLpnQty(s.Lot, face, s.Lpn));
            Assert.Equal(5m, SkuLocQty(s, face));
            // The lot total stays 20 and its allocation is released to 0; the concatenated text
            // depends on both columns printing five decimal places.
            Assert.Equal("20.00000|0.00000", TestData.Sql("SELECT QTY || '|' || ALLOCATED_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            // The replenishment's RP task ends as Completed.
            Assert.Equal("Completed", TestData.Sql("SELECT STATUS FROM wh1.TASK_DETAIL WHERE TASK_TYPE = 'RP' AND DOC_ID = '" + task.DocID + "'").Rows[0][0]);
            Assert.Single(bll.GetAllReplenishment().Tables[0].Select("REPLENISHMENT_ID = '" + task.DocID + "'"));

            string manual = bll.InsertReplenishment(new ReplenishmentInfo { OwnerID = s.Owner, SkuID = s.Sku, Lot = s.Lot, FromLoc = s.Loc, LpnID = s.Lpn, ToLoc = face, ToLpnID = s.Lpn, Qty = 2, UomID = "EA", Priority = "5", CreatedBy = "tester" });
            // Two replenishments now target the face for this owner: the generated, confirmed one
            // and the manual one.
            Assert.Equal(2, bll.GetReplenishmentByQueryList(new ReplenishmentQueryEntity { OwnerID = "= '" + s.Owner + "'", ToLoc = "= '" + face + "'", IsGetAll = true }).Tables[0].Rows.Count);
            // The manual replenishment is read, changed from 2 to 3, saved, and then deleted by ID
            // list.
            ReplenishmentInfo added = bll.GetReplenishmentByID(manual);
            added.Qty = 3;
            added.UpdatedBy = "tester";
            Assert.Equal(manual, bll.UpdateReplenishment(added));
            Assert.Equal(3m, bll.GetReplenishmentByID(manual).Qty);
            Assert.Equal(manual, bll.DeleteReplenishment(new List<string> { manual }));
            Assert.Null(bll.GetReplenishmentByID(manual));
        }

        /// <summary>
        /// Holds the lot of a 9-unit stock and releases it. It checks status and on-hold quantity
        /// on INV_LOT and the status of the lot's INV_LOT_LOC_LPN row.
        /// </summary>
        [Fact]
        public void LotHoldHoldsTheLotAndItsStockAndReleaseFreesThem()
        {
            Stock s = NewStock(9);
            InvHoldBLL bll = new InvHoldBLL(TestData.Pub());
            // A LotLocLpn hold that names only the lot; ExecuteInvHold returns the ID of the hold
            // record.
            string id = bll.ExecuteInvHold(new InvHoldInfo { HoldType = "LotLocLpn", IsHold = "Y", Lot = s.Lot, HoldBy = "tester", UpdatedBy = "tester" });
            // All 9 units count as on hold, and the lot status changes to HOLD.
            Assert.Equal("HOLD|9.00000", TestData.Sql("SELECT STATUS || '|' || ONHOLD_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Equal("HOLD", TestData.Sql("SELECT STATUS FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Single(bll.GetInvHoldInfoByQueryEntity(new InvHoldQueryEntity { Lot = "= '" + s.Lot + "'", IsHold = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            // The release passes back the hold's ID with IsHold "N" and no HoldBy.
            bll.ExecuteInvHold(new InvHoldInfo { InvHoldID = id, HoldType = "LotLocLpn", IsHold = "N", Lot = s.Lot, UpdatedBy = "tester" });
            Assert.Equal("OK|0.00000", TestData.Sql("SELECT STATUS || '|' || ONHOLD_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Equal("OK", TestData.Sql("SELECT STATUS FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            // RELEASED_BY holds 'tester', which the release call supplied only through UpdatedBy.
            Assert.Equal("tester", TestData.Sql("SELECT RELEASED_BY FROM wh1.INV_HOLD WHERE INV_HOLD_ID = '" + id + "'").Rows[0][0]);
            InvHoldInfo hold = bll.GetInvHoldInfoByID(id);
            // The hold record stays readable after release, now with IsHold "N".
            Assert.Equal(new[] { s.Lot, "N" }, new[] { hold.Lot, hold.IsHold });

            // A lot that was never seeded is refused with a message starting F5250_005.
            Exception unknown = Assert.ThrowsAny<Exception>(() => bll.ExecuteInvHold(new InvHoldInfo { HoldType = "LotLocLpn", IsHold = "Y", Lot = TestData.NewID("NOLOT"), UpdatedBy = "tester" }));
            Assert.StartsWith("F5250_005", unknown.Message);
        }

        /// <summary>
        /// Cycle count request round trip: insert, read, change the start location, query by that
        /// value, delete.
        /// </summary>
        [Fact]
        public void CycleCountRequestIsInsertedQueriedUpdatedAndDeleted()
        {
            CycleCountRequestBLL bll = new CycleCountRequestBLL(TestData.Pub());
            string owner = TestData.NewID("O");
            string id = bll.InsertCycleCountRequest(new CycleCountRequestInfo { OwnerIdStart = owner, OwnerIdEnd = owner, Status = "New", CreatedBy = "tester", UpdatedBy = "tester" });
            CycleCountRequestInfo read = bll.GetCycleCountRequestInfoByID(id);
            Assert.Equal(owner, read.OwnerIdStart);
            read.LocStart = "A";
            bll.UpdateCycleCountRequest(read);
            Assert.Single(bll.GetCycleCountRequestByQueryEntity(new CycleCountRequestQueryEntity { RequestID = "= '" + id + "'", LocStart = "= 'A'", IsGetAll = true }).Tables[0].Rows);
            bll.DeleteCycleCountRequest(new List<string> { id });
            Assert.Null(bll.GetCycleCountRequestInfoByID(id));
        }

        /// <summary>
        /// Puts the SKU in a cycle count class with PosQtyVariance 10 and releases tags for a
        /// request covering its owner. Counts are then posted on the tag: -10 is not posted, -1 is,
        /// and a further -1 goes through the per-tag quantity update.
        /// </summary>
        [Fact]
        public void CycleCountIsReleasedToTagsAndTheCountIsPostedWithinTheClassVariance()
        {
            string to, cls = TestData.NewID("C");
            Stock s = NewMasterStock(20, out to);
            // Assigning the class ID to the SKU's ABC column puts the SKU in that class.
            new CycleCountClassBLL(TestData.Pub()).Insert(new CycleCountClassInfo { ClassID = cls, PosQtyVariance = 10, CreatedBy = "tester" });
            TestData.Exec("UPDATE wh1.SKU SET ABC = '" + cls + "' WHERE SKU_ID = '" + s.Sku + "'");
            CycleCountRequestBLL requests = new CycleCountRequestBLL(TestData.Pub());
            string request = requests.InsertCycleCountRequest(new CycleCountRequestInfo { OwnerIdStart = s.Owner, OwnerIdEnd = s.Owner, Status = "New", CreatedBy = "tester", UpdatedBy = "tester" });
            try
            {
                Assert.Single(requests.GetAllCycleCountRequest().Tables[0].Select("REQUEST_ID = '" + request + "'"));
                // The release runs on a BLL built from TestData.WH instead of Pub(), considers
                // requests only and hides quantities; its result contains a ";".
                Assert.Contains(";", new CycleCountCriteriaBLL(TestData.WH).CycleCountRelease(new CycleCountCriteriaInfo { RequestOnly = "Y", ShowQty = "N" }));
            }
            finally
            {
                // The request is deleted in finally, whether or not the release succeeded.
                requests.DeleteCycleCountRequest(new List<string> { request });
            }
            // The tag created for the seeded lot supplies the release ID and tag number used
            // below.
            DataRow row = TestData.Sql("SELECT RELEASE_ID, TAG_NO FROM wh1.CYCLE_COUNT_TAG WHERE LOT = '" + s.Lot + "'").Rows[0];
            string release = row[0].ToString();
            // A fresh release has status New.
            Assert.Equal("New", new CycleCountReleaseBLL(TestData.Pub()).GetCycleCountReleaseInfoByID(release).Status);
            Assert.Single(new CycleCountReleaseBLL(TestData.Pub()).GetCycleCountReleaseByQueryEntity(new CycleCountReleaseQueryEntity { ReleaseID = "= '" + release + "'", IsGetAll = true }).Tables[0].Rows);

            CycleCountTagBLL tags = new CycleCountTagBLL(TestData.Pub());
            CycleCountTagInfo tag = tags.GetCycleCountTagByID(release, row[1].ToString());
            // SysQty equals the 20 seeded units.
            Assert.Equal(20m, tag.SysQty);
            tag.CountQty = 10;
            tag.AdjQty = -10;
            // Counting 10 against 20 (AdjQty -10) is not posted: the balance stays 20 and no
            // transaction exists for the lot.
            tags.UpdateCycleCountTag(new List<CycleCountTagInfo> { tag });
            Assert.Equal(20m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(0m, Qty("SELECT COUNT(*) FROM wh1.INV_TRANS WHERE LOT = '" + s.Lot + "'"));
            tag.CountQty = 19;
            tag.AdjQty = -1;
            // Counting 19 (AdjQty -1) posts. The tag number comes back, the tag is Posted, all
            // three balances read 19, the lot's transactions sum to -1 and the release turns
            // Counted.
            Assert.Equal(row[1].ToString(), tags.UpdateCycleCountTag(new List<CycleCountTagInfo> { tag }));
            Assert.Equal("Posted", tags.GetCycleCountTagByID(release, row[1].ToString()).Status);
            Assert.Equal(19m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(19m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(19m, SkuLocQty(s, s.Loc));
            Assert.Equal(-1m, Qty("SELECT SUM(QTY) FROM wh1.INV_TRANS WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal("Counted", new CycleCountReleaseBLL(TestData.Pub()).GetCycleCountReleaseInfoByID(release).Status);

            tag = tags.GetCycleCountTagByID(release, row[1].ToString());
            tag.CountQty = 18;
            tag.AdjQty = -1;
            // This path returns an empty string. The balance moves from 19 to 18, which matches
            // both AdjQty -1 and CountQty 18.
            Assert.Equal(string.Empty, tags.UpdateTagQtyByReleaseIDAndTagNo(tag));
            Assert.Equal(18m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(18m, tags.GetCycleCountTagByID(release, row[1].ToString()).CountQty);
            // DeleteCycleCountTag returns each deleted tag number followed by ";".
            Assert.Equal(row[1] + ";", tags.DeleteCycleCountTag(release, new List<string> { row[1].ToString() }));
            Assert.Null(tags.GetCycleCountTagByID(release, row[1].ToString()));
        }

        /// <summary>
        /// Calls the posting step directly inside an open transaction. With no class on the SKU, +1
        /// is NotPosted; after the class is set, -3 is OutOfVariance and +2 is Posted. Only the +2
        /// reaches the balance: 20 + 2 = 22.
        /// </summary>
        [Fact]
        public void CycleCountPostsOnlyWithinTheClassVariance()
        {
            string to, cls = TestData.NewID("C");
            Stock s = NewMasterStock(20, out to);
            new CycleCountClassBLL(TestData.Pub()).Insert(new CycleCountClassInfo { ClassID = cls, PosQtyVariance = 10, CreatedBy = "tester" });
            CycleCountTagBLL bll = new CycleCountTagBLL(TestData.Pub());
            // UpdateSysQtyForCycleCount takes a DataBase and a transaction from its caller, so the
            // test opens a connection of its own and commits once all three calls are done.
            DataBase db = new DataBase();
            System.Data.Common.DbConnection conn = db.connection;
            conn.Open();
            try
            {
                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                // The arguments are owner, SKU, the counted quantity 20 + adj, the system quantity
                // 20, the adjustment, lot, location, LPN and the table prefix.
                Func<decimal, string> post = adj => bll.UpdateSysQtyForCycleCount(db, tran, s.Owner, s.Sku, 20 + adj, 20, adj, s.Lot, s.Loc, s.Lpn, TestData.Prefix);
                Assert.Equal("NotPosted", post(1));
                // The SKU is put in the class between calls, after the first call.
                TestData.Exec("UPDATE wh1.SKU SET ABC = '" + cls + "' WHERE SKU_ID = '" + s.Sku + "'");
                Assert.Equal("OutOfVariance", post(-3));
                Assert.Equal("Posted", post(2));
                tran.Commit();
            }
            finally
            {
                // The connection is closed in finally; if an assert fails before Commit, the
                // transaction is never committed.
                conn.Close();
            }
            // Both the location row and the lot total read 22.
            Assert.Equal(22m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(22m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
        }

        /// <summary>
        /// Cycle count release round trip, then cycle count criteria: setting the same criteria
        /// twice yields the same criteria ID.
        /// </summary>
        [Fact]
        public void CycleCountReleasesAndCriteriaAreKept()
        {
            CycleCountReleaseBLL bll = new CycleCountReleaseBLL(TestData.Pub());
            // InsertCycleCountRelease returns the new release ID; update and delete return it too.
            string id = bll.InsertCycleCountRelease(new CycleCountReleaseInfo { Status = "New", ReleaseDate = DateTime.Now, CreatedBy = "tester", UpdatedBy = "tester" });
            Assert.Single(bll.GetAllCycleCountRelease().Tables[0].Select("RELEASE_ID = '" + id + "'"));
            CycleCountReleaseInfo read = bll.GetCycleCountReleaseInfoByID(id);
            read.Status = "InCounting";
            read.UpdatedBy = "tester";
            Assert.Equal(id, bll.UpdateCycleCountRelease(read));
            Assert.Equal("InCounting", bll.GetCycleCountReleaseInfoByID(id).Status);
            Assert.Equal(id, bll.DeleteCycleCountRelease(new List<string> { id }));
            Assert.Null(bll.GetCycleCountReleaseInfoByID(id));

            CycleCountCriteriaBLL criteria = new CycleCountCriteriaBLL(TestData.Pub());
            // Random.Next excludes its upper bound, so the threshold lies between 100000 and
            // 999998.
            decimal less = new Random().Next(100000, 999999);
            string criteriaID = criteria.SetCycleCountCriteria(new CycleCountCriteriaInfo { QtyLessThan = less, RequestOnly = "N", ShowQty = "Y" });
            Assert.Equal(less, Qty("SELECT QTY_LESS_THAN FROM wh1.CYCLE_COUNT_CRITERIA WHERE CC_CRITERIA_ID = '" + criteriaID + "'"));
            // A second call with equal values returns the criteria ID already stored.
            Assert.Equal(criteriaID, criteria.SetCycleCountCriteria(new CycleCountCriteriaInfo { QtyLessThan = less, RequestOnly = "N", ShowQty = "Y" }));
        }

        /// <summary>
        /// Physical count of the 20 seeded units. The request creates one tag, the stock is held
        /// and released, a count of 18 and a recount of 17 are entered, and posting leaves 17 with
        /// transactions totalling -3.
        /// </summary>
        [Fact]
        public void PhysicalCountHoldsItsStockThenCountsRecountsAndPostsTheDifference()
        {
            string to;
            Stock s = NewMasterStock(20, out to);
            PhysicalRequestBLL bll = new PhysicalRequestBLL(TestData.Pub());
            // OnlyNonEmptyLoc "Y" with the fresh owner at both ends of the range; the seeded row
            // is the owner's only stock, and the request comes back with one tag for it.
            string id = bll.InsertPhysicalRequest(new PhysicalRequestInfo { OwnerIdStart = s.Owner, OwnerIdEnd = s.Owner, OnlyNonEmptyLoc = "Y", Status = "New", CreatedBy = "tester" });
            PhysicalTagInfo tag = Assert.Single(bll.GetPhysicalRequestInfoByID(id).PhysicalTagInfos);
            Assert.Equal(20m, tag.SysQty);
            Assert.Single(bll.GetPhysicalRequestDAByQueryEntity(new PhysicalRequestQueryEntity { PhysicalRequestID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(bll.GetAllPhysicalRequest().Tables[0].Select("PHYSICAL_REQUEST_ID = '" + id + "'"));
            Assert.Single(new PhysicalTagBLL(TestData.Pub()).GetAllPhysicalTag().Tables[0].Select("PHYSICAL_REQUEST_ID = '" + id + "'"));
            Assert.Single(new PhysicalTagBLL(TestData.Pub()).GetPhysicalTagByQueryEntity(new PhysicalTagQueryEntity { PhysicalRequestID = "= '" + id + "'", OwnerID = "= '" + s.Owner + "'", IsGetAll = true }).Tables[0].Rows);

            // "HOLD" sets the request's stock row to HOLD and returns an empty string; "OK" sets
            // it back.
            Assert.Equal(string.Empty, bll.InvHoldForPC(id, "HOLD"));
            Assert.Equal("HOLD", TestData.Sql("SELECT STATUS FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            bll.InvHoldForPC(id, "OK");
            Assert.Equal("OK", TestData.Sql("SELECT STATUS FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'").Rows[0][0]);

            PhysicalTagBLL tags = new PhysicalTagBLL(TestData.Pub());
            tag.CountQty = 18;
            tag.Status = "Counted";
            // The second argument selects the counting step: "Count" stores CountQty, returns "1"
            // and sets the request to Counted.
            Assert.Equal("1", tags.UpdatePhysicalTagList(new List<PhysicalTagInfo> { tag }, "Count"));
            Assert.Equal("Counted", TestData.Sql("SELECT STATUS FROM wh1.PHYSICAL_REQUEST WHERE PHYSICAL_REQUEST_ID = '" + id + "'").Rows[0][0]);
            tag.RecountQty = 17;
            tag.Status = "Recounted";
            // After "ReCount", the adjustment uses the recount: 17 - 20 = -3, not 18 - 20.
            tags.UpdatePhysicalTagList(new List<PhysicalTagInfo> { tag }, "ReCount");
            Assert.Equal(-3m, tags.GetPhysicalTagInfoByID(id, 1).AdjQty);
            Assert.Single(bll.GetPPCReviewByQueryEntity(new PhysicalRequestQueryEntity { PhysicalRequestID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            // Here the area bound is the whole condition "IS NULL", and the request still matches
            // with status Recounted.
            Assert.Single(bll.GetPPCReviewByQueryEntity(new PhysicalRequestQueryEntity { PhysicalRequestID = "= '" + id + "'", Status = "= 'Recounted'", AreaIdEnd = "IS NULL", IsGetAll = true }).Tables[0].Rows);
            // The review still shows the first count of 18 next to the recount.
            Assert.Equal(18m, Assert.Single(bll.GetPCReviewInfoByID(id).PhysicalTagInfos).CountQty);

            // Posting returns an empty string. It applies -3 to all three balances, writes
            // transactions summing to -3 and closes the request.
            Assert.Equal(string.Empty, bll.AdjustInventoryQtyForPc(id));
            Assert.Equal(17m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(17m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(17m, SkuLocQty(s, s.Loc));
            Assert.Equal(-3m, Qty("SELECT SUM(QTY) FROM wh1.INV_TRANS WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal("Closed", bll.GetPhysicalRequestInfoByID(id).Status);
        }

        /// <summary>
        /// A physical request whose owner has no stock; the tag list ends up holding exactly the
        /// tag inserted by hand below.
        /// </summary>
        [Fact]
        public void PhysicalTagsAreAddedCountedAndDeletedWithTheirRequest()
        {
            string owner = TestData.NewID("O");
            PhysicalRequestBLL bll = new PhysicalRequestBLL(TestData.Pub());
            string id = bll.InsertPhysicalRequest(new PhysicalRequestInfo { OwnerIdStart = owner, OwnerIdEnd = owner, OnlyNonEmptyLoc = "Y", Status = "New", CreatedBy = "tester" });
            PhysicalRequestInfo request = bll.GetPhysicalRequestInfoByID(id);
            request.SkuIdStart = "A";
            request.UpdatedBy = "tester";
            // UpdatePhysicalRequest returns the request ID, and the changed SKU start is read
            // back.
            Assert.Equal(id, bll.UpdatePhysicalRequest(request));
            Assert.Equal("A", bll.GetPhysicalRequestInfoByID(id).SkuIdStart);

            PhysicalTagBLL tags = new PhysicalTagBLL(TestData.Pub());
            // The tag refers to keys that were never seeded ("S1", "L1", "LT1", "P1");
            // InsertPhysicalTag returns the request ID.
            Assert.Equal(id, tags.InsertPhysicalTag(new PhysicalTagInfo { PhysicalRequestID = id, TagNo = 1, OwnerID = owner, SkuID = "S1", Loc = "L1", Lot = "LT1", LpnID = "P1", SysQty = 4, Status = "New", CreatedBy = "tester" }));
            Assert.Equal(new List<string> { "1" }, tags.GetPhysicalTagNoListByID(id));
            PhysicalTagInfo tag = tags.GetPhysicalTagInfoByID(id, 1);
            tag.CountQty = 3;
            tag.Status = "Counted";
            tag.UpdatedBy = "tester";
            // UpdatePhysicalTag returns the tag number as text.
            Assert.Equal("1", tags.UpdatePhysicalTag(tag));
            Assert.Equal(3m, tags.GetPhysicalTagInfoByID(id, 1).CountQty);
            // Updating the tag to Counted also sets the request's status to Counted.
            Assert.Equal("Counted", bll.GetPhysicalRequestInfoByID(id).Status);
            Assert.Equal(id, tags.DeletePhysicalTag(new List<string> { id }, new List<string> { "1" }));
            Assert.Empty(tags.GetPhysicalTagNoListByID(id));
            // The tags are deleted first, then the request by ID list.
            Assert.Equal(id, bll.DeletePhysicalRequest(new List<string> { id }));
            Assert.Null(bll.GetPhysicalRequestInfoByID(id));
        }

        /// <summary>
        /// Adds one Pending and one Completed MV task for the same document and LPN and queries
        /// them. Only the Pending one can be deleted.
        /// </summary>
        [Fact]
        public void TasksAreAddedQueriedUpdatedAndOnlyPendingOnesDeleted()
        {
            TaskMgtBLL bll = new TaskMgtBLL(TestData.Pub());
            string doc = TestData.NewID("D"), lpn = TestData.NewID("P");
            // Each call inserts a new task with the given status and returns its ID.
            Func<string, string> add = status => bll.InsertTaskDetail(new TaskDetailInfo { TaskType = "MV", DocID = doc, DocLineID = 1, FromLpnID = lpn, Qty = 4, Status = status, Priority = "5", StartTime = DateTime.Now, EndTime = DateTime.Now, CreatedBy = "tester" });
            string id = add("Pending"), done = add("Completed");
            TaskDetailInfo read = bll.GetTaskDetailByID(id);
            Assert.Equal(4m, read.Qty);
            read.Priority = "1";
            read.UpdatedBy = "tester";
            // UpdateTaskDetail returns the task ID, and the new priority "1" is read back.
            Assert.Equal(id, bll.UpdateTaskDetail(read));
            Assert.Equal("1", bll.GetTaskDetailByID(id).Priority);
            // Both tasks match by document and type, and both match by source LPN.
            Assert.Equal(2, bll.GetTaskDetailByQueryList(new TaskDetailQueryEntity { DocID = "= '" + doc + "'", TaskType = "= 'MV'", IsGetAll = true }).Tables[0].Rows.Count);
            Assert.Equal(2, bll.GetTaskDetailByQueryList(new TaskDetailQueryEntity { FromLpnID = "= '" + lpn + "'", IsGetAll = true }).Tables[0].Rows.Count);
            Assert.Equal(2, bll.GetAllTaskDetail().Tables[0].Select("DOC_ID = '" + doc + "'").Length);
            Assert.Equal(id, bll.DeleteTaskDetail(new List<string> { id }));
            Assert.Null(bll.GetTaskDetailByID(id));
            // Deleting the Completed task fails with a message starting F6050_001.
            Assert.StartsWith("F6050_001", Assert.ThrowsAny<Exception>(() => bll.DeleteTaskDetail(new List<string> { done })).Message);
        }

        /// <summary>
        /// Task manager user with area lines and an equipment profile. Each refused case has its
        /// own code: F6040_005 unknown profile, F6040_003 unknown area, F6040_002 user already a
        /// task manager, F6040_001 user not in the user master.
        /// </summary>
        [Fact]
        public void TaskManagerUserIsKeptWithItsAreasAndMustBeAUser()
        {
            string user = TestData.NewID("US"), area = TestData.NewID("AR");
            // The user is created in the user master first, and an area is created for the detail
            // line.
            new UserMstBLL(TestData.Pub()).Insert(new UserMstInfo { UserID = user, Passwd = "secret", CreatedBy = "tester", MaxUsers = int.MaxValue });
            new AreaBLL(TestData.Pub()).Insert(new AreaInfo { AreaID = area, CreatedBy = "tester" });
            TaskManagerUserBLL bll = new TaskManagerUserBLL(TestData.Pub());
            // InsertTaskManagerUser and InsertTaskManagerUserDetail both return the user ID.
            Assert.Equal(user, bll.InsertTaskManagerUser(new TaskManagerUserInfo { UserID = user, CreatedBy = "tester" }));
            TaskManagerUserDetailBLL lines = new TaskManagerUserDetailBLL(TestData.Pub());
            Assert.Equal(user, lines.InsertTaskManagerUserDetail(new TaskManagerUserDetailInfo { UserID = user, LineID = 1, AreaID = area, CreatedBy = "tester" }));
            Assert.Equal(area, Assert.Single(bll.GetTaskManagerUserByID(user).TaskManagerUserDetailInfos).AreaID);
            Assert.Single(bll.GetTaskManagerUserByQueryList(new TaskManagerUserQueryEntity { UserID = "= '" + user + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(bll.GetAllTaskManagerUser().Tables[0].Select("USER_ID = '" + user + "'"));
            string profile = TestData.NewID("EP");
            new EquipmentProfileBLL(TestData.Pub()).Insert(new EquipmentProfileInfo { EquipmentProfileID = profile, Descr = "Forklift", IsActive = "Y", CreatedBy = "tester" });
            TaskManagerUserInfo manager = bll.GetTaskManagerUserByID(user);
            manager.EquipmentProfileID = profile;
            manager.UpdatedBy = "tester";
            Assert.Equal(user, bll.UpdateTaskManagerUser(manager));
            Assert.Equal(profile, bll.GetTaskManagerUserByID(user).EquipmentProfileID);
            // The same object is reused with a profile key that was never inserted.
            manager.EquipmentProfileID = TestData.NewID("NO");
            Assert.StartsWith("F6040_005", Assert.ThrowsAny<Exception>(() => bll.UpdateTaskManagerUser(manager)).Message);
            string area2 = TestData.NewID("AR");
            new AreaBLL(TestData.Pub()).Insert(new AreaInfo { AreaID = area2, CreatedBy = "tester" });
            // Detail line "1" is read by user and line ID and moved to the second area.
            TaskManagerUserDetailInfo detail = lines.GetTaskManagerUserDetailByID(user, "1");
            Assert.Equal(area, detail.AreaID);
            detail.AreaID = area2;
            detail.UpdatedBy = "tester";
            Assert.Equal(user, lines.UpdateTaskManagerUserDetail(detail));
            Assert.Equal(area2, lines.GetTaskManagerUserDetailByID(user, "1").AreaID);

            Assert.StartsWith("F6040_003", Assert.ThrowsAny<Exception>(() => lines.InsertTaskManagerUserDetail(new TaskManagerUserDetailInfo { UserID = user, LineID = 2, AreaID = TestData.NewID("NO"), CreatedBy = "tester" })).Message);
            Assert.StartsWith("F6040_002", Assert.ThrowsAny<Exception>(() => bll.InsertTaskManagerUser(new TaskManagerUserInfo { UserID = user, CreatedBy = "tester" })).Message);
            Assert.StartsWith("F6040_001", Assert.ThrowsAny<Exception>(() => bll.InsertTaskManagerUser(new TaskManagerUserInfo { UserID = TestData.NewID("NO"), CreatedBy = "tester" })).Message);
            // Detail lines are deleted before the user; afterwards the by-key read gives null.
            lines.DeleteTaskManagerUserDetail(user, new List<string> { "1" });
            bll.DeleteTaskManagerUser(new List<string> { user });
            Assert.Null(bll.GetTaskManagerUserByID(user));
        }

        /// <summary>
        /// Holds the same 9 units in turn by location, by LPN, by owner and SKU, and by owner,
        /// releasing each hold before the next. Each time it checks both the row status and the
        /// lot's on-hold quantity.
        /// </summary>
        [Fact]
        public void HoldsByLocationLpnAndSkuHoldTheirStockAndReleaseIt()
        {
            string to;
            Stock s = NewMasterStock(9, out to);
            // The seeded LPN also gets an LPN row with 9 units and status OK.
            TestData.Exec("INSERT INTO wh1.LPN (LPN_ID, QTY, STATUS) VALUES ('" + s.Lpn + "', 9, 'OK')");
            InvHoldBLL bll = new InvHoldBLL(TestData.Pub());
            // Reads the stock row's status and the lot's ONHOLD_QTY together as "status|qty".
            Func<string> stock = () => TestData.Sql("SELECT ILLL.STATUS || '|' || IL.ONHOLD_QTY FROM wh1.INV_LOT_LOC_LPN ILLL JOIN wh1.INV_LOT IL ON IL.LOT = ILLL.LOT WHERE ILLL.LOT = '" + s.Lot + "'").Rows[0][0].ToString();
            foreach (InvHoldInfo hold in new[] { new InvHoldInfo { HoldType = "LotLocLpn", Loc = s.Loc }, new InvHoldInfo { HoldType = "LotLocLpn", LpnID = s.Lpn }, new InvHoldInfo { HoldType = "Sku", OwnerID = s.Owner, SkuID = s.Sku }, new InvHoldInfo { HoldType = "Owner", OwnerID = s.Owner } })
            {
                hold.IsHold = "Y";
                hold.HoldBy = hold.UpdatedBy = "tester";
                // The returned hold ID is kept on the same object and sent with the release below.
                hold.InvHoldID = bll.ExecuteInvHold(hold);
                Assert.Equal("HOLD|9.00000", stock());
                hold.IsHold = "N";
                bll.ExecuteInvHold(hold);
                Assert.Equal("OK|0.00000", stock());
            }
            // After the location hold is released, the LOCATION row reads OK.
            Assert.Equal("OK", TestData.Sql("SELECT STATUS FROM wh1.LOCATION WHERE LOC = '" + s.Loc + "'").Rows[0][0]);
            // An unknown location is refused with a message starting F5250_004.
            Assert.StartsWith("F5250_004", Assert.ThrowsAny<Exception>(() => bll.ExecuteInvHold(new InvHoldInfo { HoldType = "LotLocLpn", IsHold = "Y", Loc = TestData.NewID("NO"), UpdatedBy = "tester" })).Message);
        }

        /// <summary>
        /// Moves the whole LPN to the Piece location, then everything at that location back. The
        /// lot total stays 9, and two transactions are written in all.
        /// </summary>
        [Fact]
        public void RFMovesWholeLpnsAndLocations()
        {
            string to;
            Stock s = NewMasterStock(9, out to);
            RFInventoryMgtBLL bll = new RFInventoryMgtBLL(TestData.Pub());
            // An empty string means the LPN moved; its source row stays with QTY 0 rather than
            // being removed.
            Assert.Equal(string.Empty, bll.ExecInvMoveByLpnList(new List<string> { s.Lpn }, to));
            Assert.Equal(0m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(9m, LotLocLpnQty(s.Lot, to, s.Lpn));
            Assert.Equal(9m, SkuLocQty(s, to));
            // Of the inventory entries listed for the LPN, only the one at the target holds stock.
            Assert.Equal(to, Assert.Single(bll.GetInventoryListInfoByLpnID("LPN", s.Lpn).FindAll(i => i.Qty > 0)).Loc);

            // Moves the location's content back to the seeded location; the arguments are from,
            // then to.
            Assert.Equal(string.Empty, bll.ExecInvMoveByLoc(to, s.Loc));
            Assert.Equal(9m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(0m, SkuLocQty(s, to));
            Assert.Equal(9m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(2m, Qty("SELECT COUNT(*) FROM wh1.INV_TRANS WHERE LOT = '" + s.Lot + "'"));
            string unknown = TestData.NewID("NO");
            // An unknown LPN is reported in the returned text, which starts with "LPN: " and the
            // key, instead of being thrown.
            Assert.StartsWith("LPN: " + unknown, bll.ExecInvMoveByLpnList(new List<string> { unknown }, to));
        }

        /// <summary>
        /// Finds an LPN with its stock and splits its 9 units into 4 and 5 on two new LPNs. It also
        /// checks the split messages and ValueConvert padding.
        /// </summary>
        [Fact]
        public void LpnIsFoundWithItsStockAndSplitIntoNewLpns()
        {
            string to;
            Stock s = NewMasterStock(9, out to);
            LpnBLL lpns = new LpnBLL(TestData.Pub());
            // InsertLpn returns the LPN ID, which the filtered query and the full list then find.
            Assert.Equal(s.Lpn, lpns.InsertLpn(new LpnInfo { LpnID = s.Lpn, Qty = 9, Status = "OK", DocType = "IN", DocID = "R1", IsActive = "Y", CreatedBy = "tester" }));
            Assert.Single(lpns.GetLpnByQueryEntity(new LpnQueryEntity { LpnID = "= '" + s.Lpn + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(lpns.GeLpnAllInfo().Tables[0].Select("LPN_ID = '" + s.Lpn + "'"));

            InventoryMgtBLL bll = new InventoryMgtBLL(TestData.Pub());
            InventoryInfo inv = bll.GetInventoryInfoByLpnID(s.Lpn);
            // Reading inventory by LPN gives the seeded location, 9 units and IsLpnPick "N".
            Assert.Equal(new object[] { s.Loc, 9m, "N" }, new object[] { inv.Loc, inv.Qty, inv.IsLpnPick });
            string a = TestData.NewID("P"), b = TestData.NewID("P");
            // With split type "VeldeZa", 4 units go to LPN a and 5 to LPN b at the same lot and
            // location; an empty string means success.
            Assert.Equal(string.Empty, bll.LpnSplit(new List<LpnInfo> { new LpnInfo { LpnID = a, Qty = 4, Status = "OK", CreatedBy = "tester", UpdatedBy = "tester" },
                new LpnInfo { LpnID = b, Qty = 5, Status = "OK", CreatedBy = "tester", UpdatedBy = "tester" } }, inv, s.Lpn, "VeldeZa"));
            // The old LPN's row stays with 0, and the old LPN record turns inactive.
            Assert.Equal(new[] { 0m, 4m, 5m }, new[] { LotLocLpnQty(s.Lot, s.Loc, s.Lpn), LotLocLpnQty(s.Lot, s.Loc, a), LotLocLpnQty(s.Lot, s.Loc, b) });
            Assert.Equal("N", lpns.GetInfoByID(s.Lpn).IsActive);
            Assert.Equal(5m, lpns.GetInfoByID(b).Qty);
            // Any other split type gets a fixed message back instead of an exception.
            Assert.StartsWith("未找到与拆分类型", bll.LpnSplit(new List<LpnInfo>(), inv, s.Lpn, "Other"));
            // VeldeZaLpnSplit, called directly with no new LPNs and no inventory, returns a fixed
            // message.
            Assert.Equal("未找到匹配的数据进行拆分！", new LPNGenerate().VeldeZaLpnSplit(new List<LpnInfo>(), null, s.Lpn, TestData.Pub(), TestData.Prefix));
            // ValueConvert left-pads with zeros to the given width, so "42" becomes "00042";
            // longer input such as "123456" stays as it is.
            Assert.Equal("00042", new LPNGenerate().ValueConvert("42", 5));
            Assert.Equal("123456", new LPNGenerate().ValueConvert("123456", 5));
        }

        /// <summary>
        /// Imports two new LPNs from a one-column table, then checks that an import containing an
        /// existing LPN is refused.
        /// </summary>
        [Fact]
        public void LpnsAreImportedByDataOnceOnly()
        {
            LpnBLL bll = new LpnBLL(TestData.Pub());
            string a = TestData.NewID("P"), b = TestData.NewID("P");
            // The first array is the header "LPN", and each further array holds one LPN.
            Assert.Equal(string.Empty, bll.LPNImportByData(new[] { new[] { "LPN" }, new[] { a }, new[] { b } }));
            // Imported LPNs get status OK and document type IN, and are active.
            Assert.Equal(new[] { "OK", "IN", "Y" }, new[] { bll.GetInfoByID(b).Status, bll.GetInfoByID(b).DocType, bll.GetInfoByID(b).IsActive });
            // The existing LPN sits in the third array, counting the header, and the message names
            // it as a + "(3)".
            Assert.Contains(a + "(3)", Assert.ThrowsAny<Exception>(() => bll.LPNImportByData(new[] { new[] { "LPN" }, new[] { TestData.NewID("P") }, new[] { a } })).Message);
        }

        /// <summary>
        /// The seeded lot is found by owner and LOT_ATTR01 "A1", and by its lot ID, which returns
        /// its SKU.
        /// </summary>
        [Fact]
        public void LotAttributesAreFoundByTheirColumns()
        {
            Stock s = NewStock(1);
            LotAttributeBLL bll = new LotAttributeBLL(TestData.Pub());
            Assert.Equal(s.Lot, Assert.Single(bll.GetLotAttributeInfoByQueryEntity(new LotAttributeQueryEntity { OwnerID = "= '" + s.Owner + "'", LotAttr01 = "= 'A1'", IsGetAll = true }).Tables[0].Rows.Cast())["LOT"]);
            Assert.Equal(s.Sku, bll.GetLotAttributeInfoByID(s.Lot).SkuID);
        }

        /// <summary>
        /// Pallet counts for a receipt: inserting the same line twice leaves one record with line
        /// ID 10 and 2 pallets. An unknown SKU is refused with F4200_024.
        /// </summary>
        [Fact]
        public void PalletCountsOfAReceiptAreKeptAndMustNameItsSkus()
        {
            string to;
            Stock s = NewMasterStock(1, out to);
            // The SKU's pack is read back from wh1.SKU for the receipt line.
            string pack = TestData.Sql("SELECT PACK_ID FROM wh1.SKU WHERE SKU_ID = '" + s.Sku + "'").Rows[0][0].ToString();
            string receipt = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = s.Owner, Status = "New", IsActive = "Y", CreatedBy = "tester" });
            // One receipt line expecting 10 EA of the SKU.
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receipt, ReceiptLineID = 1, OwnerID = s.Owner, SkuID = s.Sku, PackID = pack, UomID = "EA", ExpectedQty = 10,
                Status = "New", IsPalletized = "N", ReceiptLot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", ReceiptDate = DateTime.Today }, CreatedBy = "tester" });
            InvPalletBLL bll = new InvPalletBLL(TestData.Pub());
            // Each call builds a pallet line for the receipt, type ASN, with 4 cases and 2 pallets
            // for the given SKU.
            Func<string, InvPalletInfo> line = sku => new InvPalletInfo { DocID = receipt, DocType = "ASN", OwnerID = s.Owner, SkuID = sku, Case = 4, Pallet = 2, BillingCase = 4, BillingPallet = 2, ExecDate = DateTime.Now, CreatedBy = "tester", UpdatedBy = "tester" };
            bll.InsertInvPallet(new List<InvPalletInfo> { line(s.Sku) });
            bll.InsertInvPallet(new List<InvPalletInfo> { line(s.Sku) });
            // After the second insert of the same line, a single record remains for the receipt
            // and type ASN, with LineID 10.
            InvPalletInfo read = Assert.Single(bll.GetInvPalletByIDAndType(receipt, "ASN"));
            Assert.Equal(new[] { 10m, 2m }, new[] { read.LineID, read.Pallet });
            Assert.Single(bll.GetAllInvPallet().Tables[0].Select("DOC_ID = '" + receipt + "'"));
            Assert.StartsWith("F4200_024", Assert.ThrowsAny<Exception>(() => bll.InsertInvPallet(new List<InvPalletInfo> { line(TestData.NewID("NO")) })).Message);
        }

        /// <summary>
        /// An INV_TRANS row written with SQL is found by lot, by ID with its quantity 3, and in the
        /// full list.
        /// </summary>
        [Fact]
        public void TransactionsAreQueriedByTheirColumns()
        {
            string trans = TestData.NewID("T"), lot = TestData.NewID("L");
            TestData.Exec(string.Format("INSERT INTO wh1.INV_TRANS (TRANS_ID, TRANS_TYPE, LOT, QTY, TRANS_DATE, STATUS) VALUES ('{0}', 'MV', '{1}', 3, LOCALTIMESTAMP, 'OK')", trans, lot));
            InvTransBLL bll = new InvTransBLL(TestData.Pub());
            DataTable rows = bll.GetInfoByInvTransQueryEntity(new InvTransQueryEntity { Lot = "= '" + lot + "'", IsGetAll = true }).Tables[0];
            Assert.Equal(trans, Assert.Single(rows.Rows.Cast())["TRANS_ID"]);
            Assert.Equal(3m, bll.GetInfoByID(trans).Qty);
            Assert.Single(bll.GetAllInvTransInfo().Tables[0].Select("TRANS_ID = '" + trans + "'"));
        }
    }
}
