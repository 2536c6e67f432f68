/*
 * Business logic for outbound order-selection rules. Each instance first resolves the current
 * warehouse to a list of database IDs in its constructor. It then forwards reads, inserts, updates
 * and deletes to a static data-access object built by the DataAccess factory. Reads and audit
 * calls use only the first database ID, while insert, update and delete pass the whole list to the
 * data layer. Every successful write is followed by an AuditDataBLL record holding the before and
 * after entity. Write errors are passed to CommonErrorHandler; if the handler returns, the method
 * returns an empty string. Delete alone runs its reads, delete and audit rows in one transaction
 * on a connection it opens and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.SqlClient;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL;

namespace WMS6.BLL
{
    /// <summary>
    /// 【出库规则】页面逻辑层
    /// </summary>
    public class OrderSelectionBLL:IBaseInfo
    {
        /// <summary>
        /// Created once by the DataAccess factory and shared by every instance, so the target
        /// database is passed as an argument on each call rather than stored in it.
        /// </summary>
        private static readonly IOrderSelectionDA OrderSelectionDA = DataAccess.CreateOrderSelectionDA();
        /// <summary>
        /// Shared helper, used both for the warehouse-to-database lookup in the constructors and
        /// for generating new rule codes in Insert.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 数据库名
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor after a successful lookup and null otherwise.
        /// Insert and Update then fall back to the entity's CreatedBy or UpdatedBy for the audit
        /// user, but Delete reads UserID from it directly.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 默认构造器
        /// </summary>
        public OrderSelectionBLL()
        { }

        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public OrderSelectionBLL(string currentWH)
        {
            // An empty warehouse code skips the lookup, raises alert C002 and leaves dataBaseID
            // null. A code that resolves to no databases raises C001 instead.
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
        /// Does the same lookup as the string constructor, but shows alerts in the caller's
        /// UserLanguage and keeps the caller's parameter object for later alert and audit calls. A
        /// null argument throws NullReferenceException at the first property read.
        /// </summary>
        public OrderSelectionBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                else
                {
                    // The new instance is replaced on the next line, so the field ends up
                    // referencing the caller's own object and sees any later changes the caller
                    // makes to it.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
        }

        /// <summary>
        /// 获得所有出库规则信息
        /// </summary>
        /// <returns>以DataSet类型返回记录集</returns>
        public DataSet GetAllInfo()
        {
            // Reads from the first database only. On an instance built with the default
            // constructor dataBaseID is null, and this indexing throws.
            return OrderSelectionDA.GetAllOrderSelection(dataBaseID[0]);
        }

        /// <summary>
        /// 获得页面显示的记录
        /// </summary>
        /// <param name="obj">查询实体</param>
        /// <returns>以DataSet类型返回记录集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The as-cast yields null for any other type, and the first property read below then
            // throws NullReferenceException outside any catch.
            OrderSelectionQueryEntity queryEntity = obj as OrderSelectionQueryEntity;
            // Each entry is a column name followed by the raw filter value, for example IsDefault
            // "1" gives " IS_DEFAULT 1". Null or empty filter values add no entry.
            List<string> queryStr = new List<string>();

            #region 构建查询条件
            if (!string.IsNullOrEmpty(queryEntity.OrderSelectionID))
                queryStr.Add(" ORDER_SELECTION_ID " + queryEntity.OrderSelectionID);
            if (!string.IsNullOrEmpty(queryEntity.IsDefault))
                queryStr.Add(" IS_DEFAULT " + queryEntity.IsDefault);
            if (!string.IsNullOrEmpty(queryEntity.OrderStatusStart))
                queryStr.Add(" ORDER_STATUS_START " + queryEntity.OrderStatusStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderStatusEnd))
                queryStr.Add(" ORDER_STATUS_END " + queryEntity.OrderStatusEnd);
            if (!string.IsNullOrEmpty(queryEntity.OrderDateStart))
                queryStr.Add(" ORDER_DATE_START " + queryEntity.OrderDateStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderDateEnd))
                queryStr.Add(" ORDER_DATE_END " + queryEntity.OrderDateEnd);
            if (!string.IsNullOrEmpty(queryEntity.DeliveryDateStart))
                queryStr.Add(" DELIVERY_DATE_START " + queryEntity.DeliveryDateStart);
            if (!string.IsNullOrEmpty(queryEntity.DeliveryDateEnd))
                queryStr.Add(" DELIVERY_DATE_END " + queryEntity.DeliveryDateEnd);
            if (!string.IsNullOrEmpty(queryEntity.OrderTypeStart))
                queryStr.Add(" ORDER_TYPE_START " + queryEntity.OrderTypeStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderTypeEnd))
                queryStr.Add(" ORDER_TYPE_END " + queryEntity.OrderTypeEnd);
            if (!string.IsNullOrEmpty(queryEntity.OrderGroupStart))
                queryStr.Add(" ORDER_GROUP_START " + queryEntity.OrderGroupStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderGroupEnd))
                queryStr.Add(" ORDER_GROUP_END " + queryEntity.OrderGroupEnd);
            if (!string.IsNullOrEmpty(queryEntity.OrderPriorityStart))
                queryStr.Add(" ORDER_PRIORITY_START " + queryEntity.OrderPriorityStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderPriorityEnd))
                queryStr.Add(" ORDER_PRIORITY_END " + queryEntity.OrderPriorityEnd);
            if (!string.IsNullOrEmpty(queryEntity.OwnerIdStart))
                queryStr.Add(" OWNER_ID_START " + queryEntity.OwnerIdStart);
            if (!string.IsNullOrEmpty(queryEntity.OwnerIdEnd))
                queryStr.Add(" OWNER_ID_END " + queryEntity.OwnerIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.OrderIdStart))
                queryStr.Add(" ORDER_ID_START " + queryEntity.OrderIdStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderIdEnd))
                queryStr.Add(" ORDER_ID_END " + queryEntity.OrderIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.ExternOrderIdStart))
                queryStr.Add(" EXTERN_ORDER_ID_START " + queryEntity.ExternOrderIdStart);
            if (!string.IsNullOrEmpty(queryEntity.ExternOrderIdEnd))
                queryStr.Add(" EXTERN_ORDER_ID_END " + queryEntity.ExternOrderIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.ConsigneeIdStart))
                queryStr.Add(" CONSIGNEE_ID_START " + queryEntity.ConsigneeIdStart);
            if (!string.IsNullOrEmpty(queryEntity.ConsigneeIdEnd))
                queryStr.Add(" CONSIGNEE_ID_END " + queryEntity.ConsigneeIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.CarrierIdStart))
                queryStr.Add(" CARRIER_ID_START " + queryEntity.CarrierIdStart);
            if (!string.IsNullOrEmpty(queryEntity.CarrierIdEnd))
                queryStr.Add(" CARRIER_ID_END " + queryEntity.CarrierIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.RouteStart))
                queryStr.Add(" ROUTE_START " + queryEntity.RouteStart);
            if (!string.IsNullOrEmpty(queryEntity.RouteEnd))
                queryStr.Add(" ROUTE_END " + queryEntity.RouteEnd);
            if (!string.IsNullOrEmpty(queryEntity.DoorStart))
                queryStr.Add(" DOOR_START " + queryEntity.DoorStart);
            if (!string.IsNullOrEmpty(queryEntity.DoorEnd))
                queryStr.Add(" DOOR_END " + queryEntity.DoorEnd);
            if (!string.IsNullOrEmpty(queryEntity.DoorStart))
                queryStr.Add(" DOOR_START " + queryEntity.DoorStart);
            if (!string.IsNullOrEmpty(queryEntity.DoorEnd))
                queryStr.Add(" DOOR_END " + queryEntity.DoorEnd);
            if (!string.IsNullOrEmpty(queryEntity.StopStart))
                queryStr.Add(" STOP_START " + queryEntity.StopStart);
            if (!string.IsNullOrEmpty(queryEntity.StopEnd))
                queryStr.Add(" STOP_END " + queryEntity.StopEnd);
            if (!string.IsNullOrEmpty(queryEntity.StopStart))
                queryStr.Add(" STOP_START " + queryEntity.StopStart);
            if (!string.IsNullOrEmpty(queryEntity.StopEnd))
                queryStr.Add(" STOP_END " + queryEntity.StopEnd);
            if (!string.IsNullOrEmpty(queryEntity.LoadIdStart))
                queryStr.Add(" LOAD_ID_START " + queryEntity.LoadIdStart);
            if (!string.IsNullOrEmpty(queryEntity.LoadIdEnd))
                queryStr.Add(" LOAD_ID_END " + queryEntity.LoadIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.CompanyStart))
                queryStr.Add(" COMPANY_START " + queryEntity.CompanyStart);
            if (!string.IsNullOrEmpty(queryEntity.CompanyEnd))
                queryStr.Add(" COMPANY_END " + queryEntity.CompanyEnd);
            if (!string.IsNullOrEmpty(queryEntity.StateStart))
                queryStr.Add(" STATE_START " + queryEntity.StateStart);
            if (!string.IsNullOrEmpty(queryEntity.StateEnd))
                queryStr.Add(" STATE_END " + queryEntity.StateEnd);
            if (!string.IsNullOrEmpty(queryEntity.ZipStart))
                queryStr.Add(" ZIP_START " + queryEntity.ZipStart);
            if (!string.IsNullOrEmpty(queryEntity.ZipEnd))
                queryStr.Add(" ZIP_END " + queryEntity.ZipEnd);
            if (!string.IsNullOrEmpty(queryEntity.CityBegin))
                queryStr.Add(" CITY_BEGIN " + queryEntity.CityBegin);
            if (!string.IsNullOrEmpty(queryEntity.CityEnd))
                queryStr.Add(" CITY_END " + queryEntity.CityEnd);
            if (!string.IsNullOrEmpty(queryEntity.CartonGroup))
                queryStr.Add(" CARTON_GROUP " + queryEntity.CartonGroup);
            if (!string.IsNullOrEmpty(queryEntity.EnablePacking))
                queryStr.Add(" ENABLE_PACKING " + queryEntity.EnablePacking);
            if (!string.IsNullOrEmpty(queryEntity.MaxOrders))
                queryStr.Add(" MAX_ORDERS " + queryEntity.MaxOrders);
            if (!string.IsNullOrEmpty(queryEntity.BatchPickMaxCube))
                queryStr.Add(" BATCH_PICK_MAX_CUBE " + queryEntity.BatchPickMaxCube);
            if (!string.IsNullOrEmpty(queryEntity.BatchPickMaxCount))
                queryStr.Add(" BATCH_PICK_MAX_COUNT " + queryEntity.BatchPickMaxCount);
            if (!string.IsNullOrEmpty(queryEntity.OrderHandingTypeStart))
                queryStr.Add(" ORDER_HANDING_TYPE_START " + queryEntity.OrderHandingTypeStart);
            if (!string.IsNullOrEmpty(queryEntity.OrderHandingTypeEnd))
                queryStr.Add(" ORDER_HANDING_TYPE_END " + queryEntity.OrderHandingTypeEnd);
            if (!string.IsNullOrEmpty(queryEntity.SkuClassIdStart))
                queryStr.Add(" SKU_CLASS_ID_START " + queryEntity.SkuClassIdStart);
            if (!string.IsNullOrEmpty(queryEntity.SkuClassIdEnd))
                queryStr.Add(" SKU_CLASS_ID_END " + queryEntity.SkuClassIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.SkuGroupStart))
                queryStr.Add(" SKU_GROUP_START " + queryEntity.SkuGroupStart);
            if (!string.IsNullOrEmpty(queryEntity.SkuGroupEnd))
                queryStr.Add(" SKU_GROUP_END " + queryEntity.SkuGroupEnd);
            if (!string.IsNullOrEmpty(queryEntity.SkuGroup2Start))
                queryStr.Add(" SKU_GROUP2_START " + queryEntity.SkuGroup2Start);
            if (!string.IsNullOrEmpty(queryEntity.SkuGroup2End))
                queryStr.Add(" SKU_GROUP2_END " + queryEntity.SkuGroup2End);
            if (!string.IsNullOrEmpty(queryEntity.SkuIdStart))
                queryStr.Add(" SKU_ID_START " + queryEntity.SkuIdStart);
            if (!string.IsNullOrEmpty(queryEntity.SkuIdEnd))
                queryStr.Add(" SKU_ID_END " + queryEntity.SkuIdEnd);
            if (!string.IsNullOrEmpty(queryEntity.AbcStart))
                queryStr.Add(" ABC_START " + queryEntity.AbcStart);
            if (!string.IsNullOrEmpty(queryEntity.AbcEnd))
                queryStr.Add(" ABC_END " + queryEntity.AbcEnd);
            if (!string.IsNullOrEmpty(queryEntity.LotStart))
                queryStr.Add(" LOT_START " + queryEntity.LotStart);
            if (!string.IsNullOrEmpty(queryEntity.LotEnd))
                queryStr.Add(" LOT_END " + queryEntity.LotEnd);
            if (!string.IsNullOrEmpty(queryEntity.Udf1Start))
                queryStr.Add(" UDF1_START " + queryEntity.Udf1Start);
            if (!string.IsNullOrEmpty(queryEntity.Udf1End))
                queryStr.Add(" UDF1_END " + queryEntity.Udf1End);
            if (!string.IsNullOrEmpty(queryEntity.Udf2Start))
                queryStr.Add(" UDF2_START " + queryEntity.Udf2Start);
            if (!string.IsNullOrEmpty(queryEntity.Udf2End))
                queryStr.Add(" UDF2_END " + queryEntity.Udf2End);
            if (!string.IsNullOrEmpty(queryEntity.Udf3Start))
                queryStr.Add(" UDF3_START " + queryEntity.Udf3Start);
            if (!string.IsNullOrEmpty(queryEntity.Udf3End))
                queryStr.Add(" UDF3_END " + queryEntity.Udf3End);
            if (!string.IsNullOrEmpty(queryEntity.Udf4Start))
                queryStr.Add(" UDF4_START " + queryEntity.Udf4Start);
            if (!string.IsNullOrEmpty(queryEntity.Udf4End))
                queryStr.Add(" UDF4_END " + queryEntity.Udf4End);
            if (!string.IsNullOrEmpty(queryEntity.Udf5Start))
                queryStr.Add(" UDF5_START " + queryEntity.Udf5Start);
            if (!string.IsNullOrEmpty(queryEntity.Udf5End))
                queryStr.Add(" UDF5_END " + queryEntity.Udf5End);
            #endregion

            // The list is passed along with the query entity itself, so turning each entry into a
            // condition is left to the data layer. An entity with no filters set passes an empty
            // list.
            DataSet dataSet = OrderSelectionDA.GetOrderSelectionByQueryList(queryStr, queryEntity, dataBaseID[0]);
            return dataSet;
        }

        /// <summary>
        /// 根据编号获得出库规则
        /// </summary>
        /// <param name="OrderSelectionID">出库规则编码</param>
        /// <returns>以Object类型返回记录集</returns>
        public object GetInfoByID(string OrderSelectionID)
        {
            // Looks up one rule by its code in the first database and returns the data layer's
            // entity typed as object.
            return OrderSelectionDA.GetOrderSelectionByID(OrderSelectionID, dataBaseID[0]);
        }

        /// <summary>
        /// 插入出库规则
        /// </summary>
        /// <param name="obj">出库规则实体类型的对象</param>
        /// <returns>出库规则编码</returns>
        public string Insert(object obj)
        {
            // Stays empty unless the insert reports at least one affected row, so an empty return
            // tells the caller that nothing was saved.
            string orderSelectionID = string.Empty; //返回的出库规则编码
            try
            {
                // A wrong argument type makes this null, and the next property read throws inside
                // the try, so the catch below handles it.
                OrderSelectionInfo orderSelectionInfo = obj as OrderSelectionInfo;

                //自动生成规则编码
                if (string.IsNullOrEmpty(orderSelectionInfo.OrderSelectionID))
                {
                    // A missing code is filled from the ORDER_SELECTION number sequence of the
                    // first database before the uniqueness check runs, so generated codes are
                    // checked as well.
                    orderSelectionInfo.OrderSelectionID = commonMethod.GenNextNumStr("ORDER_SELECTION", dataBaseID[0]);
                }

                //判断此记录是否已经存在
                if (OrderSelectionDA.CheckOrderSelectionIDUnique(orderSelectionInfo.OrderSelectionID, dataBaseID[0]))
                {
                    // The alert gets the duplicate code as its single message argument. It reads
                    // pubParasInfo.UserLanguage directly, so reaching it needs an instance built
                    // from PubParasInfo.
                    PublicMethod.GetInstance().ShowAlertMessage("F7200_001", pubParasInfo.UserLanguage, new List<string> { orderSelectionInfo.OrderSelectionID }); //出库规则已经存在，请确认！
                }

                //补充其他属性
                orderSelectionInfo.UpdatedBy = orderSelectionInfo.CreatedBy;
                // UpdatedBy is copied from CreatedBy so that a new row starts with a single
                // author. The two timestamps come from separate DateTime.Now calls and can differ
                // by a few ticks.
                orderSelectionInfo.CreatedDate = DateTime.Now;
                orderSelectionInfo.UpdatedDate = DateTime.Now;

                //插入数据,并提交操作
                if (OrderSelectionDA.InsertOrderSelection(orderSelectionInfo, dataBaseID) > 0)
                {
                    // The audit record has a null before-image and the new entity as after-image.
                    // Its user is pubParasInfo.UserID, or CreatedBy when no PubParasInfo was
                    // given.
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(null, orderSelectionInfo, AuditAction.Insert, pubParasInfo != null ? pubParasInfo.UserID : orderSelectionInfo.CreatedBy, "ORDER_SELECTION", dataBaseID[0]);

                    //设置返回值
                    orderSelectionID = orderSelectionInfo.OrderSelectionID;
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown here; if the handler returns, the caller receives
                // the empty code.
                CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }

            return orderSelectionID;
        }

        /// <summary>
        /// 修改出库规则
        /// </summary>
        /// <param name="obj">出库规则实体类型的对象</param>
        /// <returns>修改的出库规则编码</returns>
        public string Update(object obj)
        {
            // Like Insert, this stays empty unless the data layer reports at least one updated
            // row.
            string orderSelectionID = string.Empty; //返回的出库规则编码
            try
            {
                //获取并补充其他属性
                OrderSelectionInfo orderSelectionInfo = obj as OrderSelectionInfo;
                // Only UpdatedDate is stamped here, and UpdatedBy is taken from the submitted
                // entity as is. The stored row is read as the before-image before the update runs,
                // so the audit shows the old values.
                orderSelectionInfo.UpdatedDate = DateTime.Now;

                //得到修改前的信息
                OrderSelectionInfo orderSelectionInfoBefore = OrderSelectionDA.GetOrderSelectionByID(orderSelectionInfo.OrderSelectionID, dataBaseID[0]);
                //更新数据,并提交操作
                if (OrderSelectionDA.UpdateOrderSelection(orderSelectionInfo, dataBaseID) > 0)
                {
                    // The audit compares the stored before-image with the submitted entity. Its
                    // user is pubParasInfo.UserID, or UpdatedBy when no PubParasInfo was given.
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(orderSelectionInfoBefore, orderSelectionInfo, AuditAction.Update, pubParasInfo != null ? pubParasInfo.UserID : orderSelectionInfo.UpdatedBy, "ORDER_SELECTION", dataBaseID[0]);

                    //设置返回值
                    orderSelectionID = orderSelectionInfo.OrderSelectionID;
                }
            }
            catch (Exception ex)
            {
                // If the handler returns, the caller receives an empty code, whether the error
                // came from the read, the update or the audit.
                CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }

            return orderSelectionID;
        }

        /// <summary>
        /// 删除出库规则
        /// </summary>
        /// <param name="OrderSelectionIDS">编码列表</param>
        /// <returns>返回删除记录的信息</returns>
        public string Delete(List<string> OrderSelectionIDS)
        {
            //返回信息
            string infoMessage = string.Empty;

            //当前数据库测试连接，处理事物
            DataBase dataBase = new DataBase();
            // The connection is opened and the transaction begun before the try, so a failure to
            // open propagates to the caller and never reaches the rollback.
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction transaction = conn.BeginTransaction();

            try
            {
                //得到删除前的信息
                List<OrderSelectionInfo> orderSelectionInfoBeforeList = new List<OrderSelectionInfo>();
                OrderSelectionInfo orderSelectionInfoBefore = null;
                // Before-images are read inside the same transaction and in list order, so index i
                // in the audit loop matches OrderSelectionIDS[i].
                foreach (string OrderSelectionID in OrderSelectionIDS)
                {
                    orderSelectionInfoBefore = OrderSelectionDA.GetOrderSelectionByID(dataBase, transaction, OrderSelectionID, dataBaseID[0]);
                    orderSelectionInfoBeforeList.Add(orderSelectionInfoBefore);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Audit rows and the returned message are produced only when the delete reports at
                // least one affected row, and the transaction is committed either way.
                if (OrderSelectionDA.DeleteOrderSelection(dataBase, transaction, OrderSelectionIDS, dataBaseID) > 0)
                {
                    //记录审计信息
                    for (int i = 0; i < OrderSelectionIDS.Count; i++)
                    {
                        // Uses pubParasInfo.UserID with no fallback, so this method needs an
                        // instance built from PubParasInfo. Each audit row is written through the
                        // same transaction as the delete.
                        auditDataBLL.InsertAuditData(dataBase, transaction, orderSelectionInfoBeforeList[i], null, AuditAction.Delete, pubParasInfo.UserID, "ORDER_SELECTION", dataBaseID[0]);

                        // The loop runs over every requested ID, not just over the rows actually
                        // removed.
                        infoMessage += OrderSelectionIDS[i] + ",";
                    }
                    // Drops the trailing comma, so IDs ["R1","R2"] give "R1,R2". This runs only
                    // when the loop has added at least one ID.
                    infoMessage = infoMessage.Substring(0, infoMessage.Length - 1);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes the delete and any audit rows already written through this
                // transaction before the error is handled. The finally block then closes the
                // connection in both paths.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }
            finally
            {
                //关闭连接
                conn.Close();
            }

            // Empty when the delete reported no rows or when an error was handled.
            return infoMessage;
        }
    }
}
