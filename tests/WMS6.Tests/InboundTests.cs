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
    /// Inbound jobs of warehouse WH1: transfers in transit, LPNs, purchase orders, receipts (ASN), receiving and putaway.
    /// </summary>
    public class InboundTests
    {
        private static IntransitDetailInfo TransitLine(int line, decimal qty)
        {
            return new IntransitDetailInfo { LineID = line, OrderLineID = line, OwnerID = "O1", SkuID = "S1", PackID = "STD", UomID = "EA", Qty = qty, ShippedQty = qty, Status = "New" };
        }

        [Fact]
        public void TransfersInTransitAreInsertedReadQueriedUpdatedAndDeleted()
        {
            IntransitBLL bll = new IntransitBLL(TestData.Pub());
            string id = TestData.NewID("IT");
            IntransitInfo info = new IntransitInfo { IntransitID = id, OwnerID = "O1", OrderID = "SO" + id, Status = "New", IsActive = "Y", CreatedBy = "tester",
                IntransitDetailInfos = new List<IntransitDetailInfo> { TransitLine(1, 10), TransitLine(2, 5) } };
            Assert.Equal(id, bll.InsertIntransitInfo(info));

            IntransitInfo read = bll.GetIntransitInfoByID(id, TestData.WH);
            Assert.Equal("SO" + id, read.OrderID);
            Assert.Equal(new[] { 10m, 5m }, read.IntransitDetailInfos.ConvertAll(d => d.Qty).ToArray());
            Assert.Equal("InTransit", bll.GetIntransitInfoStatus(read));
            DataSet found = bll.GetIntransitInfoByQueryEntity(new IntransitQueryEntity { IntransitID = "= '" + id + "'", OwnerID = "LIKE 'O%'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);

            read.Remark = "by truck";
            Assert.Equal(id, bll.UpdateIntransitInfo(read));
            Assert.Equal("by truck", bll.GetIntransitInfoByID(id, TestData.WH).Remark);

            IntransitDetailBLL detailBLL = new IntransitDetailBLL(TestData.Pub());
            IntransitDetailInfo line = detailBLL.GetIntransitDetailInfoByID(id, "2");
            line.ReceivedQty = 5;
            detailBLL.UpdateIntransitDetail(line);
            Assert.Equal("Completed", detailBLL.GetIntransitDetailStatus(detailBLL.GetIntransitDetailInfoByID(id, "2")));
            detailBLL.DeleteIntransitDetail(new List<string> { id }, new List<string> { "2" });
            Assert.Single(detailBLL.GetIntransitDetailInfoListByID(id));

            bll.DeleteIntransitInfo(new List<string> { id });
            Assert.Null(bll.GetIntransitInfoByID(id, TestData.WH));
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.INTRANSIT_DETAIL WHERE INTRANSIT_ID = '" + id + "'").Rows.Count);
        }

        [Fact]
        public void DuplicateTransferOrTransferLineIsRefused()
        {
            IntransitBLL bll = new IntransitBLL(TestData.Pub());
            string id = TestData.NewID("IT");
            bll.InsertIntransitInfo(new IntransitInfo { IntransitID = id, Status = "New", CreatedBy = "tester" });
            Exception ex = Assert.ThrowsAny<Exception>(() => bll.InsertIntransitInfo(new IntransitInfo { IntransitID = id, CreatedBy = "tester" }));
            Assert.StartsWith("F13500_001", ex.Message);

            string other = TestData.NewID("IT");
            ex = Assert.ThrowsAny<Exception>(() => bll.InsertIntransitInfo(new IntransitInfo { IntransitID = other, CreatedBy = "tester",
                IntransitDetailInfos = new List<IntransitDetailInfo> { TransitLine(1, 1), TransitLine(1, 2) } }));
            Assert.StartsWith("F13500_002", ex.Message);
            Assert.Null(bll.GetIntransitInfoByID(other, TestData.WH));
        }

        [Fact]
        public void LpnsAreInsertedUpdatedFoundByPrefixAndDeleted()
        {
            LpnBLL bll = new LpnBLL(TestData.Pub());
            string id = TestData.NewID("L");
            Assert.Equal(id, bll.InsertLpn(new LpnInfo { LpnID = id, Qty = 0, Status = "OK", DocType = "IN", DocID = "R1", IsActive = "Y", CreatedBy = "tester" }));
            Assert.Equal(id + "7", bll.InsertLpn(new LpnInfo { LpnID = id + "7", Status = "OK", CreatedBy = "tester" }));

            LpnInfo read = bll.GetInfoByID(id);
            read.Qty = 12;
            Assert.Equal(id, bll.UpdateLpn(read));
            Assert.Equal(12m, bll.GetInfoByID(id).Qty);
            Assert.Equal(id + "7", bll.GetMaxLpnByLpnID(id, (id.Length + 1).ToString()));

            bll.DeleteLpn(new List<string> { id, id + "7" });
            Assert.Null(bll.GetInfoByID(id));
        }

        /// <summary>
        /// An owner the tester may use, with a staging and a storage location, a pack of eaches and a SKU.
        /// </summary>
        private static string[] MasterData()
        {
            string owner = TestData.NewID("O"), zone = TestData.NewID("Z"), stage = TestData.NewID("ST"), bin = TestData.NewID("BIN"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT"), sku = TestData.NewID("SKU");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = stage, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = bin, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, Descr = "Bolt", PutawayLoc = bin, CalculatePutawayLocation = "NONE", PackID = pack, LotTemplateID = lot, IsActive = "Y", CreatedBy = "tester" });
            return new[] { owner, stage, bin, pack, sku };
        }

        private static ReceiptLotInfo EmptyLot()
        {
            return new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today };
        }

        private static decimal Stock(string loc)
        {
            DataTable t = TestData.Sql("SELECT COALESCE(SUM(QTY), 0) AS QTY FROM wh1.INV_LOT_LOC_LPN WHERE LOC = '" + loc + "'");
            return Convert.ToDecimal(t.Rows[0]["QTY"]);
        }

        [Fact]
        public void ReceiptIsReceivedIntoStockAndPutAway()
        {
            string[] md = MasterData();
            string receiptID = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            Assert.Equal("1", detailBLL.InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receiptID, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA",
                ExpectedQty = 10, Status = "New", IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" }));

            ReceiptDetailInfo line = detailBLL.GetReceiptDetailInfoByID(receiptID, "1");
            string lpn = TestData.NewID("LPN");
            line.ReceivedQty = 10;
            line.ToLoc = md[1];
            line.ToLpnID = lpn;
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            Assert.Equal("1", detailBLL.ExecuteReceiving(line));

            ReceiptBLL receiptBLL = new ReceiptBLL(TestData.Pub());
            ReceiptInfo receipt = receiptBLL.GetReceiptInfoByID4Exec(receiptID);
            Assert.Equal("ReceivedComplete", receipt.Status);
            Assert.Equal(10m, receipt.ReceiptDetailInfos[0].ReceivedQty);
            Assert.Equal(10m, Stock(md[1]));
            Assert.Equal(10m, new LpnBLL(TestData.Pub()).GetInfoByID(lpn).Qty);
            Assert.Single(receipt.ReceiptHistoryInfos);

            detailBLL.AutoPutAway(receiptID, new List<string> { "1" });
            receipt = receiptBLL.GetReceiptInfoByID4Exec(receiptID);
            PutawayDetailInfo task = Assert.Single(receipt.PutawayDetailInfos);
            Assert.Equal("Pending", task.Status);
            task.FinalLoc = md[2];
            task.UpdatedBy = "tester";
            detailBLL.ConfirmPutAway(new List<PutawayDetailInfo> { task });
            Assert.Equal(0m, Stock(md[1]));
            Assert.Equal(10m, Stock(md[2]));
            Assert.Equal("Completed", Assert.Single(receiptBLL.GetReceiptInfoByID4Exec(receiptID).PutawayDetailInfos).Status);
        }

        [Fact]
        public void PurchaseOrdersAreInsertedQueriedRepricedClosedAndDeleted()
        {
            string[] md = MasterData();
            PurchaseOrderBLL bll = new PurchaseOrderBLL(TestData.Pub());
            string id = TestData.NewID("PO");
            PurchaseOrderInfo po = new PurchaseOrderInfo { PoID = id, OwnerID = md[0], PoType = "Normal", Status = "New", CreatedBy = "tester",
                PurchaseOrderDetailInfos = new List<PurchaseOrderDetailInfo> { new PurchaseOrderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", OrderedQty = 5 } } };
            Assert.Equal(id, bll.InserPurchaseOrder(po));
            Assert.StartsWith("F3100_004: " + id, Assert.ThrowsAny<Exception>(() => bll.InserPurchaseOrder(po)).Message);

            PurchaseOrderInfo read = bll.GetPurchaseOrderInfoByID(id);
            Assert.Equal(5m, Assert.Single(read.PurchaseOrderDetailInfos).OrderedQty);
            Assert.Single(bll.GetPurchaseOrderInfoByQueryEntity(new PurchaseOrderQueryEntity { PoID = "= '" + id + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);
            read.Remark = "urgent";
            bll.UpdatePurchaseOrder(read);
            Assert.Equal("urgent", bll.GetPurchaseOrderInfoByID(id).Remark);

            PurchaseOrderDetailBLL detailBLL = new PurchaseOrderDetailBLL(TestData.Pub());
            detailBLL.purchaseOrderDetailPriceChanges(id, "1", 2.5f, 12.5f);
            Assert.Equal(12.5, detailBLL.GetDetailInfoByID(id, "1").TotalPrice);

            bll.ClosePurchaseOrder(new List<string> { id });
            Assert.Equal("Closed", bll.GetPurchaseOrderInfoByID(id).Status);
            Assert.Equal("Closed", detailBLL.GetDetailInfoByID(id, "1").Status);
            bll.DeletePurchaseOrder(new List<string> { id });
            Assert.Null(bll.GetPurchaseOrderInfoByID(id));
            Assert.Empty(detailBLL.GetDetailInfoListByID(id));
        }

        [Fact]
        public void ReceiptRefusesDuplicateIDsAndReceivingACompletedLine()
        {
            string[] md = MasterData();
            ReceiptBLL bll = new ReceiptBLL(TestData.Pub());
            string id = TestData.NewID("R");
            ReceiptInfo receipt = new ReceiptInfo { ReceiptID = id, ReceiptType = "Normal", OwnerID = md[0], Status = "New", CreatedBy = "tester" };
            Assert.Equal(id, bll.InsertReceipt(receipt));
            Assert.StartsWith("F4200_007: " + id, Assert.ThrowsAny<Exception>(() => bll.InsertReceipt(receipt)).Message);

            ReceiptDetailBLL detailBLL = new ReceiptDetailBLL(TestData.Pub());
            ReceiptDetailInfo line = new ReceiptDetailInfo { ReceiptID = id, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA", ExpectedQty = 3, Status = "New",
                IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" };
            detailBLL.InsertReceiptDetail(line);
            Assert.StartsWith("F4200_010", Assert.ThrowsAny<Exception>(() => detailBLL.InsertReceiptDetail(line)).Message);

            ReceiptDetailInfo read = detailBLL.GetReceiptDetailInfoByID(id, "1");
            read.Status = "ReceivedComplete";
            read.ReceivedQty = 3;
            read.ToLoc = md[1];
            Assert.StartsWith("F4200_013", Assert.ThrowsAny<Exception>(() => detailBLL.ExecuteReceiving(read)).Message);
            Assert.Equal(0m, Stock(md[1]));

            bll.DeleteReceipt(new List<string> { id });
            Assert.Null(bll.GetReceiptInfoByID4Exec(id));
            Assert.Empty(detailBLL.GetReceiptDetailInfoListByID(id));
        }

        [Fact]
        public void ReceiptIsPalletizedIntoLpnLinesFoundByTheRfScreenAndReverted()
        {
            string[] md = MasterData();
            TestData.Exec("UPDATE wh1.PACK SET IS_IN_LABEL_UOM3 = 'Y', PACK_UOM3 = 'CS', CASE_CNT = 2 WHERE PACK_ID = '" + md[3] + "'");
            string id = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", CreatedBy = "tester" });
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = id, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[4], PackID = md[3], UomID = "EA",
                ExpectedQty = 4, Status = "New", IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" });

            ReceiptDetailLpnBLL bll = new ReceiptDetailLpnBLL(TestData.Pub());
            bll.ExecutePalletizing(id);
            ReceiptInfo receipt = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id);
            Assert.Equal("Y", receipt.IsPalletized);
            Assert.Equal(new[] { "CS", "CS" }, receipt.ReceiptDetailInfos.ConvertAll(d => d.UomID).ToArray());
            Assert.Equal(4m, Convert.ToDecimal(TestData.Sql("SELECT SUM(EXPECTED_QTY) AS Q FROM wh1.RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = '" + id + "'").Rows[0]["Q"]));
            string lpn = receipt.ReceiptDetailInfos[1].LpnID;
            Assert.Equal(id, new RFReceiptDetailBLL(TestData.Pub()).GetRFReceiptInfoByLpnID(lpn).ReceiptID);
            Assert.Single(new RFReceiptDetailBLL(TestData.Pub()).GetRFReceiptDetailInfoByLpn(id, lpn));

            bll.RevertPalletizing(id);
            receipt = new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(id);
            Assert.Equal("N", receipt.IsPalletized);
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = '" + id + "'").Rows);
        }

        [Fact]
        public void GeneratedLpnsOfAReceiptContinueItsSeries()
        {
            string[] md = MasterData();
            string id = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", CreatedBy = "tester" });
            LPNGenParams ps = new LPNGenParams { DocID = id, DocType = "IN", Count = 2 };
            string[] first = new LPNGenerate().VeldeZaLpnGenerate(ps, TestData.Pub(), TestData.Prefix).Split(new[] { "<br/>" }, StringSplitOptions.RemoveEmptyEntries);
            string[] next = new LPNGenerate().VeldeZaLpnGenerate(ps, TestData.Pub(), TestData.Prefix).Split(new[] { "<br/>" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, first.Length);
            Assert.Equal(first[0].Substring(0, 9) + "00030000", next[0]);
            Assert.Equal(4, TestData.Sql("SELECT 1 FROM wh1.LPN WHERE DOC_ID = '" + id + "' AND DOC_TYPE = 'IN'").Rows.Count);
        }
    }
}