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
    /// The report jobs of warehouse WH1: user-defined report settings, analytics reports, printed documents.
    /// </summary>
    public class ReportsTests
    {
        #region Report settings
        [Fact]
        public void UdfReportSettingWithLines()
        {
            UdfReportSettingBLL settings = new UdfReportSettingBLL(TestData.Pub());
            string id = TestData.NewID("UR");
            UdfReportSettingInfo info = new UdfReportSettingInfo { ReportID = id, ReportFile = "stock.rdlc",
                UdfReportSettingDetailInfos = new List<UdfReportSettingDetailInfo> { new UdfReportSettingDetailInfo { ReportID = id, LineID = 1, CtrlID = "txtOwner", CtrlLable = "Owner", ParamName = "@OWNER_ID" } } };
            Assert.Equal(id, settings.Insert(info));
            UdfReportSettingInfo read = (UdfReportSettingInfo)settings.GetInfoByID(id);
            Assert.Equal("stock.rdlc", read.ReportFile);
            Assert.Equal("Owner", Assert.Single(read.UdfReportSettingDetailInfos).CtrlLable);
            read.ReportFile = "stock2.rdlc";
            Assert.Equal(id, settings.Update(read));
            Assert.Single(settings.GetInfoByQueryEntity(new UdfReportSettingQueryEntity { ReportID = "= '" + id + "'", ReportFile = "= 'stock2.rdlc'", IsGetAll = true }).Tables[0].Rows);

            UdfReportSettingDetailBLL details = new UdfReportSettingDetailBLL(TestData.Pub());
            Assert.Equal("2", details.InsertDetail(new UdfReportSettingDetailInfo { ReportID = id, LineID = 2, CtrlID = "txtSku", CtrlLable = "SKU", CreatedBy = "tester" }));
            Exception dup = Assert.ThrowsAny<Exception>(() => details.InsertDetail(new UdfReportSettingDetailInfo { ReportID = id, LineID = 2 }));
            Assert.StartsWith("F1870_001", dup.Message);
            UdfReportSettingDetailInfo line = (UdfReportSettingDetailInfo)details.GetDetailInfoByID(id, "2", null);
            line.DefaultValue = "A";
            Assert.Equal(id + " , 2", details.UpdateDetail(line));
            DataTable found = details.GetDetaiInfolByQueryEntity(new UdfReportSettingDetailQueryEntity { ReportID = "= '" + id + "'", LineID = "= 2", CtrlLable = "= 'SKU'", IsGetAll = true }).Tables[0];
            Assert.Equal("A", ((DataRow)Assert.Single(found.Rows))["DEFAULT_VALUE"]);
            Assert.Equal(id + ",2", details.DeleteDetail(new List<string> { id }, new List<string> { "2" }, null));
            Assert.Single(details.GetDetailInfoListByID(id, null));

            Assert.Equal(id, settings.Delete(new List<string> { id }));
            Assert.Null(settings.GetInfoByID(id));
            Assert.Null(details.GetDetailInfoListByID(id, null));
        }

        [Fact]
        public void UdfGridReportSettingWithLines()
        {
            UdfGridReportSettingBLL settings = new UdfGridReportSettingBLL(TestData.Pub());
            string id = settings.Insert(new UdfGridReportSettingInfo());
            Assert.Matches("^[0-9]{10}$", id);
            Assert.Equal(id, settings.Update(new UdfGridReportSettingInfo { ReportID = id }));

            UdfGridReportSettingDetailBLL details = new UdfGridReportSettingDetailBLL(TestData.Pub());
            Assert.Equal("1", details.InsertDetail(new UdfGridReportSettingDetailInfo { ReportID = id, LineID = 1, CreatedBy = "tester" }));
            Assert.Equal("3", details.InsertDetail(new UdfGridReportSettingDetailInfo { ReportID = id, LineID = 3, CreatedBy = "tester" }));
            Exception dup = Assert.ThrowsAny<Exception>(() => details.InsertDetail(new UdfGridReportSettingDetailInfo { ReportID = id, LineID = 3 }));
            Assert.StartsWith("F1870_001", dup.Message);
            UdfGridReportSettingInfo read = (UdfGridReportSettingInfo)settings.GetInfoByID(id);
            Assert.Equal(new[] { 1, 3 }, read.UdfGridReportSettingDetailInfos.ConvertAll(d => d.LineID));
            UdfGridReportSettingDetailInfo line = (UdfGridReportSettingDetailInfo)details.GetDetailInfoByID(id, "3", null);
            line.UpdatedBy = "editor";
            Assert.Equal(id + " , 3", details.UpdateDetail(line));
            DataTable found = details.GetDetaiInfolByQueryEntity(new UdfGridReportSettingDetailQueryEntity { ReportID = "= '" + id + "'", LineID = "> 1", IsGetAll = true }).Tables[0];
            Assert.Equal("editor", ((DataRow)Assert.Single(found.Rows))["UPDATED_BY"]);
            Assert.Equal(id + ",1", details.DeleteDetail(new List<string> { id }, new List<string> { "1" }, null));
            Assert.Single(settings.GetInfoByQueryEntity(new UdfGridReportSettingQueryEntity { ReportID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, settings.Delete(new List<string> { id }));
            Assert.Null(settings.GetInfoByID(id));
            Assert.Equal(0, TestData.Sql("SELECT * FROM wh1.UDF_GRID_REPORT_SETTING_DETAIL WHERE REPORT_ID = '" + id + "'").Rows.Count);
        }
        #endregion
    }
}
