/*
 * Tests drive the transport business classes against the shared WH1 database and check what they
 * return, what they throw and the STATUS columns they leave behind. Each test arranges its rows
 * through the same business classes or through raw SQL in TestData. Every key comes from
 * TestData.NewID, so reruns against the same database don't collide on leftover rows. Two private
 * helpers build a delivery order and a carrier with a driver and a vehicle, and Status reads one
 * STATUS value back by plain SQL. Several tests chain calls in an order their checks depend on:
 * dispatch, then the bill-of-lading update, then POD confirmation.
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
    /// Transport jobs of warehouse WH1: delivery orders, dispatch, bills of lading, POD, tracking,
    /// drivers, vehicles, loads and vanning, with the status moves that dispatch and POD make.
    /// </summary>
    public class TransportTests
    {
        #region Arrange
        private static string NewDeliveryOrder(params decimal[] qtys)
        {
            string id = TestData.NewID("DO");
            DeliveryOrderInfo info = new DeliveryOrderInfo { DeliveryOrderID = id, DeliveryOrderType = "Indoors", Status = "New", IsActive = "Y", CreatedBy = "tester", DeliveryOrderDetailInfos = new List<DeliveryOrderDetailInfo>() };
            for (int i = 0; i < qtys.Length; i++)
            {
                info.DeliveryOrderDetailInfos.Add(new DeliveryOrderDetailInfo { LineID = (i + 1) * 10, OwnerID = "OWN", SkuID = "SKU" + i, OriginalQty = qtys[i], IsActive = "Y" });
            }
            // Insert returns the header ID, so checking it here stops the test during setup if the
            // insert fails.
            Assert.Equal(id, new DeliveryOrderBLL(TestData.Pub()).Insert(info));
            return id;
        }

        /// <summary>
        /// A carrier with a free driver and a free vehicle: returns carrier, driver, vehicle.
        /// </summary>
        private static string[] NewCarrierDriverAndVehicle()
        {
            // Each ID gets its own prefix, and the array keeps the order carrier, driver, vehicle,
            // which callers index as cdv[0], cdv[1], cdv[2].
            string carrier = TestData.NewID("CA"), driver = TestData.NewID("DR"), vehicle = TestData.NewID("TE");
            Assert.Equal(carrier, new CarrierBLL(TestData.Pub()).Insert(new CarrierInfo { CarrierID = carrier, Company = "Carrier", IsActive = "Y", CreatedBy = "tester" }));
            // Grants the carrier to user tester and expects one row changed. The drivers test
            // shows that driver and vehicle inserts fail for a carrier that lacks this grant, so
            // the grant comes before the two inserts below.
            Assert.Equal(1, new CommonMethodBLL(TestData.Pub()).UpdateAuthorizationUserByType("tester", "CARRIER", carrier));
            Assert.Equal(driver, new DriverBLL(TestData.Pub()).Insert(new DriverInfo { DriverID = driver, CarrierID = carrier, CreatedBy = "tester" }));
            // The equipment type TRUCK set here is what bill-of-lading planning later reports as
            // the planned equipment type.
            Assert.Equal(vehicle, new TransportEquipmentBLL(TestData.Pub()).Insert(new TransportEquipmentInfo { TransportEquipmentID = vehicle, CarrierID = carrier, EquipmentTypeID = "TRUCK", CreatedBy = "tester" }));
            return new[] { carrier, driver, vehicle };
        }

        /// <summary>
        /// Reads STATUS from the first row whose key column equals id, with the table and key given
        /// as names under schema wh1. For detail tables filtered by a header ID it reports only the
        /// first row returned.
        /// </summary>
        private static string Status(string table, string key, string id)
        {
            // With no matching row, Rows[0] throws and the test fails; a NULL status also makes
            // the string cast fail.
            return (string)TestData.Sql("SELECT STATUS FROM wh1." + table + " WHERE " + key + " = '" + id + "'").Rows[0][0];
        }
        #endregion

        [Fact]
        public void DeliveryOrdersAndTheirLinesAreInsertedQueriedUpdatedAndDeleted()
        {
            DeliveryOrderBLL bll = new DeliveryOrderBLL(TestData.Pub());
            DeliveryOrderDetailBLL detailBLL = new DeliveryOrderDetailBLL(TestData.Pub());
            string id = NewDeliveryOrder(5, 7);

            DeliveryOrderInfo read = bll.GetInfoByID(id);
            // Lines come back in line order. ConvertAll then ToArray lets Assert.Equal compare
            // them element by element.
            Assert.Equal(new[] { 10, 20 }, read.DeliveryOrderDetailInfos.ConvertAll(d => d.LineID).ToArray());
            // NewDeliveryOrder set no line status, so the New read back was filled in on insert.
            Assert.Equal("New", read.DeliveryOrderDetailInfos[1].Status);
            read.Destination = "Shanghai";
            Assert.Equal(id, bll.Update(read));
            // Query entity fields hold a condition fragment of operator and value, such as "=
            // 'id'" or "LIKE 'Shang%'". The one header found must match both the ID and the
            // destination that Update just wrote.
            DataSet found = bll.GetInfoByQueryEntity(new DeliveryOrderQueryEntity { DeliveryOrderID = "= '" + id + "'", Destination = "LIKE 'Shang%'", IsGetAll = true });
            Assert.Single(found.Tables[0].Rows);

            Assert.Equal(id, detailBLL.InsertDetail(new DeliveryOrderDetailInfo { DeliveryOrderID = id, LineID = 30, SkuID = "SKU3", OriginalQty = 2, Status = "New", CreatedBy = "tester" }));
            Assert.StartsWith("F8100_005", Assert.ThrowsAny<Exception>(() => detailBLL.InsertDetail(new DeliveryOrderDetailInfo { DeliveryOrderID = id, LineID = 30, CreatedBy = "tester" })).Message);
            // The line ID is passed as a string here, and the third argument is left null.
            DeliveryOrderDetailInfo line = detailBLL.GetDetailInfoByID(id, "30", null);
            line.OriginalQty = 3;
            // UpdateDetail answers with the header ID and line ID joined by a comma, for example
            // DO123,30.
            Assert.Equal(id + ",30", detailBLL.UpdateDetail(line));
            DataSet lines = detailBLL.GetDetaiInfolByQueryEntity(new DeliveryOrderDetailQueryEntity { DeliveryOrderID = "= '" + id + "'", OriginalQty = "= 3", IsGetAll = true });
            // The OriginalQty "= 3" filter matches only because UpdateDetail stored the new
            // quantity 3.
            Assert.Equal(30, Convert.ToInt32(lines.Tables[0].Rows[0]["LINE_ID"]));
            // DeleteDetail takes parallel lists of header IDs and line IDs and answers in the same
            // id,line form.
            Assert.Equal(id + ",30", detailBLL.DeleteDetail(new List<string> { id }, new List<string> { "30" }, null));

            // The order still exists here, so inserting its ID again is refused with F8100_004.
            // This check has to come before Delete.
            Assert.StartsWith("F8100_004", Assert.ThrowsAny<Exception>(() => bll.Insert(new DeliveryOrderInfo { DeliveryOrderID = id, CreatedBy = "tester" })).Message);
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Empty(detailBLL.GetDetailInfoListByID(id, null));
        }

        [Fact]
        public void ShippedOrdersBecomeDeliveryOrdersAndPodAndQuantitiesSetTheirStatus()
        {
            Func<string, int, int, string> shippedOrder = (sku, originalQty, shippedQty) =>
            {
                string orderID = TestData.NewID("SO");
                TestData.Exec(string.Format("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('{0}', 'O1', 'Standard', 'Shipped');"
                    + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY, SHIPPED_QTY) VALUES ('{0}', 1, 'O1', '{1}', 'Shipped', {2}, {3})", orderID, sku, originalQty, shippedQty));
                return orderID;
            };
            string order = shippedOrder("SKU1", 5, 4);
            DeliveryOrderBLL bll = new DeliveryOrderBLL(TestData.Pub());
            DeliveryOrderDetailInfo planned = Assert.Single(bll.GetDeliveryOrderInfoByOrderIDDocType(order, "ORDER").DeliveryOrderDetailInfos);
            Assert.Equal(new object[] { order, "1", "SKU1", 4m }, new object[] { planned.ExternOrderID, planned.ExternOrderLineID, planned.SkuID, planned.OriginalQty });

            // An empty delivery-order ID makes the import create a new delivery order and return
            // its ID.
            string id = bll.ImportFormShippingOrder(order, "");
            DeliveryOrderInfo read = bll.GetInfoByID(id);
            Assert.Equal(new object[] { order, "O1", "New" }, new object[] { read.ExternOrderID, read.OwnerID, read.Status });
            DeliveryOrderDetailInfo line = Assert.Single(read.DeliveryOrderDetailInfos);
            // The imported line is renumbered to 10 and holds 5, the order line's ORIGINAL_QTY,
            // not the 4 shown in the preview.
            Assert.Equal(new object[] { 10, "SKU1", 5m }, new object[] { line.LineID, line.SkuID, line.OriginalQty });

            read.Status = "POD";
            line.Status = "POD";
            line.AcceptQty = 5;
            // Header and line statuses and the accepted quantity are set on the objects before the
            // call. The call stores them and returns the delivery-order ID.
            Assert.Equal(id, bll.PODDeliveryOrderStatus(read));
            Assert.Equal("POD", Status("DELIVERY_ORDER", "DELIVERY_ORDER_ID", id));
            Assert.Equal(5m, new DeliveryOrderDetailBLL(TestData.Pub()).GetDetailInfoByID(id, "10", null).AcceptQty);

            DeliveryOrderDetailBLL detailBLL = new DeliveryOrderDetailBLL(TestData.Pub());
            // Derives a line status from a prior status and from loading and lost quantities,
            // measured against an original quantity of 5.
            Func<string, decimal, decimal, string> status = (was, loaded, lost) => detailBLL.GetDeliveryOrderDetailStatus(new DeliveryOrderDetailInfo { Status = was, OriginalQty = 5, LoadingQty = loaded, LoseQty = lost });
            // Traced: nothing loaded stays New; 2 of 5 gives PartLoaded; 5 of 5 gives Loaded; a
            // Dispatched line with 5 loaded gives InTransit; 5 loaded with 1 lost stays New.
            Assert.Equal(new[] { "New", "PartLoaded", "Loaded", "InTransit", "New" }, new[] { status("New", 0, 0), status("New", 2, 0), status("New", 5, 0), status("Dispatched", 5, 0), status("New", 5, 1) });

            // Passing the existing ID imports a second shipped order into the same delivery order
            // and returns that ID.
            Assert.Equal(id, bll.ImportFormShippingOrder(shippedOrder("SKU2", 2, 2), id));
            // The new line follows on as 20, so the lines read 10/SKU1 then 20/SKU2.
            Assert.Equal("10/SKU1,20/SKU2", string.Join(",", bll.GetInfoByID(id).DeliveryOrderDetailInfos.ConvertAll(d => d.LineID + "/" + d.SkuID)));
        }

        [Fact]
        public void DispatchLoadsTheOrderAndBillsOfLadingShipItAndPodSignsItOff()
        {
            // Driver and vehicle start Free, as the drivers test checks, so this dispatch can take
            // them.
            string[] cdv = NewCarrierDriverAndVehicle();
            string order = NewDeliveryOrder(5);
            // No DispatchID is set: the insert below names the dispatch and returns its ID.
            DispatchInfo dispatch = new DispatchInfo { Status = "New", IsActive = "Y", DispatchDetailInfos = new List<DispatchDetailInfo> { new DispatchDetailInfo { DeliveryOrderID = order } } };
            List<BolDetailInfo> bolLines = new List<BolDetailInfo> { new BolDetailInfo { DeliveryID = order, DeliveryLineID = "10", OwnerID = "OWN", SkuID = "SKU0", Qty = 5, Carrier = cdv[0], Driver = cdv[1], ActualEquipment = cdv[2] } };
            string dispatchID = new DispatchBLL(TestData.Pub()).InsertDispatchAndBolDetailList(dispatch, bolLines);

            // Inserting the dispatch with its bill-of-lading lines moves the delivery order to
            // Loaded and the driver and vehicle to Loading.
            Assert.Equal("Loaded", Status("DELIVERY_ORDER", "DELIVERY_ORDER_ID", order));
            DeliveryOrderAndDispatchDataInfo toLoad = new DeliveryOrderDetailBLL(TestData.Pub()).GetDetailInfoListByIDs(new List<string> { order })[0];
            Assert.Equal(new object[] { "10", 5m, 0m }, new object[] { toLoad.LINE_ID, toLoad.LOADING_QTY, toLoad.ResQty });
            Assert.Equal("Loading", Status("DRIVER", "DRIVER_ID", cdv[1]));
            Assert.Equal("Loading", Status("TRANSPORT_EQUIPMENT", "TRANSPORT_EQUIPMENT_ID", cdv[2]));
            // The dispatch insert created the bill of lading, so its ID is found through its
            // lines, filtered by dispatch ID.
            DataTable bolDetail = new BolDetailBLL(TestData.Pub()).GetInfoByQueryEntity(new BolDetailQueryEntity { DispatchID = "= '" + dispatchID + "'", IsGetAll = true }).Tables[0];
            string bolID = (string)bolDetail.Rows[0]["BOL_ID"];
            BolInfo bol = new BolBLL(TestData.Pub()).GetInfoByID(bolID);
            // The header took the vehicle given as ActualEquipment, and the quantity 5 from its
            // single line.
            Assert.Equal(cdv[2], bol.TransportEquipmentID);
            Assert.Equal(5m, bol.Qty);
            bol.Remark = "fragile";
            Assert.Equal(bolID, new BolBLL(TestData.Pub()).UpdateBol(bol));
            Assert.Equal("fragile", new BolBLL(TestData.Pub()).GetInfoByID(bolID).Remark);

            BolDetailBLL bolDetailBLL = new BolDetailBLL(TestData.Pub());
            // Writing the bill-of-lading lines back unchanged returns the dispatch ID. It also
            // moves the linked records: the order to Dispatched, the dispatch to Completed, and
            // the bill of lading and driver to OnTheWay.
            Assert.Equal(dispatchID, bolDetailBLL.UpdateBolDetailList(bolDetailBLL.GetBolDetailInfoListByID(bolID)));
            Assert.Equal("Dispatched", Status("DELIVERY_ORDER", "DELIVERY_ORDER_ID", order));
            Assert.Equal("Completed", Status("DISPATCH", "DISPATCH_ID", dispatchID));
            Assert.Equal("OnTheWay", Status("BOL", "BOL_ID", bolID));
            Assert.Equal("OnTheWay", Status("DRIVER", "DRIVER_ID", cdv[1]));
            // The same step adds a tracking row for the bill of lading that names the carrier.
            DataTable tracking = new TrackingDetailBLL(TestData.Pub()).GetTrackingByQueryList(new TrackingDetailQueryEntity { BolID = "= '" + bolID + "'", IsGetAll = true }).Tables[0];
            Assert.Equal(cdv[0], tracking.Rows[0]["CARRIER_ID"]);

            PodBLL podBLL = new PodBLL(TestData.Pub());
            DataTable pods = podBLL.GetInfoByQueryEntity(new PodQueryEntity { BolID = "= '" + bolID + "'", IsGetAll = true }).Tables[0];
            // A POD was also created along the way and is found by its bill-of-lading ID; its line
            // carries the 5 shipped.
            PodInfo pod = podBLL.GetInfoByID((string)pods.Rows[0]["POD_ID"]);
            Assert.Equal(5m, pod.PodDetailInfos[0].Qty);
            pod.Status = "POD";
            pod.PodDetailInfos[0].AcceptedQty = 5;
            // Confirming with status POD and all 5 accepted moves the order to POD and frees the
            // driver and vehicle, which this test dispatches again further down.
            Assert.Equal(pod.PodID, podBLL.ConFirm(pod));
            Assert.Equal("POD", Status("DELIVERY_ORDER", "DELIVERY_ORDER_ID", order));
            Assert.Equal("Free", Status("DRIVER", "DRIVER_ID", cdv[1]));
            Assert.Equal("Free", Status("TRANSPORT_EQUIPMENT", "TRANSPORT_EQUIPMENT_ID", cdv[2]));
            Assert.Equal(5m, new PodDetailBLL(TestData.Pub()).GetDetailInfoByID(pod.PodID, "10", null).AcceptedQty);

            // Deleting the dispatch also removes its bill of lading and that bill's lines.
            Assert.Equal(dispatchID, new DispatchBLL(TestData.Pub()).Delete(new List<string> { dispatchID }));
            Assert.Null(new BolBLL(TestData.Pub()).GetInfoByID(bolID));
            Assert.Empty(bolDetailBLL.GetBolDetailInfoListByID(bolID));

            // Line 10 of the bill of lading carries line 20 of the order: line 20 is dispatched, line 10 stays loaded.
            string two = NewDeliveryOrder(1, 2);
            string twoDispatch = new DispatchBLL(TestData.Pub()).InsertDispatchAndBolDetailList(new DispatchInfo { Status = "New", IsActive = "Y", DispatchDetailInfos = new List<DispatchDetailInfo> { new DispatchDetailInfo { DeliveryOrderID = two } } },
                new List<BolDetailInfo> { new BolDetailInfo { DeliveryID = two, DeliveryLineID = "20", OwnerID = "OWN", SkuID = "SKU1", Qty = 2, Carrier = cdv[0], Driver = cdv[1], ActualEquipment = cdv[2] } });
            string twoBol = (string)bolDetailBLL.GetInfoByQueryEntity(new BolDetailQueryEntity { DispatchID = "= '" + twoDispatch + "'", IsGetAll = true }).Tables[0].Rows[0]["BOL_ID"];
            Assert.Equal(twoDispatch, bolDetailBLL.UpdateBolDetailList(bolDetailBLL.GetBolDetailInfoListByID(twoBol)));
            DataTable twoLines = TestData.Sql("SELECT STATUS FROM wh1.DELIVERY_ORDER_DETAIL WHERE DELIVERY_ORDER_ID = '" + two + "' ORDER BY LINE_ID");
            Assert.Equal(new object[] { "Loaded", "Dispatched" }, new object[] { twoLines.Rows[0][0], twoLines.Rows[1][0] });
        }

        [Fact]
        public void DispatchesAndTheirLinesAreInsertedUpdatedAndDeletedOnce()
        {
            DispatchBLL bll = new DispatchBLL(TestData.Pub());
            DispatchDetailBLL detailBLL = new DispatchDetailBLL(TestData.Pub());
            string id = TestData.NewID("DS");
            Assert.Equal(id, bll.Insert(new DispatchInfo { DispatchID = id, Status = "New", IsActive = "Y", CreatedBy = "tester", DispatchDetailInfos = new List<DispatchDetailInfo> { new DispatchDetailInfo { LineID = 10, DeliveryOrderID = "DO1" } } }));
            // Reusing the dispatch ID is refused with F8200_002.
            Assert.StartsWith("F8200_002", Assert.ThrowsAny<Exception>(() => bll.Insert(new DispatchInfo { DispatchID = id, CreatedBy = "tester" })).Message);
            Assert.StartsWith("F8100_005", Assert.ThrowsAny<Exception>(() => detailBLL.InsertDetail(new DispatchDetailInfo { DispatchID = id, LineID = 10, CreatedBy = "tester" })).Message);
            Assert.Equal(id, detailBLL.InsertDetail(new DispatchDetailInfo { DispatchID = id, LineID = 20, DeliveryOrderID = "DO2", CreatedBy = "tester" }));

            DispatchInfo read = bll.GetInfoByID(id);
            // Lines come back in line order, 10 then 20.
            Assert.Equal(new[] { "DO1", "DO2" }, read.DispatchDetailInfos.ConvertAll(d => d.DeliveryOrderID).ToArray());
            read.Remark = "urgent";
            Assert.Equal(id, bll.Update(read));
            Assert.Single(bll.GetInfoByQueryEntity(new DispatchQueryEntity { DispatchID = "= '" + id + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);
            DispatchDetailInfo line = detailBLL.GetDetailInfoByID(id, "20", null);
            line.DeliveryOrderID = "DO3";
            // The return value is not checked; the query below proves that DO3 was stored.
            detailBLL.UpdateDetail(line);
            Assert.Single(detailBLL.GetDetaiInfolByQueryEntity(new DispatchDetailQueryEntity { DeliveryOrderID = "= 'DO3'", DispatchID = "= '" + id + "'", IsGetAll = true }).Tables[0].Rows);
            // Unlike delivery-order lines, the answer joins ID and line with " , ", for example
            // DS123 , 20.
            Assert.Equal(id + " , 20", detailBLL.DeleteDetail(new List<string> { id }, new List<string> { "20" }, null));

            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
            Assert.Empty(detailBLL.GetDetailInfoListByID(id, null));
        }

        [Fact]
        public void BillOfLadingLinesAreInsertedUpdatedAndDeletedWithDuplicatesRefused()
        {
            BolDetailBLL bll = new BolDetailBLL(TestData.Pub());
            string id = TestData.NewID("BL");
            // Insert returns the bill-of-lading ID, not the line.
            Assert.Equal(id, bll.Insert(new BolDetailInfo { BolID = id, LineID = 10, DeliveryID = "DO1", Qty = 4, Status = "New", CreatedBy = "tester" }));
            Assert.StartsWith("F8200_001", Assert.ThrowsAny<Exception>(() => bll.Insert(new BolDetailInfo { BolID = id, LineID = 10, CreatedBy = "tester" })).Message);
            BolDetailInfo line = bll.GetInfoByID(id, "10");
            line.Qty = 6;
            Assert.Equal(id, bll.Update(line));
            // Matches only after Update stored quantity 6.
            Assert.Single(bll.GetInfoByQueryEntity(new BolDetailQueryEntity { BolID = "= '" + id + "'", Qty = "= 6", IsGetAll = true }).Tables[0].Rows);
            Assert.Equal(id, bll.Insert(new BolDetailInfo { BolID = id, LineID = 30, DeliveryID = "DO1", Qty = 1, Status = "New", CreatedBy = "tester" }));
            Assert.Equal(id, bll.Delete(new List<string> { id }, new List<string> { "10" }));
            Assert.Null(bll.GetInfoByID(id, "10"));
            Assert.NotNull(bll.GetInfoByID(id, "30"));

            // Planning for a vehicle, then regrouping by the vehicle used: the old bill of lading goes, a new one takes the order.
            string[] cdv = NewCarrierDriverAndVehicle();
            string order = NewDeliveryOrder(4);
            // Planning the order against the vehicle's ID yields one line. It takes the vehicle as
            // planned equipment, its type TRUCK, its carrier, and the order type Indoors as
            // transport mode.
            BolDetailInfo planned = Assert.Single(bll.GetBolDetailInfoByDeliveryOrderIDsAndEquipmentTypeID(new List<string> { order }, cdv[2], null));
            Assert.Equal(new object[] { order, cdv[2], "TRUCK", cdv[0], "Indoors" }, new object[] { planned.DeliveryID, planned.PlanEquipment, planned.PlanEquipmentType, planned.Carrier, planned.TransportMode });
            Assert.Equal(id, bll.Insert(new BolDetailInfo { BolID = id, LineID = 20, DeliveryID = order, Status = "New", CreatedBy = "tester" }));
            planned.BolID = id;
            planned.ActualEquipment = cdv[2];
            // The call answers with an empty string here.
            Assert.Equal("", bll.InsertBolDetailList(new List<BolDetailInfo> { planned }));
            Assert.Null(bll.GetInfoByID(id, "20"));
            Assert.Equal(new object[] { order, cdv[2], "New" }, new object[] { bll.GetInfoByID(planned.BolID, "10").DeliveryID, bll.GetInfoByID(planned.BolID, "10").ActualEquipment, bll.GetInfoByID(planned.BolID, "10").Status });
        }

        [Fact]
        public void PodsAreInsertedAndSigningOffMovesOrderDriverAndVehicle()
        {
            string[] cdv = NewCarrierDriverAndVehicle();
            string order = NewDeliveryOrder(3);
            PodBLL bll = new PodBLL(TestData.Pub());
            PodDetailBLL detailBLL = new PodDetailBLL(TestData.Pub());
            string id = TestData.NewID("PD");
            PodInfo pod = new PodInfo { PodID = id, DeliveryID = order, DriverID = cdv[1], EquipmentID = cdv[2], CarrierID = cdv[0], Status = "New", CreatedBy = "tester",
                PodDetailInfos = new List<PodDetailInfo> { new PodDetailInfo { PodID = id, LineID = 10, DeliveryID = order, DeliveryLineID = "10", Qty = 3, Status = "New" } } };
            Assert.Equal(id, bll.Insert(pod));
            Assert.StartsWith("F8500_001", Assert.ThrowsAny<Exception>(() => bll.Insert(new PodInfo { PodID = id, CreatedBy = "tester" })).Message);
            Assert.StartsWith("F8500_002", Assert.ThrowsAny<Exception>(() => detailBLL.InsertDetail(new PodDetailInfo { PodID = id, LineID = 10, CreatedBy = "tester" })).Message);

            pod = bll.GetInfoByID(id);
            // Only the rejected quantity changes, 1 of 3, before Update.
            pod.PodDetailInfos[0].RejectedQty = 1;
            Assert.Equal(id, bll.Update(pod));
            // After that update the order and its line read SignOff and the driver and vehicle
            // BackHaul, unlike the Free that POD confirmation gives.
            Assert.Equal("SignOff", Status("DELIVERY_ORDER", "DELIVERY_ORDER_ID", order));
            // The order has one line, so the first detail row found by order ID covers it.
            Assert.Equal("SignOff", Status("DELIVERY_ORDER_DETAIL", "DELIVERY_ORDER_ID", order));
            Assert.Equal("BackHaul", Status("DRIVER", "DRIVER_ID", cdv[1]));
            Assert.Equal("BackHaul", Status("TRANSPORT_EQUIPMENT", "TRANSPORT_EQUIPMENT_ID", cdv[2]));
            Assert.Single(detailBLL.GetDetaiInfolByQueryEntity(new PodDetailQueryEntity { PodID = "= '" + id + "'", RejectedQty = "= 1", IsGetAll = true }).Tables[0].Rows);

            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
            // This detail lookup takes only the POD ID.
            Assert.Empty(detailBLL.GetDetailInfoListByID(id));
        }

        [Fact]
        public void TrackingRowsGetNumbersAndAreQueriedUpdatedAndDeleted()
        {
            TrackingDetailBLL bll = new TrackingDetailBLL(TestData.Pub());
            // No TrackingID is given, so Insert makes one and returns it; the check below expects
            // 10 characters.
            string bol = TestData.NewID("BL"), id = bll.Insert(new TrackingDetailInfo { DeliveryOrderID = "DO1", BolID = bol, CreatedBy = "tester" });
            Assert.Equal(10, id.Length);
            // The only row for this fresh bill-of-lading ID must be the one just inserted.
            Assert.Equal(id, Assert.Single(bll.GetInfoByQueryEntity(new TrackingDetailQueryEntity { BolID = "= '" + bol + "'", IsGetAll = true }).Tables[0].Rows.Cast())["TRACKING_ID"]);
            // The unfiltered listing includes the new row too.
            Assert.Contains(id, bll.GetAllInfo().Tables[0].Rows.Cast().ConvertAll(r => r["TRACKING_ID"]));
            TrackingDetailInfo read = bll.GetInfoByID(id);
            read.DeliveryOrderID = "DO2";
            Assert.Equal(id, bll.Update(read));
            Assert.Equal("DO2", bll.GetInfoByID(id).DeliveryOrderID);
            // A second insert with that explicit ID is refused with F8400_001.
            Assert.StartsWith("F8400_001", Assert.ThrowsAny<Exception>(() => bll.Insert(new TrackingDetailInfo { TrackingID = id, CreatedBy = "tester" })).Message);
            Assert.Equal(id, bll.Delete(new List<string> { id }));
            Assert.Null(bll.GetInfoByID(id));
        }

        [Fact]
        public void DriversAndVehiclesStartFreeAndAreQueriedUpdatedAndDeleted()
        {
            string[] cdv = NewCarrierDriverAndVehicle();
            DriverBLL drivers = new DriverBLL(TestData.Pub());
            TransportEquipmentBLL vehicles = new TransportEquipmentBLL(TestData.Pub());
            // The new driver starts Free, and the carrier has exactly one active vehicle, the one
            // the helper added.
            Assert.Single(drivers.GetInfoByQueryEntity(new DriverQueryEntity { DriverID = "= '" + cdv[1] + "'", Status = "= 'Free'", IsGetAll = true }).Tables[0].Rows);
            Assert.Single(vehicles.GetInfoByQueryEntity(new TransportEquipmentQueryEntity { CarrierID = "= '" + cdv[0] + "'", IsActive = "= 'Y'", IsGetAll = true }).Tables[0].Rows);

            // An existing driver ID is refused with F2510_001, an existing vehicle ID with
            // F2520_001, and a vehicle for an unknown carrier with F2520_002.
            Assert.StartsWith("F2510_001", Assert.ThrowsAny<Exception>(() => drivers.Insert(new DriverInfo { DriverID = cdv[1], CarrierID = cdv[0], CreatedBy = "tester" })).Message);
            Assert.StartsWith("F2520_001", Assert.ThrowsAny<Exception>(() => vehicles.Insert(new TransportEquipmentInfo { TransportEquipmentID = cdv[2], CarrierID = cdv[0], CreatedBy = "tester" })).Message);
            Assert.StartsWith("F2520_002", Assert.ThrowsAny<Exception>(() => vehicles.Insert(new TransportEquipmentInfo { TransportEquipmentID = TestData.NewID("TE"), CarrierID = "NO_SUCH", CreatedBy = "tester" })).Message);
            string other = TestData.NewID("CA");
            new CarrierBLL(TestData.Pub()).Insert(new CarrierInfo { CarrierID = other, Company = "Other", IsActive = "Y", CreatedBy = "tester" });
            // The carrier other exists but was never granted to tester as the helper's carrier
            // was. Driver and vehicle inserts for it fail with a message made of a leading space,
            // F2140_002 and the carrier ID.
            Assert.StartsWith(" F2140_002: " + other, Assert.ThrowsAny<Exception>(() => drivers.Insert(new DriverInfo { DriverID = TestData.NewID("DR"), CarrierID = other, CreatedBy = "tester" })).Message);
            Assert.StartsWith(" F2140_002: " + other, Assert.ThrowsAny<Exception>(() => vehicles.Insert(new TransportEquipmentInfo { TransportEquipmentID = TestData.NewID("TE"), CarrierID = other, CreatedBy = "tester" })).Message);

            // GetInfoByID returns a value that must be cast to the entity type here.
            DriverInfo driver = (DriverInfo)drivers.GetInfoByID(cdv[1]);
            driver.DriverName = "Li Lei";
            Assert.Equal(cdv[1], drivers.Update(driver));
            Assert.Single(drivers.GetInfoByQueryEntity(new DriverQueryEntity { DriverID = "= '" + cdv[1] + "'", DriverName = "= 'Li Lei'", IsGetAll = true }).Tables[0].Rows);
            TransportEquipmentInfo vehicle = (TransportEquipmentInfo)vehicles.GetInfoByID(cdv[2]);
            vehicle.EquipmentTypeID = "VAN";
            Assert.Equal(cdv[2], vehicles.Update(vehicle));
            Assert.Equal("VAN", ((TransportEquipmentInfo)vehicles.GetInfoByID(cdv[2])).EquipmentTypeID);
            // Delete answers with the deleted ID; only the driver is checked as gone afterwards.
            Assert.Equal(cdv[1], drivers.Delete(new List<string> { cdv[1] }));
            Assert.Equal(cdv[2], vehicles.Delete(new List<string> { cdv[2] }));
            Assert.Null(drivers.GetInfoByID(cdv[1]));
        }

        [Fact]
        public void LoadsAreInsertedQueriedUpdatedAndDeletedWithTheirLines()
        {
            LoadBLL bll = new LoadBLL(TestData.Pub());
            string id = TestData.NewID("LD");
            // The header goes in with two lines: 10 for SO1 and 20 for SO2.
            LoadHeaderInfo load = new LoadHeaderInfo { LoadID = id, Status = "New", LoadDetailInfos = new List<LoadDetailInfo> { new LoadDetailInfo { LineID = 10, OrderID = "SO1", Status = "New" }, new LoadDetailInfo { LineID = 20, OrderID = "SO2", Status = "New" } } };
            Assert.Equal(id, bll.InsertLoadInfo(load));
            // Reusing the load ID is refused with a fixed message, compared whole rather than by
            // prefix.
            Assert.Equal("此装车单号已存在!", Assert.ThrowsAny<Exception>(() => bll.InsertLoadInfo(new LoadHeaderInfo { LoadID = id })).Message);
            Assert.Single(bll.GetLoadByQueryEntity(new LoadHeaderQueryEntity { LoadID = "= '" + id + "'", Status = "= 'New'", IsGetAll = true }).Tables[0].Rows);
            // The unfiltered load listing includes the new load.
            Assert.Contains(id, bll.GetAllLoad().Tables[0].Rows.Cast().ConvertAll(r => r["LOAD_ID"]));

            load.Status = "Loaded";
            // Updating the header stores the new status Loaded.
            Assert.Equal(id, bll.UpdateLoadInfo(load));
            Assert.Equal("Loaded", Status("LOAD_HEADER", "LOAD_ID", id));
            Assert.Equal(id + "/20", bll.DeleteLoadDetailInfo(id, new List<string> { "20" }));
            // COUNT(*) arrives as a long and the pattern converts it; any other type gives -1 so
            // the check fails. One of the two lines remains.
            Assert.Equal(1, TestData.Sql("SELECT COUNT(*) FROM wh1.LOAD_DETAIL WHERE LOAD_ID = '" + id + "'").Rows[0][0] is long n ? (int)n : -1);
            Assert.Equal(id, bll.DeleteLoadInfo(new List<string> { id }));
            Assert.Empty(TestData.Sql("SELECT 1 FROM wh1.LOAD_DETAIL WHERE LOAD_ID = '" + id + "'").Rows);
        }

        [Fact]
        public void VanningPacksOrderLinesIntoContainers()
        {
            string order = TestData.NewID("SO"), carton = TestData.NewID("CT");
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('" + order + "', 'O1', 'Standard', 'Picked')");
            TestData.Exec("INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY) VALUES ('" + order + "', 1, 'O1', 'SKU1', 'Picked', 5)");
            // The carton type registered here is used as the container type for packing.
            new CartonBLL(TestData.Pub()).Insert(new CartonInfo { CartonType = carton, CreatedBy = "tester" });
            VanningBLL bll = new VanningBLL(TestData.Pub());
            // Without a VanningID the insert names the vanning and returns its ID.
            string id = bll.InsertVanning(new VanningInfo { OrderID = order, OrderType = "ORDER", VanningType = "ByOrderDetail", Status = "New", IsActive = "Y" });
            // Reusing the vanning ID is refused with a fixed message, compared whole.
            Assert.Equal("此装箱单号已存在!", Assert.ThrowsAny<Exception>(() => bll.InsertVanning(new VanningInfo { VanningID = id, OrderID = order })).Message);
            VanningDetailInfo packed = new VanningDetailInfo { VanningID = id, ContainerID = "C1", ContainerType = carton, OrderID = order, OrderLineID = "1", OwnerID = "O1", SkuID = "SKU1", Qty = 3, IsActive = "Y" };
            // InsertVanningDetail answers with each container ID followed by a comma, here C1,.
            Assert.Equal("C1,", bll.InsertVanningDetail(new List<VanningDetailInfo> { packed }));
            // Inserting the same container line again is refused with F7600_002.
            Assert.StartsWith("F7600_002", Assert.ThrowsAny<Exception>(() => bll.InsertVanningDetail(new List<VanningDetailInfo> { packed })).Message);

            List<VanningDetailInfo> lines = bll.GetVanningDetailByID(id, "C1");
            // The first row pairs the order line's 5 to pack with 3 packed in all and 3 in C1. The
            // list ends with one more row that carries the container type.
            Assert.Equal(new object[] { "1", 5m, 3m, 3m }, new object[] { lines[0].OrderLineID, lines[0].TotalQty, lines[0].Amount, lines[0].Qty });
            Assert.Equal(carton, lines[1].ContainerType);
            packed.Qty = 5;
            // UpdateVanningDetail answers with the container ID and no trailing comma.
            Assert.Equal("C1", bll.UpdateVanningDetail(new List<VanningDetailInfo> { packed }));
            // C1 now holds 5, and the vanning still has a single detail line.
            Assert.Equal(5m, Assert.Single(bll.GetVanningByID(id).VanningDetailInfos).Qty);
            VanningInfo vanning = bll.GetVanningByID(id);
            vanning.Remark = "two boxes";
            Assert.Equal(id, bll.UpdateVanning(vanning));
            Assert.Equal("two boxes", bll.GetVanningByID(id).Remark);
            Assert.Single(bll.GetVanningInfoByQueryEntity(new VanningQueryEntity { OrderID = "= '" + order + "'", IsGetAll = true }).Tables[0].Rows);

            // Container deletes answer vanning/container; and vanning deletes answer vanning; for
            // each item.
            Assert.Equal(id + "/C1;", bll.DeleteVanningContainer(id, new List<string> { "C1" }));
            Assert.Equal(id + ";", bll.DeleteVanning(new List<string> { id }));
            Assert.Null(bll.GetVanningByID(id));
        }

        [Fact]
        public void VanningListsThePicksOfAnOrderAndTheLinesAndPicksOfAWave()
        {
            // Two orders, a and b, go into one wave; a's line and pick hold 4, b's hold 6.
            string wave = TestData.NewID("WV"), a = TestData.NewID("SOA"), b = TestData.NewID("SOB"), carton = TestData.NewID("CT");
            new CartonBLL(TestData.Pub()).Insert(new CartonInfo { CartonType = carton, CreatedBy = "tester" });
            new WaveBLL(TestData.Pub()).InsertWave(new WaveInfo { WaveID = wave, Status = "New", CreatedBy = "tester" });
            foreach (string order in new[] { a, b })
            {
                TestData.Exec(string.Format("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('{0}', 'O1', 'Standard', 'Picked');"
                    + "INSERT INTO wh1.ORDER_DETAIL (ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, STATUS, ORIGINAL_QTY) VALUES ('{0}', 1, 'O1', 'SKU1', 'Picked', {1});"
                    + "INSERT INTO wh1.PICK_DETAIL (PICK_DETAIL_ID, ORDER_ID, ORDER_LINE_ID, OWNER_ID, SKU_ID, QTY, STATUS) VALUES ('P{0}', '{0}', 1, 'O1', 'SKU1', {1}, 'Picked')", order, order == a ? 4 : 6));
                // InsertWaveDetail answers with the order ID added to the wave.
                Assert.Equal(order, new WaveDetailBLL(TestData.Pub()).InsertWaveDetail(new WaveDetailInfo { WaveID = wave, OrderID = order, ProcessStatus = "Picked", CreatedBy = "tester" }));
            }
            VanningBLL bll = new VanningBLL(TestData.Pub());
            // Starts a vanning for the given order or wave and type, and packs 3 of order a's pick
            // into C1. It returns C1's listing without its last row, which carries the container
            // type.
            Func<string, string, string, List<VanningDetailInfo>> packed = (orderID, orderType, vanningType) =>
            {
                string id = bll.InsertVanning(new VanningInfo { OrderID = orderID, OrderType = orderType, VanningType = vanningType, Status = "New", IsActive = "Y" });
                bll.InsertVanningDetail(new List<VanningDetailInfo> { new VanningDetailInfo { VanningID = id, ContainerID = "C1", ContainerType = carton, OrderID = a, OrderLineID = "1", PickDetailID = "P" + a, Qty = 3, IsActive = "Y" } });
                List<VanningDetailInfo> lines = bll.GetVanningDetailByID(id, "C1");
                Assert.Equal(carton, lines[lines.Count - 1].ContainerType);
                return lines.GetRange(0, lines.Count - 1);
            };
            // Each line: what there is to pack, what the vanning packed, what container C1 holds.
            Converter<VanningDetailInfo, string> line = d => d.OrderID + "|" + (d.PickDetailID ?? d.OrderLineID) + "|" + d.TotalQty + "|" + d.Amount + "|" + d.Qty;
            // Quantities appear with five decimal places as read back, while rows with nothing
            // packed show 0 and 0. Traced for a: 4 to pack, 3 packed, 3 in C1; for b: 6, 0, 0.
            string picked = a + "|P" + a + "|4.00000|3.00000|3.00000", other = "|6.00000|0|0";
            // Packing by pick for a single order lists only that order's pick.
            Assert.Equal(new[] { picked }, packed(a, "ORDER", "ByPickDetail").ConvertAll(line).ToArray());
            // For a wave, the same packing lists the picks of both orders, with b's untouched.
            Assert.Equal(new[] { picked, b + "|P" + b + other }, packed(wave, "WAVE", "ByPickDetail").ConvertAll(line).ToArray());
            // By order line no PickDetailID is set, so the converter falls back to order line ID
            // 1.
            Assert.Equal(new[] { a + "|1|4.00000|3.00000|3.00000", b + "|1" + other }, packed(wave, "WAVE", "ByOrderDetail").ConvertAll(line).ToArray());
            // An order ID that doesn't exist is refused with a fixed message.
            Assert.Equal("此订单不存在!", Assert.ThrowsAny<Exception>(() => bll.InsertVanning(new VanningInfo { OrderID = TestData.NewID("NO"), OrderType = "ORDER" })).Message);
        }

        [Fact]
        public void ShippingOrdersAreLoadedAndTheLoadStatusReachesThem()
        {
            string order = TestData.NewID("SO");
            // The order is inserted as a header only, with status Picked.
            TestData.Exec("INSERT INTO wh1.ORDERS (ORDER_ID, OWNER_ID, TYPE, STATUS) VALUES ('" + order + "', 'O1', 'Standard', 'Picked')");
            LoadBLL bll = new LoadBLL(TestData.Pub());
            // With no LoadID, the insert names the load and returns its ID.
            string id = bll.InsertLoadInfo(new LoadHeaderInfo { Status = "New" });
            // Loading answers with the load ID, a slash and the line, here 10.
            Assert.Equal(id + "/10", bll.InsertLoadDetailInfo(order, id, "10"));
            // The same order on the same load is refused even under another line ID, 20.
            Assert.Equal("此发货订单在本车已装车!", Assert.ThrowsAny<Exception>(() => bll.InsertLoadDetailInfo(order, id, "20")).Message);
            Assert.Equal(order, Assert.Single(bll.GetLoadByID(id).LoadDetailInfos).OrderID);
            // Sets the status on the load's lines and on the orders they carry, and answers with
            // that status.
            Assert.Equal("Cancelled", bll.UpdateLoadAndOrderStatusByLoadID("Cancelled", id));
            Assert.Equal("Cancelled", Status("ORDERS", "ORDER_ID", order));
            Assert.Equal("Cancelled", Status("LOAD_DETAIL", "LOAD_ID", id));
        }
    }
}
