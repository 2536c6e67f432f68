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
    }
}
