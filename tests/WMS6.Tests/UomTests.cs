/*
 * Drives UomBLL for warehouse WH1 against the shared database. One test runs an insert, read,
 * update and delete and checks the AUDIT_DATA rows left behind. The others check that a duplicate
 * ID and an unknown or empty warehouse are refused. Each test makes its own ID with
 * TestData.NewID, so rows from earlier runs don't match.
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
    /// The first job: units of measure of warehouse WH1 through UomBLL, with their audit rows.
    /// </summary>
    public class UomTests
    {
        [Fact]
        public void UnitsAreInsertedQueriedUpdatedAndDeletedWithAuditRows()
        {
            UomBLL bll = new UomBLL(TestData.Pub());
            string id = TestData.NewID("U");
            Assert.Equal(id, bll.Insert(new UomInfo { UomID = id, UomDescr = "Box", CreatedBy = "tester" }));

            UomInfo read = (UomInfo)bll.GetInfoByID(id);
            Assert.Equal("Box", read.UomDescr);
            Assert.Contains(bll.GetAllInfo().Tables[0].Rows.Cast(), r => (string)r["UOM_ID"] == id);

            read.UomDescr = "Carton";
            Assert.Equal(id, bll.Update(read));
            // Each query field holds an SQL condition with its operator and quotes, not a bare
            // value; both must match for the single row to be found.
            DataSet found = bll.GetInfoByQueryEntity(new UomQueryEntity { UomID = "= '" + id + "'", UomDescr = "LIKE 'Cart%'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);
            Assert.Equal("Carton", found.Tables[0].Rows[0]["UOM_DESCR"]);

            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));

            DataTable audit = TestData.Sql("SELECT ACTION, OLD_VALUE, NEW_VALUE FROM wh1.AUDIT_DATA WHERE TABLE_NAME = 'UOM' AND COL_NAME = 'UOM_DESCR' AND PRIMARY_KEY = '" + id + "' ORDER BY ROW_ID");
            // Ordered by ROW_ID there is one audit row per action; the delete row's NEW_VALUE
            // renders as empty, giving "Delete|".
            Assert.Equal(new[] { "Insert|Box", "Update|Carton", "Delete|" },
                audit.Rows.Cast().ConvertAll(r => r["ACTION"] + "|" + r["NEW_VALUE"]).ToArray());
        }

        [Fact]
        public void DuplicateUnitIsRefused()
        {
            UomBLL bll = new UomBLL(TestData.Pub());
            string id = TestData.NewID("U");
            bll.Insert(new UomInfo { UomID = id, UomDescr = "Each", CreatedBy = "tester" });
            Exception ex = Assert.ThrowsAny<Exception>(() => bll.Insert(new UomInfo { UomID = id, UomDescr = "Again", CreatedBy = "tester" }));
            // The refusal message starts with code F2250_001 and names the duplicate ID.
            Assert.StartsWith("F2250_001", ex.Message);
            Assert.Contains(id, ex.Message);
        }

        [Fact]
        public void UnknownOrEmptyWarehouseIsRefused()
        {
            // The constructor checks the warehouse: an unknown name gives message C001, an empty
            // CurrentWH gives C002.
            Assert.Equal("C001", Assert.ThrowsAny<Exception>(() => new UomBLL("NO_SUCH_WH")).Message);
            Assert.Equal("C002", Assert.ThrowsAny<Exception>(() => new UomBLL(new PubParasInfo { CurrentWH = "" })).Message);
        }
    }

    internal static class RowExtensions
    {
        /// <summary>
        /// DataRowCollection is only non-generic IEnumerable, so the rows are copied into a List
        /// for xUnit's Contains and for ConvertAll.
        /// </summary>
        public static List<DataRow> Cast(this DataRowCollection rows)
        {
            List<DataRow> list = new List<DataRow>();
            foreach (DataRow row in rows)
            {
                list.Add(row);
            }
            return list;
        }
    }
}
