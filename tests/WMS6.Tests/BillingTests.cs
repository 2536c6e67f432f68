/*
 * Runs the billing classes against the wh1 tables and checks the rows they leave behind. Each test
 * builds rates, tariffs, owners, SKUs and documents through the BLL classes or through direct SQL.
 * It then runs one billing step and reads the amounts and statuses back with TestData.Sql. The
 * private helpers form a chain: Line builds rate lines, RateOf stores them as a rate, and
 * PricedSku ties that rate through a tariff to a new owner and SKU. That SKU's pack holds 50
 * pieces to the pallet, and the expected pallet charges depend on it. Tests share nothing but the
 * database, and several open their own DataBase connection and transaction for BLL methods that
 * take db and tran.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Common;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using Xunit;

namespace WMS6.Tests
{
    /// <summary>
    /// The billing jobs of warehouse WH1: rates, tariffs, ledgers and subjects, accessorials, credences, invoices.
    /// </summary>
    public class BillingTests
    {
        /// <summary>
        /// Stores an active rate whose one line, LineID 10, charges a fixed 2.5 on inventory under
        /// the given description, and returns its ID. The Assert makes a failed or renamed insert
        /// stop the calling test at once. Tests use it where they only need an existing rate with a
        /// known line to add to, read or refer to.
        /// </summary>
        private static string Rate(string lineDescr)
        {
            string id = TestData.NewID("RT");
            RateInfo rate = new RateInfo { RateID = id, RateName = "Storage", IsActive = "Y", CreatedBy = "tester",
                RateDetailInfos = new List<RateDetailInfo> { new RateDetailInfo { LineID = 10, Descr = lineDescr, RateType = "Inventory", ChargeMode = "Fixed", FixedRate = 2.5m, IsActive = "Y" } } };
            Assert.Equal(id, new RateBLL(TestData.Pub()).Insert(rate));
            return id;
        }

        /// <summary>
        /// Stores a general ledger with one active line that books 100 percent to the given
        /// subject, and returns its ID. Callers pass null where they only need a ledger ID that
        /// exists, such as a tariff detail or an accessorial referring to it.
        /// </summary>
        private static string Ledger(string subjectID)
        {
            string id = TestData.NewID("GL");
            GeneralLedgerInfo gl = new GeneralLedgerInfo { GeneralLedgerID = id, CreatedBy = "tester",
                GeneralLedgerDetailInfos = new List<GeneralLedgerDetailInfo> { new GeneralLedgerDetailInfo { LineID = 10, SubjectID = subjectID, Percent = 100, IsActive = "Y" } } };
            // Insert must return the ID passed in, the same contract RateBLL.Insert keeps in Rate.
            Assert.Equal(id, new GeneralLedgerBLL(TestData.Pub()).Insert(gl));
            return id;
        }

        /// <summary>
        /// A rate of the given lines, each active, a unit of its own charge unit per ChargePerUnit.
        /// </summary>
        private static string RateOf(params RateDetailInfo[] lines)
        {
            string id = TestData.NewID("RT");
            // Line leaves IsActive unset, so RateOf marks each line active before the insert.
            foreach (RateDetailInfo line in lines)
                line.IsActive = "Y";
            // Unlike Rate, the return value of Insert is not checked here. A rate that failed to
            // store shows up when PricedSku's tariff refers to it, because a tariff naming an
            // unknown rate is refused with F9140_004.
            new RateBLL(TestData.Pub()).Insert(new RateInfo { RateID = id, IsActive = "Y", CreatedBy = "tester", RateDetailInfos = new List<RateDetailInfo>(lines) });
            return id;
        }

        /// <summary>
        /// A tariff of the given type, an owner with one SKU of that tariff per pack of 50 to the pallet: owner, SKU, location and pack.
        /// </summary>
        private static string[] PricedSku(string tariffType, string typeCode)
        {
            // Every ID is new, so the owner, zone, location, pack, lot template and SKU share no
            // rows with other tests.
            string tariff = TestData.NewID("TF"), owner = TestData.NewID("O"), zone = TestData.NewID("Z"), loc = TestData.NewID("L"), pack = TestData.NewID("PK"), lot = TestData.NewID("LT"), sku = TestData.NewID("S");
            // TypeCode names what the tariff prices by: callers pass a rate ID for a Fixed tariff
            // and a calendar group ID for a CalendarGroup tariff.
            new TariffBLL(TestData.Pub()).Insert(new TariffInfo { TariffID = tariff, TariffType = tariffType, TypeCode = typeCode, CreatedBy = "tester" });
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            // Links the user tester, the CreatedBy of every row here, to the new owner in
            // sysadm.USER_OWNER.
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "')");
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = loc, ZoneID = zone, CreatedBy = "tester" });
            // One EA is 1 piece and one pallet (PL) is 50 pieces. The pallet charges below depend
            // on this: 130 pieces make 3 pallets and 100 pieces make 2.
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, PackUom4 = "PL", Pallet = 50, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // The tariff is attached here on the SKU and nowhere else, so every charge the tests
            // expect for a PricedSku owner comes through this SKU's tariff.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, PutawayLoc = loc, CalculatePutawayLocation = "NONE", PackID = pack, LotTemplateID = lot, TariffID = tariff, IsActive = "Y", CreatedBy = "tester" });
            // Callers index the result as 0 owner, 1 SKU, 2 location and 3 pack.
            return new[] { owner, sku, loc, pack };
        }

        /// <summary>
        /// Builds one fixed-mode rate line that charges fixedRate for each perUnit of the given
        /// unit. For example, with unit Quantity, perUnit 10 and fixedRate 3, 25 pieces cost 25 /
        /// 10 x 3 = 7.5 before any carry mode. IsActive is left to RateOf.
        /// </summary>
        private static RateDetailInfo Line(int lineID, string rateType, string unit, decimal perUnit, decimal fixedRate)
        {
            return new RateDetailInfo { LineID = lineID, RateType = rateType, ChargeMode = "Fixed", ChargeUnit = unit, ChargePerUnit = perUnit, FixedRate = fixedRate };
        }

        /// <summary>
        /// Backs up stock for a day and then charges its closing stock. One owner is priced through
        /// a Fixed tariff per pallet and the other through a calendar group whose lines switch rate
        /// by date.
        /// </summary>
        [Fact]
        public void StockIsBackedUpAndChargedByFixedAndCalendarGroupTariffs()
        {
            // 12.50 for each pallet, one pallet to the unit.
            string fixedRate = RateOf(Line(10, "Inventory", "Pallet", 1, 12.5m));
            string[] a = PricedSku("Fixed", fixedRate);
            // A random day in a span of 30000 days after a fixed base keeps this run's
            // EXECUTE_DATE rows unlikely to meet those of earlier runs.
            DateTime day = new DateTime(2200, 1, 1).AddDays(new Random().Next(30000));
            // Two per-piece rates, 0.20 and 9, for the two calendar lines.
            string cheap = RateOf(Line(10, "Inventory", "Quantity", 1, 0.2m)), dear = RateOf(Line(10, "Inventory", "Quantity", 1, 9m));
            string group = TestData.NewID("CG");
            new CalendarGroupBLL(TestData.Pub()).Insert(new CalendarGroupInfo { CalendarGroupID = group, CreatedBy = "tester", CalendarGroupDetailInfos = new List<CalendarGroupDetailInfo> {
                new CalendarGroupDetailInfo { LineID = 10, RateID = dear, StartTime = day.AddDays(-40), EndTime = day.AddDays(-1), IsActive = "Y" },
                new CalendarGroupDetailInfo { LineID = 20, RateID = cheap, StartTime = day.AddDays(-1), EndTime = day.AddDays(30), IsActive = "Y" } } });
            string[] b = PricedSku("CalendarGroup", group);
            // Both owners get 130 pieces on a new lot at location STAGE, with every other quantity
            // column set to zero.
            foreach (string[] s in new[] { a, b })
                TestData.Exec(string.Format("INSERT INTO wh1.INV_LOT_LOC_LPN (LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY, PICKINPROCESS_QTY, PENDING_MOVE_IN, ARCHIVE_QTY, STATUS) "
                    + "VALUES ('{0}', 'STAGE', '', '{1}', '{2}', 130, 0, 0, 0, 0, 0, 0, 'OK')", TestData.NewID("L"), s[0], s[1]));

            ChargesDetailBLL bll = new ChargesDetailBLL(TestData.Pub());
            string date = day.ToString("yyyy-MM-dd");
            // BillingBackUp returns an empty string on success. It is called twice for the same
            // date, and the count below still finds one row per owner, so a repeated backup does
            // not double the rows.
            Assert.Equal("", bll.BillingBackUp(date));
            Assert.Equal("", bll.BillingBackUp(date));
            string backedUp = "FROM wh1.INV_BACK_UP WHERE EXECUTE_DATE = '" + date + "' AND OWNER_ID IN ('" + a[0] + "', '" + b[0] + "')";
            Assert.Equal(2, TestData.Sql("SELECT QTY " + backedUp).Rows.Count);
            // Backup rows of other owners on this date are removed, so the closing-stock charge
            // below can only write rows for these two owners.
            TestData.Exec("DELETE FROM wh1.INV_BACK_UP WHERE EXECUTE_DATE = '" + date + "' AND OWNER_ID NOT IN ('" + a[0] + "', '" + b[0] + "')");

            // 130 pieces: 3 pallets of 50 at 12.50 = 37.50; on the calendar group's second line 130 x 0.20 = 26.
            Assert.Equal("wh1.;", bll.BillingClosingStock(date, new List<string>()));
            // Ordering by amount puts owner b's 26 before owner a's 37.50, which fixes the order
            // of the expected array.
            DataTable charges = TestData.Sql("SELECT OWNER_ID, CHARGE_AMOUNT, TYPE FROM wh1.CHARGES_DETAIL WHERE EXECUTE_DATE = '" + date + "' ORDER BY CHARGE_AMOUNT");
            // The rows are flattened into one array of owner, amount and type per row.
            Assert.Equal(new object[] { b[0], 26m, "Inventory", a[0], 37.5m, "Inventory" }, charges.Rows.Cast().SelectMany(r => r.ItemArray).ToArray());
        }

        /// <summary>
        /// Checks per-movement charging. CostAccountBySku prices a quantity directly, and
        /// BillingOperating charges a day's INV_TRANS rows, with each rate line's carry mode and
        /// minimum or maximum applied.
        /// </summary>
        [Fact]
        public void MovementsAreChargedPerTransactionTypeWithinTheLinesBounds()
        {
            // Inbound is charged 3 for every 10 pieces and outbound 0.50 for each piece.
            RateDetailInfo inbound = Line(10, "InBound", "Quantity", 10, 3), outbound = Line(20, "OutBound", "Quantity", 1, 0.5m);
            // CM_Ceiling carries 7.5 up to 8.
            inbound.CarryMode = "CM_Ceiling";
            // A minimum of 5 lifts the 3 charged for 10 pieces.
            inbound.MinCharge = 5;
            // CM_Round on the outbound line leaves the capped 20 as it is.
            outbound.CarryMode = "CM_Round";
            // A maximum of 20 caps the outbound charge.
            outbound.MaxCharge = 20;
            string[] s = PricedSku("Fixed", RateOf(inbound, outbound));
            ChargesDetailBLL bll = new ChargesDetailBLL(TestData.Pub());
            // 25 / 10 x 3 = 7.5, carried up to 8; 10 / 10 x 3 = 3, raised to the minimum 5.
            Assert.Equal(8m, bll.CostAccountBySku(s[0], s[1], 25, null, null, "InBound", TestData.Prefix));
            Assert.Equal(5m, bll.CostAccountBySku(s[0], s[1], 10, null, null, "InBound", TestData.Prefix));
            // Two inbound lines: 4 x 2 + 4 x 1 = 12.
            string[] two = PricedSku("Fixed", RateOf(Line(10, "InBound", "Quantity", 1, 2), Line(20, "InBound", "Quantity", 1, 1)));
            // Both InBound lines of one rate are charged and summed; taking only the first line
            // would give 8.
            Assert.Equal(12m, bll.CostAccountBySku(two[0], two[1], 4, null, null, "InBound", TestData.Prefix));

            // A random day, as in the stock test, keeps this run's transactions apart.
            DateTime day = new DateTime(2200, 1, 1).AddDays(new Random().Next(30000));
            string doc = TestData.NewID("D");
            foreach (string t in new[] { "IN|25|1", "OT|-60|2" })
            {
                string[] v = t.Split('|');
                // Both transactions share one DOC_ID, which the charges carry as ORDER_ID.
                TestData.Exec(string.Format("INSERT INTO wh1.INV_TRANS (TRANS_ID, TRANS_TYPE, TRANS_DATE, STATUS, OWNER_ID, SKU_ID, QTY, DOC_ID, DOC_LINE_ID) VALUES ('{0}', '{1}', '{2:yyyy-MM-dd}', 'OK', '{3}', '{4}', {5}, '{6}', {7})",
                    TestData.NewID("T"), v[0], day, s[0], s[1], v[1], doc, v[2]));
            }
            // Out: 60 x 0.50 = 30, held to the maximum 20.
            Assert.Equal(TestData.Prefix + ";", bll.BillingOperating(day.ToString("yyyy-MM-dd"), new List<string> { TestData.Prefix }));
            // The charge rows are found by ORDER_ID, which is the transactions' DOC_ID, and
            // ordered by ORDER_LINE_ID, which is their DOC_LINE_ID. IN becomes InBound, charged 8
            // as CostAccountBySku gave for 25, and OT becomes OutBound.
            DataTable charges = TestData.Sql("SELECT TYPE, CHARGE_AMOUNT, ORDER_LINE_ID FROM wh1.CHARGES_DETAIL WHERE ORDER_ID = '" + doc + "' ORDER BY ORDER_LINE_ID");
            Assert.Equal(new object[] { "InBound", 8m, 1, "OutBound", 20m, 2 }, charges.Rows.Cast().SelectMany(r => r.ItemArray).ToArray());

            string group = TestData.NewID("CG");
            // The group's only line points at rate R and covers one year that ended long ago.
            new CalendarGroupBLL(TestData.Pub()).Insert(new CalendarGroupInfo { CalendarGroupID = group, CreatedBy = "tester", CalendarGroupDetailInfos = new List<CalendarGroupDetailInfo> {
                new CalendarGroupDetailInfo { LineID = 10, RateID = "R", StartTime = new DateTime(2001, 1, 1), EndTime = new DateTime(2001, 12, 31), IsActive = "Y" } } });
            string[] off = PricedSku("CalendarGroup", group);
            // Pricing an SKU whose calendar group has no line for the date must throw, and the
            // message must name the group.
            Assert.Contains(group, Assert.ThrowsAny<Exception>(() => bll.CostAccountBySku(off[0], off[1], 1, null, null, "InBound", TestData.Prefix)).Message);
        }

        /// <summary>
        /// Receives a receipt through the receipt classes and finds it among the billing orders. It
        /// then checks the receipt's inbound credence amounts, that generating credences closes it,
        /// and that a second generation reports the receipt.
        /// </summary>
        [Fact]
        public void ReceiptIsListedCredencedAtItsOwnersRateAndClosed()
        {
            RateDetailInfo perPiece = Line(10, "InBound", "Quantity", 1, 1.5m), perReceipt = Line(20, "InBound", "FixedRate", 1, 30);
            // Both lines bill the owner: 1.50 for each piece and a flat 30 for the receipt,
            // because unit FixedRate does not scale with quantity.
            perPiece.BillingObject = perReceipt.BillingObject = "Owner";
            string[] s = PricedSku("Fixed", RateOf(perPiece, perReceipt));
            // InsertReceipt returns the receipt ID it generated.
            string receiptID = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = s[0], Status = "New", IsActive = "Y", CreatedBy = "tester" });
            ReceiptDetailBLL lines = new ReceiptDetailBLL(TestData.Pub());
            lines.InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receiptID, ReceiptLineID = 1, OwnerID = s[0], SkuID = s[1], PackID = s[3], UomID = "EA", ExpectedQty = 40, Status = "New", IsPalletized = "N",
                ReceiptLot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today }, CreatedBy = "tester" });
            // The stored line is read back and then given the received quantity, location, date
            // and user before ExecuteReceiving.
            ReceiptDetailInfo line = lines.GetReceiptDetailInfoByID(receiptID, "1");
            line.ReceivedQty = 40;
            line.ToLoc = s[2];
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            lines.ExecuteReceiving(line);

            BillingOrderBLL bll = new BillingOrderBLL(TestData.Pub());
            // Query values carry their own operator, as in "= 'id'", and exactly one billing order
            // row must match all of them.
            DataRow order = Assert.Single(bll.GetBillingOrderByQueryList(new BillingOrderQueryEntity { DocID = "= '" + receiptID + "'", DocType = "= 'InBound'", OwnerID = "= '" + s[0] + "'", IsPalletAudit = "= 'N'", IsGetAll = true }).Tables[0].Rows.Cast());
            // All 40 of the 40 expected pieces were received, and the billing order shows
            // ReceivedComplete.
            Assert.Equal("ReceivedComplete", order["STATUS"]);
            Assert.Contains(bll.GetAllBillingOrderInfo().Tables[0].Rows.Cast(), r => receiptID.Equals(r["DOC_ID"]));
            // The preview amounts come back before anything is generated, sorted so their order
            // does not matter.
            Assert.Equal(new[] { 30m, 60m }, bll.GetInboundBillingCredenceListInfo(receiptID).ConvertAll(c => c.BillingAmount).OrderBy(a => a).ToArray());
            // 40 pieces at 1.50 = 60, and 30 for the receipt.
            Assert.Equal("", bll.GenerateBillingCredence(new List<string> { receiptID }, new List<string> { "InBound" }));
            // An empty string came back, and the two credences now stored both bill the owner.
            DataTable credences = TestData.Sql("SELECT BILLING_OBJECT_ID, BILLING_AMOUNT FROM wh1.BILLING_CREDENCE WHERE DOC_ID = '" + receiptID + "' AND CREDENCE_TYPE = 'InBound' ORDER BY BILLING_AMOUNT");
            Assert.Equal(new object[] { s[0], 30m, s[0], 60m }, credences.Rows.Cast().SelectMany(r => r.ItemArray).ToArray());
            // Generating the receipt's credences closed the receipt.
            Assert.Equal("Closed", new ReceiptBLL(TestData.Pub()).GetReceiptInfoByID4Exec(receiptID).Status);
            // Asking again for the same receipt returns its ID followed by a comma instead of an
            // empty string.
            Assert.Equal(receiptID + ",", bll.GenerateBillingCredence(new List<string> { receiptID }, new List<string> { "InBound" }));
        }

        /// <summary>
        /// Credences a shipped order, an order with picked quantity left and a movement in one
        /// call. Then it checks which billing object each credence goes to and which documents are
        /// closed.
        /// </summary>
        [Fact]
        public void OrdersAndMovementsAreCredencedPerBillingObjectAndClosedUnlessStillPicked()
        {
            // Outbound is charged 3 for every 10 pieces to the owner and 30 for each line to the
            // customer. A movement is charged 7 for each billing pallet to the owner.
            RateDetailInfo perPiece = Line(10, "OutBound", "Quantity", 10, 3), perLine = Line(20, "OutBound", "FixedRate", 1, 30), perPallet = Line(30, "Movement", "BillingPallet", 1, 7);
            perPiece.BillingObject = perPallet.BillingObject = "Owner";
            perLine.BillingObject = "Customer";
            string[] s = PricedSku("Fixed", RateOf(perPiece, perLine, perPallet));
            string shipped = TestData.NewID("SO"), picked = TestData.NewID("SO");
            foreach (string order in new[] { shipped, picked })
                TestData.Exec(string.Format("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, CONSIGNEE_ID, TYPE, STATUS) VALUES ('{0}', '{1}', 'C1', 'Standard', 'Shipped');"
                    + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, SHIPPED_QTY, PICKED_QTY) VALUES ('{0}', 1, '{1}', '{2}', 'Shipped', 12, {3})", order, s[0], s[1], order == shipped ? "12, 0" : "10, 2"));
            // The movement needs a man-power resource, here of order type MV. Its one line moves
            // 100 pieces from the SKU's location back to that same location.
            string movement = new MovementBLL(TestData.Pub()).Insert(new MovementInfo { OwnerID = s[0], CreatedBy = "tester", ManPowerResourceInfo = new ManPowerResourceInfo { OrderType = "MV", CreatedBy = "tester" } });
            new MovementDetailBLL(TestData.Pub()).InsertMovementDetail(new MovementDetailInfo { MovementID = movement, LineID = 10, OwnerID = s[0], SkuID = s[1], PackID = s[3], FromLoc = s[2], ToLoc = s[2], Qty = 100, UomID = "EA", Status = "New", CreatedBy = "tester" });

            BillingOrderBLL bll = new BillingOrderBLL(TestData.Pub());
            // 12 / 10 x 3 = 3.60 to the owner, and 30 for the single line.
            Assert.Equal(new[] { 3.6m, 30m }, bll.GetOutboundBillingCredenceListInfo(shipped).ConvertAll(c => c.BillingAmount).OrderBy(a => a).ToArray());
            // 100 pieces at 50 to the pallet make 2 pallets at 7 = 14, given as a single credence.
            Assert.Equal(14m, Assert.Single(bll.GetMovementBillingCredenceListInfo(movement)).BillingAmount);
            Assert.Equal(picked + ": 行号: 1 已有拣货数量!;", bll.GenerateBillingCredence(new List<string> { shipped, picked, movement }, new List<string> { "OutBound", "OutBound", "Movement" }));
            // Shipped 12 at 3 per 10 = 3.60 to the owner, 30 for the line to the customer; 100 moved at 50 to the pallet: 2 pallets at 7 = 14.
            DataTable credences = TestData.Sql("SELECT DOC_ID, CREDENCE_TYPE, BILLING_OBJECT_ID, BILLING_AMOUNT FROM wh1.BILLING_CREDENCE WHERE DOC_ID IN ('" + shipped + "', '" + picked + "', '" + movement + "') AND OWNER_ID = '" + s[0] + "' ORDER BY BILLING_AMOUNT");
            // No credence carries the picked order's ID, and the 30 goes to consignee C1 while the
            // others go to the owner.
            Assert.Equal(new object[] { shipped, "OutBound", s[0], 3.6m, movement, "Movement", s[0], 14m, shipped, "OutBound", "C1", 30m }, credences.Rows.Cast().SelectMany(r => r.ItemArray).ToArray());
            // The shipped order's header and line and the movement are Closed. The picked order
            // stays Shipped.
            Assert.Equal("Closed|Closed|Shipped|Closed", string.Join("|", TestData.Sql("SELECT STATUS FROM wh1.ORDERS WHERE ORDER_ID = '" + shipped + "' UNION ALL SELECT STATUS FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + shipped
                + "' UNION ALL SELECT STATUS FROM wh1.ORDERS WHERE ORDER_ID = '" + picked + "' UNION ALL SELECT STATUS FROM wh1.MOVEMENT WHERE MOVEMENT_ID = '" + movement + "'").Rows.Cast().ConvertAll(r => r[0])));

            // Closing the picked order credences its 10 shipped (3 to the owner, 30 to the customer) once only.
            DataBase db = new DataBase();
            // GenerateBillingCredenceByCloseOrder works inside the caller's db and transaction, so
            // the caller opens the connection, begins the transaction, commits and closes.
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // Each call gets its list fresh from GetOutboundBillingCredenceListInfo, the same list
            // the preview above uses.
            bll.GenerateBillingCredenceByCloseOrder(db, tran, picked, "OutBound", bll.GetOutboundBillingCredenceListInfo(picked));
            bll.GenerateBillingCredenceByCloseOrder(db, tran, picked, "OutBound", bll.GetOutboundBillingCredenceListInfo(picked));
            tran.Commit();
            conn.Close();
            // 3 is 10 shipped / 10 x 3. Only one row of each amount exists after two calls.
            Assert.Equal(new object[] { 3m, 30m }, TestData.Sql("SELECT BILLING_AMOUNT FROM wh1.BILLING_CREDENCE WHERE DOC_ID = '" + picked + "' ORDER BY BILLING_AMOUNT").Rows.Cast().ConvertAll(r => r[0]).ToArray());
        }

        /// <summary>
        /// Checks that outbound credences name the order's carrier for a Carrier line and the order
        /// line's vendor for a Vendor line.
        /// </summary>
        [Fact]
        public void OrderIsCredencedToItsCarrierAndItsLinesVendor()
        {
            RateDetailInfo toCarrier = Line(10, "OutBound", "FixedRate", 1, 5), toVendor = Line(20, "OutBound", "FixedRate", 1, 7);
            toCarrier.BillingObject = "Carrier";
            toVendor.BillingObject = "Vendor";
            string[] s = PricedSku("Fixed", RateOf(toCarrier, toVendor));
            string carrier = TestData.NewID("CA"), vendor = TestData.NewID("V");
            new CarrierBLL(TestData.Pub()).Insert(new CarrierInfo { CarrierID = carrier, IsActive = "Y", CreatedBy = "tester" });
            // Authorizes tester for the new carrier before the order refers to it.
            new CommonMethodBLL(TestData.Pub()).UpdateAuthorizationUserByType("tester", "CARRIER", carrier);
            // InsertOrders generates and returns the order ID.
            string order = new OrdersBLL(TestData.Pub()).InsertOrders(new OrdersInfo { OwnerID = s[0], CarrierID = carrier, Type = "Normal", Status = "New", IsCopy = "N", CreatedBy = "tester",
                OrderDetailInfos = new List<OrderDetailInfo> { new OrderDetailInfo { LineID = 1, OwnerID = s[0], SkuID = s[1], PackID = s[3], UomID = "EA", OriginalQty = 2, VendorID = vendor, Status = "New" } } });
            List<BillingCredenceInfo> credences = new BillingOrderBLL(TestData.Pub()).GetOutboundBillingCredenceListInfo(order);
            // The vendor ID was never stored as a partner, yet the credence still names it.
            // Sorting makes the check independent of line order.
            Assert.Equal(new[] { "Carrier " + carrier, "Vendor " + vendor }, credences.ConvertAll(c => c.BillingObject + " " + c.BillingObjectID).OrderBy(c => c).ToArray());
        }

        /// <summary>
        /// Enters an accessorial charge against a receipt and checks the credence written with it,
        /// the lookups by document type and the refusal of an unknown billing object.
        /// </summary>
        [Fact]
        public void AccessorialChargesAreEnteredOnDocumentsAndCredenced()
        {
            string[] s = PricedSku("Fixed", RateOf(Line(10, "InBound", "Quantity", 1, 1)));
            string receiptID = new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptType = "Normal", OwnerID = s[0], ExternalReceiptID = "EXT1", Status = "New", IsActive = "Y", CreatedBy = "tester" });
            new ReceiptDetailBLL(TestData.Pub()).InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = receiptID, ReceiptLineID = 1, OwnerID = s[0], SkuID = s[1], PackID = s[3], UomID = "EA", ExpectedQty = 8, Status = "New", IsPalletized = "N",
                ReceiptLot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today }, CreatedBy = "tester" });
            AccessorialChargesBLL bll = new AccessorialChargesBLL(TestData.Pub());
            // RateID holds the rate figure itself as text, 2.5, and BillingAmount 10 is 4 x 2.5.
            // The credence below stores 2.5 as FIXED_RATE.
            AccessorialChargesInfo charge = new AccessorialChargesInfo { OrderID = receiptID, OrderLineID = 1, AccessorialType = "InBound", ChargeType = "InBound", OwnerID = s[0], SkuID = s[1], CostType = "Labelling",
                BillingObject = "Owner", BillingObjectID = s[0], DueFromTo = "From", ChargeUnit = "Quantity", RateID = "2.5", BillingQty = 4, BillingAmount = 10, CreatedBy = "tester" };
            // Inserting the charge also writes a BILLING_CREDENCE row keyed by the new
            // ACCESSORIAL_CHARGES_ID, of type AccessorialCharges, carrying the receipt's external
            // ID EXT1.
            string id = bll.InsertAccessorialCharges(charge);
            DataRow credence = TestData.Sql("SELECT CREDENCE_TYPE, DOC_TYPE, EXTERNAL_DOC_ID, FIXED_RATE, BILLING_AMOUNT FROM wh1.BILLING_CREDENCE WHERE ACCESSORIAL_CHARGES_ID = '" + id + "'").Rows[0];
            Assert.Equal(new object[] { "AccessorialCharges", "InBound", "EXT1", 2.5m, 10m }, credence.ItemArray);
            Assert.Contains(bll.GetAllAccessorialCharges().Tables[0].Rows.Cast(), r => id.Equals(r["ACCESSORIAL_CHARGES_ID"]));
            charge.BillingAmount = 12;
            // UpdateAccessorialCharges returns the charge ID. The new amount 12 is read back
            // below.
            Assert.Equal(id, bll.UpdateAccessorialCharges(charge));

            Assert.Single(bll.GetAccessorialChargesByQueryList(new AccessorialChargesQueryEntity { AccessorialType = "InBound", OrderID = "= '" + receiptID + "'", OwnerID = "= '" + s[0] + "'", CreatedBy = "= 'tester'", IsGetAll = true }).Tables[0].Rows);
            AccessorialChargesOrderInfo order = bll.GetAccessorialChargesByID(receiptID, "InBound");
            // The receipt seen as an accessorial order has the owner, status New, one detail line
            // with the SKU, and one charge now at 12.
            Assert.Equal(new object[] { s[0], "New", s[1], 12m }, new object[] { order.OwnerID, order.Status, Assert.Single(order.AccessorialChargesOrderDetailInfos).SkuID, Assert.Single(order.AccessorialChargesInfos).BillingAmount });

            string orderID = TestData.NewID("SO");
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('" + orderID + "', '" + s[0] + "', 'Standard', 'Shipped');"
                + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, SHIPPED_QTY) VALUES ('" + orderID + "', 1, '" + s[0] + "', '" + s[1] + "', 'Shipped', 6, 6)");
            Assert.Single(bll.GetAccessorialChargesByQueryList(new AccessorialChargesQueryEntity { AccessorialType = "OutBound", OrderID = "= '" + orderID + "'", IsGetAll = true }).Tables[0].Rows);
            // The OutBound lookup finds the order, and its one detail line carries quantity 6.
            Assert.Equal(6m, Assert.Single(bll.GetAccessorialChargesByID(orderID, "OutBound").AccessorialChargesOrderDetailInfos).Qty);
            // Under type Movement the order's ID finds nothing, so the query is empty and
            // GetAccessorialChargesByID returns null.
            Assert.Empty(bll.GetAccessorialChargesByQueryList(new AccessorialChargesQueryEntity { AccessorialType = "Movement", OrderID = "= '" + orderID + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Null(bll.GetAccessorialChargesByID(orderID, "Movement"));

            // With its ID cleared the charge is inserted as a new one. The unknown billing object
            // then fails with F9180_003.
            charge.AccessorialChargesID = null;
            charge.BillingObjectID = "NO_OWNER";
            Assert.StartsWith("F9180_003", Assert.ThrowsAny<Exception>(() => bll.InsertAccessorialCharges(charge)).Message);
        }

        /// <summary>
        /// Stores a contract with a rent line and an attachment, reads it, updates it and deletes
        /// it. It also checks the ID rules and that a failing multi-contract delete keeps what it
        /// would have removed.
        /// </summary>
        [Fact]
        public void ContractsKeepTheirRentLinesAndAttachments()
        {
            string owner = TestData.NewID("O");
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            ContractBLL bll = new ContractBLL(TestData.Pub());
            // Insert generates the contract ID. The attachment set's ID becomes the contract ID
            // plus CRT, as read back below.
            string id = bll.Insert(new ContractInfo { OwnerID = owner, Deposit = 500, ContractType = "Rent", CreatedBy = "tester",
                RentWhDetailInfos = new List<RentWhDetailInfo> { new RentWhDetailInfo { LineID = 10 } },
                AttachInfos = new AttachInfo { AttachDetailInfos = new List<AttachDetailInfo> { new AttachDetailInfo { LineID = 1, AttachType = "pdf" } } } });
            ContractInfo read = (ContractInfo)bll.GetInfoByID(id);
            // Owner, deposit, rent line, attachment ID and attachment type all come back as
            // stored.
            Assert.Equal(new object[] { owner, 500m, 10, id + "CRT", "pdf" }, new object[] { read.OwnerID, read.Deposit, Assert.Single(read.RentWhDetailInfos).LineID, read.AttachInfos.AttachID, Assert.Single(read.AttachInfos.AttachDetailInfos).AttachType });
            read.Deposit = 800;
            Assert.Equal(id, bll.Update(read));
            // Exactly one active, unaudited Rent contract of this ID and owner, now with deposit
            // 800.
            DataRow row = Assert.Single(bll.GetInfoByQueryEntity(new ContractQueryEntity { ContractID = "= '" + id + "'", OwnerID = "= '" + owner + "'", IsActive = "= 'Y'", IsAudit = "= 'N'", ContractType = "= 'Rent'", IsGetAll = true }).Tables[0].Rows.Cast());
            Assert.Equal(800m, row["DEPOSIT"]);

            // Reusing an existing contract ID fails with F9110_002.
            Assert.StartsWith("F9110_002", Assert.ThrowsAny<Exception>(() => bll.Insert(new ContractInfo { ContractID = id, OwnerID = owner, CreatedBy = "tester" })).Message);
            // An unknown owner fails with F9110_001.
            Assert.StartsWith("F9110_001", Assert.ThrowsAny<Exception>(() => bll.Insert(new ContractInfo { OwnerID = "NO_OWNER", CreatedBy = "tester" })).Message);
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
            // Delete also removed the rent lines and the attachment lines.
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.RENT_WH_DETAIL WHERE CONTRACT_ID = '" + id + "' UNION ALL SELECT 1 FROM wh1.ATTACH_DETAIL WHERE ATTACH_ID = '" + id + "CRT'").Rows.Count);

            string a = bll.Insert(new ContractInfo { OwnerID = owner, CreatedBy = "tester", RentWhDetailInfos = new List<RentWhDetailInfo> { new RentWhDetailInfo { LineID = 10 } } });
            string b = bll.Insert(new ContractInfo { OwnerID = owner, CreatedBy = "tester", RentWhDetailInfos = new List<RentWhDetailInfo> { new RentWhDetailInfo { LineID = 10 } },
                AttachInfos = new AttachInfo { AttachDetailInfos = new List<AttachDetailInfo> { new AttachDetailInfo { LineID = 1, AttachType = "pdf" }, new AttachDetailInfo { LineID = 2, AttachType = "pdf" } } } });
            // b's two attachment lines get different ATTACH_NAME values.
            Assert.Equal("2", TestData.Sql("SELECT COUNT(DISTINCT ATTACH_NAME) FROM wh1.ATTACH_DETAIL WHERE ATTACH_ID = '" + b + "CRT'").Rows[0][0].ToString());
            // A delete list with an unknown contract throws, and b's two attachment lines are
            // still there afterwards.
            Assert.ThrowsAny<Exception>(() => bll.Delete(new List<string> { b, "NO_CONTRACT" }));
            Assert.Equal(2, TestData.Sql("SELECT 1 FROM wh1.ATTACH_DETAIL WHERE ATTACH_ID = '" + b + "CRT'").Rows.Count);
            // Deleting a, which has no attachments, together with b returns both IDs joined by a
            // comma in list order.
            Assert.Equal(a + "," + b, bll.Delete(new List<string> { a, b }));
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.RENT_WH_DETAIL WHERE CONTRACT_ID IN ('" + a + "', '" + b + "') UNION ALL SELECT 1 FROM wh1.ATTACH_DETAIL WHERE ATTACH_ID = '" + b + "CRT'").Rows.Count);
        }

        /// <summary>
        /// Builds a statement from an owner's storage credences, checks the sum rule, the
        /// IS_STATEMENT marks, updates and its detail lines, and that deleting the statement clears
        /// the marks.
        /// </summary>
        [Fact]
        public void StatementTakesTheCredencesWhoseSumItCarriesAndGivesThemBackOnDelete()
        {
            // The daily-inventory DAYS value, the credences' DOC_ID and the statement group's
            // OrderID all share the text D plus owner, which ties them together.
            string owner = TestData.NewID("O"), day = "D" + owner;
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            TestData.Exec("INSERT INTO wh1.BILLING_DAILY_INV (DAYS, OWNER_ID, IS_STORAGE_CHARGES, IS_STATEMENT) VALUES ('" + day + "', '" + owner + "', 'Y', 'N')");
            // Two storage credences of 12.50 and 7.50, summing to 20.
            foreach (string amount in new[] { "12.5", "7.5" })
                TestData.Exec("INSERT INTO wh1.BILLING_CREDENCE (BILLING_CREDENCE_ID, CREDENCE_TYPE, DOC_TYPE, DOC_ID, BILLING_OBJECT, BILLING_OBJECT_ID, DUE_FROM_TO, COST_TYPE, BILLING_AMOUNT) VALUES ('"
                    + TestData.NewID("BC") + "', 'StorageCharges', 'Inventory', '" + day + "', 'Owner', '" + owner + "', 'From', 'Storage', " + amount + ")");
            // Receivable 19 differs from the credences' sum of 20.
            StatementDetailInfo group = new StatementDetailInfo { CredenceType = "StorageCharges", BillingObject = "Owner", BillingObjectID = owner, DueFromTo = "From", CostType = "Storage", OrderID = day, Receivable = 19 };
            StatementInfo statement = new StatementInfo { BillingObject = "Owner", BillingObjectID = owner, Status = "New", TotalAmount = 20, CreatedBy = "tester", StatementDetailInfos = new List<StatementDetailInfo> { group } };
            StatementBLL bll = new StatementBLL(TestData.Pub());
            // The mismatch fails with F9200_006. Set to 20, the same statement is stored.
            Assert.StartsWith("F9200_006", Assert.ThrowsAny<Exception>(() => bll.InsertStatement(statement)).Message);
            group.Receivable = 20;
            string id = bll.InsertStatement(statement);

            // The one group becomes two statement lines, 10 and 20, as many as there are
            // credences.
            Assert.Equal(new[] { 10, 20 }, bll.GetStatementInfoByID(id).StatementDetailInfos.ConvertAll(d => d.LineID).ToArray());
            string inStatement = "SELECT IS_STATEMENT FROM wh1.BILLING_CREDENCE WHERE DOC_ID = '" + day + "' UNION ALL SELECT IS_STATEMENT FROM wh1.BILLING_DAILY_INV WHERE DAYS = '" + day + "'";
            // Both credences and the daily-inventory row are now marked IS_STATEMENT Y.
            Assert.Equal(new object[] { "Y", "Y", "Y" }, TestData.Sql(inStatement).Rows.Cast().ConvertAll(r => r[0]).ToArray());
            Assert.Equal(2, new BillingCredenceBLL(TestData.Pub()).GetBillingCredenceByStatementID(id).Tables[0].Rows.Count);
            Assert.Contains(bll.GetAllStatementInfo().Tables[0].Rows.Cast(), r => id.Equals(r["STATEMENT_ID"]));
            Assert.Single(bll.GetStatementInfoByQueryEntity(new StatementQueryEntity { StatementID = "= '" + id + "'", BillingObjectID = "= '" + owner + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);
            StatementInfo read = bll.GetStatementInfoByID(id);
            // The statement is updated with the same group again, and the marks stay Y with still
            // two lines, so the group is not expanded twice.
            read.StatementDetailInfos = new List<StatementDetailInfo> { group };
            Assert.Equal(id, bll.UpdateStatement(read));
            Assert.Equal(new object[] { "Y", "Y", "Y" }, TestData.Sql(inStatement).Rows.Cast().ConvertAll(r => r[0]).ToArray());
            Assert.Equal(2, bll.GetStatementInfoByID(id).StatementDetailInfos.Count);
            read.Status = "Reviewed";
            Assert.Equal(id, bll.UpdateStatementStatus(read));

            StatementDetailBLL lines = new StatementDetailBLL(TestData.Pub());
            StatementDetailInfo line = lines.GetStatementDetailInfoByID(id, "20");
            // The Receivable before the update, compared below.
            decimal receivable = line.Receivable;
            line.ReceivedQty = 3;
            line.ReceivedAmount = 7.5m;
            line.UpdatedBy = "tester";
            // UpdateStatementDetailReceived returns the line ID and changes the received quantity
            // and amount but leaves Receivable as it was.
            Assert.Equal("20", lines.UpdateStatementDetailReceived(line));
            StatementDetailInfo received = lines.GetStatementDetailInfoByID(id, "20");
            Assert.Equal(new[] { receivable, 3m, 7.5m }, new[] { received.Receivable, received.ReceivedQty, received.ReceivedAmount });
            line.LineID = 30;
            // The same line as 30 is inserted, updated to quantity 4, found in the full list, then
            // deleted.
            Assert.Equal("30", lines.InsertStatementDetail(line));
            line.Qty = 4;
            Assert.Equal("30", lines.UpdateStatementDetail(line));
            Assert.Contains(lines.GetAllStatementDetailInfo().Tables[0].Rows.Cast(), r => id.Equals(r["STATEMENT_ID"]) && 4m.Equals(r["QTY"]));
            Assert.Equal("30", lines.DeleteStatementDetail(id, new List<string> { "30" }));
            Assert.Null(lines.GetStatementDetailInfoByID(id, "30"));
            line.LineID = 40;
            // The same line as 40 is inserted through a StatementDetailBLL built with TestData.WH.
            Assert.Equal("40", new StatementDetailBLL(TestData.WH).InsertStatementDetail(line));

            Assert.Equal(id, bll.DeleteStatement(new List<string> { id }));
            // Deleting the statement sets IS_STATEMENT back to N on both credences and the
            // daily-inventory row.
            Assert.Equal(new object[] { "N", "N", "N" }, TestData.Sql(inStatement).Rows.Cast().ConvertAll(r => r[0]).ToArray());
            Assert.Null(bll.GetStatementInfoByID(id));
        }

        /// <summary>
        /// Gathers an owner's charges up to an end date into statement lines, with the accessorials
        /// of their orders, and marks what it took as checked.
        /// </summary>
        [Fact]
        public void ChargesUpToTheEndDateAreGatheredIntoAStatementWithTheirAccessorials()
        {
            string owner = TestData.NewID("O"), doc = TestData.NewID("R"), statementID = TestData.NewID("ST");
            DateTime day = new DateTime(2200, 1, 1).AddDays(new Random().Next(30000));
            // Four charges: inbound on the day, inventory the day before, outbound on the day and
            // inbound the day after.
            List<ChargesDetailInfo> charges = new List<ChargesDetailInfo> {
                new ChargesDetailInfo { OwnerID = owner, OrderID = doc, OrderLineID = 1, Type = "InBound", SourceType = "InBound", ChargeAmount = 8, Qty = 4, ExecuteDate = day, IsChecked = "N" },
                new ChargesDetailInfo { OwnerID = owner, Type = "Inventory", SourceType = "Inventory", ChargeAmount = 5, Qty = 9, ExecuteDate = day.AddDays(-1), IsChecked = "N" },
                new ChargesDetailInfo { OwnerID = owner, OrderID = doc, Type = "OutBound", ChargeAmount = 7, ExecuteDate = day, IsChecked = "N" },
                new ChargesDetailInfo { OwnerID = owner, OrderID = doc, Type = "InBound", ChargeAmount = 6, ExecuteDate = day.AddDays(1), IsChecked = "N" } };
            // InserChargesDetail returns the number of rows written.
            Assert.Equal(4, new ChargesDetailBLL(TestData.Pub()).InserChargesDetail(charges, TestData.Prefix));
            TestData.Exec("INSERT INTO wh1.ACCESSORIAL_CHARGES (ACCESSORIAL_CHARGES_ID, ORDER_ID, ORDER_LINE_ID, ACCESSORIAL_TYPE, RATE_ID, BILLING_QTY, BILLING_AMOUNT) VALUES ('" + TestData.NewID("ACH") + "', '" + doc + "', 1, 'InBound', '2.5', 4, 10)");

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // The statement takes InBound, Inventory and Accessorial but not OutBound, up to
            // EndTime day. The outbound charge is left out by type and the inbound of the day
            // after by date.
            new StatementBLL(TestData.Pub()).SelectChargesDetailByStatement(db, tran, new StatementInfo { StatementID = statementID, OwnerID = owner, EndTime = day, InBound = "Y", Inventory = "Y", Accessorial = "Y" }, TestData.Prefix);
            tran.Commit();
            conn.Close();
            // Lines 10 and 20 from the charges, 30 from the receipt's accessorial (4 x 2.5 owes 10); the outbound and the later charge stay out.
            DataTable lines = TestData.Sql("SELECT LINE_ID, ORDER_ID, TYPE, SOURCE_TYPE, RECEIVABLE FROM wh1.STATEMENT_DETAIL WHERE STATEMENT_ID = '" + statementID + "' ORDER BY LINE_ID");
            // The inventory line's ORDER_ID comes back as the day before in yyyy-MM-dd format,
            // because that charge had no OrderID.
            Assert.Equal(new object[] { 10, doc, "InBound", "InBound", 8m, 20, day.AddDays(-1).ToString("yyyy-MM-dd"), "Inventory", "Inventory", 5m, 30, doc, "InBound", "Accessorial", 10m },
                lines.Rows.Cast().SelectMany(r => r.ItemArray).ToArray());
            // Exactly two of the owner's four charges are marked IS_CHECKED Y.
            Assert.Equal(2, TestData.Sql("SELECT 1 FROM wh1.CHARGES_DETAIL WHERE OWNER_ID = '" + owner + "' AND IS_CHECKED = 'Y'").Rows.Count);
            // The receipt's accessorial is also marked checked.
            Assert.Equal("Y", TestData.Sql("SELECT IS_CHECKED FROM wh1.ACCESSORIAL_CHARGES WHERE ORDER_ID = '" + doc + "'").Rows[0][0]);

            // Inventory lines bring no accessorials; an order's line brings those of its order, numbered after the given lines.
            TestData.Exec("INSERT INTO wh1.ACCESSORIAL_CHARGES (ACCESSORIAL_CHARGES_ID, ORDER_ID, ORDER_LINE_ID, ACCESSORIAL_TYPE, RATE_ID, BILLING_QTY, BILLING_AMOUNT) VALUES ('" + TestData.NewID("ACH") + "', '" + owner + "', 1, 'OutBound', '4', 2, 8)");
            conn.Open();
            tran = conn.BeginTransaction();
            // Both given lines name OrderID owner and StatementID owner. Only the OutBound one
            // draws in the accessorial.
            new StatementBLL(TestData.Pub()).SelectAccessorialChargesByStatement(db, tran, new List<StatementDetailInfo> { new StatementDetailInfo { OrderID = owner, Type = "Inventory", StatementID = owner },
                new StatementDetailInfo { OrderID = owner, Type = "OutBound", StatementID = owner } }, TestData.Prefix);
            tran.Commit();
            conn.Close();
            // One new line, 30, after the two given lines, with receivable 8.
            Assert.Equal(new object[] { 30, 8m }, Assert.Single(TestData.Sql("SELECT LINE_ID, RECEIVABLE FROM wh1.STATEMENT_DETAIL WHERE STATEMENT_ID = '" + owner + "'").Rows.Cast()).ItemArray);
        }

        /// <summary>
        /// Reads and renames a rate, ties it to a Fixed tariff, and runs a tariff detail through
        /// insert, read, update and delete.
        /// </summary>
        [Fact]
        public void RateWithLinesAndFixedTariffWithDetail()
        {
            string rateID = Rate("per pallet");
            RateInfo rate = (RateInfo)new RateBLL(TestData.Pub()).GetInfoByID(rateID);
            Assert.Equal(2.5m, Assert.Single(rate.RateDetailInfos).FixedRate);
            rate.RateName = "Storage B";
            // The rename is checked by querying for the new name.
            new RateBLL(TestData.Pub()).Update(rate);
            Assert.Single(new RateBLL(TestData.Pub()).GetInfoByQueryEntity(new RateQueryEntity { RateID = "= '" + rateID + "'", RateName = "= 'Storage B'", IsGetAll = true }).Tables[0].Rows);

            TariffBLL tariffs = new TariffBLL(TestData.Pub());
            string tariffID = TestData.NewID("TF");
            Assert.Equal(tariffID, tariffs.Insert(new TariffInfo { TariffID = tariffID, TariffType = "Fixed", TypeCode = rateID, CreatedBy = "tester" }));
            // The Fixed tariff keeps the rate ID as its TypeCode.
            Assert.Equal(rateID, ((TariffInfo)tariffs.GetInfoByID(tariffID)).TypeCode);
            Assert.Single(tariffs.GetInfoByQueryEntity(new TariffQueryEntity { TariffID = "= '" + tariffID + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            TariffDetailBLL details = new TariffDetailBLL(TestData.Pub());
            string glID = Ledger(null);
            // InsertDetail returns the line ID as text. The detail refers to the rate and to a
            // ledger with no subject.
            Assert.Equal("10", details.InsertDetail(new TariffDetailInfo { TariffID = tariffID, LineID = 10, TariffType = "Inventory", RateID = rateID, GeneralLedgerID = glID, CreatedBy = "tester" }));
            // The detail is found by tariff ID and tariff type, with null as the third argument.
            // UpdateDetail and DeleteDetail below return that type.
            TariffDetailInfo detail = (TariffDetailInfo)details.GetDetailInfoByID(tariffID, "Inventory", null);
            detail.Descr = "storage";
            Assert.Equal("Inventory", details.UpdateDetail(detail));
            Assert.Equal("storage", ((TariffDetailInfo)Assert.Single(details.GetDetailInfoListByID(tariffID, null))).Descr);
            Assert.Equal("Inventory", details.DeleteDetail(new List<string> { tariffID }, new List<string> { "Inventory" }, null));
            Assert.Equal(tariffID, tariffs.Delete(new List<string> { tariffID }));
            // After the tariff is deleted, GetInfoByID returns null.
            Assert.Null(tariffs.GetInfoByID(tariffID));
        }

        /// <summary>
        /// Adds, finds, updates and deletes rate lines, and checks that a line naming an unknown
        /// billing entity is refused.
        /// </summary>
        [Fact]
        public void RateLinesAreAddedFoundUpdatedAndDeletedAndNeedAKnownBillingEntity()
        {
            string rateID = Rate("per pallet");
            RateDetailBLL bll = new RateDetailBLL(TestData.Pub());
            RateDetailInfo line = new RateDetailInfo { RateID = rateID, LineID = 20, RateType = "OutBound", ChargeMode = "Fixed", ChargeUnit = "Quantity", FixedRate = 0.8m, IsActive = "Y", CreatedBy = "tester" };
            // RateDetailBLL.InsertDetail returns the rate ID, unlike the tariff detail insert,
            // which returns the line ID.
            Assert.Equal(rateID, bll.InsertDetail(line));
            // Two lines: 10 from Rate and the new 20.
            Assert.Equal(2, bll.GetDetailInfoListByID(rateID, null).Count);
            Assert.Equal(2, bll.GetDetaiInfolByQueryEntity(new RateQueryEntity { RateID = "= '" + rateID + "'", IsGetAll = true }).Tables[0].Rows.Count);
            // The line is found by rate ID and line ID as text, with null as the third argument.
            RateDetailInfo read = (RateDetailInfo)bll.GetDetailInfoByID(rateID, "20", null);
            Assert.Equal(0.8m, read.FixedRate);
            read.FixedRate = 1.2m;
            Assert.Equal(rateID, bll.UpdateDetail(read));
            Assert.Equal(1.2m, ((RateDetailInfo)bll.GetDetailInfoByID(rateID, "20", null)).FixedRate);

            read.BillingEntity = "NO_ENTITY";
            Assert.StartsWith("F2150_003", Assert.ThrowsAny<Exception>(() => bll.UpdateDetail(read)).Message);
            read.LineID = 30;
            Assert.StartsWith("F2150_003", Assert.ThrowsAny<Exception>(() => bll.InsertDetail(read)).Message);
            Assert.Equal("20", bll.DeleteDetail(new List<string> { rateID }, new List<string> { "20" }, null));
            Assert.Equal(10, ((RateDetailInfo)Assert.Single(bll.GetDetailInfoListByID(rateID, null))).LineID);
        }

        /// <summary>
        /// Checks three refusals with their codes: a duplicate rate ID, a tariff naming an unknown
        /// rate and a tariff detail naming an unknown ledger.
        /// </summary>
        [Fact]
        public void TariffAndRateRulesRefuseUnknownAndDuplicateIDs()
        {
            string rateID = Rate("x");
            Exception dup = Assert.ThrowsAny<Exception>(() => new RateBLL(TestData.Pub()).Insert(new RateInfo { RateID = rateID, CreatedBy = "tester" }));
            // A rate ID already stored fails with F9190_002.
            Assert.StartsWith("F9190_002", dup.Message);
            Exception noRate = Assert.ThrowsAny<Exception>(() => new TariffBLL(TestData.Pub()).Insert(new TariffInfo { TariffID = TestData.NewID("TF"), TariffType = "Fixed", TypeCode = "NO_RATE", CreatedBy = "tester" }));
            // A Fixed tariff whose TypeCode names no rate fails with F9140_004.
            Assert.StartsWith("F9140_004", noRate.Message);
            Exception noLedger = Assert.ThrowsAny<Exception>(() => new TariffDetailBLL(TestData.Pub()).InsertDetail(new TariffDetailInfo { TariffID = "T", TariffType = "InBound", RateID = rateID, GeneralLedgerID = "NO_GL", CreatedBy = "tester" }));
            // A tariff detail naming an unknown ledger fails with F9140_002.
            Assert.StartsWith("F9140_002", noLedger.Message);
        }

        /// <summary>
        /// Shows that a subject cannot be deleted while a ledger line uses it. It also covers
        /// adding and removing ledger lines, deleting subjects and updating the ledger.
        /// </summary>
        [Fact]
        public void LedgerLinesKeepTheirSubjectFromBeingDeleted()
        {
            SubjectBLL subjects = new SubjectBLL(TestData.Pub());
            string subjectID = TestData.NewID("SJ");
            Assert.Equal(subjectID, subjects.Insert(new SubjectInfo { SubjectID = subjectID, SubjectName = "Storage income", IsActive = "Y", CreatedBy = "tester" }));
            string glID = Ledger(subjectID);
            GeneralLedgerInfo gl = (GeneralLedgerInfo)new GeneralLedgerBLL(TestData.Pub()).GetInfoByID(glID);
            Assert.Equal(subjectID, Assert.Single(gl.GeneralLedgerDetailInfos).SubjectID);

            Exception used = Assert.ThrowsAny<Exception>(() => subjects.Delete(new List<string> { subjectID }));
            Assert.Contains(glID, used.Message);
            Exception noSubject = Assert.ThrowsAny<Exception>(() => new GeneralLedgerDetailBLL(TestData.Pub()).InsertDetail(new GeneralLedgerDetailInfo { GeneralLedgerID = glID, LineID = 20, SubjectID = "NO_SJ", CreatedBy = "tester" }));
            // A ledger line naming an unknown subject fails with F9130_001.
            Assert.StartsWith("F9130_001", noSubject.Message);
            GeneralLedgerDetailBLL detailsByWH = new GeneralLedgerDetailBLL(TestData.WH);
            // Through a BLL built with TestData.WH, InsertDetail returns the ledger ID and
            // DeleteDetail returns the line ID.
            Assert.Equal(glID, detailsByWH.InsertDetail(new GeneralLedgerDetailInfo { GeneralLedgerID = glID, LineID = 20, SubjectID = subjectID, CreatedBy = "tester" }));
            Assert.Equal("20", detailsByWH.DeleteDetail(new List<string> { glID }, new List<string> { "20" }, null));

            Assert.Equal("10", new GeneralLedgerDetailBLL(TestData.Pub()).DeleteDetail(new List<string> { glID }, new List<string> { "10" }, null));
            Assert.Equal(subjectID, subjects.Delete(new List<string> { subjectID }));
            string other = TestData.NewID("SJ");
            subjects.Insert(new SubjectInfo { SubjectID = other, IsActive = "Y", CreatedBy = "tester" });
            // DeleteSubject removes a subject that no ledger line uses, and it then reads back as
            // null.
            Assert.Equal(other, subjects.DeleteSubject(new List<string> { other }));
            Assert.Null(subjects.GetInfoByID(other));
            gl.UpdatedBy = "editor";
            Assert.Equal(glID, new GeneralLedgerBLL(TestData.Pub()).UpdateGeneralLedger(gl));
            // The changed UpdatedBy is stored and read back.
            Assert.Equal("editor", ((GeneralLedgerInfo)new GeneralLedgerBLL(TestData.Pub()).GetInfoByID(glID)).UpdatedBy);
            Assert.Equal(glID, new GeneralLedgerBLL(TestData.Pub()).Delete(new List<string> { glID }));
        }

        /// <summary>
        /// Runs a billing service, an apportion rule and rent-warehouse lines through their basic
        /// operations.
        /// </summary>
        [Fact]
        public void BillingServiceApportionRuleAndRentLinesAreKept()
        {
            BillingServiceBLL services = new BillingServiceBLL(TestData.Pub());
            string serviceID = TestData.NewID("BS");
            Assert.Equal(serviceID, services.Insert(new BillingServiceInfo { BillingServiceID = serviceID, CreatedBy = "tester" }));
            // The service was stored without IsActive, yet the query IsActive = 'Y' finds it.
            Assert.Single(services.GetInfoByQueryEntity(new BillingServiceQueryEntity { BillingServiceID = "= '" + serviceID + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(serviceID, services.Delete(new List<string> { serviceID }));

            ApportionRuleBLL rules = new ApportionRuleBLL(TestData.Pub());
            string owner = TestData.NewID("OW");
            // The rule's key comes back as owner, customer and sequence number joined, so it is
            // the owner followed by C1 and then 10.
            Assert.Equal(owner + "C110", rules.Insert(new ApportionRuleInfo { OwnerID = owner, CustomerID = "C1", SeqNo = 10, CreatedBy = "tester" }));
            Assert.Equal("C1", Assert.Single(rules.GetInfoListByID(owner)).CustomerID);
            // Delete takes three parallel lists of owner, customer and sequence number, and
            // returns the same joined key.
            Assert.Equal(owner + "C110", rules.Delete(new List<string> { owner }, new List<string> { "C1" }, new List<string> { "10" }));
            Assert.Null(rules.GetInfoByID(owner, "C1", "10"));

            RentWhDetailBLL rents = new RentWhDetailBLL(TestData.Pub());
            string contractID = TestData.NewID("CT");
            Assert.Equal("10", rents.InsertDetail(new RentWhDetailInfo { ContractID = contractID, LineID = 10, CreatedBy = "tester" }));
            // UpdateDetail returns the contract ID, a spaced comma and the line ID.
            Assert.Equal(contractID + " , 10", rents.UpdateDetail(rents.GetDetailInfoByID(contractID, "10", null)));
            Assert.Equal("20", rents.InsertDetail(new RentWhDetailInfo { ContractID = contractID, LineID = 20, CreatedBy = "tester" }));
            // Page size 1 on page 0 returns a single row, however many rent lines exist.
            Assert.Single(rents.GetDetaiInfolByQueryEntity(new RentWhDetailQueryEntity { PageSize = "1", CurrentPage = "0" }).Tables[0].Rows);
            // DeleteDetail returns a message with the deleted line ID.
            Assert.Equal("行项 10", rents.DeleteDetail(new List<string> { contractID }, new List<string> { "10" }, null));
        }

        /// <summary>
        /// Shows that an accessorial cannot be deleted while a charge uses it, and that it deletes
        /// once the charge is gone.
        /// </summary>
        [Fact]
        public void AccessorialIsRefusedDeletionWhileChargesUseIt()
        {
            AccessorialBLL bll = new AccessorialBLL(TestData.Pub());
            string id = TestData.NewID("AC");
            Assert.Equal(id, bll.Insert(new AccessorialInfo { AccessorialID = id, GeneralLedgerID = Ledger(null), CreatedBy = "tester" }));
            // Inserting the same accessorial ID again fails with F9180_004.
            Assert.StartsWith("F9180_004", Assert.ThrowsAny<Exception>(() => bll.Insert(new AccessorialInfo { AccessorialID = id, CreatedBy = "tester" })).Message);
            Assert.Single(bll.GetInfoByQueryEntity(new AccessorialQueryEntity { AccessorialID = "= '" + id + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            string charge = TestData.NewID("ACH");
            // The charge refers to the accessorial through COST_TYPE.
            TestData.Exec("INSERT INTO wh1.ACCESSORIAL_CHARGES (ACCESSORIAL_CHARGES_ID, COST_TYPE, ORDER_ID, ACCESSORIAL_TYPE) VALUES ('" + charge + "', '" + id + "', 'R1', 'InBound')");
            // While that charge exists, Delete fails with F9180_005.
            Assert.StartsWith("F9180_005", Assert.ThrowsAny<Exception>(() => bll.Delete(new List<string> { id })).Message);
            Assert.Equal(charge, new AccessorialChargesBLL(TestData.Pub()).DeleteAccessorialCharges(new List<string> { charge }));
            // With the charge deleted, the accessorial deletes.
            Assert.Equal(id, bll.Delete(new List<string> { id }));
        }

        /// <summary>
        /// Groups two credences of one document into one summed row. It then stamps their print
        /// date only when the given sum matches that total.
        /// </summary>
        [Fact]
        public void CredencesAreGroupedAndPrintedWhenTheSumsAgree()
        {
            string doc = TestData.NewID("DOC");
            // Each entry is line, quantity and amount: 4 x 2.5 = 10 and 6 x 2.5 = 15.
            foreach (string line in new[] { "1|4|10.00", "2|6|15.00" })
            {
                string[] v = line.Split('|');
                // The credence ID is the document ID with the line number appended.
                TestData.Exec("INSERT INTO wh1.BILLING_CREDENCE (BILLING_CREDENCE_ID, CREDENCE_TYPE, DOC_TYPE, DOC_ID, DOC_LINE_ID, BILLING_OBJECT, BILLING_OBJECT_ID, DUE_FROM_TO, COST_TYPE, CHARGE_UNIT, FIXED_RATE, QUANTITY, BILLING_AMOUNT) VALUES ('"
                    + doc + v[0] + "', 'InBound', 'InBound', '" + doc + "', " + v[0] + ", 'Owner', 'OW1', 'From', 'Handling', 'Quantity', 2.5, " + v[1] + ", " + v[2] + ")");
            }
            BillingCredenceBLL bll = new BillingCredenceBLL(TestData.Pub());
            // The filter IsStatement = '' finds both rows, which were inserted without an
            // IS_STATEMENT value.
            BillingCredenceQueryEntity query = new BillingCredenceQueryEntity { DocID = "= '" + doc + "'", IsStatement = "= ''", IsGetAll = true };
            Assert.Equal(2, bll.GetBillingCredenceByQueryList(query).Tables[0].Rows.Count);
            // Grouping gives one row with the amounts summed, 10 + 15 = 25.
            DataRow group = Assert.Single(bll.GetBillingCredenceGroupByQueryList(query).Tables[0].Rows.Cast());
            Assert.Equal(25.00m, (decimal)group["BILLING_AMOUNT"]);
            // The group row's CREDENCE_TYPE is the credence type and the document type joined.
            Assert.Equal("InBoundInBound", group["CREDENCE_TYPE"]);

            BillingCredenceInfo printed = new BillingCredenceInfo { CredenceType = "InBoundInBound", DocID = doc, DueFromTo = "From", CostType = "Handling", ChargeUnit = "Quantity", FixedRate = 2.5m, BillingAmount = 25m };
            // The group is named by these fields and its sum. The call returns "2", and both rows
            // get a PRINTED_DATE.
            Assert.Equal("2", bll.UpdateBillingCredencePrintDate(new List<BillingCredenceInfo> { printed }));
            Assert.Equal(0, TestData.Sql("SELECT 1 FROM wh1.BILLING_CREDENCE WHERE DOC_ID = '" + doc + "' AND PRINTED_DATE IS NULL").Rows.Count);
            printed.BillingAmount = 24m;
            // A sum of 24 does not match the 25 stored, so the update throws.
            Assert.ThrowsAny<Exception>(() => bll.UpdateBillingCredencePrintDate(new List<BillingCredenceInfo> { printed }));
        }

        /// <summary>
        /// Invoices a reviewed statement and pays the invoice in two parts. It then checks the
        /// amounts and statuses passed to the statement, and that deleting invoice lines gives
        /// their amounts back.
        /// </summary>
        [Fact]
        public void InvoiceLinesAndPaymentsCarryTheStatementAmounts()
        {
            string statementID = TestData.NewID("ST");
            // A reviewed statement of 100 with nothing invoiced or paid yet.
            TestData.Exec("INSERT INTO wh1.STATEMENT (STATEMENT_ID, STATUS, TOTAL_AMOUNT, INVOICE_AMOUNT, PAY_AMOUNT) VALUES ('" + statementID + "', 'Reviewed', 100, 0, 0)");
            InvoiceBLL bll = new InvoiceBLL(TestData.Pub());
            string invoiceID = TestData.NewID("IV");
            Assert.Equal(invoiceID, bll.InsertInvoice(new InvoiceInfo { InvoiceID = invoiceID, BillingObject = "Other", BillingObjectID = "X", Status = "New", CreatedBy = "tester" }));
            // Inserting the same invoice ID again fails with F9200_005.
            Assert.StartsWith("F9200_005", Assert.ThrowsAny<Exception>(() => bll.InsertInvoice(new InvoiceInfo { InvoiceID = invoiceID, BillingObject = "Other" })).Message);

            InvoiceInfo draft = bll.GetInvoiceInfoByID(invoiceID);
            draft.Remark = "March";
            draft.UpdatedBy = "tester";
            Assert.Equal(invoiceID, bll.UpdateInvoice(draft));
            Assert.Equal("March", Assert.Single(bll.GetInvoiceInfoByQueryEntity(new InvoiceQueryEntity { InvoiceID = "= '" + invoiceID + "'", BillingObject = "= 'Other'", BillingObjectID = "= 'X'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows.Cast())["REMARK"]);
            Assert.Contains(bll.GetAllInvoiceInfo().Tables[0].Rows.Cast(), r => invoiceID.Equals(r["INVOICE_ID"]));
            // UpdateInvoiceSubmit returns the IDs it set, and the submit flag reads back Y.
            Assert.Equal(invoiceID, bll.UpdateInvoiceSubmit(new List<InvoiceInfo> { new InvoiceInfo { InvoiceID = invoiceID, IsAmountSubmit = "Y", IsInvoiceSubmit = "Y" } }));
            Assert.Equal("Y", bll.GetInvoiceInfoByID(invoiceID).IsInvoiceSubmit);

            // An invoice line of 100 for the statement returns its line ID.
            Assert.Equal("10", bll.InsertInvoiceDetail(new InvoiceDetailInfo { InvoiceID = invoiceID, LineID = 10, StatementID = statementID, InvoiceAmount = 100, Status = "New" }));
            Assert.Equal(100m, bll.GetInvoiceDetailInfoByID(invoiceID, "10").InvoiceAmount);
            StatementInfo statement = new StatementBLL(TestData.Pub()).GetStatementInfoByID(statementID);
            Assert.Equal(100m, statement.InvoiceAmount);
            // The statement now shows InvoiceAmount 100 and status Processing.
            Assert.Equal("Processing", statement.Status);

            bll.InsertInvoicePaymentDetail(new List<InvoicePaymentDetailInfo> { new InvoicePaymentDetailInfo { InvoiceID = invoiceID, LineID = 10, PayAmount = 40, CreatedBy = "tester" } });
            bll.InsertInvoicePaymentDetail(new List<InvoicePaymentDetailInfo> { new InvoicePaymentDetailInfo { InvoiceID = invoiceID, LineID = 10, PayAmount = 60, CreatedBy = "tester" } });
            InvoiceInfo invoice = bll.GetInvoiceInfoByID(invoiceID);
            // The payments are numbered 10 and 20 in order of entry.
            Assert.Equal(new[] { 10, 20 }, invoice.InvoicePaymentDetailListInfo.ConvertAll(p => p.SeqNo).ToArray());
            // 40 + 60 = 100 pays the line in full, so the line and the invoice close.
            Assert.Equal("Closed", Assert.Single(invoice.InvoiceDetailListInfo).Status);
            Assert.Equal("Closed", invoice.Status);
            statement = new StatementBLL(TestData.Pub()).GetStatementInfoByID(statementID);
            Assert.Equal(100m, statement.PayAmount);
            // The statement's PayAmount becomes 100 and it closes too.
            Assert.Equal("Closed", statement.Status);

            // A second invoice's lines give their amounts back to the statement as they are deleted.
            string other = TestData.NewID("ST"), second = TestData.NewID("IV");
            // A second reviewed statement of 100, invoiced by two lines of 30 each, which makes
            // 60.
            TestData.Exec("INSERT INTO wh1.STATEMENT (STATEMENT_ID, STATUS, TOTAL_AMOUNT, INVOICE_AMOUNT, PAY_AMOUNT) VALUES ('" + other + "', 'Reviewed', 100, 0, 0)");
            bll.InsertInvoice(new InvoiceInfo { InvoiceID = second, BillingObject = "Other", BillingObjectID = "X", Status = "New", CreatedBy = "tester" });
            foreach (int lineID in new[] { 10, 20 })
                bll.InsertInvoiceDetail(new InvoiceDetailInfo { InvoiceID = second, LineID = lineID, StatementID = other, InvoiceAmount = 30, Status = "New" });
            Assert.Equal(60m, new StatementBLL(TestData.Pub()).GetStatementInfoByID(other).InvoiceAmount);
            // DeleteInvoiceDetail returns how many lines it removed.
            Assert.Equal("1", bll.DeleteInvoiceDetail(new List<string> { second }, new List<string> { "10" }));
            Assert.Null(bll.GetInvoiceDetailInfoByID(second, "10"));
            // 60 - 30 = 30 is left invoiced on the statement.
            Assert.Equal(30m, new StatementBLL(TestData.Pub()).GetStatementInfoByID(other).InvoiceAmount);
            Assert.Equal(second, bll.DeleteInvoice(new InvoiceInfo { InvoiceID = second }));
            Assert.Null(bll.GetInvoiceInfoByID(second));
            statement = new StatementBLL(TestData.Pub()).GetStatementInfoByID(other);
            // Deleting the invoice with its remaining line brings the statement's InvoiceAmount to
            // 0 and its status to Reviewed.
            Assert.Equal(new object[] { 0m, "Reviewed" }, new object[] { statement.InvoiceAmount, statement.Status });
        }
    }
}
