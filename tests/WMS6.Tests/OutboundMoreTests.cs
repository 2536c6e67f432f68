/*
 * Lays out warehouse rows with raw SQL through TestData.Exec or with BLL inserts, then checks the
 * outbound lookups and edits of the RF, load, cross-order and shipment-container BLLs against
 * them. Every key comes from TestData.NewID, so rows from other runs sharing the database do not
 * change the counts. The Order and Wave helpers build one record in a chosen status. Each lookup
 * is then called once with a record whose status should match and once with one whose status
 * should not. Rows reduces a returned DataSet to a single number that can be asserted.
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
    /// Outbound lookups of the RF screens, cross orders and shipment containers, on rows arranged with plain SQL.
    /// </summary>
    public class OutboundMoreTests
    {
        /// <summary>
        /// An order of one line (SKU1, 5) for owner O1 in the given status.
        /// </summary>
        private static string Order(string status)
        {
            // The same fresh id keys both the header and its single line, and both rows carry the
            // requested status, so a status filter on either table can match.
            string id = TestData.NewID("SO");
            TestData.Exec(string.Format("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('{0}', 'O1', 'Standard', '{1}');"
                + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY) VALUES ('{0}', 1, 'O1', 'SKU1', '{1}', 5)", id, status));
            return id;
        }

        /// <summary>
        /// Creates the wave through WaveBLL.InsertWave rather than raw SQL and returns the
        /// generated id.
        /// </summary>
        private static string Wave(string status)
        {
            string id = TestData.NewID("WV");
            new WaveBLL(TestData.Pub()).InsertWave(new WaveInfo { WaveID = id, Status = status, CreatedBy = "tester" });
            return id;
        }

        /// <summary>
        /// Counts only the first table of the DataSet, which is where every lookup below is
        /// checked.
        /// </summary>
        private static int Rows(DataSet ds)
        {
            return ds.Tables[0].Rows.Count;
        }

        [Fact]
        public void TheRFListsOrdersWavesAndLoadsOnlyInTheStatusesOfEachStep()
        {
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            // Three orders in three statuses let each RF step be checked against one order it
            // should list and one it should skip.
            string fresh = Order("New"), allocated = Order("Allocated"), picked = Order("Picked");
            // Both counts go into one array so a single assertion covers both cases. For example,
            // pick info gives 1 row for the New order and 0 for the Picked one.
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetAllAvailableSalesOrderPickInfo(fresh)), Rows(bll.GetAllAvailableSalesOrderPickInfo(picked)) });
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetOrdersByPickAllocateInfo(allocated, null)), Rows(bll.GetOrdersByPickAllocateInfo(fresh, null)) });
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetAllAvailableSalesOrderShipInfo(picked)), Rows(bll.GetAllAvailableSalesOrderShipInfo(allocated)) });
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetPackageShippingInfo(picked)), Rows(bll.GetPackageShippingInfo(fresh)) });
            // With null in place of an order id, ship info is not narrowed to one order, and the
            // Picked order must be among its ORDER_ID values.
            Assert.Contains(picked, bll.GetAllAvailableSalesOrderShipInfo(null).Tables[0].Rows.Cast().ConvertAll(r => r["ORDER_ID"]));

            string allocatedWave = Wave("Allocated"), pickedWave = Wave("Picked");
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetWaveByQueryListPickInfo(allocatedWave, null)), Rows(bll.GetWaveByQueryListPickInfo(pickedWave, null)) });
            // The Picked wave is hidden when null is passed above, but a condition string in that
            // argument brings it back as 1 row.
            Assert.Equal(1, Rows(bll.GetWaveByQueryListPickInfo(pickedWave, " STATUS = 'Picked'")));
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetWaveByQueryListShippingInfo(pickedWave)), Rows(bll.GetWaveByQueryListShippingInfo(allocatedWave)) });
            Assert.Equal(new[] { 1, 0 }, new[] { Rows(bll.GetPackageWaveInfo(pickedWave)), Rows(bll.GetPackageWaveInfo(allocatedWave)) });

            LoadBLL loads = new LoadBLL(TestData.Pub());
            // InsertLoadInfo returns the new load id, which then keys the detail row and the
            // lookups.
            string load = loads.InsertLoadInfo(new LoadHeaderInfo { Status = "New" });
            loads.InsertLoadDetailInfo(picked, load, "10");
            Assert.Equal(1, Rows(bll.GetLoadOrdersShippingInfo(load)));
            Assert.Equal(picked, Assert.Single(bll.GetLoadDetailListByID(load)).OrderID);
            // Once the load header is marked Shipped, its orders drop out of the shipping lookup
            // even though the detail row remains.
            TestData.Exec("UPDATE wh1.LOAD_HEADER SET STATUS = 'Shipped' WHERE LOAD_ID = '" + load + "'");
            Assert.Equal(0, Rows(bll.GetLoadOrdersShippingInfo(load)));
        }

        [Fact]
        public void ScanningAnLpnOfALaterLotThanTheRotationRuleWantsGivesAWarning()
        {
            // Every key is built from one owner prefix, so the rule, lots, LPNs and order belong
            // together and to no other test.
            string owner = TestData.NewID("O"), rule = owner + "RR", order = owner + "SO";
            // The rule orders lots by RECEIPT_DATE ascending. Lot A was received before lot B,
            // each LPN holds 5 of S1, and the order line for 3 points at the rule through
            // SKU_ROTATION.
            TestData.Exec(string.Format("INSERT INTO wh1.ROTATION_RULE (ROTATION_RULE_ID) VALUES ('{1}');"
                + "INSERT INTO wh1.ROTATION_RULE_DETAIL (ROTATION_RULE_ID, LINE_ID, LOT_ATTRIBUTES, ROTATION, IS_ACTIVE) VALUES ('{1}', 1, 'RECEIPT_DATE', 'ASC', 'Y');"
                + "INSERT INTO wh1.LOT_ATTRIBUTE (LOT, OWNER_ID, SKU_ID, LOT_ATTR01, LOT_ATTR09, RECEIPT_DATE) VALUES ('{0}A', '{0}', 'S1', '', '', '2024-01-01'), ('{0}B', '{0}', 'S1', '', '', '2024-02-01');"
                + "INSERT INTO wh1.INV_LOT_LOC_LPN (LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY, PICKINPROCESS_QTY, PENDING_MOVE_IN, ARCHIVE_QTY) VALUES "
                + "('{0}A', 'LOC1', '{0}LA', '{0}', 'S1', 5, 0, 0, 0, 0, 0, 0), ('{0}B', 'LOC1', '{0}LB', '{0}', 'S1', 5, 0, 0, 0, 0, 0, 0);"
                + "INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('{2}', '{0}', 'Standard', 'New');"
                + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, PICKED_QTY, SKU_ROTATION, LOT_ATTR01, LOT_ATTR09) VALUES ('{2}', 1, '{0}', 'S1', 'New', 3, 0, '{1}', '', '')", owner, rule, order));
            RFOutboundBLL bll = new RFOutboundBLL(TestData.Pub());
            // The LPN of the earliest lot gives an empty string. The LPN of the later lot gives a
            // text containing "Lot". An LPN that does not exist also gives an empty string.
            Assert.Equal("", bll.GetRotationRuleByPickInfo(owner + "LA", null, order));
            Assert.Contains("Lot", bll.GetRotationRuleByPickInfo(owner + "LB", null, order));
            Assert.Equal("", bll.GetRotationRuleByPickInfo(TestData.NewID("NOLPN"), null, order));
        }

        [Fact]
        public void CrossOrdersFindTheReceiptsOfTheirPurchaseOrderAndAreUpdatedWithTheirLines()
        {
            string owner = TestData.NewID("O"), id = TestData.NewID("X"), receipt = TestData.NewID("RC");
            // The owner is inserted as a trade partner and linked to user tester in
            // sysadm.USER_OWNER before any cross-order call is made.
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            XordersBLL bll = new XordersBLL(TestData.Pub());
            XorderDetailBLL detailBLL = new XorderDetailBLL(TestData.Pub());
            // InsertXorders saves the header with its one line of quantity 4 and returns the order
            // id.
            Assert.Equal(id, bll.InsertXorders(new XordersInfo { OrderID = id, OwnerID = owner, XOrderDetailInfos = new List<XorderDetailInfo> { new XorderDetailInfo { LineID = 1, OwnerID = owner, SkuID = "SKU1", OriginalQty = 4, Status = "New" } } }));
            // The receipt refers to the cross order through PO_ID, which is the link the
            // purchase-order query follows.
            TestData.Exec("INSERT INTO wh1.RECEIPT (RECEIPT_ID, OWNER_ID, STATUS, PO_ID) VALUES ('" + receipt + "', '" + owner + "', 'New', '" + id + "')");
            // The query entity's fields hold SQL fragments that include their operator, for
            // example "= 'id'". IsGetAll is set as well.
            DataTable receipts = bll.GetXordersReceiptPurchaseOrderByQueryList(new XordersQueryEntity { PoID = "= '" + id + "'", OwnerID = " = '" + owner + "'", IsGetAll = true }).Tables[0];
            Assert.Equal(receipt, Assert.Single(receipts.Rows.Cast())["RECEIPT_ID"]);

            XordersInfo read = bll.GetXordersInfoByID(id);
            read.OwnerID = "O2";
            read.UpdatedBy = "editor";
            // The update returns the order id. The re-read then shows the new owner and updater,
            // and the status is still New.
            Assert.Equal(id, bll.UpdateXOrdres(read));
            read = bll.GetXordersInfoByID(id);
            Assert.Equal(new[] { "O2", "editor", "New" }, new[] { read.OwnerID, read.UpdatedBy, read.Status });
            XorderDetailInfo line = detailBLL.GetXorderDetailInfoByID(id, "1");
            line.OriginalQty = 6;
            // UpdateXOrdreDetail returns the line id as a string. The re-read quantity compares as
            // the decimal 6.
            Assert.Equal("1", detailBLL.UpdateXOrdreDetail(line));
            Assert.Equal(6m, detailBLL.GetXorderDetailInfoByID(id, "1").OriginalQty);
            bll.DeleteXorders(new List<string> { id });
        }

        [Fact]
        public void ShipmentContainersAreImportedFromASheetScannedAndDeleted()
        {
            string order = Order("Picked"), box = TestData.NewID("BOX"), scanned = TestData.NewID("BOX"), type = TestData.NewID("CT");
            // The carton type is inserted first so that the sheet's CONTAINER_TYPE column names an
            // existing type.
            new CartonBLL(TestData.Pub()).Insert(new CartonInfo { CartonType = type, CreatedBy = "tester" });
            ShipmentContainerBLL bll = new ShipmentContainerBLL(TestData.Pub());
            // Row one of the sheet is this header, so data rows are numbered from 2 in the error
            // messages.
            string[] header = { "CONTAINER_ID", "CONTAINER_TYPE", "ORDER_ID", "ORDER_LINE_ID", "OWNER_ID", "SKU_ID", "QTY" };
            // An empty string means the import succeeded. The stored row then reads back as active
            // Y with status OK.
            Assert.Equal("", bll.ShippingContainerDetailImportByData(new[] { header, new[] { box, type, order, "1", "O1", "SKU1", "2" } }));
            ShipmentContainerInfo read = bll.GetShipmentContainerByID(box, order);
            Assert.Equal(new object[] { "SKU1", 2m, "Y", "OK" }, new object[] { read.SkuID, read.Qty, read.IsActive, read.Status });
            // A SKU that is not on the order line, or an order id that does not exist, makes the
            // import throw. The exact message names sheet row 2.
            Assert.Equal("行号(2)货品代码有误，订单行(1)不存在该货品!", Assert.ThrowsAny<Exception>(() => bll.ShippingContainerDetailImportByData(new[] { header, new[] { box, type, order, "1", "O1", "SKU9", "2" } })).Message);
            Assert.Equal("行号(2)订单号有误，系统不存在该发货订单!", Assert.ThrowsAny<Exception>(() => bll.ShippingContainerDetailImportByData(new[] { header, new[] { box, type, "NO" + order, "1", "O1", "SKU1", "2" } })).Message);
            string other = Order("Picked"), otherBox = TestData.NewID("BOX");
            string[][] twoOrders = { header, new[] { box, type, order, "1", "O1", "SKU1", "2" }, new[] { otherBox, type, other, "1", "O1", "SKU1", "3" } };
            // Importing the same two-order sheet twice still succeeds, and the second order ends
            // up with exactly one container, not two.
            Assert.Equal("", bll.ShippingContainerDetailImportByData(twoOrders));
            Assert.Equal("", bll.ShippingContainerDetailImportByData(twoOrders));
            Assert.Single(bll.GetShipmentContainerByOrderID(other));

            ShipmentContainerInfo scan = new ShipmentContainerInfo { ContainerID = scanned, ContainerType = type, OrderID = order, OrderLineID = 1, OwnerID = "O1", SkuID = "SKU1", Qty = 1, IsActive = "Y", CreatedBy = "tester" };
            Assert.Equal("SKU1", bll.ScanShipmentContainer(new List<ShipmentContainerInfo> { scan }));
            // After the scan the container has two rows. One has an empty SKU and IS_ACTIVE N, the
            // other has SKU1 and Y. Ordering by SKU_ID puts the empty one first.
            Assert.Equal(new[] { "|N", "SKU1|Y" }, TestData.Sql("SELECT SKU_ID || '|' || IS_ACTIVE FROM wh1.SHIPMENT_CONTAINER WHERE CONTAINER_ID = '" + scanned + "' ORDER BY SKU_ID").Rows.Cast().ConvertAll(r => r[0]).ToArray());

            // DeleteShipmentContainer returns each deleted id followed by a semicolon. Afterwards
            // the container can no longer be read for the order.
            Assert.Equal(box + ";", bll.DeleteShipmentContainer(new List<string> { box }));
            Assert.Null(bll.GetShipmentContainerByID(box, order));
        }
    }
}
