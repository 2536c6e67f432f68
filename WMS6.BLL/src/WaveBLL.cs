/*
 * Business logic for picking waves, where each wave has detail rows that point either at a whole
 * outbound order or at one order line. Every data-access call passes the first entry of
 * dataBaseID, which a constructor resolves from the warehouse code, and many also read
 * pubParasInfo, so an instance should come from the PubParasInfo constructor. Insert, update,
 * delete and batch close each open one connection and transaction, commit on success, and on an
 * exception roll back and pass it to CommonErrorHandler. Wave status is recomputed from the detail
 * process statuses. Batch pick and ship walk the wave details down to pick details and call
 * OutboundMgtBLL.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// An instance holds only which database and which caller it acts for. The data-access objects
    /// are static and shared, so two instances differ only in dataBaseID and pubParasInfo.
    /// </summary>
    public class WaveBLL
    {
        #region 静态变量
        /// <summary>
        /// Created once when the type is first used and shared by every instance and thread. Each
        /// call passes its own database key, so these objects carry no warehouse of their own.
        /// </summary>
        private static readonly IWaveDA waveDa = WMS6.DALFactory.DataAccess.CreateWaveDA();
        private static readonly IWaveDetailDA waveDetailDa = WMS6.DALFactory.DataAccess.CreateWaveDetailDA();
        private static readonly IOrdersDA ordersDa = WMS6.DALFactory.DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = WMS6.DALFactory.DataAccess.CreateOrderDetailDA();
        private static readonly ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        private static readonly IPickDetailDA pickDetailDA = WMS6.DALFactory.DataAccess.CreatePickDetailDA();
        private static readonly IShipmentContainerDA shipmentContainerDA = WMS6.DALFactory.DataAccess.CreateShipmentContainerDA();
        private static readonly IPackDA packDA= WMS6.DALFactory.DataAccess.CreatePackDA();
        /// <summary>
        /// Result of GetDataBaseID for the current warehouse; only element 0 is read, and it goes
        /// to every data-access call. It stays null under the parameterless constructor, and any
        /// method that indexes it then throws NullReferenceException.
        /// </summary>
        private List<string> dataBaseID;
        #endregion

        #region
        /// <summary>
        /// Caller session data: UserLanguage selects the alert language and UserID is written into
        /// audits and status updates. It is assigned only by the PubParasInfo constructor, after
        /// the database lookup returns a list; otherwise any read of pubParasInfo.UserID throws
        /// NullReferenceException.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion


        #region 构造函数

        /// <summary>
        /// Leaves both dataBaseID and pubParasInfo null, so it only suits callers that never reach
        /// a method reading them.
        /// </summary>
        public WaveBLL()
        {

        }
        /// <summary>
        /// Resolves the warehouse code to its database key list but keeps no PubParasInfo, so
        /// methods that read pubParasInfo.UserID need the other constructor.
        /// </summary>
        public WaveBLL(string currentWH)
        {
            // A null or empty warehouse code raises alert C002 instead of doing a lookup.
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null lookup result raises alert C001, and dataBaseID stays null.
                if(this.dataBaseID==null)
                PublicMethod.GetInstance().ShowAlertMessage("C001");
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            } 
        }

        /// <summary>
        /// Resolves the database the same way as the string overload and also keeps the caller's
        /// PubParasInfo for language and user ID. tempPubParasInfo must not be null, because
        /// CurrentWH is read from it first.
        /// </summary>
        public WaveBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                // Alerts here use the caller's UserLanguage, whereas the string overload passes no
                // language.
                if (this.dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                else
                {
                    this.pubParasInfo = new PubParasInfo();
                    // The instance keeps a reference to the caller's object, so later changes the
                    // caller makes to it are seen here too.
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #endregion

        #region  查询方法

        /// <summary>
        /// 获取所有波次的信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllWaveInfo()
        {
            // Needs a constructor that set dataBaseID. pubParasInfo is passed through as it is and
            // is null under the string constructor.
            return waveDa.GetAllWave(this.dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 根据查询条件获取要查询的波次领料单
        /// </summary>
        /// <param name="waveQuery"></param>
        /// <returns></returns>
        public DataSet GetWaveByQueryList(WaveQueryEntity waveQuery)
        {

            // Each non-empty query field adds one text fragment and empty fields add nothing, so
            // an all-empty query passes an empty list.
            List<string> conditionList = new List<string>();
            if (!string.IsNullOrEmpty(waveQuery.WaveID))
            {
                // The query value is appended directly after the column name. No operator, quoting
                // or escaping is added here, so the fragment is only valid SQL if the value itself
                // begins with a comparison.
                conditionList.Add(" W.WAVE_ID " + waveQuery.WaveID);
            }
            if (!string.IsNullOrEmpty(waveQuery.ExternalWaveID))
            {
                conditionList.Add(" W.EXTERNAL_WAVE_ID" + waveQuery.ExternalWaveID);
            }
            if (!string.IsNullOrEmpty(waveQuery.Status))
            {
                conditionList.Add(" W.STATUS " + waveQuery.Status);
            }
            if (!string.IsNullOrEmpty(waveQuery.Descr))
            {
                conditionList.Add(" W.DESCR " + waveQuery.Descr);
            }
            if (!string.IsNullOrEmpty(waveQuery.CreatedBy))
            {
                conditionList.Add(" W.CREATED_BY " + waveQuery.CreatedBy);
            }
            // The query object goes to the data layer together with the fragments built from it.
            DataSet ds = waveDa.GetWaveByQueryList(conditionList, waveQuery, this.dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据ID获取此波次的信息
        /// </summary>
        /// <param name="id">波次领料单id</param>
        /// <returns></returns>
        public WaveInfo GetWaveByID(string id)
        {
            // A null result means no wave matched, and then no detail lookups run.
            WaveInfo waveInfo = waveDa.GetWaveByID(id, this.dataBaseID[0], pubParasInfo);

            if (waveInfo != null)
            {
                // Set to a fresh empty list for any wave that is found. It stays empty in
                // line-level mode and when the wave has no details.
                waveInfo.OrdersInfo = new List<OrdersInfo>();
                //获得总明细
                waveInfo.WaveDetailInfo = waveDetailDa.GetWaveDetailListByID(id, this.dataBaseID[0]);

                if (waveInfo.WaveDetailInfo != null && waveInfo.WaveDetailInfo.Count > 0)
                {
                    //批明细
                    if (waveInfo.WaveDetailInfo[0].OrderLineID == 0)
                    {
                        for (int i = 0; i < waveInfo.WaveDetailInfo.Count; i++)
                        {
                            // One order lookup runs per detail row. An order missing from the
                            // database is skipped, so OrdersInfo can be shorter than
                            // WaveDetailInfo.
                            OrdersInfo ordersInfo = ordersDa.GetOrdersByID(waveInfo.WaveDetailInfo[i].OrderID, this.dataBaseID[0], pubParasInfo);
                            if (ordersInfo != null)
                            {
                                var containerInfos = shipmentContainerDA.GetShipmentContainerByOrderID(ordersInfo.OrderID, this.dataBaseID[0]);
                                // The first container list returned becomes the wave's list
                                // itself, and later lists are appended to it. The property stays
                                // null while every result so far is null. Example: order A with 2
                                // containers and order B with 1 give a 3-item list.
                                if (waveInfo.ShipmentContainerInfos == null)
                                {
                                    waveInfo.ShipmentContainerInfos = containerInfos;
                                }
                                else if (containerInfos != null)
                                {
                                    waveInfo.ShipmentContainerInfos.AddRange(containerInfos);
                                }
                                waveInfo.OrdersInfo.Add(ordersInfo);
                            }
                        }
                    }
                    //单明细
                    else
                    {
                        // Line-level mode fills OrderDetailsInfo instead of OrdersInfo and loads
                        // no shipment containers.
                        waveInfo.OrderDetailsInfo = new List<OrderDetailInfo>();

                        for (int i = 0; i < waveInfo.WaveDetailInfo.Count; i++)
                        {

                            // OrderLineID is converted to text for the key. Whatever the lookup
                            // returns, null included, is added, so OrderDetailsInfo keeps one
                            // entry per detail row in the same order.
                            OrderDetailInfo orderDetailsInfo = orderDetailDA.GetOrderDetailByID(waveInfo.WaveDetailInfo[i].OrderID, waveInfo.WaveDetailInfo[i].OrderLineID.ToString(), this.dataBaseID[0], pubParasInfo);

                            waveInfo.OrderDetailsInfo.Add(orderDetailsInfo);

                        }
                    }
                }
            }
            return waveInfo;
        }

        #endregion

        #region 增删改方法

        /// <summary>
        /// 插入单个波次的信息
        /// </summary>
        /// <param name="obj"> WaveInfo的实体类</param>
        /// <returns></returns>
        public string InsertWave(WaveInfo obj)
        {
            // The connection opens and the transaction begins before the try, so a failure at
            // either step leaves this method directly instead of reaching the error handler.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();//开启事务
            string waveID = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(obj.WaveID))
                {
                    // An empty WaveID takes the next number of the WAVE sequence, drawn on the
                    // same connection and transaction as the insert.
                    obj.WaveID = commonMethod.GenNextNumStr(db, tran, "WAVE", this.dataBaseID[0]);
                }
                // A new wave starts with the updater equal to the creator. Each timestamp is read
                // from the local clock.
                obj.UpdatedBy = obj.CreatedBy;
                obj.CreatedDate = System.DateTime.Now;
                obj.UpdatedDate = System.DateTime.Now;
                // When the check returns true, alert F7300_001 is raised with the ID as its
                // argument. The insert below runs only if that call returns.
                if (waveDa.CheckWaveIDUnique(db, tran, obj.WaveID, this.dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F7300_001", pubParasInfo.UserLanguage, new List<string>() { obj.WaveID });
                }
                // The audit and the returned ID only follow when the insert reports at least one
                // row. Otherwise the transaction still commits and the method returns an empty
                // string.
                if (waveDa.InsertWave(db, tran, obj, this.dataBaseID[0]) > 0)
                {
                    AuditDataBLL objAudit = new AuditDataBLL();
                    // The audit row is written on the same transaction, with null as the
                    // before-image and obj as the after-image, so a rollback removes it along with
                    // the insert.
                    objAudit.InsertAuditData<WaveInfo>(db, tran, null, obj, AuditAction.Insert, this.pubParasInfo.UserID, "WAVE", this.dataBaseID[0]);
                    waveID = obj.WaveID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back undoes the number draw, the insert and the audit together. The
                // exception is then passed on at ERROR level.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                // Runs on every exit path, so the connection opened above is released on success
                // and on failure.
                conn.Close();
            }
            return waveID;
        }

        /// <summary>
        /// 修改波次的信息
        /// </summary>
        /// <param name="obj">WaveInfo的实体类</param>
        /// <returns></returns>
        public string UpdateWave(WaveInfo obj)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();//开启事务
            string waveID = string.Empty;
            try
            {
                // The stored row is read inside the transaction before the update, so the audit
                // can compare the old values with obj.
                WaveInfo waveinfo = waveDa.GetWaveByID(db, tran, obj.WaveID, this.dataBaseID[0], pubParasInfo);
                // obj must carry WaveID. A zero row count skips the audit and returns an empty
                // string, but the transaction still commits.
                if (waveDa.UpdateWave(db, tran, obj, this.dataBaseID[0]) > 0)
                {
                    AuditDataBLL objAudit = new AuditDataBLL();
                    // This audit overload is given no db or tran, unlike the calls in the insert
                    // and delete paths.
                    objAudit.InsertAuditData<WaveInfo>(waveinfo, obj, AuditAction.Update, this.pubParasInfo.UserID, "WAVE", this.dataBaseID[0]);
                    waveID = obj.WaveID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return waveID;
        }
        /// <summary>
        /// 取消波次
        /// </summary>
        /// <param name="IDS">要取消的波次领料单列表</param>
        /// <returns>结果</returns>
        public string DeleteWave(List<string> IDS)
        {
            // Comma-joined IDs of the deleted waves. It stays empty when no wave row was deleted.
            string waveIDs = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();//开启事务
            try
            {
                List<WaveInfo> listWaveInfo = new List<WaveInfo>();
                WaveInfo tempWaveInfo = null;
                // Every wave and its details are loaded before any deletion, so the audit rows
                // below can record what was removed. An ID with no stored wave makes the next line
                // throw, which rolls back the whole batch.
                foreach (string id in IDS)
                {
                    tempWaveInfo = waveDa.GetWaveByID(db, tran, id, this.dataBaseID[0], pubParasInfo);
                    tempWaveInfo.WaveDetailInfo = waveDetailDa.GetWaveDetailListByID(db, tran, id, this.dataBaseID[0]);
                    listWaveInfo.Add(tempWaveInfo);

                    //update orderBatch_Flag = "N"
                    if (tempWaveInfo.WaveDetailInfo != null && tempWaveInfo.WaveDetailInfo.Count > 0)
                    {
                        for (int i = 0; i < tempWaveInfo.WaveDetailInfo.Count; i++)
                        {
                            if (tempWaveInfo.WaveDetailInfo[i].OrderLineID != 0)
                            {
                                orderDetailDA.UpdateOrderDetailBatchFlag(db, tran, "N", tempWaveInfo.WaveDetailInfo[i].OrderID, tempWaveInfo.WaveDetailInfo[i].OrderLineID.ToString(), this.dataBaseID[0]);
                            }
                            else
                            {
                                ordersDa.UpdateOrderBatchFlag(db, tran, "N", tempWaveInfo.WaveDetailInfo[i].OrderID, this.dataBaseID[0]);
                            }
                        }
                    }
                }

                // One audit helper is shared by every audit row written below, all on the same
                // transaction.
                AuditDataBLL objAudit = new AuditDataBLL();
                //删除波次明细（以后扩展用）
                waveDetailDa.DeleteWaveDetail(db, tran, IDS, this.dataBaseID[0]);
                // Audits are written only when at least one wave row was deleted. listWaveInfo was
                // filled in the order of IDS, so index i pairs each ID with its loaded snapshot.
                if (waveDa.DeleteWave(db, tran, IDS, this.dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        // One Delete audit is written per wave, with the loaded snapshot as the
                        // before-image, then one per detail row under WAVE_DETAIL.
                        objAudit.InsertAuditData<WaveInfo>(db, tran, listWaveInfo[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "WAVE", this.dataBaseID[0]);
                        if (listWaveInfo[i].WaveDetailInfo != null && listWaveInfo[i].WaveDetailInfo.Count > 0)
                        {
                            for (int j = 0; j < listWaveInfo[i].WaveDetailInfo.Count; j++)
                            {
                                objAudit.InsertAuditData<WaveDetailInfo>(db, tran, listWaveInfo[i].WaveDetailInfo[j], null, AuditAction.Delete, this.pubParasInfo.UserID, "WAVE_DETAIL", this.dataBaseID[0]);
                            }
                        }
                        waveIDs = waveIDs + IDS[i] + ",";
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally 
            {
                conn.Close();
            }
            if (waveIDs.Length > 0)
            {
                // Drops the trailing comma: waves W1 and W2 build "W1,W2," and return "W1,W2".
                return waveIDs.Substring(0, waveIDs.Length - 1);
            }
            else 
            {
                return "";
            }
        }

        /// <summary>
        /// 通过订单选择条件获得订单信息
        /// </summary>
        /// <param name="OrderSelection"></param>
        /// <returns></returns>
        public DataSet GetOrdersByOrderSelection(OrderSelectionInfo OrderSelection)
        {
            // Every fragment starts with AND, so the combined text has to follow an existing
            // condition in the data layer's query. With no filters set it stays empty.
            StringBuilder whereSql = new StringBuilder();
            IOrderSelectionDA ordSelectionDA = WMS6.DALFactory.DataAccess.CreateOrderSelectionDA();
            DataSet ds = null;
            // A null selection skips every filter and the query, so the method returns null rather
            // than an empty DataSet.
            if (OrderSelection != null)
            {
                // Each range pair follows one pattern: both ends set gives an inclusive BETWEEN,
                // only the start gives >=, only the end gives <=, and neither adds nothing.
                // Example: OrderIdStart "S100" with an empty end appends " AND A.ORDER_ID >='S100'
                // ".
                if (!string.IsNullOrEmpty(OrderSelection.OrderIdStart) || !string.IsNullOrEmpty(OrderSelection.OrderIdEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.OrderIdStart) && !string.IsNullOrEmpty(OrderSelection.OrderIdEnd))
                    {
                        // Each value is wrapped in single quotes after EscapeSqlValue doubles any
                        // quote inside it, so A'B is written as 'A''B'.
                        whereSql.AppendFormat(" AND A.ORDER_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.OrderIdStart), EscapeSqlValue(OrderSelection.OrderIdEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.OrderIdStart))
                    {
                        whereSql.AppendFormat(" AND A.ORDER_ID >='{0}' ", EscapeSqlValue(OrderSelection.OrderIdStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.ORDER_ID <='{0}' ", EscapeSqlValue(OrderSelection.OrderIdEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.OwnerIdStart) || !string.IsNullOrEmpty(OrderSelection.OwnerIdEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.OwnerIdStart) && !string.IsNullOrEmpty(OrderSelection.OwnerIdEnd))
                    {
                        whereSql.AppendFormat(" AND A.OWNER_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.OwnerIdStart), EscapeSqlValue(OrderSelection.OwnerIdEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.OwnerIdStart))
                    {
                        whereSql.AppendFormat(" AND  A.OWNER_ID >='{0}' ", EscapeSqlValue(OrderSelection.OwnerIdStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.OWNER_ID <='{0}' ", EscapeSqlValue(OrderSelection.OwnerIdEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.OrderStatusStart) || !string.IsNullOrEmpty(OrderSelection.OrderStatusEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.OrderStatusStart) && !string.IsNullOrEmpty(OrderSelection.OrderStatusEnd))
                    {
                        whereSql.AppendFormat(" AND A.STATUS BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.OrderStatusStart), EscapeSqlValue(OrderSelection.OrderStatusEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.OrderStatusStart))
                    {
                        whereSql.AppendFormat(" AND  A.STATUS >='{0}' ", EscapeSqlValue(OrderSelection.OrderStatusStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.STATUS <='{0}' ", EscapeSqlValue(OrderSelection.OrderStatusEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.OrderTypeStart) || !string.IsNullOrEmpty(OrderSelection.OrderTypeEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.OrderTypeStart) && !string.IsNullOrEmpty(OrderSelection.OrderTypeEnd))
                    {
                        whereSql.AppendFormat(" AND A.TYPE BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.OrderTypeStart), EscapeSqlValue(OrderSelection.OrderTypeEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.OrderTypeStart))
                    {
                        whereSql.AppendFormat(" AND  A.TYPE >='{0}' ", EscapeSqlValue(OrderSelection.OrderTypeStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.TYPE <='{0}' ", EscapeSqlValue(OrderSelection.OrderTypeEnd));
                    }
                }
                // A date counts as unset when it equals default(DateTime). A set date is written
                // through DateTime's default ToString, in the current culture's format, and does
                // not pass through EscapeSqlValue.
                if (OrderSelection.OrderDateStart != default(DateTime) || OrderSelection.OrderDateEnd != default(DateTime))
                {
                    if (OrderSelection.OrderDateStart != default(DateTime) && OrderSelection.OrderDateEnd != default(DateTime))
                    {
                        // Both bounds are inclusive and each carries its time of day, so an end
                        // date at midnight excludes later times on that day.
                        whereSql.AppendFormat(" AND A.ORDER_DATE BETWEEN '{0}' AND '{1}'  ", OrderSelection.OrderDateStart, OrderSelection.OrderDateEnd);
                    }
                    else if (OrderSelection.OrderDateStart != default(DateTime))
                    {
                        whereSql.AppendFormat(" AND  A.ORDER_DATE >='{0}' ", OrderSelection.OrderDateStart);
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.ORDER_DATE <='{0}' ", OrderSelection.OrderDateEnd);
                    }
                }

                if (OrderSelection.DeliveryDateStart != default(DateTime) || OrderSelection.DeliveryDateEnd != default(DateTime))
                {
                    if (OrderSelection.DeliveryDateStart != default(DateTime) && OrderSelection.DeliveryDateEnd != default(DateTime))
                    {
                        whereSql.AppendFormat(" AND A.DELIVERY_DATE BETWEEN '{0}' AND '{1}'  ", OrderSelection.DeliveryDateStart, OrderSelection.DeliveryDateEnd);
                    }
                    else if (OrderSelection.DeliveryDateStart != default(DateTime))
                    {
                        whereSql.AppendFormat(" AND  A.DELIVERY_DATE >='{0}' ", OrderSelection.DeliveryDateStart);
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.DELIVERY_DATE <='{0}' ", OrderSelection.DeliveryDateEnd);
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.ExternOrderIdStart) || !string.IsNullOrEmpty(OrderSelection.ExternOrderIdEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.ExternOrderIdStart) && !string.IsNullOrEmpty(OrderSelection.ExternOrderIdEnd))
                    {
                        whereSql.AppendFormat(" AND A.EXTERN_ORDER_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.ExternOrderIdStart), EscapeSqlValue(OrderSelection.ExternOrderIdEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.ExternOrderIdStart))
                    {
                        whereSql.AppendFormat(" AND  A.EXTERN_ORDER_ID >='{0}' ", EscapeSqlValue(OrderSelection.ExternOrderIdStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.EXTERN_ORDER_ID <='{0}' ", EscapeSqlValue(OrderSelection.ExternOrderIdEnd));
                    }
                }


                if (!string.IsNullOrEmpty(OrderSelection.OrderPriorityStart) || !string.IsNullOrEmpty(OrderSelection.OrderPriorityEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.OrderPriorityStart) && !string.IsNullOrEmpty(OrderSelection.OrderPriorityEnd))
                    {
                        whereSql.AppendFormat(" AND A.PRIORITY BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.OrderPriorityStart), EscapeSqlValue(OrderSelection.OrderPriorityEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.OrderPriorityStart))
                    {
                        whereSql.AppendFormat(" AND  A.PRIORITY >='{0}' ", EscapeSqlValue(OrderSelection.OrderPriorityStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.PRIORITY <='{0}' ", EscapeSqlValue(OrderSelection.OrderPriorityEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.CompanyStart) || !string.IsNullOrEmpty(OrderSelection.CompanyEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.CompanyStart) && !string.IsNullOrEmpty(OrderSelection.CompanyEnd))
                    {
                        whereSql.AppendFormat(" AND A.CONSIGNEE_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.CompanyStart), EscapeSqlValue(OrderSelection.CompanyEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.CompanyStart))
                    {
                        whereSql.AppendFormat(" AND  A.CONSIGNEE_ID >='{0}' ", EscapeSqlValue(OrderSelection.CompanyStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.CONSIGNEE_ID <='{0}' ", EscapeSqlValue(OrderSelection.CompanyEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.CityBegin) || !string.IsNullOrEmpty(OrderSelection.CityEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.CityBegin) && !string.IsNullOrEmpty(OrderSelection.CityEnd))
                    {
                        whereSql.AppendFormat(" AND A.C_CITY BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.CityBegin), EscapeSqlValue(OrderSelection.CityEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.CityBegin))
                    {
                        whereSql.AppendFormat(" AND  A.C_CITY >='{0}' ", EscapeSqlValue(OrderSelection.CityBegin));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.C_CITY <='{0}' ", EscapeSqlValue(OrderSelection.CityEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.CarrierIdStart) || !string.IsNullOrEmpty(OrderSelection.CarrierIdEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.CarrierIdStart) && !string.IsNullOrEmpty(OrderSelection.CarrierIdEnd))
                    {
                        whereSql.AppendFormat(" AND A.CARRIER_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.CarrierIdStart), EscapeSqlValue(OrderSelection.CarrierIdEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.CarrierIdStart))
                    {
                        whereSql.AppendFormat(" AND  A.CARRIER_ID >='{0}' ", EscapeSqlValue(OrderSelection.CarrierIdStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.CARRIER_ID <='{0}' ", EscapeSqlValue(OrderSelection.CarrierIdEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.DoorStart) || !string.IsNullOrEmpty(OrderSelection.DoorEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.DoorStart) && !string.IsNullOrEmpty(OrderSelection.DoorEnd))
                    {
                        whereSql.AppendFormat(" AND A.DOOR BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.DoorStart), EscapeSqlValue(OrderSelection.DoorEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.DoorStart))
                    {
                        whereSql.AppendFormat(" AND  A.DOOR >='{0}' ", EscapeSqlValue(OrderSelection.DoorStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.DOOR <='{0}' ", EscapeSqlValue(OrderSelection.DoorEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.RouteStart) || !string.IsNullOrEmpty(OrderSelection.RouteEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.RouteStart) && !string.IsNullOrEmpty(OrderSelection.RouteEnd))
                    {
                        whereSql.AppendFormat(" AND A.ROUTE BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.RouteStart), EscapeSqlValue(OrderSelection.RouteEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.RouteStart))
                    {
                        whereSql.AppendFormat(" AND  A.ROUTE >='{0}' ", EscapeSqlValue(OrderSelection.RouteStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.ROUTE <='{0}' ", EscapeSqlValue(OrderSelection.RouteEnd));
                    }
                }
                if (!string.IsNullOrEmpty(OrderSelection.StopStart) || !string.IsNullOrEmpty(OrderSelection.StopEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.StopStart) && !string.IsNullOrEmpty(OrderSelection.StopEnd))
                    {
                        whereSql.AppendFormat(" AND A.STOP BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.StopStart), EscapeSqlValue(OrderSelection.StopEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.StopStart))
                    {
                        whereSql.AppendFormat(" AND  A.STOP >='{0}' ", EscapeSqlValue(OrderSelection.StopStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.STOP <='{0}' ", EscapeSqlValue(OrderSelection.StopEnd));
                    }
                }

                if (!string.IsNullOrEmpty(OrderSelection.LoadIdStart) || !string.IsNullOrEmpty(OrderSelection.LoadIdEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.LoadIdStart) && !string.IsNullOrEmpty(OrderSelection.LoadIdEnd))
                    {
                        whereSql.AppendFormat(" AND A.LOAD_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.LoadIdStart), EscapeSqlValue(OrderSelection.LoadIdEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.LoadIdStart))
                    {
                        whereSql.AppendFormat(" AND  A.LOAD_ID >='{0}' ", EscapeSqlValue(OrderSelection.LoadIdStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  A.LOAD_ID <='{0}' ", EscapeSqlValue(OrderSelection.LoadIdEnd));
                    }
                }
               
                // SKU and lot bounds use alias B instead of A, so the data layer's query must
                // provide a B alias with SKU_ID and LOT columns.
                if (!string.IsNullOrEmpty(OrderSelection.SkuIdStart) || !string.IsNullOrEmpty(OrderSelection.SkuIdEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.SkuIdStart) && !string.IsNullOrEmpty(OrderSelection.SkuIdEnd))
                    {
                        whereSql.AppendFormat(" AND B.SKU_ID BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.SkuIdStart), EscapeSqlValue(OrderSelection.SkuIdEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.SkuIdStart))
                    {
                        whereSql.AppendFormat(" AND  B.SKU_ID >='{0}' ", EscapeSqlValue(OrderSelection.SkuIdStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  B.SKU_ID <='{0}' ", EscapeSqlValue(OrderSelection.SkuIdEnd));
                    }
                }

                if (!string.IsNullOrEmpty(OrderSelection.LotStart) || !string.IsNullOrEmpty(OrderSelection.LotEnd))
                {
                    if (!string.IsNullOrEmpty(OrderSelection.LotStart) && !string.IsNullOrEmpty(OrderSelection.LotEnd))
                    {
                        whereSql.AppendFormat(" AND B.LOT BETWEEN '{0}' AND '{1}'  ", EscapeSqlValue(OrderSelection.LotStart), EscapeSqlValue(OrderSelection.LotEnd));
                    }
                    else if (!string.IsNullOrEmpty(OrderSelection.LotStart))
                    {
                        whereSql.AppendFormat(" AND  B.LOT >='{0}' ", EscapeSqlValue(OrderSelection.LotStart));
                    }
                    else
                    {
                        whereSql.AppendFormat(" AND  B.LOT <='{0}' ", EscapeSqlValue(OrderSelection.LotEnd));
                    }
                }
                // Reached only with a non-null selection. The filter text is passed whole for the
                // data layer to add to its query.
                ds = waveDa.GetOrdersByOrderSelection(whereSql.ToString(), this.dataBaseID[0], pubParasInfo);
            }
            return ds;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles every single quote so the value stays inside its quoted SQL literal: it's
            // becomes it''s. Null comes back as null, which AppendFormat prints as empty text; the
            // callers above only pass non-empty values.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region 波次状态更新

        /// <summary>
        /// 根据出库单号和状态，更新波次状态
        /// </summary>
        /// <param name="OrderID"></param>
        public string UpdateWaveStatusByOrderID(string OrderID)
        {
            // Finds the wave that holds the order, recomputes its status from all of that wave's
            // detail rows and stores it with the current user. Returns the new status, or an empty
            // string when the order is in no wave or the wave has no details. Each call runs on
            // its own, outside any transaction.
            string strWaveStatus = string.Empty;
            // The WaveID of the single row returned here picks the wave to update.
            WaveDetailInfo tempWaveDetailInfo = waveDetailDa.GetWaveDetailByOrderID(OrderID, this.dataBaseID[0]);
            if (tempWaveDetailInfo != null)
            {
                List<WaveDetailInfo> tempWaveStatusDetail = waveDetailDa.GetWaveDetailListByID(tempWaveDetailInfo.WaveID, this.dataBaseID[0]);
                if ((tempWaveStatusDetail != null) && (tempWaveStatusDetail.Count > 0))
                {
                    strWaveStatus = GetWaveStatus(tempWaveStatusDetail);
                    // Reads pubParasInfo.UserID, so the instance must come from the PubParasInfo
                    // constructor.
                    waveDa.UpdateWaveStatus(tempWaveDetailInfo.WaveID, strWaveStatus, this.pubParasInfo.UserID, this.dataBaseID[0]);
                }
            }
            return strWaveStatus;
        }

        public string UpdateWaveStatusByWaveID(string waveID)
        {
            // Same recompute as the order-based overload, but starting from the wave ID. An
            // unknown wave, or one with no details, returns an empty string and writes nothing.
            string strWaveStatus = string.Empty;
            List<WaveDetailInfo> tempWaveStatusDetails = waveDetailDa.GetWaveDetailListByID(waveID, this.dataBaseID[0]);
            if ((tempWaveStatusDetails != null) && (tempWaveStatusDetails.Count > 0))
            {
                strWaveStatus = GetWaveStatus(tempWaveStatusDetails);
                waveDa.UpdateWaveStatus(waveID, strWaveStatus, this.pubParasInfo.UserID, this.dataBaseID[0]);
            }
            return strWaveStatus;
        }

        //重载
        public string UpdateWaveStatusByOrderID(DataBase dataBase, DbTransaction tran, string OrderID)
        {
            // Transactional twin of UpdateWaveStatusByOrderID. Every read and the status write use
            // the caller's dataBase and tran, so they see the caller's uncommitted changes and
            // commit or roll back with them. The caller owns opening, committing and closing.
            string strWaveStatus = string.Empty;
            WaveDetailInfo tempWaveDetailInfo = waveDetailDa.GetWaveDetailByOrderID(dataBase, tran, OrderID, this.dataBaseID[0]);
            if (tempWaveDetailInfo != null)
            {
                List<WaveDetailInfo> tempWaveStatusDetail = waveDetailDa.GetWaveDetailListByID(dataBase, tran, tempWaveDetailInfo.WaveID, this.dataBaseID[0]);
                if ((tempWaveStatusDetail != null) && (tempWaveStatusDetail.Count > 0))
                {
                    strWaveStatus = GetWaveStatus(tempWaveStatusDetail);
                    waveDa.UpdateWaveStatus(dataBase, tran, tempWaveDetailInfo.WaveID, strWaveStatus, this.pubParasInfo.UserID, this.dataBaseID[0]);
                }
            }
            return strWaveStatus;
        }

        /// <summary>
        /// 根据出库单号明细的状态确定波次状态 GetWaveStatus
        /// </summary>
        /// <param name="waveDetailInfos"></param>
        /// <returns></returns>
        public string GetWaveStatus(List<WaveDetailInfo> waveDetailInfos)
        {
            // Starts at New, which is also the result for a null or empty list.
            string strWaveStatus = OrderStatus.New;
            if (waveDetailInfos != null && waveDetailInfos.Count > 0)
            {
                //明细总数大于0，
                int itempCount = waveDetailInfos.Count;
                int itempC_New = 0;
                int itempC_PartPreAllocated = 0;
                int itempC_PreAllocated = 0;
                int itempC_PartAllocated = 0;
                int itempC_Allocated = 0;
                int itempC_PartPicked = 0;
                int itempC_Picked = 0;
                int itempC_PartShipped = 0;
                int itempC_Shipped = 0;
                int itempC_Reviewed=0;
                // Counts detail rows per process status, upper-casing both sides so case does not
                // matter; a null ProcessStatus throws NullReferenceException here. A status
                // outside these ten still counts toward itempCount but lands in no bucket, so it
                // blocks any every-row result.
                for (int i = 0; i < waveDetailInfos.Count; i++)
                {
                    string strProcessStatus = waveDetailInfos[i].ProcessStatus.ToUpper();
                    if (strProcessStatus == OrderStatus.New.ToUpper())
                    {
                        itempC_New++;
                    }
                    if (strProcessStatus == OrderStatus.PartPreAllocated.ToUpper())
                    {
                        itempC_PartPreAllocated++;
                    }
                    if (strProcessStatus == OrderStatus.PreAllocated.ToUpper())
                    {
                        itempC_PreAllocated++;
                    }
                    if (strProcessStatus == OrderStatus.PartAllocated.ToUpper())
                    {
                        itempC_PartAllocated++;
                    }
                    if (strProcessStatus == OrderStatus.Allocated.ToUpper())
                    {
                        itempC_Allocated++;
                    }
                    if (strProcessStatus == OrderStatus.PartPicked.ToUpper())
                    {
                        itempC_PartPicked++;
                    }
                    if (strProcessStatus == OrderStatus.Picked.ToUpper())
                    {
                        itempC_Picked++;
                    }
                    if (strProcessStatus == OrderStatus.Reviewed.ToUpper())
                    {
                        itempC_Reviewed ++;
                    }
                    if (strProcessStatus == OrderStatus.PartShipped.ToUpper())
                    {
                        itempC_PartShipped++;
                    }
                    if (strProcessStatus == OrderStatus.Shipped.ToUpper())
                    {
                        itempC_Shipped++;
                    }
                }
                //出库单状态被设置为New(新建)
                if (itempC_New == 0)
                {
                    strWaveStatus = OrderStatus.New;
                }
                //出库单状态被设置为PartPre-Allocated(部分预分配)是
                if (itempC_PartPreAllocated > 0)
                {
                    strWaveStatus = OrderStatus.PartPreAllocated;
                }
                // From here the rules run from the earliest stage to the latest, and each match
                // overwrites the result, so the furthest stage reached by any row wins. Example:
                // two Allocated rows and one New row give Allocated 2 of 3, so the result is
                // PartAllocated; three Allocated rows give Allocated.
                if (itempC_PreAllocated > 0 && itempC_PreAllocated < itempCount)
                {
                    strWaveStatus = OrderStatus.PartPreAllocated;
                }
                if (itempC_PreAllocated == itempCount)
                {
                    strWaveStatus = OrderStatus.PreAllocated;
                }
                if (itempC_PartAllocated > 0)
                {
                    strWaveStatus = OrderStatus.PartAllocated;
                }
                if (itempC_Allocated > 0 && itempC_Allocated < itempCount)
                {
                    strWaveStatus = OrderStatus.PartAllocated;
                }
                if (itempC_Allocated == itempCount)
                {
                    strWaveStatus = OrderStatus.Allocated;
                }
                if (itempC_PartPicked > 0)
                {
                    strWaveStatus = OrderStatus.PartPicked;
                }
                if (itempC_Picked > 0 && itempC_Picked < itempCount)
                {
                    strWaveStatus = OrderStatus.PartPicked;
                }
                // A stage gets its full status only when every row is in exactly that status.
                // Example: two Picked rows and one Reviewed row give PartPicked first, then
                // Reviewed 1 of 3 overwrites it with PartReviewed.
                if (itempC_Picked == itempCount)
                {
                    strWaveStatus = OrderStatus.Picked;
                }
                //part Reviewed status
                if (itempC_Reviewed > 0 && itempC_Reviewed < itempCount)
                {
                    strWaveStatus = OrderStatus.PartReviewed;
                }
              
                if (itempC_Reviewed == itempCount)
                {
                    strWaveStatus = OrderStatus.Reviewed;
                }
                // The shipped rules come last, so any row that is PartShipped or Shipped outranks
                // every earlier stage. Example: Picked, Picked, Shipped gives PartShipped.
                if (itempC_PartShipped > 0)
                {
                    strWaveStatus = OrderStatus.PartShipped;
                }
                if (itempC_Shipped > 0 && itempC_Shipped < itempCount)
                {
                    strWaveStatus = OrderStatus.PartShipped;
                }
                if (itempC_Shipped == itempCount)
                {
                    strWaveStatus = OrderStatus.Shipped;
                }
            }
            return strWaveStatus;
        }

        /// <summary>
        /// 波次状态转换成数字
        /// </summary>
        /// <param name="strStatus"></param>
        /// <returns></returns>
        public int WaveStatusConvert(string strStatus)
        {
            // Maps a status string to a rank that grows with progress, from New at 10 up to
            // Scheduled at 140. Matching is exact and case-sensitive, and any other string, null
            // included, returns 0.
            int result = 0;
            switch (strStatus)
            {
                case "New":
                    result = 10;
                    break;
                case "PartPre-Allocated":
                    result = 20;
                    break;
                case "Pre-Allocated":
                    result = 30;
                    break;
                case "PartAllocated":
                    result = 40;
                    break;
                case "Allocated":
                    result = 50;
                    break;
                case "Released":
                    result = 55;
                    break;
                case "PartPicked":
                    result = 60;
                    break;
                case "Picked":
                    result = 70;
                    break;
                case "InLoading":
                    result = 80;
                    break;
                case "Loaded":
                    result = 90;
                    break;
                case "PartShipped":
                    result = 100;
                    break;
                case "Shipped":
                    result = 110;
                    break;
                case "Cancelled":
                    result = 120;
                    break;
                case "Closed":
                    result = 130;
                    break;
                case "Scheduled":
                    result = 140;
                    break;
                default:
                    break;
            }
            return result;
        }
        #endregion

        #region 批量复核/拣货,复核,发货
        /// <summary>
        /// 批量拣货
        /// </summary>
        /// <param name="waveID"></param>
        public void BatchConfirmPicked(string waveID)
        {
            // Confirms picking for every pick detail of the wave's orders that is still NEW or
            // RELEASED, with one ConfirmPicked call per order that has such details.
            List<WaveDetailInfo> waveDetailInfos = new List<WaveDetailInfo>();
            try
            {
                // Each detail row's OrderID is used as it is, so an order named on several
                // line-level rows is visited once per row. Each visit only sends pick details
                // still in NEW or RELEASED status.
                waveDetailInfos = waveDetailDa.GetWaveDetailListByID(waveID, this.dataBaseID[0]);
                if ((waveDetailInfos != null) && (waveDetailInfos.Count > 0))
                {
                    foreach (WaveDetailInfo waveDetailInfo in waveDetailInfos)
                    {
                        List<PickDetailInfo> tempPickDetailIInfos = pickDetailDA.GetPickDetailByOrderID(waveDetailInfo.OrderID, this.dataBaseID[0], this.pubParasInfo);
                        if (tempPickDetailIInfos != null && tempPickDetailIInfos.Count > 0)
                        {
                            List<string> pickDetailIDs = new List<string>();
                            foreach (PickDetailInfo pickDetailInfo in tempPickDetailIInfos)
                            {
                                // Status is compared upper-cased. A null Status throws and stops
                                // the whole loop.
                                if (pickDetailInfo.Status.ToUpper() == "NEW" || pickDetailInfo.Status.ToUpper() == "RELEASED")
                                {
                                    pickDetailIDs.Add(pickDetailInfo.PickDetailID);
                                }
                            }
                            if (pickDetailIDs.Count > 0)
                            {
                                // A new OutboundMgtBLL is built per order with this instance's
                                // PubParasInfo. The second argument to ConfirmPicked is null.
                                OutboundMgtBLL outBLL = new OutboundMgtBLL(this.pubParasInfo);
                                outBLL.ConfirmPicked(pickDetailIDs, null, this.pubParasInfo.UserID);//调用出库管理的拣货方法
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop at the failing order and is passed to ErrorHandler.
                // No transaction is opened in this method, so calls made for earlier orders are
                // not undone here.
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 批量发货
        /// </summary>
        /// <param name="waveID"></param>
        public void BatchShipping(string waveID)
        {
            List<WaveDetailInfo> waveDetailInfos = new List<WaveDetailInfo>();
            try
            {
                // Same walk as BatchConfirmPicked, but only pick details in PICKED status are
                // sent, one ConfirmShipped call per order.
                waveDetailInfos = waveDetailDa.GetWaveDetailListByID(waveID, this.dataBaseID[0]);
                if ((waveDetailInfos != null) && (waveDetailInfos.Count > 0))
                {
                    foreach (WaveDetailInfo waveDetailInfo in waveDetailInfos)
                    {
                        List<PickDetailInfo> tempPickDetailIInfos = pickDetailDA.GetPickDetailByOrderID(waveDetailInfo.OrderID, this.dataBaseID[0], this.pubParasInfo);
                        if (tempPickDetailIInfos != null && tempPickDetailIInfos.Count > 0)
                        {
                            List<string> pickDetailIDs = new List<string>();
                            foreach (PickDetailInfo pickDetailInfo in tempPickDetailIInfos)
                            {
                                if (pickDetailInfo.Status.ToUpper() == "PICKED")
                                {
                                    pickDetailIDs.Add(pickDetailInfo.PickDetailID);
                                }
                            }
                            if (pickDetailIDs.Count > 0)
                            {
                                OutboundMgtBLL outBLL = new OutboundMgtBLL(this.pubParasInfo);
                                // The ship date is the local time formatted as text in the current
                                // culture and passed to ConfirmShipped as a string.
                                string shippedDate = System.DateTime.Now.ToString();
                                outBLL.ConfirmShipped(pickDetailIDs, shippedDate, this.pubParasInfo.UserID);//调用出库管理的发货方法
                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
        }

        #endregion


        public string GetOrderIDsByWaveID(string waveID, PubParasInfo pubParasInfo)
        {
            // Uses the pubParasInfo argument, which hides the field of the same name, so the
            // caller's object reaches the data layer instead of the one stored by the constructor.
            return waveDa.GetOrderIDsByWaveID(waveID, this.dataBaseID[0], pubParasInfo);
        }


        public string BatchClosed(List<string> waveID)
        {
            // Closes each wave, its details and its orders in one transaction. Returns the
            // processed IDs each followed by a comma, for example "W1,W2,".
            string waveIDs = string.Empty;
            List<WaveDetailInfo> tempWaveDetailInfo = null;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();//开启事务
            try
            {
                // Waves are processed in list order. The first order in a blocked status throws,
                // and the rollback then also undoes every wave closed earlier in the loop.
                for (int i = 0; waveID.Count > i; i++)
                {
                    //update Wave status closed
                    waveDa.UpdateWaveStatus(db, tran, waveID[i], OrderStatus.Closed, this.pubParasInfo.UserID, this.dataBaseID[0]);

                    // Read after the wave status update but before the detail status update, so
                    // the ProcessStatus values checked below are the ones stored before this
                    // method touched the details.
                    tempWaveDetailInfo = waveDetailDa.GetWaveDetailListByID(db, tran, waveID[i], this.dataBaseID[0]);

                    //判断波次明细是否为空，并且是否访向所有明细中是否有状态是New或者Shipped状态
                    if (tempWaveDetailInfo != null && tempWaveDetailInfo.Count > 0)
                    {
                        waveDetailDa.UpdateWaveDetailStatusByWaveID(db, tran, waveID[i], OrderStatus.Closed, this.pubParasInfo.UserID, this.dataBaseID[0]);

                        //出库单明细都变成新建或发货状态时候才可以关闭单据改变单据s状态
                        foreach (WaveDetailInfo waveDetail in tempWaveDetailInfo)
                        {
                            // Unlike GetWaveStatus, this comparison is exact and case-sensitive
                            // against the OrderStatus constants. Only New, Shipped and PartShipped
                            // orders pass, and for them the order header and all its lines are set
                            // to Closed.
                            if (waveDetail.ProcessStatus == OrderStatus.New || waveDetail.ProcessStatus == OrderStatus.Shipped || waveDetail.ProcessStatus == OrderStatus.PartShipped)
                            {
                                //根据出库单更新

                                ordersDa.UpdateOrdersStatus(db, tran, waveDetail.OrderID, OrderStatus.Closed, pubParasInfo.UserID, this.dataBaseID[0]);

                                //根据出库单更新订单明细状态 
                                orderDetailDA.UpdateOrderDetailStatus(db, tran, waveDetail.OrderID, OrderStatus.Closed, pubParasInfo.UserID, this.dataBaseID[0]);
                            }
                            else
                            {
                                // The throw vetoes the batch: control jumps to the catch, the
                                // whole transaction rolls back, and the message names the blocking
                                // order.
                                throw new Exception("出库单:" + waveDetail.OrderID + "状态不等于新建 或者 部分发货 或者 发货 , 改单据无法关闭!");
                            }
                        }

                    }
                    // Added only after every detail of the wave passed the check. A wave with no
                    // details is still closed and listed.
                    waveIDs = waveIDs + waveID[i] + ",";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }

            return waveIDs;
        }

        #region
        /// <summary>
        /// 批量获取波次明细出库单信息明细列表,用于批量复合
        /// </summary>
        /// <param name="waveID"></param>
        /// <returns></returns>
        public List<OrderDetailInfo> GetBatchOrdersInfoAndDetailListByID(string waveID, string ContainerID)
        {
            // Collects the wave's order lines tied to ContainerID, with their quantities
            // converted, into one flat list. An unknown wave, or one with no details, returns an
            // empty list rather than null.
            List<WaveDetailInfo> waveDetailInfos = waveDetailDa.GetWaveDetailListByID(waveID, this.dataBaseID[0]);
            List<OrderDetailInfo> orderDetailInfos = new List<OrderDetailInfo>();
            if (waveDetailInfos != null && waveDetailInfos.Count > 0)
            {
                foreach (WaveDetailInfo waveDetailInfo in waveDetailInfos)
                {
                    OrdersInfo tempOrderInfo = new OrdersInfo();
                    tempOrderInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderIDAndContainerID(waveDetailInfo.OrderID, ContainerID, this.dataBaseID[0], this.pubParasInfo);
                    tempOrderInfo.ShipmentContainerInfos = shipmentContainerDA.GetShipmentContainerListByOrderID(waveDetailInfo.OrderID, ContainerID, this.dataBaseID[0]);
                    InboundHelper inboundHelper = new InboundHelper();
                    OutboundMgtBLL outBLL = new OutboundMgtBLL();
                    if (tempOrderInfo.OrderDetailInfos != null && tempOrderInfo.OrderDetailInfos.Count > 0)
                    {
                        // Pack cache for this order only: each PackID is fetched once per order
                        // and reused for the order's other lines. The dictionary is new for each
                        // order, so the same pack is fetched again for the next order. A null
                        // PackID makes ContainsKey throw ArgumentNullException.
                        Dictionary<string, PackInfo> dic = new Dictionary<string, PackInfo>();
                        for (int i = 0; i < tempOrderInfo.OrderDetailInfos.Count; i++)
                        {
                            PackInfo packempty = null;
                            if (dic.ContainsKey(tempOrderInfo.OrderDetailInfos[i].PackID))
                            {
                                packempty = dic[tempOrderInfo.OrderDetailInfos[i].PackID];
                            }
                            else
                            {
                                // A missing pack is cached as null too, so it is looked up only
                                // once per order, and null is what reaches ExchangeUom.
                                packempty = packDA.GetPackByID(tempOrderInfo.OrderDetailInfos[i].PackID, this.dataBaseID[0]);
                                dic.Add(tempOrderInfo.OrderDetailInfos[i].PackID, packempty);
                            }

                            // Each of the seven quantities is passed through ExchangeUom with the
                            // line's UomID and mode "R". The result overwrites the value on the
                            // line object in place before the line is added to the result.
                            tempOrderInfo.OrderDetailInfos[i].OriginalQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].OriginalQty, "R");
                            tempOrderInfo.OrderDetailInfos[i].OpenQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].OpenQty, "R");
                            tempOrderInfo.OrderDetailInfos[i].ShippedQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].ShippedQty, "R");
                            tempOrderInfo.OrderDetailInfos[i].AdjustedQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].AdjustedQty, "R");
                            tempOrderInfo.OrderDetailInfos[i].PreallocatedQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].PreallocatedQty, "R");
                            tempOrderInfo.OrderDetailInfos[i].AllocatedQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].AllocatedQty, "R");
                            tempOrderInfo.OrderDetailInfos[i].PickedQty = inboundHelper.ExchangeUom(packempty, tempOrderInfo.OrderDetailInfos[i].UomID, tempOrderInfo.OrderDetailInfos[i].PickedQty, "R");
                            orderDetailInfos.Add(tempOrderInfo.OrderDetailInfos[i]);
                        }
                    }
                }
            }
            return orderDetailInfos;
        }

        #endregion
    }
}
