/*
 * Drives the WH1 inbound business layer end to end against the database, from transfers in transit
 * and LPNs through purchase orders, receipts, receiving, palletizing, RF screens and putaway. Each
 * test makes its own records under IDs from TestData.NewID, runs the flow through the BLL classes,
 * and checks both the return values and rows read straight from wh1 tables with TestData.Sql.
 * MasterData builds the owner, zone, locations, pack, lot template and SKU most tests need and
 * returns them in a fixed order (owner, staging location, bin, pack, SKU) that NewReceipt, Receive
 * and the tests index into. Query entities take SQL condition fragments such as "= 'id'" rather
 * than bare values. Every BLL is created with TestData.Pub().
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// Inbound jobs of warehouse WH1: transfers in transit, LPNs, purchase orders, receipts (ASN), receiving and putaway.
    /// </summary>
    public class InboundTests
    {
        /// <summary>
        /// Builds a transfer line that is fully shipped and not yet received: Qty and ShippedQty
        /// are both qty, and LineID and OrderLineID are both line. Passing the same line number
        /// twice gives the duplicate-line case in DuplicateTransferOrTransferLineIsRefused.
        /// </summary>
        private static IntransitDetailInfo TransitLine(int line, decimal qty)
        {
            return new IntransitDetailInfo { LineID = line, OrderLineID = line, OwnerID = "O1", SkuID = "S1", PackID = "STD", UomID = "EA", Qty = qty, ShippedQty = qty, Status = "New" };
        }

        /// <summary>
        /// Follows one transfer through header insert with two lines, read, derived status, query,
        /// update, line-level insert, update and delete, and finally header delete.
        /// </summary>
        [Fact]
        public void TransfersInTransitAreInsertedReadQueriedUpdatedAndDeleted()
        {
            IntransitBLL bll = new IntransitBLL(TestData.Pub());
            string id = TestData.NewID("IT");
            IntransitInfo info = new IntransitInfo { IntransitID = id, OwnerID = "O1", OrderID = "SO" + id, Status = "New", IsActive = "Y", CreatedBy = "tester",
                IntransitDetailInfos = new List<IntransitDetailInfo> { TransitLine(1, 10), TransitLine(2, 5) } };
            // InsertIntransitInfo returns the header ID on success, and the header and both lines
            // are written together.
            Assert.Equal(id, bll.InsertIntransitInfo(info));

            // Reading a transfer by ID also takes the warehouse, TestData.WH. The same call
            // returning null at the end is how deletion is checked.
            IntransitInfo read = bll.GetIntransitInfoByID(id, TestData.WH);
            Assert.Equal("SO" + id, read.OrderID);
            // Lines come back in line order, so the quantities read 10 then 5, matching
            // TransitLine(1, 10) and TransitLine(2, 5).
            Assert.Equal(new[] { 10m, 5m }, read.IntransitDetailInfos.ConvertAll(d => d.Qty).ToArray());
            // The stored status is "New", but the status worked out from lines that are shipped
            // and not received is "InTransit".
            Assert.Equal("InTransit", bll.GetIntransitInfoStatus(read));
            // Each field holds a condition fragment: the ID must match exactly and the owner must
            // match LIKE 'O%'. IsGetAll is set on every query entity in this file.
            DataSet found = bll.GetIntransitInfoByQueryEntity(new IntransitQueryEntity { IntransitID = "= '" + id + "'", OwnerID = "LIKE 'O%'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);
            // GetAllIntransit returns the whole table, so the test only checks that this
            // transfer's INTRANSIT_ID is among the rows.
            Assert.Contains(bll.GetAllIntransit().Tables[0].Rows.Cast<DataRow>(), r => id.Equals(r["INTRANSIT_ID"]));

            read.Remark = "by truck";
            // UpdateIntransitInfo also returns the header ID. The remark is read back to show the
            // update was saved.
            Assert.Equal(id, bll.UpdateIntransitInfo(read));
            Assert.Equal("by truck", bll.GetIntransitInfoByID(id, TestData.WH).Remark);

            IntransitDetailBLL detailBLL = new IntransitDetailBLL(TestData.Pub());
            Assert.Equal("3", detailBLL.InsertIntransitDetail(new IntransitDetailInfo { IntransitID = id, LineID = 3, OrderLineID = 3, OwnerID = "O1", SkuID = "S2", PackID = "STD", UomID = "EA", Qty = 2, Status = "New", CreatedBy = "tester" }));
            // Querying on both transfer ID and line ID gives exactly the new line, whose SKU_ID is
            // S2.
            Assert.Equal("S2", ((DataRow)Assert.Single(detailBLL.GetIntransitDetailInfoByQueryEntity(new IntransitDetailQueryEntity { IntransitID = "= '" + id + "'", LineID = "= 3", IsGetAll = true }).Tables[0].Rows))["SKU_ID"]);
            // The transfer now has three lines, 1 and 2 from the header plus 3. DataTable.Select
            // filters the full table in memory.
            Assert.Equal(3, detailBLL.GetAllIntransitDetail().Tables[0].Select("INTRANSIT_ID = '" + id + "'").Length);
            detailBLL.DeleteIntransitDetail(new List<string> { id }, new List<string> { "3" });
            IntransitDetailInfo line = detailBLL.GetIntransitDetailInfoByID(id, "2");
            line.ReceivedQty = 5;
            detailBLL.UpdateIntransitDetail(line);
            Assert.Equal("Completed", detailBLL.GetIntransitDetailStatus(detailBLL.GetIntransitDetailInfoByID(id, "2")));
            detailBLL.DeleteIntransitDetail(new List<string> { id }, new List<string> { "2" });
            Assert.Single(detailBLL.GetIntransitDetailInfoListByID(id));

            bll.DeleteIntransitInfo(new List<string> { id });
            // Deleting the header also removes its detail rows. The next check reads
            // wh1.INTRANSIT_DETAIL directly to prove it.
            Assert.Null(bll.GetIntransitInfoByID(id, TestData.WH));
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.INTRANSIT_DETAIL WHERE INTRANSIT_ID = '" + id + "'").Rows.Count);
        }

        /// <summary>
        /// Checks the two refusal codes of InsertIntransitInfo and that a refused insert leaves no
        /// header behind.
        /// </summary>
        [Fact]
        public void DuplicateTransferOrTransferLineIsRefused()
        {
            IntransitBLL bll = new IntransitBLL(TestData.Pub());
            string id = TestData.NewID("IT");
            // The first insert has no lines and must succeed, so that the second insert is a pure
            // duplicate of the header.
            bll.InsertIntransitInfo(new IntransitInfo { IntransitID = id, Status = "New", CreatedBy = "tester" });
            Exception ex = Assert.ThrowsAny<Exception>(() => bll.InsertIntransitInfo(new IntransitInfo { IntransitID = id, CreatedBy = "tester" }));
            // A repeated transfer ID is refused with an exception whose message starts with
            // F13500_001.
            Assert.StartsWith("F13500_001", ex.Message);

            string other = TestData.NewID("IT");
            // A fresh ID whose two lines both carry line number 1 is refused with F13500_002.
            ex = Assert.ThrowsAny<Exception>(() => bll.InsertIntransitInfo(new IntransitInfo { IntransitID = other, CreatedBy = "tester",
                IntransitDetailInfos = new List<IntransitDetailInfo> { TransitLine(1, 1), TransitLine(1, 2) } }));
            Assert.StartsWith("F13500_002", ex.Message);
            // The header of the refused transfer is not stored either, so the insert is all or
            // nothing in this case.
            Assert.Null(bll.GetIntransitInfoByID(other, TestData.WH));
        }

        /// <summary>
        /// Inserts two LPNs where one ID is the other plus "7", then checks update, prefix lookup
        /// and delete.
        /// </summary>
        [Fact]
        public void LpnsAreInsertedUpdatedFoundByPrefixAndDeleted()
        {
            LpnBLL bll = new LpnBLL(TestData.Pub());
            string id = TestData.NewID("L");
            // InsertLpn returns the LPN ID. The first LPN starts at quantity 0 and is tied to
            // document R1 of type IN.
            Assert.Equal(id, bll.InsertLpn(new LpnInfo { LpnID = id, Qty = 0, Status = "OK", DocType = "IN", DocID = "R1", IsActive = "Y", CreatedBy = "tester" }));
            // The second LPN shares the first one's ID as its prefix and is one character longer.
            Assert.Equal(id + "7", bll.InsertLpn(new LpnInfo { LpnID = id + "7", Status = "OK", CreatedBy = "tester" }));

            LpnInfo read = bll.GetInfoByID(id);
            read.Qty = 12;
            Assert.Equal(id, bll.UpdateLpn(read));
            Assert.Equal(12m, bll.GetInfoByID(id).Qty);
            // GetMaxLpnByLpnID takes a prefix and a length given as a string. For example, an ID
            // of "L123" would be searched with length "5" and answer "L1237", the longer LPN.
            Assert.Equal(id + "7", bll.GetMaxLpnByLpnID(id, (id.Length + 1).ToString()));

            // DeleteLpn removes all LPNs in the list. Reading the first one back then gives null.
            bll.DeleteLpn(new List<string> { id, id + "7" });
            Assert.Null(bll.GetInfoByID(id));
        }

        /// <summary>
        /// An owner the tester may use, with a zone that receives into its staging location and a storage location, a pack of eaches and a SKU that may not be over-received.
        /// </summary>
        private static string[] MasterData()
        {
            // Every key is new, so each test that calls this works on its own owner, zone,
            // locations, pack and SKU. The lot template and the receipt validation share the same
            // ID, lot.
            string owner = TestData.NewID("O"), zone = TestData.NewID("Z"), stage = TestData.NewID("ST"), bin = TestData.NewID("BIN"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT"), sku = TestData.NewID("SKU");
            // Type "1" on the trade partner is what the test uses for the owner.
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            // The USER_OWNER row links user "tester" to the new owner. Every document in these
            // tests is created by "tester".
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            // The staging location accepts mixed SKUs and lots. Single-SKU and single-lot tests
            // later switch these flags off with SQL.
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = stage, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            // The zone's IN_LOC can only point at the staging location after that location exists,
            // so it is set by SQL after the insert.
            TestData.Exec("UPDATE wh1.ZONE SET IN_LOC = '" + stage + "' WHERE ZONE_ID = '" + zone + "'");
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = bin, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // Quantity validation with a 0 percent overage means receiving more than expected is
            // refused. The ImportedLines test relies on this.
            new ReceiptValidationBLL(TestData.Pub()).Insert(new ReceiptValidationInfo { ReceiptValidationID = lot, IsQtyValidation = "Y", OveragePercent = 0, ReceiptWithoutLpn = "ALLOW", IsActive = "Y", CreatedBy = "tester" });
            // The SKU ties the pieces together: its pack, lot template, receipt validation and
            // zone, and the bin as its putaway location. CalculatePutawayLocation is "NONE", so
            // receiving creates no putaway tasks unless a test changes it.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, Descr = "Bolt", PutawayLoc = bin, CalculatePutawayLocation = "NONE", PackID = pack, LotTemplateID = lot, ReceiptValidationID = lot, ZoneID = zone,
                IsActive = "Y", CreatedBy = "tester" });
            // Callers index the result as 0 owner, 1 staging location, 2 bin, 3 pack and 4 SKU.
            return new[] { owner, stage, bin, pack, sku };
        }

        /// <summary>
        /// Sets every lot attribute to an empty string and the receipt date to today. Tests that
        /// need a distinct lot value set it on the result afterwards.
        /// </summary>
        private static ReceiptLotInfo EmptyLot()
        {
            return new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today };
        }

        private static decimal StockOf(string sku)
        {
            // Sums on-hand quantity of the SKU over all locations and LPNs. COALESCE turns "no
            // rows" into 0, so an unstocked SKU reads 0 instead of null.
            return Convert.ToDecimal(TestData.Sql("SELECT COALESCE(SUM(QTY), 0) AS QTY FROM wh1.INV_LOT_LOC_LPN WHERE SKU_ID = '" + sku + "'").Rows[0]["QTY"]);
        }

        private static decimal Stock(string loc)
        {
            // Sums all stock in one location across SKUs. This is exact only because each test's
            // locations are new and hold only that test's stock.
            DataTable t = TestData.Sql("SELECT COALESCE(SUM(QTY), 0) AS QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOC = '" + loc + "'");
            return Convert.ToDecimal(t.Rows[0]["QTY"]);
        }

        /// <summary>
        /// Receives a whole receipt line into staging on a new LPN, checks stock, LPN, lot
        /// attributes, history and several queries, then creates and confirms a putaway to the bin.
        /// </summary>
        [Fact]
        public void ReceiptIsReceivedIntoStockAndPutAway()
        {
            string[] md = MasterData();
            // With no ReceiptID given, InsertReceipt generates one and returns it.
            string receiptID = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            ReceiptLotInfo lot = EmptyLot();
            // A vendor ID unique to this receipt lets the lot attribute row be found and checked
            // after receiving.
            lot.VendorID = "V" + receiptID;
            // InsertReceiptDetail returns the line ID as a string.
            Assert.Equal("1", detailBLL.InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receiptID, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA",
                ExpectedQty = 10, Status = "New", IsPalletized = "N", ReceiptLot = lot, CreatedBy = "tester" }));

            ReceiptDetailInfo line = detailBLL.GetReceiptDetailInfoByID(receiptID, "1");
            string lpn = TestData.NewID("LPN");
            line.ReceivedQty = 10;
            line.ToLoc = md[1];
            line.ToLpnID = lpn;
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            // Receiving all 10 expected eaches into the staging location on the new LPN.
            // ExecuteReceiving returns the line ID.
            Assert.Equal("1", detailBLL.ExecuteReceiving(line));

            ReceiptBLL receiptBLL = new ReceiptBLL(TestData.Pub());
            ReceiptInfo receipt = receiptBLL.GetReceiptInfoByID4Exec(receiptID);
            // With the only line received in full, the receipt becomes "ReceivedComplete".
            Assert.Equal("ReceivedComplete", receipt.Status);
            Assert.Equal(10m, receipt.ReceiptDetailInfos[0].ReceivedQty);
            Assert.Equal(10m, Stock(md[1]));
            // The LPN's quantity is raised to the received 10, the same as the stock now in the
            // staging location.
            Assert.Equal(10m, new LpnBLL(TestData.Pub()).GetInfoByID(lpn).Qty);
            // The received stock's lot carries the vendor ID set on the receipt line. The join
            // goes from the LPN through INV_LOT_LOC_LPN to LOT_ATTRIBUTE.
            Assert.Equal(lot.VendorID, TestData.Sql("SELECT A.VENDOR_ID FROM wh1.LOT_ATTRIBUTE A JOIN wh1.INV_LOT_LOC_LPN L ON L.LOT = A.LOT WHERE L.LPN_ID = '" + lpn + "'").Rows[0][0]);
            // One receiving makes exactly one history record.
            Assert.Single(receipt.ReceiptHistoryInfos);
            // The ReceiptDate fragment contains the @ReceiptDate@ token and compares COALESCE of
            // it with LOCALTIMESTAMP, so the date condition holds. The matching rows are in the
            // last table of the returned set.
            DataSet outReceipts = receiptBLL.GetOutReceiptByQueryList(new ReceiptQueryEntity { ReceiptID = "= '" + receiptID + "'", ReceiptDate = "COALESCE(@ReceiptDate@, LOCALTIMESTAMP) > '2000-01-01'", IsGetAll = true });
            Assert.Equal(receiptID, outReceipts.Tables[outReceipts.Tables.Count - 1].Rows[0]["RECEIPT_ID"]);
            Assert.Single(receiptBLL.GetReceiptInfoByQueryEntity(new ReceiptQueryEntity { ReceiptID = "= '" + receiptID + "'", IsGetAll = true }).Tables[0].Rows);
            // In DataSetReceiptDetails the lines are in table index 2. The pager queries below use
            // the same index.
            DataTable lines = receiptBLL.GetReceiptInfoByID(receiptID, new ReceiptDetailQueryEntity { ReceiptID = receiptID, IsGetAll = true }).DataSetReceiptDetails.Tables[2];
            Assert.Equal(10m, Convert.ToDecimal(((DataRow)Assert.Single(lines.Rows))["RECEIVED_QTY"]));
            Assert.Contains(detailBLL.GetAllReceiptDetail().Tables[0].Rows.Cast<DataRow>(), r => receiptID.Equals(r["RECEIPT_ID"]));
            ReceiptDetailQueryEntity byReceipt = new ReceiptDetailQueryEntity { ReceiptID = "= '" + receiptID + "'", IsGetAll = true };
            Assert.Equal(md[4], ((DataRow)Assert.Single(detailBLL.GetReceiptDetailInfoByQueryEntity(byReceipt).Tables[0].Rows))["SKU_ID"]);
            Assert.Equal(md[4], ((DataRow)Assert.Single(detailBLL.GetReceiptInquiryInfoByQueryEntity(byReceipt).Tables[0].Rows))["SKU_ID"]);

            // AutoPutAway takes the receipt and the line IDs to plan. With no putaway rule on this
            // SKU, it still creates one task.
            detailBLL.AutoPutAway(receiptID, new List<string> { "1" });
            receipt = receiptBLL.GetReceiptInfoByID4Exec(receiptID);
            PutawayDetailInfo task = Assert.Single(receipt.PutawayDetailInfos);
            // A new putaway task waits as "Pending" until it is confirmed.
            Assert.Equal("Pending", task.Status);
            DataTable tasks = detailBLL.GetPutAwayDetailByPagerQueryEntity(new PutawayDetailQueryEntity { IsGetAll = true }).Tables[2];
            // The task is also visible in the paged putaway query, found by its TASK_DETAIL_ID.
            Assert.Contains(tasks.Rows.Cast<DataRow>(), r => task.TaskDetailID.Equals(r["TASK_DETAIL_ID"]));
            task.FinalLoc = md[2];
            task.UpdatedBy = "tester";
            // Confirming to the bin moves all 10 out of staging, so staging drops to 0, the bin
            // rises to 10 and the task becomes "Completed".
            detailBLL.ConfirmPutAway(new List<PutawayDetailInfo> { task });
            Assert.Equal(0m, Stock(md[1]));
            Assert.Equal(10m, Stock(md[2]));
            Assert.Equal("Completed", Assert.Single(receiptBLL.GetReceiptInfoByID4Exec(receiptID).PutawayDetailInfos).Status);
        }

        /// <summary>
        /// Runs a purchase order through insert, duplicate refusal, queries, update, repricing,
        /// import, close and delete.
        /// </summary>
        [Fact]
        public void PurchaseOrdersAreInsertedQueriedRepricedClosedAndDeleted()
        {
            string[] md = MasterData();
            PurchaseOrderBLL bll = new PurchaseOrderBLL(TestData.Pub());
            string id = TestData.NewID("PO");
            PurchaseOrderInfo po = new PurchaseOrderInfo { PoID = id, OwnerID = md[0], PoType = "Normal", PoGroup = "G1", Status = "New", CreatedBy = "tester",
                PurchaseOrderDetailInfos = new List<PurchaseOrderDetailInfo> { new PurchaseOrderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OrderedQty = 5 } } };
            // InserPurchaseOrder returns the PO ID. Inserting the same object again is refused
            // with F3100_004 followed by the ID.
            Assert.Equal(id, bll.InserPurchaseOrder(po));
            Assert.StartsWith("F3100_004: " + id, Assert.ThrowsAny<Exception>(() => bll.InserPurchaseOrder(po)).Message);

            PurchaseOrderInfo read = bll.GetPurchaseOrderInfoByID(id);
            Assert.Equal(5m, Assert.Single(read.PurchaseOrderDetailInfos).OrderedQty);
            // Status and PoGroup are matched with condition fragments alongside the ID.
            Assert.Single(bll.GetPurchaseOrderInfoByQueryEntity(new PurchaseOrderQueryEntity { PoID = "= '" + id + "'", Status = "= 'New'", PoGroup = "= 'G1'", IsGetAll = true }).Tables[0].Rows);
            Assert.Contains(bll.GetAllInfoPurchaseOrder().Tables[0].Rows.Cast<DataRow>(), r => id.Equals(r["PO_ID"]));
            Assert.Single(new PurchaseOrderDetailBLL(TestData.Pub()).GetAllpurchaseOrderDetailInfo().Tables[0].Select("PO_ID = '" + id + "'"));
            read.Remark = "urgent";
            bll.UpdatePurchaseOrder(read);
            Assert.Equal("urgent", bll.GetPurchaseOrderInfoByID(id).Remark);

            PurchaseOrderDetailBLL detailBLL = new PurchaseOrderDetailBLL(TestData.Pub());
            // The arguments are a unit price of 2.5 and a total of 12.5, which is 2.5 times the 5
            // ordered.
            detailBLL.purchaseOrderDetailPriceChanges(id, "1", 2.5f, 12.5f);
            Assert.Equal(12.5, detailBLL.GetDetailInfoByID(id, "1").TotalPrice);

            // The first row names the columns and each later row is one line to add: here 3 eaches
            // of the test SKU for this PO and owner.
            string[][] rows = { new[] { "ORDERID", "SKU", "QTY", "OWNERID" }, new[] { id, md[4], "3", md[0] } };
            detailBLL.purchaseOrderDetailImportByData(rows);
            PurchaseOrderDetailInfo imported = detailBLL.GetDetailInfoListByID(id)[1];
            Assert.Equal(new object[] { 11, 3m, "EA" }, new object[] { imported.LineID, imported.OrderedQty, imported.UomID });
            rows[1][1] = "NO_SKU";
            // After the row's SKU is changed to an unknown code, the import fails with that code
            // named in the message.
            Assert.Contains("NO_SKU", Assert.ThrowsAny<Exception>(() => detailBLL.purchaseOrderDetailImportByData(rows)).Message);

            // Closing sets both the header and its line to "Closed".
            bll.ClosePurchaseOrder(new List<string> { id });
            Assert.Equal("Closed", bll.GetPurchaseOrderInfoByID(id).Status);
            Assert.Equal("Closed", detailBLL.GetDetailInfoByID(id, "1").Status);
            // Deleting the PO removes its lines as well, so both lookups come back empty.
            bll.DeletePurchaseOrder(new List<string> { id });
            Assert.Null(bll.GetPurchaseOrderInfoByID(id));
            Assert.Empty(detailBLL.GetDetailInfoListByID(id));
        }

        /// <summary>
        /// Checks that an online purchase order gets a generated ID and that an update replaces its
        /// lines and renumbers them.
        /// </summary>
        [Fact]
        public void OnLinePurchaseOrderIsNumberedAndItsLinesAreReplacedOnUpdate()
        {
            string[] md = MasterData();
            PurchaseOrderBLL bll = new PurchaseOrderBLL(TestData.Pub());
            // Every line this makes carries LineID 1, so the numbers seen later come from the BLL
            // and not from the caller.
            Func<decimal, PurchaseOrderDetailInfo> line = qty => new PurchaseOrderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OrderedQty = qty };
            // No PoID is given, so InserOnLinePurchaseOrder generates one and returns it.
            string id = bll.InserOnLinePurchaseOrder(new PurchaseOrderInfo { OwnerID = md[0], PoType = "Normal", Status = "New", CreatedBy = "tester", PurchaseOrderDetailInfos = new List<PurchaseOrderDetailInfo> { line(4) } });
            PurchaseOrderInfo read = bll.GetPurchaseOrderInfoByID(id);
            Assert.Equal("New", Assert.Single(read.PurchaseOrderDetailInfos).Status);

            // Replacing the whole line list with two lines, both numbered 1, tests renumbering on
            // update.
            read.PurchaseOrderDetailInfos = new List<PurchaseOrderDetailInfo> { line(6), line(7) };
            Assert.Equal(id, bll.UpdateOnLinePurchaseOrder(read));
            // The two new lines are stored as 10 and 20, numbered in steps of 10 whatever LineID
            // was passed.
            Assert.Equal(new[] { 10, 20 }, bll.GetPurchaseOrderInfoByID(id).PurchaseOrderDetailInfos.ConvertAll(d => d.LineID).ToArray());
            // An owner that does not exist is refused with F3100_001.
            Assert.StartsWith("F3100_001", Assert.ThrowsAny<Exception>(() => bll.InserOnLinePurchaseOrder(new PurchaseOrderInfo { OwnerID = "NO_OWNER", CreatedBy = "tester" })).Message);
        }

        /// <summary>
        /// With a case count of 4 and putaway calculated at receiving, receiving 10 eaches yields
        /// one task per case and one per leftover each.
        /// </summary>
        [Fact]
        public void SkuThatPutsAwayAtReceivingIsSplitIntoCasesAndEachesWithPendingTasks()
        {
            string[] md = MasterData();
            // The putaway rule's strategy 70 suggests the SKU's putaway location, the bin from
            // MasterData.
            PutawayToSkuLocation(md);
            // Case count 4 with labels turned on for the case and each UOMs decides how received
            // stock is split into LPNs.
            TestData.Exec("UPDATE wh1.PACK SET IS_IN_LABEL_UOM3 = 'Y', CASE_CNT = 4, IS_IN_LABEL_UOM1 = 'Y' WHERE PACK_ID = '" + md[3] + "'");
            // Switching the SKU to "RECEIVING" makes ExecuteReceiving create putaway tasks itself,
            // without AutoPutAway.
            TestData.Exec("UPDATE wh1.SKU SET CALCULATE_PUTAWAY_LOCATION = 'RECEIVING' WHERE SKU_ID = '" + md[4] + "'");
            string id = NewReceipt(md, 10, "");
            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            ReceiptDetailInfo line = detailBLL.GetReceiptDetailInfoByID(id, "10");
            line.ReceivedQty = 10;
            line.ToLoc = md[1];
            // An empty target LPN lets receiving assign the LPNs itself.
            line.ToLpnID = "";
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            Assert.Equal("10", detailBLL.ExecuteReceiving(line));
            List<PutawayDetailInfo> tasks = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id).PutawayDetailInfos;
            // 10 eaches make two full cases of 4, and the remaining 2 become two tasks of 1 each,
            // so the total is 10.
            Assert.Equal(new[] { 4m, 4m, 1m, 1m }, tasks.ConvertAll(t => t.Qty).ToArray());
            Assert.All(tasks, t => Assert.Equal("Pending/" + md[2], t.Status + "/" + t.SuggestLoc));
            // Each of the four tasks is on a different LPN.
            Assert.Equal(4, tasks.ConvertAll(t => t.LpnID).Distinct().Count());
        }

        /// <summary>
        /// Sets the staging location to single-SKU and receives a second SKU into it.
        /// </summary>
        [Fact]
        public void LocationForOneSkuRefusesReceivingASecondSku()
        {
            string[] md = MasterData();
            // Only the staging location is changed, so the bin and the other master data stay
            // multi-SKU.
            TestData.Exec("UPDATE wh1.LOCATION SET IS_MULTI_SKU = 'N' WHERE LOC = '" + md[1] + "'");
            // The second SKU copies every setting of the first, so the only difference the
            // location can see is the SKU ID.
            SkuInfo other = (SkuInfo)new SkuBLL(TestData.Pub()).GetDetailInfoByID(md[0], md[4], null);
            // md2 is a copy of md that differs only in index 4. The chained assignment gives the
            // copy and the new SKU the same fresh ID.
            string[] md2 = (string[])md.Clone();
            md2[4] = other.SkuID = TestData.NewID("SKU");
            other.CreatedBy = "tester";
            new SkuBLL(TestData.Pub()).InsertDetail(other);
            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            Func<string[], string> receive = m =>
            {
                string id = NewReceipt(m, 2, TestData.NewID("LPN"));
                ReceiptDetailInfo line = detailBLL.GetReceiptDetailInfoByID(id, "10");
                line.ReceivedQty = 2;
                line.ReceivedDate = DateTime.Now;
                line.UpdatedBy = "tester";
                return detailBLL.ExecuteReceiving(line);
            };
            // The first SKU goes in, and a second SKU in the same location is refused with
            // F4200_001. The first SKU can still be added again.
            Assert.Equal("10", receive(md));
            Assert.StartsWith("F4200_001", Assert.ThrowsAny<Exception>(() => receive(md2)).Message);
            Assert.Equal("10", receive(md));
            // Two accepted receivings of 2 each give 4. The refused receiving added nothing.
            Assert.Equal(4m, Stock(md[1]));
        }

        /// <summary>
        /// Sets the staging location to single-lot and receives two receipts, each of which is a
        /// lot of its own.
        /// </summary>
        [Fact]
        public void LocationForOneLotRefusesReceivingASecondLot()
        {
            string[] md = MasterData();
            TestData.Exec("UPDATE wh1.LOCATION SET IS_MULTI_LOT = 'N' WHERE LOC = '" + md[1] + "'");
            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            Func<string> receive = () =>
            {
                // Each receipt is a lot of its own (lot attribute 10 is the receipt ID).
                string id = NewReceipt(md, 2, TestData.NewID("LPN"));
                ReceiptDetailInfo line = detailBLL.GetReceiptDetailInfoByID(id, "10");
                line.ReceivedQty = 2;
                line.ReceivedDate = DateTime.Now;
                line.UpdatedBy = "tester";
                return detailBLL.ExecuteReceiving(line);
            };
            Assert.Equal("10", receive());
            // The second lot is refused with F4200_002, and only the first receipt's 2 eaches are
            // in the location.
            Assert.StartsWith("F4200_002", Assert.ThrowsAny<Exception>(() => receive()).Message);
            Assert.Equal(2m, Stock(md[1]));
        }

        /// <summary>
        /// Checks the refusal codes for a repeated receipt ID, a repeated line and receiving a line
        /// already marked complete.
        /// </summary>
        [Fact]
        public void ReceiptRefusesDuplicateIDsAndReceivingACompletedLine()
        {
            string[] md = MasterData();
            ReceiptBLL bll = new ReceiptBLL(TestData.Pub());
            string id = TestData.NewID("R");
            ReceiptInfo receipt = new ReceiptInfo { ReceiptID = id, ReceiptType = "Normal", OwnerID = md[0], Status = "New", CreatedBy = "tester" };
            Assert.Equal(id, bll.InsertReceipt(receipt));
            // Inserting the same receipt object again is refused with F4200_007 followed by the
            // ID.
            Assert.StartsWith("F4200_007: " + id, Assert.ThrowsAny<Exception>(() => bll.InsertReceipt(receipt)).Message);

            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            ReceiptDetailInfo line = new ReceiptDetailInfo { ReceiptID = id, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", ExpectedQty = 3, Status = "New",
                IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" };
            detailBLL.InsertReceiptDetail(line);
            // Inserting the same line number again is refused with F4200_010.
            Assert.StartsWith("F4200_010", Assert.ThrowsAny<Exception>(() => detailBLL.InsertReceiptDetail(line)).Message);

            ReceiptDetailInfo read = detailBLL.GetReceiptDetailInfoByID(id, "1");
            // Marking the line "ReceivedComplete" before receiving is enough for ExecuteReceiving
            // to refuse it with F4200_013.
            read.Status = "ReceivedComplete";
            read.ReceivedQty = 3;
            read.ToLoc = md[1];
            Assert.StartsWith("F4200_013", Assert.ThrowsAny<Exception>(() => detailBLL.ExecuteReceiving(read)).Message);
            // The refused receiving leaves the staging location empty.
            Assert.Equal(0m, Stock(md[1]));

            bll.DeleteReceipt(new List<string> { id });
            Assert.Null(bll.GetReceiptInfoByID4Exec(id));
            // Deleting the receipt also removes its lines.
            Assert.Empty(detailBLL.GetReceiptDetailInfoListByID(id));
        }

        /// <summary>
        /// Palletizes a 4-each line with a 2-each case into LPN lines, finds them from the RF
        /// screen, then reverts by batch and singly.
        /// </summary>
        [Fact]
        public void ReceiptIsPalletizedIntoLpnLinesFoundByTheRfScreenAndReverted()
        {
            string[] md = MasterData();
            // Turning on the case UOM "CS" with a count of 2 decides how the line is cut into
            // pallets.
            TestData.Exec("UPDATE wh1.PACK SET IS_IN_LABEL_UOM3 = 'Y', PACK_UOM3 = 'CS', CASE_CNT = 2 WHERE PACK_ID = '" + md[3] + "'");
            string id = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", CreatedBy = "tester" });
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = id, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA",
                ExpectedQty = 4, Status = "New", IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" });

            ReceiptDetailLpnBLL bll = new ReceiptDetailLpnBLL(TestData.Pub());
            // ExecutePalletizing splits the 4 expected eaches into two "CS" lines. The receipt's
            // IsPalletized becomes "Y".
            bll.ExecutePalletizing(id);
            ReceiptInfo receipt = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id);
            Assert.Equal("Y", receipt.IsPalletized);
            Assert.Equal(new[] { "CS", "CS" }, receipt.ReceiptDetailInfos.ConvertAll(d => d.UomID).ToArray());
            // The LPN lines in RECEIPT_DETAIL_LPN still add up to the original 4.
            Assert.Equal(4m, Convert.ToDecimal(TestData.Sql("SELECT SUM(EXPECTED_QTY) AS Q FROM wh1.RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = '" + id + "'").Rows[0]["Q"]));
            string lpn = receipt.ReceiptDetailInfos[1].LpnID;
            // The RF lookup by LPN leads back to this receipt, and the LPN has a single line.
            Assert.Equal(id, new RFReceiptDetailBLL(TestData.Pub()).GetRFReceiptInfoByLpnID(lpn).ReceiptID);
            Assert.Single(new RFReceiptDetailBLL(TestData.Pub()).GetRFReceiptDetailInfoByLpn(id, lpn));

            // BatchRevertPalletizing sets IsPalletized back to "N" and removes all of the
            // receipt's LPN lines.
            bll.BatchRevertPalletizing(new List<string> { id });
            receipt = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id);
            Assert.Equal("N", receipt.IsPalletized);
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = '" + id + "'").Rows);

            bll.ExecutePalletizing(id);
            // RevertPalletizing returns the receipt ID followed by a message code, F4200_017 here,
            // and the revert takes effect as the next two checks show.
            Assert.Equal(id + "F4200_017", bll.RevertPalletizing(id));
            Assert.Equal("N", new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id).IsPalletized);
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = '" + id + "'").Rows);
            // For a receipt that does not exist, the code is F4200_016 after the given ID, with no
            // exception thrown.
            Assert.Equal("NO_RF4200_016", bll.RevertPalletizing("NO_R"));
        }

        /// <summary>
        /// Generates LPNs for a receipt twice, once directly and once through the generate-type
        /// switch, and checks that the second batch continues the series.
        /// </summary>
        [Fact]
        public void GeneratedLpnsOfAReceiptContinueItsSeries()
        {
            string[] md = MasterData();
            string id = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", CreatedBy = "tester" });
            LPNGenParams ps = new LPNGenParams { DocID = id, DocType = "IN", Count = 2 };
            // The generator returns the new LPNs joined by "<br/>". Splitting with
            // RemoveEmptyEntries gives one entry per LPN.
            string[] first = new LPNGenerate().VeldeZaLpnGenerate(ps, TestData.Pub(), TestData.Prefix).Split(new[] { "<br/>" }, StringSplitOptions.RemoveEmptyEntries);
            ps.GenerateType = "VeldeZa";
            // GenerateType "VeldeZa" sends CommonMethodBLL to the same generator.
            string[] next = new CommonMethodBLL(TestData.Pub()).LpnGenerateByGenerateType(ps).Split(new[] { "<br/>" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, first.Length);
            // The next batch keeps the first nine characters of the first batch's LPNs and
            // continues the numbering after them.
            Assert.Equal(first[0].Substring(0, 9) + "00030000", next[0]);
            // Both batches of 2 are stored as LPN rows for this document, 4 in total.
            Assert.Equal(4, TestData.Sql("SELECT 1 FROM wh1.LPN WHERE DOC_ID = '" + id + "' AND DOC_TYPE = 'IN'").Rows.Count);
            ps.GenerateType = "OTHER";
            // An unknown generate type returns a fixed message string instead of throwing.
            Assert.Equal("未找到与生成类型匹配的lpn生成方法,请核对！", new CommonMethodBLL(TestData.Pub()).LpnGenerateByGenerateType(ps));
        }
    
        /// <summary>
        /// A new receipt of the master data's SKU with one line 10 of qty eaches expected on the given LPN into the staging location.
        /// </summary>
        private static string NewReceipt(string[] md, decimal qty, string lpn)
        {
            // The receipt is created with a generated ID and then given its one line.
            string id = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            // The line stores the staging location and the given LPN, so callers can receive it
            // without setting ToLoc or ToLpnID. An empty lpn leaves the LPN to receiving.
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = id, ReceiptLineID = 10, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA",
                LpnID = lpn, ToLoc = md[1], ExpectedQty = qty, Status = "New", IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" });
            return id;
        }

        /// <summary>
        /// Gives the master data's SKU a putaway rule whose one line sends stock to the SKU's putaway location (strategy 70).
        /// </summary>
        private static void PutawayToSkuLocation(string[] md)
        {
            // The rule has one line with strategy 70. The SKU is linked to it by SQL only after
            // the rule exists.
            string rule = TestData.NewID("PA");
            new PutawayRuleBLL(TestData.Pub()).Insert(new PutawayRuleInfo { PutawayRuleID = rule, IsActive = "Y", CreatedBy = "tester",
                PutawayRuleDetailInfo = new List<PutawayRuleDetailInfo> { new PutawayRuleDetailInfo { PutawayRuleID = rule, LineID = 1, PaStrategy = "70", IsActive = "Y", CreatedBy = "tester" } } });
            TestData.Exec("UPDATE wh1.SKU SET PUTAWAY_RULE_ID = '" + rule + "' WHERE SKU_ID = '" + md[4] + "'");
        }

        private static string ReceiptStatusOf(string id)
        {
            // Reads the receipt's status through the execution view. Used after receiving, revert
            // and close.
            return new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id).Status;
        }

        /// <summary>
        /// Receives a whole LPN from the RF screen, then puts that LPN away. Each LPN lookup fails
        /// with its own code once its step is done.
        /// </summary>
        [Fact]
        public void RfScreenReceivesByLpnAndPutsTheLpnAway()
        {
            string[] md = MasterData();
            string lpn = TestData.NewID("LPN");
            PutawayToSkuLocation(md);
            string id = NewReceipt(md, 4, lpn);
            RFReceiptDetailBLL rf = new RFReceiptDetailBLL(TestData.Pub());
            // The RF header lookup returns the receipt with the MasterData owner.
            Assert.Equal(md[0], rf.GetRFReceiptInfoByID(id).OwnerID);
            List<RFReceiptDetailInfo> lines = rf.GetRFReceiptDetailInfoByLpn(id, lpn);
            RFReceiptDetailInfo line = Assert.Single(lines);
            Assert.Equal(4m, line.ExpectedQty);
            line.ReceivedQty = 4;
            line.ToLoc = md[1];
            line.ToLpnID = lpn;
            // ExecReceivingByLpn receives every passed line and reports success as true.
            Assert.True(rf.ExecReceivingByLpn(id, lines));
            Assert.Equal("ReceivedComplete", ReceiptStatusOf(id));
            Assert.Equal(4m, Stock(md[1]));
            // Once the LPN's only line is received in full, asking for its open lines fails with
            // F4200_021.
            Assert.StartsWith("F4200_021", Assert.ThrowsAny<Exception>(() => rf.GetRFReceiptDetailInfoByLpn(id, lpn)).Message);

            RFPutawayInfo pa = rf.GetRFPutawayInfoByLpn(lpn);
            // The putaway suggestion comes from strategy 70, the SKU's putaway location.
            Assert.Equal(md[2], pa.ToLoc);
            Assert.Equal(4m, Assert.Single(pa.RFPutawayDetailInfos).Qty);
            pa.FinalToLoc = md[2];
            // The whole LPN moves from staging to the bin.
            rf.ExecPutawayByLpn(pa);
            Assert.Equal(0m, Stock(md[1]));
            Assert.Equal(4m, Stock(md[2]));
            // Once the LPN is put away, asking for its putaway fails with F4200_023.
            Assert.StartsWith("F4200_023", Assert.ThrowsAny<Exception>(() => rf.GetRFPutawayInfoByLpn(lpn)).Message);
        }

        /// <summary>
        /// Finds a receipt line from the owner, lot attribute 10 and SKU, receives part of it, then
        /// puts the LPN away in a batch.
        /// </summary>
        [Fact]
        public void RfScreenReceivesByBarcodeAndLotAndBatchPutsAway()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 6, "");
            RFReceiptDetailBLL rf = new RFReceiptDetailBLL(TestData.Pub());
            RFReceiptDetailInfo line = rf.GetRFReceiptDetailInfoByBarcodeAndLot(new LotAttributeInfo { OwnerID = md[0], LotAttr10 = id }, md[4]);
            Assert.Equal(id, line.ReceiptID);
            Assert.Equal(10, line.ReceiptLineID);
            // A lot value that matches nothing gives null, not an exception.
            Assert.Null(rf.GetRFReceiptDetailInfoByBarcodeAndLot(new LotAttributeInfo { OwnerID = md[0], LotAttr10 = "NONE" }, md[4]));

            string lpn = TestData.NewID("LPN");
            line.ReceivedQty = 2;
            line.ToLoc = md[1];
            line.ToLpnID = lpn;
            // Receiving 2 of the 6 expected leaves the receipt "InReceiving".
            Assert.True(rf.ExecReceivingByAsnLpnLot(line));
            Assert.Equal("InReceiving", ReceiptStatusOf(id));
            Assert.Equal(2m, Stock(md[1]));

            // BatchExecPutawayByLpn moves the listed LPNs to the given location and returns an
            // empty string here.
            Assert.Equal("", rf.BatchExecPutawayByLpn(md[2], new List<string> { lpn }));
            Assert.Equal(2m, Stock(md[2]));
        }
    
        /// <summary>
        /// Fills in quantity, location, LPN, date and user, then runs ExecuteReceiving. Its return
        /// value is discarded.
        /// </summary>
        private static void Receive(ReceiptDetailInfo line, decimal qty, string loc, string lpn)
        {
            line.ReceivedQty = qty;
            line.ToLoc = loc;
            line.ToLpnID = lpn;
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            new ReceiptDetailBLL(TestData.Pub()).ExecuteReceiving(line);
        }

        /// <summary>
        /// Builds a receipt from a purchase order, receives it, reverts that receiving through an
        /// adjustment, then closes the receipt.
        /// </summary>
        [Fact]
        public void ReceiptFromAPurchaseOrderIsReceivedRevertedAndClosed()
        {
            string[] md = MasterData();
            string po = TestData.NewID("PO"), ext = TestData.NewID("EXT");
            new PurchaseOrderBLL(TestData.Pub()).InserPurchaseOrder(new PurchaseOrderInfo { PoID = po, ExternalPoID = ext, OwnerID = md[0], PoType = "Normal", Status = "New", CreatedBy = "tester",
                PurchaseOrderDetailInfos = new List<PurchaseOrderDetailInfo> { new PurchaseOrderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OrderedQty = 5, Status = "New" } } });
            ReceiptBLL bll = new ReceiptBLL(TestData.Pub());
            // CheckPoIsGeneratedASN answers "N" until ImportFormPo has made a receipt from the PO,
            // and "Y" after.
            Assert.Equal("N", bll.CheckPoIsGeneratedASN(po));
            string id = bll.ImportFormPo(po, "", "Normal", "tester");
            Assert.Equal("Y", bll.CheckPoIsGeneratedASN(po));
            // The PO's external ID is carried over, so CheckExternalIDExist finds it. An unknown
            // ID gives "N".
            Assert.Equal("Y", bll.CheckExternalIDExist(ext));
            Assert.Equal("N", bll.CheckExternalIDExist(ext + "X"));
            ReceiptDetailInfo line = Assert.Single(bll.GetReceiptInfoByID4Exec(id).ReceiptDetailInfos);
            Assert.Equal(po, line.PoID);
            // The receipt line refers to the PO and expects the ordered 5.
            Assert.Equal(5m, line.ExpectedQty);

            Receive(line, 5, md[1], TestData.NewID("LPN"));
            PurchaseOrderDetailBLL poLines = new PurchaseOrderDetailBLL(TestData.Pub());
            // Receiving the receipt line also raises the PO line's received quantity to 5.
            Assert.Equal(5m, poLines.GetDetailInfoByID(po, "1").ReceivedQty);
            // The history record's TransID is what the revert below points at.
            ReceiptHistoryInfo received = Assert.Single(bll.GetReceiptInfoByID4Exec(id).ReceiptHistoryInfos);

            // ReceiptRevert undoes the receiving named by TransID for 5 eaches and returns the ID
            // of the adjustment it records.
            string adjustment = bll.ReceiptRevert(new AdjustmentInfo { OwnerID = md[0], AdjustmentDate = DateTime.Now, IsActive = "Y", CreatedBy = "tester", UpdatedBy = "tester",
                AdjustmentDetail = new List<AdjustmentDetailInfo> { new AdjustmentDetailInfo { ReceiptID = id, TransID = received.TransID, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", Qty = 5 } } });
            Assert.NotEqual("", adjustment);
            Assert.Equal(0m, Stock(md[1]));
            // After the revert, stock, receipt status and the PO line's received quantity are all
            // back to their pre-receiving values.
            Assert.Equal("New", ReceiptStatusOf(id));
            Assert.Equal(0m, poLines.GetDetailInfoByID(po, "1").ReceivedQty);
            Assert.Single(TestData.Sql("SELECT 1 FROM wh1.ADJUSTMENT_DETAIL WHERE ADJUSTMENT_ID = '" + adjustment + "'").Rows);

            Assert.Equal(id, bll.CloseReceipt(new List<string> { id }));
            Assert.Equal("Closed", ReceiptStatusOf(id));
            Assert.Equal("Closed", new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByID(id, "10").Status);
        }

        /// <summary>
        /// Scan receiving of a receipt needs palletizing first. Receiving all then stocks it, after
        /// which the SKU can be weighed.
        /// </summary>
        [Fact]
        public void PalletizedReceiptIsReceivedWholeAndItsSkusAreWeighed()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 3, "");
            ReceiptBLL bll = new ReceiptBLL(TestData.Pub());
            // Before palletizing, the scan-receiving lookup throws with a fixed message fragment.
            Assert.Contains("未码盘", Assert.ThrowsAny<Exception>(() => bll.GetReceiptScanReceivingByID(id)).Message);
            new ReceiptDetailLpnBLL(TestData.Pub()).BatchExecutePalletizing(new List<string> { id });
            // The pack has no case count here, so palletizing the 3-each line gives a single LPN
            // line of 3.
            Assert.Equal(3m, Assert.Single(bll.GetReceiptScanReceivingByID(id).ReceiptDetailLpnInfos).ExpectedQty);
            // GetReceiptByReceiptID refuses a receipt that is not fully received, with another
            // fixed message fragment.
            Assert.Contains("没有收货完成", Assert.ThrowsAny<Exception>(() => bll.GetReceiptByReceiptID(id)).Message);

            // ExecuteReceivingAll receives every line and returns an empty string here.
            Assert.Equal("", new ReceiptDetailBLL(TestData.Pub()).ExecuteReceivingAll(id));
            Assert.Equal("ReceivedComplete", ReceiptStatusOf(id));
            Assert.Equal(3m, StockOf(md[4]));
            // Palletizing again after receiving still leaves one LPN row, so no extra rows are
            // added.
            new ReceiptDetailLpnBLL(TestData.Pub()).BatchExecutePalletizing(new List<string> { id });
            Assert.Single(TestData.Sql("SELECT 1 FROM wh1.RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = '" + id + "'").Rows);
            // The history pager query also keeps its rows in table index 2. It shows the single
            // receiving of 3.
            DataRow history = (DataRow)Assert.Single(new ReceiptDetailLpnBLL(TestData.Pub()).GetReceiptHistoryByPagerQueryEntity(new ReceiptHistoryQueryEntity { ReceiptID = id, IsGetAll = true }).Tables[2].Rows);
            Assert.Equal(3m, Convert.ToDecimal(history["RECEIVED_QTY"]));
            // Once complete, the receipt yields one weighing entry for its SKU.
            ReceivingWeightInfo weighed = Assert.Single(bll.GetReceiptByReceiptID(id).ReceivingWeightInfos);
            Assert.Equal(md[4], weighed.SkuID);

            // UpdateSkuWeight returns the owner and each updated SKU, each after a fixed label and
            // joined by "|". The weight 2.5 is written to GROSS_WGT.
            Assert.Equal("货主" + md[0] + "|货品" + md[4], bll.UpdateSkuWeight(md[0], new List<string> { md[4] }, new List<string> { "2.5" }, new List<string> { "" }));
            Assert.Equal(2.5, Convert.ToDouble(TestData.Sql("SELECT GROSS_WGT FROM wh1.SKU WHERE SKU_ID = '" + md[4] + "'").Rows[0][0]));
            // A weight of "0" updates nothing and throws a fixed message instead.
            Assert.Equal("没有可更新数据!", Assert.ThrowsAny<Exception>(() => bll.UpdateSkuWeight(md[0], new List<string> { md[4] }, new List<string> { "0" }, new List<string> { "" })).Message);
        }
    
        /// <summary>
        /// Adds lines by import, then receives them by batch, by scan and with an overage, reprices
        /// one and gives it a putaway task.
        /// </summary>
        [Fact]
        public void ImportedLinesAreBatchAndScanReceivedRepricedAndGivenAPutawayTask()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 2, "");
            ReceiptDetailBLL bll = new ReceiptDetailBLL(TestData.Pub());
            // The import returns each imported SKU followed by ";", once per data row, so two rows
            // give the SKU twice.
            Assert.Equal(md[4] + ";" + md[4] + ";", bll.AsnDetailImportByData(new[] { new[] { "ORDERID", "OWNERID", "SKU", "QTY", "LOC", "CREATEDBY" },
                new[] { id, md[0], md[4], "3", md[1], "tester" }, new[] { id, md[0], md[4], "4", md[1], "tester" } }));
            Assert.Equal(new[] { 2m, 3m, 4m }, bll.GetReceiptDetailInfoListByID(id).ConvertAll(d => d.ExpectedQty).ToArray());
            Assert.Equal("Y", bll.CheckSkuIDExist(id, md[4]));
            Assert.Equal("N", bll.CheckSkuIDExist(id, "NONE"));

            Assert.Equal("", bll.BatchReceiving(id, new List<string> { "20" }));
            Assert.Equal(new[] { "New", "ReceivedComplete", "New" }, bll.GetReceiptDetailInfoListByID(id).ConvertAll(d => d.Status).ToArray());
            // The next line still open is the first one, 10.
            Assert.Equal(10, bll.GetNextUncompletedReceiptDetailInfo(id).ReceiptLineID);

            ReceiptDetailInfo line = bll.GetReceiptDetailInfoByID(id, "10");
            line.ReceivedQty = 2;
            line.UpdatedBy = "tester";
            // Scan receiving takes its location from the stored line, which NewReceipt set to
            // staging.
            bll.ExecuteScanReceiving(new List<ReceiptDetailInfo> { line });
            Assert.Equal("ReceivedComplete", bll.GetReceiptDetailInfoByID(id, "10").Status);
            ReceiptDetailInfo over = bll.GetReceiptDetailInfoByID(id, "30");
            over.ReceivedQty = 5;
            Assert.Contains("超收", Assert.ThrowsAny<Exception>(() => bll.ExecuteReceiving(over)).Message);
            // Stock is the 3 from the batch plus the 2 from the scan, 5. The refused overage added
            // nothing.
            Assert.Equal(5m, StockOf(md[4]));

            bll.ReceiptDetailPriceChanges(id, "20", "N", 1.5f, 4.5f);
            Assert.Equal(4.5f, bll.GetReceiptDetailInfoByID(id, "20").ExtendedPrice);
            ReceiptHistoryInfo received = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id).ReceiptHistoryInfos.Find(h => h.ReceiptLineID == "20");
            // The new unit price is also written to the received lot in INV_LOT.
            Assert.Equal(1.5, Convert.ToDouble(TestData.Sql("SELECT UNIT_PRICE FROM wh1.INV_LOT WHERE LOT = '" + received.LotID + "'").Rows[0][0]));

            bll.GeneratePutAway(new List<ReceiptPutawayInfo> { new ReceiptPutawayInfo { TransID = received.TransID, ReceiptID = id, ReceiptLineID = "20", OwnerID = md[0], SkuID = md[4],
                PackID = md[3], Uom = "EA", Lot = received.LotID, FromLoc = received.Loc, Lpn = received.Lpn, ToLoc = md[2], Qty = 3 } });
            // The task is found again by the history TransID, still pending, and the receipt has
            // one putaway task ID not yet printed.
            ReceiptPutawayInfo task = Assert.Single(bll.GetPendingPutAwayTaskByTransID(received.TransID));
            Assert.Equal(md[2], task.ToLoc);
            Assert.Equal(3m, task.Qty);
            Assert.Single(bll.GetUnPrintPutawayTaskIDByReceiptID(id));
        }
    
        /// <summary>
        /// Builds a return receipt from the picked lines of a shipped sales order and checks what
        /// it copies from them.
        /// </summary>
        [Fact]
        public void ReturnReceiptIsMadeFromTheLinesPickedForASalesOrder()
        {
            string[] md = MasterData();
            // Receiving 2 eaches first gives a real lot for the pick detail to point at.
            string stock = NewReceipt(md, 2, "");
            Receive(new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByID(stock, "10"), 2, md[1], "");
            string lot = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(stock).ReceiptHistoryInfos[0].LotID;
            string so = TestData.NewID("SO"), pick = TestData.NewID("PD");
            // The shipped order, its line and its pick detail are written by SQL. Only the fields
            // the import reads are filled in.
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS, C_COMPANY) VALUES ('" + so + "', '" + md[0] + "', 'Standard', 'Shipped', 'ACME')");
            TestData.Exec("INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, SHIPPED_QTY) VALUES ('" + so + "', 1, '" + md[0] + "', '" + md[4] + "', 'Shipped', 2, 2)");
            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, LOT, LOC, PACK_ID, UOM_ID, STATUS, QTY) VALUES ('" + pick + "', '" + so + "', 1, '"
                + md[0] + "', '" + md[4] + "', '" + lot + "', '" + md[1] + "', '" + md[3] + "', 'EA', 'Shipped', 2)");

            // ImporFormSo makes a "Return" receipt from the listed pick detail IDs of the order.
            ReceiptInfo receipt = new ReceiptBLL(TestData.Pub()).ImporFormSo(so, new List<string> { pick }, "", "", "Return");
            Assert.Equal(so, receipt.ExternalReceiptID);
            // The order ID becomes the external receipt ID, and the order's C_COMPANY becomes the
            // vendor name.
            Assert.Equal("ACME", receipt.VendorName);
            DataRow row = (DataRow)Assert.Single(receipt.DataSetReceiptDetails.Tables[2].Rows);
            ReceiptDetailInfo line = new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByID(receipt.ReceiptID, row["RECEIPT_LINE_ID"].ToString());
            Assert.Equal(10, line.ReceiptLineID);
            Assert.Equal(2m, line.ExpectedQty);
            // The return line is numbered 10, expects the picked 2 and goes back to the same lot.
            Assert.Equal(lot, line.ToLot);
            Assert.Equal(so, line.ExternReceiptID);
        }
    
        /// <summary>
        /// Finds an open receipt and its validation on the RF screen, receives against the ASN,
        /// then receives a blind scan that adds a new line.
        /// </summary>
        [Fact]
        public void RfScreenFindsTheOpenReceiptAndReceivesByAsnLpnAndBlind()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 4, "");
            RFReceiptDetailBLL rf = new RFReceiptDetailBLL(TestData.Pub());
            Assert.Single(rf.GetReceiptOrderInfo(id, null).Tables[0].Rows);
            // The validation lookup by receipt, owner and barcode finds one for the SKU and
            // returns null for an unknown barcode.
            Assert.NotNull(rf.GetRFReceiptValidationByAsnIDAndSkuBarCode(id, md[0], md[4]));
            Assert.Null(rf.GetRFReceiptValidationByAsnIDAndSkuBarCode(id, md[0], "NONE"));

            string lpn = TestData.NewID("LPN");
            Assert.True(rf.ExecReceivingByAsnLpn(new RFReceiptDetailInfo { ReceiptID = id, OwnerID = md[0], SkuID = md[4], ReceivedQty = 3, ToLoc = md[1], ToLpnID = lpn }));
            Assert.Equal(3m, new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByID(id, "10").ReceivedQty);
            Assert.Equal("InReceiving", ReceiptStatusOf(id));

            // A scan with ReceiptType "Blind" and all lot values empty is received as a line of
            // its own.
            RFReceiptDetailInfo scanned = new RFReceiptDetailInfo { ReceiptID = id, ReceiptType = "Blind", OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", ReceivedQty = 1, ToLoc = md[1], ToLpnID = lpn };
            scanned.LotExternalLot = scanned.LotAttr01 = scanned.LotAttr02 = scanned.LotAttr03 = scanned.LotAttr04 = scanned.LotAttr05 = scanned.LotAttr06 = scanned.LotAttr07 = scanned.LotAttr08 = scanned.LotAttr09 = scanned.LotAttr10 = "";
            Assert.True(rf.ExecReceivingByLpn(id, new List<RFReceiptDetailInfo> { scanned }));
            ReceiptDetailInfo blind = new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByID(id, "20");
            Assert.Equal("Blind", blind.Remark);
            Assert.Equal(1m, blind.ReceivedQty);
            Assert.Equal(4m, Stock(md[1]));
        }

        /// <summary>
        /// A serial number stored in lot attribute 5 can be received once. Scanning it again is
        /// refused.
        /// </summary>
        [Fact]
        public void RfScreenReceivesASerialNumberOnlyOnce()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 4, ""), serial = TestData.NewID("SN");
            RFReceiptDetailBLL rf = new RFReceiptDetailBLL(TestData.Pub());
            RFReceiptDetailInfo scan = new RFReceiptDetailInfo { ReceiptID = id, OwnerID = md[0], SkuID = md[4], ReceivedQty = 1, ToLoc = md[1], ToLpnID = TestData.NewID("LPN"), LotAttr05 = serial };
            Assert.True(rf.ExecReceivingByAsnLpnForYT(scan));
            Assert.Equal(1m, new ReceiptDetailBLL(TestData.Pub()).GetReceiptDetailInfoByID(id, "10").ReceivedQty);
            // The second scan throws with the serial in the message, and stock stays at the first
            // 1.
            Assert.Contains(serial, Assert.ThrowsAny<Exception>(() => rf.ExecReceivingByAsnLpnForYT(scan)).Message);
            Assert.Equal(1m, Stock(md[1]));
        }

        /// <summary>
        /// Looks up a SKU by the code in its B_UDF1 field, given alone, longer, embedded or too
        /// short.
        /// </summary>
        [Fact]
        public void RfScreenFindsTheSkuByItsWholeOrCutBarcode()
        {
            string[] md = MasterData();
            TestData.Exec("UPDATE wh1.SKU SET B_UDF1 = '123456' WHERE SKU_ID = '" + md[4] + "'");
            RFReceiptDetailBLL rf = new RFReceiptDetailBLL(TestData.Pub());
            // The exact six-digit code finds the SKU with SkuStyle "Y". An eleven-digit code gives
            // "N".
            SkuInfo whole = rf.GetSkuInfoByDecompositionBarcode(md[0], "123456");
            Assert.Equal(md[4], whole.SkuID);
            Assert.Equal("Y", whole.SkuStyle);
            Assert.Equal("N", rf.GetSkuInfoByDecompositionBarcode(md[0], "12345678901").SkuStyle);
            // A code with the six digits inside other characters still finds the SKU.
            Assert.Equal(md[4], rf.GetSkuInfoByDecompositionBarcode(md[0], "X123456Y").SkuID);
            // A code shorter than six digits throws with a fixed fragment, and an unknown code
            // throws with another.
            Assert.Contains("6位", Assert.ThrowsAny<Exception>(() => rf.GetSkuInfoByDecompositionBarcode(md[0], "123")).Message);
            Assert.Contains("未找到", Assert.ThrowsAny<Exception>(() => rf.GetSkuInfoByDecompositionBarcode(md[0], "654321 A")).Message);
        }

        /// <summary>
        /// Updates a receipt header, checks vendor validation, then deletes the receipt together
        /// with its lines and the LPN tied to it.
        /// </summary>
        [Fact]
        public void ReceiptWithLinesIsUpdatedAndDeletedWithItsLpns()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 4, ""), ext = TestData.NewID("EXT");
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = id, ReceiptLineID = 20, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA",
                ExpectedQty = 1, Status = "New", IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" });
            // The LPN is tied to the receipt only by DocID and DocType "IN".
            new LpnBLL(TestData.Pub()).InsertLpn(new LpnInfo { LpnID = TestData.NewID("L"), DocID = id, DocType = "IN", Status = "OK", CreatedBy = "tester" });
            ReceiptBLL bll = new ReceiptBLL(TestData.Pub());
            ReceiptInfo receipt = bll.GetReceiptInfoByID4Exec(id);
            receipt.ExternalReceiptID = ext;
            receipt.Remark = "dock 3";
            // UpdateReceipt returns the ID and stores the new external ID and remark.
            Assert.Equal(id, bll.UpdateReceipt(receipt));
            Assert.Equal("Y", bll.CheckExternalIDExist(ext));
            Assert.Equal("dock 3", bll.GetReceiptInfoByID4Exec(id).Remark);
            receipt.VendorID = "NONE";
            // A vendor that does not exist is refused with F4200_006 followed by the vendor ID.
            Assert.StartsWith("F4200_006: NONE", Assert.ThrowsAny<Exception>(() => bll.UpdateReceipt(receipt)).Message);

            Assert.Equal(id, bll.DeleteReceipt(new List<string> { id }));
            Assert.Equal("N", bll.CheckExternalIDExist(ext));
            // After DeleteReceipt, neither lines nor LPNs of the receipt are left, and its
            // external ID is no longer found.
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.RECEIPT_DETAIL WHERE RECEIPT_ID = '" + id + "' UNION ALL SELECT 1 FROM wh1.LPN WHERE DOC_ID = '" + id + "'").Rows);
        }

        /// <summary>
        /// Updates one receipt line, checks vendor validation on it, then deletes it.
        /// </summary>
        [Fact]
        public void ReceiptLineIsUpdatedAndDeleted()
        {
            string[] md = MasterData();
            string id = NewReceipt(md, 4, "");
            ReceiptDetailBLL bll = new ReceiptDetailBLL(TestData.Pub());
            ReceiptDetailInfo line = bll.GetReceiptDetailInfoByID(id, "10");
            line.ExpectedQty = 7;
            line.Remark = "recount";
            // UpdateReceiptDetail returns the receipt ID and line ID joined by " , ".
            Assert.Equal(id + " , 10", bll.UpdateReceiptDetail(line));
            ReceiptDetailInfo read = bll.GetReceiptDetailInfoByID(id, "10");
            Assert.Equal(7m, read.ExpectedQty);
            Assert.Equal("recount", read.Remark);
            line.VendorID = "NONE";
            Assert.StartsWith("F4200_006: NONE", Assert.ThrowsAny<Exception>(() => bll.UpdateReceiptDetail(line)).Message);

            // Deleting with an empty line list is refused with F4200_012.
            Assert.StartsWith("F4200_012", Assert.ThrowsAny<Exception>(() => bll.DeleteReceiptDetail(new List<string> { id }, new List<string>())).Message);
            // The delete returns each removed key as "id , line ;".
            Assert.Equal(id + " , 10 ;", bll.DeleteReceiptDetail(new List<string> { id }, new List<string> { "10" }));
            Assert.Null(bll.GetReceiptDetailInfoByID(id, "10"));
        }

        /// <summary>
        /// A two-line putaway rule is tried twice, with 2 and then with 3 eaches. The bin is
        /// expected as the suggestion both times.
        /// </summary>
        [Fact]
        public void PutawayRuleSendsStockToAnEmptyLocationOfItsZoneElseWhereTheSkuIsStocked()
        {
            string[] md = MasterData();
            // The bin's zone is read back from LOCATION. It is the zone MasterData created.
            string rule = TestData.NewID("PA"), zone = TestData.Sql("SELECT ZONE_ID FROM wh1.LOCATION WHERE LOC = '" + md[2] + "'").Rows[0][0].ToString();
            new PutawayRuleBLL(TestData.Pub()).Insert(new PutawayRuleInfo { PutawayRuleID = rule, IsActive = "Y", CreatedBy = "tester", PutawayRuleDetailInfo = new List<PutawayRuleDetailInfo> {
                new PutawayRuleDetailInfo { PutawayRuleID = rule, LineID = 1, PaStrategy = "30", Zone = zone, IsActive = "Y", CreatedBy = "tester" },
                new PutawayRuleDetailInfo { PutawayRuleID = rule, LineID = 2, PaStrategy = "10", IsActive = "Y", CreatedBy = "tester" } } });
            TestData.Exec("UPDATE wh1.SKU SET PUTAWAY_RULE_ID = '" + rule + "' WHERE SKU_ID = '" + md[4] + "'");
            ReceiptDetailBLL bll = new ReceiptDetailBLL(TestData.Pub());
            // In the first round the bin is empty. In the second it already holds the first 2, so
            // the second case of the test name applies.
            foreach (decimal qty in new[] { 2m, 3m })
            {
                string id = NewReceipt(md, qty, "");
                Receive(bll.GetReceiptDetailInfoByID(id, "10"), qty, md[1], "");
                bll.AutoPutAway(id, new List<string> { "10" });
                PutawayDetailInfo task = Assert.Single(new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id).PutawayDetailInfos);
                Assert.Equal(md[2], task.SuggestLoc);
                task.FinalLoc = task.SuggestLoc;
                task.UpdatedBy = "tester";
                bll.ConfirmPutAway(new List<PutawayDetailInfo> { task });
            }
            // The bin holds both rounds, 2 plus 3, and staging is emptied by the confirmations.
            Assert.Equal(5m, Stock(md[2]));
            Assert.Equal(0m, Stock(md[1]));
        }

        /// <summary>
        /// A location filter keeps the rule away from the empty bin and sends stock to a new
        /// level-2 location in the same zone.
        /// </summary>
        [Fact]
        public void PutawayRuleSkipsEmptyLocationsOutsideItsLocationFilter()
        {
            string[] md = MasterData();
            string rule = TestData.NewID("PA"), filter = TestData.NewID("FL"), high = TestData.NewID("HI"), zone = TestData.Sql("SELECT ZONE_ID FROM wh1.LOCATION WHERE LOC = '" + md[2] + "'").Rows[0][0].ToString();
            // The new location is the only one in the zone given LocLevel 2.
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = high, ZoneID = zone, LocLevel = 2, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            // The filter is a "LocSel" record whose statement is the condition L.LOC_LEVEL = 2.
            new FilterConfigDetailBLL(TestData.Pub()).InsertDetail(new FilterConfigHeaderInfo { CreatedBy = "tester",
                FilterConfigDetailInfos = new FilterConfigDetailInfo { RecordType = "LocSel", FilterName = filter, FilterStatement = "L.LOC_LEVEL = 2" } });
            // The rule's single line uses strategy 30 within the zone, limited by the filter.
            new PutawayRuleBLL(TestData.Pub()).Insert(new PutawayRuleInfo { PutawayRuleID = rule, IsActive = "Y", CreatedBy = "tester", PutawayRuleDetailInfo = new List<PutawayRuleDetailInfo> {
                new PutawayRuleDetailInfo { PutawayRuleID = rule, LineID = 1, PaStrategy = "30", Zone = zone, LocSelection = filter, IsActive = "Y", CreatedBy = "tester" } } });
            TestData.Exec("UPDATE wh1.SKU SET PUTAWAY_RULE_ID = '" + rule + "' WHERE SKU_ID = '" + md[4] + "'");
            ReceiptDetailBLL bll = new ReceiptDetailBLL(TestData.Pub());
            string id = NewReceipt(md, 2, "");
            Receive(bll.GetReceiptDetailInfoByID(id, "10"), 2, md[1], "");
            bll.AutoPutAway(id, new List<string> { "10" });
            // The suggestion is the level-2 location, not the bin, which is also empty but has no
            // level 2.
            Assert.Equal(high, Assert.Single(new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id).PutawayDetailInfos).SuggestLoc);
        }
    }
}
