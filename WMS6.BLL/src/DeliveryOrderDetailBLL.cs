/*
 * Wraps the data-access object for delivery order detail lines: reading, querying, inserting,
 * updating and deleting lines under one warehouse database. A constructor resolves the warehouse
 * to a database id list. Queries use its first entry, while insert, update and delete pass the
 * whole list to the data layer. Writes run on a connection and transaction created per call, and
 * they add an audit row with the old and new line. A separate rule method derives a line's next
 * status from its ordered, loaded and damaged quantities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data.Common;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class DeliveryOrderDetailBLL
    {
        // Common for Dataaccess start
        private static readonly IDeliveryOrderDetailDA deliveryOrderDetailDA = DataAccess.CreateDeliveryOrderDetailDA();
        /// <summary>
        /// Shared static helper; here it is used only to resolve the warehouse to its database ids.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        // Common for Dataaccess end

        private List<string> dataBaseID;
        /// <summary>
        /// Non-null only after the PubParasInfo constructor succeeds. The write methods read UserID
        /// and UserLanguage from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public DeliveryOrderDetailBLL()
        { }
        /// <summary>
        /// On an empty warehouse id it alerts C002, and when no database is found it alerts C001.
        /// pubParasInfo is never set here.
        /// </summary>
        public DeliveryOrderDetailBLL(string currentWH)
        {
            // 库房ID不为空；
            if (!string.IsNullOrEmpty(currentWH))
            {
                // 根据库房id获得dataBaseID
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
        /// Keeps the caller's parameter object only when the database lookup succeeds; the alerts
        /// are shown in the caller's UserLanguage.
        /// </summary>
        public DeliveryOrderDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // 库房ID不为空；
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // 根据库房id获得dataBaseID
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else 
                {
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region IDetailInfo 成员
        /// <summary>
        /// 获得全部信息.
        /// </summary>
        /// <returns>全部信息。</returns>
        public DataSet GetAllDetailInfo()
        {
            // Full list of lines for the first database id, filtered by whatever the data layer
            // does with the session parameters.
            return deliveryOrderDetailDA.GetAllDeliveryOrderDetail(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// 用户自定义查询条件查询时触发调用。
        /// </summary>
        /// <param name="obj">用户自定义查询条件。</param>
        /// <returns>查询结果。</returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // The argument must be a DeliveryOrderDetailQueryEntity. Any other type becomes null
            // through the as cast, and the first property read then throws NullReferenceException.
            DeliveryOrderDetailQueryEntity queryEntity = obj as DeliveryOrderDetailQueryEntity;
            // Every non-empty field adds one entry made of the column name and the raw value. For
            // example, OwnerID "OW1" and Status "NEW" give " OWNER_ID OW1" and " STATUS NEW". The
            // list goes to the data layer together with the entity.
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.DeliveryOrderID))
            {
                queryList.Add(" DELIVERY_ORDER_ID " + queryEntity.DeliveryOrderID);
            }
            if (!string.IsNullOrEmpty(queryEntity.OwnerID))
            {
                queryList.Add(" OWNER_ID " + queryEntity.OwnerID);
            }
            if (!string.IsNullOrEmpty(queryEntity.SkuID))
            {
                queryList.Add(" SKU_ID " + queryEntity.SkuID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Status))
            {
                queryList.Add(" STATUS " + queryEntity.Status);
            }
            if (!string.IsNullOrEmpty(queryEntity.OriginalQty))
            {
                queryList.Add(" ORIGINAL_QTY " + queryEntity.OriginalQty);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            // condition over
            DataSet ds = deliveryOrderDetailDA.GetDeliveryOrderDetailByQueryList(queryList, queryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据ID查询详细信息时触发调用。
        /// </summary>
        /// <param name="id">根据ID。</param>
        /// <returns>查询详细信息结果。</returns>
        public List<DeliveryOrderDetailInfo> GetDetailInfoListByID(string mainID, string subID)
        {
            List<DeliveryOrderDetailInfo> infoList = deliveryOrderDetailDA.GetDeliveryOrderDetailListByID(mainID, dataBaseID[0], pubParasInfo);
            return infoList;
        }

        /// <summary>
        /// 根据ID查询详细信息时触发调用。
        /// </summary>
        /// <param name="id">根据ID。</param>
        /// <returns>查询详细信息结果。</returns>
        public DeliveryOrderDetailInfo GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // The second key is the line id; UpdateDetail passes LineID.ToString() in this same
            // position.
            return deliveryOrderDetailDA.GetDeliveryOrderDetailByID(mainID, subID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 新建详细数据时触发。 
        /// </summary>
        /// <param name="obj">控件中的详细数据。</param>
        /// <returns>影响的记录数。</returns>
        public string InsertDetail(object obj)
        {
            // The as cast yields null for any other type.
            DeliveryOrderDetailInfo newInfo = obj as DeliveryOrderDetailInfo;

            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();

            try
            {
                // 校验订单明细Id的唯一性
                if (deliveryOrderDetailDA.CheckDeliveryOrderDetailIDUnique(dataBase, tran, newInfo.DeliveryOrderID, newInfo.LineID.ToString(), dataBaseID[0]))
                {
                    // Raised when the check reports that this order id and line id pair already
                    // exists. The two values fill the F8100_005 message.
                    PublicMethod.GetInstance().ShowAlertMessage("F8100_005", pubParasInfo.UserLanguage, new List<string>() { newInfo.DeliveryOrderID, newInfo.LineID.ToString() });
                }
                if (newInfo != null)
                {
                    // 设置创建日期，修改日期，修改人
                    newInfo.UpdatedBy = newInfo.CreatedBy;
                    newInfo.CreatedDate = DateTime.Now;
                    newInfo.UpdatedDate = DateTime.Now;

                    // Takes the whole database id list instead of its first entry.
                    if (deliveryOrderDetailDA.InsertDeliveryOrderDetail(dataBase, tran, newInfo, dataBaseID) > 0)
                    {
                        // 插入审计日志
                        AuditDataBLL bll = new AuditDataBLL();
                        // This audit overload receives no dataBase or tran arguments, so it is not
                        // given this method's transaction.
                        bll.InsertAuditData<DeliveryOrderDetailInfo>(null, newInfo, AuditAction.Insert, pubParasInfo.UserID, "DELIVERY_ORDER_DETAIL", dataBaseID[0]);

                        // Returns only the order id, not the line id, and only when the data layer
                        // reports a row inserted.
                        result = newInfo.DeliveryOrderID;  //新建成功对数据库进行实际操作
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }

            return result;
        }


        /// <summary>
        /// 修改详细数据时触发。
        /// </summary>
        /// <param name="obj">控件中的详细数据</param>
        /// <returns>影响的记录数</returns>
        public string UpdateDetail(object obj)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                // The old row is read through the transaction before the update runs, so the audit
                // entry gets the pre-update values.
                DeliveryOrderDetailInfo newInfo = obj as DeliveryOrderDetailInfo;
                // 获取老数据
                DeliveryOrderDetailInfo oldInfo = deliveryOrderDetailDA.GetDeliveryOrderDetailByID(dataBase, tran, newInfo.DeliveryOrderID, newInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);

                // The update call receives neither dataBase nor tran; only the whole database id
                // list is passed.
                if (deliveryOrderDetailDA.UpdateDeliveryOrderDetail(newInfo, dataBaseID) > 0)
                {
                    // 插入审计日志
                    AuditDataBLL bll = new AuditDataBLL();
                    bll.InsertAuditData<DeliveryOrderDetailInfo>(oldInfo, newInfo, AuditAction.Update, pubParasInfo.UserID, "DELIVERY_ORDER_DETAIL", dataBaseID[0]);

                    result = newInfo.DeliveryOrderID + "," + newInfo.LineID;  // 更新成功对数据库进行实际操作
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }


        /// <summary>
        /// 删除详细数据时触发。
        /// </summary>
        /// <param name="IDS">主键集合。</param>
        /// <returns>影响的记录数。</returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {

                // mainID and subId are parallel lists, and entry i of each together identifies one
                // line. subId must have at least as many entries as mainID, or the indexing below
                // throws.
                List<DeliveryOrderDetailInfo> oldInfo = new List<DeliveryOrderDetailInfo>();
                DeliveryOrderDetailInfo info = null;
                // 插入审计日志时即是从数据库得到所有的需要删除的对象  因此为了防止删除时出现的并发问题可以在删除方法中调用
                for (int i = 0; i < mainID.Count; i++)
                {
                    // Lookups run in list order, so oldInfo[i] always pairs with mainID[i] and
                    // subId[i] when audited.
                    info = deliveryOrderDetailDA.GetDeliveryOrderDetailByID(dataBase, tran, mainID[i], subId[i], dataBaseID[0], pubParasInfo);
                    oldInfo.Add(info);
                }
                AuditDataBLL bll = new AuditDataBLL();
                // The audit rows and the result string are produced only when the delete reports
                // at least one row removed.
                if (deliveryOrderDetailDA.DeleteDeliveryOrderDetail(dataBase, tran, mainID, subId, dataBaseID) > 0)
                {
                    for (int i = 0; i < mainID.Count; i++)
                    {
                        // 插入审计日志
                        bll.InsertAuditData<DeliveryOrderDetailInfo>(dataBase, tran, oldInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "DELIVERY_ORDER_DETAIL", dataBaseID[0]);
                        // Each line adds "order,line;". For example, ["DO1","DO1"] with ["1","2"]
                        // builds "DO1,1;DO1,2;".
                        result += mainID[i] + "," + subId[i] + ";";
                    }
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }


            // Trims the trailing semicolon, so the example above returns "DO1,1;DO1,2". A call
            // that deleted nothing or failed returns "".
            if (result.Length > 0)
                return result.Substring(0, result.Length - 1);
            else
                return "";
        }
        #endregion


        /// <summary>
        /// 根据ID查询详细信息时触发调用。
        /// </summary>
        /// <param name="id">根据ID。</param>
        /// <returns>查询详细信息结果。</returns>
        public List<DeliveryOrderAndDispatchDataInfo> GetDetailInfoListByIDs(List<string> deliveryOrderIDs)
        {
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            // Pre-created so that, if the read fails and the handler returns, the caller gets an
            // empty list rather than null.
            List<DeliveryOrderAndDispatchDataInfo> infoList = new List<DeliveryOrderAndDispatchDataInfo>();
            try
            {
                infoList = deliveryOrderDetailDA.GetDeliveryOrderAndOrderDetailByIDs(dataBase, tran, deliveryOrderIDs, dataBaseID[0]);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }
            return infoList;
        }

               /// <summary>
        /// 订单明细状态变更
        /// </summary>
        /// <param name="deliveryOrderDetailInfo">订单明细</param>
        /// <returns>状态</returns>
        public string GetDeliveryOrderDetailStatus(DeliveryOrderDetailInfo deliveryOrderDetailInfo)
        {
            // Default result. Any combination that no rule below matches returns NEW, whatever the
            // line's current Status. otherQuantity adds the accepted, lost, breakage and
            // damaged-package quantities, and a non-zero total blocks all three rules.
            string detailStatus = DeliveryOrderStatus.NEW;

            //已收货数量+报损数量+箱破损数量+箱水湿数量
            decimal otherQuantity = deliveryOrderDetailInfo.AcceptQty + deliveryOrderDetailInfo.LoseQty + deliveryOrderDetailInfo.BreakageQty + deliveryOrderDetailInfo.PkgDemagedQty;

            // The three rules are checked in order with no else, so a later match overrides an
            // earlier one.
            if (deliveryOrderDetailInfo != null)
            {
                //若订单明细对应的状态为“新建”，且出库数量<订单数量，且已收货数量>0，且其它数量=0
                if (deliveryOrderDetailInfo.Status == DeliveryOrderStatus.NEW && deliveryOrderDetailInfo.OriginalQty > deliveryOrderDetailInfo.LoadingQty && deliveryOrderDetailInfo.LoadingQty > 0 && otherQuantity == 0)
                {
                    // For example, Status NEW, OriginalQty 10, LoadingQty 4 and the other
                    // quantities 0 give PARTLOADED.
                    detailStatus = DeliveryOrderStatus.PARTLOADED;
                }
                //若出库数量=订单数量，且出库数量>0，且其它数量=0
                if (deliveryOrderDetailInfo.OriginalQty == deliveryOrderDetailInfo.LoadingQty && deliveryOrderDetailInfo.LoadingQty > 0 && otherQuantity == 0)
                {
                    // Applies whatever the current Status is. For example, OriginalQty 10 and
                    // LoadingQty 10 with the other quantities 0 give LOADED.
                    detailStatus = DeliveryOrderStatus.LOADED;
                }
                //若订单明细对应的状态为“已发运”或者“部分发运”，且订单明细对应的出库数量  = 订单数量  且其它数量=0
                if ((deliveryOrderDetailInfo.Status == DeliveryOrderStatus.DISPATCHED || deliveryOrderDetailInfo.Status == DeliveryOrderStatus.PARTDISPATCHED) && deliveryOrderDetailInfo.OriginalQty == deliveryOrderDetailInfo.LoadingQty && otherQuantity == 0)
                {
                    // Overrides LOADED for dispatched or part-dispatched lines. This rule has no
                    // LoadingQty > 0 condition, so DISPATCHED with OriginalQty 0 and LoadingQty 0
                    // also gives INTRANSIT.
                    detailStatus = DeliveryOrderStatus.INTRANSIT;
                }
            }
            return detailStatus;
        }
    }
}
