/*
 * xUnit tests that drive the warehouse rule BLLs against the wh1 and sysadm tables and check the
 * results both through each BLL's own reads and through raw SQL. Every BLL is built over
 * TestData.Pub(), and every record is keyed by a TestData.NewID value with a prefix for its rule
 * kind. Header tests step through insert, read, query, update, list and delete in that order on
 * one id, and end by counting the detail rows left for it. Detail tests share DetailJob, which
 * walks a single line numbered 1 through the same path. Later tests set up owners, SKUs,
 * customers, user rights and orders through the other BLLs, then run validations and wave
 * templates, and check the alert codes and message text raised on refused input.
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
    /// The rule jobs of warehouse WH1: allocation, preallocation, putaway, rotation, task, opportunity
    /// order, cycle count, validation, wave and order selection rules, each through its BLL.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Empty list passed as the third argument of the detail BLLs' DeleteDetail; the tests only
        /// ever pass it empty.
        /// </summary>
        private static readonly List<string> None = new List<string>();

        /// <summary>
        /// Counts rows of a wh1 table, using the where text exactly as given:
        /// Count("TASK_RULE_DETAIL", "TASK_RULE_ID = 'X'") runs SELECT COUNT(*) FROM
        /// wh1.TASK_RULE_DETAIL WHERE TASK_RULE_ID = 'X', and Convert turns the scalar into an int.
        /// </summary>
        private static int Count(string table, string where)
        {
            return Convert.ToInt32(TestData.Sql("SELECT COUNT(*) FROM wh1." + table + " WHERE " + where).Rows[0][0]);
        }

        /// <summary>
        /// Turns an id into the condition form the query entities take. Eq("AR1") gives "= 'AR1'",
        /// which sits beside other fragments such as "LIKE 'FIFO%'" or "&gt; 2".
        /// </summary>
        private static string Eq(string id)
        {
            return "= '" + id + "'";
        }

        /// <summary>
        /// Builds the List&lt;string&gt; that the Delete and DeleteDetail methods take, e.g. L(id)
        /// for one rule id or L("1") for one line number.
        /// </summary>
        private static List<string> L(params string[] values)
        {
            return new List<string>(values);
        }

        #region Header jobs: insert with lines, read back, query, update, delete

        [Fact]
        public void AllocateRuleIsKeptWithItsLines()
        {
            // Each test builds its BLL over TestData.Pub() and keys its records by a
            // TestData.NewID value with a prefix for the rule kind.
            AllocateRuleBLL bll = new AllocateRuleBLL(TestData.Pub());
            string id = TestData.NewID("AR");
            // Both lines carry the header id, with LineIDs 1 and 2; the same object is reused at
            // the end of the test to try a clashing insert.
            AllocateRuleInfo rule = new AllocateRuleInfo { AllocateRuleID = id, Descr = "FIFO by pallet", IsActive = "Y", CreatedBy = "tester",
                AllocateRuleDetailInfo = new List<AllocateRuleDetailInfo> {
                    new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 1, AllocateStrategy = "PALLET", UomID = "PL", IsActive = "Y" },
                    new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 2, AllocateStrategy = "CASE", UomID = "CS", IsActive = "Y" } } };
            // Insert answers with the header id.
            Assert.Equal(id, bll.Insert(rule));

            AllocateRuleInfo read = (AllocateRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("FIFO by pallet", read.Descr);
            Assert.Equal(new[] { "PALLET", "CASE" }, read.AllocateRuleDetailInfo.ConvertAll(d => d.AllocateStrategy).ToArray());
            // All three conditions (id, Descr prefix and active flag) must hold for the one row;
            // IsGetAll is set on every query entity in these tests.
            Assert.Single(bll.GetInfoByQueryEntity(new AllocateRuleQueryEntity { AllocateRuleID = Eq(id), Descr = "LIKE 'FIFO%'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            // The update is made on the object read back, so it carries the stored lines along
            // with the new Descr.
            read.Descr = "LIFO";
            Assert.Equal(id, bll.Update(read));
            Assert.Equal("LIFO", ((AllocateRuleInfo)bll.GetInfoByID(id)).Descr);
            // GetAllInfo lists rules by column name, and the row with this id must be among them.
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["ALLOCATE_RULE_ID"] == id);

            // Delete takes a list of ids and answers with the id it removed.
            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            // Deleting the header must also remove its lines from ALLOCATE_RULE_DETAIL.
            Assert.Equal(0, Count("ALLOCATE_RULE_DETAIL", "ALLOCATE_RULE_ID = '" + id + "'"));

            rule.AllocateRuleDetailInfo[1].LineID = 1;
            // The insert must throw an alert whose message starts with F2440_002, the code
            // expected for a repeated line inside a rule.
            Assert.StartsWith("F2440_002", Assert.ThrowsAny<Exception>(() => bll.Insert(rule)).Message);
            // Nothing of the rule is left after the refused insert, header included.
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void PreallocateRuleIsKeptWithItsLines()
        {
            PreallocateRuleBLL bll = new PreallocateRuleBLL(TestData.Pub());
            string id = TestData.NewID("PR");
            // A single FEFO line under the new rule; the header sets no Descr or IsActive.
            Assert.Equal(id, bll.Insert(new PreallocateRuleInfo { PreallocateRuleID = id, CreatedBy = "tester",
                PreallocateRuleDetailInfos = new List<PreallocateRuleDetailInfo> {
                    new PreallocateRuleDetailInfo { PreallocateRuleID = id, LineID = 1, PreallocateStrategy = "FEFO", UomID = "EA", Descr = "each", IsActive = "Y" } } }));

            PreallocateRuleInfo read = (PreallocateRuleInfo)bll.GetInfoByID(id);
            // On this entity the lines are held in PreallocateRuleDetailInfos, in the plural.
            Assert.Equal("FEFO", read.PreallocateRuleDetailInfos[0].PreallocateStrategy);
            Assert.Single(bll.GetInfoByQueryEntity(new PreallocateRuleQueryEntity { PreallocateRuleID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            // An update of an unchanged object must still answer with the id.
            Assert.Equal(id, bll.Update(read));
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["PREALLOCATE_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            // The lines go with the header when it is deleted.
            Assert.Equal(0, Count("PREALLOCATE_RULE_DETAIL", "PREALLOCATE_RULE_ID = '" + id + "'"));
        }

        [Fact]
        public void PutawayRuleIsKeptWithItsLines()
        {
            PutawayRuleBLL bll = new PutawayRuleBLL(TestData.Pub());
            string id = TestData.NewID("PA");
            // One line pointing at zone A and location A-01.
            Assert.Equal(id, bll.Insert(new PutawayRuleInfo { PutawayRuleID = id, Descr = "to zone A", IsActive = "Y", CreatedBy = "tester",
                PutawayRuleDetailInfo = new List<PutawayRuleDetailInfo> {
                    new PutawayRuleDetailInfo { PutawayRuleID = id, LineID = 1, PaStrategy = "EMPTY_LOC", Zone = "A", ToLoc = "A-01", IsActive = "Y" } } }));

            PutawayRuleInfo read = (PutawayRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("to zone A", read.Descr);
            // ToLoc is read back on the line exactly as written.
            Assert.Equal("A-01", read.PutawayRuleDetailInfo[0].ToLoc);
            // A Descr prefix condition is checked along with the id.
            Assert.Single(bll.GetInfoByQueryEntity(new PutawayRuleQueryEntity { PutawayRuleID = Eq(id), Descr = "LIKE 'to%'", IsGetAll = true }).Tables[0].Rows);

            read.Descr = "to zone B";
            Assert.Equal(id, bll.Update(read));
            // A fresh read must show the changed Descr.
            Assert.Equal("to zone B", ((PutawayRuleInfo)bll.GetInfoByID(id)).Descr);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["PUTAWAY_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Equal(0, Count("PUTAWAY_RULE_DETAIL", "PUTAWAY_RULE_ID = '" + id + "'"));
        }

        [Fact]
        public void RotationRuleIsKeptWithItsLines()
        {
            RotationRuleBLL bll = new RotationRuleBLL(TestData.Pub());
            string id = TestData.NewID("RR");
            // The two lines name different lot attributes, because a rotation rule refuses a
            // repeated attribute (see DuplicateLinesAreRefused).
            Assert.Equal(id, bll.Insert(new RotationRuleInfo { RotationRuleID = id, Descr = "expiry first", IsActive = "Y", CreatedBy = "tester",
                RotationRuleDetailInfo = new List<RotationRuleDetailInfo> {
                    new RotationRuleDetailInfo { RotationRuleID = id, LineID = 1, LotAttributes = "EXPIRY_DATE", Rotation = "ASC", IsActive = "Y" },
                    new RotationRuleDetailInfo { RotationRuleID = id, LineID = 2, LotAttributes = "RECEIPT_DATE", Rotation = "ASC", IsActive = "Y" } } }));

            RotationRuleInfo read = (RotationRuleInfo)bll.GetInfoByID(id);
            // The lot attributes come back in line order.
            Assert.Equal(new[] { "EXPIRY_DATE", "RECEIPT_DATE" }, read.RotationRuleDetailInfo.ConvertAll(d => d.LotAttributes).ToArray());
            Assert.Single(bll.GetInfoByQueryEntity(new RotationRuleQueryEntity { RotationRuleID = Eq(id), IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            read.Descr = "receipt first";
            Assert.Equal(id, bll.Update(read));
            Assert.Equal("receipt first", ((RotationRuleInfo)bll.GetInfoByID(id)).Descr);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["ROTATION_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Equal(0, Count("ROTATION_RULE_DETAIL", "ROTATION_RULE_ID = '" + id + "'"));
        }

        [Fact]
        public void TaskRuleIsKeptWithItsLines()
        {
            TaskRuleBLL bll = new TaskRuleBLL(TestData.Pub());
            string id = TestData.NewID("TR");
            // One pick line; the header sets no IsActive.
            Assert.Equal(id, bll.Insert(new TaskRuleInfo { TaskRuleID = id, Descr = "Picks", CreatedBy = "tester",
                TaskRuleDetailInfo = new List<TaskRuleDetailInfo> {
                    new TaskRuleDetailInfo { TaskRuleID = id, LineID = 1, TaskStrategy = "NEAREST", TaskType = "PK", IsActive = "Y" } } }));

            TaskRuleInfo read = (TaskRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("PK", read.TaskRuleDetailInfo[0].TaskType);
            // Here Descr is matched exactly with "= 'Picks'", not by a prefix.
            Assert.Single(bll.GetInfoByQueryEntity(new TaskRuleQueryEntity { TaskRuleID = Eq(id), Descr = "= 'Picks'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Update(read));
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["TASK_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Equal(0, Count("TASK_RULE_DETAIL", "TASK_RULE_ID = '" + id + "'"));
        }

        [Fact]
        public void OppOrderRuleIsKeptWithItsLines()
        {
            OppOrderRuleBLL bll = new OppOrderRuleBLL(TestData.Pub());
            string id = TestData.NewID("OR");
            // A line with only its key fields set.
            Assert.Equal(id, bll.Insert(new OppOrderRuleInfo { OppOrderRuleID = id, CreatedBy = "tester",
                OppOrderRuleDetailInfos = new List<OppOrderRuleDetailInfo> { new OppOrderRuleDetailInfo { OppOrderRuleID = id, LineID = 1 } } }));

            // This BLL's GetInfoByID is typed, so no cast is needed.
            OppOrderRuleInfo read = bll.GetInfoByID(id);
            Assert.Single(read.OppOrderRuleDetailInfos);
            Assert.Single(bll.GetInfoByQueryEntity(new OppOrderRuleQueryEntity { OppOrderRuleID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Update(read));
            // The test never sets UpdatedBy, yet it must read back as "tester" after the update.
            Assert.Equal("tester", bll.GetInfoByID(id).UpdatedBy);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["OPP_ORDER_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Equal(0, Count("OPP_ORDER_RULE_DETAIL", "OPP_ORDER_RULE_ID = '" + id + "'"));
        }

        #endregion

        #region Detail jobs: a line inserted, read, updated, queried, listed and deleted on its own

        /// <summary>
        /// The detail job's whole path for one line; change alters the line read back before the
        /// update, and the stored value of column is then expected to be changed. A null query stands
        /// for a BLL that neither queries nor lists its lines (RotationRuleDetailBLL).
        /// </summary>
        private static void DetailJob(IBaseInfoDetail bll, string id, string inserted, object line, Action<object> change, object query, string table, string key, string column, string changed)
        {
            // inserted is what InsertDetail is expected to return: "1" for most detail BLLs, and
            // the rule id for PreAllocateRuleDetailBLL.
            Assert.Equal(inserted, bll.InsertDetail(line));
            // Lines are looked up by rule id and line number as text; the third argument is passed
            // as null here.
            object read = bll.GetDetailInfoByID(id, "1", null);
            Assert.NotNull(read);
            // The change is applied to the object read back, so the update carries the stored
            // values plus one edit.
            change(read);
            // Only a non-empty result is checked from UpdateDetail.
            Assert.NotEqual("", bll.UpdateDetail(read));
            // The same condition serves the value check and the final count, e.g. "TASK_RULE_ID =
            // 'TR…' AND LINE_ID = 1".
            string where = key + " = '" + id + "' AND LINE_ID = 1";
            // Reads the column straight from the table, to prove that the update reached the
            // database and not just the object.
            Assert.Equal(changed, TestData.Sql("SELECT " + column + " FROM wh1." + table + " WHERE " + where).Rows[0][0]);
            // RotationRuleDetailBLL is passed with a null query, so its query and list calls are
            // skipped.
            if (query != null)
            {
                // Callers filter on the changed value where they can (UomID "= 'CS'", Zone "=
                // 'B'"), so in those cases the row is only found after the update.
                Assert.Single(bll.GetDetaiInfolByQueryEntity(query).Tables[0].Rows);
                // The list by rule id must hold exactly the one line.
                Assert.Single(bll.GetDetailInfoListByID(id, null));
            }
            // key doubles as the column name in the listing's rows.
            Assert.Contains(bll.GetAllDetailInfo().Tables[0].Rows.Cast(), r => (string)r[key] == id);
            // DeleteDetail takes parallel lists of rule ids and line numbers plus the empty None
            // list, and its result must begin with the rule id.
            Assert.StartsWith(id, bll.DeleteDetail(L(id), L("1"), None));
            // The line must be gone from the table.
            Assert.Equal(0, Count(table, where));
        }

        [Fact]
        public void AllocateRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("AR");
            // AllocateRuleDetailBLL answers InsertDetail with the line number "1", and the change
            // switches the strategy from PALLET to CASE.
            DetailJob(new AllocateRuleDetailBLL(TestData.Pub()), id, "1",
                new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 1, AllocateStrategy = "PALLET", UomID = "PL", IsActive = "Y", CreatedBy = "tester" },
                d => ((AllocateRuleDetailInfo)d).AllocateStrategy = "CASE", new AllocateRuleDetailQueryEntity { AllocateRuleID = Eq(id), IsGetAll = true },
                "ALLOCATE_RULE_DETAIL", "ALLOCATE_RULE_ID", "ALLOCATE_STRATEGY", "CASE");
        }

        [Fact]
        public void PreallocateRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("PR");
            // PreAllocateRuleDetailBLL answers with the rule id instead, and the query only
            // matches once UomID has become CS.
            DetailJob(new PreAllocateRuleDetailBLL(TestData.Pub()), id, id,
                new PreallocateRuleDetailInfo { PreallocateRuleID = id, LineID = 1, PreallocateStrategy = "FEFO", UomID = "EA", IsActive = "Y", CreatedBy = "tester" },
                d => ((PreallocateRuleDetailInfo)d).UomID = "CS", new PreallocateRuleDetailQueryEntity { PreallocateRuleID = Eq(id), UomID = "= 'CS'", IsGetAll = true },
                "PREALLOCATE_RULE_DETAIL", "PREALLOCATE_RULE_ID", "UOM_ID", "CS");
        }

        [Fact]
        public void PutawayRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("PA");
            // Zone moves from A to B, and the query looks for B.
            DetailJob(new PutawayRuleDetailBLL(TestData.Pub()), id, "1",
                new PutawayRuleDetailInfo { PutawayRuleID = id, LineID = 1, PaStrategy = "EMPTY_LOC", Zone = "A", IsActive = "Y", CreatedBy = "tester" },
                d => ((PutawayRuleDetailInfo)d).Zone = "B", new PutawayRuleDetailQueryEntity { PutawayRuleID = Eq(id), Zone = "= 'B'", IsGetAll = true },
                "PUTAWAY_RULE_DETAIL", "PUTAWAY_RULE_ID", "ZONE", "B");
        }

        [Fact]
        public void RotationRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("RR");
            // A null query makes DetailJob skip the query and list steps for rotation lines.
            DetailJob(new RotationRuleDetailBLL(TestData.Pub()), id, "1",
                new RotationRuleDetailInfo { RotationRuleID = id, LineID = 1, LotAttributes = "EXPIRY_DATE", Rotation = "ASC", IsActive = "Y", CreatedBy = "tester" },
                d => ((RotationRuleDetailInfo)d).Rotation = "DESC", null, "ROTATION_RULE_DETAIL", "ROTATION_RULE_ID", "ROTATION", "DESC");
        }

        [Fact]
        public void TaskRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("TR");
            // TaskType changes from PK to PA, and the query matches the line by its number.
            DetailJob(new TaskRuleDetailBLL(TestData.Pub()), id, "1",
                new TaskRuleDetailInfo { TaskRuleID = id, LineID = 1, TaskStrategy = "NEAREST", TaskType = "PK", IsActive = "Y", CreatedBy = "tester" },
                d => ((TaskRuleDetailInfo)d).TaskType = "PA", new TaskRuleDetailQueryEntity { TaskRuleID = Eq(id), LineID = "= 1", IsGetAll = true },
                "TASK_RULE_DETAIL", "TASK_RULE_ID", "TASK_TYPE", "PA");
        }

        [Fact]
        public void OppOrderRuleLineIsKeptOnItsOwn()
        {
            // This detail BLL's methods take no trailing null or None arguments, so it runs its
            // own path instead of DetailJob.
            OppOrderRuleDetailBLL bll = new OppOrderRuleDetailBLL(TestData.Pub());
            string id = TestData.NewID("OR");
            // InsertDetail answers with the rule id, not the line number.
            Assert.Equal(id, bll.InsertDetail(new OppOrderRuleDetailInfo { OppOrderRuleID = id, LineID = 1, OppOrderStrategy = "ALL", CreatedBy = "tester" }));
            // GetDetailInfoByID takes only the id and the line number here, and is typed.
            OppOrderRuleDetailInfo read = bll.GetDetailInfoByID(id, "1");
            Assert.Equal("tester", read.CreatedBy);
            // UpdateDetail answers with the rule id as well.
            Assert.Equal(id, bll.UpdateDetail(read));
            Assert.Single(bll.GetDetaiInfolByQueryEntity(new OppOrderRuleDetailQueryEntity { OppOrderRuleID = Eq(id), LineID = "= 1", OppOrderStrategy = "= 'ALL'", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(bll.GetDetailInfoListByID(id));
            Assert.Contains(bll.GetAllDetailInfo().Tables[0].Rows.Cast(), r => (string)r["OPP_ORDER_RULE_ID"] == id);
            // DeleteDetail takes just the two lists.
            Assert.Equal(id, bll.DeleteDetail(L(id), L("1")));
            // Once deleted, the line lookup gives null.
            Assert.Null(bll.GetDetailInfoByID(id, "1"));
        }

        #endregion

        #region Count, validation, wave and order selection jobs

        [Fact]
        public void CycleCountRuleIsKept()
        {
            CycleCountRuleBLL bll = new CycleCountRuleBLL(TestData.Pub());
            string id = TestData.NewID("CC");
            // The rule's id field is CcAdjRuleID; the query below filters on NegAdjLot.
            Assert.Equal(id, bll.Insert(new CycleCountRuleInfo { CcAdjRuleID = id, Descr = "new lot on gain", PosAdjLot = "NEW", NegAdjLot = "OLDEST", QtyGtrZero = "Y", IsActive = "Y", CreatedBy = "tester" }));

            CycleCountRuleInfo read = (CycleCountRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("NEW", read.PosAdjLot);
            Assert.Single(bll.GetInfoByQueryEntity(new CycleCountRuleQueryEntity { CcAdjRuleID = Eq(id), NegAdjLot = "= 'OLDEST'", IsGetAll = true }).Tables[0].Rows);
            // PosAdjLot goes from NEW to SAME and must read back changed.
            read.PosAdjLot = "SAME";
            Assert.Equal(id, bll.Update(read));
            Assert.Equal("SAME", ((CycleCountRuleInfo)bll.GetInfoByID(id)).PosAdjLot);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["CC_ADJ_RULE_ID"] == id);
            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void CycleCountClassIsKept()
        {
            CycleCountClassBLL bll = new CycleCountClassBLL(TestData.Pub());
            string id = TestData.NewID("CL");
            // No CreatedBy is set here, unlike the other inserts; PosQtyVariance is a decimal and
            // CycleDays an integer.
            Assert.Equal(id, bll.Insert(new CycleCountClassInfo { ClassID = id, PosQtyVariance = 2.5m, CycleDays = 7 }));

            CycleCountClassInfo read = (CycleCountClassInfo)bll.GetInfoByID(id);
            Assert.Equal(2.5m, read.PosQtyVariance);
            // CreatedBy must still read back as "tester".
            Assert.Equal("tester", read.CreatedBy);
            // Numeric fields take comparison fragments: "> 2" matches 2.5, and "= 7" matches
            // CycleDays.
            Assert.Single(bll.GetInfoByQueryEntity(new CycleCountClassQueryEntity { ClassID = Eq(id), PosQtyVariance = "> 2", CycleDays = "= 7", IsGetAll = true }).Tables[0].Rows);
            read.PosQtyVariance = 5m;
            Assert.Equal(id, bll.Update(read));
            Assert.Equal(5m, ((CycleCountClassInfo)bll.GetInfoByID(id)).PosQtyVariance);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["CLASS_ID"] == id);
            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void ReceiptValidationIsKept()
        {
            ReceiptValidationBLL bll = new ReceiptValidationBLL(TestData.Pub());
            string id = TestData.NewID("RV");
            // OveragePercent is a decimal, starting at 10.
            Assert.Equal(id, bll.Insert(new ReceiptValidationInfo { ReceiptValidationID = id, IsQtyValidation = "Y", OveragePercent = 10m, ReceiptWithoutLpn = "N", IsActive = "Y", CreatedBy = "tester" }));

            ReceiptValidationInfo read = (ReceiptValidationInfo)bll.GetInfoByID(id);
            Assert.Equal(10m, read.OveragePercent);
            Assert.Single(bll.GetInfoByQueryEntity(new ReceiptValidationQueryEntity { ReceiptValidationID = Eq(id), IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);
            // Raised to 15, then read back through a fresh GetInfoByID.
            read.OveragePercent = 15m;
            Assert.Equal(id, bll.Update(read));
            Assert.Equal(15m, ((ReceiptValidationInfo)bll.GetInfoByID(id)).OveragePercent);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["RECEIPT_VALIDATION_ID"] == id);
            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
        }

        /// <summary>
        /// An owner and a customer that the tester may use and a SKU of the owner, each through its BLL.
        /// </summary>
        private static string[] OwnerSkuCustomer()
        {
            // Seven fresh ids; only owner, SKU and customer are returned, and the rest exist so
            // the SKU has a location, pack and lot template to name.
            string owner = TestData.NewID("O"), customer = TestData.NewID("CU"), zone = TestData.NewID("Z"), loc = TestData.NewID("L"), pack = TestData.NewID("PK"), lot = TestData.NewID("LOT"), sku = TestData.NewID("SKU");
            // The owner is written as a trade partner of Type "1".
            new TradePartnerBLL(TestData.Pub()).Insert(new TradePartnerInfo { OwnerID = owner, Type = "1", CreatedBy = "tester" });
            new CustomerBLL(TestData.Pub()).Insert(new CustomerInfo { CustomerID = customer, CreatedBy = "tester" });
            // Two inserts in one call give the user tester rights on the new owner and customer;
            // OutboundValidationNeedsKnownMasterDataAndRights later removes the customer right to
            // see the refusal.
            TestData.Exec("INSERT INTO sysadm.USER_OWNER (USER_ID, OWNER_ID) VALUES ('tester', '" + owner + "'); INSERT INTO sysadm.USER_CUSTOMER (USER_ID, CUSTOMER_ID) VALUES ('tester', '" + customer + "')");
            // The zone goes in before the location that names it, and the location, pack and lot
            // template go in before the SKU that names them.
            new ZoneBLL(TestData.Pub()).Insert(new ZoneInfo { ZoneID = zone, CreatedBy = "tester" });
            new LocationBLL(TestData.Pub()).Insert(new LocationInfo { Loc = loc, ZoneID = zone, CreatedBy = "tester" });
            new PackBLL(TestData.Pub()).Insert(new PackInfo { PackID = pack, PackUom1 = "EA", Qty = 1, CreatedBy = "tester" });
            new LotTemplateBLL(TestData.Pub()).Insert(new LotTemplateInfo { LotTemplateID = lot, CreatedBy = "tester" });
            // The SKU is added through InsertDetail, with its owner, putaway location, pack and
            // lot template.
            new SkuBLL(TestData.Pub()).InsertDetail(new SkuInfo { OwnerID = owner, SkuID = sku, PutawayLoc = loc, PackID = pack, LotTemplateID = lot, IsActive = "Y", CreatedBy = "tester" });
            // The array order is owner, SKU, customer, which callers read as data[0], data[1] and
            // data[2].
            return new[] { owner, sku, customer };
        }

        [Fact]
        public void OutboundValidationIsKeptWithItsLines()
        {
            OutboundValidationBLL bll = new OutboundValidationBLL(TestData.Pub());
            // The header and its lines go through two BLLs on the same validation id.
            OutboundValidationDetailBLL lines = new OutboundValidationDetailBLL(TestData.Pub());
            string[] data = OwnerSkuCustomer();
            string id = TestData.NewID("OV");
            // The header names the owner, SKU and customer made by OwnerSkuCustomer.
            Assert.Equal(id, bll.Insert(new OutboundValidationInfo { ValidationID = id, Descr = "shelf life", OwnerID = data[0], SkuID = data[1], ConsigneeID = data[2], MinimumShelfLife = 20, IsActive = "Y", CreatedBy = "tester" }));
            OutboundValidationInfo header = (OutboundValidationInfo)bll.GetInfoByID(id);
            // MinimumShelfLife is raised from 20 to 30 before any line exists.
            header.MinimumShelfLife = 30;
            Assert.Equal(id, bll.Update(header));
            // Line inserts answer with their SeqNo as text.
            Assert.Equal("1", lines.InsertDetail(new OutboundValidationDetailInfo { ValidationID = id, SeqNo = 1 }));
            Assert.Equal("2", lines.InsertDetail(new OutboundValidationDetailInfo { ValidationID = id, SeqNo = 2 }));

            OutboundValidationInfo read = (OutboundValidationInfo)bll.GetInfoByID(id);
            // The consignee and UpdatedBy are checked as one string: the customer id, a bar, then
            // tester.
            Assert.Equal(data[2] + "|tester", read.ConsigneeID + "|" + read.UpdatedBy);
            Assert.Equal(30, read.MinimumShelfLife);
            // The header read brings both lines back in SeqNo order.
            Assert.Equal(new[] { 1, 2 }, read.OutboundValidationDetailInfos.ConvertAll(d => d.SeqNo).ToArray());
            Assert.Single(bll.GetInfoByQueryEntity(new OutboundValidationQueryEntity { ValidationID = Eq(id), Descr = "LIKE 'shelf%'", IsGetAll = true }).Tables[0].Rows);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["VALIDATION_ID"] == id);

            // The line BLL uses the same GetDetailInfoByID(id, line, null) form as DetailJob's.
            OutboundValidationDetailInfo line = (OutboundValidationDetailInfo)lines.GetDetailInfoByID(id, "2", null);
            // UpdateDetail answers with the id, " , " and the SeqNo, while DeleteDetail below
            // joins them with "," alone.
            Assert.Equal(id + " , 2", lines.UpdateDetail(line));
            Assert.Equal("tester", ((OutboundValidationDetailInfo)lines.GetDetailInfoByID(id, "2", null)).UpdatedBy);
            Assert.Equal(2, lines.GetDetailInfoListByID(id, null).Count);
            Assert.Contains(lines.GetAllDetailInfo().Tables[0].Rows.Cast(), r => (string)r["VALIDATION_ID"] == id);
            Assert.Equal(id + ",1", lines.DeleteDetail(L(id), L("1"), None));
            Assert.Equal(1, Count("OUTBOUND_VALIDATION_DETAIL", "VALIDATION_ID = '" + id + "'"));

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            // Deleting the header removes the remaining line.
            Assert.Equal(0, Count("OUTBOUND_VALIDATION_DETAIL", "VALIDATION_ID = '" + id + "'"));
        }

        [Fact]
        public void WaveTemplateIsKept()
        {
            WaveTemplateBLL bll = new WaveTemplateBLL(TestData.Pub());
            string id = TestData.NewID("WT");
            // The template methods carry their own names (InsertWaveTemplate, GetWaveTemplateByID
            // and so on); OwnerIncludes is text, stored here with its quotes.
            Assert.Equal(id, bll.InsertWaveTemplate(new WaveTemplateInfo { WaveTemplateID = id, MaxOrders = 20, MinQty = 1.5m, OwnerIncludes = "'OWN1'", SingleItemWave = "Y", IsActive = "Y", CreatedBy = "tester" }));

            WaveTemplateInfo read = bll.GetWaveTemplateByID(id);
            Assert.Equal(20, read.MaxOrders);
            // The quotes around OWN1 are kept as written.
            Assert.Equal("'OWN1'", read.OwnerIncludes);
            Assert.Single(bll.GetWaveTemplateByQueryList(new WaveTemplateQueryEntity { WaveTemplateID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            // MaxOrders goes from 20 to 40 and must read back changed.
            read.MaxOrders = 40;
            Assert.Equal(id, bll.UpdateWaveTemplate(read));
            Assert.Equal(40, bll.GetWaveTemplateByID(id).MaxOrders);
            Assert.Contains(bll.GetAllWaveTemplateInfo().Tables[0].Rows.Cast(), r => (string)r["WAVE_TEMPLATE_ID"] == id);
            // DeleteWaveTemplate takes a list of ids and answers with the id.
            Assert.Equal(id, bll.DeleteWaveTemplate(L(id)));
            Assert.Null(bll.GetWaveTemplateByID(id));
        }

        /// <summary>
        /// A new order of the owner for a new customer with a line of each quantity, entered through OrdersBLL.
        /// </summary>
        private static string NewOrder(string owner, params int[] qtys)
        {
            // Each order gets its own new customer, so two calls give two different consignees.
            string customer = TestData.NewID("CU");
            new CustomerBLL(TestData.Pub()).Insert(new CustomerInfo { CustomerID = customer, CreatedBy = "tester" });
            // Gives the user tester the right to the customer through the BLL, rather than through
            // raw SQL as OwnerSkuCustomer does.
            new CommonMethodBLL(TestData.Pub()).UpdateAuthorizationUserByType("tester", "CUSTOMER", customer);
            // The header starts as a New standard order, not a copy, with an empty line list to
            // fill.
            OrdersInfo order = new OrdersInfo { OwnerID = owner, ConsigneeID = customer, Type = "Standard", Status = "New", IsCopy = "N", CreatedBy = "tester", OrderDetailInfos = new List<OrderDetailInfo>() };
            for (int i = 0; i < qtys.Length; i++)
            {
                order.OrderDetailInfos.Add(new OrderDetailInfo { LineID = i + 1, OwnerID = owner, SkuID = "SKU" + i, Status = "New", OriginalQty = qtys[i], Cube = 1 });
            }
            // The value InsertOrders returns is used as the order id in the WAVE_DETAIL and
            // ORDER_DETAIL queries.
            return new OrdersBLL(TestData.Pub()).InsertOrders(order);
        }

        [Fact]
        public void WaveTemplateMakesAWaveOfTheOrdersItSelects()
        {
            WaveTemplateBLL bll = new WaveTemplateBLL(TestData.Pub());
            string owner = OwnerSkuCustomer()[0], id = TestData.NewID("WT");
            // single has one line of quantity 5; multi has two lines.
            string single = NewOrder(owner, 5), multi = NewOrder(owner, 1, 2);
            // With SingleItemWave "Y" and Manual run mode, the test expects only one-line orders
            // to be chosen.
            bll.InsertWaveTemplate(new WaveTemplateInfo { WaveTemplateID = id, OwnerIncludes = owner, SingleItemWave = "Y", RunMode = "Manual", IsActive = "Y", CreatedBy = "tester" });
            // The preview lists order/line pairs, and must hold just the one line of single.
            Assert.Equal(single + "/1", string.Join(",", bll.PreviewWaveByWaveTemplate(id).ConvertAll(d => d.OrderID + "/" + d.LineID)));

            // The result ends each wave id with ';', which TrimEnd strips; with one wave, that
            // leaves the bare id.
            string wave = bll.CreatedWaveByWaveTemplate(id).TrimEnd(';');
            // The wave holds exactly what the preview showed.
            Assert.Equal(single + "/1", string.Join(",", TestData.Sql("SELECT ORDER_ID, ORDER_LINE_ID FROM wh1.WAVE_DETAIL WHERE WAVE_ID = '" + wave + "'").Rows.Cast().ConvertAll(r => r[0] + "/" + r[1])));
            // A new wave starts in status New.
            Assert.Equal("New", new WaveBLL(TestData.Pub()).GetWaveByID(wave).Status);
            // The chosen order's line is flagged BATCH_FLAG = 'Y'.
            Assert.Equal("Y", TestData.Sql("SELECT BATCH_FLAG FROM wh1.ORDER_DETAIL WHERE ORDER_ID = '" + single + "'").Rows[0][0]);
            // After the run, the same template previews nothing, so a flagged order is not chosen
            // again.
            Assert.Empty(bll.PreviewWaveByWaveTemplate(id));
            // The two-line order never enters a wave.
            Assert.Equal(0, Count("WAVE_DETAIL", "ORDER_ID = '" + multi + "'"));
            string few = TestData.NewID("WT");
            // A second template for the same owner, asking for at least two orders and with no
            // single-item limit.
            bll.InsertWaveTemplate(new WaveTemplateInfo { WaveTemplateID = few, OwnerIncludes = owner, MinOrders = 2, RunMode = "Manual", IsActive = "Y", CreatedBy = "tester" });
            // The preview of this template must throw, and the test checks only part of the
            // message text.
            Assert.Contains("最小订单", Assert.ThrowsAny<Exception>(() => bll.PreviewWaveByWaveTemplate(few)).Message);
        }

        [Fact]
        public void WaveFlowIsKeptWithItsLines()
        {
            WaveFlowBLL bll = new WaveFlowBLL(TestData.Pub());
            string id = TestData.NewID("WF");
            // No CreatedBy is set, and the lines have no WaveFlowID; the checks below expect
            // CreatedBy to read back as tester and the lines to come back under the header id.
            Assert.Equal(id, bll.InsertWaveFlowInfo(new WaveFlowInfo { WaveFlowID = id,
                WaveFlowDetailInfos = new List<WaveFlowDetailInfo> { new WaveFlowDetailInfo { LineID = 1 }, new WaveFlowDetailInfo { LineID = 2 } } }));

            WaveFlowInfo read = bll.GetWaveFlowInfoByID(id);
            Assert.Equal("tester", read.CreatedBy);
            Assert.Equal(new[] { 1, 2 }, read.WaveFlowDetailInfos.ConvertAll(d => d.LineID).ToArray());
            Assert.Single(bll.GetWaveFlowInfoByQueryEntity(new WaveFlowQueryEntity { WaveFlowID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            // An UpdatedBy set by the caller to "other" must be kept as given.
            read.UpdatedBy = "other";
            Assert.Equal(id, bll.UpdateWaveFlowInfo(read));
            Assert.Equal("other", bll.GetWaveFlowInfoByID(id).UpdatedBy);
            Assert.Contains(bll.GetAllWaveFlowInfo().Tables[0].Rows.Cast(), r => (string)r["WAVE_FLOW_ID"] == id);
            Assert.Equal(id, bll.DeleteWaveFlowInfo(L(id)));
            Assert.Null(bll.GetWaveFlowInfoByID(id));
            // The lines go with the header when it is deleted.
            Assert.Equal(0, Count("WAVE_FLOW_DETAIL", "WAVE_FLOW_ID = '" + id + "'"));
        }

        [Fact]
        public void WaveFlowLineIsKeptOnItsOwn()
        {
            WaveFlowDetailBLL bll = new WaveFlowDetailBLL(TestData.Pub());
            string id = TestData.NewID("WF");
            // The detail BLL answers with the id and the line joined by '/'.
            Assert.Equal(id + "/1", bll.InsertWaveFlowDetailInfo(new WaveFlowDetailInfo { WaveFlowID = id, LineID = 1 }));
            WaveFlowDetailInfo read = bll.GetWaveFlowDetailInfoByIDLineID(id, "1");
            Assert.Equal("tester", read.CreatedBy);
            read.UpdatedBy = "other";
            Assert.Equal(id + "/1", bll.UpdateWaveFlowDetailInfo(read));
            // The list form returns the line under index 0.
            Assert.Equal("other", bll.GetWaveFlowDetailInfoByID(id)[0].UpdatedBy);
            Assert.Contains(bll.GetAllWaveFlowDetailInfo().Tables[0].Rows.Cast(), r => (string)r["WAVE_FLOW_ID"] == id);
            // The detail BLL's DeleteWaveFlowInfo takes parallel lists of ids and line numbers.
            Assert.Equal(id + "/1", bll.DeleteWaveFlowInfo(L(id), L("1")));
            Assert.Null(bll.GetWaveFlowDetailInfoByIDLineID(id, "1"));
        }

        [Fact]
        public void OrderSelectionIsKept()
        {
            OrderSelectionBLL bll = new OrderSelectionBLL(TestData.Pub());
            string id = TestData.NewID("OS");
            // Start and end bounds for status, date, SKU group and user field; only some are set,
            // and the rest stay empty.
            Assert.Equal(id, bll.Insert(new OrderSelectionInfo { OrderSelectionID = id, Descr = "new orders", OrderStatusStart = "NEW", OrderStatusEnd = "NEW",
                OrderDateStart = new DateTime(2024, 1, 1), MaxOrders = 50, SkuGroup2End = "Z", Udf1Start = "A", IsDefault = "N", IsActive = "Y", CreatedBy = "tester" }));

            OrderSelectionInfo read = (OrderSelectionInfo)bll.GetInfoByID(id);
            // The order date bound comes back unchanged.
            Assert.Equal(new DateTime(2024, 1, 1), read.OrderDateStart);
            Assert.Equal("Z", read.SkuGroup2End);
            Assert.Equal("A", read.Udf1Start);
            // Text, number and user-field conditions combine in one query that must find the
            // single row.
            Assert.Single(bll.GetInfoByQueryEntity(new OrderSelectionQueryEntity { OrderSelectionID = Eq(id), OrderStatusStart = "= 'NEW'", MaxOrders = "= 50", Udf1Start = "= 'A'", IsGetAll = true }).Tables[0].Rows);
            read.MaxOrders = 80;
            Assert.Equal(id, bll.Update(read));
            Assert.Equal(80, ((OrderSelectionInfo)bll.GetInfoByID(id)).MaxOrders);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["ORDER_SELECTION_ID"] == id);
            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
        }

        #endregion

        #region Rules the jobs rest on

        /// <summary>
        /// Wraps an insert that must throw. The message must begin with the alert code and name the
        /// refused id, e.g. Refused("F2440_001", ar, …) expects a message starting "F2440_001" that
        /// contains ar.
        /// </summary>
        private static void Refused(string code, string id, Func<string> insert)
        {
            // Taking a Func<string> lets one helper accept Insert, InsertDetail and
            // InsertWaveTemplate calls alike.
            Exception ex = Assert.ThrowsAny<Exception>(() => insert());
            Assert.StartsWith(code, ex.Message);
            Assert.Contains(id, ex.Message);
        }

        [Fact]
        public void DuplicateRuleIDsAreRefusedWithTheirAlertCodes()
        {
            // One fresh id per BLL: each is inserted once and then again, and the second insert
            // must be refused.
            string ar = TestData.NewID("AR"), pa = TestData.NewID("PA"), cc = TestData.NewID("CC"), rv = TestData.NewID("RV"), wt = TestData.NewID("WT"), os = TestData.NewID("OS");
            AllocateRuleBLL allocate = new AllocateRuleBLL(TestData.Pub());
            allocate.Insert(new AllocateRuleInfo { AllocateRuleID = ar, CreatedBy = "tester" });
            // The first insert set only an id and CreatedBy, which is enough for it to be
            // accepted.
            Refused("F2440_001", ar, () => allocate.Insert(new AllocateRuleInfo { AllocateRuleID = ar, CreatedBy = "tester" }));
            PutawayRuleBLL putaway = new PutawayRuleBLL(TestData.Pub());
            putaway.Insert(new PutawayRuleInfo { PutawayRuleID = pa, CreatedBy = "tester" });
            Refused("F2410_001", pa, () => putaway.Insert(new PutawayRuleInfo { PutawayRuleID = pa, CreatedBy = "tester" }));
            CycleCountRuleBLL count = new CycleCountRuleBLL(TestData.Pub());
            count.Insert(new CycleCountRuleInfo { CcAdjRuleID = cc, CreatedBy = "tester" });
            Refused("F2620_004", cc, () => count.Insert(new CycleCountRuleInfo { CcAdjRuleID = cc, CreatedBy = "tester" }));
            ReceiptValidationBLL receipt = new ReceiptValidationBLL(TestData.Pub());
            receipt.Insert(new ReceiptValidationInfo { ReceiptValidationID = rv, CreatedBy = "tester" });
            Refused("F2340_006", rv, () => receipt.Insert(new ReceiptValidationInfo { ReceiptValidationID = rv, CreatedBy = "tester" }));
            WaveTemplateBLL wave = new WaveTemplateBLL(TestData.Pub());
            wave.InsertWaveTemplate(new WaveTemplateInfo { WaveTemplateID = wt, CreatedBy = "tester" });
            Refused("F7300_001", wt, () => wave.InsertWaveTemplate(new WaveTemplateInfo { WaveTemplateID = wt, CreatedBy = "tester" }));
            OrderSelectionBLL selection = new OrderSelectionBLL(TestData.Pub());
            selection.Insert(new OrderSelectionInfo { OrderSelectionID = os, CreatedBy = "tester" });
            Refused("F7200_001", os, () => selection.Insert(new OrderSelectionInfo { OrderSelectionID = os, CreatedBy = "tester" }));
        }

        [Fact]
        public void DuplicateLinesAreRefused()
        {
            // No header is inserted for this id; the detail BLLs take lines on their own.
            string id = TestData.NewID("AR");
            AllocateRuleDetailBLL allocate = new AllocateRuleDetailBLL(TestData.Pub());
            allocate.InsertDetail(new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 1, CreatedBy = "tester" });
            Refused("F2440_003", id, () => allocate.InsertDetail(new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 1, CreatedBy = "tester" }));

            // A rotation rule takes each lot attribute once, whatever the line number.
            RotationRuleDetailBLL rotation = new RotationRuleDetailBLL(TestData.Pub());
            rotation.InsertDetail(new RotationRuleDetailInfo { RotationRuleID = id, LineID = 1, LotAttributes = "EXPIRY_DATE", CreatedBy = "tester" });
            Assert.Equal("2", rotation.InsertDetail(new RotationRuleDetailInfo { RotationRuleID = id, LineID = 2, LotAttributes = "RECEIPT_DATE", CreatedBy = "tester" }));
            Refused("F2420_002", id, () => rotation.InsertDetail(new RotationRuleDetailInfo { RotationRuleID = id, LineID = 3, LotAttributes = "EXPIRY_DATE", CreatedBy = "tester" }));
            // The refused line left no row, so two lines remain.
            Assert.Equal(2, Count("ROTATION_RULE_DETAIL", "ROTATION_RULE_ID = '" + id + "'"));
        }

        /// <summary>
        /// TaskRuleBLL writes the rule and its lines in one transaction: a repeated line number undoes the rule too.
        /// </summary>
        [Fact]
        public void RuleWithARepeatedLineIsNotKeptAtAll()
        {
            string id = TestData.NewID("TR");
            TaskRuleBLL bll = new TaskRuleBLL(TestData.Pub());
            // Both lines have LineID 1 and no other fields set.
            Refused("F6050_003", id, () => bll.Insert(new TaskRuleInfo { TaskRuleID = id, CreatedBy = "tester",
                TaskRuleDetailInfo = new List<TaskRuleDetailInfo> { new TaskRuleDetailInfo { TaskRuleID = id, LineID = 1 }, new TaskRuleDetailInfo { TaskRuleID = id, LineID = 1 } } }));
            // The header is absent after the refusal.
            Assert.Null(bll.GetInfoByID(id));
            // No line was kept either.
            Assert.Equal(0, Count("TASK_RULE_DETAIL", "TASK_RULE_ID = '" + id + "'"));
        }

        /// <summary>
        /// OutboundValidationBLL checks the owner, the SKU, the customer and the tester's rights before it writes.
        /// </summary>
        [Fact]
        public void OutboundValidationNeedsKnownMasterDataAndRights()
        {
            OutboundValidationBLL bll = new OutboundValidationBLL(TestData.Pub());
            string[] data = OwnerSkuCustomer();
            string id = TestData.NewID("OV");
            // Builds the same rule for any SKU and customer, so each attempt changes one input.
            Func<string, string, OutboundValidationInfo> rule = (sku, customer) => new OutboundValidationInfo { ValidationID = id, OwnerID = data[0], SkuID = sku, ConsigneeID = customer, CreatedBy = "tester" };
            // "NO_SKU" is never created, so the insert must fail with a message that names it.
            Assert.Contains("NO_SKU货品不存在", Assert.ThrowsAny<Exception>(() => bll.Insert(rule("NO_SKU", data[2]))).Message);
            // The same holds for an unknown customer.
            Assert.Contains("NO_CU客户不存在", Assert.ThrowsAny<Exception>(() => bll.Insert(rule(data[1], "NO_CU"))).Message);
            // Removes tester's right on the real customer, so only the right is missing for the
            // next attempt.
            TestData.Exec("DELETE FROM sysadm.USER_CUSTOMER WHERE CUSTOMER_ID = '" + data[2] + "'");
            // The message must contain the customer id.
            Assert.Contains("没有" + data[2] + "客户权限", Assert.ThrowsAny<Exception>(() => bll.Insert(rule(data[1], data[2]))).Message);
            // None of the three attempts stored the rule.
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void WaveTemplateMakesAWavePerCustomerAndRunsOnlyManualActiveTemplatesWithEnoughLines()
        {
            WaveTemplateBLL bll = new WaveTemplateBLL(TestData.Pub());
            string owner = OwnerSkuCustomer()[0];
            // a has one line and b has two, and each order has its own customer from NewOrder.
            string a = NewOrder(owner, 1), b = NewOrder(owner, 2, 3);
            // Each template gets a fresh id and differs only in the fields set after it is made.
            Func<string, WaveTemplateInfo> template = mode => new WaveTemplateInfo { WaveTemplateID = TestData.NewID("WT"), OwnerIncludes = owner, RunMode = mode, IsActive = "Y", CreatedBy = "tester" };
            WaveTemplateInfo full = template("Manual"), auto = template("Auto"), inactive = template("Manual");
            // MinOrders 4 is more than the two orders made for this new owner.
            full.MinOrders = 4;
            inactive.IsActive = "N";
            foreach (WaveTemplateInfo t in new[] { full, auto, inactive })
            {
                bll.InsertWaveTemplate(t);
            }
            // Creating a wave, not just previewing one, must refuse the template whose minimum is
            // too high.
            Assert.Contains("根据最小订单限制", Assert.ThrowsAny<Exception>(() => bll.CreatedWaveByWaveTemplate(full.WaveTemplateID)).Message);
            // An Auto template is refused for preview.
            Assert.Contains("自动运行模式", Assert.ThrowsAny<Exception>(() => bll.PreviewWaveByWaveTemplate(auto.WaveTemplateID)).Message);
            // The inactive template is refused too, with the text shown.
            Assert.Contains("未找到数据源", Assert.ThrowsAny<Exception>(() => bll.PreviewWaveByWaveTemplate(inactive.WaveTemplateID)).Message);
            // None of the refused runs flagged any line of this owner.
            Assert.Equal(0, Count("ORDER_DETAIL", "BATCH_FLAG = 'Y' AND OWNER_ID = '" + owner + "'"));

            WaveTemplateInfo byCustomer = template("Manual");
            // WaveGeneratedByCustomer "Y" makes the run build a wave per consignee.
            byCustomer.WaveGeneratedByCustomer = "Y";
            bll.InsertWaveTemplate(byCustomer);
            // The result lists wave ids, each ended by ';': "W1;W2;" trims to "W1;W2" and splits
            // into two ids.
            string[] waves = bll.CreatedWaveByWaveTemplate(byCustomer.WaveTemplateID).TrimEnd(';').Split(';');
            Assert.Equal(2, waves.Length);
            // For each wave, the order ids of its lines are joined by commas in ORDER_LINE_ID
            // order, so the wave for b gives "b,b" for its two lines.
            string[] orders = Array.ConvertAll(waves, w => string.Join(",", TestData.Sql("SELECT ORDER_ID FROM wh1.WAVE_DETAIL WHERE WAVE_ID = '" + w + "' ORDER BY ORDER_LINE_ID").Rows.Cast().ConvertAll(r => r[0])));
            string[] expected = { a, b + "," + b };
            // Sorting both sides makes the check independent of the order in which the waves come
            // back.
            Array.Sort(orders);
            Array.Sort(expected);
            Assert.Equal(expected, orders);
        }

        [Fact]
        public void EmptyIDsAreNumberedByTheCounters()
        {
            // No OrderSelectionID is given, so the BLL must number the record itself.
            string selection = new OrderSelectionBLL(TestData.Pub()).Insert(new OrderSelectionInfo { CreatedBy = "tester" });
            // The number must be exactly ten digits.
            Assert.Matches("^[0-9]{10}$", selection);
            // The row is stored under that number.
            Assert.Equal(1, Count("ORDER_SELECTION", "ORDER_SELECTION_ID = '" + selection + "'"));

            // A wave flow with no id and one line.
            string flow = new WaveFlowBLL(TestData.Pub()).InsertWaveFlowInfo(new WaveFlowInfo { WaveFlowDetailInfos = new List<WaveFlowDetailInfo> { new WaveFlowDetailInfo { LineID = 1 } } });
            Assert.Matches("^[0-9]{10}$", flow);
            // The line is stored under the generated id.
            Assert.Equal(1, Count("WAVE_FLOW_DETAIL", "WAVE_FLOW_ID = '" + flow + "'"));
        }

        #endregion
    }
}
