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
    /// Outbound jobs of warehouse WH1: waves and shipping orders through their BLL classes.
    /// </summary>
    public class OutboundTests
    {
        /// <summary>
        /// An order of one line for owner O1, arranged with plain SQL.
        /// </summary>
        private static string NewOrder(decimal qty)
        {
            string id = TestData.NewID("SO");
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('" + id + "', 'O1', 'Standard', 'New')");
            TestData.Exec("INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, PREALLOCATED_QTY, ALLOCATED_QTY, PICKED_QTY, SHIPPED_QTY, CUBE, NET_WGT, GROSS_WGT)"
                + " VALUES ('" + id + "', 1, 'O1', 'SKU1', 'New', " + qty + ", 0, 0, 0, 0, 2, 3, 4)");
            return id;
        }

        [Fact]
        public void WavesAreInsertedQueriedUpdatedAndDeleted()
        {
            WaveBLL bll = new WaveBLL(TestData.Pub());
            string id = TestData.NewID("W");
            Assert.Equal(id, bll.InsertWave(new WaveInfo { WaveID = id, Descr = "Morning", Status = "New", CreatedBy = "tester" }));
            Assert.Equal("Morning", bll.GetWaveByID(id).Descr);

            WaveInfo wave = bll.GetWaveByID(id);
            wave.Descr = "Evening";
            Assert.Equal(id, bll.UpdateWave(wave));
            DataSet found = bll.GetWaveByQueryList(new WaveQueryEntity { WaveID = "= '" + id + "'", Descr = "LIKE 'Even%'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);

            bll.DeleteWave(new List<string> { id });
            Assert.Null(bll.GetWaveByID(id));
        }

        [Fact]
        public void DuplicateWaveIsRefused()
        {
            WaveBLL bll = new WaveBLL(TestData.Pub());
            string id = TestData.NewID("W");
            bll.InsertWave(new WaveInfo { WaveID = id, Status = "New", CreatedBy = "tester" });
            Exception ex = Assert.ThrowsAny<Exception>(() => bll.InsertWave(new WaveInfo { WaveID = id, Status = "New", CreatedBy = "tester" }));
            Assert.StartsWith("F7300_001", ex.Message);
        }

        [Fact]
        public void OrdersAreQueriedWeighedAndMaintained()
        {
            OrdersBLL bll = new OrdersBLL(TestData.Pub());
            string id = NewOrder(5);

            DataSet found = bll.GetOrdersByQueryEntity(new OrdersQueryEntity { OrderID = "= '" + id + "'", OwnerID = "= 'O1'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);

            OrdersInfo weight = bll.GetShippingWeightByOrderID(id);
            Assert.Equal(5m, weight.TotalOriginalQTY);
            Assert.Equal(4m, weight.TotalGrossWgt);

            bll.UpdateOrdersPackingType(new List<string> { id }, "BOX");
            bll.UpdateOrdersIsCancel(id, "Y");
            DataRow row = TestData.Sql("SELECT PACKING_TYPE, IS_CANCEL FROM wh1.ORDERS WHERE ORDER_ID = '" + id + "'").Rows[0];
            Assert.Equal("BOX|Y", row["PACKING_TYPE"] + "|" + row["IS_CANCEL"]);
        }

        [Fact]
        public void PickDetailsAreQueriedWithTheirOrderLine()
        {
            string order = NewOrder(2);
            string pick = TestData.NewID("P");
            TestData.Exec("INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, LOT, LOC, STATUS, QTY) VALUES ('" + pick + "', '" + order + "', 1, 'O1', 'SKU1', 'L1', 'A01', 'New', 2)");
            TestData.Exec("UPDATE wh1.ORDER_DETAIL SET EXTERN_ORDER_ID = 'R-" + order + "' WHERE ORDER_ID = '" + order + "'");

            DataSet found = new PickDetailBLL(TestData.Pub()).GetPickDetailInfoByQueryEntity(
                new PickDetailQueryEntity { OrderID = "= '" + order + "'", Status = "= 'New'", ExternOrderID = "= 'R-" + order + "'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);
            Assert.Equal(pick, found.Tables[0].Rows[0]["PICK_DETAIL_ID"]);
        }
    }
}
