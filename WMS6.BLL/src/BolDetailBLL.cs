/*
 * Handles bill-of-lading detail lines: single-row reads, inserts, updates and deletes, bulk
 * regrouping of lines into new bills by actual vehicle, and the dispatch step that marks shipments
 * on the way and creates proof-of-delivery records. A constructor first resolves the warehouse to
 * a list of database IDs: reads use its first entry, while most writes pass the whole list. Each
 * write method opens its own connection and transaction on a new DataBase, rolls back and hands
 * any exception to CommonErrorHandler, and closes the connection in finally. The overload of
 * InsertBolDetailList that takes a DataBase and transaction instead runs inside the caller's
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    public class BolDetailBLL
    {
        /// <summary>
        /// Static data-access objects are created once per AppDomain and shared by every instance,
        /// so they must not keep per-call state; the connection and transaction are passed in on
        /// each write.
        /// </summary>
        private static readonly IBolDetailDA BolDetailDA = DataAccess.CreateBolDetailDA();
        private static readonly IBolDA BolDA = DataAccess.CreateBolDA();
        private static readonly IDeliveryOrderDA DeliveryOrderDA = DataAccess.CreateDeliveryOrderDA();
        private static readonly ITransportEquipmentDA TransportEquipmentDA = DataAccess.CreateTransportEquipmentDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs for the current warehouse, set only by the constructors that take a
        /// warehouse. Index 0 is used for reads and sequence numbers, and the full list is used for
        /// most inserts, updates and deletes.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only when the PubParasInfo constructor finds a database ID. Write methods read
        /// UserID and UserLanguage from it, so those methods need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so every method that indexes dataBaseID[0]
        /// throws NullReferenceException on an instance built this way.
        /// </summary>
        public BolDetailBLL()
        {

        }

        /// <summary>
        /// Alerts C001 when the warehouse resolves to no database IDs and C002 when the warehouse
        /// is empty. pubParasInfo stays null here, so methods that read pubParasInfo.UserID or
        /// UserLanguage fail on this instance.
        /// </summary>
        public BolDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Does the same lookup as the string constructor but passes the user's language to the
        /// alerts. It keeps the parameters only when a database ID was found.
        /// </summary>
        public BolDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new global::WMS6.DataEntity.PubParasInfo();
                    // Stores the caller's own object by reference, so later changes the caller
                    // makes to it are seen by this instance.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取所有BolDetail信息
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllInfo()
        {
            return BolDetailDA.GetAllBolDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 依据BolDetailQueryEntity获取BolDetail信息
        /// </summary>
        /// <param name="bolDetailQuery">BolDetailQuery</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(BolDetailQueryEntity bolDetailQuery)
        {
            // Collects one text fragment per filled-in filter: the column name followed by the raw
            // field value, for example BolID "X" gives " BOL_ID X". Empty or null fields add
            // nothing, so an all-empty query entity gives an empty list.
            List<string> BolDetailQueryList = new List<string>();

            if (!string.IsNullOrEmpty(bolDetailQuery.BolID))
            {
                BolDetailQueryList.Add(" BOL_ID " + bolDetailQuery.BolID);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.DeliveryID))
            {
                BolDetailQueryList.Add(" DELIVERY_ID " + bolDetailQuery.DeliveryID);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.OwnerID))
            {
                BolDetailQueryList.Add(" OWNER_ID " + bolDetailQuery.OwnerID);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.SkuID))
            {
                BolDetailQueryList.Add(" SKU_ID " + bolDetailQuery.SkuID);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.DispatchID))
            {
                BolDetailQueryList.Add(" DISPATCH_ID " + bolDetailQuery.DispatchID);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.PlanEquipment))
            {
                BolDetailQueryList.Add(" PLAN_EQUIPMENT " + bolDetailQuery.PlanEquipment);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.ActualEquipment))
            {
                // The ActualEquipment filter is matched against the ACTUAL_EQUIPMENT_TYPE column,
                // not an ACTUAL_EQUIPMENT column.
                BolDetailQueryList.Add(" ACTUAL_EQUIPMENT_TYPE " + bolDetailQuery.ActualEquipment);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.Driver))
            {
                BolDetailQueryList.Add(" DRIVER " + bolDetailQuery.Driver);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.Carrier))
            {
                BolDetailQueryList.Add(" CARRIER " + bolDetailQuery.Carrier);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.DispatchedBy))
            {
                BolDetailQueryList.Add(" DISPATCHED_BY " + bolDetailQuery.DispatchedBy);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.TransportMode))
            {
                BolDetailQueryList.Add(" TRANSPORT_MODE " + bolDetailQuery.TransportMode);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.TransportType))
            {
                BolDetailQueryList.Add(" TRANSPORT_TYPE " + bolDetailQuery.TransportType);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.Qty))
            {
                BolDetailQueryList.Add(" QTY " + bolDetailQuery.Qty);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.PackID))
            {
                BolDetailQueryList.Add(" PACK_ID " + bolDetailQuery.PackID);
            }

            if (!string.IsNullOrEmpty(bolDetailQuery.IsActive))
            {
                BolDetailQueryList.Add(" IS_ACTIVE " + bolDetailQuery.IsActive);
            }

            // The fragments and the original entity both go to the data layer, which builds and
            // runs the query against the first database ID.
            DataSet resultDataSet = BolDetailDA.GetBolDetailByQueryList(BolDetailQueryList, bolDetailQuery, dataBaseID[0]);
            return resultDataSet;
        }

        /// <summary>
        /// 依据ID，获取BolDetail实体
        /// </summary>
        /// <param name="bolDetailID">BolDetailID</param>
        /// <returns>BolDetailInfo</returns>
        public BolDetailInfo GetInfoByID(string bolDetailID, string lineID)
        {
            // A detail row is identified by the pair of BOL ID and line ID.
            return BolDetailDA.GetBolDetailByID(bolDetailID, lineID, dataBaseID[0]);
        }

        /// <summary>
        /// 依据ID，获取BolDetail实体列表
        /// </summary>
        /// <param name="bolDetailID">BolDetailID</param>
        /// <returns>BolDetailInfo列表</returns>
        public List<BolDetailInfo> GetBolDetailInfoListByID(string bolDetailID)
        {
            // Returns every detail line stored under one BOL ID.
            return BolDetailDA.GetBolDetailListByID(bolDetailID, dataBaseID[0]);
        }

        /// <summary>
        /// 插入BolDetailInfo
        /// </summary>
        /// <param name="obj">BolDetailInfo</param>
        /// <returns>Bol号</returns>
        public string Insert(object obj)
        {
            // Returns the BOL ID of the inserted row. It returns an empty string when no row was
            // inserted or when an exception caused a rollback.
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                BolDetailInfo bolInfo = obj as BolDetailInfo;

                /////////////若没有该BolDetailID，则生成该BolDetailID
                if (!string.IsNullOrEmpty(bolInfo.BolID))
                {
                    // A caller-supplied BOL ID is checked against the existing BOL ID and line ID
                    // pair inside the transaction; when the check returns true, alert F8200_001 is
                    // raised with that ID.
                    if (BolDetailDA.CheckBolDetailIDUnique(dataBase, tran, bolInfo.BolID, bolInfo.LineID.ToString(), dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8200_001", pubParasInfo.UserLanguage, new List<string> { bolInfo.BolID });
                    }
                }
                else
                {
                    // An empty BOL ID is replaced by the next number from the BOL_DETAIL sequence,
                    // drawn in the same transaction so that a rollback also covers the drawn
                    // number.
                    bolInfo.BolID = commonMethod.GenNextNumStr(dataBase, tran, "BOL_DETAIL", dataBaseID[0]);
                }
                // The updater is copied from the creator, and both timestamps are set to the
                // current local time.
                bolInfo.UpdatedBy = bolInfo.CreatedBy;
                bolInfo.CreatedDate = DateTime.Now;
                bolInfo.UpdatedDate = DateTime.Now;

                // The audit row is written only when the insert reports at least one affected row.
                // It shares the transaction, so the insert and its audit commit or roll back
                // together.
                if (BolDetailDA.InsertBolDetail(dataBase, tran, bolInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    // A null before-image marks this audit entry as a pure insert.
                    auditData.InsertAuditData<BolDetailInfo>(dataBase, tran, null, bolInfo, AuditAction.Insert, pubParasInfo.UserID, "BOL_DETAIL", dataBaseID[0]);
                    result = bolInfo.BolID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Query);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// 更新BolDetail信息
        /// </summary>
        /// <param name="obj">BolDetailInfo</param>
        /// <returns>Bol号</returns>
        public string Update(object obj)
        {
            // Returns the BOL ID when the update reports affected rows and an empty string
            // otherwise. The BOL ID and LineID of the passed object select the row.
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                BolDetailInfo bolDetailInfo = obj as BolDetailInfo;
                bolDetailInfo.UpdatedDate = DateTime.Now;

                // The row's current state is read before the update so the audit entry can hold
                // both the before and after images.
                BolDetailInfo beforeDetailInfo = BolDetailDA.GetBolDetailByID(dataBase, tran, bolDetailInfo.BolID, bolDetailInfo.LineID.ToString(), dataBaseID[0]);

                // This update overload and the audit overload below take no DataBase or
                // transaction arguments.
                if (BolDetailDA.UpdateBolDetail(bolDetailInfo, dataBaseID) > 0)
                {
                    //插入Data_Audit
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<BolDetailInfo>(beforeDetailInfo, bolDetailInfo, AuditAction.Update, pubParasInfo.UserID, "BOL_DETAIL", dataBaseID[0]);
                    result = bolDetailInfo.BolID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Query);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// 删除BolDetail信息
        /// </summary>
        /// <param name="bolDetailIDs">Bol号列表</param>
        /// <param name="lineIDs">行号列表</param>
        /// <returns>Bol号</returns>
        public string Delete(List<string> bolDetailIDs, List<string> lineIDs)
        {
            // bolDetailIDs and lineIDs are paired by index: entry i of each names one row, so
            // lineIDs must have at least as many entries as bolDetailIDs.
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // Before-images are read first because the rows no longer exist after the delete,
                // and each audit entry needs the deleted row's content.
                List<BolDetailInfo> beforeBDIs = new List<BolDetailInfo>();
                BolDetailInfo beforeInfo = null;
                for (int i = 0; i < bolDetailIDs.Count; i++)
                {
                    beforeInfo = BolDetailDA.GetBolDetailByID(dataBase, tran, bolDetailIDs[i], lineIDs[i], dataBaseID[0]);
                    beforeBDIs.Add(beforeInfo);
                }
                AuditDataBLL auditData = new AuditDataBLL();
                // All pairs are deleted in one call; audit entries and the result string are
                // produced only when it reports affected rows.
                if (BolDetailDA.DeleteBolDetail(dataBase, tran, bolDetailIDs, lineIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < bolDetailIDs.Count; i++)
                    {
                        // Here the audit call receives the whole database ID list, whereas Insert
                        // and Update pass dataBaseID[0].
                        auditData.InsertAuditData<BolDetailInfo>(dataBase, tran, beforeBDIs[i], null, AuditAction.Delete, pubParasInfo.UserID, "BOL_DETAIL", dataBaseID);
                        // Builds a comma-separated list of the deleted BOL IDs, for example B1 and
                        // B2 give "B1,B2," before the trailing comma is cut; a BOL that appears in
                        // several pairs is listed once per pair.
                        result = result + bolDetailIDs[i] + ",";
                    }
                    result = result.Substring(0, result.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Query);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// 插入BolDetail
        /// </summary>
        public string InsertBolDetailList(List<BolDetailInfo> bolDetailInfos)
        {
            // result is never reassigned, so this method returns an empty string whether it
            // commits or rolls back.
            string result = string.Empty;
            // The local string hides the field: the first database ID goes to the sequence
            // generator, while this.dataBaseID (the list) goes to the delete and insert calls.
            string dataBaseID = this.dataBaseID[0];

            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                if (bolDetailInfos != null && bolDetailInfos.Count > 0)
                {
                    List<string> deleteBolIDs = new List<string>();
                    Dictionary<string, string> addBolIDs = new Dictionary<string, string>();

                    // A single pass collects each distinct existing BOL ID for removal and draws
                    // one new BOL ID per distinct ActualEquipment in first-seen order. For
                    // example, lines on vehicles A, B, A that all sit on BOL X give one deletion
                    // (X) and two new IDs. A null ActualEquipment makes Dictionary.ContainsKey
                    // throw ArgumentNullException.
                    for (int i = 0; i < bolDetailInfos.Count; i++)
                    {//以实际配送车型分组,卸载原BOL,重新生成BOL
                        if (!string.IsNullOrEmpty(bolDetailInfos[i].BolID) && !deleteBolIDs.Contains(bolDetailInfos[i].BolID))
                        {
                            deleteBolIDs.Add(bolDetailInfos[i].BolID);
                        }
                        if (!addBolIDs.ContainsKey(bolDetailInfos[i].ActualEquipment))
                        {
                            string tempAddBolID = commonMethod.GenNextNumStr(dataBase, tran, "BOL_DETAIL", dataBaseID);
                            addBolIDs.Add(bolDetailInfos[i].ActualEquipment, tempAddBolID);
                        }
                    }
                    if (deleteBolIDs != null && deleteBolIDs.Count > 0)
                    {
                        // Detail rows are removed by BOL ID alone, with no line IDs, before the
                        // lines are reinserted under their new BOL IDs.
                        BolDetailDA.DeleteBolDetail(dataBase, tran, deleteBolIDs, this.dataBaseID);//移除运单
                    }

                    foreach (KeyValuePair<string, string> keyVal in addBolIDs)
                    {
                        // Line numbers restart for each vehicle group and go up in steps of 10.
                        // With vehicles A, B, A, the two A lines become 10 and 20 under A's new
                        // ID, and the B line becomes 10 under B's ID. The caller's objects are
                        // changed in place.
                        int tempLineIDNum1 = 1;
                        for (int i = 0; i < bolDetailInfos.Count; i++)
                        {
                            if (keyVal.Key == bolDetailInfos[i].ActualEquipment)
                            {
                                bolDetailInfos[i].BolID = keyVal.Value;
                                bolDetailInfos[i].LineID = tempLineIDNum1 * 10;
                                bolDetailInfos[i].Status = BolDetailStatus.NEW;        //默认为新建。
                                tempLineIDNum1++;
                                BolDetailDA.InsertBolDetail(dataBase, tran, bolDetailInfos[i], this.dataBaseID);
                            }
                        }
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Query);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// 根据实际配送车型动态生成Bol及BolDetail
        /// </summary>
        public string InsertBolDetailList(DataBase dataBase, DbTransaction tran, List<BolDetailInfo> bolDetailInfos)
        {
            string bolDetailID = string.Empty;
            string dataBaseID = this.dataBaseID[0];

            DbConnection conn = dataBase.connection;
            List<BolInfo> bolInfo = new List<BolInfo>();

            // A null or empty list skips all work, and the method returns an empty string.
            if (bolDetailInfos != null && bolDetailInfos.Count > 0)
            {
                List<string> deleteBolIDs = new List<string>();
                Dictionary<string, string> addBolIDs = new Dictionary<string, string>();

                for (int i = 0; i < bolDetailInfos.Count; i++)
                {//以实际配送车型分组,卸载原BOL,重新生成BOL
                    // The grouping follows the same rule as the other overload: old BOL IDs are
                    // collected for removal, and each distinct ActualEquipment gets a fresh number
                    // from the BOL_DETAIL sequence.
                    if (!string.IsNullOrEmpty(bolDetailInfos[i].BolID) && !deleteBolIDs.Contains(bolDetailInfos[i].BolID))
                    {
                        deleteBolIDs.Add(bolDetailInfos[i].BolID);
                    }
                    if (!addBolIDs.ContainsKey(bolDetailInfos[i].ActualEquipment))
                    {
                        string tempAddBolID = commonMethod.GenNextNumStr(dataBase, tran, "BOL_DETAIL", dataBaseID);
                        addBolIDs.Add(bolDetailInfos[i].ActualEquipment, tempAddBolID);
                    }
                }
                if (deleteBolIDs != null && deleteBolIDs.Count > 0)
                {
                    // The headers are deleted before their detail rows, and both deletions use the
                    // same list of old BOL IDs.
                    BolDA.DeleteBol(dataBase, tran, deleteBolIDs, this.dataBaseID);
                    BolDetailDA.DeleteBolDetail(dataBase, tran, deleteBolIDs, this.dataBaseID);//移除运单
                }

                foreach (KeyValuePair<string, string> keyVal in addBolIDs)
                {
                    int tempLineIDNum1 = 1;
                    // Each vehicle group gets a new header that carries the actual vehicle as
                    // TransportEquipmentID. Its quantities, weights, cube and freight start at
                    // zero, its text fields are blank, Paid is "N" and IsActive is "Y". The
                    // creator and updater come from pubParasInfo, so that must be set.
                    BolInfo tempInfo = new BolInfo();

                    tempInfo.BolID = keyVal.Value;
                    tempInfo.TransportEquipmentID = keyVal.Key;
                    tempInfo.DriverID = "";
                    tempInfo.Status = BolDetailStatus.NEW;
                    tempInfo.Qty = 0;
                    tempInfo.GrossWeight = 0;
                    tempInfo.NetWeight = 0;
                    tempInfo.Cube = 0;
                    tempInfo.FreightSelf = 0;
                    tempInfo.FreightDealer = 0;
                    tempInfo.Paid = "N";
                    tempInfo.Udf1 = "";
                    tempInfo.Udf2 = "";
                    tempInfo.Udf3 = "";
                    tempInfo.Udf4 = "";
                    tempInfo.Udf5 = "";
                    tempInfo.Udf6 = "";
                    tempInfo.Udf7 = "";
                    tempInfo.Udf8 = "";
                    tempInfo.Udf9 = "";
                    tempInfo.Udf10 = "";
                    tempInfo.Remark = "";
                    tempInfo.IsActive = "Y";
                    tempInfo.CreatedBy = pubParasInfo.UserID;
                    tempInfo.CreatedDate = DateTime.Now;
                    tempInfo.UpdatedBy = pubParasInfo.UserID;
                    tempInfo.UpdatedDate = DateTime.Now;
                    BolDA.InsertBol(dataBase, tran, tempInfo, this.dataBaseID);

                    for (int i = 0; i < bolDetailInfos.Count; i++)
                    {
                        if (keyVal.Key == bolDetailInfos[i].ActualEquipment)
                        {
                            bolDetailInfos[i].BolID = keyVal.Value;
                            // Lines are numbered 10, 20, 30 within each group, and each is marked
                            // NEW.
                            bolDetailInfos[i].LineID = tempLineIDNum1 * 10;
                            bolDetailInfos[i].Status = BolDetailStatus.NEW;        //默认为新建。
                            tempLineIDNum1++;
                            // Each insert's return value is appended as text followed by a comma.
                            bolDetailID = bolDetailID + BolDetailDA.InsertBolDetail(dataBase, tran, bolDetailInfos[i], this.dataBaseID) + ",";
                        }
                    }
                }
            }
            // The single trailing comma is cut, for example "a,b," becomes "a,b". An empty string
            // comes back unchanged.
            if (bolDetailID.Length > 0 && bolDetailID.EndsWith(","))
            {
                return bolDetailID.Substring(0, bolDetailID.Length - 1);
            }
            else
            {
                return bolDetailID;
            }
        }

        /// <summary>
        /// 更新BolDetail信息
        /// </summary>
        /// <param name="bolDetailInfos">BolDetailInfo列表</param>
        /// <returns>发车单号</returns>
        public string UpdateBolDetailList(List<BolDetailInfo> bolDetailInfos)
        {
            // Performs dispatch confirmation in one transaction. Every passed line becomes
            // ONTHEWAY, and the status change cascades to the touched delivery order lines and
            // headers, BOL headers, dispatches, drivers and vehicles. One POD with detail lines is
            // then created per distinct BOL. It returns the comma-separated IDs of the dispatches
            // that were found and set to COMPLETED.
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //由于更改BOLDetail的状态导致BOL的状态根据Detail的状态改变而改变。
                List<string> DeliveryOrderIDs = null;
                List<string> DispatchIDs = null;
                List<string> DriverIDs = null;
                List<string> TransportEquipmentIDs = null;
                // BolIDs is created even for an empty input, so the BOL-header loop below can run
                // over it; the other lists stay null and are checked before use.
                List<string> BolIDs = new List<string>();
                if (bolDetailInfos != null && bolDetailInfos.Count > 0)
                {
                    DispatchIDs = new List<string>();
                    DriverIDs = new List<string>();
                    TransportEquipmentIDs = new List<string>();
                    DeliveryOrderIDs = new List<string>();

                    IDeliveryOrderDetailDA deliveryDetailDA = DataAccess.CreateDeliveryOrderDetailDA();

                    for (int i = 0; i < bolDetailInfos.Count; i++)
                    {
                        // The distinct-ID lists use List.Contains, so each ID is updated once
                        // later even if many lines share it.
                        if (!BolIDs.Contains(bolDetailInfos[i].BolID)) BolIDs.Add(bolDetailInfos[i].BolID);

                        DeliveryOrderDetailInfo tempDOInfo = new DeliveryOrderDetailInfo();
                        //1、统计发货单
                        if (!DeliveryOrderIDs.Contains(bolDetailInfos[i].DeliveryID))
                        {
                            DeliveryOrderIDs.Add(bolDetailInfos[i].DeliveryID);
                        }
                        //2、统计发车单
                        if (!DispatchIDs.Contains(bolDetailInfos[i].DispatchID))
                        {
                            DispatchIDs.Add(bolDetailInfos[i].DispatchID);
                        }
                        //3、统计司机
                        if (!DriverIDs.Contains(bolDetailInfos[i].Driver))
                        {
                            DriverIDs.Add(bolDetailInfos[i].Driver);
                        }
                        //4、统计运输设备
                        if (!TransportEquipmentIDs.Contains(bolDetailInfos[i].ActualEquipment))
                        {
                            TransportEquipmentIDs.Add(bolDetailInfos[i].ActualEquipment);
                        }

                        //5、更改发货单明细状态为"DISPATCHED"  发货单状态说明：（NEW：未配货  ，PICKING：配货中，DISPATCHED：已发货，CLOSED：已归档）
                        tempDOInfo = deliveryDetailDA.GetDeliveryOrderDetailByID(dataBase, tran, bolDetailInfos[i].DeliveryID, bolDetailInfos[i].DeliveryLineID.ToString(), dataBaseID[0], pubParasInfo);
                        if (tempDOInfo != null)
                        {
                            tempDOInfo.Status = DeliveryOrderStatus.DISPATCHED;
                            deliveryDetailDA.UpdateDeliveryOrderDetail(dataBase, tran, tempDOInfo, this.dataBaseID);
                        }

                        //7、更改运输明细的状态
                        BolDetailInfo tempdetailInfo = bolDetailInfos[i];
                        tempdetailInfo.Status = BolDetailStatus.ONTHEWAY;
                        BolDetailDA.UpdateBolDetail(dataBase, tran, tempdetailInfo, this.dataBaseID);
                    }
                }

                //8、更改运输记录的状态
                foreach (string tempBolid in BolIDs)
                {
                    // Each BOL header is re-read in the transaction and set to ONTHEWAY (the
                    // detail status constant) and to the current user.
                    BolInfo tempBolInfo = BolDA.GetBolByID(dataBase, tran, tempBolid, dataBaseID[0]);
                    tempBolInfo.Status = BolDetailStatus.ONTHEWAY;
                    tempBolInfo.UpdatedBy = pubParasInfo.UserID;
                    BolDA.UpdateBol(dataBase, tran, tempBolInfo, this.dataBaseID);
                }

                // 9、更改配送单主表状态
                if (DeliveryOrderIDs != null && DeliveryOrderIDs.Count > 0)
                {
                    IDeliveryOrderDA deliveryOrderDA = DataAccess.CreateDeliveryOrderDA();
                    for (int j = 0; j < DeliveryOrderIDs.Count; j++)
                    {
                        DeliveryOrderInfo tempInfo = new DeliveryOrderInfo();
                        tempInfo = deliveryOrderDA.GetDeliveryOrderByID(dataBase, tran, DeliveryOrderIDs[j], dataBaseID[0], pubParasInfo);
                        if (tempInfo != null)
                        {
                            tempInfo.Status = DeliveryOrderStatus.DISPATCHED;
                            deliveryOrderDA.UpdateDeliveryOrder(dataBase, tran, tempInfo, this.dataBaseID);
                        }
                    }
                }

                // 10、更改发车单状态为COMPLETED
                if (DispatchIDs != null && DispatchIDs.Count > 0)
                {
                    IDispatchDA dispatchDA = DataAccess.CreateDispatchDA();
                    for (int j = 0; j < DispatchIDs.Count; j++)
                    {
                        DispatchInfo tempInfo = new DispatchInfo();
                        tempInfo = dispatchDA.GetDispatchByID(dataBase, tran, DispatchIDs[j], dataBaseID[0], pubParasInfo);
                        if (tempInfo != null)
                        {
                            tempInfo.Status = DispatchStatus.COMPLETED;
                            dispatchDA.UpdateDispatch(dataBase, tran, tempInfo, this.dataBaseID);
                            result = result + DispatchIDs[j] + ",";
                        }
                    }
                }

                // 11、更改司机状态
                if (DriverIDs != null && DriverIDs.Count > 0)
                {
                    IDriverDA driverDA = DataAccess.CreateDriverDA();
                    for (int j = 0; j < DriverIDs.Count; j++)
                    {
                        DriverInfo tempInfo = new DriverInfo();
                        tempInfo = driverDA.GetDriverByID(dataBase, tran, DriverIDs[j], dataBaseID[0], pubParasInfo);
                        if (tempInfo != null)
                        {
                            tempInfo.Status = DriverStatus.ONTHEWAY;
                            driverDA.UpdateDriver(dataBase, tran, tempInfo, this.dataBaseID);
                        }
                    }
                }

                // 12、更改运输设备状态
                if (TransportEquipmentIDs != null && TransportEquipmentIDs.Count > 0)
                {
                    ITransportEquipmentDA TEDA = DataAccess.CreateTransportEquipmentDA();
                    for (int j = 0; j < TransportEquipmentIDs.Count; j++)
                    {
                        TransportEquipmentInfo tempInfo = new TransportEquipmentInfo();
                        tempInfo = TEDA.GetTransportEquipmentByID(dataBase, tran, TransportEquipmentIDs[j], dataBaseID[0], pubParasInfo);
                        if (tempInfo != null)
                        {
                            tempInfo.Status = TransportEquipmentStatus.ONTHEWAY;
                            TEDA.UpdateTransportEquipment(dataBase, tran, tempInfo, this.dataBaseID);
                        }
                    }
                }

                //生成POD
                List<string> bolIds = new List<string>();
                IDeliveryOrderDA podDeliveryOrderDA = DataAccess.CreateDeliveryOrderDA();
                for (int j = 0; j < bolDetailInfos.Count; j++)
                {
                    if (!bolIds.Contains(bolDetailInfos[j].BolID))
                    {
                        bolIds.Add(bolDetailInfos[j].BolID);
                        string newPOId = commonMethod.GenNextNumStr(dataBase, tran, "POD", dataBaseID[0]);

                        //生成POD主信息
                        PodInfo podInfo = new PodInfo();
                        podInfo.PodID = newPOId;
                        podInfo.BolID = bolDetailInfos[j].BolID;
                        podInfo.DeliveryID = bolDetailInfos[j].DeliveryID;
                        podInfo.Status = PodStatus.NEW;
                        podInfo.CarrierID = bolDetailInfos[j].Carrier;
                        podInfo.OwnerID = bolDetailInfos[j].OwnerID;
                        podInfo.EquipmentID = bolDetailInfos[j].ActualEquipment;
                        podInfo.DriverID = bolDetailInfos[j].Driver;
                        podInfo.TransportMode = bolDetailInfos[j].TransportMode;
                        DeliveryOrderInfo deliveryOrderInfo = podDeliveryOrderDA.GetDeliveryOrderByID(dataBase, tran, bolDetailInfos[j].DeliveryID, dataBaseID[0], pubParasInfo);
                        podInfo.ExceptArriverdDate = deliveryOrderInfo.ExpectArrivalDate;
                        //客户相关信息
                        podInfo.CustomerID = deliveryOrderInfo.CustomerID;
                        podInfo.CustomerName = deliveryOrderInfo.CName;
                        podInfo.Contact = deliveryOrderInfo.CContact1;
                        podInfo.CPhone = deliveryOrderInfo.CTel1;
                        podInfo.CAddress = deliveryOrderInfo.CAddress;
                        podInfo.PickupType = deliveryOrderInfo.PickupType;
                        podInfo.CreatedBy = pubParasInfo.UserID;
                        podInfo.UpdatedBy = pubParasInfo.UserID;
                        podInfo.CreatedDate = DateTime.Now;
                        podInfo.UpdatedDate = DateTime.Now;

                        IPodDA podDA = DataAccess.CreatePodDA();
                        podDA.InsertPod(dataBase, tran, podInfo, dataBaseID);

                        //生成POD明细信息
                        List<BolDetailInfo> bolDetailInfosTemp = new List<BolDetailInfo>();
                        bolDetailInfosTemp = BolDetailDA.GetBolDetailListByID(dataBase, tran, bolDetailInfos[j].BolID, dataBaseID[0]);
                        if (bolDetailInfosTemp != null && bolDetailInfosTemp.Count > 0)
                        {
                            for (int k = 0; k < bolDetailInfosTemp.Count; k++)
                            {
                                PodDetailInfo podDetailInfo = new PodDetailInfo();
                                podDetailInfo.PodID = newPOId;
                                podDetailInfo.LineID = (k + 1) * 10;
                                podDetailInfo.BolLineID = bolDetailInfosTemp[k].LineID;
                                podDetailInfo.DeliveryID = bolDetailInfosTemp[k].DeliveryID;
                                podDetailInfo.DeliveryLineID = bolDetailInfosTemp[k].DeliveryLineID;
                                podDetailInfo.Status = PodStatus.NEW;
                                podDetailInfo.OwnerID = bolDetailInfosTemp[k].OwnerID;
                                podDetailInfo.SkuID = bolDetailInfosTemp[k].SkuID;
                                podDetailInfo.PackID = bolDetailInfosTemp[k].PackID;
                                podDetailInfo.Qty = bolDetailInfosTemp[k].Qty;
                                // The accepted, rejected, lost, broken and package-broken
                                // quantities all start at zero.
                                podDetailInfo.AcceptedQty = 0.0M;
                                podDetailInfo.RejectedQty = 0.0M;
                                podDetailInfo.LoseQty = 0.0M;
                                podDetailInfo.BreakageQty = 0.0M;
                                podDetailInfo.PkgBreakageQty = 0.0M;
                                podDetailInfo.CreatedBy = pubParasInfo.UserID;
                                podDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                podDetailInfo.CreatedDate = DateTime.Now;
                                podDetailInfo.UpdatedDate = DateTime.Now;

                                IPodDetailDA podDetailDA = DataAccess.CreatePodDetailDA();
                                podDetailDA.InsertPodDetail(dataBase, tran, podDetailInfo, dataBaseID);
                            }
                        }
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Query);
            }
            finally
            {
                conn.Close();
            }
            // The trailing comma is cut, for example "D1,D2," becomes "D1,D2". If no dispatch was
            // updated, an empty string is returned.
            if (result.Length > 0)
            {
                return result = result.Substring(0, result.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据发货通知单列表以及目标车型获取用于界面显示的运输记录
        /// </summary>
        /// <param name="DeliveryOrderIDs">发货通知单列表</param>
        /// <param name="EquipmentTypeIDs">目标车型</param>
        /// <returns>BolDetailInfo列表</returns>
        public List<BolDetailInfo> GetBolDetailInfoByDeliveryOrderIDsAndEquipmentTypeID(List<string> DeliveryOrderIDs, string EquipmentTypeIDs, string types)
        {
            // Builds unsaved preview lines for display, one per delivery order. The planned
            // vehicle, its type and its carrier come from the chosen vehicle record, and the
            // actual vehicle, driver and dispatcher are left blank. It returns null when the ID
            // list is null or empty, when EquipmentTypeIDs is empty, or when the vehicle is not
            // found.
            List<BolDetailInfo> result = null;

            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                if (DeliveryOrderIDs != null && DeliveryOrderIDs.Count > 0 && !string.IsNullOrEmpty(EquipmentTypeIDs))
                {
                    //得到所选发货单的列表
                    List<DeliveryOrderInfo> tempDeliveryInfos = new List<DeliveryOrderInfo>();
                    DeliveryOrderInfo tempDelivery = null;
                    for (int i = 0; i < DeliveryOrderIDs.Count; i++)
                    {
                        tempDelivery = new DeliveryOrderInfo();
                        // Each delivery order is read inside the transaction, and the results keep
                        // the order of the passed IDs.
                        tempDelivery = DeliveryOrderDA.GetDeliveryOrderByID(dataBase, tran, DeliveryOrderIDs[i].ToString(), dataBaseID[0], pubParasInfo);
                        tempDeliveryInfos.Add(tempDelivery);
                    }

                    //得到车型信息
                    TransportEquipmentInfo TEInfo = TransportEquipmentDA.GetTransportEquipmentByID(dataBase, tran, EquipmentTypeIDs, dataBaseID[0], pubParasInfo);

                    if (tempDeliveryInfos != null && tempDeliveryInfos.Count > 0 && TEInfo != null)
                    {
                        result = new List<BolDetailInfo>();
                        for (int i = 0; i < tempDeliveryInfos.Count; i++)
                        {
                            BolDetailInfo tempInfo = new BolDetailInfo();
                            tempInfo.BolID = "";
                            tempInfo.ActualEquipment = "";
                            tempInfo.ActualEquipmentType = "";
                            tempInfo.Driver = "";
                            tempInfo.DispatchedBy = "";
                            tempInfo.PlanEquipment = TEInfo.TransportEquipmentID;
                            tempInfo.PlanEquipmentType = TEInfo.EquipmentTypeID;
                            tempInfo.Carrier = TEInfo.CarrierID;
                            tempInfo.DeliveryID = tempDeliveryInfos[i].DeliveryOrderID;
                            // The transport type comes from the order's TransferType, and the
                            // transport mode from its DeliveryOrderType.
                            tempInfo.TransportType = tempDeliveryInfos[i].TransferType;
                            tempInfo.TransportMode = tempDeliveryInfos[i].DeliveryOrderType;

                            result.Add(tempInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Query);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }
    }
}
