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
        private static readonly List<string> None = new List<string>();

        private static int Count(string table, string where)
        {
            return Convert.ToInt32(TestData.Sql("SELECT COUNT(*) FROM wh1." + table + " WHERE " + where).Rows[0][0]);
        }

        private static string Eq(string id)
        {
            return "= '" + id + "'";
        }

        private static List<string> L(params string[] values)
        {
            return new List<string>(values);
        }

        #region Header jobs: insert with lines, read back, query, update, delete

        [Fact]
        public void AllocateRuleIsKeptWithItsLines()
        {
            AllocateRuleBLL bll = new AllocateRuleBLL(TestData.Pub());
            string id = TestData.NewID("AR");
            AllocateRuleInfo rule = new AllocateRuleInfo { AllocateRuleID = id, Descr = "FIFO by pallet", IsActive = "Y", CreatedBy = "tester",
                AllocateRuleDetailInfo = new List<AllocateRuleDetailInfo> {
                    new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 1, AllocateStrategy = "PALLET", UomID = "PL", IsActive = "Y" },
                    new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 2, AllocateStrategy = "CASE", UomID = "CS", IsActive = "Y" } } };
            Assert.Equal(id, bll.Insert(rule));

            AllocateRuleInfo read = (AllocateRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("FIFO by pallet", read.Descr);
            Assert.Equal(new[] { "PALLET", "CASE" }, read.AllocateRuleDetailInfo.ConvertAll(d => d.AllocateStrategy).ToArray());
            Assert.Single(bll.GetInfoByQueryEntity(new AllocateRuleQueryEntity { AllocateRuleID = Eq(id), Descr = "LIKE 'FIFO%'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            read.Descr = "LIFO";
            Assert.Equal(id, bll.Update(read));
            Assert.Equal("LIFO", ((AllocateRuleInfo)bll.GetInfoByID(id)).Descr);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["ALLOCATE_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Equal(0, Count("ALLOCATE_RULE_DETAIL", "ALLOCATE_RULE_ID = '" + id + "'"));
        }

        [Fact]
        public void PreallocateRuleIsKeptWithItsLines()
        {
            PreallocateRuleBLL bll = new PreallocateRuleBLL(TestData.Pub());
            string id = TestData.NewID("PR");
            Assert.Equal(id, bll.Insert(new PreallocateRuleInfo { PreallocateRuleID = id, CreatedBy = "tester",
                PreallocateRuleDetailInfos = new List<PreallocateRuleDetailInfo> {
                    new PreallocateRuleDetailInfo { PreallocateRuleID = id, LineID = 1, PreallocateStrategy = "FEFO", UomID = "EA", Descr = "each", IsActive = "Y" } } }));

            PreallocateRuleInfo read = (PreallocateRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("FEFO", read.PreallocateRuleDetailInfos[0].PreallocateStrategy);
            Assert.Single(bll.GetInfoByQueryEntity(new PreallocateRuleQueryEntity { PreallocateRuleID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Update(read));
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["PREALLOCATE_RULE_ID"] == id);

            Assert.Equal(id, bll.Delete(L(id)));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Equal(0, Count("PREALLOCATE_RULE_DETAIL", "PREALLOCATE_RULE_ID = '" + id + "'"));
        }

        [Fact]
        public void PutawayRuleIsKeptWithItsLines()
        {
            PutawayRuleBLL bll = new PutawayRuleBLL(TestData.Pub());
            string id = TestData.NewID("PA");
            Assert.Equal(id, bll.Insert(new PutawayRuleInfo { PutawayRuleID = id, Descr = "to zone A", IsActive = "Y", CreatedBy = "tester",
                PutawayRuleDetailInfo = new List<PutawayRuleDetailInfo> {
                    new PutawayRuleDetailInfo { PutawayRuleID = id, LineID = 1, PaStrategy = "EMPTY_LOC", Zone = "A", ToLoc = "A-01", IsActive = "Y" } } }));

            PutawayRuleInfo read = (PutawayRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("to zone A", read.Descr);
            Assert.Equal("A-01", read.PutawayRuleDetailInfo[0].ToLoc);
            Assert.Single(bll.GetInfoByQueryEntity(new PutawayRuleQueryEntity { PutawayRuleID = Eq(id), Descr = "LIKE 'to%'", IsGetAll = true }).Tables[0].Rows);

            read.Descr = "to zone B";
            Assert.Equal(id, bll.Update(read));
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
            Assert.Equal(id, bll.Insert(new RotationRuleInfo { RotationRuleID = id, Descr = "expiry first", IsActive = "Y", CreatedBy = "tester",
                RotationRuleDetailInfo = new List<RotationRuleDetailInfo> {
                    new RotationRuleDetailInfo { RotationRuleID = id, LineID = 1, LotAttributes = "EXPIRY_DATE", Rotation = "ASC", IsActive = "Y" },
                    new RotationRuleDetailInfo { RotationRuleID = id, LineID = 2, LotAttributes = "RECEIPT_DATE", Rotation = "ASC", IsActive = "Y" } } }));

            RotationRuleInfo read = (RotationRuleInfo)bll.GetInfoByID(id);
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
            Assert.Equal(id, bll.Insert(new TaskRuleInfo { TaskRuleID = id, CreatedBy = "tester",
                TaskRuleDetailInfo = new List<TaskRuleDetailInfo> {
                    new TaskRuleDetailInfo { TaskRuleID = id, LineID = 1, TaskStrategy = "NEAREST", TaskType = "PK", IsActive = "Y" } } }));

            TaskRuleInfo read = (TaskRuleInfo)bll.GetInfoByID(id);
            Assert.Equal("PK", read.TaskRuleDetailInfo[0].TaskType);
            Assert.Single(bll.GetInfoByQueryEntity(new TaskRuleQueryEntity { TaskRuleID = Eq(id), IsGetAll = true }).Tables[0].Rows);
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
            Assert.Equal(id, bll.Insert(new OppOrderRuleInfo { OppOrderRuleID = id, CreatedBy = "tester",
                OppOrderRuleDetailInfos = new List<OppOrderRuleDetailInfo> { new OppOrderRuleDetailInfo { OppOrderRuleID = id, LineID = 1 } } }));

            OppOrderRuleInfo read = bll.GetInfoByID(id);
            Assert.Single(read.OppOrderRuleDetailInfos);
            Assert.Single(bll.GetInfoByQueryEntity(new OppOrderRuleQueryEntity { OppOrderRuleID = Eq(id), IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Update(read));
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
            Assert.Equal(inserted, bll.InsertDetail(line));
            object read = bll.GetDetailInfoByID(id, "1", null);
            Assert.NotNull(read);
            change(read);
            Assert.NotEqual("", bll.UpdateDetail(read));
            string where = key + " = '" + id + "' AND LINE_ID = 1";
            Assert.Equal(changed, TestData.Sql("SELECT " + column + " FROM wh1." + table + " WHERE " + where).Rows[0][0]);
            if (query != null)
            {
                Assert.Single(bll.GetDetaiInfolByQueryEntity(query).Tables[0].Rows);
                Assert.Single(bll.GetDetailInfoListByID(id, null));
            }
            Assert.Contains(bll.GetAllDetailInfo().Tables[0].Rows.Cast(), r => (string)r[key] == id);
            Assert.StartsWith(id, bll.DeleteDetail(L(id), L("1"), None));
            Assert.Equal(0, Count(table, where));
        }

        [Fact]
        public void AllocateRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("AR");
            DetailJob(new AllocateRuleDetailBLL(TestData.Pub()), id, "1",
                new AllocateRuleDetailInfo { AllocateRuleID = id, LineID = 1, AllocateStrategy = "PALLET", UomID = "PL", IsActive = "Y", CreatedBy = "tester" },
                d => ((AllocateRuleDetailInfo)d).AllocateStrategy = "CASE", new AllocateRuleDetailQueryEntity { AllocateRuleID = Eq(id), IsGetAll = true },
                "ALLOCATE_RULE_DETAIL", "ALLOCATE_RULE_ID", "ALLOCATE_STRATEGY", "CASE");
        }

        [Fact]
        public void PreallocateRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("PR");
            DetailJob(new PreAllocateRuleDetailBLL(TestData.Pub()), id, id,
                new PreallocateRuleDetailInfo { PreallocateRuleID = id, LineID = 1, PreallocateStrategy = "FEFO", UomID = "EA", IsActive = "Y", CreatedBy = "tester" },
                d => ((PreallocateRuleDetailInfo)d).UomID = "CS", new PreallocateRuleDetailQueryEntity { PreallocateRuleID = Eq(id), UomID = "= 'CS'", IsGetAll = true },
                "PREALLOCATE_RULE_DETAIL", "PREALLOCATE_RULE_ID", "UOM_ID", "CS");
        }

        [Fact]
        public void PutawayRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("PA");
            DetailJob(new PutawayRuleDetailBLL(TestData.Pub()), id, "1",
                new PutawayRuleDetailInfo { PutawayRuleID = id, LineID = 1, PaStrategy = "EMPTY_LOC", Zone = "A", IsActive = "Y", CreatedBy = "tester" },
                d => ((PutawayRuleDetailInfo)d).Zone = "B", new PutawayRuleDetailQueryEntity { PutawayRuleID = Eq(id), Zone = "= 'B'", IsGetAll = true },
                "PUTAWAY_RULE_DETAIL", "PUTAWAY_RULE_ID", "ZONE", "B");
        }

        [Fact]
        public void RotationRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("RR");
            DetailJob(new RotationRuleDetailBLL(TestData.Pub()), id, "1",
                new RotationRuleDetailInfo { RotationRuleID = id, LineID = 1, LotAttributes = "EXPIRY_DATE", Rotation = "ASC", IsActive = "Y", CreatedBy = "tester" },
                d => ((RotationRuleDetailInfo)d).Rotation = "DESC", null, "ROTATION_RULE_DETAIL", "ROTATION_RULE_ID", "ROTATION", "DESC");
        }

        [Fact]
        public void TaskRuleLineIsKeptOnItsOwn()
        {
            string id = TestData.NewID("TR");
            DetailJob(new TaskRuleDetailBLL(TestData.Pub()), id, "1",
                new TaskRuleDetailInfo { TaskRuleID = id, LineID = 1, TaskStrategy = "NEAREST", TaskType = "PK", IsActive = "Y", CreatedBy = "tester" },
                d => ((TaskRuleDetailInfo)d).TaskType = "PA", new TaskRuleDetailQueryEntity { TaskRuleID = Eq(id), LineID = "= 1", IsGetAll = true },
                "TASK_RULE_DETAIL", "TASK_RULE_ID", "TASK_TYPE", "PA");
        }

        [Fact]
        public void OppOrderRuleLineIsKeptOnItsOwn()
        {
            OppOrderRuleDetailBLL bll = new OppOrderRuleDetailBLL(TestData.Pub());
            string id = TestData.NewID("OR");
            Assert.Equal(id, bll.InsertDetail(new OppOrderRuleDetailInfo { OppOrderRuleID = id, LineID = 1, CreatedBy = "tester" }));
            OppOrderRuleDetailInfo read = bll.GetDetailInfoByID(id, "1");
            Assert.Equal("tester", read.CreatedBy);
            Assert.Equal(id, bll.UpdateDetail(read));
            Assert.Single(bll.GetDetaiInfolByQueryEntity(new OppOrderRuleDetailQueryEntity { OppOrderRuleID = Eq(id), LineID = "= 1", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(bll.GetDetailInfoListByID(id));
            Assert.Contains(bll.GetAllDetailInfo().Tables[0].Rows.Cast(), r => (string)r["OPP_ORDER_RULE_ID"] == id);
            Assert.Equal(id, bll.DeleteDetail(L(id), L("1")));
            Assert.Null(bll.GetDetailInfoByID(id, "1"));
        }

        #endregion
    }
}
