/*
 * Runs the warehouse report and print BLL classes against rows seeded into the wh1 schema and
 * checks the columns they return. Each test makes fresh IDs with TestData.NewID, and its filters
 * use "= '…'" on those IDs, so rows left by other tests do not match. The Stock helper seeds one
 * SKU, lot, stock record and three transactions, and the Shipped helper adds a shipped order on
 * top of it. ShippedByTheBLL instead drives a full receive, put away, allocate, pick and ship
 * cycle through the BLL classes. Query entities take each filter as text holding an operator and a
 * value, and the Single helper takes the only row of the first result table.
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
    /// The report jobs of warehouse WH1: user-defined report settings, analytics reports, printed documents.
    /// </summary>
    public class ReportsTests
    {
        #region Report settings
        /// <summary>
        /// Writes a report setting with one detail line, reads it back and updates it. It then
        /// adds, updates and deletes lines through the detail BLL, and finally checks that deleting
        /// the header also leaves its lines unreadable.
        /// </summary>
        [Fact]
        public void UdfReportSettingWithLines()
        {
            // Every BLL built from TestData.Pub() in these tests shares the same parameter set, so
            // the settings and details BLLs below act on the same warehouse.
            UdfReportSettingBLL settings = new UdfReportSettingBLL(TestData.Pub());
            string id = TestData.NewID("UR");
            UdfReportSettingInfo info = new UdfReportSettingInfo { ReportID = id, ReportFile = "stock.rdlc",
                UdfReportSettingDetailInfos = new List<UdfReportSettingDetailInfo> { new UdfReportSettingDetailInfo { ReportID = id, LineID = 1, CtrlID = "txtOwner", CtrlLable = "Owner", ParamName = "@OWNER_ID" } } };
            Assert.Equal(id, settings.Insert(info));
            // GetInfoByID returns a general type that must be cast, and the read-back object holds
            // the header's detail lines.
            UdfReportSettingInfo read = (UdfReportSettingInfo)settings.GetInfoByID(id);
            Assert.Equal("stock.rdlc", read.ReportFile);
            Assert.Equal("Owner", Assert.Single(read.UdfReportSettingDetailInfos).CtrlLable);
            read.ReportFile = "stock2.rdlc";
            Assert.Equal(id, settings.Update(read));
            // Both filters must match at once, so exactly one row shows that Update wrote the new
            // ReportFile under the same ID.
            Assert.Single(settings.GetInfoByQueryEntity(new UdfReportSettingQueryEntity { ReportID = "= '" + id + "'", ReportFile = "= 'stock2.rdlc'", IsGetAll = true }).Tables[0].Rows);

            UdfReportSettingDetailBLL details = new UdfReportSettingDetailBLL(TestData.Pub());
            // InsertDetail returns the new line's ID as text, here "2".
            Assert.Equal("2", details.InsertDetail(new UdfReportSettingDetailInfo { ReportID = id, LineID = 2, CtrlID = "txtSku", CtrlLable = "SKU", CreatedBy = "tester" }));
            // A second line with the same ReportID and LineID must throw, and the message must
            // start with the code F1870_001. A check on the message wording alone would not pin
            // this down.
            Exception dup = Assert.ThrowsAny<Exception>(() => details.InsertDetail(new UdfReportSettingDetailInfo { ReportID = id, LineID = 2 }));
            Assert.StartsWith("F1870_001", dup.Message);
            // The line is looked up by report ID and the line ID as text, with null passed as the
            // third argument, as in every detail lookup here.
            UdfReportSettingDetailInfo line = (UdfReportSettingDetailInfo)details.GetDetailInfoByID(id, "2", null);
            line.DefaultValue = "A";
            // UpdateDetail answers with report ID, space, comma, space and line ID, e.g. "UR… ,
            // 2". DeleteDetail below answers "UR…,2" with no spaces, so the two formats must not
            // be confused.
            Assert.Equal(id + " , 2", details.UpdateDetail(line));
            // LineID takes an unquoted numeric comparison ("= 2"), while the text columns are
            // quoted.
            DataTable found = details.GetDetaiInfolByQueryEntity(new UdfReportSettingDetailQueryEntity { ReportID = "= '" + id + "'", LineID = "= 2", CtrlLable = "= 'SKU'", IsGetAll = true }).Tables[0];
            Assert.Equal(2, details.GetDetaiInfolByQueryEntity(new UdfReportSettingDetailQueryEntity { ReportID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows.Count);
            // DEFAULT_VALUE shows that the change made through UpdateDetail is stored and returned
            // by the query.
            Assert.Equal("A", ((DataRow)Assert.Single(found.Rows))["DEFAULT_VALUE"]);
            // DeleteDetail takes parallel lists of report IDs and line IDs, paired by position.
            // Here the pair is (id, "2").
            Assert.Equal(id + ",2", details.DeleteDetail(new List<string> { id }, new List<string> { "2" }, null));
            Assert.Single(details.GetDetailInfoListByID(id, null));

            // Delete takes a list of report IDs and returns the deleted ID. Afterwards the header
            // lookup and the detail-list lookup both return null rather than an empty object or
            // list.
            Assert.Equal(id, settings.Delete(new List<string> { id }));
            Assert.Null(settings.GetInfoByID(id));
            Assert.Null(details.GetDetailInfoListByID(id, null));
        }

        /// <summary>
        /// Covers the same cycle for grid report settings, where the header ID is generated on
        /// insert and the line IDs may leave gaps.
        /// </summary>
        [Fact]
        public void UdfGridReportSettingWithLines()
        {
            UdfGridReportSettingBLL settings = new UdfGridReportSettingBLL(TestData.Pub());
            // An empty info object is enough for Insert. It generates the report ID itself, and
            // the ID must be exactly ten digits.
            string id = settings.Insert(new UdfGridReportSettingInfo());
            Assert.Matches("^[0-9]{10}$", id);
            // Update is given only the ID and ReportName, and it returns the ID.
            Assert.Equal(id, settings.Update(new UdfGridReportSettingInfo { ReportID = id, ReportName = "Stock" }));
            Assert.Single(settings.GetInfoByQueryEntity(new UdfGridReportSettingQueryEntity { ReportID = "= '" + id + "'", ReportName = "= 'Stock'", IsGetAll = true }).Tables[0].Rows);

            UdfGridReportSettingDetailBLL details = new UdfGridReportSettingDetailBLL(TestData.Pub());
            Assert.Equal("1", details.InsertDetail(new UdfGridReportSettingDetailInfo { ReportID = id, LineID = 1, CreatedBy = "tester" }));
            Assert.Equal("3", details.InsertDetail(new UdfGridReportSettingDetailInfo { ReportID = id, LineID = 3, CreatedBy = "tester" }));
            // The grid detail BLL reports a repeated report/line pair with the same F1870_001
            // message prefix.
            Exception dup = Assert.ThrowsAny<Exception>(() => details.InsertDetail(new UdfGridReportSettingDetailInfo { ReportID = id, LineID = 3 }));
            Assert.StartsWith("F1870_001", dup.Message);
            UdfGridReportSettingInfo read = (UdfGridReportSettingInfo)settings.GetInfoByID(id);
            // Reading the header brings its lines back in line order, 1 then 3.
            Assert.Equal(new[] { 1, 3 }, read.UdfGridReportSettingDetailInfos.ConvertAll(d => d.LineID));
            UdfGridReportSettingDetailInfo line = (UdfGridReportSettingDetailInfo)details.GetDetailInfoByID(id, "3", null);
            line.UpdatedBy = "editor";
            Assert.Equal(id + " , 3", details.UpdateDetail(line));
            DataTable found = details.GetDetaiInfolByQueryEntity(new UdfGridReportSettingDetailQueryEntity { ReportID = "= '" + id + "'", LineID = "> 1", IsGetAll = true }).Tables[0];
            Assert.Equal(2, details.GetDetaiInfolByQueryEntity(new UdfGridReportSettingDetailQueryEntity { ReportID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows.Count);
            Assert.Equal("editor", ((DataRow)Assert.Single(found.Rows))["UPDATED_BY"]);
            Assert.Equal(id + ",1", details.DeleteDetail(new List<string> { id }, new List<string> { "1" }, null));
            // Deleting a detail line leaves its header in place.
            Assert.Single(settings.GetInfoByQueryEntity(new UdfGridReportSettingQueryEntity { ReportID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, settings.Delete(new List<string> { id }));
            Assert.Null(settings.GetInfoByID(id));
            // A direct SQL count checks that deleting the header removed every stored detail line
            // of this report ID.
            Assert.Equal(0, TestData.Sql("SELECT * FROM wh1.UDF_GRID_REPORT_SETTING_DETAIL WHERE REPORT_ID = '" + id + "'").Rows.Count);
        }
        #endregion

        #region Stock reports
        /// <summary>
        /// SKU S1 of a new owner: 10 received on the first of May, 3 shipped on the third, 7 left in LOC1 in lot L1
        /// of vendor V1, expiring in 20 days.
        /// </summary>
        private static string Stock()
        {
            // The lot number is the owner ID plus "L1", so each call gets its own lot. Other tests
            // rebuild the same name as owner + "L1" to add stock, tags or adjustments for it.
            string owner = TestData.NewID("OW"), lot = owner + "L1";
            // MIN_QTY 20, REORDER_POINT 8 and REORDER_QTY 50 feed the safe-inventory and
            // purchase-plan checks. There, the 7 on hand lies below both 20 and 8.
            TestData.Exec("INSERT INTO wh1.SKU (OWNER_ID, SKU_ID, DESCR, SKU_CLASS_ID, MIN_QTY, REORDER_POINT, REORDER_QTY) VALUES ('" + owner + "', 'S1', 'Soap', 'C1', 20, 8, 50)");
            // VENDOR_ID V1 and LOT_ATTR01 SN1 sit on the lot, so every report filtered by vendor
            // or serial reaches this stock through the lot. EXPIRY_DATE is set relative to the run
            // date so the shelf-life check always sees 20 days.
            TestData.Exec("INSERT INTO wh1.LOT_ATTRIBUTE (LOT, OWNER_ID, SKU_ID, VENDOR_ID, LOT_ATTR01, RECEIPT_DATE, EXPIRY_DATE) VALUES ('" + lot + "', '" + owner + "', 'S1', 'V1', 'SN1', '2024-05-01', CURRENT_DATE + 20)");
            // The LPN is the owner ID plus "P", which the LPN label check uses later. Allocated
            // and picked quantities are 0, so all 7 units are free.
            TestData.Exec("INSERT INTO wh1.INV_LOT_LOC_LPN (LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, ALLOCATED_QTY, PICKED_QTY) VALUES ('" + lot + "', 'LOC1', '" + owner + "P', '" + owner + "', 'S1', 7, 0, 0)");
            // IN +10 and OT −3 net to the 7 units held in INV_LOT_LOC_LPN. The MV row of 10 stays
            // within LOC1 and does not change the total. The OT row's DOC_ID, owner + "OP", is the
            // same text as the pick ID built by Shipped, and the IN row's DOC_ID, owner + "R", is
            // the receipt number used in the receipt tests.
            TestData.Exec("INSERT INTO wh1.INV_TRANS (TRANS_ID, TRANS_TYPE, TRANS_DATE, DOC_ID, DOC_LINE_ID, OWNER_ID, SKU_ID, LOT, LOT_ATTR01, TO_LOC, QTY) VALUES "
                + "('" + owner + "T1', 'IN', '2024-05-01', '" + owner + "R', 1, '" + owner + "', 'S1', '" + lot + "', 'SN1', 'LOC1', 10), "
                + "('" + owner + "T2', 'MV', '2024-05-02', '" + owner + "M', 1, '" + owner + "', 'S1', '" + lot + "', 'SN1', 'LOC1', 10), "
                + "('" + owner + "T3', 'OT', '2024-05-03', '" + owner + "OP', 0, '" + owner + "', 'S1', '" + lot + "', 'SN1', 'LOC1', -3)");
            return owner;
        }

        /// <summary>
        /// Fails the test unless the first table holds exactly one row, and returns that row so its
        /// columns can be checked.
        /// </summary>
        private static DataRow Single(DataSet ds)
        {
            return (DataRow)Assert.Single(ds.Tables[0].Rows);
        }

        /// <summary>
        /// Checks the stock, in/out, shelf-life, safety, plan, global and finance reports against
        /// the single lot seeded by Stock.
        /// </summary>
        [Fact]
        public void StockInOutAndShelfLifeReports()
        {
            string owner = Stock();
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // AVAILABLE_QTY is expected to be 7, the seeded QTY, since no units were allocated or
            // picked. DESCR comes from the SKU row.
            DataRow stock = Single(reports.GetStockRptInfo(new StockRptQueryEntity { OWNER_ID = "= '" + owner + "'", VENDOR_ID = "= 'V1'", LOT_ATTR01 = "= 'SN1'", IsGetAll = true }));
            Assert.Equal(7m, stock["AVAILABLE_QTY"]);
            Assert.Equal("Soap", stock["DESCR"]);

            // The window 2024-05-02 to 05-04 starts after the IN of 05-01 and holds the MV and the
            // OT.
            InOutStockRptQueryEntity period = new InOutStockRptQueryEntity { OWNER_ID = "= '" + owner + "'", VENDOR_ID = "= 'V1'", STARTDATETIME = "2024-05-02", ENDDATETIME = "2024-05-04", IsGetAll = true };
            DataRow sums = Single(reports.GetInOutStockRptInfo(period));
            // Trace: BEGIN 10 (the 05-01 receipt before the window), IN 0 (the 05-02 MV does not
            // count as incoming), OUT 3 (the −3 OT shown as positive) and END 7 = 10 + 0 − 3.
            Assert.Equal(new object[] { 10m, 0m, 3m, 7m }, new[] { sums["BEGIN_QTY"], sums["IN_QTY"], sums["OUT_QTY"], sums["END_QTY"] });
            // Starting on 04-01 brings the 05-01 receipt into the window, so IN becomes 10.
            period.STARTDATETIME = "2024-04-01";
            Assert.Equal(10m, Single(reports.GetInOutStockRptInfo(period))["IN_QTY"]);
            // From 05-01 with no end date, the detail report lists all three transactions, the MV
            // included.
            Assert.Equal(3, reports.GetInOutStockRptDetailInfo(new InOutStockRptDetailQueryEntity { OWNER_ID = "= '" + owner + "'", STARTDATETIME = "2024-05-01", IsGetAll = true }).Tables[0].Rows.Count);
            // The balance report takes OwnerID and StartTime instead of the upper-case names, and
            // from 05-02 it ends at 7.
            Assert.Equal(7m, Single(reports.GetInOutBlanaceRptDataSet(new InOutBlanaceRptQueryEntity { OwnerID = "= '" + owner + "'", StartTime = "2024-05-02", IsGetAll = true }))["END_QTY"]);

            ShelflifeRptQueryEntity shelf = new ShelflifeRptQueryEntity { OWNER_ID = "= '" + owner + "'", EXPECT_EXPIRY_DAYS = "30", IsGetAll = true };
            // EXPIRY_DATE is the run date + 20, so EXPIRY_DAYS is the integer 20. That lies inside
            // the 30-day window, so the lot is listed.
            Assert.Equal(20, Single(reports.GetShelflifeRptInfo(shelf))["EXPIRY_DAYS"]);
            // With a 10-day window, the lot 20 days from expiry is left out and the result is
            // empty.
            shelf.EXPECT_EXPIRY_DAYS = "10";
            Assert.Empty(reports.GetShelflifeRptInfo(shelf).Tables[0].Rows);

            DataRow safe = Single(reports.GetSafeInventoryRptInfo(new SafeInventoryRptQueryEntity { OWNER_ID = "= '" + owner + "'", IsGetAll = true }));
            // The 7 on hand is under both MIN_QTY 20 and REORDER_POINT 8 of the SKU, and the
            // report rates it LOW.
            Assert.Equal("LOW", safe["SAFE_STATUS"]);
            // PLAN_QTY equals the SKU's REORDER_QTY of 50.
            Assert.Equal(50m, Single(reports.GetPurchasePlanRptDataSet(new PurchasePlanRptQueryEntity { OWNER_ID = "= '" + owner + "'", IsGetAll = true }))["PLAN_QTY"]);
            DataRow global = Single(reports.GetGlobalInventoryRptDataSet(new GlobalInventoryRptQueryEntity { OWNER_ID = "= '" + owner + "'", WhID = new List<string> { "WH1" }, IsGetAll = true }));
            // The warehouse list is given as "WH1", while WH_ID returns the schema name in lower
            // case, "wh1".
            Assert.Equal(new object[] { "wh1", 7m }, new[] { global["WH_ID"], global["QTY"] });
            DataRow withWH = Single(reports.GlobalInventoryWithWHRptDataSet(new GlobalInventoryWithWHRptQueryEntity { OWNER_ID = "= '" + owner + "'", VENDOR_ID = "= 'V1'", WhID = new List<string> { "WH1" }, IsGetAll = true }));
            Assert.Equal(new object[] { "wh1", 7m }, new[] { withWH["WH_ID"], withWH["QTY"] });
            // The window 05-03 to 05-31 holds only the OT transaction.
            DataRow finance = Single(reports.GetFinanceInOutStockDetailRptDataSet(new FinanceInOutStockDetailRptQueryEntity { OwnerID = "= '" + owner + "'", LOT_ATTR01 = "= 'SN1'", StartTime = "2024-05-03", EndTime = "2024-05-31", IsGetAll = true }));
            // IN_QTY goes through Convert.ToDecimal because only its value is pinned, not its
            // column type. OUT_QTY shows the −3 as a positive 3.
            Assert.Equal(new object[] { "OT", 0m, 3m }, new[] { finance["TRANS_TYPE"], Convert.ToDecimal(finance["IN_QTY"]), finance["OUT_QTY"] });
            CustomizeReportBLL custom = new CustomizeReportBLL(TestData.Pub());
            // CustomizeReportBLL is built from the same Pub parameters. Its daily inventory query
            // takes the general InventoryQueryEntity.
            Assert.Equal(7m, Single(custom.GetPELVAVIODailyInventoryRptDataSet(new InventoryQueryEntity { OwnerID = "= '" + owner + "'", IsGetAll = true }))["QTY"]);
            DataRow pel = Single(custom.GetPELVAVIOInOutStockInvRptDataSet(new PELVAVIOInOutStockInvRptQueryEntity { OWNER_ID = "= '" + owner + "'", START_DATETIME = "2024-05-02", END_DATETIME = "2024-05-31", IsGetAll = true }));
            // From 05-02 the PELVAVIO in/out report gives the same figures as the in/out report
            // above: begin 10, out 3, end 7.
            Assert.Equal(new object[] { 10m, 3m, 7m }, new[] { pel["BEGIN_QTY"], pel["OUT_QTY"], pel["END_QTY"] });
        }

        /// <summary>
        /// Saves an inventory backup stamped with a past date, then shows that the history reports
        /// read exactly that day's snapshot.
        /// </summary>
        [Fact]
        public void HistoryStockIsTheBackupOfTheDay()
        {
            string owner = Stock();
            // The date is 400 days before the run date, written as yyyy-MM-dd, the form the query
            // expects in INV_DATE.
            string day = DateTime.Today.AddDays(-400).ToString("yyyy-MM-dd");
            // InsertInvBackup stores the current stock under the given day, so the 7 units from
            // Stock become that day's history.
            new InventoryMgtBLL(TestData.Pub()).InsertInvBackup(day);
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            HistoryStockRptQueryEntity query = new HistoryStockRptQueryEntity { OWNER_ID = "= '" + owner + "'", VENDOR_ID = "= 'V1'", INV_DATE = day, IsGetAll = true };
            Assert.Equal(7m, Single(reports.GetHistoryStockRptDataSet(query))["QTY"]);
            // Adding WH_IDS lets the same query object drive the cross-warehouse history report,
            // which returns the lower-case "wh1".
            query.WH_IDS = new List<string> { "WH1" };
            DataRow global = Single(reports.GetGlobalHistoryStockRptDataSet(query));
            Assert.Equal(new object[] { "wh1", 7m }, new[] { global["WH_ID"], global["QTY"] });
            // One day later has no backup, so the history report is empty even though current
            // stock is unchanged.
            query.INV_DATE = DateTime.Today.AddDays(-399).ToString("yyyy-MM-dd");
            Assert.Empty(reports.GetHistoryStockRptDataSet(query).Tables[0].Rows);
        }

        /// <summary>
        /// The location report takes its daily snapshot when INSERT_DAILY_DATA is set, and a second
        /// run on the same day does not add a second row.
        /// </summary>
        [Fact]
        public void DailyLocationStockIsTakenOnceADayAndReported()
        {
            string owner = Stock();
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // These filters are written without a space after "=", and the report still matches
            // them. INV_DATETIME and BEGIN_DATE are DateTime values, not text.
            InvLocVeldeZaRptQueryEntity query = new InvLocVeldeZaRptQueryEntity { OWNER_ID = "='" + owner + "'", VENDOR_ID = "='V1'", INV_DATETIME = DateTime.Today,
                BEGIN_DATE = DateTime.Today, INSERT_DAILY_DATA = true, IsGetAll = true };
            Assert.Equal(7m, Single(reports.GetInvLocVeldeZaRptDataSet(query))["QTY"]);
            // Running the same query again, still with INSERT_DAILY_DATA, still gives one row, so
            // the day's snapshot is not duplicated.
            Assert.Single(reports.GetInvLocVeldeZaRptDataSet(query).Tables[0].Rows);
            // With BEGIN_DATE set to tomorrow and no new snapshot, nothing matches.
            query.BEGIN_DATE = DateTime.Today.AddDays(1);
            query.INSERT_DAILY_DATA = false;
            Assert.Empty(reports.GetInvLocVeldeZaRptDataSet(query).Tables[0].Rows);
        }

        /// <summary>
        /// Adds a zone with two pick locations, one holding stock, and checks the empty-location,
        /// location, idle-stock and count reports.
        /// </summary>
        [Fact]
        public void LocationIdleAndCountReports()
        {
            string owner = Stock(), zone = owner + "Z";
            // Both locations share the new zone, usage Pick and status OK, so they differ only in
            // their stock.
            TestData.Exec("INSERT INTO wh1.LOCATION (LOC, ZONE_ID, LOC_USAGE, STATUS) VALUES ('" + owner + "A', '" + zone + "', 'Pick', 'OK'), ('" + owner + "B', '" + zone + "', 'Pick', 'OK')");
            // Puts 5 units of the same lot L1 into location A under LPN owner + "Q". Location B
            // stays empty.
            TestData.Exec("INSERT INTO wh1.INV_LOT_LOC_LPN (LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY) VALUES ('" + owner + "L1', '" + owner + "A', '" + owner + "Q', '" + owner + "', 'S1', 5)");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // B is the only empty location of the zone.
            Assert.Equal(owner + "B", Single(reports.GetEmptyLocationRptInfo(new EmptyLocationRptQueryEntity { ZONE_ID = "= '" + zone + "'", LOC_USAGE = "= 'Pick'", IsGetAll = true }))["LOC"]);
            DataTable locs = reports.GetLocationRptInfo(new LocationRptQueryEntity { ZONE_ID = "= '" + zone + "'", STATUS = "= 'OK'", IsGetAll = true }).Tables[0];
            // The rows come back A then B, with 5 and 0. An empty location is still listed, with
            // QTY 0.
            Assert.Equal(new object[] { 5m, 0m }, new[] { locs.Rows[0]["QTY"], locs.Rows[1]["QTY"] });

            // The days since 2024-05-03, the date of the last transaction seeded by Stock. A run
            // on 2024-06-02 would give 30.
            int days = (DateTime.Today - new DateTime(2024, 5, 3)).Days;
            IdleInventoryRptQueryEntiry idle = new IdleInventoryRptQueryEntiry { OWNER_ID = "= '" + owner + "'", VENDOR_ID = "= 'V1'", MIN_DAYS = days, IsGetAll = true };
            DataTable idles = reports.GetIdleInventoryRptDataSet(idle).Tables[0];
            // Two rows come back, one for each stock record of lot L1 (LOC1 and A). The first has
            // IDLE_DAYS equal to that day count.
            Assert.Equal(new object[] { 2, days }, new object[] { idles.Rows.Count, idles.Rows[0]["IDLE_DAYS"] });
            // Raising MIN_DAYS one day past the real idle time drops every row.
            idle.MIN_DAYS = days + 1;
            Assert.Empty(reports.GetIdleInventoryRptDataSet(idle).Tables[0].Rows);

            // The count tag for location A holds 5 in the system against 4 counted.
            TestData.Exec("INSERT INTO wh1.PHYSICAL_TAG (PHYSICAL_REQUEST_ID, TAG_NO, LOC, OWNER_ID, SKU_ID, SYS_QTY, COUNT_QTY) VALUES ('" + owner + "PR', 1, '" + owner + "A', '" + owner + "', 'S1', 5, 4)");
            Assert.Equal(owner + "A", Single(reports.GetPhysicalCountReportList(new PhysicalCountRptQueryEntity { OwnerID = "= '" + owner + "'", IsGetAll = true }))["LOC"]);
            DataRow diff = Single(reports.GetDiffCountReportList(new DiffCountRptQueryEntity { OwnerID = "= '" + owner + "'", IsGetAll = true }));
            // The difference report adds the location's zone and keeps SYS_QTY 5.
            Assert.Equal(new object[] { zone, 5m }, new[] { diff["ZONE_ID"], diff["SYS_QTY"] });
            // StartLoc and EndLoc carry ">=" and "<=" against the same location, which limits the
            // range to A alone.
            PhysicalCountDiffRptQueryEntity count = new PhysicalCountDiffRptQueryEntity { OwnerID = "= '" + owner + "'", StartLoc = ">= '" + owner + "A'", EndLoc = "<= '" + owner + "A'", IsGetAll = true };
            // DIFF_QTY = COUNT_QTY − SYS_QTY = 4 − 5 = −1.
            Assert.Equal(-1m, Single(reports.GetPhysicalCountReportDataSet(count))["DIFF_QTY"]);
            // Cycle count tags store TAG_NO as text ('1'), unlike the numeric tag number of
            // PHYSICAL_TAG above.
            TestData.Exec("INSERT INTO wh1.CYCLE_COUNT_TAG (RELEASE_ID, TAG_NO, LOC, OWNER_ID, SKU_ID, SYS_QTY) VALUES ('" + owner + "CC', '1', '" + owner + "A', '" + owner + "', 'S1', 5)");
            // PrintReportBLL is built from a PrintReportsInfo holding the current warehouse and
            // user, not from Pub. Its cycle count print joins the SKU description and the
            // location's zone.
            DataRow tag = Single(new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" }).GetPrintCycleCountByReleaseID(owner + "CC"));
            Assert.Equal(new object[] { "Soap", zone, 5m }, new[] { tag["DESCR"], tag["ZONE_ID"], tag["SYS_QTY"] });
        }

        /// <summary>
        /// Checks the owner transfer report, the adjustment report and its print, and the movement
        /// print, all against the stock of Stock.
        /// </summary>
        [Fact]
        public void OwnerTransferAndAdjustmentReports()
        {
            string owner = Stock(), to = owner + "T";
            // The receiving owner gets its own SKU S2 with description "Soap B", which the ToDescr
            // filter below must find.
            TestData.Exec("INSERT INTO wh1.SKU (OWNER_ID, SKU_ID, DESCR) VALUES ('" + to + "', 'S2', 'Soap B')");
            // Moves 2 units of S1 from the owner to S2 of the new owner on 05-04.
            TestData.Exec("INSERT INTO wh1.TRANSFER_DETAIL (TRANSFER_ID, LINE_ID, FROM_OWNER_ID, FROM_SKU_ID, FROM_QTY, TO_OWNER_ID, TO_SKU_ID, TO_QTY, TRANSFER_DATE) VALUES ('" + owner + "TR', 1, '" + owner + "', 'S1', 2, '" + to + "', 'S2', 2, '2024-05-04')");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // The filters match the source owner and the descriptions on both sides, so a row
            // comes back only if both SKU rows are joined.
            DataRow moved = Single(reports.GetOwnerTransferRptDataSet(new OwnerTransferRptQueryEntity { FromOwnerID = "= '" + owner + "'", FromDescr = "= 'Soap'", ToDescr = "= 'Soap B'", IsGetAll = true }));
            Assert.Equal(new object[] { to, 2m }, new[] { moved["TO_OWNER_ID"], moved["TO_QTY"] });

            TestData.Exec("INSERT INTO wh1.ADJUSTMENT (ADJUSTMENT_ID, OWNER_ID, ADJUSTMENT_DATE, REMARK) VALUES ('" + owner + "AJ', '" + owner + "', '2024-05-05', 'Broken')");
            // The negative quantity (−2) and reason DMG sit on the detail, and the remark on the
            // header.
            TestData.Exec("INSERT INTO wh1.ADJUSTMENT_DETAIL (ADJUSTMENT_ID, LINE_ID, ADJUSTMENT_DATE, OWNER_ID, SKU_ID, LOC, LOT, QTY, REASON_CODE) VALUES ('" + owner + "AJ', 1, '2024-05-05', '" + owner + "', 'S1', 'LOC1', '" + owner + "L1', -2, 'DMG')");
            InvAdjustmentRptQueryEntity adjusted = new InvAdjustmentRptQueryEntity { OWNER_ID = "= '" + owner + "'", DESCR = "= 'Soap'", REASON_CODE = "= 'DMG'", LOT_ATTR01 = "= 'SN1'", IsGetAll = true };
            // The report keeps the sign of the adjustment, so QTY is −2.
            Assert.Equal(-2m, Single(reports.GetAdjustMentRptDataSet(adjusted))["QTY"]);
            // The adjustment print joins the header REMARK, the SKU DESCR and the detail QTY into
            // one row.
            DataRow printed = Single(new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" }).GetPrintInventoryAdjustment(owner + "AJ"));
            Assert.Equal(new object[] { "Broken", "Soap", -2m }, new[] { printed["REMARK"], printed["DESCR"], printed["QTY"] });
            // One Exec runs two statements separated by a semicolon: a new movement header and its
            // single line from LOC1 to LOC2.
            TestData.Exec("INSERT INTO wh1.MOVEMENT (MOVEMENT_ID, STATUS) VALUES ('" + owner + "MV', 'New'); INSERT INTO wh1.MOVEMENT_DETAIL (MOVEMENT_ID, LINE_ID, OWNER_ID, SKU_ID, FROM_LOC, TO_LOC, QTY) VALUES ('" + owner + "MV', 1, '" + owner + "', 'S1', 'LOC1', 'LOC2', 2)");
            DataRow movement = Single(new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" }).GetPrintOrderMovementInfo(owner + "MV"));
            Assert.Equal(new object[] { "LOC2", 2m, "Soap" }, new[] { movement["TO_LOC"], movement["QTY"], movement["DESCR"] });
        }

        /// <summary>
        /// Checks the customer return, vendor return, warehouse transfer and open purchase order
        /// reports, plus the purchase order print.
        /// </summary>
        [Fact]
        public void ReturnTransferAndOnTheWayReports()
        {
            // Shipped adds order owner + "O", which the in-transit record below refers to.
            string owner = Stock(), order = Shipped(owner);
            // The return receipt stores the customer CU1 in VENDOR_ID. The report's CUSTOMER_ID
            // filter matches that column.
            TestData.Exec("INSERT INTO wh1.RECEIPT (RECEIPT_ID, OWNER_ID, VENDOR_ID, VENDOR_NAME, RECEIPT_TYPE, RECEIPT_DATE, STATUS) VALUES ('" + owner + "CR', '" + owner + "', 'CU1', 'Shop', 'Return', '2024-05-06', 'Closed')");
            TestData.Exec("INSERT INTO wh1.RECEIPT_DETAIL (RECEIPT_ID, RECEIPT_LINE_ID, OWNER_ID, SKU_ID, EXPECTED_QTY, RECEIVED_QTY, RETURN_REASON) VALUES ('" + owner + "CR', 1, '" + owner + "', 'S1', 2, 2, 'Late')");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // StartDateTime 2024-05-06 is the receipt date, so the return falls inside the window.
            DataRow back = Single(reports.GetCustomerReturnDetailRptDataSet(new CustomerReturnDetailRptQueryEntity { OWNER_ID = "= '" + owner + "'", CUSTOMER_ID = "= 'CU1'", StartDateTime = "2024-05-06", IsGetAll = true }));
            Assert.Equal(new object[] { 2m, "Late" }, new[] { back["RECEIVED_QTY"], back["RETURN_REASON"] });

            // The vendor return is an order of type Return whose consignee is the vendor V1.
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, CONSIGNEE_ID, C_COMPANY, TYPE, STATUS, ORDER_DATE) VALUES ('" + owner + "VR', '" + owner + "', 'V1', 'Maker', 'Return', 'Shipped', '2024-05-07')");
            // One pick of 1 is Shipped and one of 4 is only Picked.
            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, LOT, LOC, QTY, STATUS) VALUES ('" + owner + "VP', '" + owner + "VR', 1, '" + owner + "', 'S1', '" + owner + "L1', 'LOC1', 1, 'Shipped'), ('" + owner + "VQ', '" + owner + "VR', 1, '" + owner + "', 'S1', '" + owner + "L1', 'LOC1', 4, 'Picked')");
            // Only the shipped pick counts, so QTY is 1, not 5.
            Assert.Equal(1m, Single(reports.GetVendorReturnDetailRptDataSet(new VendorReturnDetailRptQueryEntity { OWNER_ID = "= '" + owner + "'", VENDOR_ID = "= 'V1'", LOT_ATTR01 = "= 'SN1'", IsGetAll = true }))["QTY"]);

            // The transfer runs from warehouse database 1 to 2 for the shipped order.
            TestData.Exec("INSERT INTO wh1.INTRANSIT (INTRANSIT_ID, SRC_WH_DB_ID, DEST_WH_DB_ID, OWNER_ID, ORDER_ID, STATUS) VALUES ('" + owner + "IT', 1, 2, '" + owner + "', '" + order + "', 'Shipped')");
            TestData.Exec("INSERT INTO wh1.INTRANSIT_DETAIL (INTRANSIT_ID, LINE_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, QTY, SHIPPED_QTY, RECEIVED_QTY) VALUES ('" + owner + "IT', 1, 1, '" + owner + "', 'S1', 3, 3, 0)");
            // DestWhDbID is compared as a number, "= 2", without quotes.
            DataRow moved = Single(reports.GetWarehouseTransferRptDateSet(new WarehouseTransferRptQueryEntity { IntransitID = "= '" + owner + "IT'", DestWhDbID = "= 2", LOT_ATTR01 = "= 'SN1'", IsGetAll = true }));
            Assert.Equal(new object[] { 3m, "Soap" }, new[] { moved["SHIPPED_QTY"], moved["DESCR"] });

            TestData.Exec("INSERT INTO wh1.PURCHASE_ORDER (PO_ID, OWNER_ID, VENDOR_ID, PO_DATE, STATUS) VALUES ('" + owner + "PO', '" + owner + "', 'V1', '2024-05-08', 'InReceiving')");
            TestData.Exec("INSERT INTO wh1.PURCHASE_ORDER_DETAIL (PO_ID, LINE_ID, OWNER_ID, SKU_ID, ORDERED_QTY, RECEIVED_QTY, STATUS) VALUES "
                + "('" + owner + "PO', 1, '" + owner + "', 'S1', 10, 4, 'InReceiving'), ('" + owner + "PO', 2, '" + owner + "', 'S1', 5, 0, 'New'), ('" + owner + "PO', 3, '" + owner + "', 'S1', 5, 5, 'Closed')");
            DataTable due = reports.GetOnTheWayOrderRptDataSet(new OnTheWayOrderRptQueryEntity { PO_ID = "= '" + owner + "PO'", VENDOR_ID = "= 'V1'", IsGetAll = true }).Tables[0];
            // Open quantity is ordered minus received: 10 − 4 = 6 for the first row and 5 − 0 = 5
            // for the last.
            Assert.Equal(new object[] { 6m, 5m }, new object[] { due.Rows[0]["ON_THE_WAY_QTY"], due.Rows[due.Rows.Count - 1]["ON_THE_WAY_QTY"] });
            Assert.Equal(2, due.Rows.Count);
            DataTable po = new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" }).GetPrintPurchaseOrderInfo(owner + "PO").Tables[0];
            Assert.Equal(new object[] { 3, "Soap", 10m }, new[] { po.Rows.Count, po.Rows[0]["DESCR"], po.Rows[0]["ORDERED_QTY"] });
        }

        /// <summary>
        /// One import declaration of 10 is used up by two exports of 3 and 2 for the same item
        /// number. The test checks the detail, balance, item-number balance and early-warning
        /// reports.
        /// </summary>
        [Fact]
        public void DeclarationReportsSetExportsAgainstImports()
        {
            string owner = TestData.NewID("DC"), item = owner + "N";
            // The import is dated 40 days back, with company declaration ID C1 and receipt number
            // owner + "R", which the print at the end reads.
            TestData.Exec("INSERT INTO wh1.IMPORT_DECLARATIONS (DECLARATIONS_ID, COMPANY_DECLARATIONGS_ID, OWNER_ID, RECEIPT_ID, STATUS, DECLARATIONS_DATE) VALUES ('" + owner + "I', 'C1', '" + owner + "', '" + owner + "R', 'New', CURRENT_DATE - 40)");
            TestData.Exec("INSERT INTO wh1.IMPORT_DECLARATIONS_DETAIL (DECLARATIONS_ID, LINE_ID, OWNER_ID, SKU_ID, SKU_DESCR, ITEM_NO_ID, ITEM_NO_DESCR, UOM_ID, QTY, RECEIVED_QTY) VALUES ('" + owner + "I', 1, '" + owner + "', 'S1', 'Soap', '" + item + "', 'Soaps', 'EA', 10, 10)");
            // Two exports, 20 and 10 days back, both New.
            TestData.Exec("INSERT INTO wh1.EXPORT_DECLARATIONS (DECLARATIONS_ID, OWNER_ID, STATUS, DECLARATIONS_DATE) VALUES ('" + owner + "E1', '" + owner + "', 'New', CURRENT_DATE - 20), ('" + owner + "E2', '" + owner + "', 'New', CURRENT_DATE - 10)");
            // Both exports carry the import's item number, so they draw on the same 10 units.
            TestData.Exec("INSERT INTO wh1.EXPORT_DECLARATIONS_DETAIL (DECLARATIONS_ID, LINE_ID, OWNER_ID, SKU_ID, ITEM_NO_ID, QTY) VALUES ('" + owner + "E1', 1, '" + owner + "', 'S1', '" + item + "', 3), ('" + owner + "E2', 1, '" + owner + "', 'S1', '" + item + "', 2)");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            Assert.Equal(10m, Single(reports.GetImportDeclarationsRptDateSet(new ImportDeclarationsRptQueryEntity { OwnerID = "= '" + owner + "'", CompanyDeclarationgsID = "= 'C1'", IsGetAll = true }))["QTY"]);
            // Both exports match the Status filter.
            Assert.Equal(2, reports.GetExportDeclarationsRptDateSet(new ExportDeclarationsRptQueryEntity { OwnerID = "= '" + owner + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows.Count);
            DataTable inOut = reports.GetDeclarationsInOutDetailRptDataSet(new DeclarationsInOutDetailRptQueryEntity { OwnerID = "= '" + owner + "'", SkuID = "= 'S1'", IsGetAll = true }).Tables[0];
            // Columns mix types. Row 0 has an empty IN_QTY and a decimal OUT_QTY of 3 from the
            // first export. Row 1 has IN_QTY "10" and RemainingQty "5" as text, where 5 = 10 − 3 −
            // 2.
            Assert.Equal(new object[] { "", 3m, "", "10", "5" }, new[] { inOut.Rows[0]["IN_QTY"], inOut.Rows[0]["OUT_QTY"], inOut.Rows[1]["IN_DECLARATIONS_ID"], inOut.Rows[1]["IN_QTY"], inOut.Rows[1]["RemainingQty"] });

            DataRow balance = Single(reports.GetDeclarationsBlanaceRptDataSet(new DeclarationsBlanaceRptQueryEntity { OwnerID = "= '" + owner + "'", IsGetAll = true }));
            // Balance 10 − (3 + 2) = 5.
            Assert.Equal(new object[] { 10m, 5m, 5m }, new[] { balance["IN_QTY"], balance["OUT_QTY"], balance["BALANCE_QTY"] });
            Assert.Equal(5m, Single(reports.GetDeclarationsItemNoBlanaceRptDataSet(new DeclarationsItemNoBlanaceRptQueryEntity { ItemNoID = "= '" + item + "'", IsGetAll = true }))["BALANCE_QTY"]);
            // The early-warning entity takes OwnerID as a bare value without an operator, and Days
            // as an int.
            DeclarationEarlyWarningRptQueryEntity warn = new DeclarationEarlyWarningRptQueryEntity { OwnerID = owner, Days = 30, IsGetAll = true };
            // The import is 40 days old, past the 30-day threshold, so it is listed with DAYS 40.
            Assert.Equal(40, Single(reports.GetDeclarationEarlyWarningRptDataSet(warn))["DAYS"]);
            // At 41 days the 40-day-old import no longer qualifies, and the result is empty.
            warn.Days = 41;
            Assert.Empty(reports.GetDeclarationEarlyWarningRptDataSet(warn).Tables[0].Rows);
            // The import receipt print looks up by the receipt number stored on the import
            // declaration and returns its item number description.
            Assert.Equal("Soaps", Single(new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" }).GetPrintImportReceipt(owner + "R"))["ITEM_NO_DESCR"]);
        }
        #endregion

        #region Shipments and printed documents
        /// <summary>
        /// Order O of a new owner to customer CU1: line 1 of S1, 5 ordered, 3 shipped from LOC1 on the third of May.
        /// </summary>
        private static string Shipped(string owner)
        {
            // The order ID is the owner ID plus "O". With pick ID order + "P", the pick comes out
            // as owner + "OP", the DOC_ID of the OT transaction seeded by Stock.
            string order = owner + "O";
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, CONSIGNEE_ID, C_COMPANY, TYPE, STATUS, ACTUAL_SHIP_DATE) VALUES ('" + order + "', '" + owner + "', 'CU1', 'Shop', 'Normal', 'Shipped', '2024-05-03')");
            TestData.Exec("INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, SKU_DESCR, ORIGINAL_QTY, SHIPPED_QTY, UNIT_PRICE, STATUS, ACTUAL_SHIP_DATE) VALUES ('" + order + "', 1, '" + owner + "', 'S1', 'Soap', 5, 3, 2, 'Shipped', '2024-05-03')");
            // The pick takes 3 of lot owner + "L1" from LOC1, the lot and location seeded by
            // Stock.
            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, LOT, LOC, QTY, STATUS) VALUES ('" + order + "P', '" + order + "', 1, '" + owner + "', 'S1', '" + owner + "L1', 'LOC1', 3, 'Shipped')");
            return order;
        }

        /// <summary>
        /// Through the BLL classes, as the UI does: SKU S1 (Soap) of a new owner received 10 into staging in serial SN1 and put away to its bin,
        /// then 3 ordered by a new customer (Shop), allocated, released as a pick task, picked to the dock and shipped.
        /// The receipt and the order are given the same number, as each type of document counts on its own. Returns owner, customer and that number.
        /// </summary>
        private static string[] ShippedByTheBLL()
        {
            // Every master record gets its own fresh ID. The pack ID also serves as the lot
            // template ID, and one ID names both the preallocate and allocate rules.
            string owner = TestData.NewID("O"), customer = TestData.NewID("CU"), doc = TestData.NewID("D"), zone = TestData.NewID("Z"), pack = TestData.NewID("PK"), rule = TestData.NewID("R");
            // Staging, bin and dock locations are named after the zone ID plus "S", "B" and "D".
            string stage = zone + "S", bin = zone + "B", dock = zone + "D";
            PubParasInfo pub = TestData.Pub();
            // The owner is inserted as a trade partner of type "1".
            new TradePartnerBLL(pub).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            new CustomerBLL(pub).Insert(new CustomerInfo { CustomerID = customer, Company = "Shop", IsActive = "Y", CreatedBy = "tester" });
            // User "tester", the user named in CreatedBy throughout, is given the new owner and
            // then the new customer by type.
            new CommonMethodBLL(pub).UpdateAuthorizationUserByType("tester", "OWNER", owner);
            new CommonMethodBLL(pub).UpdateAuthorizationUserByType("tester", "CUSTOMER", customer);
            // The dock zone and its location are inserted before the storage zone, which names the
            // dock as its PickToLoc.
            new ZoneBLL(pub).Insert(new ZoneInfo { ZoneID = dock, CreatedBy = "tester" });
            new LocationBLL(pub).Insert(new LocationInfo { Loc = dock, ZoneID = dock, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            new ZoneBLL(pub).Insert(new ZoneInfo { ZoneID = zone, PickToLoc = dock, CreatedBy = "tester" });
            foreach (string loc in new[] { stage, bin })
                new LocationBLL(pub).Insert(new LocationInfo { Loc = loc, ZoneID = zone, IsMultiSku = "Y", IsMultiLot = "Y", CreatedBy = "tester" });
            // The pack holds one EA per unit, so quantities in EA equal unit counts.
            new PackBLL(pub).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(pub).Insert(new LotTemplateInfo { LotTemplateID = pack, CreatedBy = "tester" });
            // The SKU names the bin as its putaway location, with CalculatePutawayLocation set to
            // NONE.
            new SkuBLL(pub).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = "S1", Descr = "Soap", PutawayLoc = bin, CalculatePutawayLocation = "NONE", PackID = pack, LotTemplateID = pack, IsActive = "Y", CreatedBy = "tester" });
            // Both rules have one active line with the same UomID. The order line below names the
            // rules by this shared ID.
            new PreallocateRuleBLL(pub).Insert(new PreallocateRuleInfo { PreallocateRuleID = rule, CreatedBy = "tester", PreallocateRuleDetailInfos = new List<PreallocateRuleDetailInfo> {
                new PreallocateRuleDetailInfo { PreallocateRuleID = rule, LineID = 1, PreallocateStrategy = "FIFO", UomID = "60", IsActive = "Y" } } });
            new AllocateRuleBLL(pub).Insert(new AllocateRuleInfo { AllocateRuleID = rule, IsActive = "Y", CreatedBy = "tester", AllocateRuleDetailInfo = new List<AllocateRuleDetailInfo> {
                new AllocateRuleDetailInfo { AllocateRuleID = rule, LineID = 1, AllocateStrategy = "MIN", UomID = "60", IsActive = "Y" } } });

            new ReceiptBLL(pub).InsertReceipt(new ReceiptInfo { ReceiptID = doc, ReceiptType = "Normal", OwnerID = owner, Status = "New", IsActive = "Y", CreatedBy = "tester" });
            ReceiptDetailBLL lines = new ReceiptDetailBLL(pub);
            // Expects 10 into serial SN1 with today's receipt date. Every other lot attribute is
            // an empty string.
            lines.InsertReceiptDetail(new ReceiptDetailInfo { ReceiptID = doc, ReceiptLineID = 1, OwnerID = owner, SkuID = "S1", PackID = pack, UomID = "EA", ExpectedQty = 10, Status = "New", IsPalletized = "N", CreatedBy = "tester",
                ReceiptLot = new ReceiptLotInfo { ExternalLot = "", LotAttr01 = "SN1", LotAttr02 = "", LotAttr03 = "", LotAttr04 = "", LotAttr05 = "", LotAttr06 = "", LotAttr07 = "", LotAttr08 = "", LotAttr09 = "", LotAttr10 = "", ReceiptDate = DateTime.Today } });
            // The line is read back and then receiving is run on it: all 10 into staging, received
            // now.
            ReceiptDetailInfo line = lines.GetReceiptDetailInfoByID(doc, "1");
            line.ReceivedQty = 10;
            line.ToLoc = stage;
            line.ReceivedDate = DateTime.Now;
            line.UpdatedBy = "tester";
            lines.ExecuteReceiving(line);
            lines.AutoPutAway(doc, new List<string> { "1" });
            PutawayDetailInfo task = Assert.Single(new ReceiptBLL(pub).GetReceiptInfoByID4Exec(doc).PutawayDetailInfos);
            task.FinalLoc = bin;
            task.UpdatedBy = "tester";
            lines.ConfirmPutAway(new List<PutawayDetailInfo> { task });

            // The order reuses the receipt's number doc, since each document type is numbered on
            // its own. It asks for 3 units under the two rules.
            new OrdersBLL(pub).InsertOrders(new OrdersInfo { OrderID = doc, OwnerID = owner, ConsigneeID = customer, Type = "Normal", Status = "New", IsCopy = "N", CreatedBy = "tester", UpdatedBy = "tester",
                OrderDetailInfos = new List<OrderDetailInfo> { new OrderDetailInfo { LineID = 1, OwnerID = owner, SkuID = "S1", PackID = pack, UomID = "EA", OriginalQty = 3, Status = "New", PreallocateRuleID = rule, AllocateRuleID = rule } } });
            OutboundMgtBLL outbound = new OutboundMgtBLL(pub);
            outbound.AutoAllocate(doc, "tester");
            // AutoAllocate writes the pick rows, and their IDs are read straight from PICK_DETAIL
            // for the release and pick calls.
            List<string> picks = TestData.Sql("SELECT PICK_DETAIL_ID FROM wh1.PICK_DETAIL WHERE ORDER_ID = '" + doc + "'").Rows.Cast().ConvertAll(r => r[0].ToString());
            outbound.ReleasePickTasks(picks, "tester");
            // Picks are confirmed with null as the second argument and then shipped by order ID,
            // dated today as yyyy-MM-dd.
            outbound.ConfirmPicked(picks, null, "tester");
            outbound.ShippedByOrderID(new List<string> { doc }, DateTime.Today.ToString("yyyy-MM-dd"), "tester");
            return new[] { owner, customer, doc };
        }

        /// <summary>
        /// The receipt and the order share one number. The printed pick, putaway and allocation
        /// sheets must each pick out only their own task for it.
        /// </summary>
        [Fact]
        public void PutawaySheetsOfAReceiptLeaveOutThePickTasksOfTheOrderOfItsNumber()
        {
            string doc = ShippedByTheBLL()[2];
            PrintReportBLL print = new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" });
            DataRow pick = Single(print.GetPrintPickWorkReportInfo(doc));
            // The pick sheet for the number holds the single PK task of 3 units.
            Assert.Equal(new object[] { "PK", "Soap", 3m }, new[] { pick["TASK_TYPE"], pick["DESCR"], pick["QTY"] });
            // With an empty list, the putaway sheet returns only the PA task of 10, not the pick
            // task of the same number.
            DataRow putaway = Single(print.GetPrintPutAwayReportInfo(doc, new List<string>()));
            Assert.Equal(new object[] { "PA", 10m }, new[] { putaway["TASK_TYPE"], putaway["QTY"] });
            // With only the pick task's ID in the list, the putaway sheet returns no row.
            Assert.Empty(print.GetPrintPutAwayReportInfo(doc, new List<string> { pick["TASK_DETAIL_ID"].ToString() }).Tables[0].Rows);
            DataRow allocation = Single(print.GetPrintAllocation(doc));
            // The allocation print for the number returns the putaway task, with the same
            // TASK_DETAIL_ID, 10 units.
            Assert.Equal(new object[] { putaway["TASK_DETAIL_ID"], "Soap", 10m }, new[] { allocation["TASK_DETAIL_ID"], allocation["DESCR"], allocation["QTY"] });
        }

        /// <summary>
        /// Checks the shipment, status, finance sales, picking and LP sale reports against the 3 of
        /// 5 shipped by Shipped.
        /// </summary>
        [Fact]
        public void ShipmentReportsSumWhatWentOut()
        {
            string owner = Stock();
            string order = Shipped(owner);
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // The window is the single day 05-03, the ACTUAL_SHIP_DATE used by Shipped.
            ShipmentOrderRptQueryEntity query = new ShipmentOrderRptQueryEntity { OWNER_ID = "= '" + owner + "'", LOT_ATTR01 = "= 'SN1'", StartDateTime = "2024-05-03", EndDateTime = "2024-05-03", IsGetAll = true };
            Assert.Equal(3m, Single(reports.GetShipmentOrderRptInfo(query))["SHIPPED_QTY"]);
            query.LOT_ATTR01 = null;
            // Without the serial filter, the statistics report counts orders, and ORDER_COUNT
            // comes back as a long, 1.
            Assert.Equal(1L, Single(reports.GetShipmentOrderRptStatistics(query))["ORDER_COUNT"]);
            // The chained assignment moves both dates to 05-04, a day with no shipment.
            query.StartDateTime = query.EndDateTime = "2024-05-04";
            Assert.Empty(reports.GetShipmentOrderRptInfo(query).Tables[0].Rows);

            Assert.Equal(3m, Single(reports.GetShipmentStatByCustomerRptDataSet(new ShipmentStatByCustomerRptQueryEntity { OWNER_ID = "= '" + owner + "'", IsGetAll = true }))["SHIPPED_QTY"]);
            // The status report keeps the ordered 5, not the shipped 3.
            Assert.Equal(5m, Single(reports.GetShipmentOrderStatusRptInfo(new ShipmentOrderStatusRptQueryEntity { ORDER_ID = "= '" + order + "'", IsGetAll = true }))["ORIGINAL_QTY"]);
            DataRow sale = Single(reports.GetFinanceSalesDetailRptDataSet(new FinanceSalesDetailRptQueryEntiry { OwnerID = "= '" + owner + "'", CustomerID = "= 'CU1'", IsGetAll = true }));
            // AMOUNT = shipped 3 × unit price 2 = 6. It is read through Convert.ToDecimal because
            // its column type is not pinned.
            Assert.Equal(6m, Convert.ToDecimal(sale["AMOUNT"]));
            // Grouping by date over May gives the same 6.
            Assert.Equal(6m, Convert.ToDecimal(Single(reports.GetFinanceSalesDetailByDateRptDataSet(new FinanceSalesDetailRptQueryEntiry { OwnerID = "= '" + owner + "'", StartDatetime = "2024-05-01", EndDatetime = "2024-05-31", IsGetAll = true }))["AMOUNT"]));
            DataRow detail = Single(reports.GetShipmentOrderDetailRptInfo(new ShipmentOrderDetailRptQueryEntity { OWNER_ID = "= '" + owner + "'", StartDateTime = "2024-05-03", LOT_ATTR01 = "= 'SN1'", IsGetAll = true }));
            // VENDOR_ID V1 comes from the lot of the pick, not from the order.
            Assert.Equal(new object[] { order, 3m, "V1" }, new[] { detail["ORDER_ID"], detail["SHIPPED_QTY"], detail["VENDOR_ID"] });
            DataRow byOrder = Single(reports.GetShipmentStatByOrderRptDataSet(new ShipmentStatByOrderRptQueryEntity { OWNER_ID = "= '" + owner + "'", CUSTOMER_ID = "= 'CU1'", IsGetAll = true }));
            Assert.Equal(new object[] { 5m, 3m }, new[] { byOrder["ORIGINAL_QTY"], byOrder["SHIPPED_QTY"] });
            // This report is filtered only by serial, so other tests' rows can appear. Contains
            // looks for the row of this owner and customer with 3 shipped.
            Assert.Contains(reports.GetShipmentStatSplitCustomerRptDataSet(new ShipmentStatSplitCustomerRptQueryEntity { LOT_ATTR01 = "= 'SN1'", IsGetAll = true }).Tables[0].Rows.Cast(), r => owner.Equals(r["OWNER_ID"]) && "CU1".Equals(r["CONSIGNEE_ID"]) && 3m.Equals(r["SHIPPED_QTY"]));
            // PRODUCE_DATE and EXPIRY_DATE are set to empty strings, and the pick from LOC1 is
            // still found.
            DataRow picked = Single(reports.GetPickingRptInfo(new PickingRptQueryEntity { ORDER_ID = "= '" + order + "'", VENDOR_ID = "= 'V1'", PRODUCE_DATE = "", EXPIRY_DATE = "", IsGetAll = true }));
            Assert.Equal("LOC1", picked["LOC"]);
            // The LP sale report is called without IsGetAll, and from 05-01 it returns the 3
            // shipped.
            Assert.Equal(3m, Single(new CustomizeReportBLL(TestData.Pub()).GetLPSaleReport(new LPSaleReportQueryEntity { OWNER_ID = "= '" + owner + "'", BEGIN_DATE = "2024-05-01" }))["QTY"]);
        }

        /// <summary>
        /// Prints the order, pick, load, box, wave and sales documents of the order from Shipped,
        /// and the XML documents of PrintReport4AXBLL.
        /// </summary>
        [Fact]
        public void PrintedDocumentsOfAnOrder()
        {
            string owner = Stock();
            string order = Shipped(owner);
            PrintReportBLL print = new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" });
            DataRow line = Single(print.GetPrintOutboundInfo(order));
            Assert.Equal(new object[] { "Shop", 5m, "Soap" }, new[] { line["C_COMPANY"], line["ORIGINAL_QTY"], line["DESCR"] });
            // The pick list takes a ready-quoted, comma-separated list of order IDs. 'NONE'
            // matches nothing, so one row remains.
            Assert.Equal("SN1", Single(print.GetPrintPickListReportInfo("'" + order + "','NONE'"))["LOT_ATTR01"]);
            Assert.Equal(3m, Single(print.GetPrintBatchPickAdviceReportByOrders(order))["QTY"]);
            Assert.Equal(3m, Single(print.GetPrintCommoditySignoff(order))["SHIPPED_QTY"]);
            // Looking up by a shipping ID list holding only "NONE" finds nothing for the order.
            Assert.Empty(print.GetPringShippingOrderByShippingID(order, new List<string> { "NONE" }).Tables[0].Rows);
            Assert.Equal("LOC1", Single(print.GetPrintOutboundListInfo(order))["LOC"]);
            // The batch outbound list takes an empty first argument and a quoted order list, and
            // it returns the ordered 5.
            Assert.Equal(5m, Single(print.GetPrintBatchOutboundListReport("", "'" + order + "'"))["ORIGINAL_QTY"]);
            // The bill of materials needs 2 of component S1C for each S1.
            TestData.Exec("INSERT INTO wh1.BOM_DETAIL (OWNER_ID, SKU_ID, SEQ_NO, COMPONENT_SKU_ID, QTY) VALUES ('" + owner + "', 'S1', 1, 'S1C', 2)");
            // REQUIRED_QTY = ordered 5 × 2 per unit = 10.
            Assert.Equal(10m, Single(print.GetPrintKittingWorkReportInfo(order))["REQUIRED_QTY"]);
            // The load line points at pick order + "P", which ties load order + "L" to the order
            // and its 3 picked units.
            TestData.Exec("INSERT INTO wh1.LOAD_PICK_DETAIL (LOAD_ID, LINE_ID, PICK_DETAIL_ID) VALUES ('" + order + "L', 1, '" + order + "P')");
            Assert.Equal(new object[] { "Shop", 3m }, new[] { Single(print.GetPrintLoading(order + "L"))["C_COMPANY"], Single(print.GetPrintLoading(order + "L"))["QTY"] });
            TestData.Exec("INSERT INTO wh1.SALES_ORDER (ORDER_ID, OWNER_ID, C_COMPANY) VALUES ('" + order + "', '" + owner + "', 'Shop')");
            TestData.Exec("INSERT INTO wh1.SALES_ORDER_DETAIL (ORDER_ID, LINE_ID, SKU_ID, SKU_DESCR, ORIGINAL_QTY, UNIT_PRICE, EXTENDED_PRICE) VALUES ('" + order + "', 1, 'S1', 'Soap', 5, 2, 10)");
            // EXTENDED_PRICE is read from the sales order line, seeded as 10 = 5 × 2.
            Assert.Equal(10m, Convert.ToDecimal(Single(print.GetPrintSalesOrderInfo(order))["EXTENDED_PRICE"]));

            Assert.Equal(3m, Single(print.GetPrintPickReportInfo(order))["QTY"]);
            Assert.Equal("LOC1", Single(print.GetPrintBatchPickListReportInfo("'" + order + "'"))["LOC"]);
            // The merge pick list is reached by pick ID alone, with null for the first two
            // arguments.
            Assert.Equal(3m, Single(print.GetPrintMergePickListReportInfo(null, null, order + "P"))["QTY"]);
            // The car notice shows the ordered 5 rather than the shipped 3.
            Assert.Equal(5m, Single(print.GetPrintCarNoticeSet(order))["QTY"]);
            TestData.Exec("INSERT INTO wh1.SHIPMENT_CONTAINER (CONTAINER_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, CONTAINER_TYPE, QTY) VALUES ('" + order + "B', '" + order + "', 1, '" + owner + "', 'S1', 'Small', 3)");
            Assert.Equal(new object[] { "Shop", 3m }, new[] { Single(print.GetEncasingNote(order))["C_COMPANY"], Single(print.GetEncasingNote(order))["QTY"] });
            Assert.Equal("Soap", Single(print.GetEncasingDetailNote(order, order + "B"))["DESCR"]);
            string wave = order + "W";
            TestData.Exec("INSERT INTO wh1.WAVE (WAVE_ID, DESCR, STATUS) VALUES ('" + wave + "', 'Morning', 'Shipped'); INSERT INTO wh1.WAVE_DETAIL (WAVE_ID, ORDER_ID, ORDER_LINE_ID) VALUES ('" + wave + "', '" + order + "', 1)");
            Assert.Equal(3m, Single(print.GetPrintBatchPickAdviceReport(wave))["QTY"]);
            // The pick divide report is called with an empty second argument, and it splits the
            // wave back to the order with its 3 units.
            Assert.Equal(new object[] { order, 3m }, new[] { Single(print.GetPrintPickDivideReport(wave, ""))["ORDER_ID"], Single(print.GetPrintPickDivideReport(wave, ""))["QTY"] });
            Assert.Equal(5m, Single(print.GetPrintBatchShippingOrderReport(wave, ""))["ORIGINAL_QTY"]);
            Assert.Equal(new object[] { "Morning", 3m }, new[] { Single(print.GetPrintWaveShipmentReport(wave))["WAVE_DESCR"], Single(print.GetPrintWaveShipmentReport(wave))["SHIPPED_QTY"] });

            PrintReport4AXBLL ax = new PrintReport4AXBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" });
            // PrintReport4AXBLL returns XML text, checked by substring. SHIPPED_QTY is matched on
            // its leading "3" only, so any trailing decimals still pass.
            string xml = ax.GetPrintShippingOrderList(order);
            Assert.Contains("ORDER_ID=\"" + order + "\"", xml);
            Assert.Contains("SHIPPED_QTY=\"3", xml);
            // The handover note must show LINE_COUNT "1" before SHIPPED_QTY "3".
            Assert.Matches("LINE_COUNT=\"1\".*SHIPPED_QTY=\"3", ax.GetPrintHandoverNote(order));
            // The OWNER row is inserted only here. The express delivery print takes SENDER from
            // its COMPANY.
            TestData.Exec("INSERT INTO wh1.OWNER (OWNER_ID, COMPANY, CITY) VALUES ('" + owner + "', 'Maker', 'Lyon')");
            Assert.Contains("SENDER=\"Maker\"", ax.GetPrintExpressDelivery(order));
        }

        /// <summary>
        /// Printing the maintenance sheet of a physical count request also sets the request to
        /// Printed. The review print then lists every tag.
        /// </summary>
        [Fact]
        public void PrintingAPhysicalCountMarksItPrinted()
        {
            string request = TestData.NewID("PR");
            TestData.Exec("INSERT INTO wh1.PHYSICAL_REQUEST (PHYSICAL_REQUEST_ID, STATUS) VALUES ('" + request + "', 'New')");
            // Tag 1 counts 4 against 5 in the system. Tag 2 is an empty location with NULL SKU and
            // NULL count.
            TestData.Exec("INSERT INTO wh1.PHYSICAL_TAG (PHYSICAL_REQUEST_ID, TAG_NO, LOC, SKU_ID, SYS_QTY, COUNT_QTY, STATUS) VALUES ('" + request + "', 1, 'LOC1', 'S1', 5, 4, 'New'), ('" + request + "', 2, 'LOC2', NULL, 0, NULL, 'New')");
            PrintReportBLL print = new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" });
            // With "Y", the maintenance print returns only tag 1, with DIFF_QTY 4 − 5 = −1.
            Assert.Equal(-1m, Single(print.GetPrintPCMaintenance(request, "Y"))["DIFF_QTY"]);
            // After that print, the request row's STATUS reads Printed.
            Assert.Equal("Printed", TestData.Sql("SELECT STATUS FROM wh1.PHYSICAL_REQUEST WHERE PHYSICAL_REQUEST_ID = '" + request + "'").Rows[0][0]);
            // With "N", the review print returns both tags, the empty location included.
            Assert.Equal(2, print.GetPrintPCReview(request, "N").Tables[0].Rows.Count);
        }

        /// <summary>
        /// Checks the receipt detail, ASN status and receipt reports and the receipt, history, QC
        /// and LPN label prints for a two-line receipt.
        /// </summary>
        [Fact]
        public void ReceiptReportsAndPrintedReceipt()
        {
            // The receipt number owner + "R" is the DOC_ID of the IN transaction seeded by Stock,
            // which the history print reads.
            string owner = Stock(), receipt = owner + "R";
            TestData.Exec("INSERT INTO wh1.RECEIPT (RECEIPT_ID, OWNER_ID, VENDOR_ID, RECEIPT_TYPE, RECEIPT_DATE, STATUS) VALUES ('" + receipt + "', '" + owner + "', 'V1', 'Normal', '2024-05-01', 'InReceiving')");
            TestData.Exec("INSERT INTO wh1.RECEIPT_DETAIL (RECEIPT_ID, RECEIPT_LINE_ID, OWNER_ID, SKU_ID, EXPECTED_QTY, RECEIVED_QTY, TO_LOT, STATUS) VALUES "
                + "('" + receipt + "', 1, '" + owner + "', 'S1', 10, 10, '" + owner + "L1', 'ReceivedComplete'), ('" + receipt + "', 2, '" + owner + "', 'S1', 4, 0, NULL, 'New')");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            DataRow received = Single(reports.GetReceiptDetailRptInfo(new ReceiptDetailRptQueryEntity { RECEIPT_ID = "= '" + receipt + "'", LOT_ATTR01 = "= 'SN1'", STARTRECEIVED_DATE = "2024-05-01", ENDRECEIVED_DATE = "2024-05-02", PRODUCE_DATE = "", EXPIRY_DATE = "", IsGetAll = true }));
            Assert.Equal(new object[] { 10m, "Soap" }, new[] { received["QTY"], received["DESCR"] });
            DataTable asn = reports.GetASNStatusRptInfo(new ASNStatusRptQueryEntity { RECEIPT_ID = "= '" + receipt + "'", OWNER_ID = "= '" + owner + "'", IsGetAll = true }).Tables[0];
            // OPEN_QTY is expected − received: 10 − 10 = 0 and 4 − 0 = 4.
            Assert.Equal(new object[] { 0m, 4m }, new[] { asn.Rows[0]["OPEN_QTY"], asn.Rows[1]["OPEN_QTY"] });

            PrintReportBLL print = new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" });
            Assert.Equal(2, print.GetPrintReceiptInfo(receipt).Tables[0].Rows.Count);
            // The receipt history print shows LOC1, the TO_LOC of the IN transaction numbered
            // after this receipt.
            Assert.Equal("LOC1", Single(print.GetPrintReceiptHistoryInfo(receipt))["TO_LOC"]);
            DataTable lines = reports.GetReceiptRptInfo(new ReceiptRptQueryEntity { RECEIPT_ID = "= '" + receipt + "'", VENDOR_ID = "= 'V1'", Descr = "= 'Soap'", StartDateTime = "2024-05-01", IsGetAll = true }).Tables[0];
            // The receipt report lists both lines in line order, received 10 and 0.
            Assert.Equal(new object[] { 10m, 0m }, new[] { lines.Rows[0]["RECEIVED_QTY"], lines.Rows[1]["RECEIVED_QTY"] });
            TestData.Exec("UPDATE wh1.RECEIPT_DETAIL SET QC_REQUIRED = 'Y' WHERE RECEIPT_ID = '" + receipt + "' AND RECEIPT_LINE_ID = 2");
            Assert.Equal(4m, Single(print.GetPrintQCReportInfo(receipt))["EXPECTED_QTY"]);
            // The LPN label print accepts the LPN ID bare or already quoted. Either way it finds
            // owner + "P" from Stock with 7 units of SN1.
            Assert.Equal(new object[] { 7m, "SN1" }, new[] { Single(print.GetPrintLpnLabelInfo(owner + "P"))["QTY"], Single(print.GetPrintLpnLabelInfo("'" + owner + "P'"))["LOT_ATTR01"] });
        }
        #endregion

        #region Billing and customer reports
        /// <summary>
        /// Checks the work class report against a man power row, and the delivery and loading
        /// reports against a delivery order and its bill of lading.
        /// </summary>
        [Fact]
        public void WorkClassAndDeliveryReports()
        {
            // Both the man power and delivery rows are stamped LOCALTIMESTAMP, so a window of the
            // run date as yyyy-MM-dd covers them.
            string id = TestData.NewID("WC"), today = DateTime.Today.ToString("yyyy-MM-dd");
            TestData.Exec("INSERT INTO wh1.WORK_CLASS (WORK_CLASS_ID, DESCR) VALUES ('" + id + "', 'Night')");
            // WORK_CLASS holds the work class ID, which links the man power row to the class
            // description.
            TestData.Exec("INSERT INTO wh1.MAN_POWER_RESOURCE (ORDER_ID, ORDER_TYPE, STORE_MAN, FORKLIFT_DRIVER, WORK_TYPE, WORK_CLASS, IS_HOLIDAY, CREATED_DATE) VALUES ('" + id + "', 'Receipt', 'E1', 'E2', 'Load', '" + id + "', 'N', LOCALTIMESTAMP)");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            DataRow work = Single(reports.GetWorkClassRptDataSet(new WorkClassRptQueryEntity { WORK_CLASS_ID = "= '" + id + "'", DOC_TYPE = "= 'Receipt'", StartDateTime = today, EndDateTime = today, IsGetAll = true }));
            // The report pairs the class description with the forklift driver of the man power
            // row.
            Assert.Equal(new object[] { "Night", "E2" }, new[] { work["WORK_CLASS_DESCR"], work["FORKLIFT_DRIVER"] });

            TestData.Exec("INSERT INTO wh1.DELIVERY_ORDER (DELIVERY_ORDER_ID, EXTERN_ORDER_ID2, OWNER_ID, CUSTOMER_ID, STATUS, CREATED_DATE) VALUES ('" + id + "', '" + id + "X', 'OW1', 'CU1', 'New', LOCALTIMESTAMP)");
            // Of 5 loaded, 4 were accepted and 1 rejected.
            TestData.Exec("INSERT INTO wh1.DELIVERY_ORDER_DETAIL (DELIVERY_ORDER_ID, LINE_ID, SKU_ID, ORIGINAL_QTY, LOADING_QTY, ACCEPT_QTY, REJECTED_QTY) VALUES ('" + id + "', 1, 'S1', 5, 5, 4, 1)");
            TestData.Exec("INSERT INTO wh1.BOL (BOL_ID, PAID, CREATED_DATE) VALUES ('" + id + "B', 'N', LOCALTIMESTAMP)");
            // The BOL line points at the delivery order through DELIVERY_ID, with carrier CA1.
            TestData.Exec("INSERT INTO wh1.BOL_DETAIL (BOL_ID, LINE_ID, OWNER_ID, CARRIER, STATUS, SKU_ID, QTY, DELIVERY_ID) VALUES ('" + id + "B', 1, 'OW1', 'CA1', 'New', 'S1', 5, '" + id + "')");
            DataRow delivered = Single(reports.GetDeliveryOrderRptDataSet(new DeliveryOrderRptQueryEntity { DeliveryOrderID = "= '" + id + "'", CustomerID = "= 'CU1'", BeginDate = today, EndDate = today, IsGetAll = true }));
            Assert.Equal(new object[] { 4m, 1m }, new[] { delivered["ACCEPT_QTY"], delivered["REJECTED_QTY"] });
            // The loading report finds the BOL through the delivery order's EXTERN_ORDER_ID2 and
            // the carrier. It returns the BOL ID, its 5 units and the delivery's customer.
            DataRow loaded = Single(reports.GetLoadingRptDataSet(new LoadingRptQueryEntity { ExternOrderId2 = "= '" + id + "X'", CarrierID = "= 'CA1'", BeginDate = today, IsGetAll = true }));
            Assert.Equal(new object[] { id + "B", 5m, "CU1" }, new[] { loaded["BOL_ID"], loaded["QTY"], loaded["CUSTOMER_ID"] });
        }

        /// <summary>
        /// A charge entered on a document through AccessorialChargesBLL, due from (From) or to (To) the owner.
        /// </summary>
        private static void Charge(string owner, string doc, string docType, string due, decimal amount)
        {
            // Bills the owner once: BillingQty 1 at BillingAmount amount, with RateID holding the
            // amount as text. AccessorialType and ChargeType are both set to the document type.
            new AccessorialChargesBLL(TestData.Pub()).InsertAccessorialCharges(new AccessorialChargesInfo { OrderID = doc, OrderLineID = 1, AccessorialType = docType, ChargeType = docType, OwnerID = owner,
                BillingObject = "Owner", BillingObjectID = owner, DueFromTo = due, RateID = amount.ToString(), BillingQty = 1, BillingAmount = amount, CreatedBy = "tester" });
        }

        /// <summary>
        /// Charges on the same number for each document type and direction feed the profit report.
        /// Each receivable or payment print picks only the charge of its own type and direction.
        /// </summary>
        [Fact]
        public void BillingProfitAndEachDocumentsPrintedBillsOfOneNumber()
        {
            string obj = TestData.NewID("BO"), doc = obj + "D";
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = obj, Type = "1", CreatedBy = "tester" });
            // The receipt, the order and the movement numbered doc (each type counts on its own).
            Charge(obj, doc, "InBound", "From", 100);
            Charge(obj, doc, "InBound", "To", 40);
            Charge(obj, doc, "OutBound", "From", 7);
            Charge(obj, doc, "Movement", "To", 5);
            // The profit report is filtered by billing object, which Charge sets to the owner.
            DataRow profit = Single(new AnalyticsReportBLL(TestData.Pub()).GetBillingProfitRptDataSet(new InvoiceRptQueryEntity { BILLING_OBJECT_ID = "= '" + obj + "'", IsGetAll = true }));
            // PROFIT = (100 + 7) charged From the owner − (40 + 5) paid To it = 107 − 45 = 62.
            Assert.Equal(62m, profit["PROFIT"]);
            PrintReportBLL print = new PrintReportBLL(new PrintReportsInfo { CurrentWH = TestData.WH, UserID = "tester" });
            // Receivable prints take the From charges and payment prints the To charges. The
            // receipt, order and movement prints map to InBound, OutBound and Movement, giving
            // 100, 40, 7 and 5.
            Assert.Equal(new[] { 100m, 40m, 7m, 5m }, new[] { print.GetPrintReceivableBillByReceiptID(doc), print.GetPrintPaymentBillByReceiptID(doc), print.GetPrintReceivableBillByOrderID(doc), print.GetPrintPaymentBillByMovementID(doc) }.Select(d => (decimal)Single(d)["BILLING_AMOUNT"]).ToArray());
            // No To charge exists on the order and no From charge on the movement, so both prints
            // come back empty.
            Assert.Empty(print.GetPrintPaymentBillByOrderID(doc).Tables[0].Rows);
            Assert.Empty(print.GetPrintReceivableBillByMovementID(doc).Tables[0].Rows);
        }

        /// <summary>
        /// Builds a receipt and a movement with man power, one charge, a statement, a part-paid
        /// invoice, an audited contract with rented space, and pallet rows. It then checks the
        /// billing, work and contract reports of the owner.
        /// </summary>
        [Fact]
        public void BillingContractAndWorkReportsOfAnOwner()
        {
            // The employee ID is the owner ID plus "E". The receipt's man power names it as store
            // man, and the EMPLOYEE row gives it a name.
            string owner = TestData.NewID("BO"), doc = owner + "D", man = owner + "E";
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            new CommonMethodBLL(TestData.Pub()).UpdateAuthorizationUserByType("tester", "OWNER", owner);
            // The receipt and the movement numbered doc, each with its man power (types as their BLLs delete them); the charge is the receipt's.
            new ReceiptBLL(TestData.Pub()).InsertReceipt(new ReceiptInfo { ReceiptID = doc, ReceiptType = "Normal", OwnerID = owner, Status = "New", IsActive = "Y", CreatedBy = "tester",
                ManPowerResourceInfo = new ManPowerResourceInfo { OrderType = "ASN", StoreMan = man, WorkType = "Unload", CreatedBy = "tester" } });
            // The movement's man power has no store man, so only the receipt's work is credited to
            // the employee.
            new MovementBLL(TestData.Pub()).Insert(new MovementInfo { MovementID = doc, OwnerID = owner, CreatedBy = "tester", ManPowerResourceInfo = new ManPowerResourceInfo { OrderType = "MV", WorkType = "Move", CreatedBy = "tester" } });
            Charge(owner, doc, "InBound", "From", 70);
            TestData.Exec("INSERT INTO wh1.STATEMENT (STATEMENT_ID, OWNER_ID, STATUS, TOTAL_AMOUNT) VALUES ('" + owner + "S', '" + owner + "', 'New', 70)");
            // The invoice was created 45 days ago, and its one detail line bills 70 of the
            // statement with 20 paid.
            TestData.Exec("INSERT INTO wh1.INVOICE (INVOICE_ID, BILLING_OBJECT, BILLING_OBJECT_ID, DUE_FROM_TO, STATUS, CREATED_DATE) VALUES ('" + owner + "I', 'Owner', '" + owner + "', 'From', 'New', LOCALTIMESTAMP - INTERVAL '45 days')");
            TestData.Exec("INSERT INTO wh1.INVOICE_DETAIL (INVOICE_ID, LINE_ID, STATEMENT_ID, INVOICE_AMOUNT, PAY_AMOUNT) VALUES ('" + owner + "I', 10, '" + owner + "S', 70, 20)");
            TestData.Exec("INSERT INTO wh1.EMPLOYEE (EMPLOYEE_ID, EMPLOYEE_NAME) VALUES ('" + man + "', 'Li')");
            // The contract ends 12 days from the run date and is audited with "Y" right after
            // insert.
            new ContractBLL(TestData.Pub()).Insert(new ContractInfo { ContractID = owner + "K", OwnerID = owner, EndTime = DateTime.Today.AddDays(12), CreatedBy = "tester" });
            new CommonMethodBLL(TestData.Pub()).AuditContractByContractID(new List<string> { owner + "K" }, "Y");
            TestData.Exec("INSERT INTO wh1.RENT_WH_DETAIL (CONTRACT_ID, LINE_ID, ZONE_NO) VALUES ('" + owner + "K', 10, 'Z7')");
            // Two pallet rows on 05-01: 2 pallets and 3 cases, then 1 pallet and 0 cases. CASE is
            // double-quoted because it is an SQL keyword.
            TestData.Exec("INSERT INTO wh1.INV_PALLET (DOC_ID, DOC_TYPE, LINE_ID, EXEC_DATE, OWNER_ID, SKU_ID, PALLET, \"CASE\", BILLING_PALLET, BILLING_CASE) VALUES ('" + doc + "', 'IN', 1, '2024-05-01', '" + owner + "', 'S1', 2, 3, 2, 3), ('" + doc + "', 'IN', 2, '2024-05-01', '" + owner + "', 'S1', 1, 0, 1, 0)");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());

            Assert.Equal(70m, Single(reports.GetStatementRptDataSet(new StatementRptQueryEntity { OwnerID = "= '" + owner + "'", IsGetAll = true }))["TOTAL_AMOUNT"]);
            DataRow invoice = Single(reports.GetInvoiceRptDataSet(new InvoiceRptQueryEntity { INVOICE_ID = "= '" + owner + "I'", STATEMENT_ID = "= '" + owner + "S'", IsGetAll = true }));
            // The invoice report keeps the billed 70 and the paid 20 apart. The aging report below
            // uses 70 − 20 = 50.
            Assert.Equal(new object[] { 70m, 20m }, new[] { invoice["INVOICE_AMOUNT"], invoice["PAY_AMOUNT"] });
            // 50 still open after 45 days: the second band of the default 30,60.
            DataRow age = Single(reports.GetInvoiceRpt2DataSet(new InvoiceRptQueryEntity { BILLING_OBJECT_ID = "= '" + owner + "'", IsGetAll = true }));
            Assert.Equal(new object[] { 0m, 50m, 0m }, new[] { age["AMOUNT1"], age["AMOUNT2"], age["AMOUNT3"] });
            DataRow load = Single(reports.GetBillingLoadDetailRptDataSet(new BillingLoadDetailRptQueryEntity { OWNER_ID = "= '" + owner + "'", IS_PRINTED = "= 'N'", StartDateTime = DateTime.Today.ToString("yyyy-MM-dd"), IsGetAll = true }));
            // The billing load report joins the 70 charge with the receipt's man power: employee
            // name and work type Unload.
            Assert.Equal(new object[] { 70m, "Li", "Unload" }, new[] { load["BILLING_AMOUNT"], load["EMPLOYEE_NAME"], load["WORK_TYPE"] });
            DataRow work = Single(reports.GetEmployeeWorkRptDataSet(new EmployeeWorkRptQueryEntity { EMPLOYEE_ID = "= '" + man + "'", StartDateTime = DateTime.Today.ToString("yyyy-MM-dd"), EndDateTime = DateTime.Today.ToString("yyyy-MM-dd"), IsGetAll = true }));
            // ORDER_COUNT is a long. It is 1 because only the receipt's man power names this
            // employee.
            Assert.Equal(new object[] { "Li", 1L }, new[] { work["EMPLOYEE_NAME"], work["ORDER_COUNT"] });

            DataRow contract = Single(reports.GetContractRptDataSet(new ContractRptQueryEntity { OwnerID = "= '" + owner + "'", IsAudit = "= 'Y'", IsGetAll = true }));
            // REMAINING_DAYS is an int, 12, the days left until the contract's EndTime.
            Assert.Equal(12, contract["REMAINING_DAYS"]);
            Assert.Equal("Z7", Single(reports.GetRentWhDetailRptDataSet(new RentWhDetailRptQueryEntity { OWNER_ID = "= '" + owner + "'", ZONE_NO = "= 'Z7'", IsGetAll = true }))["ZONE_NO"]);
            DataRow pallets = Single(reports.GetDailyInvPalletRptDataSet(new DailyInvPalletRptQueryEntity { OWNER_ID = "= '" + owner + "'", StartDateTime = "2024-05-01", EndDateTime = "2024-05-01", IsGetAll = true }));
            // The daily totals are 2 + 1 = 3 pallets and 3 + 0 = 3 cases.
            Assert.Equal(new object[] { 3m, 3m }, new[] { pallets["PALLET"], pallets["CASE_QTY"] });
        }

        /// <summary>
        /// Sums one user's inventory transactions in the operator work report and reads their entry
        /// in the operation log.
        /// </summary>
        [Fact]
        public void OperatorWorkAndOperationLogOfAUser()
        {
            string user = TestData.NewID("U");
            // The user row lives in the sysadm schema, not wh1.
            TestData.Exec("INSERT INTO sysadm.USER_MST (USER_ID, USER_NAME) VALUES ('" + user + "', 'Wang')");
            // Two MV rows of +4 and −6, created now although dated 2024-05-01.
            TestData.Exec("INSERT INTO wh1.INV_TRANS (TRANS_ID, TRANS_TYPE, TRANS_DATE, OWNER_ID, SKU_ID, QTY, CREATED_BY, CREATED_DATE) VALUES ('" + user + "1', 'MV', '2024-05-01', 'O', 'S1', 4, '" + user + "', LOCALTIMESTAMP), ('" + user + "2', 'MV', '2024-05-01', 'O', 'S1', -6, '" + user + "', LOCALTIMESTAMP)");
            TestData.Exec("INSERT INTO sysadm.OPERATION_LOG (WH_ID, USER_ID, LOG_DATE, OPERATION_DESCR) VALUES ('WH1', '" + user + "', LOCALTIMESTAMP, 'Saved receipt')");
            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // The window is the run date, which matches the rows' CREATED_DATE, not their
            // TRANS_DATE of 2024-05-01.
            DataRow work = Single(reports.GetOperatorWorkRptDataSet(new OperatorWorkRptQueryEntity { Operator_ID = "= '" + user + "'", StartDateTime = today, EndDateTime = today, IsGetAll = true }));
            // TRANS_COUNT is a long, 2. QTY 10 equals 4 + 6, the sizes of both rows, not their
            // signed sum of −2.
            Assert.Equal(new object[] { "Wang", 2L, 10m }, new[] { work["USER_NAME"], work["TRANS_COUNT"], work["QTY"] });
            // WhID is given as a bare "WH1" without an operator, matching the log row.
            Assert.Equal("Saved receipt", Single(reports.GetOperationLogDataSet(new OperationLogQueryEntity { UserID = "= '" + user + "'", WhID = "WH1", IsGetAll = true }))["OPERATION_DESCR"]);
        }

        /// <summary>
        /// After a full cycle through the BLL classes, the serial, performance and in/out reports
        /// tie the outgoing serial to its order through its pick.
        /// </summary>
        [Fact]
        public void SerialLotAndInOutReportsFindTheOrderOfAShipmentThroughItsPick()
        {
            string[] shipped = ShippedByTheBLL();
            string owner = shipped[0], customer = shipped[1], doc = shipped[2];
            CustomizeReportBLL custom = new CustomizeReportBLL(TestData.Pub());
            VELRERASerialNoInOutReportQueryEntity query = new VELRERASerialNoInOutReportQueryEntity { OWNER_ID = "= '" + owner + "'", CUST_ID = "= '" + customer + "'", IsGetAll = true };
            // One row pairs serial SN1 with the order number doc, found through the pick of the
            // shipment.
            DataRow serial = Single(custom.GetVELRERASerialNoInOutReport(query));
            Assert.Equal(new object[] { "SN1", doc }, new[] { serial["SERIAL_NO"], serial["ORDER_ID"] });
            // The flag update takes the incoming and outgoing transaction IDs as two lists, and it
            // returns "2" here, with one ID in each list.
            Assert.Equal("2", custom.UpdateVELRERASerialNoInOutReportFlag(new List<string> { serial["TRANS_ID"].ToString() }, new List<string> { serial["OT_TRANS_ID"].ToString() }));
            serial = Single(custom.GetVELRERASerialNoInOutReport(query));
            // After the update, both the incoming REPORT_FLAG and the outgoing OT_REPORT_FLAG read
            // Y.
            Assert.Equal(new object[] { "Y", "Y" }, new[] { serial["REPORT_FLAG"], serial["OT_REPORT_FLAG"] });
            DataRow performance = Single(custom.GetTELROLIAPerformanceReportByDataSet(new TELROLIAPerformanceReportQueryEntity { RECEIPT_ID = "= '" + doc + "'", LOT_ATTR01 = "= 'SN1'", IsGetAll = true }));
            // The performance report for the receipt returns 10 received and 3 shipped, with UDF10
            // holding the order number, equal to doc.
            Assert.Equal(new object[] { 10m, doc, 3m }, new[] { performance["RECEIVED_QTY"], performance["UDF10"], performance["SHIPPED_QTY"] });

            AnalyticsReportBLL reports = new AnalyticsReportBLL(TestData.Pub());
            // From today, the detail report filtered by customer finds the shipment as OT −3 and
            // names its order.
            DataRow moved = Single(reports.GetInOutInvRptDetailDataSet(new InOutStockRptDetailQueryEntity { OWNER_ID = "= '" + owner + "'", CONSIGNEE_ID = "= '" + customer + "'", STARTDATETIME = DateTime.Today.ToString("yyyy-MM-dd"), IsGetAll = true }));
            Assert.Equal(new object[] { "OT", -3m, doc }, new[] { moved["TRANS_TYPE"], moved["QTY"], moved["ORDER_ID"] });
            // Filtering by order number instead returns the same OT row, now with the consignee
            // and serial SN1 of the lot.
            DataRow byDoc = Single(reports.GetInOutInv2RptDetailDataSet(new InOutStockRptDetailQueryEntity { OWNER_ID = "= '" + owner + "'", ORDER_ID = "= '" + doc + "'", IsGetAll = true }));
            Assert.Equal(new object[] { "OT", customer, "SN1" }, new[] { byDoc["TRANS_TYPE"], byDoc["CONSIGNEE_ID"], byDoc["LOT_ATTR01"] });
        }
        #endregion
    }
}
