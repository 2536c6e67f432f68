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
    /// The inventory jobs of warehouse WH1: queries, moves, adjustments, holds, counts and tasks. Stock is laid
    /// down with plain SQL (receiving is the inbound module's job): a lot with its attributes, one lot/location/LPN
    /// row and its SKU/location row, so that the three balances can be checked after each job.
    /// </summary>
    public class InventoryTests
    {
        private sealed class Stock
        {
            public string Owner = TestData.NewID("O"), Sku = TestData.NewID("S"), Lot = TestData.NewID("L"), Loc = TestData.NewID("A"), Lpn = TestData.NewID("P");
        }

        private static Stock NewStock(decimal qty)
        {
            Stock s = new Stock();
            TestData.Exec(string.Format("INSERT INTO wh1.LOT_ATTRIBUTE (LOT, OWNER_ID, SKU_ID, LOT_ATTR01, RECEIPT_DATE) VALUES ('{0}', '{1}', '{2}', 'A1', LOCALTIMESTAMP);"
                + "INSERT INTO wh1.INV_LOT (LOT, OWNER_ID, SKU_ID, QTY, PREALLOCATED_QTY, ALLOCATED_QTY, PICKED_QTY, ONHOLD_QTY, STATUS) VALUES ('{0}', '{1}', '{2}', {5}, 0, 0, 0, 0, 'OK');"
                + "INSERT INTO wh1.INV_LOT_LOC_LPN (LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY, PICKINPROCESS_QTY, PENDING_MOVE_IN, ARCHIVE_QTY, STATUS) VALUES ('{0}', '{3}', '{4}', '{1}', '{2}', {5}, 0, 0, 0, 0, 0, 0, 'OK');"
                + "INSERT INTO wh1.INV_SKU_LOC (OWNER_ID, SKU_ID, LOC, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY) VALUES ('{1}', '{2}', '{3}', {5}, 0, 0, 0)",
                s.Lot, s.Owner, s.Sku, s.Loc, s.Lpn, qty));
            return s;
        }

        private static decimal Qty(string sql)
        {
            DataTable t = TestData.Sql(sql);
            return t.Rows.Count == 0 ? -1 : Convert.ToDecimal(t.Rows[0][0]);
        }

        private static decimal LotLocLpnQty(string lot, string loc, string lpn)
        {
            return Qty(string.Format("SELECT QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '{0}' AND LOC = '{1}' AND LPN_ID = '{2}'", lot, loc, lpn));
        }

        private static decimal SkuLocQty(Stock s, string loc)
        {
            return Qty(string.Format("SELECT QTY FROM wh1.INV_SKU_LOC WHERE OWNER_ID = '{0}' AND SKU_ID = '{1}' AND LOC = '{2}'", s.Owner, s.Sku, loc));
        }

        [Fact]
        public void StockIsFoundByLotLocationLpnWithItsLotAttributesAndAvailableQuantity()
        {
            Stock s = NewStock(40);
            TestData.Exec("UPDATE wh1.INV_LOT_LOC_LPN SET ALLOCATED_QTY = 15 WHERE LOT = '" + s.Lot + "'");
            InvLotLocLpnBLL bll = new InvLotLocLpnBLL(TestData.Pub());

            DataTable rows = bll.GetInvLotLocLpnByQueryEntity(new InvLotLocLpnQueryEntity { OwnerID = "= '" + s.Owner + "'", LotAttr01 = "= 'A1'", IsGetAll = true }).Tables[0];
            Assert.Single(rows.Rows);
            Assert.Equal(s.Lpn, rows.Rows[0]["LPN_ID"]);
            Assert.Equal(25m, Convert.ToDecimal(rows.Rows[0]["AVAILABLE_QTY"]));
            Assert.Equal(40m, bll.GetInvLotLocLpnByID(s.Lot, s.Loc, s.Lpn).Qty);
        }

        [Fact]
        public void InventoryQueryNamesTheViewColumns()
        {
            Stock s = NewStock(12);
            DataTable rows = new InventoryMgtBLL(TestData.Pub()).GetInventoryByQueryEnetiy(new InventoryQueryEntity { OwnerID = "= '" + s.Owner + "'", LotAttribute1 = "= 'A1'", IsGetAll = true }).Tables[0];
            Assert.Single(rows.Rows);
            Assert.Equal(s.Loc, rows.Rows[0]["LOC"]);
            Assert.Equal(12m, Convert.ToDecimal(rows.Rows[0]["AVAILABLE_QTY"]));
        }

        [Fact]
        public void MoveTakesFromTheSourceAddsToTheTargetAndWritesItsTransaction()
        {
            Stock s = NewStock(30);
            string to = TestData.NewID("B");
            TestData.Exec("INSERT INTO wh1.LOCATION (LOC) VALUES ('" + to + "')");
            string trans = new InventoryMgtBLL(TestData.Pub()).ExecuteInvMoves(new List<InvMovesInfo> { new InvMovesInfo {
                FromLot = s.Lot, FromLoc = s.Loc, FromLpn = s.Lpn, FromOwnerID = s.Owner, FromSkuID = s.Sku, FromMoveQty = 12,
                ToLot = s.Lot, ToLoc = to, ToLpn = s.Lpn, ToOwnerID = s.Owner, ToSkuID = s.Sku, MoveQty = 12, UpdatedBy = "tester" } });

            Assert.Equal(18m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(12m, LotLocLpnQty(s.Lot, to, s.Lpn));
            Assert.Equal(18m, SkuLocQty(s, s.Loc));
            Assert.Equal(12m, SkuLocQty(s, to));
            Assert.Equal(30m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            DataTable t = TestData.Sql("SELECT FROM_LOC, TO_LOC, QTY FROM wh1.INV_TRANS WHERE TRANS_ID = '" + trans.TrimEnd(',') + "'");
            Assert.Equal(new object[] { s.Loc, to, 12m }, new[] { t.Rows[0][0], t.Rows[0][1], Convert.ToDecimal(t.Rows[0][2]) });

        }

        [Fact]
        public void AdjustmentChangesTheThreeBalancesAndIsListedWithItsLine()
        {
            Stock s = NewStock(20);
            string adj = TestData.NewID("ADJ");
            TestData.Exec(string.Format("INSERT INTO wh1.ADJUSTMENT (ADJUSTMENT_ID, OWNER_ID, ADJUSTMENT_DATE, IS_ACTIVE) VALUES ('{0}', '{1}', LOCALTIMESTAMP, 'Y')", adj, s.Owner));
            AdjustmentBLL bll = new AdjustmentBLL(TestData.Pub());
            bll.ExecuteInvAdjustment(new AdjustmentDetailInfo { AdjustmentID = adj, LineID = 10, OwnerID = s.Owner, SkuID = s.Sku, Lot = s.Lot, Loc = s.Loc, LpnID = s.Lpn, Qty = -5, ReasonCode = "DMG", CreatedBy = "tester", UpdatedBy = "tester" });

            Assert.Equal(15m, Qty("SELECT QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'"));
            Assert.Equal(15m, LotLocLpnQty(s.Lot, s.Loc, s.Lpn));
            Assert.Equal(15m, SkuLocQty(s, s.Loc));
            Assert.Equal(-5m, Qty("SELECT QTY FROM wh1.INV_TRANS WHERE LOT = '" + s.Lot + "'"));

            AdjustmentInfo read = bll.GetAdJustMentInfoByID(adj);
            Assert.Equal("DMG", Assert.Single(read.AdjustmentDetail).ReasonCode);
            Assert.Single(bll.GetAdJustMentInfoByQueryEntity(new AdjustmentQueryEntity { AdjustmentID = "= '" + adj + "'", ReasonCode = "= 'DMG'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(adj, bll.DeleteAdJustMent(new List<string> { adj }));
            Assert.Equal(-1m, Qty("SELECT COUNT(*) - 1 FROM wh1.ADJUSTMENT_DETAIL WHERE ADJUSTMENT_ID = '" + adj + "'"));
        }

        [Fact]
        public void LotHoldHoldsTheLotAndItsStockAndReleaseFreesThem()
        {
            Stock s = NewStock(9);
            InvHoldBLL bll = new InvHoldBLL(TestData.Pub());
            string id = bll.ExecuteInvHold(new InvHoldInfo { HoldType = "LotLocLpn", IsHold = "Y", Lot = s.Lot, HoldBy = "tester", UpdatedBy = "tester" });
            Assert.Equal("HOLD|9.00000", TestData.Sql("SELECT STATUS || '|' || ONHOLD_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Equal("HOLD", TestData.Sql("SELECT STATUS FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Single(bll.GetInvHoldInfoByQueryEntity(new InvHoldQueryEntity { Lot = "= '" + s.Lot + "'", IsHold = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            bll.ExecuteInvHold(new InvHoldInfo { InvHoldID = id, HoldType = "LotLocLpn", IsHold = "N", Lot = s.Lot, UpdatedBy = "tester" });
            Assert.Equal("OK|0.00000", TestData.Sql("SELECT STATUS || '|' || ONHOLD_QTY FROM wh1.INV_LOT WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Equal("OK", TestData.Sql("SELECT STATUS FROM wh1.INV_LOT_LOC_LPN WHERE LOT = '" + s.Lot + "'").Rows[0][0]);
            Assert.Equal("tester", TestData.Sql("SELECT RELEASED_BY FROM wh1.INV_HOLD WHERE INV_HOLD_ID = '" + id + "'").Rows[0][0]);

            Exception unknown = Assert.ThrowsAny<Exception>(() => bll.ExecuteInvHold(new InvHoldInfo { HoldType = "LotLocLpn", IsHold = "Y", Lot = TestData.NewID("NOLOT"), UpdatedBy = "tester" }));
            Assert.StartsWith("F5250_005", unknown.Message);
        }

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

        [Fact]
        public void TransactionsAreQueriedByTheirColumns()
        {
            string trans = TestData.NewID("T"), lot = TestData.NewID("L");
            TestData.Exec(string.Format("INSERT INTO wh1.INV_TRANS (TRANS_ID, TRANS_TYPE, LOT, QTY, TRANS_DATE, STATUS) VALUES ('{0}', 'MV', '{1}', 3, LOCALTIMESTAMP, 'OK')", trans, lot));
            InvTransBLL bll = new InvTransBLL(TestData.Pub());
            DataTable rows = bll.GetInfoByInvTransQueryEntity(new InvTransQueryEntity { Lot = "= '" + lot + "'", IsGetAll = true }).Tables[0];
            Assert.Equal(trans, Assert.Single(rows.Rows.Cast())["TRANS_ID"]);
            Assert.Equal(3m, bll.GetInfoByID(trans).Qty);
        }
    }
}
