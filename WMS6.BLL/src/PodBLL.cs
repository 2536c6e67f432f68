/*
 * Handles POD records (header rows audited under "POD", lines under "POD_DETAIL") for one
 * warehouse database: it queries, inserts, updates, batch-deletes and confirms them. A constructor
 * resolves the warehouse code to a list of database IDs. Reads pass element 0 of that list to the
 * data-access objects, and writes pass the whole list. Each write method opens its own connection
 * and transaction and routes every data-access call through that DB and trans pair. It commits at
 * the end and rolls back on any exception, so a header, its lines, audit rows and related status
 * changes persist together or not at all. Update and ConFirm also set new statuses on the linked
 * delivery order and its lines, the driver and the transport equipment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.IDAL;

namespace WMS6.BLL
{
    public class PodBLL
    {
        /// <summary>
        /// Static, so these data-access objects are created once by the DataAccess factory and
        /// shared by every PodBLL instance.
        /// </summary>
        private static readonly IPodDA PodDA = DataAccess.CreatePodDA();
        private static readonly IPodDetailDA PodDetailDA = DataAccess.CreatePodDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Database IDs resolved from the warehouse code. This stays null after the parameterless
        /// constructor, or when the code is empty or unresolved. Every method below indexes element
        /// 0, so callers must build the object with a warehouse that resolves.
        /// </summary>
        private List<string> dataBaseID;

        #region 构造函数
        /// <summary>
        /// Caller context passed to the data-access reads and supplying UserID for audit rows. Only
        /// the PubParasInfo constructor sets it, and only when the warehouse resolves, so Insert,
        /// Update and Delete need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both dataBaseID and pubParasInfo null.
        /// </summary>
        public PodBLL()
        {
        }

        public PodBLL(string currentWH)
        {
            // An empty warehouse code skips the lookup and raises alert C002. A code that resolves
            // to no database raises C001.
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


        public PodBLL(PubParasInfo tempPubParasInfo)
        {

            // tempPubParasInfo is dereferenced before any check, so it must not be null. Both
            // alerts use its UserLanguage.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The instance keeps the caller's object and discards the freshly created one,
                    // so pubParasInfo ends up set only when a database was found.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }
        #endregion

        #region 函数


        /// <summary>
        /// 获取全部数据的方法
        /// </summary>
        /// <returns>所有的发货单确认单数据</returns>
        public DataSet GetAllInfo()
        {
            // Runs outside any transaction, against the first database ID.
            return PodDA.GetAllPod(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 先组SQL的Where再把数据查找出来返回一个DataSet
        /// </summary>
        /// <param name="obj">查询条件</param>
        /// <returns>条件查询所有的发货单确认单数据</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {

            // Each non-empty filter becomes one fragment: a column name followed by the raw filter
            // text. The text must therefore carry its own operator and operand; for example, PodID
            // "= 'P01'" yields " POD.POD_ID = 'P01'". Empty filters add nothing, so an all-empty
            // query sends an empty list.
            PodQueryEntity queryEntity = obj as PodQueryEntity;
            List<string> WhereString = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.DeliveryID))
            {
                WhereString.Add(" POD.DELIVERY_ID " + queryEntity.DeliveryID);
            }
            if (!string.IsNullOrEmpty(queryEntity.PodID))
            {
                WhereString.Add(" POD.POD_ID " + queryEntity.PodID);
            }
            if (!string.IsNullOrEmpty(queryEntity.CarrierID))
            {
                WhereString.Add(" POD.CARRIER_ID " + queryEntity.CarrierID);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedBy))
            {
                WhereString.Add(" POD.CREATED_BY " + queryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.BolID))
            {
                WhereString.Add(" POD.BOL_ID " + queryEntity.BolID);
            }
            if (!string.IsNullOrEmpty(queryEntity.SignedBy))
            {
                WhereString.Add(" POD.SIGNED_BY " + queryEntity.SignedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.Status))
            {
                WhereString.Add(" POD.STATUS " + queryEntity.Status);
            }
            if (!string.IsNullOrEmpty(queryEntity.SignedDate))
            {
                // SignedDate is a complete condition template. The placeholder @SignDate@ is
                // replaced with the column name, so a range test can be expressed, and no column
                // prefix is added.
                WhereString.Add(queryEntity.SignedDate.Replace("@SignDate@", "POD.SIGNED_DATE"));
            }

            // Both the fragment list and the entity itself go to the data-access layer, which
            // builds and runs the query.
            DataSet dc = PodDA.GetPodByQueryList(WhereString, queryEntity, dataBaseID[0], pubParasInfo);

            return dc;
        }

        /// <summary>
        /// 根据ID获取发货单确认单及其明细
        /// </summary>
        /// <param name="podID">发货单确认单ID</param>
        /// <returns>发货单确认单数据</returns>
        public PodInfo GetInfoByID(string podID)
        {
            // The header is read first. Lines are loaded only when it exists, so a missing POD
            // returns null without a detail query.
            PodInfo obj = PodDA.GetPodByID(podID, dataBaseID[0], pubParasInfo);

            if (obj != null)
                obj.PodDetailInfos = PodDetailDA.GetPodDetailListByID(obj.PodID, dataBaseID[0]);
            return obj;
        }

        /// <summary>
        /// 插入发货单确认单
        /// </summary>
        /// <param name="obj">发货单确认单</param>
        /// <returns>插入成功的发货单确认单号,失败时为空</returns>
        public string Insert(object obj)
        {
            // Stays empty unless the try block reaches the point after the header insert and its
            // audit row. The doc comment treats empty as failure.
            string EntityID = string.Empty;
            DataBase DB = new DataBase();
            System.Data.Common.DbConnection conn = DB.connection;
            conn.Open();
            // The connection is opened and the transaction begun before try. Number generation,
            // inserts, uniqueness checks and audit calls below all share this DB and trans, and
            // finally closes the connection on every path.
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                PodInfo tPodInfo = obj as PodInfo;

                // A PodID supplied by the caller is checked against existing headers; if one
                // exists, alert F8500_001 is raised with that ID. An empty PodID is replaced by
                // the next number from the "POD" sequence, generated inside the same transaction.
                if (!string.IsNullOrEmpty(tPodInfo.PodID))
                {
                    if (PodDA.CheckPodIDUnique(DB, trans, tPodInfo.PodID, dataBaseID[0]))//检查SheetNo是否存在
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8500_001", pubParasInfo.UserLanguage, new List<string>() { tPodInfo.PodID });
                    }
                }
                else
                {
                    tPodInfo.PodID = commonMethod.GenNextNumStr(DB, trans, "POD", dataBaseID[0]);//生成发货单确认单号
                }
                // On a new record the creator is also recorded as the last updater, and both
                // timestamps take the current local time.
                tPodInfo.UpdatedBy = tPodInfo.CreatedBy;
                tPodInfo.CreatedDate = DateTime.Now;
                tPodInfo.UpdatedDate = DateTime.Now;
                PodDA.InsertPod(DB, trans, tPodInfo, dataBaseID); //插入发货单确认单单头表

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // An audit entry with no old value records the complete new header, using the
                // caller's UserID.
                auditDataBLL.InsertAuditData<PodInfo>(DB, trans, null, tPodInfo, AuditAction.Insert, pubParasInfo.UserID, "POD", dataBaseID[0]);
                EntityID = tPodInfo.PodID;

                // Lines are optional; a null or empty list inserts only the header.
                if (tPodInfo.PodDetailInfos != null && tPodInfo.PodDetailInfos.Count > 0)
                {
                    for (int i = 0; i < tPodInfo.PodDetailInfos.Count; i++)
                    {
                        // Each line is checked for an existing PodID plus LineID row. A match
                        // throws, which reaches the catch and rolls back the already-inserted
                        // header as well.
                        if (PodDetailDA.CheckPodDetailIDUnique(DB, trans, tPodInfo.PodDetailInfos[i].PodID, tPodInfo.PodDetailInfos[i].LineID.ToString(), dataBaseID[0]))//检查SheetNo+LineID组合是否存在
                        {
                            throw new Exception("PodID:" + tPodInfo.PodDetailInfos[i].PodID + "',LineID:" + tPodInfo.PodDetailInfos[i].LineID + "'已经存在! 请重新输入!");
                        }
                        // Each line takes the final header ID, including a generated one, together
                        // with the header's creator and updater, before it is inserted and
                        // audited.
                        tPodInfo.PodDetailInfos[i].PodID = EntityID;
                        tPodInfo.PodDetailInfos[i].CreatedBy = tPodInfo.CreatedBy;
                        tPodInfo.PodDetailInfos[i].UpdatedBy = tPodInfo.UpdatedBy;
                        tPodInfo.PodDetailInfos[i].CreatedDate = DateTime.Now;
                        tPodInfo.PodDetailInfos[i].UpdatedDate = DateTime.Now;
                        PodDetailDA.InsertPodDetail(DB, trans, tPodInfo.PodDetailInfos[i], dataBaseID);
                        auditDataBLL.InsertAuditData<PodDetailInfo>(DB, trans, null, tPodInfo.PodDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "POD_DETAIL", dataBaseID[0]);
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any failure undoes every write made in this transaction. The exception goes to
                // CommonErrorHandler with LogType.Error.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return EntityID;
        }


        /// <summary>
        ///更新方法
        /// </summary>
        /// <param name="obj">发货单确认单</param>
        /// <returns>更新成功的发货单确认单号</returns>
        public string Update(object obj)
        {
            string ID = string.Empty;
            DataBase DB = new DataBase();
            System.Data.Common.DbConnection conn = DB.connection;
            conn.Open();
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                //添加修改的日志以及更新单据的状态

                PodInfo tPodInfo = obj as PodInfo;
                // UpdatedDate is refreshed here; UpdatedBy is used as the caller set it.
                tPodInfo.UpdatedDate = DateTime.Now;
                // The stored header is read inside the transaction before it is overwritten, so
                // the audit row can record both old and new values.
                PodInfo OldPodInfo = PodDA.GetPodByID(DB, trans, tPodInfo.PodID, dataBaseID[0], pubParasInfo);
                // ID and the audit row depend on the header update affecting at least one row.
                // With zero rows, ID stays empty but the line and status updates below still run
                // and commit.
                if (PodDA.UpdatePod(DB, trans, tPodInfo, dataBaseID) > 0)//更新发货单确认单单头
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<PodInfo>(DB, trans, OldPodInfo, tPodInfo, AuditAction.Update, pubParasInfo.UserID, "POD", dataBaseID[0]);
                    ID = tPodInfo.PodID;
                }

                // Existing lines are updated one by one. No audit rows are written for them and no
                // new lines are inserted.
                if (tPodInfo.PodDetailInfos != null && tPodInfo.PodDetailInfos.Count > 0)
                {
                    for (int i = 0; i < tPodInfo.PodDetailInfos.Count; i++)
                    {
                        PodDetailDA.UpdatePodDetail(DB, trans, tPodInfo.PodDetailInfos[i], dataBaseID);//更新发货单确认单单身
                    }
                }


                //更新单据的状态
                IDeliveryOrderDA deliveryOrderDA = DataAccess.CreateDeliveryOrderDA();
                // Related records are looked up by the IDs stored on the POD. A missing one is
                // skipped, so the commit does not depend on a delivery order, driver or equipment
                // existing. The delivery order and each non-null line go to SIGNOFF.
                DeliveryOrderInfo doInfo = deliveryOrderDA.GetDeliveryOrderByID(DB, trans, tPodInfo.DeliveryID, dataBaseID[0], pubParasInfo);
                if (doInfo != null)
                {
                    doInfo.Status = DeliveryOrderStatus.SIGNOFF;
                    deliveryOrderDA.UpdateDeliveryOrder(DB, trans, doInfo, dataBaseID);
                    IDeliveryOrderDetailDA deliveryOrderDetailDA = DataAccess.CreateDeliveryOrderDetailDA();
                    List<DeliveryOrderDetailInfo> detailInfos = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(DB, trans, tPodInfo.DeliveryID, dataBaseID[0], pubParasInfo);
                    if (detailInfos != null && detailInfos.Count > 0)
                    {
                        for (int i = 0; i < detailInfos.Count; i++)
                        {
                            if (detailInfos[i] != null)
                            {
                                detailInfos[i].Status = DeliveryOrderStatus.SIGNOFF;
                                deliveryOrderDetailDA.UpdateDeliveryOrderDetail(DB, trans, detailInfos[i], dataBaseID);
                            }
                        }
                    }
                }
                // The driver and the transport equipment are both set to BACKHAUL, whereas ConFirm
                // sets them to FREE.
                IDriverDA driverDA = DataAccess.CreateDriverDA();
                DriverInfo dInfo = driverDA.GetDriverByID(DB, trans, tPodInfo.DriverID, dataBaseID[0], pubParasInfo);
                if (dInfo != null)
                {
                    dInfo.Status = DriverStatus.BACKHAUL;
                    driverDA.UpdateDriver(DB, trans, dInfo, dataBaseID);
                }
                ITransportEquipmentDA transportEquipmentDA = DataAccess.CreateTransportEquipmentDA();
                TransportEquipmentInfo tInfo = transportEquipmentDA.GetTransportEquipmentByID(DB, trans, tPodInfo.EquipmentID, dataBaseID[0], pubParasInfo);
                if (tInfo != null)
                {
                    tInfo.Status = TransportEquipmentStatus.BACKHAUL;
                    transportEquipmentDA.UpdateTransportEquipment(DB, trans, tInfo, dataBaseID);
                }


                // The commit comes only after all status changes, so a failure in any of them also
                // rolls back the POD update.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return ID;
        }

        /// <summary>
        /// 批量删除方法
        /// </summary>
        /// <param name="podInfoIDs">发货单确认单ID</param>
        /// <returns>删除的发货单确认单ID,以逗号分隔</returns>
        public string Delete(List<string> podInfoIDs)
        {
            string IDs = string.Empty;
            DataBase DB = new DataBase();
            System.Data.Common.DbConnection conn = DB.connection;
            conn.Open();
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Every header and its lines are loaded before anything is deleted, because the
                // audit rows written afterwards need those old values and the rows are gone once
                // deleted.
                List<PodInfo> oldPodInfos = new List<PodInfo>();
                PodInfo oldPodInfo = null;
                foreach (string id in podInfoIDs)
                {
                    oldPodInfo = PodDA.GetPodByID(DB, trans, id, dataBaseID[0], pubParasInfo);
                    oldPodInfo.PodDetailInfos = PodDetailDA.GetPodDetailListByID(DB, trans, id, dataBaseID[0]);
                    oldPodInfos.Add(oldPodInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Lines are deleted before headers, each in one batch call covering all IDs.
                PodDetailDA.DeletePodDetail(DB, trans, podInfoIDs, dataBaseID);
                PodDA.DeletePod(DB, trans, podInfoIDs, dataBaseID);
                // oldPodInfos was filled in the same order as podInfoIDs, so index i pairs each ID
                // with its own snapshot.
                for (int i = 0; i < podInfoIDs.Count; i++)
                {

                    auditDataBLL.InsertAuditData<PodInfo>(DB, trans, oldPodInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "POD", dataBaseID[0]);
                    if (oldPodInfos[i].PodDetailInfos != null && oldPodInfos[i].PodDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < oldPodInfos[i].PodDetailInfos.Count; j++)
                        {
                            auditDataBLL.InsertAuditData<PodDetailInfo>(DB, trans, oldPodInfos[i].PodDetailInfos[j], null, AuditAction.Delete, pubParasInfo.UserID, "POD_DETAIL", dataBaseID[0]);
                        }
                    }
                    // IDs accumulate with a trailing comma; for example, P1 and P2 give "P1,P2,".
                    IDs = IDs + podInfoIDs[i] + ",";

                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // The trailing comma is trimmed, so "P1,P2," becomes "P1,P2". If IDs is empty, as for
            // an empty input list, an empty string is returned.
            if (IDs.Length > 0) return IDs.Substring(0, IDs.Length - 1);
            else return "";
        }

        /// <summary>
        ///确认方法
        /// </summary>
        /// <param name="podInfo">发货单确认单</param>
        /// <returns>确认的发货单确认单号</returns>
        public string ConFirm(PodInfo podInfo)
        {
            // Follows the same transaction pattern as Update, with three differences: the row
            // count from UpdatePod is not checked, id is set as soon as the call returns, and no
            // audit rows are written.
            string id = string.Empty;
            DataBase DB = new DataBase();
            System.Data.Common.DbConnection conn = DB.connection;
            conn.Open();
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                PodDA.UpdatePod(DB, trans, podInfo, dataBaseID);
                id = podInfo.PodID;
                if (podInfo.PodDetailInfos != null && podInfo.PodDetailInfos.Count > 0)
                {
                    for (int i = 0; i < podInfo.PodDetailInfos.Count; i++)
                    {
                        PodDetailDA.UpdatePodDetail(DB, trans, podInfo.PodDetailInfos[i], dataBaseID);//更新发货单确认单单身
                    }
                }

                //更新单据的状态
                IDeliveryOrderDA deliveryOrderDA = DataAccess.CreateDeliveryOrderDA();
                // The delivery order and each of its non-null lines are set to the POD status.
                DeliveryOrderInfo doInfo = deliveryOrderDA.GetDeliveryOrderByID(DB, trans, podInfo.DeliveryID, dataBaseID[0], pubParasInfo);
                if (doInfo != null)
                {
                    doInfo.Status = DeliveryOrderStatus.POD;
                    deliveryOrderDA.UpdateDeliveryOrder(DB, trans, doInfo, dataBaseID);
                    IDeliveryOrderDetailDA deliveryOrderDetailDA = DataAccess.CreateDeliveryOrderDetailDA();
                    List<DeliveryOrderDetailInfo> detailInfos = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(DB, trans, podInfo.DeliveryID, dataBaseID[0], pubParasInfo);
                    if (detailInfos != null && detailInfos.Count > 0)
                    {
                        for (int i = 0; i < detailInfos.Count; i++)
                        {
                            if (detailInfos[i] != null)
                            {
                                detailInfos[i].Status = DeliveryOrderStatus.POD;
                                deliveryOrderDetailDA.UpdateDeliveryOrderDetail(DB, trans, detailInfos[i], dataBaseID);
                            }
                        }
                    }
                }
                // The driver and the equipment are set to FREE, where Update sets them to
                // BACKHAUL. Either lookup returning null skips only that update.
                IDriverDA driverDA = DataAccess.CreateDriverDA();
                DriverInfo dInfo = driverDA.GetDriverByID(DB, trans, podInfo.DriverID, dataBaseID[0], pubParasInfo);
                if (dInfo != null)
                {
                    dInfo.Status = DriverStatus.FREE;
                    driverDA.UpdateDriver(DB, trans, dInfo, dataBaseID);
                }
                ITransportEquipmentDA transportEquipmentDA = DataAccess.CreateTransportEquipmentDA();
                TransportEquipmentInfo tInfo = transportEquipmentDA.GetTransportEquipmentByID(DB, trans, podInfo.EquipmentID, dataBaseID[0], pubParasInfo);
                if (tInfo != null)
                {
                    tInfo.Status = TransportEquipmentStatus.FREE;
                    transportEquipmentDA.UpdateTransportEquipment(DB, trans, tInfo, dataBaseID);
                }


                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        #endregion
    }
}
