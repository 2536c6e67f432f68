/*
 * Manages the detail lines of a sales order for one warehouse. A constructor resolves the
 * warehouse to a list of database IDs, and every read and write below then targets the first entry
 * of that list. Insert and update convert the line quantity by its pack and unit, then run the
 * data-access write and its audit record in one transaction, so an audit row exists only when the
 * write commits. Delete reads each line's current state inside the same transaction before
 * removing it, so the audit can keep the old values. Write methods return an empty string when no
 * row was affected or when an exception was caught and logged.
 */
using System;
using System.Collections.Generic;

using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.IDAL;

using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// ModuleName : 销售订单管理  
    /// 描述：  销售订单子表的业务逻辑类
    /// </summary>
    public class SalesOrderDetailBLL
    {
        #region 数据连接对象
        // new一个销售订单子表表数据库连接组
        private static readonly ISalesOrderDetailDA salesOrderDetailDA = DataAccess.CreateSalesOrderDetailDA();
        // new一个公共方法数据库连接对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        // new一个SKU方法数据库连接对象
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        #endregion

        #region 私有字段
        //数据库连接组
        private List<string> dataBaseID;
        /// <summary>
        /// Session parameters such as UserID and UserLanguage. Only the PubParasInfo constructor
        /// assigns them; after the other constructors the field stays null, yet the write methods
        /// read pubParasInfo.UserID.
        /// </summary>
        private WMS6.DataEntity.PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Warehouse name taken from whichever constructor received a non-empty value.
        /// </summary>
        private string currentWhName = string.Empty;
        #endregion

        #region 构造函数
        /// <summary>
        /// 空构造函数
        /// </summary>
        public SalesOrderDetailBLL()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前登录仓库</param>
        public SalesOrderDetailBLL(string currentWH)
        {
            // An empty or null warehouse reports alert C002 and leaves dataBaseID unset, so any
            // later dataBaseID[0] access depends on this check having passed.
            if (!string.IsNullOrEmpty(currentWH))
            {
                currentWhName = currentWH;
                // Only dataBaseID[0] is used by the methods of this class.
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);                //对仓库分配数据库连接组
                if (this.dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");                     //错误信息
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");                    //参数值为空
            }
        }

        /// <summary>
        /// 构造函数 所有取当前的参数
        /// </summary>
        /// <param name="PubParasInfo">当前参数</param>
        public SalesOrderDetailBLL(WMS6.DataEntity.PubParasInfo tempPubParasInfo)
        {
            // The argument is dereferenced before any check, so passing null raises
            // NullReferenceException instead of alert C002.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                currentWhName = tempPubParasInfo.CurrentWH;
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);       //通过当前仓库分配对应的链接数据库组
                if (this.dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);           //如果分配的链接数据库不存在，返回值为空，抛出异常
                }
                else
                {
                    pubParasInfo = new DataEntity.PubParasInfo();
                    // Keeps the caller's instance itself, so its UserID and UserLanguage are read
                    // at each later call.
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);                          //抛出异常
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 插入销售订单子表
        /// </summary>
        /// <param name="salesOrderDetailInfo">销售订单子表实体类</param>
        /// <returns></returns>
        public string InsertSalesOrderDetail(SalesOrderDetailInfo salesOrderDetailInfo)
        {
            // The creator is also recorded as the last updater. Both timestamps come from separate
            // DateTime.Now calls, so they can differ by a few ticks.
            salesOrderDetailInfo.UpdatedBy = salesOrderDetailInfo.CreatedBy;
            salesOrderDetailInfo.CreatedDate = DateTime.Now;
            salesOrderDetailInfo.UpdatedDate = DateTime.Now;

            //子产权逻辑添加
            if (salesOrderDetailInfo.OwnerID.Contains(","))
            {
                //查找产权下的SKU
                SkuInfo OwnerSkuInfo = commonMethod.GetSkuInfoByUserOwner(salesOrderDetailInfo.SkuID, pubParasInfo.UserID, dataBaseID[0], pubParasInfo);
                // When OwnerID contains a comma, the SKU must resolve through the owners bound to
                // the current user. A null result, or one with an empty OwnerID, reports F7100_001
                // with the SKU ID as its argument.
                if (OwnerSkuInfo == null || string.IsNullOrEmpty(OwnerSkuInfo.OwnerID))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderDetailInfo.SkuID });
                }
            }
            else
            {
                // With a single owner, the owner and SKU pair is checked by CheckSkuIDUnique. A
                // false result reports the same F7100_001 alert.
                if (!skuDA.CheckSkuIDUnique(salesOrderDetailInfo.OwnerID, salesOrderDetailInfo.SkuID, dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderDetailInfo.SkuID });
                }
            }

            // The helper below rewrites OriginalQty from the line's UomID through its PackID,
            // passing the literal "W", before any database write. The stored row and its audit
            // record therefore hold the converted quantity, not the one entered.
            InboundHelper inHelper = new InboundHelper();

            AuditDataBLL auditDataBLL = new AuditDataBLL();
            //转换包装换算率
            salesOrderDetailInfo.OriginalQty = inHelper.ExchangeUom(salesOrderDetailInfo.PackID, salesOrderDetailInfo.UomID, salesOrderDetailInfo.OriginalQty, "W", dataBaseID[0]);
            WMS6.DBUtility.DataBase db = new WMS6.DBUtility.DataBase();      //声明数据库链接对象
            DbConnection conn = db.connection;                                  //获取数据库链接
            // The connection opened here is closed in the finally block on every path, including
            // after a rollback.
            conn.Open();

            DbTransaction trans = conn.BeginTransaction();

            string iptResult = string.Empty;
            try
            {

                // The data-access call returns the affected row count. A count of zero skips the
                // audit and leaves the result empty, but the transaction is still committed.
                if (salesOrderDetailDA.InsertSalesOrderDetail(db, trans, salesOrderDetailInfo, dataBaseID[0]) > 0)        //如果插入销售订单子表成功，那么保存审计日志
                {
                    auditDataBLL.InsertAuditData<WMS6.DataEntity.SalesOrderDetailInfo>(db, trans, null, salesOrderDetailInfo,
                            WMS6.DataEntity.AuditAction.Insert, pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                    // The caller gets the line number as text, for example LineID 3 becomes "3".
                    iptResult = salesOrderDetailInfo.LineID.ToString();
                }
                trans.Commit();                                                 //事务执行成功
            }
            catch (Exception ex)
            {
                // Rolling back undoes both the insert and the audit row. The exception is logged
                // through the database log type and is not rethrown, so the caller sees an empty
                // string.
                trans.Rollback();                                               //事务执行失败
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);              //日志处理
            }
            finally
            {
                conn.Close();                                                   //关闭数据库链接
            }
            return iptResult;
        }

        /// <summary>
        /// 修改销售订单子表
        /// </summary>
        /// <param name="salesOrderDetailInfo">销售订单子表实体类</param>
        /// <returns></returns>
        /// <remarks>
        /// 修改数据前需要重新查找原数据，然后记录到审计日志中
        /// </remarks>
        public string UpdateSalesOrderDetail(WMS6.DataEntity.SalesOrderDetailInfo salesOrderDetailInfo)
        {
            WMS6.DBUtility.DataBase db = new WMS6.DBUtility.DataBase();      //初始化数据库连接对象
            DbConnection conn = db.connection;
            conn.Open();                                                       //打开数据库连接
            DbTransaction trans = conn.BeginTransaction();

            string uptResult = string.Empty;
            try
            {
                // The caller's CreatedBy value becomes the recorded updater, so it must hold the
                // acting user on update.
                salesOrderDetailInfo.UpdatedBy = salesOrderDetailInfo.CreatedBy;
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                InboundHelper inHelper = new InboundHelper();

                //转换包装换算率
                salesOrderDetailInfo.OriginalQty = inHelper.ExchangeUom(salesOrderDetailInfo.PackID, salesOrderDetailInfo.UomID, salesOrderDetailInfo.OriginalQty, "W", dataBaseID[0]);
                // The stored row is read inside the same transaction and before the update.
                // Reading it afterwards would give the audit the new values as the old ones.
                SalesOrderDetailInfo salesOrderDetailOld = salesOrderDetailDA.GetSalesOrderDetailByID(db, trans, salesOrderDetailInfo.OrderID, salesOrderDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);
                // Only a positive affected count writes the audit pair of old and new entities and
                // sets the returned LineID.
                if (salesOrderDetailDA.UpdateSalesOrderDetail(db, trans, salesOrderDetailInfo, dataBaseID[0]) > 0)        //如果修改销售订单子表成功
                {
                    auditDataBLL.InsertAuditData<WMS6.DataEntity.SalesOrderDetailInfo>(db, trans, salesOrderDetailOld, salesOrderDetailInfo, WMS6.DataEntity.AuditAction.Update, pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                    uptResult = salesOrderDetailInfo.LineID.ToString();
                }
                trans.Commit();                                                 //事务提交成功
            }
            catch (Exception ex)
            {
                // Both the update and its audit are undone. The error is logged and swallowed, so
                // an empty string signals failure or no change.
                trans.Rollback();                                               //事务回滚
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);              //日志处理
            }
            finally
            {
                conn.Close();                                                   //关闭数据库链接
            }
            return uptResult;
        }

        /// <summary>
        /// 查询销售订单子表明细 By Id
        /// </summary>
        /// <param name="orderID">销售订单Id</param>
        /// <param name="LineID">子表Id</param>
        /// <returns></returns>
        public WMS6.DataEntity.SalesOrderDetailInfo GetSalesOrderDetailByID(string OrderID, string LineID)
        {
            // Uses the overload without a connection or transaction, so it reads whatever is
            // already committed.
            return salesOrderDetailDA.GetSalesOrderDetailByID(OrderID, LineID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 删除销售订单子表
        /// </summary>
        /// <param name="orderID">销售订单ID</param>
        /// <param name="LineIDs">LineIDs(key_1,Key_2)</param>
        /// <returns></returns>
        public string DeleteSalesOrderDetail(string orderIDs, List<string> LineIDs)
        {
            // Accumulates one "order , line;" segment per audited line.
            string delResult = string.Empty;

            WMS6.DBUtility.DataBase db = new WMS6.DBUtility.DataBase();      //声明数据库链接对象
            DbConnection conn = db.connection;                                  //获取数据库链接
            conn.Open();

            DbTransaction trans = conn.BeginTransaction();

            try
            {
                //获取orderDetail的明细，以方便写删除日志
                List<WMS6.DataEntity.SalesOrderDetailInfo> orderDetailListOld = new List<WMS6.DataEntity.SalesOrderDetailInfo>();
                WMS6.DataEntity.SalesOrderDetailInfo orderDetailOld = null;
                // The old records are collected in the same order as LineIDs, so
                // orderDetailListOld[i] pairs with LineIDs[i] in the audit loop below.
                for (int i = 0; i < LineIDs.Count; i++)
                {
                    orderDetailOld = salesOrderDetailDA.GetSalesOrderDetailByID(db, trans, orderIDs, LineIDs[i], dataBaseID[0], pubParasInfo);    //获取商品明细
                    orderDetailListOld.Add(orderDetailOld);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // The delete takes all line IDs in one call. Any positive total count writes one
                // Delete audit per entry of LineIDs, with the old record and a null new value.
                if (salesOrderDetailDA.DeleteSalesOrderDetail(db, trans, orderIDs, LineIDs, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < LineIDs.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<WMS6.DataEntity.SalesOrderDetailInfo>(db, trans, orderDetailListOld[i], null,
                            WMS6.DataEntity.AuditAction.Delete, pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                        delResult = delResult + orderIDs + " , " + LineIDs[i] + ";";
                    }
                }

                trans.Commit();                                                 //事务执行成功
            }
            catch (Exception ex)
            {
                trans.Rollback();                                               //事务执行失败
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);              //日志处理
            }
            finally
            {
                conn.Close();                                                   //关闭数据库链接
            }

            // A trailing ";" is trimmed, so the example returns "SO1 , 3;SO1 , 4". After a
            // rollback or zero deleted rows, the string is empty.
            if (delResult.Length > 0)
            {
                return delResult.Substring(0, delResult.Length - 1);
            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}
