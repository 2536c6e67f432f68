/*
 * Integration tests that drive the warehouse's EDI, ERP-facing and customs-declaration business
 * classes against a live database and a local ERP host. ErpFixture is built once for the whole
 * class. Before any test runs, it rewrites the two ERP address settings in the executable's config
 * file to the host's URL, so CEABLL's ERP calls reach that host. Each test creates its own rows
 * through the BLL classes or direct SQL, keyed by IDs from TestData.NewID. It then checks results
 * by reading schemas wh1 and sysadm back through the Cell, EdiLog and TestData.Sql helpers. Tests
 * that need ERP data register documents in the shared host's PurchaseOrders or Deliveries
 * dictionaries, keyed by the PO or delivery number that the receipt or order carries.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using ServiceHosting;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// The ERP stand-in on a free loopback port, and CEABLL's two address settings pointed at it
    /// before CEABLL is first used (it reads them once, into static fields).
    /// </summary>
    public sealed class ErpFixture : IDisposable
    {
        /// <summary>
        /// A single host serves every test in the class. Tests add ErpDocument objects to its
        /// dictionaries, and CEABLL later looks them up by external document number.
        /// </summary>
        public ErpServiceHost Erp { get; } = new ErpServiceHost();

        /// <summary>
        /// xUnit builds this fixture once, before the first test of the class, so the settings
        /// below are in place before any test constructs a CEABLL.
        /// </summary>
        public ErpFixture()
        {
            // The settings are written to the executable's own config file, not kept only in
            // memory.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The settings indexer gives null for an absent key, so both keys must already exist
            // in the config file or this line throws a NullReferenceException.
            config.AppSettings.Settings["ERP_POCHECK_URL"].Value = Erp.Url;
            config.AppSettings.Settings["ERP_SERVICE_URL"].Value = Erp.Url;
            // Save writes the file, but ConfigurationManager keeps its cached appSettings.
            // RefreshSection drops that cache so the next read returns the host's URL instead of
            // the old value.
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }

        public void Dispose()
        {
            // xUnit calls this after the last test of the class, which releases the host.
            Erp.Dispose();
        }
    }

    /// <summary>
    /// Integration jobs: the EDI log (global schema) and its imports and exports, the ERP calls
    /// of CEABLL (against the ERP stand-in), customs item numbers and the import and export
    /// declarations of warehouse WH1.
    /// </summary>
    public class IntegrationTests : IClassFixture<ErpFixture>
    {
        /// <summary>
        /// This is the fixture's host instance, shared with every other test of the class.
        /// Documents registered here stay visible to later tests, so each test keys them by its own
        /// new PO or delivery number.
        /// </summary>
        private readonly ErpServiceHost erp;

        /// <summary>
        /// xUnit passes in the class fixture because the class implements
        /// IClassFixture&lt;ErpFixture&gt;.
        /// </summary>
        public IntegrationTests(ErpFixture fixture)
        {
            erp = fixture.Erp;
        }

        /// <summary>
        /// An owner the tester may use, with a zone and location, a pack of eaches, a lot template, a SKU and a vendor.
        /// </summary>
        private static string[] MasterData()
        {
            // The returned array is positional and the tests index it directly: 0 owner, 1
            // location, 2 pack, 3 SKU, 4 vendor. The zone and lot template IDs are not returned.
            string owner = TestData.NewID("O"), zone = TestData.NewID("Z"), loc = TestData.NewID("L"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT"), sku = TestData.NewID("SKU"), vendor = TestData.NewID("V");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            // The owner-to-user link is inserted with SQL directly, against the global sysadm
            // schema.
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            // The location names the zone created just above and accepts mixed SKUs and lots.
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = loc, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // The SKU names the location, pack and lot template made above, so those inserts come
            // before it.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, Descr = "Bolt", PutawayLoc = loc, CalculatePutawayLocation = "NONE", PackID = pack, LotTemplateID = lot, IsActive = "Y", CreatedBy = "tester" });
            // The ASN test later expects this vendor company name to appear as the receipt's
            // VENDOR_NAME.
            new VendorBLL(TestData.Pub()).Insert(new VendorInfo { VendorID = vendor, Company = "供应商甲", IsActive = "Y", CreatedBy = "tester" });
            return new[] { owner, loc, pack, sku, vendor };
        }

        private static ReceiptLotInfo EmptyLot()
        {
            // Every lot attribute is set to an empty string rather than left null, and the receipt
            // date is today. Receipt lines in these tests use this as their ReceiptLot.
            return new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today };
        }

        private static string EdiLog(string udf2)
        {
            // Takes IS_SUCCESS from the first log row whose UDF2 matches. The CEABLL tests pass a
            // label plus the document ID. If no row matches, Rows[0] throws.
            return TestData.Sql("SELECT IS_SUCCESS FROM sysadm.EDI_LOG WHERE UDF2 = '" + udf2 + "'").Rows[0][0].ToString();
        }

        #region EDI imports and exports
        /// <summary>
        /// A file line of the given width: empty fields but those given as index, value pairs.
        /// </summary>
        private static string Line(char split, int width, params object[] fields)
        {
            // fields alternates an int column index with a string value. A non-int index or
            // non-string value fails the casts, an odd count runs past the end, and an index at or
            // beyond width is out of range.
            string[] row = new string[width];
            Array.Fill(row, "");
            // Example: Line('|', 5, 1, "A", 3, "B") fills slots 1 and 3 and leaves the rest "",
            // which gives "|A||B|". A later pair with the same index overwrites an earlier one.
            for (int i = 0; i < fields.Length; i += 2)
            {
                row[(int)fields[i]] = (string)fields[i + 1];
            }
            return string.Join(split.ToString(), row);
        }

        private static string Cell(string sql)
        {
            // Only the first row of the result is read, and it throws if there is none. Its
            // columns are joined with "|". Decimals use the "0.##" format, so 5.00 becomes "5" and
            // 2.50 becomes "2.5". Other values use ToString, so DBNull becomes "".
            return string.Join("|", Array.ConvertAll(TestData.Sql(sql).Rows[0].ItemArray, v => v is decimal d ? d.ToString("0.##") : v.ToString()));
        }

        /// <summary>
        /// An order of one SKU line (4 of the SKU) imported by the EDI file of VeldeZa; returns its ID.
        /// </summary>
        private static string EdiOrder(EdiLogBLL bll, string[] md, string reference)
        {
            // This is a 13-wide '|' line: reference at 4, item code at 5, SKU at 6, quantity at 7,
            // vendor at 9 and "B1" at 10, followed by an "END" line. An empty return means the
            // import succeeded. The order test shows 7 landing in ORIGINAL_QTY, 10 in LOT_ATTR08
            // and 9 in VENDOR_ID, and the shipment test shows 5 in OD_UDF3.
            Assert.Equal("", bll.OrderImportByEDI_VeldeZa(new List<string> { Line('|', 13, 4, reference, 5, "ITEM1", 6, md[3], 7, "4", 9, md[4], 10, "B1"), "END" }, md[0], "wh1", '|'));
            // The new order is found by owner and reference, which works because the reference is
            // new for this run.
            return Cell("SELECT ORDER_ID FROM wh1.ORDERS WHERE OWNER_ID = '" + md[0] + "' AND REFERENCE_NUM = '" + reference + "'");
        }

        [Fact]
        public void SkuImportUpdatesKnownSkusAndVendorsAndAddsNewOnesWithAlternates()
        {
            // A second EA pack is added before the master data. The last assertion only checks
            // that the new SKU does not end up with the master-data pack.
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = TestData.NewID("PK"), PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            string[] md = MasterData();
            string sku = TestData.NewID("SKU"), vendor = TestData.NewID("V");
            // In this 24-wide file, 2 is the SKU, 3 the description, 6 the alternate SKU, 7 the
            // vendor and 8 the vendor company. The first line names the existing SKU and vendor.
            // The second names a new SKU and new vendor and adds a reorder quantity at 10 and a
            // user field at 22.
            List<string> data = new List<string> { Line('|', 24, 2, md[3], 3, "Nut", 6, "A" + md[3], 7, md[4], 8, "Acme"), Line('|', 24, 2, sku, 3, "Washer", 6, "A" + sku, 7, vendor, 8, "Beta", 10, "7", 22, "U3"), "END" };
            Assert.Equal("", new EdiLogBLL(TestData.Pub()).SkuImportByEDI_VeldeZa(data, md[0], "wh1", '|'));
            // For the existing SKU, the description changes from "Bolt" to the file's value.
            Assert.Equal("Nut", Cell("SELECT DESCR FROM wh1.SKU WHERE OWNER_ID = '" + md[0] + "' AND SKU_ID = '" + md[3] + "'"));
            // The new SKU is created by user "EDI", and its B_UDF10 holds its own SKU ID.
            Assert.Equal("Washer|7|U3|" + sku + "|EDI", Cell("SELECT DESCR, REORDER_QTY, UDF3, B_UDF10, CREATED_BY FROM wh1.SKU WHERE OWNER_ID = '" + md[0] + "' AND SKU_ID = '" + sku + "'"));
            // The existing vendor's company is overwritten by the file's value, and the new vendor
            // is inserted with its company.
            Assert.Equal("Acme,Beta", Cell("SELECT STRING_AGG(COMPANY, ',' ORDER BY COMPANY) FROM wh1.VENDOR WHERE VENDOR_ID IN ('" + md[4] + "', '" + vendor + "')"));
            // There is one Vendor-type alternate SKU per file line. The owner is new, so the count
            // covers only this import.
            Assert.Equal("2", Cell("SELECT COUNT(*) FROM wh1.ALTERNATE_SKU WHERE OWNER_ID = '" + md[0] + "' AND TYPE = 'Vendor'"));
            Assert.NotEqual(md[2], Cell("SELECT PACK_ID FROM wh1.SKU WHERE OWNER_ID = '" + md[0] + "' AND SKU_ID = '" + sku + "'"));
        }

        [Fact]
        public void OrderImportsMakeOneOrderPerReferenceOrExternalNumber()
        {
            string[] md = MasterData();
            EdiLogBLL bll = new EdiLogBLL(TestData.Pub());
            string reference = TestData.NewID("REF"), id = EdiOrder(bll, md, reference);
            // One order line joins to one header, so the single row shows the header's creator and
            // status next to the line's mapped fields.
            Assert.Equal("EDI|New|4|B1|" + md[4], Cell("SELECT O.CREATED_BY, O.STATUS, D.ORIGINAL_QTY, D.LOT_ATTR08, D.VENDOR_ID FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL D ON D.ORDER_ID = O.ORDER_ID WHERE O.ORDER_ID = '" + id + "'"));
            // Re-importing a reference that already has an order for this owner returns the
            // duplicate message, which names the owner and the reference, instead of an empty
            // string.
            Assert.Equal("发货订单:货主" + md[0] + ",销售订单号" + reference + "已存在", bll.OrderImportByEDI_VeldeZa(new List<string> { Line('|', 13, 4, reference, 6, md[3], 7, "1"), "END" }, md[0], "wh1", '|'));

            string customer = TestData.NewID("C"), ext = TestData.NewID("EXT");
            new CustomerBLL(TestData.Pub()).Insert(new CustomerInfo { CustomerID = customer, Company = "Old", IsActive = "Y", CreatedBy = "tester" });
            // This is a 16-wide tab file: external number at 1, customer at 5, company at 6, SKU
            // at 8, descriptions at 9 and 10, quantity at 12. Both lines share one external
            // number.
            List<string> data = new List<string> { Line('\t', 16, 1, ext, 5, customer, 6, "New Co", 8, md[3], 9, "Bolt", 10, "Bolt", 12, "2"), Line('\t', 16, 1, ext, 5, customer, 6, "New Co", 8, md[3], 9, "Bolt", 10, "Bolt", 12, "3") };
            Assert.Equal("", bll.OrderImportByEDI_VELRERA(data, md[0]));
            // One group means one order. Its company comes from the file ("New Co") rather than
            // the customer record ("Old"). It has two detail lines, 2 + 3 = 5.
            Assert.Equal("New Co|2|5", Cell("SELECT O.C_COMPANY, COUNT(*), SUM(D.ORIGINAL_QTY) FROM wh1.ORDERS O JOIN wh1.ORDER_DETAIL D ON D.ORDER_ID = O.ORDER_ID WHERE O.EXTERN_ORDER_ID = '" + ext + "' GROUP BY O.C_COMPANY"));
            Assert.StartsWith("第1行外部订单号" + ext + "已存在!", bll.OrderImportByEDI_VELRERA(data, md[0]));
        }

        [Fact]
        public void AsnImportMakesOneReceiptPerExternalNumberWithItsLotAttributes()
        {
            string[] md = MasterData();
            string ext1 = TestData.NewID("ASN"), ext2 = TestData.NewID("ASN");
            // Each ASN line has the type at 0, external number at 1, batch at 4, SKU at 8,
            // descriptions at 9 and 10, quantity at 12 and a user field at 15.
            Func<string, string, string> row = (ext, qty) => Line('\t', 16, 0, "Normal", 1, ext, 4, "BATCH", 8, md[3], 9, "Bolt", 10, "Bolt", 12, qty, 15, "U1");
            EdiLogBLL bll = new EdiLogBLL(TestData.Pub());
            // Three lines with two external numbers should give two receipts: ext1 with two lines
            // and ext2 with one.
            Assert.Equal("", bll.ASNImportByEDI_VELRERA(new List<string> { row(ext1, "2"), row(ext1, "3"), row(ext2, "4") }, md[0], md[4]));
            // For ext1 there are two lines, 2 + 3 = 5. Column 4 lands in LOT_ATTR06, LOT_ATTR09 is
            // set to "OK" by the import, and VENDOR_NAME is the vendor's company from MasterData.
            Assert.Equal("2|5|BATCH|OK|供应商甲", Cell("SELECT COUNT(*), SUM(D.EXPECTED_QTY), MIN(D.LOT_ATTR06), MIN(D.LOT_ATTR09), MIN(R.VENDOR_NAME) FROM wh1.RECEIPT R JOIN wh1.RECEIPT_DETAIL D ON D.RECEIPT_ID = R.RECEIPT_ID WHERE R.EXTERNAL_RECEIPT_ID = '" + ext1 + "'"));
            // This counts by the detail row's own external number column, not the header's.
            Assert.Equal("1", Cell("SELECT COUNT(*) FROM wh1.RECEIPT_DETAIL WHERE EXTERN_RECEIPT_ID = '" + ext2 + "'"));
            Assert.StartsWith("第1行外部订单号" + ext1 + "已存在!", bll.ASNImportByEDI_VELRERA(new List<string> { row(ext1, "2") }, md[0], md[4]));
            // A new external number rules out the duplicate check, so the refusal comes from the
            // unknown vendor alone.
            Assert.StartsWith("供应商NO_VENDOR不存在!", bll.ASNImportByEDI_VELRERA(new List<string> { row(TestData.NewID("ASN"), "2") }, md[0], "NO_VENDOR"));
        }

        [Fact]
        public void InventoryExportSumsTheAvailableStockOfLotsMarkedOk()
        {
            string[] md = MasterData();
            string ext = TestData.NewID("ASN");
            EdiLogBLL bll = new EdiLogBLL(TestData.Pub());
            // The import result is not checked here, because the ASN test covers it.
            bll.ASNImportByEDI_VELRERA(new List<string> { Line('\t', 16, 0, "Normal", 1, ext, 4, "BATCH", 8, md[3], 9, "Bolt", 10, "Bolt", 12, "5") }, md[0], md[4]);
            ReceiptDetailBLL receiving = new ReceiptDetailBLL(TestData.Pub());
            // The imported receipt's first line has line ID "10", and the receipt is found through
            // its external number.
            ReceiptDetailInfo line = receiving.GetReceiptDetailInfoByID(Cell("SELECT RECEIPT_ID FROM wh1.RECEIPT WHERE EXTERNAL_RECEIPT_ID = '" + ext + "'"), "10");
            line.ReceivedQty = 5;
            line.ToLoc = md[1];
            line.ToLpnID = TestData.NewID("LPN");
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            // Receiving all 5 into the master-data location on a new LPN creates the stock that
            // the export then reports.
            receiving.ExecuteReceiving(line);

            // The owner is new, so its only stock is this lot. That lot carries the import's "OK"
            // LOT_ATTR09 and the receipt's vendor.
            DataRow stock = (DataRow)Assert.Single(bll.InvExportByEDI_VeldeZa(md[0], "wh1").Tables[0].Rows);
            Assert.Equal(md[3] + "|" + md[4] + "|5|0", stock["SKU_ID"] + "|" + stock["VENDOR_ID"] + "|" + Convert.ToDecimal(stock["QTY"]).ToString("0.##") + "|" + Convert.ToDecimal(stock["HOLD_QTY"]).ToString("0.##"));
            // Passing the global schema name instead of a warehouse schema throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => bll.InvExportByEDI_VeldeZa(md[0], "sysadm"));
        }

        [Fact]
        public void ShipmentExportListsShippedEdiOrdersUntilTheyAreFlagged()
        {
            string[] md = MasterData();
            EdiLogBLL bll = new EdiLogBLL(TestData.Pub());
            string id = EdiOrder(bll, md, TestData.NewID("REF"));
            // An order that is still New is not exported.
            Assert.Empty(bll.ShipmentExportByEDI_VeldeZa(md[0], "wh1").Tables[0].Rows);
            TestData.Exec("UPDATE wh1.ORDERS SET STATUS = 'Shipped' WHERE ORDER_ID = '" + id + "'");
            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, LOT, LOC, STATUS, QTY) VALUES ('" + TestData.NewID("P") + "', '" + id + "', 10, '" + md[0] + "', '" + md[3] + "', 'L1', '" + md[1] + "', 'Shipped', 4)");

            DataRow shipped = (DataRow)Assert.Single(bll.ShipmentExportByEDI_VeldeZa(md[0], "wh1").Tables[0].Rows);
            // OD_UDF3 holds "ITEM1", the item code from field 5 of the import line.
            Assert.Equal(id + "|ITEM1|" + md[3] + "|4", shipped["ORDER_ID"] + "|" + shipped["OD_UDF3"] + "|" + shipped["SKU_ID"] + "|" + Convert.ToDecimal(shipped["QTY"]).ToString("0.##"));
            // The return value counts the orders flagged, 1 here. After that, the export no longer
            // lists the order.
            Assert.Equal(1, bll.UpdateOrdersEdiFlag(new List<string> { id }, md[0], "wh1"));
            Assert.Empty(bll.ShipmentExportByEDI_VeldeZa(md[0], "wh1").Tables[0].Rows);
        }
        #endregion

        #region CEABLL
        /// <summary>
        /// A receipt line as the web service sends it, for PO line 10 of the given PO.
        /// </summary>
        private static ReceiptInfo WebReceipt(string[] md, string id, string po, string type)
        {
            return new ReceiptInfo { WhID = "wh1", ReceiptID = id, ReceiptType = type, OwnerID = md[0], VendorID = md[4], ExternalReceiptID = po, Status = "New", IsActive = "Y", CreatedBy = "tester",
                ReceiptDetailInfos = new List<ReceiptDetailInfo> { new ReceiptDetailInfo { ReceiptLineID = 10, OwnerID = md[0], SkuID = md[3], ExternReceiptID = po, ExternLineID = "10", ExpectedQty = 5, VendorID = md[4],
                    VendorName = "供应商甲", UnitPrice = 2, Udf2 = "P100", Udf3 = "L01", Udf4 = "CNY", Status = "New", CreatedBy = "tester", ReceiptLot = EmptyLot() } } };
        }

        [Fact]
        public void ReceiptsFromTheWebServiceAreCheckedAgainstTheErpPoAndPosted()
        {
            string[] md = MasterData();
            string id = TestData.NewID("R"), ret = TestData.NewID("R"), po = TestData.NewID("PO");
            CEABLL bll = new CEABLL(TestData.Pub());
            // Two receipts with the same PO, one Normal and one Return, are accepted in one call,
            // which returns "OK".
            Assert.Equal("OK", bll.InsertReceiptByWebService(new List<ReceiptInfo> { WebReceipt(md, id, po, "Normal"), WebReceipt(md, ret, po, "Return") }));
            // The log row for the Normal receipt records success.
            Assert.Equal("成功", EdiLog("入库单号:" + id));

            ErpDocument order = new ErpDocument();
            // Each ERP value matches a receipt value: EBELP with the line, BUKRS with the owner,
            // LIFNR and NAME1 with the vendor, MATNR with the SKU, OMENG with quantity 5, PEINH
            // with price 2, WAERS with Udf4, WERKS with Udf2 and LGORT with Udf3.
            order.Lines.Add(new Dictionary<string, string> { ["EBELP"] = "10", ["BUKRS"] = md[0], ["LIFNR"] = md[4], ["NAME1"] = "供应商甲", ["MATNR"] = md[3], ["OMENG"] = "5", ["PEINH"] = "2", ["WAERS"] = "CNY", ["WERKS"] = "P100", ["LGORT"] = "L01" });
            // The host answers for this PO only from here on. Before this line, the check would
            // fail as it does in the next test.
            erp.PurchaseOrders[po] = order;
            Assert.Equal("OK", bll.CheckSAPValidation(id));
            // A passing check sets the receipt's SAP_AUTHENTICATION column to "Y".
            Assert.Equal("Y", TestData.Sql("SELECT SAP_AUTHENTICATION FROM wh1.RECEIPT WHERE RECEIPT_ID = '" + id + "'").Rows[0][0]);

            Func<string, string> post = r => bll.ReceivingPosting(new List<ReceiptDetailInfo> { new ReceiptDetailInfo { ReceiptID = r, ExternReceiptID = po, ExternLineID = "10", SkuID = md[3], ReceivedQty = 5, Udf2 = "P100", Udf3 = "L01" } });
            // The posting result depends on the receipt type: "101" for the Normal receipt and
            // "161" for the Return.
            Assert.Equal(new[] { "101", "161" }, new[] { post(id), post(ret) });
            // The Normal receipt's posting code is also stored in its UDF5.
            Assert.Equal("101", TestData.Sql("SELECT UDF5 FROM wh1.RECEIPT WHERE RECEIPT_ID = '" + id + "'").Rows[0][0]);
        }

        [Fact]
        public void PoCheckRefusesAnUnknownPoOrADifferingLineAndWebReceiptsAnUnknownOwner()
        {
            string[] md = MasterData();
            string id = TestData.NewID("R"), po = TestData.NewID("PO");
            CEABLL bll = new CEABLL(TestData.Pub());
            bll.InsertReceiptByWebService(new List<ReceiptInfo> { WebReceipt(md, id, po, "Normal") });
            // With no document registered for the PO, the check throws instead of returning a
            // result.
            Assert.Equal("文档中未匹配到 EBELN", Assert.ThrowsAny<Exception>(() => bll.CheckSAPValidation(id)).Message);
            ErpDocument order = new ErpDocument();
            // The line differs from the receipt only in NAME1, and that alone makes the check
            // throw its mismatch message.
            order.Lines.Add(new Dictionary<string, string> { ["EBELP"] = "10", ["BUKRS"] = md[0], ["LIFNR"] = md[4], ["NAME1"] = "供应商乙" });
            erp.PurchaseOrders[po] = order;
            Assert.Equal("检查PO信息错误", Assert.ThrowsAny<Exception>(() => bll.CheckSAPValidation(id)).Message);
            // A failed check leaves the flag unset. COALESCE reads null as "N".
            Assert.Equal("N", TestData.Sql("SELECT COALESCE(SAP_AUTHENTICATION, 'N') FROM wh1.RECEIPT WHERE RECEIPT_ID = '" + id + "'").Rows[0][0]);
            ReceiptInfo noLines = WebReceipt(md, TestData.NewID("R"), po, "Normal");
            noLines.ReceiptDetailInfos = new List<ReceiptDetailInfo>();
            Assert.Equal("OK", bll.InsertReceiptByWebService(new List<ReceiptInfo> { noLines }));
            // A receipt with no lines returns an empty string rather than "OK" and is not flagged.
            Assert.Equal("", bll.CheckSAPValidation(noLines.ReceiptID));
            Assert.Equal("N", TestData.Sql("SELECT COALESCE(SAP_AUTHENTICATION, 'N') FROM wh1.RECEIPT WHERE RECEIPT_ID = '" + noLines.ReceiptID + "'").Rows[0][0]);

            ReceiptInfo stranger = WebReceipt(md, TestData.NewID("R"), po, "Normal");
            stranger.OwnerID = "NO_OWNER";
            // An unknown owner is reported in the returned text, which starts with a code and the
            // owner, instead of being thrown.
            Assert.StartsWith("F4200_004: NO_OWNER", bll.InsertReceiptByWebService(new List<ReceiptInfo> { stranger }));
            // The failed insert still writes a log row, and its status differs from the success
            // value above.
            Assert.Equal("异常", EdiLog("入库单号:" + stranger.ReceiptID));
        }

        [Fact]
        public void OrdersFromTheWebServiceAreCheckedAgainstTheErpDeliveryPostedAndSigned()
        {
            string[] md = MasterData();
            string id = TestData.NewID("SO"), dn = TestData.NewID("DN");
            CEABLL bll = new CEABLL(TestData.Pub());
            OrderDetailInfo line = new OrderDetailInfo { LineID = 10, OwnerID = md[0], SkuID = md[3], ExternOrderID = dn, ExternLineID = "10", OriginalQty = 3, Status = "New", CreatedBy = "tester",
                Udf1 = "1", Udf2 = "K1", Udf3 = "BST", Udf4 = "P100", Udf5 = "L01", Udf6 = "9.5", Udf7 = "1" };
            Assert.Equal("OK", bll.InsertOrdersByWebService(new List<OrdersInfo> { new OrdersInfo { WhID = "wh1.", OrderID = id, OwnerID = md[0], Type = "Standard", ExternOrderID = dn, Status = "New", Udf1 = "CNY", Remark = "BT",
                RequestedShipDate = new DateTime(2024, 6, 1), IsActive = "Y", CreatedBy = "tester", OrderDetailInfos = new List<OrderDetailInfo> { line } } }));
            // Inserting the order sets LOT_ATTR09 to "OK" on its line.
            Assert.Equal("OK", TestData.Sql("SELECT LOT_ATTR09 FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + id + "'").Rows[0][0]);
            Assert.Equal("成功", EdiLog("发货订单号:" + id));

            ErpDocument delivery = new ErpDocument();
            // The header matches the order's owner, type, currency (Udf1), remark and requested
            // ship date, written in yyyy-MM-dd form.
            foreach (KeyValuePair<string, string> f in new Dictionary<string, string> { ["BUKRS"] = md[0], ["LFART"] = "Standard", ["WAERS"] = "CNY", ["BILLT"] = "BT", ["SHDATE"] = "2024-06-01" })
            {
                delivery.Header[f.Key] = f.Value;
            }
            delivery.Lines.Add(new Dictionary<string, string> { ["POSNR"] = "10", ["BSTKD"] = "BST", ["POSEX"] = "1", ["MATNR"] = md[3], ["KDMAT"] = "K1", ["LFIMG"] = "0", ["WERKS"] = "P100", ["LGORT"] = "L01", ["KBETR"] = "9.5", ["KPEIN"] = "1" });
            // The host keeps this same object, so changes to delivery after registering it are
            // seen by later calls.
            erp.Deliveries[dn] = delivery;
            Assert.Equal("OK", bll.SODelivery(id));
            // Changing one header field of the registered delivery is enough to make the check
            // throw.
            delivery.Header["BILLT"] = "OTHER";
            Assert.Equal("反查发货订单错误", Assert.ThrowsAny<Exception>(() => bll.SODelivery(id)).Message);

            // The shipped quantity is set directly with SQL, and the shipping call then sends it
            // to the ERP.
            TestData.Exec("UPDATE wh1.ORDER_DETAIL SET SHIPPED_QTY = 3 WHERE ORDER_ID = '" + id + "'");
            Assert.Equal("S", bll.ShippingDelivery(new OrdersInfo { OrderID = id, ExternOrderID = dn }));
            // The host recorded the posted quantity on the delivery line as 3, the value set in
            // SQL above.
            Assert.Equal(3m, decimal.Parse(delivery.Lines[0]["POSTED_QTY"]));

            // An ORDER sign-off gives one result and writes the signer into the delivery header's
            // SHSIGN.
            Assert.Equal(new[] { "S" }, bll.SignForFeedbackInformation(new DeliveryOrderInfo { DocType = "ORDER", ExternOrderID = dn, ExternOrderId2 = "SH1", Udf1 = "张三" }).ToArray());
            Assert.Equal("张三", delivery.Header["SHSIGN"]);
            List<DeliveryOrderDetailInfo> wave = new List<DeliveryOrderDetailInfo> { new DeliveryOrderDetailInfo { ExternOrderID = dn }, new DeliveryOrderDetailInfo { ExternOrderID = dn }, new DeliveryOrderDetailInfo { ExternOrderID = "NO_DN" } };
            // The three WAVE rows hold two distinct external numbers, and only two results come
            // back: "S" for the registered delivery and "E" for the unknown one.
            Assert.Equal(new[] { "S", "E" }, bll.SignForFeedbackInformation(new DeliveryOrderInfo { DocType = "WAVE", ExternOrderId2 = "SH2", Udf1 = "李四", DeliveryOrderDetailInfos = wave }).ToArray());
        }
        #endregion

        [Fact]
        public void EdiLogRowsAreWrittenQueriedUpdatedAndDeleted()
        {
            EdiLogBLL bll = new EdiLogBLL(TestData.Pub());
            string wh = TestData.NewID("W");
            DateTime when = new DateTime(2024, 5, 1, 8, 30, 0);
            // Only the first log row has an explicit LogDate. The update below finds the row by
            // that date.
            Assert.True(bll.InsertEdiLogs(new List<EdiLogInfo> { new EdiLogInfo { WhID = wh, LogDate = when, IsSuccess = "N", UserID = "EDI", LogDescr = "order 1" }, new EdiLogInfo { WhID = wh, UserID = "EDI", LogDescr = "order 2" } }));
            DataTable rows = bll.GetEdiLogByQueryList(new EdiLogQueryEntity { WhID = wh, IsGetAll = true }).Tables[0];
            Assert.Equal(2, rows.Rows.Count);
            Assert.True(bll.InsertEdiLog(new EdiLogInfo { WhID = wh, UserID = "EDI", IsSuccess = "Y", LogDescr = "order 3" }));
            // The conditions are passed as SQL fragments, each starting with a space.
            Assert.Equal("order 3", Assert.Single(bll.GetEdiLogByWhere(new List<string> { " WH_ID = '" + wh + "'", " LOG_DESCR = 'order 3'" }, new EdiLogQueryEntity { IsGetAll = true }).Tables[0].Rows.Cast())["LOG_DESCR"]);
            // The all-rows query returns every warehouse's logs, so the count is filtered to this
            // test's warehouse: two rows from the list insert plus one single insert.
            Assert.Equal(3, bll.GetAllEdiLog().Tables[0].Rows.Cast().FindAll(r => wh.Equals(r["WH_ID"])).Count);

            Assert.True(bll.UpdateMessageCommand(new EdiLogInfo { WhID = wh, LogDate = when, UserID = "EDI", IsSuccess = "Y", LogDescr = "order 1 again" }));
            // The timestamp literal in this query must equal the when value above, or no row is
            // found.
            string id = TestData.Sql("SELECT ROW_ID FROM sysadm.EDI_LOG WHERE WH_ID = '" + wh + "' AND LOG_DATE = '2024-05-01 08:30:00'").Rows[0][0].ToString();
            EdiLogInfo read = (EdiLogInfo)bll.GetEdiLogByID(id);
            Assert.Equal(new[] { "Y", "order 1 again" }, new[] { read.IsSuccess, read.LogDescr });
            // After the delete, reading by ID returns null rather than throwing.
            bll.DeleteEdiLog(new List<string> { id });
            Assert.Null(bll.GetEdiLogByID(id));
        }

        [Fact]
        public void ItemNumbersAreInsertedQueriedUpdatedAndDeletedOnce()
        {
            ItemNoBLL bll = new ItemNoBLL(TestData.Pub());
            string id = TestData.NewID("IN");
            // Insert returns the ID, and a second insert with the same ID throws the duplicate
            // message.
            Assert.Equal(id, bll.Insert(new ItemNoInfo { ItemNoID = id, CreatedBy = "tester" }));
            Assert.Equal("项号:" + id + "已存在,请重新输入!", Assert.ThrowsAny<Exception>(() => bll.Insert(new ItemNoInfo { ItemNoID = id, CreatedBy = "tester" })).Message);
            ItemNoInfo read = (ItemNoInfo)bll.GetInfoByID(id);
            // The warehouse ID is never set on insert, yet it reads back as TestData.Prefix.
            Assert.Equal(TestData.Prefix, read.WhID);
            read.UpdatedBy = "other";
            Assert.Equal(id, bll.Update(read));
            // Query entity fields hold SQL condition fragments such as "= 'id'", not bare values.
            Assert.Single(bll.GetInfoByQueryEntity(new ItemNoQueryEntity { ItemNoID = "= '" + id + "'", IsActive = "Y", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void ImportDeclarationsAreGroupedBySkuSplitAndMovedThroughTheirStatus()
        {
            ImportDeclarationsBLL bll = new ImportDeclarationsBLL(TestData.Pub());
            string id = TestData.NewID("ID");
            List<ImportDeclarationsDetailInfo> lines = new List<ImportDeclarationsDetailInfo>
            {
                new ImportDeclarationsDetailInfo { LineID = 10, OwnerID = "OWN", SkuID = "SKU1", ReceiptID = "R1", ReceiptLineID = 1, Qty = 2, GrossWgt = 1, Status = "New", Udf1 = "1", Udf2 = "1" },
                new ImportDeclarationsDetailInfo { LineID = 20, OwnerID = "OWN", SkuID = "SKU1", ReceiptID = "R1", ReceiptLineID = 2, Qty = 3, GrossWgt = 1, Status = "New", Udf1 = "1", Udf2 = "1" },
            };
            // Both lines share SKU1, with quantities 2 and 3 and gross weight 1 each.
            Assert.Equal(id, bll.InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR", OwnerID = "OWN", ReceiptID = "R1", DeclarationsDate = new DateTime(2030, 1, 2), ImportDeclarationsDetailInfos = lines }));
            Assert.Equal("此报关单号已存在!", Assert.ThrowsAny<Exception>(() => bll.InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR" })).Message);
            // The date filter is a fragment with the @DeclarationsDate@ placeholder, written as it
            // appears here.
            Assert.Single(bll.GetDeclarationsInfoByQueryEntity(new ImportDeclarationsQueryEntity { DeclarationsID = "= '" + id + "'", Status = "= 'New'", DeclarationsDate = "@DeclarationsDate@ = '2030-01-02'", IsGetAll = true }).Tables[0].Rows);

            ImportDeclarationsInfo read = bll.GetDeclarationsInfoByID(id);
            ImportDeclarationsDetailInfo sku = Assert.Single(read.ImportDeclarationsDetailInfos);
            // Reading back merges lines of the same SKU into one, with quantities 2 + 3 = 5 and
            // weights 1 + 1 = 2.
            Assert.Equal(new[] { 5m, 2m }, new[] { sku.Qty, sku.GrossWgt });
            sku.GrossWgt = 10;
            sku.UnitPrice = 4;
            Assert.Equal(id, bll.UpdateDeclarationsInfoData(read, TestData.Pub()));
            DataTable split = TestData.Sql("SELECT GROSS_WGT, EXTENDED_PRICE FROM wh1.IMPORT_DECLARATIONS_DETAIL WHERE DECLARATIONS_ID = '" + id + "' ORDER BY LINE_ID");
            // Saving the merged line splits it back into the stored lines. The gross weight of 10
            // is split evenly, 5 and 5, not in the 2:3 quantity ratio. Extended price is quantity
            // times unit price: 2 × 4 = 8 and 3 × 4 = 12.
            Assert.Equal(new[] { 5m, 5m, 8m, 12m }, new[] { (decimal)split.Rows[0][0], (decimal)split.Rows[1][0], (decimal)split.Rows[0][1], (decimal)split.Rows[1][1] });

            Assert.Equal(id, bll.UpdateDeclarationsStatus(id, "Declared", "VF1", TestData.Pub()));
            // The status change reaches the header, its verification form ID and every detail
            // line.
            Assert.Equal("Declared|VF1|Declared", TestData.Sql("SELECT H.STATUS || '|' || H.VERIFICATION_FORM_ID || '|' || MIN(D.STATUS) FROM wh1.IMPORT_DECLARATIONS H JOIN wh1.IMPORT_DECLARATIONS_DETAIL D ON D.DECLARATIONS_ID = H.DECLARATIONS_ID WHERE H.DECLARATIONS_ID = '" + id + "' GROUP BY H.STATUS, H.VERIFICATION_FORM_ID").Rows[0][0]);

            string empty = TestData.NewID("ID");
            // A declaration without lines is accepted too.
            bll.InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = empty, DeclarationsType = "NCR" });
            Assert.Contains(empty, bll.GetAllDeclarationsInfo().Tables[0].Rows.Cast().ConvertAll(r => r["DECLARATIONS_ID"]));
            Assert.Equal(empty, bll.UpdateDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = empty, DeclarationsType = "NCR", OwnerID = "OWN2" }));
            Assert.Equal("OWN2", bll.GetDeclarationsInfoByID(empty).OwnerID);
            // Delete returns the deleted IDs, and reading one afterwards gives null.
            Assert.Equal(empty, bll.DeleteDeclarationsInfo(new List<string> { empty }));
            Assert.Null(bll.GetDeclarationsInfoByID(empty));
        }

        [Fact]
        public void ExportDeclarationsAreGroupedBySkuAndMovedThroughTheirStatus()
        {
            ExportDeclarationsBLL bll = new ExportDeclarationsBLL(TestData.Pub());
            string id = TestData.NewID("ED");
            List<ExportDeclarationsDetailInfo> lines = new List<ExportDeclarationsDetailInfo>
            {
                new ExportDeclarationsDetailInfo { LineID = 10, OwnerID = "OWN", SkuID = "SKU1", OrderID = "SO1", OrderLineID = 1, Qty = 4, Status = "New" },
                new ExportDeclarationsDetailInfo { LineID = 20, OwnerID = "OWN", SkuID = "SKU2", OrderID = "SO1", OrderLineID = 2, Qty = 1, Status = "New" },
            };
            // The two lines have different SKUs, so reading back keeps them as two.
            Assert.Equal(id, bll.InsertDeclarationsInfo(new ExportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR", OwnerID = "OWN", OrderID = "SO1", exportDeclarationsDetailInfos = lines }));
            Assert.Single(bll.GetDeclarationsInfoByQueryEntity(new ExportDeclarationsQueryEntity { OrderID = "= 'SO1'", DeclarationsID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(new[] { "SKU1", "SKU2" }, bll.GetDeclarationsInfoByID(id).exportDeclarationsDetailInfos.ConvertAll(d => d.SkuID).ToArray());
            // A null verification form ID is accepted for export declarations.
            Assert.Equal(id, bll.UpdateDeclarationsStatus(id, "Declared", null, TestData.Pub()));
            Assert.Equal("Declared", TestData.Sql("SELECT STATUS FROM wh1.EXPORT_DECLARATIONS WHERE DECLARATIONS_ID = '" + id + "'").Rows[0][0]);
            Assert.Contains(id, bll.GetAllDeclarationsInfo().Tables[0].Rows.Cast().ConvertAll(r => r["DECLARATIONS_ID"]));
            // The header update changes the owner and order, and reading back shows the new order
            // ID.
            Assert.Equal(id, bll.UpdateDeclarationsInfo(new ExportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR", OwnerID = "OWN2", OrderID = "SO2" }));
            Assert.Equal("SO2", bll.GetDeclarationsInfoByID(id).OrderID);
        }

        [Fact]
        public void DeletedDeclarationsTakeTheirQuantityOffTheDeclaredLines()
        {
            string[] md = MasterData();
            // The order line and the receipt line both start with a declared quantity of 3,
            // matching the declarations of 3 made below.
            string order = new OrdersBLL(TestData.Pub()).InsertOrders(new OrdersInfo { OwnerID = md[0], Type = "Normal", Status = "New", IsCopy = "N", CreatedBy = "tester",
                OrderDetailInfos = new List<OrderDetailInfo> { new OrderDetailInfo { LineID = 1, OwnerID = md[0], SkuID = md[3], PackID = md[2], UomID = "EA", OriginalQty = 3, DeclarationQty = 3, Status = "New" } } });
            string receipt = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = md[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receipt, ReceiptLineID = 1, OwnerID = md[0], SkuID = md[3], PackID = md[2], UomID = "EA",
                ExpectedQty = 3, DeclarationQty = 3, Status = "New", IsPalletized = "N", ReceiptLot = EmptyLot(), CreatedBy = "tester" });
            string export = TestData.NewID("ED"), import = TestData.NewID("ID");
            new ExportDeclarationsBLL(TestData.Pub()).InsertDeclarationsInfo(new ExportDeclarationsInfo { DeclarationsID = export, DeclarationsType = "NCR", OwnerID = md[0], OrderID = order,
                exportDeclarationsDetailInfos = new List<ExportDeclarationsDetailInfo> { new ExportDeclarationsDetailInfo { LineID = 10, OwnerID = md[0], SkuID = md[3], OrderID = order, OrderLineID = 1, Qty = 3, Status = "New" } } });
            new ImportDeclarationsBLL(TestData.Pub()).InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = import, DeclarationsType = "NCR", OwnerID = md[0], ReceiptID = receipt,
                ImportDeclarationsDetailInfos = new List<ImportDeclarationsDetailInfo> { new ImportDeclarationsDetailInfo { LineID = 10, OwnerID = md[0], SkuID = md[3], ReceiptID = receipt, ReceiptLineID = 1, Qty = 3, Status = "New" } } });

            Assert.Equal(export, new ExportDeclarationsBLL(TestData.Pub()).DeleteDeclarationsInfo(new List<string> { export }));
            Assert.Equal(import, new ImportDeclarationsBLL(TestData.Pub()).DeleteDeclarationsInfo(new List<string> { import }));
            // Each delete takes its declared 3 off the linked line, leaving 0 on the order line
            // and on the receipt line.
            Assert.Equal(new object[] { 0m, 0m }, TestData.Sql("SELECT DECLARATION_QTY FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' UNION ALL SELECT DECLARATION_QTY FROM wh1.RECEIPT_DETAIL WHERE RECEIPT_ID = '" + receipt + "'")
                .Rows.Cast().ConvertAll(r => r[0]).ToArray());

            // The lines declared again in two declarations of 1 and 2, both deleted at once.
            TestData.Exec("UPDATE wh1.ORDER_DETAIL SET DECLARATION_QTY = 3 WHERE ORDER_ID = '" + order + "'; UPDATE wh1.RECEIPT_DETAIL SET DECLARATION_QTY = 3 WHERE RECEIPT_ID = '" + receipt + "'");
            string[] exports = { TestData.NewID("ED"), TestData.NewID("ED") }, imports = { TestData.NewID("ID"), TestData.NewID("ID") };
            for (int i = 0; i < 2; i++)
            {
                new ExportDeclarationsBLL(TestData.Pub()).InsertDeclarationsInfo(new ExportDeclarationsInfo { DeclarationsID = exports[i], DeclarationsType = "NCR", OwnerID = md[0], OrderID = order,
                    exportDeclarationsDetailInfos = new List<ExportDeclarationsDetailInfo> { new ExportDeclarationsDetailInfo { LineID = 10, OwnerID = md[0], SkuID = md[3], OrderID = order, OrderLineID = 1, Qty = i + 1, Status = "New" } } });
                new ImportDeclarationsBLL(TestData.Pub()).InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = imports[i], DeclarationsType = "NCR", OwnerID = md[0], ReceiptID = receipt,
                    ImportDeclarationsDetailInfos = new List<ImportDeclarationsDetailInfo> { new ImportDeclarationsDetailInfo { LineID = 10, OwnerID = md[0], SkuID = md[3], ReceiptID = receipt, ReceiptLineID = 1, Qty = i + 1, Status = "New" } } });
            }
            // Deleting both in one call subtracts 1 + 2 = 3 and returns the IDs joined by commas,
            // in the order given.
            Assert.Equal(exports[0] + "," + exports[1], new ExportDeclarationsBLL(TestData.Pub()).DeleteDeclarationsInfo(new List<string>(exports)));
            Assert.Equal(imports[0] + "," + imports[1], new ImportDeclarationsBLL(TestData.Pub()).DeleteDeclarationsInfo(new List<string>(imports)));
            Assert.Equal(new object[] { 0m, 0m }, TestData.Sql("SELECT DECLARATION_QTY FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + order + "' UNION ALL SELECT DECLARATION_QTY FROM wh1.RECEIPT_DETAIL WHERE RECEIPT_ID = '" + receipt + "'")
                .Rows.Cast().ConvertAll(r => r[0]).ToArray());
        }

        [Fact]
        public void ShippedOrdersAndReceivedReceiptsOfferTheirUndeclaredLinesOnlyOnce()
        {
            string order = TestData.NewID("SO"), receipt = TestData.NewID("RC");
            TestData.Exec(string.Format("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS, DECLARATIONS_TYPE, EXTERN_ORDER_ID) VALUES ('{0}', 'OWN', 'Standard', 'Shipped', 'NCR', 'EXT{0}');"
                + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, SHIPPED_QTY, DECLARATION_QTY) VALUES ('{0}', 1, 'OWN', 'SKU1', 'Shipped', 5, 5, 2), ('{0}', 2, 'OWN', 'SKU2', 'Shipped', 1, 1, 1);"
                + "INSERT INTO wh1.RECEIPT (RECEIPT_ID, OWNER_ID, STATUS, DECLARATIONS_TYPE, IS_DECLARTION, EXTERNAL_RECEIPT_ID) VALUES ('{1}', 'OWN', 'ReceivedComplete', 'NCR', 'N', 'EXT{1}');"
                + "INSERT INTO wh1.RECEIPT_DETAIL (RECEIPT_ID, RECEIPT_LINE_ID, OWNER_ID, SKU_ID, STATUS, RECEIVED_QTY, DECLARATION_QTY) VALUES ('{1}', 1, 'OWN', 'SKU1', 'ReceivedComplete', 4, 0)", order, receipt));
            ExportDeclarationsInfo export = new ExportDeclarationsBLL(TestData.Pub()).OrderIDChanged(order, "NCR", "OWN", TestData.Pub());
            ExportDeclarationsDetailInfo line = Assert.Single(export.exportDeclarationsDetailInfos);
            // The declaration ID comes from the order's external number. The offered line shows
            // shipped 5, difference 5 − 2 = 3 and quantity 0.
            Assert.Equal(new object[] { "EXT" + order, "SKU1", 5m, 3m, 0m }, new object[] { export.DeclarationsID, line.SkuID, line.ShippedQty, line.DifferencesQty, line.Qty });
            // The same order with another owner throws a message naming the order.
            Assert.Equal("出库单:" + order + "与货主不匹配,请重新输入!", Assert.ThrowsAny<Exception>(() => new ExportDeclarationsBLL(TestData.Pub()).OrderIDChanged(order, "NCR", "OTHER", TestData.Pub())).Message);

            ImportDeclarationsInfo import = new ImportDeclarationsBLL(TestData.Pub()).ReceiptIDChanged(receipt, "NCR", "OWN", TestData.Pub());
            // The import declaration ID likewise comes from the receipt's external number.
            Assert.Equal(new object[] { "EXT" + receipt, "SKU1" }, new object[] { import.DeclarationsID, Assert.Single(import.ImportDeclarationsDetailInfos).SkuID });
            // Once IS_DECLARTION is "Y", the receipt is refused, which is why it is offered only
            // once.
            TestData.Exec("UPDATE wh1.RECEIPT SET IS_DECLARTION = 'Y' WHERE RECEIPT_ID = '" + receipt + "'");
            Assert.Equal("入库单:" + receipt + "无法重复报关,请重新输入!", Assert.ThrowsAny<Exception>(() => new ImportDeclarationsBLL(TestData.Pub()).ReceiptIDChanged(receipt, "NCR", "OWN", TestData.Pub())).Message);
        }
    }
}
