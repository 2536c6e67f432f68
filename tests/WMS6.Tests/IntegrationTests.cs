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
    /// Integration jobs: the EDI log (global schema), customs item numbers and the import and
    /// export declarations of warehouse WH1.
    /// </summary>
    public class IntegrationTests
    {
        [Fact]
        public void EdiLogRowsAreWrittenQueriedUpdatedAndDeleted()
        {
            EdiLogBLL bll = new EdiLogBLL(TestData.Pub());
            string wh = TestData.NewID("W");
            DateTime when = new DateTime(2024, 5, 1, 8, 30, 0);
            Assert.True(bll.InsertEdiLogs(new List<EdiLogInfo> { new EdiLogInfo { WhID = wh, LogDate = when, IsSuccess = "N", UserID = "EDI", LogDescr = "order 1" }, new EdiLogInfo { WhID = wh, UserID = "EDI", LogDescr = "order 2" } }));
            DataTable rows = bll.GetEdiLogByQueryList(new EdiLogQueryEntity { WhID = wh, IsGetAll = true }).Tables[0];
            Assert.Equal(2, rows.Rows.Count);

            Assert.True(bll.UpdateMessageCommand(new EdiLogInfo { WhID = wh, LogDate = when, UserID = "EDI", IsSuccess = "Y", LogDescr = "order 1 again" }));
            string id = TestData.Sql("SELECT ROW_ID FROM sysadm.EDI_LOG WHERE WH_ID = '" + wh + "' AND LOG_DATE = '2024-05-01 08:30:00'").Rows[0][0].ToString();
            EdiLogInfo read = (EdiLogInfo)bll.GetEdiLogByID(id);
            Assert.Equal(new[] { "Y", "order 1 again" }, new[] { read.IsSuccess, read.LogDescr });
            bll.DeleteEdiLog(new List<string> { id });
            Assert.Null(bll.GetEdiLogByID(id));
        }

        [Fact]
        public void ItemNumbersAreInsertedQueriedUpdatedAndDeletedOnce()
        {
            ItemNoBLL bll = new ItemNoBLL(TestData.Pub());
            string id = TestData.NewID("IN");
            Assert.Equal(id, bll.Insert(new ItemNoInfo { ItemNoID = id, CreatedBy = "tester" }));
            Assert.Equal("项号:" + id + "已存在,请重新输入!", Assert.ThrowsAny<Exception>(() => bll.Insert(new ItemNoInfo { ItemNoID = id, CreatedBy = "tester" })).Message);
            ItemNoInfo read = (ItemNoInfo)bll.GetInfoByID(id);
            Assert.Equal(TestData.Prefix, read.WhID);
            read.UpdatedBy = "other";
            Assert.Equal(id, bll.Update(read));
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
            Assert.Equal(id, bll.InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR", OwnerID = "OWN", ReceiptID = "R1", ImportDeclarationsDetailInfos = lines }));
            Assert.Equal("此报关单号已存在!", Assert.ThrowsAny<Exception>(() => bll.InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR" })).Message);
            Assert.Single(bll.GetDeclarationsInfoByQueryEntity(new ImportDeclarationsQueryEntity { DeclarationsID = "= '" + id + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);

            ImportDeclarationsInfo read = bll.GetDeclarationsInfoByID(id);
            ImportDeclarationsDetailInfo sku = Assert.Single(read.ImportDeclarationsDetailInfos);
            Assert.Equal(new[] { 5m, 2m }, new[] { sku.Qty, sku.GrossWgt });
            sku.GrossWgt = 10;
            sku.UnitPrice = 4;
            Assert.Equal(id, bll.UpdateDeclarationsInfoData(read, TestData.Pub()));
            DataTable split = TestData.Sql("SELECT GROSS_WGT, EXTENDED_PRICE FROM wh1.IMPORT_DECLARATIONS_DETAIL WHERE DECLARATIONS_ID = '" + id + "' ORDER BY LINE_ID");
            Assert.Equal(new[] { 5m, 5m, 8m, 12m }, new[] { (decimal)split.Rows[0][0], (decimal)split.Rows[1][0], (decimal)split.Rows[0][1], (decimal)split.Rows[1][1] });

            Assert.Equal(id, bll.UpdateDeclarationsStatus(id, "Declared", "VF1", TestData.Pub()));
            Assert.Equal("Declared|VF1|Declared", TestData.Sql("SELECT H.STATUS || '|' || H.VERIFICATION_FORM_ID || '|' || MIN(D.STATUS) FROM wh1.IMPORT_DECLARATIONS H JOIN wh1.IMPORT_DECLARATIONS_DETAIL D ON D.DECLARATIONS_ID = H.DECLARATIONS_ID WHERE H.DECLARATIONS_ID = '" + id + "' GROUP BY H.STATUS, H.VERIFICATION_FORM_ID").Rows[0][0]);

            string empty = TestData.NewID("ID");
            bll.InsertDeclarationsInfo(new ImportDeclarationsInfo { DeclarationsID = empty, DeclarationsType = "NCR" });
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
            Assert.Equal(id, bll.InsertDeclarationsInfo(new ExportDeclarationsInfo { DeclarationsID = id, DeclarationsType = "NCR", OwnerID = "OWN", OrderID = "SO1", exportDeclarationsDetailInfos = lines }));
            Assert.Single(bll.GetDeclarationsInfoByQueryEntity(new ExportDeclarationsQueryEntity { OrderID = "= 'SO1'", DeclarationsID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(new[] { "SKU1", "SKU2" }, bll.GetDeclarationsInfoByID(id).exportDeclarationsDetailInfos.ConvertAll(d => d.SkuID).ToArray());
            Assert.Equal(id, bll.UpdateDeclarationsStatus(id, "Declared", null, TestData.Pub()));
            Assert.Equal("Declared", TestData.Sql("SELECT STATUS FROM wh1.EXPORT_DECLARATIONS WHERE DECLARATIONS_ID = '" + id + "'").Rows[0][0]);
        }
    }
}
