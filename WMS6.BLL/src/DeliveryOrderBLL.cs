/*
 * Business layer for delivery notices (出库通知). A constructor resolves the warehouse's database ID,
 * and every query then reads dataBaseID[0], so one of the parameterised constructors must run
 * before any data method. Notice headers and their detail lines are read, inserted, updated and
 * deleted through static data-access objects shared by every instance. Each write method opens its
 * own connection and transaction and runs its checks, writes and audit rows inside it; on any
 * exception it rolls back, passes the error to CommonErrorHandler and closes the connection.
 * ImportFormShippingOrder uses ChanageOrdersInfo2DeliveryOrdersInfo to map a shipping order onto a
 * new or existing notice, numbering lines in steps of ten. GetDeliveryOrderInfoByOrderIDDocType
 * builds an unsaved notice from a shipped order or wave.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 出库通知
    /// </summary>
    public class DeliveryOrderBLL
    {
        /// <summary>
        /// Database ID list for the current warehouse, filled by the string or PubParasInfo
        /// constructor from GetDataBaseID. Element 0 is the ID used for reads, checks and audit
        /// rows, and the whole list is passed to insert, update and delete calls. It stays unset
        /// after the parameterless constructor or an empty warehouse code, so data methods need it
        /// to be filled first.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Session parameters such as user ID and language, used for alert language, audit user and
        /// data-layer calls. Only the PubParasInfo constructor sets it, and only when a database ID
        /// was found; otherwise it stays null.
        /// </summary>
        private PubParasInfo pubParasInfo=null;

        #region 属性声明

        /// <summary>
        /// Data-access objects are created once by the DataAccess factory and shared by all
        /// instances. Write calls also receive the caller's DataBase and transaction, so they join
        /// the method's transaction.
        /// </summary>
        private static readonly IDeliveryOrderDA deliveryOrderDA = DataAccess.CreateDeliveryOrderDA ();
        private static readonly IDeliveryOrderDetailDA deliveryOrderDetailDA = DataAccess.CreateDeliveryOrderDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly IWaveDA waveDA = DataAccess.CreateWaveDA();
        private static readonly IWaveDetailDA waveDetailDA = DataAccess.CreateWaveDetailDA();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        #endregion 属性声明

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo unset, so the data methods below need one of the
        /// other constructors instead.
        /// </summary>
        public DeliveryOrderBLL()
        {
        }

        /// <summary>
        /// Looks up the warehouse code's database IDs. An empty or null code raises alert C002, and
        /// a code for which GetDataBaseID returns null raises C001. Session parameters are not kept
        /// by this constructor.
        /// </summary>
        public DeliveryOrderBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
            }
            else
                PublicMethod.GetInstance().ShowAlertMessage("C002");
        }

        /// <summary>
        /// Same lookup as the string constructor, but alerts use the caller's language, and the
        /// session parameters are kept only when a database ID was found. tempPubParasInfo itself
        /// must not be null, since CurrentWH is read from it first.
        /// </summary>
        public DeliveryOrderBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The caller's object is stored by reference, so later changes the caller
                    // makes to it are seen by this instance.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
        }
        /// <summary>
        /// 获取所有出库通知记录
        /// </summary>
        /// <returns>存储出库通知记录的DataSet</returns>
        public DataSet GetAllInfo()
        {
            // Reads from the first database ID; the session parameters are handed on to the data
            // layer as they are.
            return deliveryOrderDA.GetAllDeliveryOrder(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// 根据出库通知查询实体获取出库通知记录
        /// </summary>
        /// <param name="obj">出库通知查询实体,用户界面查询条件集合</param>
        /// <returns>存储出库通知记录的DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a DeliveryOrderQueryEntity. The as cast yields null for any other type,
            // and the first property read would then throw.
            QueryEntity.DeliveryOrderQueryEntity deliveryOrderQueryEntity = obj as QueryEntity.DeliveryOrderQueryEntity;
            // Each non-empty filter field becomes one entry: a DO column name followed directly by
            // the field's text, with no operator or quoting added here. For example, a Status of X
            // becomes " DO.STATUS X". Null or empty fields add nothing, so an entity with all
            // fields empty yields an empty list.
            List<string> querylist = new List<string>();
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.DeliveryOrderID))
            {
                querylist.Add(" DO.DELIVERY_ORDER_ID " + deliveryOrderQueryEntity.DeliveryOrderID);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.DeliveryOrderType))
            {
                querylist.Add(" DO.DELIVERY_ORDER_TYPE " + deliveryOrderQueryEntity.DeliveryOrderType);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.StartLocAddr))
            {
                querylist.Add(" DO.START_LOC_ADDR " + deliveryOrderQueryEntity.StartLocAddr);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.EndLocAddr))
            {
                querylist.Add(" DO.END_LOC_ADDR " + deliveryOrderQueryEntity.EndLocAddr);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.Departure))
            {
                querylist.Add(" DO.DEPARTURE " + deliveryOrderQueryEntity.Departure);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.Destination))
            {
                querylist.Add(" DO.DESTINATION " + deliveryOrderQueryEntity.Destination);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.RequestedShipDate))
            {
                querylist.Add(" DO.REQUESTED_SHIP_DATE " + deliveryOrderQueryEntity.RequestedShipDate);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.ActualShipDate))
            {
                querylist.Add(" DO.ACTUAL_SHIP_DATE " + deliveryOrderQueryEntity.ActualShipDate);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.ExpectArrivalDate))
            {
                querylist.Add(" DO.EXPECT_ARRIVAL_DATE " + deliveryOrderQueryEntity.ExpectArrivalDate);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.Status))
            {
                querylist.Add(" DO.STATUS " + deliveryOrderQueryEntity.Status);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.TransferType))
            {
                querylist.Add(" DO.TRANSFER_TYPE " + deliveryOrderQueryEntity.TransferType);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.PickupType))
            {
                querylist.Add(" DO.PICKUP_TYPE " + deliveryOrderQueryEntity.PickupType);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.PaymentType))
            {
                querylist.Add(" DO.PAYMENT_TYPE " + deliveryOrderQueryEntity.PaymentType);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.CustomerID))
            {
                querylist.Add(" DO.CUSTOMER_ID " + deliveryOrderQueryEntity.CustomerID);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.PickupLocID))
            {
                querylist.Add(" DO.PICKUP_LOC_ID " + deliveryOrderQueryEntity.PickupLocID);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.DeliveryLocID))
            {
                querylist.Add(" DO.DELIVERY_LOC_ID " + deliveryOrderQueryEntity.DeliveryLocID);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.IsActive))
            {
                querylist.Add(" DO.IS_ACTIVE " + deliveryOrderQueryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.CreatedBy))
            {
                querylist.Add(" DO.CREATED_BY " + deliveryOrderQueryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.DocType))
            {
                querylist.Add(" DO.DOC_TYPE " + deliveryOrderQueryEntity.DocType);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.ExternOrderID))
            {
                querylist.Add(" DO.EXTERN_ORDER_ID " + deliveryOrderQueryEntity.ExternOrderID);
            }
            if (!string.IsNullOrEmpty(deliveryOrderQueryEntity.ExternOrderId2))
            {
                querylist.Add(" DO.EXTERN_ORDER_ID2 " + deliveryOrderQueryEntity.ExternOrderId2);
            }
            // The entity is passed along with the condition list, so anything it carries beyond
            // these twenty filter fields reaches the data layer unchanged.
            DataSet ds = deliveryOrderDA.GetDeliveryOrderByQueryList(querylist, deliveryOrderQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }
        /// <summary>
        /// 根据主键获取出库通知记录
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>出库通知实体</returns>
        public DeliveryOrderInfo GetInfoByID(string id)
        {
            // The header is read first, and detail lines are loaded only when it exists. An
            // unknown ID therefore returns null rather than an empty notice.
            DeliveryOrderInfo deliveryOrderInfo = deliveryOrderDA.GetDeliveryOrderByID(id, dataBaseID[0], pubParasInfo);
            if (deliveryOrderInfo != null)
            {
                deliveryOrderInfo.DeliveryOrderDetailInfos = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(deliveryOrderInfo.DeliveryOrderID, dataBaseID[0], pubParasInfo);
            }
            return deliveryOrderInfo;
        }

        /// <summary>
        /// 插入出库通知信息
        /// </summary>
        /// <param name="obj">出库通知实体</param>
        /// <returns>出库通知ID</returns>
        public string Insert(object obj)
        {
            // Stays empty until the header insert has run, then holds the saved or generated
            // notice ID that is returned.
            string strDeliveryOrderID = string.Empty;
            // Everything below, including the existence checks and ID generation, runs inside
            // tran, so all of it is undone together on rollback.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                DeliveryOrderInfo deliveryOrderInfo = obj as DeliveryOrderInfo;
                // Customer check runs only when a customer is given. The customer must exist (else
                // F8100_001), and the current user must be authorised for it (else F2120_002,
                // naming the customer).
                if (!string.IsNullOrEmpty(deliveryOrderInfo.CustomerID))
                {
                      ICustomerDA customerDA = DataAccess.CreateCustomerDA();
                      if (!customerDA.CheckCustomerIDUnique(dataBase, tran, deliveryOrderInfo.CustomerID, dataBaseID[0]))
                      {
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_001", pubParasInfo.UserLanguage);
                        //客户[{0}]不存在!
                      }
                      else
                      {
                          if(!customerDA.CheckAuthorizationCustomerIDUserID(dataBase,tran,deliveryOrderInfo.CustomerID,dataBaseID[0],pubParasInfo))
                          {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string>() { deliveryOrderInfo.CustomerID });
                          }
                      }
                }
                // The pickup and delivery location IDs are each checked only when filled.
                // F8100_002 marks the pickup location and F8100_003 the delivery location.
                if (!string.IsNullOrEmpty(deliveryOrderInfo.PickupLocID))
                {
                    ILocAddrDA locAddrDA = DataAccess.CreateLocAddrDA();
                    if (!locAddrDA.CheckLocAddrIDUnique(dataBase, tran, deliveryOrderInfo.PickupLocID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_002", pubParasInfo.UserLanguage);
                    }
                }
                if (!string.IsNullOrEmpty(deliveryOrderInfo.DeliveryLocID))
                {
                    ILocAddrDA locAddrDA = DataAccess.CreateLocAddrDA();
                    if (!locAddrDA.CheckLocAddrIDUnique(dataBase, tran, deliveryOrderInfo.DeliveryLocID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_003", pubParasInfo.UserLanguage);
                    }
                }
                //检查病给出通知ID
                if (!string.IsNullOrEmpty(deliveryOrderInfo.DeliveryOrderID))
                {
                    // A true result from CheckDeliveryOrderIDUnique means the ID is already
                    // stored, which raises F8100_004 with that ID. An empty ID is instead replaced
                    // by the next number from the DELIVERY_ORDER counter, drawn inside the
                    // transaction.
                    if (deliveryOrderDA.CheckDeliveryOrderIDUnique(dataBase, tran, deliveryOrderInfo.DeliveryOrderID, dataBaseID[0]))
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_004", pubParasInfo.UserLanguage, new List<string>() { deliveryOrderInfo.DeliveryOrderID });
                }
                else
                {
                    deliveryOrderInfo.DeliveryOrderID = commonMethod.GenNextNumStr(dataBase, tran, "DELIVERY_ORDER", dataBaseID[0]);
                }

                // The creator is also recorded as the last updater, and both timestamps come from
                // the server clock at insert time.
                deliveryOrderInfo.UpdatedBy = deliveryOrderInfo.CreatedBy;
                deliveryOrderInfo.CreatedDate = System.DateTime.Now;
                deliveryOrderInfo.UpdatedDate = System.DateTime.Now;

                deliveryOrderDA.InsertDeliveryOrder(dataBase, tran, deliveryOrderInfo, dataBaseID);

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // The audit row has no before-image and the new header as its after-image. It is
                // written in the same transaction, so it disappears with the insert on rollback.
                auditDataBLL.InsertAuditData<DeliveryOrderInfo>(dataBase, tran, null, deliveryOrderInfo, AuditAction.Insert, pubParasInfo.UserID, "DELIVERY_ORDER", dataBaseID[0]);

                strDeliveryOrderID = deliveryOrderInfo.DeliveryOrderID;

                // Each detail line is tied to the header ID just saved, replacing any ID it
                // carried. A line whose notice ID and LineID pair is already stored throws, which
                // rolls back the header and every earlier line as well.
                if (deliveryOrderInfo.DeliveryOrderDetailInfos != null && deliveryOrderInfo.DeliveryOrderDetailInfos.Count > 0)
                {
                    for (int i = 0; i < deliveryOrderInfo.DeliveryOrderDetailInfos.Count; i++)
                    {
                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].DeliveryOrderID = strDeliveryOrderID;
                        if (deliveryOrderDetailDA.CheckDeliveryOrderDetailIDUnique(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos[i].DeliveryOrderID, deliveryOrderInfo.DeliveryOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        {
                            //出库通知ID[{0}]的行号[{1}] 已经存在! 请重新输入!
                            throw new Exception("DeliveryOrderID:" + deliveryOrderInfo.DeliveryOrderDetailInfos[i].DeliveryOrderID + "',LineID:" + deliveryOrderInfo.DeliveryOrderDetailInfos[i].LineID + "'已经存在! 请重新输入!");
                        }

                        // Whatever the input held, lines start with status New and an empty
                        // DOD_Status, and take their creator and updater from the header.
                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].DOD_Status = "";
                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].Status = "New";
                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].CreatedBy = deliveryOrderInfo.CreatedBy;
                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].UpdatedBy = deliveryOrderInfo.UpdatedBy;

                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].CreatedDate = System.DateTime.Now;
                        deliveryOrderInfo.DeliveryOrderDetailInfos[i].UpdatedDate = System.DateTime.Now;
                        
                        // Each line is inserted and then audited with no before-image, in the same
                        // transaction as the header.
                        deliveryOrderDetailDA.InsertDeliveryOrderDetail(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos[i], dataBaseID);

                        auditDataBLL.InsertAuditData<DeliveryOrderDetailInfo>(dataBase, tran, null, deliveryOrderInfo.DeliveryOrderDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "DELIVERY_ORDER_DETAIL", dataBaseID[0]);
                    }
                }

                // Commit happens only after the header, every line and every audit row have been
                // written.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any exception, including the duplicate-line one above, undoes the whole insert
                // before the error handler runs. The connection is closed in finally on both
                // paths.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            return strDeliveryOrderID;
        }
        /// <summary>
        /// 更新出库通知信息
        /// </summary>
        /// <param name="obj">出库通知实体</param>
        /// <returns>出库通知主键</returns>
        public string Update(object obj)
        {
            // Returned only when UpdateDeliveryOrder reports at least one changed row; otherwise
            // it stays empty.
            string strDeliveryOrderID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                DeliveryOrderInfo deliveryOrderInfo = obj as DeliveryOrderInfo;
                // Same customer, authorisation and location checks as Insert, with the same alert
                // codes.
                if (!string.IsNullOrEmpty(deliveryOrderInfo.CustomerID))
                {
                     ICustomerDA customerDA = DataAccess.CreateCustomerDA();
                      if (!customerDA.CheckCustomerIDUnique(dataBase, tran, deliveryOrderInfo.CustomerID, dataBaseID[0]))
                      {
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_001", pubParasInfo.UserLanguage);
                        //客户[{0}]不存在!
                      }
                      else
                      {
                          if(!customerDA.CheckAuthorizationCustomerIDUserID(dataBase,tran,deliveryOrderInfo.CustomerID,dataBaseID[0],pubParasInfo))
                          {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string>() { deliveryOrderInfo.CustomerID });
                          }
                      }
                }
                if (!string.IsNullOrEmpty(deliveryOrderInfo.PickupLocID))
                {
                    ILocAddrDA locAddrDA = DataAccess.CreateLocAddrDA();
                    if (!locAddrDA.CheckLocAddrIDUnique(dataBase, tran, deliveryOrderInfo.PickupLocID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_002", pubParasInfo.UserLanguage);
                    }
                }
                if (!string.IsNullOrEmpty(deliveryOrderInfo.DeliveryLocID))
                {
                    ILocAddrDA locAddrDA = DataAccess.CreateLocAddrDA();
                    if (!locAddrDA.CheckLocAddrIDUnique(dataBase, tran, deliveryOrderInfo.DeliveryLocID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8100_003", pubParasInfo.UserLanguage);
                    }
                }

                deliveryOrderInfo.UpdatedDate = System.DateTime.Now;
                // The stored header is read before the update so the audit row can hold both the
                // old and new values. Detail lines are not read or changed by this method.
                DeliveryOrderInfo deliveryOrderInfoBefore = deliveryOrderDA.GetDeliveryOrderByID(dataBase, tran, deliveryOrderInfo.DeliveryOrderID, dataBaseID[0], pubParasInfo);
                // Audit row and returned ID only when rows were affected. With zero rows, the
                // transaction still commits and an empty string is returned.
                if (deliveryOrderDA.UpdateDeliveryOrder(deliveryOrderInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<DeliveryOrderInfo>(deliveryOrderInfoBefore, deliveryOrderInfo, AuditAction.Update, pubParasInfo.UserID, "DELIVERY_ORDER", dataBaseID[0]);

                    strDeliveryOrderID = deliveryOrderInfo.DeliveryOrderID;
                }

                // Commit covers the before-image read and the validation queries run on tran.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            return strDeliveryOrderID;
        }
        /// <summary>
        /// 根据主键删除出库通知
        /// </summary>
        /// <param name="IDS">出库通知ID</param>
        /// <returns>存储被删除的出库通知ID</returns>
        public string Delete(List<string> IDS)
        {
            // Collects each processed ID followed by a comma. The trailing comma is cut before
            // returning, so IDs A and B give "A,B".
            string strIDS = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                List<DeliveryOrderInfo> deliveryOrderInfos = new List<DeliveryOrderInfo>();
                DeliveryOrderInfo deliveryOrderInfo = null;
                // Headers and their lines are read before deletion, because the audit rows written
                // afterwards need the removed values. deliveryOrderInfos is filled in the same
                // order as IDS, and the index loop below relies on that.
                foreach (string id in IDS)
                {
                    deliveryOrderInfo = deliveryOrderDA.GetDeliveryOrderByID(dataBase, tran, id, dataBaseID[0], pubParasInfo);
                    deliveryOrderInfo.DeliveryOrderDetailInfos = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(dataBase, tran, id, dataBaseID[0], pubParasInfo);
                    deliveryOrderInfos.Add(deliveryOrderInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Detail lines are deleted before headers, each with one call covering all IDs.
                deliveryOrderDetailDA.DeleteDeliveryOrderDetail(dataBase, tran, IDS, dataBaseID);//删除出库通知
                deliveryOrderDA.DeleteDeliveryOrder(dataBase, tran, IDS, dataBaseID);//删除出库通知

                // Per ID, one header audit row is written, then one audit row for each of its
                // detail lines, all with no after-image.
                for (int i = 0; i < IDS.Count; i++)
                {
                    auditDataBLL.InsertAuditData<DeliveryOrderInfo>(dataBase, tran, deliveryOrderInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "DELIVERY_ORDER", dataBaseID[0]);
                    if (deliveryOrderInfos[i].DeliveryOrderDetailInfos != null && deliveryOrderInfos[i].DeliveryOrderDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < deliveryOrderInfos[i].DeliveryOrderDetailInfos.Count; j++)
                        {
                            auditDataBLL.InsertAuditData<DeliveryOrderDetailInfo>(dataBase, tran, deliveryOrderInfos[i].DeliveryOrderDetailInfos[j], null, AuditAction.Delete, pubParasInfo.UserID, "DELIVERY_ORDER_DETAIL", dataBaseID[0]);
                        }
                    }

                    strIDS += IDS[i] + ",";
                }

                // Deletes and audit rows commit together or, on any exception, roll back together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // An empty IDS list leaves nothing collected, and an empty string is returned.
            if (strIDS.Length > 0)
                return strIDS.Substring(0, strIDS.Length - 1);
            else
                return "";
        }
        /// <summary>
        /// 发货订单生成出库通知
        /// </summary>
        /// <param name="orderID">发货订单ID</param>
        /// <param name="vDeliveryOrderID">出库通知ID</param>
        /// <returns>出库通知ID</returns>
        public string ImportFormShippingOrder(string orderID, string vDeliveryOrderID)
        {
            // Either creates a notice from shipping order orderID or appends that order's lines to
            // the existing notice vDeliveryOrderID, in one transaction, and returns the notice ID.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            string deliveryOrderID = string.Empty;

            try
            {
                DeliveryOrderInfo deliveryOrderInfo = null;
                // No notice ID given: a new number is drawn from the DELIVERY_ORDER counter and a
                // fresh header is built from the order.
                if (string.IsNullOrEmpty(vDeliveryOrderID))
                {
                    deliveryOrderInfo = new DeliveryOrderInfo();
                    vDeliveryOrderID = commonMethod.GenNextNumStr(dataBase, tran, "DELIVERY_ORDER", dataBaseID[0]);
                    deliveryOrderID = vDeliveryOrderID;

                    deliveryOrderInfo = ChanageOrdersInfo2DeliveryOrdersInfo(dataBase, tran, orderID, vDeliveryOrderID, deliveryOrderInfo);

                    // Because these assignments run after the mapping, the ship and arrival dates
                    // it copied from the order are replaced here by the current time.
                    deliveryOrderInfo.DeliveryOrderID = vDeliveryOrderID;
                    deliveryOrderInfo.ExternOrderID = orderID;
                    deliveryOrderInfo.RequestedShipDate = DateTime.Now;
                    deliveryOrderInfo.ActualShipDate = DateTime.Now;
                    deliveryOrderInfo.ExpectArrivalDate = DateTime.Now;
                    deliveryOrderInfo.EntrustDate = DateTime.Now;
                    deliveryOrderInfo.Receipted = "N";

                    deliveryOrderInfo.CreatedBy = pubParasInfo.UserID;
                    deliveryOrderInfo.CreatedDate = DateTime.Now;
                    deliveryOrderInfo.UpdatedBy = pubParasInfo.UserID;
                    deliveryOrderInfo.UpdatedDate = DateTime.Now;
                    
                    // Header and lines are written here without audit rows, unlike Insert.
                    deliveryOrderDA.InsertDeliveryOrder(dataBase, tran, deliveryOrderInfo, dataBaseID);
                    if (deliveryOrderInfo.DeliveryOrderDetailInfos != null && deliveryOrderInfo.DeliveryOrderDetailInfos.Count > 0)
                    {
                        for (int i = 0; i < deliveryOrderInfo.DeliveryOrderDetailInfos.Count; i++)
                        {
                            deliveryOrderDetailDA.InsertDeliveryOrderDetail(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos[i], dataBaseID);
                        }
                    }
                }
                else
                {
                    // Existing notice: vDeliveryOrderID must name a stored notice, since its
                    // header is used directly. The header is read through the overload without a
                    // transaction, and its current lines are read inside tran.
                    deliveryOrderInfo = deliveryOrderDA.GetDeliveryOrderByID(vDeliveryOrderID, dataBaseID[0], pubParasInfo);
                    deliveryOrderID = deliveryOrderInfo.DeliveryOrderID;
                    deliveryOrderInfo.DeliveryOrderDetailInfos = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(dataBase, tran, vDeliveryOrderID, dataBaseID[0], pubParasInfo);
                    // With three stored lines, the appended order lines get LineID 40, 50 and so
                    // on. The mapping also overwrites header fields such as owner, customer,
                    // carrier and status with values from the order.
                    deliveryOrderInfo = ChanageOrdersInfo2DeliveryOrdersInfo(dataBase, tran, orderID, vDeliveryOrderID, deliveryOrderInfo);

                    // The rewritten header is saved inside the transaction before its lines are
                    // updated or inserted.
                    deliveryOrderDA.UpdateDeliveryOrder(dataBase, tran, deliveryOrderInfo, dataBaseID);
                    if (deliveryOrderInfo.DeliveryOrderDetailInfos != null && deliveryOrderInfo.DeliveryOrderDetailInfos.Count > 0)
                    {
                        for (int i = 0; i < deliveryOrderInfo.DeliveryOrderDetailInfos.Count; i++)
                        {
                            // A true result means the notice ID and LineID pair is already stored.
                            // Stored lines are therefore updated in place and the newly appended
                            // ones are inserted.
                            if (deliveryOrderDetailDA.CheckDeliveryOrderDetailIDUnique(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos[i].DeliveryOrderID, deliveryOrderInfo.DeliveryOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                                deliveryOrderDetailDA.UpdateDeliveryOrderDetail(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos[i], dataBaseID);
                            else
                                deliveryOrderDetailDA.InsertDeliveryOrderDetail(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos[i], dataBaseID);
                        }
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            // Holds the generated or existing notice ID, taken before the writes run.
            return deliveryOrderID;
        }

        /// <summary>
        /// Maps shipping order orderID onto deliveryOrderInfo, appends one new detail line per
        /// order line and returns the same object. If the order is not found, the object comes back
        /// unchanged. Fixed defaults are set here: type Indoors, pickup SelfPickUp, payment
        /// ByMonth, billing ByWeight, status New, active Y, with address, route and location fields
        /// cleared.
        /// </summary>
        private DeliveryOrderInfo ChanageOrdersInfo2DeliveryOrdersInfo(DataBase dataBase,
            DbTransaction tran, string orderID, string vDeliveryOrderID, DeliveryOrderInfo deliveryOrderInfo)
        {
            // count is the index of the first new line: one past the existing line count, or 1
            // when there is no detail list. Each new LineID is count times ten.
            int count = 0;
            IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
            IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();

            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(dataBase, tran, orderID, dataBaseID[0], pubParasInfo);
            if (ordersInfo != null)
            {
                List<OrderDetailInfo> orderDetailInfos = null;
                List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos = null;

                if (deliveryOrderInfo != null && deliveryOrderInfo.DeliveryOrderDetailInfos != null)
                {
                    count = deliveryOrderInfo.DeliveryOrderDetailInfos.Count;
                    count++;
                }
                else
                {
                    count = 1;
                }

                deliveryOrderInfo.OwnerID = ordersInfo.OwnerID;
                deliveryOrderInfo.RequestedShipDate = ordersInfo.RequestedShipDate;
                deliveryOrderInfo.TransferType = ordersInfo.TransportationMode;
                deliveryOrderInfo.CarrierID = ordersInfo.CarrierID;
                // The order's consignee becomes the notice customer, and its transportation mode
                // the transfer type.
                deliveryOrderInfo.CustomerID = ordersInfo.ConsigneeID;
                deliveryOrderInfo.ActualShipDate = ordersInfo.ActualShipDate;
                deliveryOrderInfo.ExpectArrivalDate = System.DateTime.Now;
                deliveryOrderInfo.DeliveryOrderType = "Indoors";
                deliveryOrderInfo.StartLocAddr = "";
                deliveryOrderInfo.EndLocAddr = "";
                deliveryOrderInfo.Departure = "";
                deliveryOrderInfo.Destination = "";
                deliveryOrderInfo.Status = "New";
                deliveryOrderInfo.PickupType = "SelfPickUp";
                deliveryOrderInfo.PaymentType = "ByMonth";
                deliveryOrderInfo.BillingType = "ByWeight";
                deliveryOrderInfo.PickupLocID = "";
                deliveryOrderInfo.DeliveryLocID = "";
                deliveryOrderInfo.IsActive = "Y";
                deliveryOrderInfo.CreatedBy = pubParasInfo.UserID;
                deliveryOrderInfo.UpdatedBy = pubParasInfo.UserID;
                
                // Order lines are read inside the caller's transaction. Each one yields a line
                // with its owner, SKU, pack, unit, OriginalQty, the ten user fields and the
                // remark; rejected quantity starts at zero.
                orderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(dataBase, tran, orderID, dataBaseID[0], pubParasInfo);

                if (orderDetailInfos != null && orderDetailInfos.Count > 0)
                {
                    deliveryOrderDetailInfos = new List<DeliveryOrderDetailInfo>();

                    for (int i = 0; i < orderDetailInfos.Count; i++)
                    {
                        DeliveryOrderDetailInfo deliveryOrderDetailInfo = new DeliveryOrderDetailInfo();
                        // For example, with count 4 the new lines get 40, 50, 60; count advances
                        // once per order line.
                        deliveryOrderDetailInfo.LineID = count * 10;
                        deliveryOrderDetailInfo.DeliveryOrderID = vDeliveryOrderID;
                        deliveryOrderDetailInfo.OwnerID = orderDetailInfos[i].OwnerID;
                        deliveryOrderDetailInfo.SkuID = orderDetailInfos[i].SkuID;
                        deliveryOrderDetailInfo.Status = "New";
                        deliveryOrderDetailInfo.PackID = orderDetailInfos[i].PackID;
                        deliveryOrderDetailInfo.UomID = orderDetailInfos[i].UomID;
                        deliveryOrderDetailInfo.OriginalQty = orderDetailInfos[i].OriginalQty;
                        deliveryOrderDetailInfo.RejectedQty = 0.0m;

                        deliveryOrderDetailInfo.CreatedBy = pubParasInfo.UserID;
                        deliveryOrderDetailInfo.CreatedDate = System.DateTime.Now;
                        deliveryOrderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                        deliveryOrderDetailInfo.UpdatedDate = System.DateTime.Now;
                        deliveryOrderDetailInfo.IsActive = "Y";
                        deliveryOrderDetailInfo.Udf1 = orderDetailInfos[i].Udf1;
                        deliveryOrderDetailInfo.Udf2 = orderDetailInfos[i].Udf2;
                        deliveryOrderDetailInfo.Udf3 = orderDetailInfos[i].Udf3;
                        deliveryOrderDetailInfo.Udf4 = orderDetailInfos[i].Udf4;
                        deliveryOrderDetailInfo.Udf5 = orderDetailInfos[i].Udf5;
                        deliveryOrderDetailInfo.Udf6 = orderDetailInfos[i].Udf6;
                        deliveryOrderDetailInfo.Udf7 = orderDetailInfos[i].Udf7;
                        deliveryOrderDetailInfo.Udf8 = orderDetailInfos[i].Udf8;
                        deliveryOrderDetailInfo.Udf9 = orderDetailInfos[i].Udf9;
                        deliveryOrderDetailInfo.Udf10 = orderDetailInfos[i].Udf10;
                        deliveryOrderDetailInfo.Remark = orderDetailInfos[i].Remark;

                        count++;
                        deliveryOrderDetailInfos.Add(deliveryOrderDetailInfo);

                    }
                }

                // New lines are added to the notice's existing list when there is one. Otherwise
                // the new list becomes the notice's detail list, or null when the order had no
                // lines.
                if (deliveryOrderDetailInfos != null && deliveryOrderDetailInfos.Count > 0 && deliveryOrderInfo.DeliveryOrderDetailInfos != null)
                {
                    for (int i = 0; i < deliveryOrderDetailInfos.Count; i++)
                    {
                        if (deliveryOrderInfo.DeliveryOrderDetailInfos != null)
                        {
                            deliveryOrderInfo.DeliveryOrderDetailInfos.Add(deliveryOrderDetailInfos[i]);
                        }
                    }
                }
                else
                {
                    deliveryOrderInfo.DeliveryOrderDetailInfos = deliveryOrderDetailInfos;
                }
            }
            return deliveryOrderInfo;
        }

        public string GetDeliveryOrderStatus(List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos)
        {
            return "";
        }
        /// <summary>
        /// 获取出库通知信息通过出货订单ID和类型
        /// </summary>
        /// <param name="orderID">出货订单ID</param>
        /// <param name="docType">订单类型</param>
        /// <returns>出库通知实体</returns>
        public DeliveryOrderInfo GetDeliveryOrderInfoByOrderIDDocType(string orderID, string docType)
        {
            // Builds an unsaved notice from a shipped order when docType is ORDER, or otherwise
            // from a shipped wave whose ID is passed as orderID; nothing is written. Missing or
            // unshipped sources throw, and these exceptions reach the caller because there is no
            // catch. If the source has no lines, the blank notice is returned.
            DeliveryOrderInfo deliveryOrderInfo = new DeliveryOrderInfo();
            List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos = new List<DeliveryOrderDetailInfo>();
            if (docType == "ORDER")
            {
                OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderID, dataBaseID[0], pubParasInfo);
                if (ordersInfo != null)
                {
                    if (ordersInfo.Status == "Shipped")
                    {
                        ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(orderID, dataBaseID[0], pubParasInfo);
                        if (ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                        {
                            deliveryOrderInfo.ExternOrderID = ordersInfo.OrderID;
                            deliveryOrderInfo.RequestedShipDate = ordersInfo.RequestedShipDate;
                            deliveryOrderInfo.TransferType = ordersInfo.TransportationMode;
                            deliveryOrderInfo.CarrierID = ordersInfo.CarrierID;
                            deliveryOrderInfo.Status = "New";
                            deliveryOrderInfo.CustomerID = ordersInfo.ConsigneeID;
                            // Lines are numbered 10, 20, 30 in order-line sequence. Quantities
                            // come from ShippedQty, and each line keeps the source order ID and
                            // line number as extern references.
                            int count = 1;
                            foreach (OrderDetailInfo orderDetailInfo in ordersInfo.OrderDetailInfos)
                            {
                                DeliveryOrderDetailInfo deliveryOrderDetailInfo = new DeliveryOrderDetailInfo();
                                deliveryOrderDetailInfo.LineID = count * 10;
                                deliveryOrderDetailInfo.ExternOrderID = orderDetailInfo.OrderID;
                                deliveryOrderDetailInfo.ExternOrderLineID = orderDetailInfo.LineID.ToString();
                                deliveryOrderDetailInfo.OwnerID = orderDetailInfo.OwnerID;
                                deliveryOrderDetailInfo.SkuID = orderDetailInfo.SkuID;
                                deliveryOrderDetailInfo.Status = "New";
                                deliveryOrderDetailInfo.PackID = orderDetailInfo.PackID;
                                deliveryOrderDetailInfo.UomID = orderDetailInfo.UomID;
                                deliveryOrderDetailInfo.OriginalQty = orderDetailInfo.ShippedQty;
                                deliveryOrderDetailInfo.IsActive = "Y";
                                count++;
                                deliveryOrderDetailInfos.Add(deliveryOrderDetailInfo);
                            }
                            deliveryOrderInfo.DeliveryOrderDetailInfos = deliveryOrderDetailInfos;
                        }
                    }
                    else
                    {
                        throw new Exception("此发货订单:" + orderID + "没有发货完成!");
                    }
                }
                else
                {
                    throw new Exception("此发货订单:" + orderID + "不存在!");
                }
            }
            else
            {
                // Wave path: the notice's extern order ID is the wave ID, and its header fields
                // come from the order on the first wave line.
                WaveInfo waveInfo = waveDA.GetWaveByID(orderID, dataBaseID[0], pubParasInfo);
                if (waveInfo != null)
                {
                    if (waveInfo.Status == "Shipped")
                    {
                        waveInfo.WaveDetailInfo = waveDetailDA.GetWaveDetailListByID(orderID, dataBaseID[0]);
                       if (waveInfo.WaveDetailInfo != null && waveInfo.WaveDetailInfo.Count > 0)
                        {
                            deliveryOrderInfo.ExternOrderID = orderID;
                            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(waveInfo.WaveDetailInfo[0].OrderID, dataBaseID[0], pubParasInfo);
                            if (ordersInfo != null)
                            {
                                deliveryOrderInfo.TransferType = ordersInfo.TransportationMode;
                                deliveryOrderInfo.RequestedShipDate = ordersInfo.RequestedShipDate;
                                deliveryOrderInfo.CarrierID = ordersInfo.CarrierID;
                                deliveryOrderInfo.CustomerID = ordersInfo.ConsigneeID;
                            }
                            // Every order in the wave must match that first order on owner,
                            // carrier and consignee, or the whole call throws. Numbering runs
                            // across orders: two orders with two and three lines give LineIDs 10
                            // to 50.
                            int count = 1;
                            foreach (WaveDetailInfo waveDetailInfo in waveInfo.WaveDetailInfo)
                            {
                                OrdersInfo ordersInfo1 = ordersDA.GetOrdersByID(waveDetailInfo.OrderID, dataBaseID[0], pubParasInfo);
                                if (ordersInfo1.OwnerID == ordersInfo.OwnerID && ordersInfo1.CarrierID == ordersInfo.CarrierID && ordersInfo1.ConsigneeID == ordersInfo.ConsigneeID)
                                {
                                    ordersInfo1.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(waveDetailInfo.OrderID, dataBaseID[0], pubParasInfo);
                                    foreach (OrderDetailInfo orderDetailInfo in ordersInfo1.OrderDetailInfos)
                                    {
                                        DeliveryOrderDetailInfo deliveryOrderDetailInfo = new DeliveryOrderDetailInfo();
                                        deliveryOrderDetailInfo.LineID = count * 10;
                                        deliveryOrderDetailInfo.ExternOrderID = orderDetailInfo.OrderID;
                                        deliveryOrderDetailInfo.ExternOrderLineID = orderDetailInfo.LineID.ToString();
                                        deliveryOrderDetailInfo.OwnerID = orderDetailInfo.OwnerID;
                                        deliveryOrderDetailInfo.SkuID = orderDetailInfo.SkuID;
                                        deliveryOrderDetailInfo.Status = "New";
                                        deliveryOrderDetailInfo.PackID = orderDetailInfo.PackID;
                                        deliveryOrderDetailInfo.UomID = orderDetailInfo.UomID;
                                        deliveryOrderDetailInfo.OriginalQty = orderDetailInfo.ShippedQty;
                                        deliveryOrderDetailInfo.IsActive = "Y";
                                        count++;
                                        deliveryOrderDetailInfos.Add(deliveryOrderDetailInfo);
                                    }
                                }
                                else
                                {
                                    throw new Exception("此批量订单:" + orderID + "的货主、承运商、客户等信息不一致!");
                                }
                            }
                            deliveryOrderInfo.DeliveryOrderDetailInfos = deliveryOrderDetailInfos;
                        }
                    }
                    else
                    {
                        throw new Exception("此批量订单:" + orderID + "没有发货完成!");
                    }
                }
                else
                {
                    throw new Exception("此批量订单:" + orderID + "不存在!");
                }
            }
            return deliveryOrderInfo;
        }


        /// <summary>
        /// 更新POD中的出库通知状态
        /// </summary>
        /// <param name="deliveryOrderInfo"></param>
        /// <returns></returns>
        public string PODDeliveryOrderStatus(DeliveryOrderInfo deliveryOrderInfo)
        {
            // Writes proof-of-delivery data to the header and its lines in one transaction. After
            // the commit, when the PRILALIOWebService setting is Y, sign-for feedback is sent
            // through CEABLL. The notice ID is returned only when the header update changed rows.
            string deliveryOrderID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // Set right after Commit, so an exception from the later feedback step is logged
            // without calling Rollback on a completed transaction, which ADO.NET rejects.
            bool committed = false;

            try
            {
                // The current user is stamped as updater before the header is written.
                deliveryOrderInfo.UpdatedBy = pubParasInfo.UserID;
                if (deliveryOrderDA.UpdateDeliveryOrderPOD(dataBase, tran, deliveryOrderInfo, dataBaseID[0]) > 0)
                {
                    deliveryOrderID = deliveryOrderInfo.DeliveryOrderID;
                }
                // The line update's row count is not used; only the header result decides the
                // return value.
                if (deliveryOrderDetailDA.UpdateUpdateDeliveryOrderDetailPOD(dataBase, tran, deliveryOrderInfo.DeliveryOrderDetailInfos, pubParasInfo.UserID, dataBaseID[0]) > 0)
                {
                }
                tran.Commit();
                committed = true;

                // The setting is read after the commit, so a failure here or in the feedback call
                // leaves the saved POD data in place, and the ID set above is still returned.
                SysSettingInfo item = sysSettingDA.GetSysSettingByID("PRILALIOWebService", dataBaseID[0], pubParasInfo);
                if (item != null)
                {
                    if (item.Value == "Y")
                    {
                        CEABLL prilalioBLL = new CEABLL(pubParasInfo);
                        prilalioBLL.SignForFeedbackInformation(deliveryOrderInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!committed)
                    tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            return deliveryOrderID;
        }
    }
}
