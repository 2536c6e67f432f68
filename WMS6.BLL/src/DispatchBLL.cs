/*
 * Maintains dispatch orders and their detail lines for one warehouse, and ties them to BOL detail,
 * delivery order, driver and transport equipment records. Construction resolves the warehouse to
 * database IDs the same way as the other business classes. Insert, Delete and
 * InsertDispatchAndBolDetailList each do their work on one connection and transaction and roll the
 * whole unit back when an exception is caught. Update reads the current row on that transaction
 * but writes through overloads given no db or trans. InsertDispatchAndBolDetailList does the most:
 * it creates the dispatch and its lines, marks the linked delivery orders LOADED, checks and
 * inserts BOL details, updates BOL totals, and sets the drivers and vehicles involved to LOADING.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class DispatchBLL
    {
        /// <summary>
        /// Static readonly data-access objects, created once and shared by all DispatchBLL
        /// instances. BolDA and BolDetailDA are used by Delete; the equipment, equipment type and
        /// driver DAs are used to check BOL detail references.
        /// </summary>
        private static readonly IDispatchDA dispatchDA = DataAccess.CreateDispatchDA();
        private static readonly IDispatchDetailDA dispatchDetailDA = DataAccess.CreateDispatchDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        private static readonly IBolDA bolDA = DataAccess.CreateBolDA();
        private static readonly IBolDetailDA bolDetailDA = DataAccess.CreateBolDetailDA();

        private static readonly ITransportEquipmentDA transportEquipmentsDA = DataAccess.CreateTransportEquipmentDA();
        private static readonly IEquipmentTypeDA equipmentTypeDA = DataAccess.CreateEquipmentTypeDA();
        private static readonly IDriverDA driversDA = DataAccess.CreateDriverDA();

        /// <summary>
        /// Database IDs for the current warehouse. Element [0] goes to reads, checks, number
        /// generation and audit calls, while the whole list goes to the insert, update and delete
        /// DA calls. It is null after the parameterless constructor or a failed lookup.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Caller context, set only by the PubParasInfo constructor after a successful lookup. It
        /// is passed to several DA reads and supplies UserID for audit and created/updated fields,
        /// so most methods need an instance built that way.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造
        /// </summary>
        public DispatchBLL()
        {

        }

        /// <summary>
        /// Resolves the warehouse without keeping caller context. Because GetAllInfo and the other
        /// reads also pass pubParasInfo, they receive null from an instance built this way.
        /// </summary>
        public DispatchBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (this.dataBaseID == null)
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
        /// On success this keeps a reference to the caller's PubParasInfo; the new object created
        /// first is replaced straight away. Alerts C001 and C002 are shown in the caller's
        /// language.
        /// </summary>
        public DispatchBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }

        /// <summary>
        /// 得到所有的基础信息
        /// </summary>
        /// <returns>BaseInfoDataSet</returns>
        public DataSet GetAllInfo()
        {
            // Unlike the cycle count class lookup, the dispatch DA also receives the caller
            // context.
            return dispatchDA.GetAllDispatch(dataBaseID[0], this.pubParasInfo);
        }

        /// <summary>
        /// 根据查询条件得到基础信息
        /// </summary>
        /// <param name="obj">查询实体</param>
        /// <returns>BaseInfoDataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Builds the same column-plus-raw-text fragments as the other query methods; CreatedBy
            // is qualified with the DIS prefix, so the DA's query must use that table alias.
            DispatchQueryEntity info = obj as DispatchQueryEntity;

            List<string> sqlList = new List<string>();
            if (!string.IsNullOrEmpty(info.DispatchID))
            {
                sqlList.Add(" DISPATCH_ID " + info.DispatchID);
            }
            if (!string.IsNullOrEmpty(info.Status))
            {
                sqlList.Add(" STATUS " + info.Status);
            }
            if (!string.IsNullOrEmpty(info.IsActive))
            {
                sqlList.Add(" IS_ACTIVE " + info.IsActive);
            }
            if (!string.IsNullOrEmpty(info.CreatedBy))
            {
                sqlList.Add(" DIS.CREATED_BY " + info.CreatedBy);
            }
            DataSet dataSet;
            dataSet = dispatchDA.GetDispatchByQueryList(sqlList, info, dataBaseID[0], pubParasInfo);

            return dataSet;
        }

        /// <summary>
        /// 根据ID得到基础信息实体
        /// </summary>
        /// <param name="id">调度单ID</param>
        /// <returns>调度单实体</returns>
        public DispatchInfo GetInfoByID(string id)
        {
            // Detail lines are attached only when the header is found; a missing ID returns null
            // and no detail query runs.
            DispatchInfo info = dispatchDA.GetDispatchByID(id, dataBaseID[0], pubParasInfo);
            if (info != null)
            {
                info.DispatchDetailInfos = dispatchDetailDA.GetDispatchDetailListByID(id, dataBaseID[0]);
            }
            return info;
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj">基础信息实体</param>
        /// <returns>调度单ID</returns>
        public string Insert(object obj)
        {
            string dispatchID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            try
            {
                DispatchInfo dispatchInfo = obj as DispatchInfo;

                // A caller-supplied DispatchID is checked for uniqueness; an empty one is replaced
                // by the next number from the DISPATCH sequence, drawn inside the same transaction
                // so a rollback covers that step as well.
                if (!string.IsNullOrEmpty(dispatchInfo.DispatchID))
                {
                    if (dispatchDA.CheckDispatchIDUnique(db, trans, dispatchInfo.DispatchID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8200_002", this.pubParasInfo.UserLanguage,
                            new List<string>() { dispatchInfo.DispatchID });
                    }
                }
                else
                {
                    dispatchInfo.DispatchID = commonMethod.GenNextNumStr(db, trans, "DISPATCH", dataBaseID[0]);

                }

                // Here CreatedBy is taken from the caller's entity rather than from pubParasInfo,
                // and UpdatedBy copies it; both dates are overwritten with the current time.
                dispatchInfo.UpdatedBy = dispatchInfo.CreatedBy;
                dispatchInfo.CreatedDate = System.DateTime.Now;
                dispatchInfo.UpdatedDate = System.DateTime.Now;
                dispatchDA.InsertDispatch(db, trans, dispatchInfo, dataBaseID);

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                auditDataBLL.InsertAuditData<DispatchInfo>(db, trans, null, dispatchInfo,
                    AuditAction.Insert, pubParasInfo.UserID, "DISPATCH", dataBaseID[0]);

                dispatchID = dispatchInfo.DispatchID;

                // Each line takes the header's ID, which may have just been generated, before the
                // duplicate check. A repeated (DispatchID, LineID) pair throws, and the catch then
                // rolls back the header and any lines already inserted.
                if (dispatchInfo.DispatchDetailInfos != null && dispatchInfo.DispatchDetailInfos.Count > 0)
                {
                    for (int i = 0; i < dispatchInfo.DispatchDetailInfos.Count; i++)
                    {
                        dispatchInfo.DispatchDetailInfos[i].DispatchID = dispatchID;
                        if (dispatchDetailDA.CheckDispatchDetailIDUnique(db, trans, dispatchInfo.DispatchDetailInfos[i].DispatchID, dispatchInfo.DispatchDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        {
                            throw new Exception("DispatchID:" + dispatchInfo.DispatchDetailInfos[i].DispatchID + "',LineID:" +
                                dispatchInfo.DispatchDetailInfos[i].LineID.ToString() + "'已经存在! 请重新输入!");
                        }
                        dispatchInfo.DispatchDetailInfos[i].CreatedBy = dispatchInfo.CreatedBy;
                        dispatchInfo.DispatchDetailInfos[i].UpdatedBy = dispatchInfo.UpdatedBy;
                        dispatchInfo.DispatchDetailInfos[i].CreatedDate = System.DateTime.Now;
                        dispatchInfo.DispatchDetailInfos[i].UpdatedDate = System.DateTime.Now;
                        dispatchDetailDA.InsertDispatchDetail(db, trans, dispatchInfo.DispatchDetailInfos[i], dataBaseID);

                        // Every detail line gets its own insert audit row under DISPATCH_DETAIL,
                        // in the same transaction as the line.
                        auditDataBLL.InsertAuditData<DispatchDetailInfo>(db, trans, null, dispatchInfo.DispatchDetailInfos[i],
                            AuditAction.Insert, pubParasInfo.UserID, "DISPATCH_DETAIL", dataBaseID[0]);
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally
            {
                connection.Close();
            }
            return dispatchID;
        }

        /// <summary>
        /// 更新情况信息
        /// </summary>
        /// <param name="obj">调度单实体</param>
        /// <returns></returns>
        public string Update(object obj)
        {
            string dispatchID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            try
            {
                // The update date is set before the original row is read, so only the new value in
                // the audit carries the new date.
                DispatchInfo dispatchInfo = obj as DispatchInfo;

                dispatchInfo.UpdatedDate = System.DateTime.Now;

                // The original is read on the open transaction, but UpdateDispatch and the audit
                // call below are given no db or trans. This method has no Commit or Rollback; the
                // finally block only closes the connection.
                DispatchInfo orgInfo = dispatchDA.GetDispatchByID(db, trans, dispatchInfo.DispatchID, dataBaseID[0], pubParasInfo);

                if (dispatchDA.UpdateDispatch(dispatchInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<DispatchInfo>(orgInfo, dispatchInfo,
                        AuditAction.Update, pubParasInfo.UserID, "DISPATCH", dataBaseID[0]);

                    dispatchID = dispatchInfo.DispatchID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally
            {
                connection.Close();
            }
            return dispatchID;
        }

        /// <summary>
        /// 删除情况信息
        /// </summary>
        /// <param name="IDS">调度单ID列表</param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            string idList = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            try
            {
                List<DispatchInfo> dispatchInfoList = new List<DispatchInfo>();

                // This placeholder is replaced on the first pass of the loop; after the loop it
                // holds the last dispatch read.
                DispatchInfo dispatchInfo = new DispatchInfo();
                dispatchInfo.DispatchDetailInfos = new List<DispatchDetailInfo>();

                foreach (string id in IDS)
                {
                    // Each header and its lines are read before anything is deleted so they can be
                    // audited. If a header is not found, setting DispatchDetailInfos on null
                    // throws and the whole delete rolls back.
                    dispatchInfo = dispatchDA.GetDispatchByID(db, trans, id, dataBaseID[0], pubParasInfo);
                    dispatchInfo.DispatchDetailInfos = dispatchDetailDA.GetDispatchDetailListByID(db, trans, id, dataBaseID[0]);
                    dispatchInfoList.Add(dispatchInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Detail rows are deleted before their headers, each in a single call covering
                // every ID.
                dispatchDetailDA.DeleteDispatchDetail(db, trans, IDS, dataBaseID);
                dispatchDA.DeleteDispatch(db, trans, IDS, dataBaseID);

                // Per dispatch, the linked BOL rows and BOL detail rows are deleted by dispatch
                // ID, then a delete audit row is written for the header and one for each of its
                // lines. dispatchInfoList[i] matches IDS[i] because both were filled in the same
                // order.
                for (int i = 0; i < IDS.Count; i++)
                {
                    //删除对应的BOL
                    bolDA.DeleteBolByDispatchID(db, trans, IDS[i], dataBaseID[0]);
                    //删除对应的BOLDetail
                    bolDetailDA.DeleteBolDetailByDispatchID(db, trans, IDS[i], dataBaseID[0]);

                   

                    auditDataBLL.InsertAuditData<DispatchInfo>(db, trans, dispatchInfoList[i], null,
                        AuditAction.Delete, pubParasInfo.UserID, "DISPATCH", dataBaseID[0]);

                    if (dispatchInfoList[i].DispatchDetailInfos != null && dispatchInfoList[i].DispatchDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < dispatchInfoList[i].DispatchDetailInfos.Count; j++)
                        {

                            auditDataBLL.InsertAuditData<DispatchDetailInfo>(db, trans, dispatchInfoList[i].DispatchDetailInfos[j], null,
                                AuditAction.Delete, pubParasInfo.UserID, "DISPATCH_DETAIL", dataBaseID[0]);


                        }
                    }

                    idList += IDS[i] + ",";
                }
                trans.Commit();

            }
            catch (Exception ex)
            {

                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally 
            {
                connection.Close();
            }
            // Strips the trailing comma, for example "D1,D2," becomes "D1,D2"; an empty input list
            // returns "".
            if (idList.Length > 0)
                return idList.Substring(0, idList.Length - 1);
            else
                return "";
        }
       
        /// <summary>
        /// 导入Dispatch
        /// </summary>
        /// <param name="dispatchInfo">调度单实体</param>
        /// <param name="bolDetailInfos">提单明细列表</param>
        /// <returns>调度单ID</returns>
        public string InsertDispatchAndBolDetailList(DispatchInfo dispatchInfo, List<BolDetailInfo> bolDetailInfos)
        {
            string dispatchID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            try
            {
                

                // The DispatchID is resolved the same way as in Insert: check a caller-supplied ID
                // for uniqueness, or generate one from the DISPATCH sequence.
                if (!string.IsNullOrEmpty(dispatchInfo.DispatchID))
                {
                    if (dispatchDA.CheckDispatchIDUnique(db, trans, dispatchInfo.DispatchID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8200_002", this.pubParasInfo.UserLanguage,
                            new List<string>() { dispatchInfo.DispatchID });
                    }
                }
                else
                {
                    dispatchInfo.DispatchID = commonMethod.GenNextNumStr(db, trans, "DISPATCH", dataBaseID[0]);

                }

                // Unlike Insert, the creator and updater come from pubParasInfo, and no audit rows
                // are written anywhere in this method.
                dispatchInfo.CreatedBy = pubParasInfo.UserID;
                dispatchInfo.UpdatedBy = pubParasInfo.UserID;
                dispatchInfo.CreatedDate = System.DateTime.Now;
                dispatchInfo.UpdatedDate = System.DateTime.Now;
                dispatchDA.InsertDispatch(db, trans, dispatchInfo, dataBaseID);

               

                dispatchID = dispatchInfo.DispatchID;

                //插入到dispatch detail
                if (dispatchInfo.DispatchDetailInfos != null && dispatchInfo.DispatchDetailInfos.Count > 0)
                {
                    IDispatchDetailDA tempDispatchDetailDA = DataAccess.CreateDispatchDetailDA();
                    for (int i = 0; i < dispatchInfo.DispatchDetailInfos.Count; i++)
                    {
                        dispatchInfo.DispatchDetailInfos[i].DispatchID = dispatchID;
                        // Line numbers are reassigned in steps of ten from the list position, so
                        // three lines become 10, 20 and 30 whatever LineID the caller sent; this
                        // is why no duplicate-line check is made here.
                        dispatchInfo.DispatchDetailInfos[i].LineID = (i + 1) * 10;
                        dispatchInfo.DispatchDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                        dispatchInfo.DispatchDetailInfos[i].UpdatedBy = pubParasInfo.UserID;
                        dispatchInfo.DispatchDetailInfos[i].CreatedDate = System.DateTime.Now;
                        dispatchInfo.DispatchDetailInfos[i].UpdatedDate = System.DateTime.Now;
                        tempDispatchDetailDA.InsertDispatchDetail(db, trans, dispatchInfo.DispatchDetailInfos[i], dataBaseID);
                    }
                }
                //订单执行
                if (dispatchInfo.DispatchDetailInfos != null && dispatchInfo.DispatchDetailInfos.Count > 0)
                {
                    // Each detail line's delivery order is loaded in the transaction. If it
                    // exists, the header and every one of its detail rows are set to LOADED, and
                    // each detail's LoadingQty is set to its OriginalQty. A missing order is
                    // skipped silently. Two lines naming the same order update it twice.
                    IDeliveryOrderDA deliveryOrderDA = DataAccess.CreateDeliveryOrderDA();
                    IDeliveryOrderDetailDA deliveryOrderDetailDA = DataAccess.CreateDeliveryOrderDetailDA();
                    for (int i = 0; i < dispatchInfo.DispatchDetailInfos.Count; i++)
                    {
                        DeliveryOrderInfo deliveryOrderInfo = deliveryOrderDA.GetDeliveryOrderByID(db, trans,
                            dispatchInfo.DispatchDetailInfos[i].DeliveryOrderID, dataBaseID[0], pubParasInfo);
                        if (deliveryOrderInfo != null)
                        {
                            deliveryOrderInfo.Status = DeliveryOrderStatus.LOADED;
                            deliveryOrderInfo.UpdatedBy = pubParasInfo.UserID;
                            deliveryOrderDA.UpdateDeliveryOrder(db, trans, deliveryOrderInfo, dataBaseID);

                            List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(db,
                                trans, dispatchInfo.DispatchDetailInfos[i].DeliveryOrderID, dataBaseID[0], pubParasInfo);
                            if (deliveryOrderDetailInfos != null && deliveryOrderDetailInfos.Count > 0)
                            {
                                for (int j = 0; j < deliveryOrderDetailInfos.Count; j++)
                                {
                                    deliveryOrderDetailInfos[j].Status = DeliveryOrderStatus.LOADED;
                                    deliveryOrderDetailInfos[j].LoadingQty = deliveryOrderDetailInfos[j].OriginalQty;
                                    deliveryOrderDetailInfos[j].UpdatedBy = pubParasInfo.UserID;
                                    deliveryOrderDetailDA.UpdateDeliveryOrderDetail(db, trans, deliveryOrderDetailInfos[j], dataBaseID);
                                    
                                }
                            }

                        }
                    }
                }
                //------------------插入到bol-----------------
                //检验提单明细并设置调度单号
                if (bolDetailInfos != null && bolDetailInfos.Count > 0)
                {

                    // Each BOL detail's equipment, equipment type and driver is checked only when
                    // filled in. The code throws when a Check...IDUnique call returns false, so
                    // here true means the referenced record exists. Any throw rolls back the
                    // dispatch, its lines and the delivery order changes made above.
                    for (int i = 0; i < bolDetailInfos.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(bolDetailInfos[i].ActualEquipment))
                        {
                            if (!transportEquipmentsDA.CheckTransportEquipmentIDUnique(db, trans, bolDetailInfos[i].ActualEquipment, dataBaseID[0]))
                            {
                                throw new Exception("车辆" + bolDetailInfos[i].ActualEquipment + "不存在,请重新输入!");
                            }
                        }

                        if (!string.IsNullOrEmpty(bolDetailInfos[i].ActualEquipmentType))
                        {
                            if (!equipmentTypeDA.CheckEquipmentTypeIDUnique(db, trans, bolDetailInfos[i].ActualEquipmentType, dataBaseID[0]))
                            {
                                throw new Exception("车辆类型" + bolDetailInfos[i].ActualEquipmentType + "不存在,请重新输入!");
                            }
                        }
                        if (!string.IsNullOrEmpty(bolDetailInfos[i].Driver))
                        {
                            if (!driversDA.CheckDriverIDUnique(db, trans, bolDetailInfos[i].Driver, dataBaseID[0]))
                            {
                                throw new Exception("司机" + bolDetailInfos[i].Driver + "不存在,请重新输入!");
                            }
                        }
                

                        
                        // Links the BOL detail to this dispatch, including a generated ID, before
                        // the details are inserted.
                        bolDetailInfos[i].DispatchID = dispatchID;
                    }
                }

                //插入
                BolDetailBLL bolDetailBLL = new BolDetailBLL(this.pubParasInfo);
                // The BOL details are inserted through the shared db and trans, so they commit or
                // roll back with the dispatch.
                bolDetailBLL.InsertBolDetailList(db, trans, bolDetailInfos);

                // BOL totals are recalculated after the details are inserted, so the new rows are
                // counted.
                bolDA.UpdateBolTotalByDispatchID(db, trans, dispatchID, dataBaseID[0]);
                //重设司机和车辆状态
                List<string> driverIDs = null;
                List<string> equipmentIDs = null; ;
                // Driver and equipment IDs are collected without duplicates, so two BOL lines with
                // the same driver cause one update. Empty or null values are not filtered out and
                // are collected once each like any other value.
                if (bolDetailInfos != null && bolDetailInfos.Count > 0)
                {
                     driverIDs = new List<string>();
                     equipmentIDs = new List<string>(); ;
                    for (int i = 0; i < bolDetailInfos.Count; i++)
                    {
                        if (!driverIDs.Contains(bolDetailInfos[i].Driver))
                        {
                            driverIDs.Add(bolDetailInfos[i].Driver);
                        }
                        if (!equipmentIDs.Contains(bolDetailInfos[i].ActualEquipment))
                        {
                            equipmentIDs.Add(bolDetailInfos[i].ActualEquipment);
                        }

                    }
                }


                IDriverDA driverDA = DataAccess.CreateDriverDA();
                if (driverIDs != null && driverIDs.Count > 0)
                {
                    for (int i = 0; i < driverIDs.Count; i++)
                    {
                        DriverInfo driverInfo = driverDA.GetDriverByID(db, trans, 
                            driverIDs[i], dataBaseID[0], pubParasInfo);
                        if (driverInfo != null)
                        {
                            // Each driver that is found is set to LOADING; IDs with no driver
                            // record are skipped.
                            driverInfo.Status = DriverStatus.LOADING;

                            driverDA.UpdateDriver(db, trans, driverInfo, dataBaseID);

                        }
                       
                    }
                }
                ITransportEquipmentDA transportEquipmentDA = DataAccess.CreateTransportEquipmentDA();
                if (equipmentIDs != null && equipmentIDs.Count > 0)
                {
                    for (int i = 0; i < equipmentIDs.Count; i++)
                    {
                      TransportEquipmentInfo transportEquipmentInfo = transportEquipmentDA.GetTransportEquipmentByID(db, trans,
                            equipmentIDs[i], dataBaseID[0], pubParasInfo);
                      if (transportEquipmentInfo != null)
                      {
                          // Each vehicle that is found is set to LOADING; as with drivers, a
                          // missing record is skipped without an error.
                          transportEquipmentInfo.Status = TransportEquipmentStatus.LOADING;
                          transportEquipmentDA.UpdateTransportEquipment(db, trans, transportEquipmentInfo, dataBaseID);
                      }
                       
                    }
                }

                    // Commit happens only after every step above has succeeded; dispatchID is
                    // already set, so it is returned even if a later step fails and the work is
                    // rolled back.
                    trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally
            {
                connection.Close();
            }
            return dispatchID;
        }
    }
}
