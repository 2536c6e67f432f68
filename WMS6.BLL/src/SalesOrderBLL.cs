/*
 * Validates, creates, edits, deletes, cancels and imports sales orders, and turns them into
 * outbound orders that OrdersBLL inserts. A constructor resolves the warehouse name to a list of
 * database IDs and keeps the caller's parameter object. The methods then work against
 * dataBaseID[0] and take the user ID and language from pubParasInfo. The write methods share one
 * connection and transaction per call: they check the owner, carrier, consignee and billing
 * entity, write the header and then its lines with an audit row for each, and commit or roll back.
 * The conversion methods run without a transaction: they mark the sales order submitted, build an
 * outbound header and lines, and set the sales order and its lines to Scheduled once an outbound
 * order ID comes back. The TJ and TT regions hold variants of the same flow, and the TJ conversion
 * splits each line across owners by available stock with the private helper at the end.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

using WMS6.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// 销售订单管理业务逻辑类
    /// </summary>
    public class SalesOrderBLL
    {
        /// <summary>
        /// The data-access objects are static and created once when the type initializes, so every
        /// SalesOrderBLL instance shares them. No per-instance state lives in them: each call
        /// passes the database ID and, inside the transactional methods, the open connection and
        /// transaction as well.
        /// </summary>
        private static readonly ISalesOrderDA salesOrderDA = DataAccess.CreateSalesOrderDA();
        private static readonly ISalesOrderDetailDA salesOrderDetailDA = DataAccess.CreateSalesOrderDetailDA();
        private static readonly IPreallocatePickDetailDA preallocatePickDetailDA = DataAccess.CreatePreallocatePickDetailDA();
        private static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();
        /// <summary>
        /// commonMethod serves several unrelated needs here: turning a warehouse name into database
        /// IDs, checking that the user is authorized for an owner, drawing the next SALES_ORDER
        /// number, and looking up a SKU across the owners the user may see.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IBillingEntityDA billingEntityDA = DataAccess.CreateBillingEntityDA();
        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly IUomDA uomDA = DataAccess.CreateUomDA();
        private static readonly IInventoryMgtDA inventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        /// <summary>
        /// Both rotation-rule objects are used only by the TJ conversion and its helper, which turn
        /// a SKU's rotation rule into an ORDER BY clause for the inventory query. The field names
        /// are spelled as declared.
        /// </summary>
        private static readonly IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        private static readonly IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        /// <summary>
        /// contractDA is read only by ConvertSalesOrder2ShippingOrder, to fetch an owner's active
        /// contract deposit for the deposit check.
        /// </summary>
        private static readonly IContractDA contractDA = DataAccess.CreateContractDA();

        /// <summary>
        /// These are the database IDs for the current warehouse, as returned by GetDataBaseID.
        /// Nearly every call uses element 0 only; SalesOrderCancel also passes the whole list to
        /// the outbound delete calls. The list has to be non-null and non-empty before any method
        /// runs.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// This is set only by the PubParasInfo constructor, and only when the database ID lookup
        /// succeeds. The methods read UserID and UserLanguage from it for authorization checks,
        /// audit rows, created/updated stamps and alert text.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// This holds the warehouse name given to a constructor. It stays empty when no name was
        /// supplied.
        /// </summary>
        private string currentWhName = String.Empty;

        #region 构造函数

        /// <summary>
        /// This constructor leaves both dataBaseID and pubParasInfo null. The methods below index
        /// dataBaseID[0] and read pubParasInfo directly, so they need an instance built by one of
        /// the other constructors.
        /// </summary>
        public SalesOrderBLL()
        {

        }

        /// <param name="currentWH"></param>
        public SalesOrderBLL(string currentWH)
        {
            // An empty or null name skips the lookup entirely and reports C002. With this overload
            // pubParasInfo stays null even on success, so the methods that read the user ID or
            // language need the PubParasInfo overload.
            if (!String.IsNullOrEmpty(currentWH))
            {
                this.currentWhName = currentWH;
                // The lookup turns the warehouse name into its list of database IDs. A null result
                // means nothing was found for that name.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // On a null result, C001 is reported and dataBaseID keeps the null value.
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                // No warehouse name was given, so no database ID lookup takes place.
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }

        }

        /// <param name="tempPubParasInfo"></param>
        public SalesOrderBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo itself must be non-null, because CurrentWH and UserLanguage are
            // read from it with no check. The alert messages are shown in that object's language.
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.currentWhName = tempPubParasInfo.CurrentWH;
                // The same warehouse lookup as the string overload, using the name carried inside
                // the parameter object.
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // pubParasInfo is assigned only when IDs were found, so a failed lookup leaves
                    // both fields null. The object created on this line is replaced at once by the
                    // caller's instance, so this class shares that reference and sees later
                    // changes the caller makes to it.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                // Reports C002 in the caller's language when the parameter object carries no
                // warehouse name.
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }

        #endregion

        /// <summary>
        /// 查询满足条件的销售单
        /// </summary>
        /// <param name="salesOrderQueryEntity">销售单实体</param>
        /// <returns>DataSet</returns>
        public DataSet GetSalesOrderByQueryEntity(SalesOrderQueryEntity salesOrderQueryEntity)
        {
            // Builds one condition string for each non-empty filter field by appending that
            // field's text straight after a column name. No operator or quoting is added here. The
            // list, the query entity and pubParasInfo then go to the data-access layer together.
            List<string> queryConditionList = new List<string>();

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.OrderID))
            {
                // For example, an OrderID holding the text T produces the condition " SO.ORDER_ID
                // T". Fields that are null or empty add no condition at all.
                queryConditionList.Add(" SO.ORDER_ID " + salesOrderQueryEntity.OrderID);
            }

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.OwnerID))
            {
                queryConditionList.Add(" SO.OWNER_ID " + salesOrderQueryEntity.OwnerID);
            }

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.ConsigneeID))
            {
                queryConditionList.Add(" SO.CONSIGNEE_ID " + salesOrderQueryEntity.ConsigneeID);
            }

            // The two date conditions use bare column names, while the other filters use the SO.
            // prefix.
            if (!String.IsNullOrEmpty(salesOrderQueryEntity.OrderDate))
            {
                queryConditionList.Add(" ORDER_DATE " + salesOrderQueryEntity.OrderDate);
            }

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.RequestedDeliveryDate))
            {
                queryConditionList.Add(" REQUESTED_DELIVERY_DATE " + salesOrderQueryEntity.RequestedDeliveryDate);
            }

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.Type))
            {
                queryConditionList.Add(" SO.TYPE " + salesOrderQueryEntity.Type);
            }

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.ExternOrderID))
            {
                queryConditionList.Add(" SO.EXTERN_ORDER_ID " + salesOrderQueryEntity.ExternOrderID);
            }

            // Status is appended as raw text in the same way as the other filters. Nothing here
            // maps or validates status values.
            if (!String.IsNullOrEmpty(salesOrderQueryEntity.Status))
            {
                queryConditionList.Add(" SO.STATUS " + salesOrderQueryEntity.Status);
            }

            if (!String.IsNullOrEmpty(salesOrderQueryEntity.CreatedBy))
            {
                queryConditionList.Add(" SO.CREATED_BY " + salesOrderQueryEntity.CreatedBy);
            }

            // With no filters set, the list is empty and the data-access method receives only the
            // entity and the parameters. The DataSet it returns is passed back to the caller
            // unchanged.
            DataSet ds = salesOrderDA.GetSalesOrderByQueryList(queryConditionList, salesOrderQueryEntity, dataBaseID[0], pubParasInfo);

            return ds;
        }

        /// <summary>
        ///  根据单号查询销售单和销售单详细
        /// </summary>
        /// <param name="salesOrderID">销售单号</param>
        /// <returns></returns>
        public SalesOrderInfo GetSalesOrderInfoByID(string salesOrderID)
        {
            // The header is read first, using the non-transactional overload.
            SalesOrderInfo salesOrderInfo = salesOrderDA.GetSalesOrderByID(salesOrderID, dataBaseID[0], pubParasInfo);

            // The lines are loaded only when a header exists, so an unknown ID returns null and no
            // line query is made.
            if (salesOrderInfo != null)
            {
                // The detail list is fetched by the same sales order ID and placed on the header
                // entity, so callers get the header and its lines in one object.
                salesOrderInfo.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(salesOrderID, dataBaseID[0], pubParasInfo);
            }
            return salesOrderInfo;
        }

        /// <summary>
        /// 新增销售单基本信息和销售单详细
        /// </summary>
        /// <param name="salesOrderInfo">新增销售单信息</param>
        /// <returns>若能新增返回新增成功的销售单号，否则返回null</returns>
        public String InsertSalesOrderInfo(SalesOrderInfo salesOrderInfo)
        {
            // All checks and writes below share this one connection and transaction, and the
            // finally block closes the connection on every path.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            // The transaction begins before any lookup runs, so the lookups see the same snapshot
            // as the inserts that follow.
            DbTransaction transaction = connection.BeginTransaction();

            string orderID = string.Empty;
            
            // Audit rows go through the same connection and transaction, so a rollback discards
            // them along with the order data.
            AuditDataBLL auditDataBLL = new AuditDataBLL();

            try
            {
                // This local instance shadows the static ownerDA field for the rest of the method.
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                // A false result reports F7100_003 with the owner ID. The user authorization check
                // runs only when this first check passes.
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, dataBaseID[0]))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        // Reports F7100_004 when the current user is not authorized for the
                        // order's owner.
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    // The carrier checks run only when a CarrierID is given. A false result here
                    // reports F2140_003; if this passes, a second check on the user's
                    // authorization for the carrier follows and reports F2140_002 when it fails.
                    // The update methods use F2140_001 for this same first check.
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    // The consignee follows the same two-step pattern: an existence check that
                    // reports F2120_003, then an authorization check that reports F2120_002. Both
                    // run only when ConsigneeID is set.
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }

                //账务实体判断
                if (!String.IsNullOrEmpty(salesOrderInfo.BillToID))
                {
                    // The billing entity checks run only for a non-empty BillToID. This
                    // authorization call takes pubParasInfo before the database ID, the reverse of
                    // the carrier and customer calls.
                    if (!billingEntityDA.CheckBillingEntityIDUnique(connection, transaction, salesOrderInfo.BillToID, dataBaseID[0]))
                    { //判断在数据库中是否存在账务实体信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                    }
                    else
                    {
                        if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(connection, transaction, salesOrderInfo.BillToID, pubParasInfo, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                        }
                    }
                }


                //单据号判断（同后台手动输入推荐单号 2014-1-8）
                if (!String.IsNullOrEmpty(salesOrderInfo.OrderID))
                {  //用户手动输入
                    // A user-supplied order ID is rejected when this check returns true, which is
                    // the reverse sense of the owner check above. F7100_005 is reported with the
                    // ID.
                    if (salesOrderDA.CheckSalesOrderIDUnique(connection, transaction, salesOrderInfo.OrderID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OrderID });
                    }

                }
                else
                {  //编号由编号控制产生
                    // When no order ID is given, the next number under the SALES_ORDER key is
                    // drawn through the open transaction and written back onto the entity. The
                    // inserts that follow use that number.
                    salesOrderInfo.OrderID = commonMethod.GenNextNumStr(connection, transaction, "SALES_ORDER", dataBaseID[0]);
                }
                
               
                
               //插入销售单主表信息
                salesOrderInfo.CreatedDate = System.DateTime.Now;
                // Both timestamps are set just before the insert, so they reflect the time of the
                // save rather than the time the entity was built.
                salesOrderInfo.UpdatedDate = System.DateTime.Now;
                // The affected-row count of the header insert decides whether the audit row is
                // written and whether orderID is set. The returned ID comes from this step.
                if (salesOrderDA.InsertSalesOrder(connection, transaction, salesOrderInfo, dataBaseID[0]) > 0)
                {
                    auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, null, salesOrderInfo, AuditAction.Insert,
                                                                pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                    // orderID is kept separately from the entity so that the lines below can be
                    // stamped with it and the method can return it.
                    orderID = salesOrderInfo.OrderID;
                }
                
               // 插入销售单明细信息
               if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
               {
                   // Each line is stamped with the new order ID before its duplicate check,
                   // because the check keys on that order ID plus the line's LineID.
                   for (int i = 0; i < salesOrderInfo.SalesOrderDetailInfos.Count; i++)
                   {
                       salesOrderInfo.SalesOrderDetailInfos[i].OrderID = orderID;
                       //检查明细表销售单/行号是否已重复
                       if (salesOrderDetailDA.CheckSalesOrderDetailIDUnique(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].OrderID, 
                           salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                       { //判断在数据库中是否存在明细主键
                           // Reports F7100_006 with the order ID and line number when the check
                           // returns true. That line is then skipped, and no price is calculated
                           // for it.
                           PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].OrderID, salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString() });
                       }
                       else
                       {
                           #region 自动查询明细货品价格,数量范围控制 2014-1-10

                           // The SKU is looked up under the line's own owner, not the header's
                           // owner.
                           SkuInfo skuInfo = skuDA.GetSkuByID(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].OwnerID, salesOrderInfo.SalesOrderDetailInfos[i].SkuID, dataBaseID[0]);
                           // Reading skuInfo below requires a SKU that was found, so a missing SKU
                           // has to stop the flow at this point.
                           if (skuInfo == null || String.IsNullOrEmpty(skuInfo.SkuID))
                           {
                               PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].SkuID });
                           }

                           // Any price sent in on the line is replaced: UnitPrice becomes the SKU
                           // cost price, and ExtendedPrice is cost times OriginalQty, multiplied
                           // as decimals and then converted to double. For example, a cost of 2.5
                           // and a quantity of 4 give an ExtendedPrice of 10.0.
                           salesOrderInfo.SalesOrderDetailInfos[i].UnitPrice = Convert.ToDouble(skuInfo.CostPrice);
                           salesOrderInfo.SalesOrderDetailInfos[i].ExtendedPrice = Convert.ToDouble(skuInfo.CostPrice * salesOrderInfo.SalesOrderDetailInfos[i].OriginalQty);

                           #endregion

                           // The created and updated stamps use the session user from
                           // pubParasInfo, not whatever the caller put on the line.
                           salesOrderInfo.SalesOrderDetailInfos[i].CreatedDate = System.DateTime.Now;
                           salesOrderInfo.SalesOrderDetailInfos[i].UpdatedDate = System.DateTime.Now;
                           salesOrderInfo.SalesOrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                           salesOrderInfo.SalesOrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                           // Each line is inserted and then audited as an Insert against
                           // SALES_ORDER_DETAIL, both inside the shared transaction.
                           salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i], dataBaseID[0]);
                           auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[i], AuditAction.Insert,
                                                                     pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                       }
                   }
               }
               // The commit comes only after every line has been handled, so any exception rolls
               // back the header and all of its lines together.
               transaction.Commit();

            }
            catch (Exception ex)
            {
                // The rollback runs before the error handler so that nothing from this call is
                // left in the database. The exception is handed to CommonErrorHandler with the
                // Operation log type.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            // On success this is the saved order ID. It stays empty when the header insert
            // reported no rows.
            return orderID;

           
        }

        /// <summary>
        /// 删除销售单明细和销售单基本信息表
        /// </summary>
        /// <param name="orderID">销售单号</param>
        /// <returns>删除成功的销售单号，以逗号分隔</returns>
        public string DeleteSalesOrderInfo(List<string> orderID)
        {

            // The whole batch of IDs is deleted in one connection and transaction. The connection
            // is closed in the finally block.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            AuditDataBLL auditDataBLL = new AuditDataBLL();
            List<string> auditDataBLLNum = new List<string>();  //记录报表数据单号

            // This collects the IDs of the deleted orders, each followed by a comma. The trailing
            // comma is trimmed before the method returns.
            string delOrderIDStr = "";

            try
            {


                //1.日志记录

                List<SalesOrderInfo> salesOrderInfoList = new List<SalesOrderInfo>();
                // Each order and its lines are loaded before anything is deleted, because the rows
                // have to exist at that point to serve as audit before-images.
                SalesOrderInfo salesOrderInfo = null;
                foreach (string order in orderID)
                {
                    //先查出订单详细的情况 2014-2-8
                    salesOrderInfo = salesOrderDA.GetSalesOrderByID(connection, transaction, order, dataBaseID[0], pubParasInfo);
                    // Every ID must resolve to a header. A null result makes this assignment
                    // throw, and the catch then rolls back the whole batch.
                    salesOrderInfo.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(connection, transaction, order, dataBaseID[0], pubParasInfo);
                    // Items are added in the same order as the input IDs. The audit loop below
                    // depends on that positional match.
                    salesOrderInfoList.Add(salesOrderInfo);

                }

                //1.1 根据订单删除销售明细
                salesOrderDetailDA.DeleteSalesOrderDetail(connection, transaction, orderID, dataBaseID[0]);

                // The lines are deleted before the headers, and each delete takes the whole ID
                // list in a single call. Audit rows and the returned IDs are produced only when
                // the header delete reports rows.
                if (salesOrderDA.DeleteSalesOrder(connection, transaction, orderID, dataBaseID[0]) > 0)
                {
                    // Index i pairs orderID[i] with salesOrderInfoList[i], because the list was
                    // filled by iterating the same IDs in the same order.
                    for (int i = 0; i < orderID.Count; i++)
                    {
                        // The loaded header is the audit's before-image, with no after-image,
                        // because this is a Delete.
                        auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, salesOrderInfoList[i], null, AuditAction.Delete,
                                                                    pubParasInfo.UserID, "ORDERS", dataBaseID[0]);

                        // Each line that belonged to the order is also logged as a Delete, using
                        // the snapshot loaded before the delete.
                        if (salesOrderInfoList[i].SalesOrderDetailInfos != null && salesOrderInfoList[i].SalesOrderDetailInfos.Count > 0)
                        {
                            for (int j = 0; j < salesOrderInfoList[i].SalesOrderDetailInfos.Count; j++)
                            {
                                auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, salesOrderInfoList[i].SalesOrderDetailInfos[j], null, AuditAction.Delete,
                                                               pubParasInfo.UserID, "AREA_DETAIL", dataBaseID[0]);

                            }
                        }
                        // Each ID is appended with a trailing comma. For example, the inputs A and
                        // B give "A,B," at this point.
                        delOrderIDStr += orderID[i] + ",";
                    }
                }
                // The header, the lines and every audit row commit together.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }
            // The trailing comma is dropped, so "A,B," becomes "A,B". The result is an empty
            // string when nothing was appended.
            if (delOrderIDStr.Length > 0)
            {
                return delOrderIDStr.Substring(0, delOrderIDStr.Length - 1);
            }
            else
            {
                return delOrderIDStr;
            }
        }

       
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="salesOrderInfo">销售单信息</param>
        /// <returns>若能修改返回修改成功的销售单号，否则返回空</returns>
        public string UpdateSalesOrderInfo(SalesOrderInfo salesOrderInfo)
        {

            // Only the header is rewritten. The checks and the update share one transaction.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            
            // This stays empty unless the header update reports rows. The caller gets the order ID
            // on success.
            string returnMsg = string.Empty;

            AuditDataBLL auditDataBLL = new AuditDataBLL();


            try
            {



                //货主判断
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                // The same owner existence and authorization checks as in the insert, reusing the
                // same message codes.
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, dataBaseID[0]))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        // The update path reports F2140_001 for a carrier that fails the first
                        // check, where the insert path uses F2140_003.
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        // Consignee and billing entity failures use the _001 codes on update,
                        // where the insert path uses _003.
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }

                //账务实体判断
                if (!String.IsNullOrEmpty(salesOrderInfo.BillToID))
                {
                    if (!billingEntityDA.CheckBillingEntityIDUnique(connection, transaction, salesOrderInfo.BillToID, dataBaseID[0]))
                    { //判断在数据库中是否存在账务实体信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                    }
                    else
                    {
                        if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(connection, transaction, salesOrderInfo.BillToID, pubParasInfo, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                        }
                    }
                }


                //修改日志记录
                //修改主表信息 
                SalesOrderInfo salesOrderInfoOperator =  salesOrderDA.GetSalesOrderByID(connection, transaction, salesOrderInfo.OrderID, dataBaseID[0], pubParasInfo);
                
                // The stored header was read just before this, inside the same transaction, to
                // serve as the audit before-image. UpdatedBy is then copied from the incoming
                // entity's CreatedBy, not from the session user.
                salesOrderInfo.UpdatedBy = salesOrderInfo.CreatedBy;
                salesOrderInfo.UpdatedDate = System.DateTime.Now;
               
               // Only the header row is updated here. The order's lines are not read or written by
               // this method.
               if (salesOrderDA.UpdateSalesOrder(connection, transaction, salesOrderInfo, dataBaseID[0]) > 0)
               {
                   // The audit row records both the old snapshot and the new entity for the
                   // SALES_ORDER table.
                   auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, salesOrderInfoOperator, salesOrderInfo, AuditAction.Update,
                                                            pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                   returnMsg = salesOrderInfo.OrderID;
               }

               // The commit runs whether or not the update touched a row. With no row updated, the
               // method returns an empty string.
               transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            return returnMsg;

        }

        /// <summary>
        /// 转出库单
        /// </summary>
        /// <param name="orderID">销售单号列表</param>
        /// <returns>生成的出库单号及提交结果</returns>
        public string ConvertSalesOrder2ShippingOrder(List<string> orderID)
        {


            // This accumulates one "<outbound ID>提交成功" piece for each order converted, with no
            // separator between pieces.
            string returnMsg = string.Empty;

            string returnMsgSub = string.Empty;

            // There is no shared transaction here. The catch wraps the whole loop, so an exception
            // on one order stops the orders after it, while the writes already made for earlier
            // orders remain.
            try
            {
                // The orders are handled one at a time, in list order.
                for (int i = 0; orderID.Count > i; i++)
                {


                    // The same database ID, element 0, is used for every order in the list.
                    string databaseGroupId = dataBaseID[0];//用户可以操作的仓库中的每个库的对应库ID

                    //修改主表订单的信息
                    SalesOrderInfo salesOrderInfo = salesOrderDA.GetSalesOrderByID(orderID[i], databaseGroupId, pubParasInfo);
                    // An ID with no header is skipped without a message and does not add to
                    // returnMsg.
                    if (salesOrderInfo != null)
                    {
                        //更新提交记录
                        salesOrderDA.UpdateSalesOrderSubmitted(orderID[i], pubParasInfo.UserID, databaseGroupId);
                        // These stamps change only the in-memory copy of the header. The database
                        // side was written by UpdateSalesOrderSubmitted just above. SubmittedDate
                        // feeds the outbound OrderDate below.
                        salesOrderInfo.UpdatedBy = pubParasInfo.UserID;
                        salesOrderInfo.UpdatedDate = System.DateTime.Now;
                        salesOrderInfo.SubmittedBy = pubParasInfo.UserID;
                        salesOrderInfo.SubmittedDate = System.DateTime.Now;

                        //每个库的对应出库单
                        salesOrderInfo.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(orderID[i], databaseGroupId, pubParasInfo);

                        #region 生成出库单---添加出库明细
                        // The outbound header is copied field by field from the sales header. A
                        // few fields get fixed values instead: container type DC20FT, blank order
                        // group, ShipTogether set to N, payment term Cash, type Online, and IsCopy
                        // set to N.
                        OrdersInfo ordersInfo = new OrdersInfo();
                        

                        ordersInfo.BAddress = salesOrderInfo.BAddress;
                        ordersInfo.BCity = salesOrderInfo.BCity;
                        ordersInfo.BCompany = salesOrderInfo.BCompany;
                        ordersInfo.BContact1 = salesOrderInfo.BContact1;
                        ordersInfo.BContact2 = salesOrderInfo.BContact2;
                        ordersInfo.BCountry = salesOrderInfo.BCountry;
                        ordersInfo.BCountryCode = salesOrderInfo.BCountryCode;
                        ordersInfo.BEmail1 = salesOrderInfo.BEmail1;
                        ordersInfo.BEmail2 = salesOrderInfo.BEmail2;
                        ordersInfo.BFax1 = salesOrderInfo.BFax1;
                        ordersInfo.BFax2 = salesOrderInfo.BFax2;
                        ordersInfo.BillToID = salesOrderInfo.BillToID;
                        ordersInfo.BPhone1 = salesOrderInfo.BPhone1;
                        ordersInfo.BPhone2 = salesOrderInfo.BPhone2;
                        ordersInfo.BState = salesOrderInfo.BState;
                        ordersInfo.BVat = salesOrderInfo.BVat;
                        ordersInfo.BZip = salesOrderInfo.BZip;

                        ordersInfo.CAddress = salesOrderInfo.CAddress;
                        ordersInfo.CarrierAddress = salesOrderInfo.CarrierAddress;
                        ordersInfo.CarrierCity = salesOrderInfo.CarrierCity;
                        ordersInfo.CarrierCountry = salesOrderInfo.CarrierCountry;
                        ordersInfo.CarrierCountryCode = salesOrderInfo.CarrierCountryCode;
                        ordersInfo.CarrierID = salesOrderInfo.CarrierID;
                        ordersInfo.CarrierName = salesOrderInfo.CarrierName;
                        ordersInfo.CarrierPhone = salesOrderInfo.CarrierPhone;
                        ordersInfo.CarrierProv = salesOrderInfo.CarrierProv;
                        ordersInfo.CarrierZip = salesOrderInfo.CarrierZip;
                        ordersInfo.CCity = salesOrderInfo.CCity;
                        ordersInfo.CCompany = salesOrderInfo.CCompany;
                        ordersInfo.CContact1 = salesOrderInfo.CContact1;
                        ordersInfo.CContact2 = salesOrderInfo.CContact2;
                        ordersInfo.CCountry = salesOrderInfo.CCountry;
                        ordersInfo.CCountryCode = salesOrderInfo.CCountryCode;
                        ordersInfo.CEmail1 = salesOrderInfo.CEmail1;
                        ordersInfo.CEmail2 = salesOrderInfo.CEmail2;
                        ordersInfo.CFax1 = salesOrderInfo.CFax1;
                        ordersInfo.CFax2 = salesOrderInfo.CFax2;
                        ordersInfo.ConsigneeID = salesOrderInfo.ConsigneeID;
                        ordersInfo.ContainerQty = salesOrderInfo.ContainerQty;
                        // The container type is fixed to DC20FT whatever ContainerType the sales
                        // order carries.
                        ordersInfo.ContainerType = "DC20FT";
                        ordersInfo.CountryDestination = salesOrderInfo.CountryDestination;
                        ordersInfo.CountryOfOrigin = salesOrderInfo.CountryOfOrigin;

                        ordersInfo.CPhone1 = salesOrderInfo.CPhone1;
                        ordersInfo.CPhone2 = salesOrderInfo.CPhone2;
                        ordersInfo.CProv = salesOrderInfo.CProv;
                        // The created and updated fields take the session user and the current
                        // time, not the sales order's own values.
                        ordersInfo.CreatedBy = pubParasInfo.UserID;
                        ordersInfo.CreatedDate = System.DateTime.Now;
                        ordersInfo.CVat = salesOrderInfo.CVat;
                        ordersInfo.CZip = salesOrderInfo.CZip;
                        ordersInfo.DeliveryPlace = salesOrderInfo.DeliveryPlace;
                        ordersInfo.DepartureDate = salesOrderInfo.DepartureDate;
                        ordersInfo.DischargePlace = salesOrderInfo.DischargePlace;
                        ordersInfo.Door = salesOrderInfo.Door;
                        ordersInfo.DriverName = salesOrderInfo.DriverName;
                        ordersInfo.ExternalLoadID = salesOrderInfo.ExternalLoadID;
                        ordersInfo.ExternOrderID = salesOrderInfo.ExternOrderID;
                        ordersInfo.IncoTerms = salesOrderInfo.IncoTerms;
                        ordersInfo.IsActive = salesOrderInfo.IsActive;
                        ordersInfo.LoadID = salesOrderInfo.LoadID;
                        ordersInfo.OpenQty = salesOrderInfo.OpenQty;
                        ordersInfo.OrderGroup = "";
                        ordersInfo.ShipTogether = "N";
                        ordersInfo.UpdateSource = "";
                        ordersInfo.CoreReleaseID = "";
                        ordersInfo.ActualShipDate = salesOrderInfo.ActualShipDate;
                        // DeliveryDate and RequestedShipDate both come from the sales order's
                        // RequestedDeliveryDate.
                        ordersInfo.DeliveryDate = salesOrderInfo.RequestedDeliveryDate;
                        ordersInfo.DeliveryDate2 = salesOrderInfo.DeliveryDate2;
                        // OrderDate is the SubmittedDate set to now a few lines above.
                        ordersInfo.OrderDate = salesOrderInfo.SubmittedDate;
                        ordersInfo.RequestedShipDate = salesOrderInfo.RequestedDeliveryDate;
                        // ReferenceNum holds the sales order ID. Together with Type "Online", this
                        // pair is what SalesOrderCancel searches on to find outbound orders to
                        // remove.
                        ordersInfo.ReferenceNum = salesOrderInfo.OrderID;
                        ordersInfo.ExternOrderID = salesOrderInfo.ExternOrderID;
                        ordersInfo.OwnerID = salesOrderInfo.OwnerID;
                        ordersInfo.PaymentTerm = "Cash";
                        ordersInfo.Priority = salesOrderInfo.Priority;
                        ordersInfo.ProNumber = salesOrderInfo.ProNumber;
                        ordersInfo.Remark = salesOrderInfo.Remark;
                        ordersInfo.Remark2 = salesOrderInfo.Remark2;
                        ordersInfo.Route = salesOrderInfo.Route;
                        ordersInfo.Stage = salesOrderInfo.Stage;
                        ordersInfo.Status = salesOrderInfo.Status;
                        ordersInfo.Stop = salesOrderInfo.Stop;
                        ordersInfo.TrailerNumber = salesOrderInfo.TrailerNumber;
                        ordersInfo.TrailerOwner = salesOrderInfo.TrailerOwner;
                        ordersInfo.TransportationMode = salesOrderInfo.TransportationMode;
                        ordersInfo.TransportationService = salesOrderInfo.TransportationService;
                        // The fixed type Online marks outbound orders that were produced from
                        // sales orders.
                        ordersInfo.Type = "Online";
                        ordersInfo.Udf1 = salesOrderInfo.Udf1;
                        ordersInfo.Udf10 = salesOrderInfo.Udf10;
                        ordersInfo.Udf2 = salesOrderInfo.Udf2;
                        ordersInfo.Udf3 = salesOrderInfo.Udf3;
                        ordersInfo.Udf4 = salesOrderInfo.Udf4;
                        ordersInfo.Udf5 = salesOrderInfo.Udf5;
                        ordersInfo.Udf6 = salesOrderInfo.Udf6;
                        ordersInfo.Udf7 = salesOrderInfo.Udf7;
                        ordersInfo.Udf8 = salesOrderInfo.Udf8;
                        ordersInfo.Udf9 = salesOrderInfo.Udf9;
                        ordersInfo.UpdatedBy = pubParasInfo.UserID;
                        ordersInfo.UpdatedDate = System.DateTime.Now;
                        ordersInfo.WhID = salesOrderInfo.WhID;
                        ordersInfo.IsCopy = "N";


                        #region 明细信息

                        // The owner is loaded only when the order has lines. The deposit check and
                        // the line mapping below both depend on it.
                        TradePartnerInfo ownerInfo = null;
                        if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                        {
                            //货主保证金控制
                            decimal contractDeposit = 0;
                            // The deposit control begins at zero for all three amounts. They are
                            // filled in only when the owner has finance control set to Y and its
                            // basis is SKUPRICE.
                            decimal invDeposit = 0;
                            decimal unshippingAmount = 0;
                            ownerInfo = ownerDA.GetTradePartnerByID(salesOrderInfo.OwnerID, databaseGroupId);
                            // ownerInfo is read directly, so the owner must exist for this branch
                            // to run.
                            if (ownerInfo.Finance_Logistical_Ctrl == "Y")
                            {
                                // The basis is compared in uppercase, so a value such as SkuPrice
                                // also matches SKUPRICE.
                                if (ownerInfo.Finance_Logistical_Calc_By.ToUpper() == "SKUPRICE")
                                {
                                    // With no active contract, the deposit floor stays at 0.
                                    ContractInfo contractInfo = contractDA.GetContractByOwnerID(salesOrderInfo.OwnerID, "Y", databaseGroupId);
                                    if (contractInfo == null)
                                    {
                                        contractDeposit = 0;
                                    }
                                    else
                                    {
                                        contractDeposit = contractInfo.Deposit;
                                    }
                                    // Both the owner's inventory deposit and its current unshipped
                                    // amount come from the detail data-access object.
                                    invDeposit = salesOrderDetailDA.GetOwnerAllInvDeposit(salesOrderInfo.OwnerID, databaseGroupId);
                                    unshippingAmount = salesOrderDetailDA.GetAllOrderDetailUnshippingAmount(salesOrderInfo.OwnerID, databaseGroupId);
                                }
                            }

                            List<OrderDetailInfo> orderDetailInfos = new List<OrderDetailInfo>();
                            foreach (SalesOrderDetailInfo tempSalesOrderDetailInfo in salesOrderInfo.SalesOrderDetailInfos)
                            {
                                OrderDetailInfo orderDetailInfo = new OrderDetailInfo();

                                // Each line's SKU is looked up under that line's owner. When it is
                                // found, the SKU's rule IDs and description are copied onto the
                                // outbound line.
                                SkuInfo skuInfo = skuDA.GetSkuByID(tempSalesOrderDetailInfo.OwnerID, tempSalesOrderDetailInfo.SkuID, databaseGroupId);
                                if (skuInfo != null)
                                {
                                    orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                                    orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                                    orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                                    orderDetailInfo.SkuDescr = skuInfo.Descr;
                                    orderDetailInfo.UnitPrice = Convert.ToDouble(skuInfo.SalePrice);
                                    orderDetailInfo.ExtendedPrice = Convert.ToDouble(skuInfo.SalePrice * orderDetailInfo.OriginalQty);
                                }

                                // When control is on, each line adds cost × OriginalQty to the
                                // unshipped amount, and F3020_001 is reported once the remaining
                                // balance drops below the contract deposit. For example, with an
                                // inventory deposit of 1000, an unshipped amount of 700 and a
                                // contract deposit of 200, a line of 3 at cost 50 raises the
                                // unshipped amount to 850; 1000 − 850 = 150 is below 200, so the
                                // alert fires.
                                if (ownerInfo.Finance_Logistical_Ctrl == "Y")
                                {
                                    unshippingAmount += skuInfo.CostPrice * tempSalesOrderDetailInfo.OriginalQty;
                                    if (invDeposit - unshippingAmount < contractDeposit)
                                    {
                                        // The alert carries the balance left after this line and
                                        // the required contract deposit, both formatted as text.
                                        PublicMethod.GetInstance().ShowAlertMessage("F3020_001", pubParasInfo.UserLanguage, new List<string> { (invDeposit - unshippingAmount).ToString(), contractDeposit.ToString() });
                                    }
                                }

                                orderDetailInfo.ActualShipDate = tempSalesOrderDetailInfo.ActualShipDate;
                                orderDetailInfo.AdjustedQty = tempSalesOrderDetailInfo.AdjustedQty;
                                orderDetailInfo.AltSkuID = tempSalesOrderDetailInfo.AltSkuID;
                                orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                                orderDetailInfo.CreatedDate = System.DateTime.Now;
                                // ExtendedPrice and UnitPrice on the outbound line end up as the
                                // sales line's own values, which the insert methods had set from
                                // the cost price.
                                orderDetailInfo.ExtendedPrice = tempSalesOrderDetailInfo.ExtendedPrice;
                                orderDetailInfo.ExternLineID = tempSalesOrderDetailInfo.ExternLineID;
                                orderDetailInfo.ExternOrderID = tempSalesOrderDetailInfo.ExternOrderID;
                                orderDetailInfo.IsSubstitute = tempSalesOrderDetailInfo.IsSubstitute;
                                orderDetailInfo.LineID = tempSalesOrderDetailInfo.LineID;
                                orderDetailInfo.OkToSubstitute = tempSalesOrderDetailInfo.OkToSubstitute;
                                orderDetailInfo.OpenQty = tempSalesOrderDetailInfo.OpenQty;
                                orderDetailInfo.OrderID = tempSalesOrderDetailInfo.OrderID;
                                // The outbound quantity is the sales line's original quantity,
                                // with no split by stock in this variant.
                                orderDetailInfo.OriginalQty = tempSalesOrderDetailInfo.OriginalQty;
                                orderDetailInfo.OwnerID = tempSalesOrderDetailInfo.OwnerID;
                                orderDetailInfo.PackID = tempSalesOrderDetailInfo.PackID;
                                orderDetailInfo.ProductCube = tempSalesOrderDetailInfo.ProductCube;
                                orderDetailInfo.ProductWeight = tempSalesOrderDetailInfo.ProductWeight;
                                orderDetailInfo.Remark = tempSalesOrderDetailInfo.Remark;
                                orderDetailInfo.ShippedQty = tempSalesOrderDetailInfo.ShippedQty;
                                orderDetailInfo.SkuID = tempSalesOrderDetailInfo.SkuID;
                                orderDetailInfo.Status = tempSalesOrderDetailInfo.Status;
                                orderDetailInfo.Tax01 = tempSalesOrderDetailInfo.Tax01;
                                orderDetailInfo.Tax02 = tempSalesOrderDetailInfo.Tax02;
                                // The sales line's Udf1 becomes lot attribute 01 on the outbound
                                // line, and Udf1 itself is then cleared.
                                orderDetailInfo.LotAttr01 = tempSalesOrderDetailInfo.Udf1;

                                orderDetailInfo.Udf1 = "";//转出库单的批属性需修改
                                orderDetailInfo.Udf10 = tempSalesOrderDetailInfo.Udf10;
                                orderDetailInfo.Udf2 = tempSalesOrderDetailInfo.Udf2;
                                orderDetailInfo.Udf3 = tempSalesOrderDetailInfo.Udf3;
                                orderDetailInfo.Udf4 = tempSalesOrderDetailInfo.Udf4;
                                orderDetailInfo.Udf5 = tempSalesOrderDetailInfo.Udf5;
                                orderDetailInfo.Udf6 = tempSalesOrderDetailInfo.Udf6;
                                orderDetailInfo.Udf7 = tempSalesOrderDetailInfo.Udf7;
                                orderDetailInfo.Udf8 = tempSalesOrderDetailInfo.Udf8;
                                orderDetailInfo.Udf9 = tempSalesOrderDetailInfo.Udf9;
                                orderDetailInfo.UnitPrice = tempSalesOrderDetailInfo.UnitPrice;
                                orderDetailInfo.UomID = tempSalesOrderDetailInfo.UomID;
                                orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                orderDetailInfo.UpdatedDate = System.DateTime.Now;
                                orderDetailInfo.WhID = tempSalesOrderDetailInfo.WhID;
                                orderDetailInfo.EffectiveDate = System.DateTime.Now;
                                orderDetailInfo.PickCode = "";
                                orderDetailInfo.CartonGroup = "";
                                orderDetailInfo.LpnID = "";
                                orderDetailInfo.UpdateSource = "";
                                orderDetailInfo.QcRequired = "";
                                orderDetailInfo.QcAutoAdjust = "";
                                orderDetailInfo.ShipGroup01 = "";
                                orderDetailInfo.ShipGroup02 = "";
                                orderDetailInfo.ShipGroup03 = "";
                                orderDetailInfo.Lot = "";
                                // LotAttr01 is assigned from Udf1 again here, giving the same
                                // value as above.
                                orderDetailInfo.LotAttr01 = tempSalesOrderDetailInfo.Udf1;
                                orderDetailInfo.LotAttr02 = "";
                                orderDetailInfo.LotAttr03 = "";
                                orderDetailInfo.LotAttr06 = "";
                                orderDetailInfo.LotAttr07 = "";
                                orderDetailInfo.LotAttr08 = "";
                                // LotAttr09 is fixed to OK in this conversion. The TJ variant
                                // leaves it blank.
                                orderDetailInfo.LotAttr09 = "OK";
                                orderDetailInfo.LotAttr10 = "";
                                orderDetailInfo.WpReleased = "";

                                orderDetailInfos.Add(orderDetailInfo);
                            }

                            // When the sales order has no lines, OrderDetailInfos is never
                            // assigned, and the header still goes to InsertOrders.
                            ordersInfo.OrderDetailInfos = orderDetailInfos;
                        }

                        #endregion

                        // A fresh OrdersBLL is built for each order, using the same parameter
                        // object.
                        OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                        returnMsgSub = ordersBLL.InsertOrders(ordersInfo);
                        // A non-empty return from InsertOrders counts as success. For example,
                        // outbound IDs O1 and O2 give "O1提交成功O2提交成功" across two orders.
                        if (!string.IsNullOrEmpty(returnMsgSub))
                        {
                            returnMsg += returnMsgSub + "提交成功";

                            // After an outbound order is created, the sales header is set to
                            // Scheduled and each of its lines to Scheduled with a quantity
                            // argument of 0. If the insert returns empty, the order keeps its
                            // submitted mark but its status is unchanged.
                            salesOrderDA.UpdateSalesOrderStatus(salesOrderInfo.OrderID, OrderStatus.Scheduled, pubParasInfo.UserID, databaseGroupId);
                            //明细销售单
                            if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                            {
                                for (int j = 0; j < salesOrderInfo.SalesOrderDetailInfos.Count; j++)
                                {
                                    salesOrderDetailDA.UpdateSalesOrderDetailStatusAndQty(salesOrderInfo.SalesOrderDetailInfos[j].OrderID, salesOrderInfo.SalesOrderDetailInfos[j].LineID.ToString(), OrderStatus.Scheduled, 0, pubParasInfo.UserID, databaseGroupId);

                                }
                            }

                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // returnMsg still holds the successes gathered before the failing order.
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            return returnMsg;
        }


        /// <summary>
        /// 取消销售单
        /// </summary>
        /// <param name="orderID">销售单号</param>
        /// <returns></returns>
        public string SalesOrderCancel(string orderID)
        {

            // The cancellation writes share one transaction. An outbound order that is not NEW
            // aborts the whole cancellation.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string cancelOrderID = string.Empty;


            try
            {

                // With an empty ID, nothing is written, no commit is made, and an empty string is
                // returned.
                if (!string.IsNullOrEmpty(orderID))
                {

                    // Outbound orders are found through the same pair the conversion writes:
                    // ReferenceNum equal to the sales order ID and type Online.
                    List<OrdersInfo> ordersInfoList = ordersDA.GetOrdersByReferenceNumAndType(connection, transaction, orderID,
                                                                                              "Online", dataBaseID[0],
                                                                                              pubParasInfo);
                    if (ordersInfoList != null && ordersInfoList.Count > 0)
                    {
                        List<string> delOrdersList = new List<string>();
                        foreach (OrdersInfo tempOrdersInfo in ordersInfoList)
                        {
                            // Status is compared in uppercase. Any single outbound order that is
                            // not NEW throws, and the catch rolls back every change made so far.
                            if (tempOrdersInfo.Status.ToUpper() == "NEW")
                            {
                                // Only outbound orders still in NEW status are collected for
                                // deletion.
                                delOrdersList.Add(tempOrdersInfo.OrderID);
                            }
                            else
                            {
                                throw new Exception(orderID + " 出库单状态不为新建无法取消");
                            }
                        }
                        //删除出库单明细
                        orderDetailDA.DeleteOrderDetail(connection, transaction, delOrdersList, dataBaseID);

                        //删除出库单
                        ordersDA.DeleteOrders(connection, transaction, delOrdersList, dataBaseID);
                    }
                    //修改销售单状态
                    salesOrderDA.UpdateSalesOrderStatus(connection, transaction, orderID, OrderStatus.Cancelled, pubParasInfo.UserID, dataBaseID[0]);

                    //修改销售单明细状态
                    salesOrderDetailDA.UpdateSalesOrderDetailStatus(orderID, OrderStatus.Cancelled, pubParasInfo.UserID, dataBaseID[0]);

                    // The line-status update just above takes no connection or transaction, so it
                    // is not part of the transaction committed below.
                    cancelOrderID = orderID;

                    // The commit happens only on the non-empty ID path, after the header status
                    // has become Cancelled.
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }
            // The result is the cancelled ID, or an empty string when the ID was empty or an
            // exception occurred.
            return cancelOrderID;
        }

        /// <summary>
        /// 手持维护销售订单,用于修改
        /// </summary>
        /// <param name="salesOrderInfo">销售订单</param>
        /// <returns>订单单号</returns>
        public string UpdateOnLineSO(SalesOrderInfo salesOrderInfo)
        {
            // The header and its full set of lines are replaced in one transaction. The lines are
            // deleted and inserted again with new line numbers.
            string orderID = string.Empty;
            // databaseGroupId and dataBaseID[0] hold the same value, and the calls below use them
            // interchangeably.
            string databaseGroupId = dataBaseID[0];//注：这里datagrouid都是一个但是用库ID中的一个。如果有多个库存仓库则需要循环
            //修改日志记录
            AuditDataBLL auditDataBLL = new AuditDataBLL();


            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {
                #region 货主承运商,账务实体单据判断

                //货主判断
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                // The owner, carrier and consignee checks mirror UpdateSalesOrderInfo. No billing
                // entity check is made on this path.
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, databaseGroupId))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }

                #endregion
                #region 检查日志主表订单
                // The stored header and its lines are read inside the transaction as audit
                // before-images. If the header is missing, the assignment on the next line throws
                // and everything rolls back.
                SalesOrderInfo salesOrderInfoOperator =  salesOrderDA.GetSalesOrderByID(connection, transaction, salesOrderInfo.OrderID, databaseGroupId, pubParasInfo);
                //先查出订单详细的情况 2014-2-8
                salesOrderInfoOperator.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(connection, transaction, salesOrderInfo.OrderID, databaseGroupId, pubParasInfo);

				// UpdatedBy is copied from the incoming entity's CreatedBy, as in
				// UpdateSalesOrderInfo.
				salesOrderInfo.UpdatedBy = salesOrderInfo.CreatedBy;
				salesOrderInfo.UpdatedDate = System.DateTime.Now;
				//更新同一订单其他库存记录主表信息
                if (salesOrderDA.UpdateSalesOrder(connection, transaction, salesOrderInfo, databaseGroupId) > 0)
                {
                    // The header update is audited with its before and after images. The line
                    // replacement below runs only when the header update reported rows.
                    auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, salesOrderInfoOperator, salesOrderInfo, AuditAction.Update,
                                                              pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                    orderID = salesOrderInfo.OrderID;


                    #endregion

                    #region 明细销售单

                    // The lines are replaced only when the incoming order carries some. An empty
                    // list leaves the existing lines in place.
                    if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                    {
                        #region 日志记录
                        //删除销售单详细日志记录 2014-2-8
                        if (salesOrderInfoOperator.SalesOrderDetailInfos != null && salesOrderInfoOperator.SalesOrderDetailInfos.Count > 0)
                        {
                            // Every stored line is logged as a Delete before the bulk delete, so
                            // the audit trail holds the lines that are about to be removed.
                            for (int k = 0; k < salesOrderInfoOperator.SalesOrderDetailInfos.Count; k++)
                            {
                                auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, salesOrderInfoOperator.SalesOrderDetailInfos[k], null, AuditAction.Delete,
                                                                          pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                            }
                        }
                        #endregion
                        //删除销售单详细 2014-1-25
                        salesOrderDetailDA.DeleteSalesOrderDetail(connection, transaction, new List<string>() { orderID }, dataBaseID[0]);
                        //重新新增销售单详细

                        for (int j = 0; j < salesOrderInfo.SalesOrderDetailInfos.Count; j++)
                        {

                            // Each replacement line is priced from its SKU under that line's
                            // owner, just as in InsertSalesOrderInfo.
                            SkuInfo skuInfo = skuDA.GetSkuByID(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[j].OwnerID, salesOrderInfo.SalesOrderDetailInfos[j].SkuID, dataBaseID[0]);
                            if (skuInfo == null || String.IsNullOrEmpty(skuInfo.SkuID))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[j].SkuID });
                            }

                            // UnitPrice is the cost price, and ExtendedPrice is cost times
                            // OriginalQty, so any prices sent in on the lines are not kept.
                            salesOrderInfo.SalesOrderDetailInfos[j].UnitPrice = Convert.ToDouble(skuInfo.CostPrice);
                            salesOrderInfo.SalesOrderDetailInfos[j].ExtendedPrice = Convert.ToDouble(skuInfo.CostPrice * salesOrderInfo.SalesOrderDetailInfos[j].OriginalQty);


                            salesOrderInfo.SalesOrderDetailInfos[j].OrderID = orderID;
                            // Line numbers are reassigned by position, ignoring the incoming
                            // LineID. The first line becomes 10, the second 20, the third 30.
                            salesOrderInfo.SalesOrderDetailInfos[j].LineID = (j + 1) * 10;
                            salesOrderInfo.SalesOrderDetailInfos[j].CreatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[j].CreatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[j].UpdatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[j].UpdatedDate = System.DateTime.Now;

                            // The line is inserted and then audited as an Insert, so after this
                            // method the audit trail shows every old line deleted and every new
                            // line inserted.
                            salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[j], databaseGroupId);
                            #region 日志记录 2014-2-8
                            auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[j], AuditAction.Insert,
                                                                      pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                            #endregion
                        }
                    }

                    #endregion

                }
                // The header update, the line deletes, the inserts and all audit rows commit
                // together.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            // The result is the order ID once the header update reported rows, or an empty string
            // otherwise.
            return orderID;
        }

        #region 2014-4-3 excel导入功能(待提交出库单)

        /// <summary>
        /// 导入销售单及明细
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public string ImportByDataSet(DataSet ds)
        {
            // This gathers user-facing validation messages. A non-empty value at the end turns the
            // result into an error string, and the insert step is skipped.
            string ValidataMessage = string.Empty;

            string orderIdResult = string.Empty;

            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            //修改日志记录
            AuditDataBLL auditDataBLL = new AuditDataBLL();

            string databaseGroupId = string.Empty; ;//仓库中每个数据库公共的库ID,即现有库ID登陆的
            string logOwnerId = string.Empty;//用于比较货主ID相等的
            // Line numbers start at 10 and go up by 10 for each sheet row, so the fourth row gets
            // 40.
            int lineID = 10;//明细行号

            SalesOrderInfo salesOrderInfo = new SalesOrderInfo();
            List<SalesOrderDetailInfo> orderDetailInfos = new List<SalesOrderDetailInfo>();

            // One transaction covers the validation lookups and the inserts. Parse failures and
            // inactive SKUs throw, and the catch rolls back.
            try
            {
                #region 检查每一行

                // Only the first table of the DataSet is read. Each of its rows becomes one sales
                // line. With no rows, nothing is written and an empty string is returned.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    SalesOrderDetailInfo tmpOrderDetailInfo = new SalesOrderDetailInfo();

                    #region 根据第一条设置订单的属性

                    // The header comes from row 0 only: column 0 is the owner and column 1 the
                    // consignee. The consignee column on later rows is ignored.
                    if (i == 0)
                    {
                        salesOrderInfo.OrderID = "";
                        salesOrderInfo.OwnerID = ds.Tables[0].Rows[i][0].ToString().Trim();
                        salesOrderInfo.ConsigneeID = ds.Tables[0].Rows[i][1].ToString().Trim();

                        salesOrderInfo.OrderDate = System.DateTime.Now;
                        salesOrderInfo.RequestedDeliveryDate = System.DateTime.Now;
                        // The actual ship date and second delivery date get the default DateTime
                        // value, which marks them as not set.
                        salesOrderInfo.ActualShipDate = new DateTime();//与导入无关的可能是导入Excel不需要
                        salesOrderInfo.DeliveryDate = System.DateTime.Now;
                        salesOrderInfo.DeliveryDate2 = new DateTime();//与导入无关的可能是导入Excel不需要
                        // Imported orders get priority 3, type Standard, status New and an open
                        // quantity of 0, whatever the sheet contains.
                        salesOrderInfo.Priority = "3";
                        salesOrderInfo.Type = "Standard";
                        salesOrderInfo.OpenQty = 0;
                        salesOrderInfo.Status = "New";
                        salesOrderInfo.ExternOrderID = "";
                        // The consignee's address and contact fields are copied from the customer
                        // record. If no customer is found, all of these fields are set blank
                        // instead.
                        CustomerInfo cusInfo = customerDA.GetCustomerByID(salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo);

                        if (cusInfo != null)
                        {
                            salesOrderInfo.CCompany = cusInfo.Company;
                            salesOrderInfo.CAddress = cusInfo.Address;
                            salesOrderInfo.CCity = cusInfo.City;
                            // The province is left blank even when a customer is found.
                            salesOrderInfo.CProv = "";//客户对象没有保存洲
                            salesOrderInfo.CZip = cusInfo.Zip;
                            salesOrderInfo.CCountryCode = cusInfo.CountryCode;
                            salesOrderInfo.CCountry = cusInfo.Country;
                            salesOrderInfo.CVat = cusInfo.Vat;
                            salesOrderInfo.CContact1 = cusInfo.Contact1;
                            salesOrderInfo.CContact2 = cusInfo.Contact2;
                            salesOrderInfo.CEmail1 = cusInfo.Email1;
                            salesOrderInfo.CEmail2 = cusInfo.Email2;
                            salesOrderInfo.CPhone1 = cusInfo.Phone1;
                            salesOrderInfo.CPhone2 = cusInfo.Phone2;
                            salesOrderInfo.CFax1 = cusInfo.Fax1;
                            salesOrderInfo.CFax2 = cusInfo.Fax2;
                        }
                        else
                        {
                            salesOrderInfo.CCompany = "";
                            salesOrderInfo.CAddress = "";
                            salesOrderInfo.CCity = "";
                            salesOrderInfo.CProv = "";
                            salesOrderInfo.CZip = "";
                            salesOrderInfo.CCountryCode = "";
                            salesOrderInfo.CCountry = "";
                            salesOrderInfo.CVat = "";
                            salesOrderInfo.CContact1 = "";
                            salesOrderInfo.CContact2 = "";
                            salesOrderInfo.CEmail1 = "";
                            salesOrderInfo.CEmail2 = "";
                            salesOrderInfo.CPhone1 = "";
                            salesOrderInfo.CPhone2 = "";
                            salesOrderInfo.CFax1 = "";
                            salesOrderInfo.CFax2 = "";
                        }



                        // The bill-to and carrier IDs are blank on imported orders, so the billing
                        // entity and carrier checks below are skipped.
                        salesOrderInfo.BillToID = "";

                        salesOrderInfo.BCompany = "";
                        salesOrderInfo.BAddress = "";
                        salesOrderInfo.BCity = "";
                        salesOrderInfo.BState = "";
                        salesOrderInfo.BZip = "";
                        salesOrderInfo.BCountryCode = "";
                        salesOrderInfo.BCountry = "";
                        salesOrderInfo.BContact1 = "";
                        salesOrderInfo.BContact2 = "";
                        salesOrderInfo.BEmail1 = "";
                        salesOrderInfo.BEmail2 = "";
                        salesOrderInfo.BPhone1 = "";
                        salesOrderInfo.BPhone2 = "";
                        salesOrderInfo.BFax1 = "";
                        salesOrderInfo.BFax2 = "";
                        salesOrderInfo.BVat = "";

                        salesOrderInfo.CarrierID = "";
                        salesOrderInfo.CarrierName = "";
                        salesOrderInfo.CarrierAddress = "";
                        salesOrderInfo.CarrierCity = "";
                        salesOrderInfo.CarrierProv = "";
                        salesOrderInfo.CarrierZip = "";
                        salesOrderInfo.CarrierCountryCode = "";
                        salesOrderInfo.CarrierCountry = "";
                        salesOrderInfo.CarrierPhone = "";

                        salesOrderInfo.DepartureDate = System.DateTime.Now;
                        salesOrderInfo.TrailerNumber = "";
                        salesOrderInfo.TrailerOwner = "";
                        salesOrderInfo.DriverName = "";
                        salesOrderInfo.ProNumber = "";
                        salesOrderInfo.Door = "";
                        salesOrderInfo.Route = "";
                        salesOrderInfo.Stop = "";
                        salesOrderInfo.Stage = "";
                        salesOrderInfo.TransportationMode = "";
                        salesOrderInfo.TransportationService = "";
                        salesOrderInfo.IncoTerms = "";
                        salesOrderInfo.PaymentTerm = "";
                        salesOrderInfo.ContainerType = "";
                        salesOrderInfo.ContainerQty = 0;
                        salesOrderInfo.LoadID = "";
                        salesOrderInfo.ExternalLoadID = "";
                        salesOrderInfo.CountryOfOrigin = "";
                        salesOrderInfo.CountryDestination = "";
                        salesOrderInfo.DischargePlace = "";
                        salesOrderInfo.DeliveryPlace = "";
                        salesOrderInfo.Udf1 = "";
                        salesOrderInfo.Udf2 = "";
                        salesOrderInfo.Udf3 = "";
                        salesOrderInfo.Udf4 = "";
                        salesOrderInfo.Udf5 = "";
                        salesOrderInfo.Udf6 = "";
                        salesOrderInfo.Udf7 = "";
                        salesOrderInfo.Udf8 = "";
                        salesOrderInfo.Udf9 = "";
                        salesOrderInfo.Udf10 = "";
                        salesOrderInfo.Remark = "";
                        salesOrderInfo.Remark2 = "";
                        // The header is active and stamped with the session user for both the
                        // created and updated fields.
                        salesOrderInfo.IsActive = "Y";
                        salesOrderInfo.CreatedBy = pubParasInfo.UserID;
                        salesOrderInfo.CreatedDate = System.DateTime.Now;
                        salesOrderInfo.UpdatedBy = pubParasInfo.UserID;
                        salesOrderInfo.UpdatedDate = System.DateTime.Now;
                        //提交验证时使用
                        salesOrderInfo.SubmittedDate = new DateTime();
                        // The submitted fields are left empty. They are filled only when the order
                        // is later converted.
                        salesOrderInfo.SubmittedBy = "";

                    }
                    #endregion

                    #region 每行的值明细

                    // Each row's line gets the running line number. It is tied to its order ID
                    // only at insert time, once the ID exists.
                    tmpOrderDetailInfo.LineID = lineID;
                    tmpOrderDetailInfo.OrderID = "";
                    tmpOrderDetailInfo.ExternOrderID = "";
                    tmpOrderDetailInfo.ExternLineID = "";
                    // The line's owner comes from each row's own column 0, so it can differ from
                    // the header owner taken from row 0.
                    tmpOrderDetailInfo.OwnerID = ds.Tables[0].Rows[i][0].ToString().Trim(); ;
                    tmpOrderDetailInfo.SkuID = ds.Tables[0].Rows[i][2].ToString().Trim();//SKU
                    // Column 3 is the quantity. A blank cell gives 0, while text that
                    // decimal.Parse cannot read throws, and the whole import then fails through
                    // the catch.
                    tmpOrderDetailInfo.OriginalQty = ds.Tables[0].Rows[i][3].ToString().Trim() == "" ? 0 : decimal.Parse(ds.Tables[0].Rows[i][3].ToString().Trim());//数量
                    // Column 4 is copied into the line's remark by position.
                    tmpOrderDetailInfo.Remark = ds.Tables[0].Rows[i][4].ToString().Trim();//备注
                    tmpOrderDetailInfo.OpenQty = 0;
                    tmpOrderDetailInfo.ShippedQty = 0;
                    tmpOrderDetailInfo.AdjustedQty = 0;
                    tmpOrderDetailInfo.Status = "New";

                    // Imported lines keep a price of 0. Unlike InsertSalesOrderInfo, no cost price
                    // is looked up here.
                    tmpOrderDetailInfo.UnitPrice = 0;
                    tmpOrderDetailInfo.Tax01 = 0;
                    tmpOrderDetailInfo.Tax02 = 0;
                    tmpOrderDetailInfo.ExtendedPrice = 0;
                    tmpOrderDetailInfo.ActualShipDate = new DateTime();//实体方便,数据库还是可以为NULL
                    tmpOrderDetailInfo.IsSubstitute = 0;
                    tmpOrderDetailInfo.OkToSubstitute = 0;
                    tmpOrderDetailInfo.Udf1 = "";
                    tmpOrderDetailInfo.Udf2 = "";
                    tmpOrderDetailInfo.Udf3 = "";
                    tmpOrderDetailInfo.Udf4 = "";
                    tmpOrderDetailInfo.Udf5 = "";
                    tmpOrderDetailInfo.Udf6 = "";
                    tmpOrderDetailInfo.Udf7 = "";
                    tmpOrderDetailInfo.Udf8 = "";
                    tmpOrderDetailInfo.Udf9 = "";
                    tmpOrderDetailInfo.Udf10 = "";
                    tmpOrderDetailInfo.CreatedBy = pubParasInfo.UserID;
                    tmpOrderDetailInfo.CreatedDate = System.DateTime.Now;
                    tmpOrderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                    tmpOrderDetailInfo.UpdatedDate = System.DateTime.Now;

                    //先查是否存在SKU基本信息  
                    SkuInfo skuInfo = skuDA.GetSkuByID(tmpOrderDetailInfo.OwnerID, tmpOrderDetailInfo.SkuID, dataBaseID[0]);
                    // A missing SKU does not throw. The row is still added, and the message
                    // written below blocks validation and insertion.
                    if (skuInfo != null)
                    {
                        // An inactive SKU throws at once, so one inactive SKU aborts the whole
                        // import rather than being added to the messages.
                        if (skuInfo.IsActive != "Y")
                        {
                            throw new Exception(tmpOrderDetailInfo.SkuID + "( 货主" + tmpOrderDetailInfo.OwnerID + "  Sku(货品 " + tmpOrderDetailInfo.SkuID + ")未启用,导入失败");
                        }
                        // The pack is looked up without a null check, and its first unit of
                        // measure supplies the line's UomID.
                        PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, dataBaseID[0]);
                        //取备选sku 2014-5-28
                        if (skuInfo.AlternateSkuInfos != null && skuInfo.AlternateSkuInfos.Count > 0)
                        {
                            // Only the first alternate SKU is used. A SKU with no alternates gets
                            // an empty AltSkuID.
                            tmpOrderDetailInfo.AltSkuID = skuInfo.AlternateSkuInfos[0].AltSkuID;
                        }
                        else
                        {
                            tmpOrderDetailInfo.AltSkuID = "";
                        }
                        tmpOrderDetailInfo.UomID = packInfo.PackUom1;

                        tmpOrderDetailInfo.PackID = skuInfo.PackID;

                        // Weight and cube scale with the quantity, which is converted to double
                        // through its text form. For example, a gross weight of 1.5 and a quantity
                        // of 4 give a ProductWeight of 6.
                        tmpOrderDetailInfo.ProductWeight = skuInfo.GrossWgt * double.Parse(tmpOrderDetailInfo.OriginalQty.ToString());
                        tmpOrderDetailInfo.ProductCube = skuInfo.Cube * double.Parse(tmpOrderDetailInfo.OriginalQty.ToString());

                        if (!String.IsNullOrEmpty(packInfo.PackUom1))
                        {
                            // The unit description is fetched only when the pack names a first
                            // unit.
                            UomInfo uomInfo = uomDA.GetUomByID(packInfo.PackUom1, dataBaseID[0], pubParasInfo);
                            tmpOrderDetailInfo.UomDescr = uomInfo.UomDescr;
                        }
                    }
                    else
                    {
                        // The message uses the 1-based row number, so a missing SKU on the third
                        // row reports row 3. The messages build up across all rows.
                        ValidataMessage += string.Format("第{0}行货品{1}不存在!<br />", i + 1, tmpOrderDetailInfo.SkuID);
                    }

                    orderDetailInfos.Add(tmpOrderDetailInfo);
                    // The same list object is assigned again after each row. This keeps the
                    // header's line list current.
                    salesOrderInfo.SalesOrderDetailInfos = orderDetailInfos;

                    lineID += 10;


                    #endregion

                }

                #endregion

                #region 验证

                // Validation and insertion run only when every row's SKU was found and at least
                // one line exists.
                if (string.IsNullOrEmpty(ValidataMessage) && salesOrderInfo != null && salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                {

                    //货主判断
                    IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                    // In the import, a missing owner or consignee adds a text message instead of
                    // raising an alert. The authorization failures still go through
                    // ShowAlertMessage.
                    if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, dataBaseID[0]))
                    { //判断在数据库中是否存在货主信息
                        ValidataMessage += string.Format("货主{0}不存在!", salesOrderInfo.OwnerID);
                    }
                    else
                    {
                        //用户货主授权
                        if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                        }

                    }

                    //承运商判断
                    if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                    {
                        if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                        { //判断在数据库中是否存在承运商信息
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                        else
                        {
                            if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                            }
                        }
                    }

                    //客户查询判断
                    if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                    {
                        if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                        { //判断在数据库中是否存在客户信息
                            ValidataMessage += string.Format("客户{0}不存在!", salesOrderInfo.ConsigneeID);
                        }
                        else
                        {
                            if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                            }
                        }
                    }

                    //账务实体判断
                    if (!String.IsNullOrEmpty(salesOrderInfo.BillToID))
                    {
                        if (!billingEntityDA.CheckBillingEntityIDUnique(connection, transaction, salesOrderInfo.BillToID, dataBaseID[0]))
                        { //判断在数据库中是否存在账务实体信息
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                        }
                        else
                        {
                            if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(connection, transaction, salesOrderInfo.BillToID, pubParasInfo, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                            }
                        }

                    }

                    //单据号判断（同后台手动输入推荐单号 2014-1-8）
                    if (!String.IsNullOrEmpty(salesOrderInfo.OrderID))
                    {  //用户手动输入
                        // Import sets OrderID to an empty string in the first row, so this branch
                        // is not taken and the else branch draws the next number.
                        if (salesOrderDA.CheckSalesOrderIDUnique(connection, transaction, salesOrderInfo.OrderID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OrderID });
                        }
                    }
                    else
                    {  //编号由编号控制产生
                        salesOrderInfo.OrderID = commonMethod.GenNextNumStr(connection, transaction, "SALES_ORDER", dataBaseID[0]);
                    }

                    #region  插入操作

                    // Messages added by the owner and consignee checks prevent the insert, even
                    // though the number was already drawn above.
                    if (string.IsNullOrEmpty(ValidataMessage))
                    {
                        //插入销售单主表信息
                        salesOrderInfo.CreatedDate = System.DateTime.Now;
                        salesOrderInfo.UpdatedDate = System.DateTime.Now;
                        // The header insert and its audit row follow the same pattern as
                        // InsertSalesOrderInfo. orderIdResult is set only when the insert reports
                        // rows.
                        if (salesOrderDA.InsertSalesOrder(connection, transaction, salesOrderInfo, dataBaseID[0]) > 0)
                        {
                            auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, null, salesOrderInfo, AuditAction.Insert,
                                                                        pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                            orderIdResult = salesOrderInfo.OrderID;
                        }

                        // 插入销售单明细信息
                        if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                        {
                            for (int i = 0; i < salesOrderInfo.SalesOrderDetailInfos.Count; i++)
                            {
                                // Each line gets the order ID and is checked for a duplicate
                                // (order ID, line) pair before it is inserted.
                                salesOrderInfo.SalesOrderDetailInfos[i].OrderID = salesOrderInfo.OrderID;
                                //检查明细表销售单/行号是否已重复
                                if (salesOrderDetailDA.CheckSalesOrderDetailIDUnique(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].OrderID,
                                    salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                                { //判断在数据库中是否存在明细主键
                                    PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].OrderID, salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString() });
                                }
                                else
                                {
                                    // The prices set during parsing are kept. Only the created and
                                    // updated stamps are refreshed here.
                                    salesOrderInfo.SalesOrderDetailInfos[i].CreatedDate = System.DateTime.Now;
                                    salesOrderInfo.SalesOrderDetailInfos[i].UpdatedDate = System.DateTime.Now;
                                    salesOrderInfo.SalesOrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                                    salesOrderInfo.SalesOrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                                    salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i], dataBaseID[0]);
                                    auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[i], AuditAction.Insert,
                                                                                      pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                                }
                            }
                        }
                    }

                    #endregion
                }

                #endregion

                // The commit also runs when validation messages stopped the insert. In that case
                // only the lookups and the number draw took place.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                // Rollback discards everything, and the exception text is appended after any
                // validation messages already gathered.
                ValidataMessage = "Error:<br />" + ValidataMessage;
                ValidataMessage += ex.Message;
            }
            finally
            {
                connection.Close();
            }
            // The result is the new order ID, or the messages with an Error:<br /> prefix. An
            // empty import gives an empty string.
            return string.IsNullOrEmpty(ValidataMessage) ? orderIdResult : "Error:<br />" + ValidataMessage;
        }

        /// <summary>
        /// 获取导入时的销售单及明细信息
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public SalesOrderInfo GetImportByDataSet(DataSet ds)
        {
            // This parses the sheet the same way as ImportByDataSet but writes nothing. It returns
            // the built order with any errors carried in Remark, so the order can be shown before
            // it is saved.
            string error = string.Empty;//错误信息
            string orderIdResult = string.Empty;
            string databaseGroupId = string.Empty; ;//仓库中每个数据库公共的库ID,即现有库ID登陆的
            string logOwnerId = string.Empty;//用于比较货主ID相等的
            int lineID = 10;//明细行号
            // This entity is returned on every path, including after an exception.
            SalesOrderInfo salesOrderInfo = new SalesOrderInfo();
            List<SalesOrderDetailInfo> orderDetailInfos = new List<SalesOrderDetailInfo>();

            try
            {

                #region 检查每一行

                // The header is built from row 0 and each row becomes one line, numbered 10, 20
                // and so on, as in ImportByDataSet.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    SalesOrderDetailInfo tmpOrderDetailInfo = new SalesOrderDetailInfo();

                    #region 根据第一条设置订单的属性

                    if (i == 0)
                    {
                        salesOrderInfo.OrderID = "";
                        salesOrderInfo.OwnerID = ds.Tables[0].Rows[i][0].ToString().Trim();
                        // Column 1 of row 0 sets the consignee, and the customer record fills in
                        // the address fields.
                        salesOrderInfo.ConsigneeID = ds.Tables[0].Rows[i][1].ToString().Trim();

                        salesOrderInfo.OrderDate = System.DateTime.Now;
                        salesOrderInfo.RequestedDeliveryDate = System.DateTime.Now;
                        salesOrderInfo.ActualShipDate = new DateTime();//与导入无关的可能是导入Excel不需要
                        salesOrderInfo.DeliveryDate = System.DateTime.Now;
                        salesOrderInfo.DeliveryDate2 = new DateTime();//与导入无关的可能是导入Excel不需要
                        salesOrderInfo.Priority = "3";
                        salesOrderInfo.Type = "Standard";
                        salesOrderInfo.OpenQty = 0;
                        salesOrderInfo.Status = "New";
                        salesOrderInfo.ExternOrderID = "";
                        CustomerInfo cusInfo = customerDA.GetCustomerByID(salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo);

                        if (cusInfo != null)
                        {
                            salesOrderInfo.CCompany = cusInfo.Company;
                            salesOrderInfo.CAddress = cusInfo.Address;
                            salesOrderInfo.CCity = cusInfo.City;
                            salesOrderInfo.CProv = "";//客户对象没有保存洲
                            salesOrderInfo.CZip = cusInfo.Zip;
                            salesOrderInfo.CCountryCode = cusInfo.CountryCode;
                            salesOrderInfo.CCountry = cusInfo.Country;
                            salesOrderInfo.CVat = cusInfo.Vat;
                            salesOrderInfo.CContact1 = cusInfo.Contact1;
                            salesOrderInfo.CContact2 = cusInfo.Contact2;
                            salesOrderInfo.CEmail1 = cusInfo.Email1;
                            salesOrderInfo.CEmail2 = cusInfo.Email2;
                            salesOrderInfo.CPhone1 = cusInfo.Phone1;
                            salesOrderInfo.CPhone2 = cusInfo.Phone2;
                            salesOrderInfo.CFax1 = cusInfo.Fax1;
                            salesOrderInfo.CFax2 = cusInfo.Fax2;
                        }
                        else
                        {
                            salesOrderInfo.CCompany = "";
                            salesOrderInfo.CAddress = "";
                            salesOrderInfo.CCity = "";
                            salesOrderInfo.CProv = "";
                            salesOrderInfo.CZip = "";
                            salesOrderInfo.CCountryCode = "";
                            salesOrderInfo.CCountry = "";
                            salesOrderInfo.CVat = "";
                            salesOrderInfo.CContact1 = "";
                            salesOrderInfo.CContact2 = "";
                            salesOrderInfo.CEmail1 = "";
                            salesOrderInfo.CEmail2 = "";
                            salesOrderInfo.CPhone1 = "";
                            salesOrderInfo.CPhone2 = "";
                            salesOrderInfo.CFax1 = "";
                            salesOrderInfo.CFax2 = "";
                        }



                        salesOrderInfo.BillToID = "";

                        salesOrderInfo.BCompany = "";
                        salesOrderInfo.BAddress = "";
                        salesOrderInfo.BCity = "";
                        salesOrderInfo.BState = "";
                        salesOrderInfo.BZip = "";
                        salesOrderInfo.BCountryCode = "";
                        salesOrderInfo.BCountry = "";
                        salesOrderInfo.BContact1 = "";
                        salesOrderInfo.BContact2 = "";
                        salesOrderInfo.BEmail1 = "";
                        salesOrderInfo.BEmail2 = "";
                        salesOrderInfo.BPhone1 = "";
                        salesOrderInfo.BPhone2 = "";
                        salesOrderInfo.BFax1 = "";
                        salesOrderInfo.BFax2 = "";
                        salesOrderInfo.BVat = "";

                        salesOrderInfo.CarrierID = "";
                        salesOrderInfo.CarrierName = "";
                        salesOrderInfo.CarrierAddress = "";
                        salesOrderInfo.CarrierCity = "";
                        salesOrderInfo.CarrierProv = "";
                        salesOrderInfo.CarrierZip = "";
                        salesOrderInfo.CarrierCountryCode = "";
                        salesOrderInfo.CarrierCountry = "";
                        salesOrderInfo.CarrierPhone = "";

                        salesOrderInfo.DepartureDate = System.DateTime.Now;
                        salesOrderInfo.TrailerNumber = "";
                        salesOrderInfo.TrailerOwner = "";
                        salesOrderInfo.DriverName = "";
                        salesOrderInfo.ProNumber = "";
                        salesOrderInfo.Door = "";
                        salesOrderInfo.Route = "";
                        salesOrderInfo.Stop = "";
                        salesOrderInfo.Stage = "";
                        salesOrderInfo.TransportationMode = "";
                        salesOrderInfo.TransportationService = "";
                        salesOrderInfo.IncoTerms = "";
                        salesOrderInfo.PaymentTerm = "";
                        salesOrderInfo.ContainerType = "";
                        salesOrderInfo.ContainerQty = 0;
                        salesOrderInfo.LoadID = "";
                        salesOrderInfo.ExternalLoadID = "";
                        salesOrderInfo.CountryOfOrigin = "";
                        salesOrderInfo.CountryDestination = "";
                        salesOrderInfo.DischargePlace = "";
                        salesOrderInfo.DeliveryPlace = "";
                        salesOrderInfo.Udf1 = "";
                        salesOrderInfo.Udf2 = "";
                        salesOrderInfo.Udf3 = "";
                        salesOrderInfo.Udf4 = "";
                        salesOrderInfo.Udf5 = "";
                        salesOrderInfo.Udf6 = "";
                        salesOrderInfo.Udf7 = "";
                        salesOrderInfo.Udf8 = "";
                        salesOrderInfo.Udf9 = "";
                        salesOrderInfo.Udf10 = "";
                        salesOrderInfo.Remark = "";
                        salesOrderInfo.Remark2 = "";
                        salesOrderInfo.IsActive = "Y";
                        salesOrderInfo.CreatedBy = pubParasInfo.UserID;
                        salesOrderInfo.CreatedDate = System.DateTime.Now;
                        salesOrderInfo.UpdatedBy = pubParasInfo.UserID;
                        salesOrderInfo.UpdatedDate = System.DateTime.Now;
                        //提交验证时使用
                        salesOrderInfo.SubmittedDate = new DateTime();
                        salesOrderInfo.SubmittedBy = "";
                    }
                    #endregion

                    #region 每行的值明细

                    tmpOrderDetailInfo.LineID = lineID;
                    tmpOrderDetailInfo.OrderID = "";
                    tmpOrderDetailInfo.ExternOrderID = "";
                    tmpOrderDetailInfo.ExternLineID = "";
                    tmpOrderDetailInfo.OwnerID = ds.Tables[0].Rows[i][0].ToString().Trim(); ;
                    tmpOrderDetailInfo.SkuID = ds.Tables[0].Rows[i][2].ToString().Trim();//SKU
                    // A blank quantity gives 0. Text that cannot be parsed throws, and its message
                    // is appended to error in the catch.
                    tmpOrderDetailInfo.OriginalQty = ds.Tables[0].Rows[i][3].ToString().Trim() == "" ? 0 : decimal.Parse(ds.Tables[0].Rows[i][3].ToString().Trim());//数量
                    tmpOrderDetailInfo.OpenQty = 0;
                    tmpOrderDetailInfo.ShippedQty = 0;
                    tmpOrderDetailInfo.AdjustedQty = 0;
                    tmpOrderDetailInfo.Status = "New";
                    // StatusD holds the display text for the status, since this entity is returned
                    // for display rather than saved.
                    tmpOrderDetailInfo.StatusD = "新建";
                    tmpOrderDetailInfo.UnitPrice = 0;
                    tmpOrderDetailInfo.Tax01 = 0;
                    tmpOrderDetailInfo.Tax02 = 0;
                    tmpOrderDetailInfo.ExtendedPrice = 0;
                    tmpOrderDetailInfo.ActualShipDate = new DateTime();//实体方便,数据库还是可以为NULL
                    tmpOrderDetailInfo.IsSubstitute = 0;
                    tmpOrderDetailInfo.OkToSubstitute = 0;
                    // Udf1 prefers a LotAttr01 column and falls back to UDF1, then to blank. The
                    // optional columns are found by name, unlike the fixed positions used in
                    // ImportByDataSet.
                    if (ds.Tables[0].Columns.Contains("LotAttr01"))
                    {
                        tmpOrderDetailInfo.Udf1 = ds.Tables[0].Rows[i]["LotAttr01"].ToString().Trim();
                    }
                    else if (ds.Tables[0].Columns.Contains("UDF1"))
                    {
                        tmpOrderDetailInfo.Udf1 = ds.Tables[0].Rows[i]["UDF1"].ToString().Trim();
                    }
                    else
                    {
                        tmpOrderDetailInfo.Udf1 = "";
                    }
                    // UDF2 and UDF3 are copied only when columns with those names exist. Otherwise
                    // they are left blank.
                    if (ds.Tables[0].Columns.Contains("UDF2"))
                    {
                        tmpOrderDetailInfo.Udf2 = ds.Tables[0].Rows[i]["UDF2"].ToString().Trim();
                    }
                    else
                    {
                        tmpOrderDetailInfo.Udf2 = "";
                    }
                    if (ds.Tables[0].Columns.Contains("UDF3"))
                    {
                        tmpOrderDetailInfo.Udf3 = ds.Tables[0].Rows[i]["UDF3"].ToString().Trim();
                    }
                    else
                    {
                        tmpOrderDetailInfo.Udf3 = "";
                    }
                    // The remark comes from a REMARK column found by name, where ImportByDataSet
                    // reads column 4 by position.
                    if (ds.Tables[0].Columns.Contains("REMARK"))
                    {
                        tmpOrderDetailInfo.Remark = ds.Tables[0].Rows[i]["REMARK"].ToString().Trim();
                    }
                    else
                    {
                        tmpOrderDetailInfo.Remark = "";
                    }

                    tmpOrderDetailInfo.Udf4 = "";
                    tmpOrderDetailInfo.Udf5 = "";
                    tmpOrderDetailInfo.Udf6 = "";
                    tmpOrderDetailInfo.Udf7 = "";
                    tmpOrderDetailInfo.Udf8 = "";
                    tmpOrderDetailInfo.Udf9 = "";
                    tmpOrderDetailInfo.Udf10 = "";
                    tmpOrderDetailInfo.CreatedBy = pubParasInfo.UserID;
                    tmpOrderDetailInfo.CreatedDate = System.DateTime.Now;
                    tmpOrderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                    tmpOrderDetailInfo.UpdatedDate = System.DateTime.Now;

                    //先查是否存在SKU基本信息  
                    SkuInfo skuInfo = skuDA.GetSkuByID(tmpOrderDetailInfo.OwnerID, tmpOrderDetailInfo.SkuID, dataBaseID[0]);
                    if (skuInfo != null)
                    {
                        // An inactive SKU throws, and the catch turns the message into the
                        // entity's Remark.
                        if (skuInfo.IsActive != "Y")
                        {
                            throw new Exception("Sku(货品 " + tmpOrderDetailInfo.SkuID + ")未启用,导入失败");
                        }

                        // The SKU description is filled in so that the preview can show it.
                        tmpOrderDetailInfo.SkuDescr = skuInfo.Descr;
                        PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, dataBaseID[0]);
                        //取备选sku 2014-5-28
                        if (skuInfo.AlternateSkuInfos != null && skuInfo.AlternateSkuInfos.Count > 0)
                        {
                            tmpOrderDetailInfo.AltSkuID = skuInfo.AlternateSkuInfos[0].AltSkuID;
                        }
                        else
                        {
                            tmpOrderDetailInfo.AltSkuID = "";
                        }

                        tmpOrderDetailInfo.UomID = packInfo.PackUom1;

                        tmpOrderDetailInfo.PackID = skuInfo.PackID;

                        // Weight and cube scale with the quantity through its text form. For
                        // example, a cube of 0.2 and a quantity of 5 give 1.0.
                        tmpOrderDetailInfo.ProductWeight = skuInfo.GrossWgt * double.Parse(tmpOrderDetailInfo.OriginalQty.ToString());
                        tmpOrderDetailInfo.ProductCube = skuInfo.Cube * double.Parse(tmpOrderDetailInfo.OriginalQty.ToString());

                        if (!String.IsNullOrEmpty(packInfo.PackUom1))
                        {
                            UomInfo uomInfo = uomDA.GetUomByID(packInfo.PackUom1, dataBaseID[0], pubParasInfo);
                            tmpOrderDetailInfo.UomDescr = uomInfo.UomDescr;
                        }
                    }
                    else
                    {
                        // A missing SKU adds a 1-based row message here, and that message stops
                        // the reference checks below from running.
                        error += string.Format("第{0}行货品{1}不存在!<br />", i + 1, tmpOrderDetailInfo.SkuID);
                    }

                    orderDetailInfos.Add(tmpOrderDetailInfo);
                    salesOrderInfo.SalesOrderDetailInfos = orderDetailInfos;

                    lineID += 10;


                    #endregion

                }

                #endregion

                #region 验证

                // The checks use the overloads that take no connection or transaction, since this
                // method opens none.
                if (string.IsNullOrEmpty(error) && salesOrderInfo != null && salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                {

                    //货主判断
                    IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                    if (!ownerDA.CheckTradePartnerIDUnique(salesOrderInfo.OwnerID, dataBaseID[0]))
                    { //判断在数据库中是否存在货主信息
                        // Missing owners and consignees add to error. Authorization failures go
                        // through ShowAlertMessage as before.
                        error += string.Format("货主{0}不存在!", salesOrderInfo.OwnerID);
                    }
                    else
                    {
                        //用户货主授权
                        if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, salesOrderInfo.OwnerID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                        }
                    }

                    //承运商判断
                    if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                    {
                        if (!carrierDA.CheckCarrierIDUnique(salesOrderInfo.CarrierID, dataBaseID[0]))
                        { //判断在数据库中是否存在承运商信息
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                        else
                        {
                            if (!carrierDA.CheckAuthorizationCarrierUserID(salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                            }
                        }
                    }

                    //客户查询判断
                    if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                    {
                        if (!customerDA.CheckCustomerIDUnique(salesOrderInfo.ConsigneeID, dataBaseID[0]))
                        { //判断在数据库中是否存在客户信息
                            error += string.Format("客户{0}不存在!", salesOrderInfo.ConsigneeID);
                        }
                        else
                        {
                            if (!customerDA.CheckAuthorizationCustomerIDUserID(salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                            }
                        }
                    }

                    //账务实体判断
                    if (!String.IsNullOrEmpty(salesOrderInfo.BillToID))
                    {
                        if (!billingEntityDA.CheckBillingEntityIDUnique(salesOrderInfo.BillToID, dataBaseID[0]))
                        { //判断在数据库中是否存在账务实体信息
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                        }
                        else
                        {
                            if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(salesOrderInfo.BillToID, pubParasInfo, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                            }
                        }

                    }

                    //单据号判断（同后台手动输入推荐单号 2014-1-8）
                    if (!String.IsNullOrEmpty(salesOrderInfo.OrderID))
                    {  //用户手动输入
                        if (salesOrderDA.CheckSalesOrderIDUnique(salesOrderInfo.OrderID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OrderID });
                        }
                    }
                    else
                    {  //编号由编号控制产生
                        // The next SALES_ORDER number is drawn and placed on the returned entity.
                        // This method inserts nothing.
                        salesOrderInfo.OrderID = commonMethod.GenNextNumStr("SALES_ORDER", dataBaseID[0]);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Exception text is appended to any messages already gathered, and the entity is
                // still returned.
                error += ex.Message;
            }
            if (!string.IsNullOrEmpty(error))
            {
                // When there are errors, Remark is overwritten with them behind an Error:<br />
                // prefix. When there are none, the Remark from parsing is kept.
                salesOrderInfo.Remark = "Error:<br />" + error;
            }
            return salesOrderInfo;
        }

        #endregion

        #region 天津出库单逻辑

        /// <summary>
        /// 新增销售单基本信息和销售单详细
        /// </summary>
        /// <param name="salesOrderInfo">新增销售单信息</param>
        /// <returns>若能新增返回新增成功的销售单号，否则返回null</returns>
        public string TJInsertSalesOrderInfo(SalesOrderInfo salesOrderInfo)
        {
            // This differs from InsertSalesOrderInfo in how each line finds its SKU and in filling
            // PackID and UomID. Everything shares one transaction.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string orderID = string.Empty;

            AuditDataBLL auditDataBLL = new AuditDataBLL();

            try
            {
                // This method uses the static ownerDA field, where InsertSalesOrderInfo creates a
                // local one.
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, dataBaseID[0]))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }

                //账务实体判断
                if (!String.IsNullOrEmpty(salesOrderInfo.BillToID))
                {
                    if (!billingEntityDA.CheckBillingEntityIDUnique(connection, transaction, salesOrderInfo.BillToID, dataBaseID[0]))
                    { //判断在数据库中是否存在账务实体信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                    }
                    else
                    {
                        if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(connection, transaction, salesOrderInfo.BillToID, pubParasInfo, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                        }
                    }
                }


                //单据号判断（同后台手动输入推荐单号 2014-1-8）
                if (!String.IsNullOrEmpty(salesOrderInfo.OrderID))
                {  //用户手动输入
                    if (salesOrderDA.CheckSalesOrderIDUnique(connection, transaction, salesOrderInfo.OrderID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OrderID });
                    }

                }
                else
                {  //编号由编号控制产生
                    salesOrderInfo.OrderID = commonMethod.GenNextNumStr(connection, transaction, "SALES_ORDER", dataBaseID[0]);
                }



                //插入销售单主表信息
                salesOrderInfo.CreatedDate = System.DateTime.Now;
                salesOrderInfo.UpdatedDate = System.DateTime.Now;
                if (salesOrderDA.InsertSalesOrder(connection, transaction, salesOrderInfo, dataBaseID[0]) > 0)
                {
                    auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, null, salesOrderInfo, AuditAction.Insert,
                                                                pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                    orderID = salesOrderInfo.OrderID;
                }

                // 插入销售单明细信息
                if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                {
                    // Each line is stamped with the new order ID, checked for a duplicate line
                    // number, then priced and inserted.
                    for (int i = 0; i < salesOrderInfo.SalesOrderDetailInfos.Count; i++)
                    {
                        salesOrderInfo.SalesOrderDetailInfos[i].OrderID = orderID;
                        //检查明细表销售单/行号是否已重复
                        if (salesOrderDetailDA.CheckSalesOrderDetailIDUnique(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].OrderID,
                            salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        { //判断在数据库中是否存在明细主键
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].OrderID, salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            #region 自动查询明细货品价格,数量范围控制 2014-1-10

                            // A line's OwnerID may list several owners separated by commas.
                            // Splitting the value decides which lookup finds the SKU.
                            string[] tempowner = salesOrderInfo.SalesOrderDetailInfos[i].OwnerID.Split(',');
                           
                            SkuInfo skuInfo = null;
                            // Despite its name, invOriginalQty holds the SKU's cost price. It
                            // stays 0 when no SKU is found.
                            decimal invOriginalQty = 0;

                            // With more than one owner, the SKU is found through the user's
                            // authorized owners. With a single owner, the header's OwnerID is used
                            // instead of the line's.
                            if (tempowner.Length > 1)
                            {
                                skuInfo = commonMethod.GetSkuInfoByUserOwner(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].SkuID, pubParasInfo.UserID, dataBaseID[0], pubParasInfo);
                            }
                            else
                            {
                                skuInfo = skuDA.GetSkuByID(connection, transaction, salesOrderInfo.OwnerID, salesOrderInfo.SalesOrderDetailInfos[i].SkuID, dataBaseID[0]);
                            }
                            
                            if (skuInfo != null)
                            {
                                invOriginalQty = skuInfo.CostPrice;
                            }
                            else
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].SkuID });
                            }

                            // PackID is taken from the SKU, whatever value the line carried.
                            salesOrderInfo.SalesOrderDetailInfos[i].PackID = skuInfo.PackID;

                            // A blank UomID defaults to the first unit of the SKU's pack. A UomID
                            // that is already set is kept.
                            if (String.IsNullOrEmpty(salesOrderInfo.SalesOrderDetailInfos[i].UomID))
                            {
                                PackInfo packInfo = packDA.GetPackByID(connection, transaction, skuInfo.PackID, dataBaseID[0]);
                                salesOrderInfo.SalesOrderDetailInfos[i].UomID = packInfo.PackUom1;
                            }

                            // The price is the cost price times the quantity. For example, a cost
                            // of 3 and a quantity of 7 give 21.0.
                            salesOrderInfo.SalesOrderDetailInfos[i].UnitPrice = Convert.ToDouble(invOriginalQty);
                            salesOrderInfo.SalesOrderDetailInfos[i].ExtendedPrice = Convert.ToDouble(invOriginalQty * salesOrderInfo.SalesOrderDetailInfos[i].OriginalQty);

                            #endregion

                            salesOrderInfo.SalesOrderDetailInfos[i].CreatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[i].UpdatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i], dataBaseID[0]);
                            auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[i], AuditAction.Insert,
                                                                      pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                        }
                    }
                }
                // Commit covers the header, the lines and their audit rows together.
                transaction.Commit();

            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            return orderID;


        }


        /// <summary>
        /// 提交销售订单
        /// tianjin业务需求
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string TJConvertSalesOrder2ShippingOrder(List<string> orderID)
        {

            // This collects the comma-separated IDs of the outbound orders created for one sales
            // order. It is reset before each owner loop.
            string returnMsgSub = string.Empty;

            string returnMsg = string.Empty;


            // As in ConvertSalesOrder2ShippingOrder, there is no transaction, and the catch ends
            // the whole loop on the first exception.
            try
            {
                for (int i = 0; orderID.Count > i; i++)
                {
                    // The submitted mark is written before the header is read, so an ID with no
                    // header still gets that call.
                    string databaseGroupId = dataBaseID[0];//用户可以操作的仓库中的每个库的对应库ID
                    //更新提交记录
                    salesOrderDA.UpdateSalesOrderSubmitted(orderID[i], pubParasInfo.UserID, databaseGroupId);
                    //修改主表订单的信息
                    SalesOrderInfo salesOrderInfo = salesOrderDA.GetSalesOrderByID(orderID[i], databaseGroupId, pubParasInfo);
                    if (salesOrderInfo != null)
                    {
                        //每个库的对应出库单
                        salesOrderInfo.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(orderID[i], databaseGroupId, pubParasInfo);
                        // A sales order with no lines produces nothing and adds nothing to
                        // returnMsg.
                        if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                        {


                            #region 生成出库单---添加出库明细

                            // The header fields are copied much as in the base conversion. The
                            // owner is filled in later for each outbound order, one per owner
                            // group.
                            OrdersInfo ordersInfo = new OrdersInfo();

                            ordersInfo.BAddress = salesOrderInfo.BAddress;
                            ordersInfo.BCity = salesOrderInfo.BCity;
                            ordersInfo.BCompany = salesOrderInfo.BCompany;
                            ordersInfo.BContact1 = salesOrderInfo.BContact1;
                            ordersInfo.BContact2 = salesOrderInfo.BContact2;
                            ordersInfo.BCountry = salesOrderInfo.BCountry;
                            ordersInfo.BCountryCode = salesOrderInfo.BCountryCode;
                            ordersInfo.BEmail1 = salesOrderInfo.BEmail1;
                            ordersInfo.BEmail2 = salesOrderInfo.BEmail2;
                            ordersInfo.BFax1 = salesOrderInfo.BFax1;
                            ordersInfo.BFax2 = salesOrderInfo.BFax2;
                            ordersInfo.BillToID = salesOrderInfo.BillToID;
                            ordersInfo.BPhone1 = salesOrderInfo.BPhone1;
                            ordersInfo.BPhone2 = salesOrderInfo.BPhone2;
                            ordersInfo.BState = salesOrderInfo.BState;
                            ordersInfo.BVat = salesOrderInfo.BVat;
                            ordersInfo.BZip = salesOrderInfo.BZip;

                            ordersInfo.CAddress = salesOrderInfo.CAddress;
                            ordersInfo.CarrierAddress = salesOrderInfo.CarrierAddress;
                            ordersInfo.CarrierCity = salesOrderInfo.CarrierCity;
                            ordersInfo.CarrierCountry = salesOrderInfo.CarrierCountry;
                            ordersInfo.CarrierCountryCode = salesOrderInfo.CarrierCountryCode;
                            ordersInfo.CarrierID = salesOrderInfo.CarrierID;
                            ordersInfo.CarrierName = salesOrderInfo.CarrierName;
                            ordersInfo.CarrierPhone = salesOrderInfo.CarrierPhone;
                            ordersInfo.CarrierProv = salesOrderInfo.CarrierProv;
                            ordersInfo.CarrierZip = salesOrderInfo.CarrierZip;
                            ordersInfo.CCity = salesOrderInfo.CCity;
                            ordersInfo.CCompany = salesOrderInfo.CCompany;
                            ordersInfo.CContact1 = salesOrderInfo.CContact1;
                            ordersInfo.CContact2 = salesOrderInfo.CContact2;
                            ordersInfo.CCountry = salesOrderInfo.CCountry;
                            ordersInfo.CCountryCode = salesOrderInfo.CCountryCode;
                            ordersInfo.CEmail1 = salesOrderInfo.CEmail1;
                            ordersInfo.CEmail2 = salesOrderInfo.CEmail2;
                            ordersInfo.CFax1 = salesOrderInfo.CFax1;
                            ordersInfo.CFax2 = salesOrderInfo.CFax2;
                            ordersInfo.ConsigneeID = salesOrderInfo.ConsigneeID;
                            ordersInfo.ContainerQty = salesOrderInfo.ContainerQty;
                            // The container type and payment term are fixed values here too.
                            ordersInfo.ContainerType = "DC20FT";
                            ordersInfo.CountryDestination = salesOrderInfo.CountryDestination;
                            ordersInfo.CountryOfOrigin = salesOrderInfo.CountryOfOrigin;

                            ordersInfo.CPhone1 = salesOrderInfo.CPhone1;
                            ordersInfo.CPhone2 = salesOrderInfo.CPhone2;
                            ordersInfo.CProv = salesOrderInfo.CProv;
                            ordersInfo.CreatedBy = pubParasInfo.UserID;
                            ordersInfo.CreatedDate = System.DateTime.Now;
                            ordersInfo.CVat = salesOrderInfo.CVat;
                            ordersInfo.CZip = salesOrderInfo.CZip;
                            ordersInfo.DeliveryPlace = salesOrderInfo.DeliveryPlace;
                            ordersInfo.DepartureDate = salesOrderInfo.DepartureDate;
                            ordersInfo.DischargePlace = salesOrderInfo.DischargePlace;
                            ordersInfo.Door = salesOrderInfo.Door;
                            ordersInfo.DriverName = salesOrderInfo.DriverName;
                            ordersInfo.ExternalLoadID = salesOrderInfo.ExternalLoadID;
                            ordersInfo.ExternOrderID = salesOrderInfo.ExternOrderID;
                            ordersInfo.IncoTerms = salesOrderInfo.IncoTerms;
                            ordersInfo.IsActive = salesOrderInfo.IsActive;
                            ordersInfo.LoadID = salesOrderInfo.LoadID;
                            ordersInfo.OpenQty = salesOrderInfo.OpenQty;
                            ordersInfo.OrderGroup = "";
                            ordersInfo.ShipTogether = "N";//天津原处理成Y暂无场景
                            ordersInfo.UpdateSource = "";//手动新增
                            ordersInfo.ActualShipDate = salesOrderInfo.ActualShipDate;
                            // Both delivery dates take the requested delivery date. OrderDate
                            // takes the stored SubmittedDate.
                            ordersInfo.DeliveryDate = salesOrderInfo.RequestedDeliveryDate;
                            ordersInfo.DeliveryDate2 = salesOrderInfo.DeliveryDate2;
                            ordersInfo.OrderDate = salesOrderInfo.SubmittedDate;
                            ordersInfo.RequestedShipDate = salesOrderInfo.RequestedDeliveryDate;
                            // ReferenceNum links every outbound order split from this sales order
                            // back to it.
                            ordersInfo.ReferenceNum = salesOrderInfo.OrderID;
                            //天津不做货主判断
                            // 如果出库单是多货主则没有货主ID  2014-02-27
                            ordersInfo.OwnerID ="";
                            // OwnerID is blank at this point. The grouping loop at the end sets it
                            // to each owner before that owner's insert.
                            ordersInfo.PaymentTerm = "Cash";
                            ordersInfo.Priority = salesOrderInfo.Priority;
                            ordersInfo.ProNumber = salesOrderInfo.ProNumber;
                            ordersInfo.Remark = salesOrderInfo.Remark;
                            ordersInfo.Remark2 = salesOrderInfo.Remark2;
                            ordersInfo.Route = salesOrderInfo.Route;
                            ordersInfo.Stage = salesOrderInfo.Stage;
                            ordersInfo.Status = salesOrderInfo.Status;
                            ordersInfo.Stop = salesOrderInfo.Stop;
                            ordersInfo.TrailerNumber = salesOrderInfo.TrailerNumber;
                            ordersInfo.TrailerOwner = salesOrderInfo.TrailerOwner;
                            ordersInfo.TransportationMode = salesOrderInfo.TransportationMode;
                            ordersInfo.TransportationService = salesOrderInfo.TransportationService;
                            // Type Online lets SalesOrderCancel find these outbound orders again.
                            ordersInfo.Type = "Online";
                            ordersInfo.Udf1 = salesOrderInfo.Udf1;
                            ordersInfo.Udf10 = salesOrderInfo.Udf10;
                            ordersInfo.Udf2 = salesOrderInfo.Udf2;
                            ordersInfo.Udf3 = salesOrderInfo.Udf3;
                            ordersInfo.Udf4 = salesOrderInfo.Udf4;
                            ordersInfo.Udf5 = salesOrderInfo.Udf5;
                            ordersInfo.Udf6 = salesOrderInfo.Udf6;
                            ordersInfo.Udf7 = salesOrderInfo.Udf7;
                            ordersInfo.Udf8 = salesOrderInfo.Udf8;
                            ordersInfo.Udf9 = salesOrderInfo.Udf9;
                            ordersInfo.UpdatedBy = pubParasInfo.UserID;
                            ordersInfo.UpdatedDate = System.DateTime.Now;
                            ordersInfo.WhID = salesOrderInfo.WhID;
                            ordersInfo.CoreReleaseID = "";


                            #region 明细信息

                            // This list collects the outbound lines from all sales lines and all
                            // three allocation stages. It is split by owner only at the end.
                            List<OrderDetailInfo> orderDetailInfos = new List<OrderDetailInfo>();
                            // The owner list comes from the first sales line's OwnerID, read as
                            // comma-separated. It drives both the helper's owner filter and the
                            // final grouping.
                            string ownerIDStr=salesOrderInfo.SalesOrderDetailInfos[0].OwnerID;
                            string[] ownerStr=ownerIDStr.Split(',');
                            foreach (SalesOrderDetailInfo tempSalesOrderDetailInfo in salesOrderInfo.SalesOrderDetailInfos)
                            {

                                // originalQty is the amount still to be placed. Each stage takes
                                // its share away from it.
                                decimal originalQty = tempSalesOrderDetailInfo.OriginalQty;

                                SkuInfo skuInfo = null;
                                RotationRuleInfo rotRuleInfo = null;
                                List<InventoryInfo> inventoryInfoList = null;

                                // Stage one reads the SKU under a fixed shared owner ID, written
                                // in uppercase. If the SKU is not there, inventoryInfoList stays
                                // null and stage one is skipped.
                                skuInfo = skuDA.GetSkuByID("CALDETRA", tempSalesOrderDetailInfo.SkuID, databaseGroupId);

                                if (skuInfo != null)
                                {
                                    // The rotation rule decides the order in which inventory rows
                                    // are drawn.
                                    rotRuleInfo = rotataionRuleDA.GetRotationRuleByID(skuInfo.RotationRuleID, dataBaseID[0]);
                                    string strOrderby = string.Empty;
                                    if (rotRuleInfo != null)
                                    {
                                        if (rotRuleInfo.RotationRuleDetailInfo != null && rotRuleInfo.RotationRuleDetailInfo.Count > 0)
                                        {
                                            // Each active rule detail adds "attribute direction,".
                                            // For example, two active details on LOTATTR05 ASC and
                                            // LOTATTR04 DESC give " ORDER BY LOTATTR05
                                            // ASC,LOTATTR04 DESC" once the trailing comma is
                                            // trimmed.
                                            strOrderby = " ORDER BY ";
                                            for (int j = 0; j < rotRuleInfo.RotationRuleDetailInfo.Count; j++)
                                            {
                                                // Inactive rule details are skipped, and their
                                                // attributes do not affect the order.
                                                if (rotRuleInfo.RotationRuleDetailInfo[j].IsActive.ToUpper() == "Y")
                                                {
                                                    strOrderby += rotRuleInfo.RotationRuleDetailInfo[j].LotAttributes + " " +
                                                                  rotRuleInfo.RotationRuleDetailInfo[j].Rotation + ",";
                                                }
                                            }

                                            strOrderby = strOrderby.Substring(0, strOrderby.Length - 1);
                                        }
                                        
                                    }

                                    // The inventory filter matches lot attribute 01 against the
                                    // line's Udf1, with status OK. The owner is passed as a single
                                    // quoted literal, the same quoted form the helper builds for
                                    // an owner list.
                                    LotAttributeInfo lotAttInfo = new LotAttributeInfo();
                                    lotAttInfo.LotAttr01 = tempSalesOrderDetailInfo.Udf1;
                                    lotAttInfo.OwnerID = "'Caldetra'";
                                    lotAttInfo.SkuID = tempSalesOrderDetailInfo.SkuID;
                                    lotAttInfo.Status = "OK";
                                    // Inventory rows come back sorted by the rotation clause, so
                                    // the loop below draws from them in that order.
                                    inventoryInfoList =
                                        inventoryMgtDA.GetInventoryInfoByLotAttribute(lotAttInfo, strOrderby, databaseGroupId);
                                }

                                //先取公共库货品
                                if (inventoryInfoList != null && inventoryInfoList.Count > 0)
                                {
                                    // Stage one gives at most one outbound line, holding all the
                                    // quantity drawn from the shared owner.
                                    OrderDetailInfo orderDetailInfo = new OrderDetailInfo();

                                    orderDetailInfo.ShippedQty = 0;

                                    orderDetailInfo.LineID = tempSalesOrderDetailInfo.LineID;
                                    // The order ID is left empty, so the outbound order insert can
                                    // assign it.
                                    orderDetailInfo.OrderID = "";
                                    orderDetailInfo.ActualShipDate = tempSalesOrderDetailInfo.ActualShipDate;
                                    orderDetailInfo.AdjustedQty = tempSalesOrderDetailInfo.AdjustedQty;
                                    orderDetailInfo.AltSkuID = tempSalesOrderDetailInfo.AltSkuID;
                                    orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                                    orderDetailInfo.CreatedDate = System.DateTime.Now;
                                    orderDetailInfo.ExtendedPrice = tempSalesOrderDetailInfo.ExtendedPrice;
                                    orderDetailInfo.ExternLineID = tempSalesOrderDetailInfo.ExternLineID;
                                    orderDetailInfo.ExternOrderID = tempSalesOrderDetailInfo.ExternOrderID;
                                    orderDetailInfo.IsSubstitute = tempSalesOrderDetailInfo.IsSubstitute;
                                    orderDetailInfo.OkToSubstitute = tempSalesOrderDetailInfo.OkToSubstitute;
                                    // The pack comes from the sales line when it has one, and
                                    // otherwise from the stage-one SKU.
                                    if (!String.IsNullOrEmpty(tempSalesOrderDetailInfo.PackID))
                                    {
                                        orderDetailInfo.PackID = tempSalesOrderDetailInfo.PackID;

                                    }
                                    else
                                    {
                                        orderDetailInfo.PackID = skuInfo.PackID;

                                    }

                                    // A blank UomID falls back to the first unit of the chosen
                                    // pack.
                                    if (!String.IsNullOrEmpty(tempSalesOrderDetailInfo.UomID))
                                    {
                                        orderDetailInfo.UomID = tempSalesOrderDetailInfo.UomID;
                                    }
                                    else
                                    {
                                        PackInfo packInfo = packDA.GetPackByID(orderDetailInfo.PackID, databaseGroupId);
                                        orderDetailInfo.UomID = packInfo.PackUom1;
                                    }

                                    orderDetailInfo.ProductCube = tempSalesOrderDetailInfo.ProductCube;
                                    orderDetailInfo.ProductWeight = tempSalesOrderDetailInfo.ProductWeight;
                                    orderDetailInfo.Remark = tempSalesOrderDetailInfo.Remark;
                                    orderDetailInfo.Status = tempSalesOrderDetailInfo.Status;
                                    orderDetailInfo.Tax01 = tempSalesOrderDetailInfo.Tax01;
                                    orderDetailInfo.Tax02 = tempSalesOrderDetailInfo.Tax02;
                                    // Udf1 moves into LotAttr01 and is then cleared. Unlike the
                                    // base conversion, LotAttr09 is left blank here.
                                    orderDetailInfo.LotAttr01 = tempSalesOrderDetailInfo.Udf1;

                                    orderDetailInfo.Udf1 = "";//转出库单的批属性需修改
                                    orderDetailInfo.Udf10 = tempSalesOrderDetailInfo.Udf10;
                                    orderDetailInfo.Udf2 = tempSalesOrderDetailInfo.Udf2;
                                    orderDetailInfo.Udf3 = tempSalesOrderDetailInfo.Udf3;
                                    orderDetailInfo.Udf4 = tempSalesOrderDetailInfo.Udf4;
                                    orderDetailInfo.Udf5 = tempSalesOrderDetailInfo.Udf5;
                                    orderDetailInfo.Udf6 = tempSalesOrderDetailInfo.Udf6;
                                    orderDetailInfo.Udf7 = tempSalesOrderDetailInfo.Udf7;
                                    orderDetailInfo.Udf8 = tempSalesOrderDetailInfo.Udf8;
                                    orderDetailInfo.Udf9 = tempSalesOrderDetailInfo.Udf9;
                                    orderDetailInfo.UnitPrice = tempSalesOrderDetailInfo.UnitPrice;
                                    orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                    orderDetailInfo.UpdatedDate = System.DateTime.Now;
                                    orderDetailInfo.WhID = tempSalesOrderDetailInfo.WhID;
                                    orderDetailInfo.EffectiveDate = System.DateTime.Now;
                                    orderDetailInfo.PickCode = "";
                                    orderDetailInfo.CartonGroup = "";
                                    orderDetailInfo.LpnID = "";
                                    orderDetailInfo.UpdateSource = "";
                                    orderDetailInfo.QcRequired = "";
                                    orderDetailInfo.QcAutoAdjust = "";
                                    orderDetailInfo.ShipGroup01 = "";
                                    orderDetailInfo.ShipGroup02 = "";
                                    orderDetailInfo.ShipGroup03 = "";
                                    orderDetailInfo.Lot = "";
                                    orderDetailInfo.LotAttr02 = "";
                                    orderDetailInfo.LotAttr03 = "";
                                    orderDetailInfo.LotAttr06 = "";
                                    orderDetailInfo.LotAttr07 = "";
                                    orderDetailInfo.LotAttr08 = "";
                                    orderDetailInfo.LotAttr09 = "";
                                    orderDetailInfo.LotAttr10 = "";
                                    orderDetailInfo.WpReleased = "";
                                    // The preallocate, allocate and rotation rules come from the
                                    // SKU, so the outbound order allocates under that SKU's rules.
                                    orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                                    orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                                    orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                                    orderDetailInfo.SkuDescr = skuInfo.Descr;


                                    // UnitPrice is replaced with the SKU's sale price.
                                    orderDetailInfo.UnitPrice = Convert.ToDouble(skuInfo.SalePrice);
                                    orderDetailInfo.ExtendedPrice = Convert.ToDouble(skuInfo.SalePrice * orderDetailInfo.OriginalQty);
                                    decimal qty = 0;
                                    // This is a greedy draw in rotation order. For example, with
                                    // 10 needed and rows that have 4 and 8 available, the first
                                    // row gives 4 (6 still needed) and the second gives 6, so qty
                                    // is 10, originalQty is 0 and the loop stops.
                                    foreach (InventoryInfo invInfo in inventoryInfoList)
                                    {


                                        // The owner and SKU are overwritten by every row visited,
                                        // so the line ends up carrying the last visited row's
                                        // values.
                                        orderDetailInfo.OwnerID = invInfo.OwnerID;
                                        orderDetailInfo.SkuID = invInfo.SkuID;

                                        if (invInfo.Qty > 0)
                                        {

                                            // Available stock is the on-hand quantity minus
                                            // allocated, picked, archived, expected,
                                            // pick-in-process and pending move-in. For example, 20
                                            // − 5 − 3 − 0 − 2 − 0 − 1 = 9.
                                            decimal availableQty = invInfo.Qty - invInfo.AllocatedQty -
                                                                   invInfo.PickedQty -
                                                                   invInfo.ArchiveQty - invInfo.ExpectedQty -
                                                                   invInfo.PickinprocessQty -
                                                                   invInfo.PendingMoveIn;

                                            // Rows whose available stock is zero or less add
                                            // nothing.
                                            if (availableQty > 0)
                                            {
                                                if (availableQty >= originalQty)
                                                {
                                                    qty = qty + originalQty;
                                                    originalQty = 0;
                                                }
                                                else
                                                {

                                                    if (availableQty > 0)
                                                    {
                                                        originalQty = originalQty - availableQty;
                                                        qty = qty + availableQty;
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }
                                        }

                                        // The loop stops as soon as the need is met. Otherwise it
                                        // moves on to the next row.
                                        if (originalQty == 0)
                                        {
                                            break;
                                        }

                                    }

                                    // The line is kept only when something was drawn. Its original
                                    // and open quantities are both the amount drawn.
                                    if (qty > 0)
                                    {
                                        orderDetailInfo.OriginalQty = qty;
                                        orderDetailInfo.OpenQty = qty;
                                        orderDetailInfos.Add(orderDetailInfo);
                                    }

                                }

                                //不够的取货主库存
                                if (originalQty > 0)
                                {
                                    // Stage two draws the remainder from the owners in the sales
                                    // line's owner list, with the shared owner removed. skuInfo
                                    // may be loaded by the helper through ref, and originalQty
                                    // comes back reduced by what the helper drew.
                                    List<OrderDetailInfo> ownerOrderDetailInfos = GetInvConvertOrderDetailInfoBySkuIDOwnerID(ref  skuInfo, tempSalesOrderDetailInfo, ownerIDStr, databaseGroupId, ref originalQty);
                                    // The helper gives at most one line per owner. Each line
                                    // carries the quantity drawn from that owner.
                                    if (ownerOrderDetailInfos != null && ownerOrderDetailInfos.Count > 0)
                                    {
                                        foreach (OrderDetailInfo tOrderDetailInfo in ownerOrderDetailInfos)
                                        {
                                            orderDetailInfos.Add(tOrderDetailInfo);
                                        }  
                                    }
                                }

                                //不够的取入库单货品库存，不足部分取公共库货品库存
                                if (originalQty > 0)
                                {
                                    // Stage three asks the receipt detail lookup for an owner ID
                                    // for this SKU. An empty answer sends the flow to the
                                    // fixed-owner fallback below.
                                    string ownerID = receiptDetailDA.GetReceiptDetailInfoBySkuIDDescCreatedDate(
                                        tempSalesOrderDetailInfo.OwnerID, tempSalesOrderDetailInfo.SkuID, databaseGroupId,
                                        pubParasInfo);
                                    if (!String.IsNullOrEmpty(ownerID))
                                    {
                                        // If a line for that owner and SKU already exists, the
                                        // remainder is added to its OriginalQty. Otherwise a new
                                        // line is created for the whole remainder.
                                        bool flag = false;
                                        if (orderDetailInfos.Count > 0)
                                        {
                                            foreach (OrderDetailInfo orderDetailInfo in orderDetailInfos)
                                            {
                                                // The match is case-sensitive on the owner ID and
                                                // the SKU ID.
                                                if (orderDetailInfo.OwnerID == ownerID &&
                                                    tempSalesOrderDetailInfo.SkuID == orderDetailInfo.SkuID)
                                                {
                                                    // Only OriginalQty grows. The merged line's OpenQty
                                                    // keeps its earlier value.
                                                    orderDetailInfo.OriginalQty = orderDetailInfo.OriginalQty + originalQty;
                                                    flag = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // The new line carries the remainder as both its original
                                        // and open quantity.
                                        if (!flag)
                                        {
                                            OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                                            orderDetailInfo.OwnerID = ownerID;
                                            orderDetailInfo.SkuID = tempSalesOrderDetailInfo.SkuID;
                                            orderDetailInfo.OriginalQty = originalQty;
                                            orderDetailInfo.ShippedQty = 0;

                                            orderDetailInfo.LineID = tempSalesOrderDetailInfo.LineID;
                                            orderDetailInfo.OrderID = "";
                                            orderDetailInfo.ActualShipDate = tempSalesOrderDetailInfo.ActualShipDate;
                                            orderDetailInfo.AdjustedQty = tempSalesOrderDetailInfo.AdjustedQty;
                                            orderDetailInfo.AltSkuID = tempSalesOrderDetailInfo.AltSkuID;
                                            orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                                            orderDetailInfo.CreatedDate = System.DateTime.Now;
                                            orderDetailInfo.ExtendedPrice = tempSalesOrderDetailInfo.ExtendedPrice;
                                            orderDetailInfo.ExternLineID = tempSalesOrderDetailInfo.ExternLineID;
                                            orderDetailInfo.ExternOrderID = tempSalesOrderDetailInfo.ExternOrderID;
                                            orderDetailInfo.IsSubstitute = tempSalesOrderDetailInfo.IsSubstitute;
                                            orderDetailInfo.OkToSubstitute = tempSalesOrderDetailInfo.OkToSubstitute;
                                            orderDetailInfo.OpenQty = originalQty;
                                            if (!String.IsNullOrEmpty(tempSalesOrderDetailInfo.PackID))
                                            {
                                                orderDetailInfo.PackID = tempSalesOrderDetailInfo.PackID;

                                            }
                                            else
                                            {
                                                orderDetailInfo.PackID = skuInfo.PackID;

                                            }

                                            if (!String.IsNullOrEmpty(tempSalesOrderDetailInfo.UomID))
                                            {
                                                orderDetailInfo.UomID = tempSalesOrderDetailInfo.UomID;
                                            }
                                            else
                                            {
                                                PackInfo packInfo = packDA.GetPackByID(orderDetailInfo.PackID, databaseGroupId);
                                                orderDetailInfo.UomID = packInfo.PackUom1;
                                            }

                                            orderDetailInfo.ProductCube = tempSalesOrderDetailInfo.ProductCube;
                                            orderDetailInfo.ProductWeight = tempSalesOrderDetailInfo.ProductWeight;
                                            orderDetailInfo.Remark = tempSalesOrderDetailInfo.Remark;
                                            orderDetailInfo.Status = tempSalesOrderDetailInfo.Status;
                                            orderDetailInfo.Tax01 = tempSalesOrderDetailInfo.Tax01;
                                            orderDetailInfo.Tax02 = tempSalesOrderDetailInfo.Tax02;
                                            orderDetailInfo.LotAttr01 = tempSalesOrderDetailInfo.Udf1;

                                            orderDetailInfo.Udf1 = "";//转出库单的批属性需修改
                                            orderDetailInfo.Udf10 = tempSalesOrderDetailInfo.Udf10;
                                            orderDetailInfo.Udf2 = tempSalesOrderDetailInfo.Udf2;
                                            orderDetailInfo.Udf3 = tempSalesOrderDetailInfo.Udf3;
                                            orderDetailInfo.Udf4 = tempSalesOrderDetailInfo.Udf4;
                                            orderDetailInfo.Udf5 = tempSalesOrderDetailInfo.Udf5;
                                            orderDetailInfo.Udf6 = tempSalesOrderDetailInfo.Udf6;
                                            orderDetailInfo.Udf7 = tempSalesOrderDetailInfo.Udf7;
                                            orderDetailInfo.Udf8 = tempSalesOrderDetailInfo.Udf8;
                                            orderDetailInfo.Udf9 = tempSalesOrderDetailInfo.Udf9;
                                            orderDetailInfo.UnitPrice = tempSalesOrderDetailInfo.UnitPrice;
                                            orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                            orderDetailInfo.UpdatedDate = System.DateTime.Now;
                                            orderDetailInfo.WhID = tempSalesOrderDetailInfo.WhID;
                                            orderDetailInfo.EffectiveDate = System.DateTime.Now;
                                            orderDetailInfo.PickCode = "";
                                            orderDetailInfo.CartonGroup = "";
                                            orderDetailInfo.LpnID = "";
                                            orderDetailInfo.UpdateSource = "";
                                            orderDetailInfo.QcRequired = "";
                                            orderDetailInfo.QcAutoAdjust = "";
                                            orderDetailInfo.ShipGroup01 = "";
                                            orderDetailInfo.ShipGroup02 = "";
                                            orderDetailInfo.ShipGroup03 = "";
                                            orderDetailInfo.Lot = "";
                                            orderDetailInfo.LotAttr02 = "";
                                            orderDetailInfo.LotAttr03 = "";
                                            orderDetailInfo.LotAttr06 = "";
                                            orderDetailInfo.LotAttr07 = "";
                                            orderDetailInfo.LotAttr08 = "";
                                            orderDetailInfo.LotAttr09 = "";
                                            orderDetailInfo.LotAttr10 = "";
                                            orderDetailInfo.WpReleased = "";
                                            orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                                            orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                                            orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                                            orderDetailInfo.SkuDescr = skuInfo.Descr;


                                            // The price is the SKU's sale price times the
                                            // remainder. For example, a sale price of 8 and a
                                            // remainder of 3 give 24.
                                            orderDetailInfo.UnitPrice = Convert.ToDouble(skuInfo.SalePrice);
                                            orderDetailInfo.ExtendedPrice = Convert.ToDouble(skuInfo.SalePrice *
                                                                                             orderDetailInfo.OriginalQty);
                                            orderDetailInfos.Add(orderDetailInfo);
                                           
                                        }

                                    }
                                    else
                                    {
                                        //入库单没有设置sku所属货主的情况 
                                        string ownerID2 = "Belravo";
                                        // With no receipt owner, the SKU is looked up under a
                                        // first fixed owner ID and then a second. The first one
                                        // found supplies the owner and rule IDs of a new line for
                                        // the whole remainder. If neither has the SKU, the
                                        // remainder gets no line.
                                        SkuInfo temp = skuDA.GetSkuByID("Belravo", tempSalesOrderDetailInfo.SkuID, databaseGroupId);
                                        if (temp == null)
                                        {
                                            temp = skuDA.GetSkuByID("Caldetra", tempSalesOrderDetailInfo.SkuID, databaseGroupId);
                                            ownerID2 = "Caldetra";
                                        }
                                        if (temp != null)
                                        {
                                            OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                                            orderDetailInfo.OwnerID = ownerID2;
                                            orderDetailInfo.SkuID = tempSalesOrderDetailInfo.SkuID;
                                            orderDetailInfo.OriginalQty = originalQty;
                                            orderDetailInfo.ShippedQty = 0;

                                            orderDetailInfo.LineID = tempSalesOrderDetailInfo.LineID;
                                            orderDetailInfo.OrderID = "";
                                            orderDetailInfo.ActualShipDate = tempSalesOrderDetailInfo.ActualShipDate;
                                            orderDetailInfo.AdjustedQty = tempSalesOrderDetailInfo.AdjustedQty;
                                            orderDetailInfo.AltSkuID = tempSalesOrderDetailInfo.AltSkuID;
                                            orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                                            orderDetailInfo.CreatedDate = System.DateTime.Now;
                                            orderDetailInfo.ExtendedPrice = tempSalesOrderDetailInfo.ExtendedPrice;
                                            orderDetailInfo.ExternLineID = tempSalesOrderDetailInfo.ExternLineID;
                                            orderDetailInfo.ExternOrderID = tempSalesOrderDetailInfo.ExternOrderID;
                                            orderDetailInfo.IsSubstitute = tempSalesOrderDetailInfo.IsSubstitute;
                                            orderDetailInfo.OkToSubstitute = tempSalesOrderDetailInfo.OkToSubstitute;
                                            orderDetailInfo.OpenQty = originalQty;
                                            if (!String.IsNullOrEmpty(tempSalesOrderDetailInfo.PackID))
                                            {
                                                orderDetailInfo.PackID = tempSalesOrderDetailInfo.PackID;

                                            }
                                            else
                                            {
                                                orderDetailInfo.PackID = skuInfo.PackID;

                                            }

                                            if (!String.IsNullOrEmpty(tempSalesOrderDetailInfo.UomID))
                                            {
                                                orderDetailInfo.UomID = tempSalesOrderDetailInfo.UomID;
                                            }
                                            else
                                            {
                                                PackInfo packInfo = packDA.GetPackByID(orderDetailInfo.PackID, databaseGroupId);
                                                orderDetailInfo.UomID = packInfo.PackUom1;
                                            }

                                            orderDetailInfo.ProductCube = tempSalesOrderDetailInfo.ProductCube;
                                            orderDetailInfo.ProductWeight = tempSalesOrderDetailInfo.ProductWeight;
                                            orderDetailInfo.Remark = tempSalesOrderDetailInfo.Remark;
                                            orderDetailInfo.Status = tempSalesOrderDetailInfo.Status;
                                            orderDetailInfo.Tax01 = tempSalesOrderDetailInfo.Tax01;
                                            orderDetailInfo.Tax02 = tempSalesOrderDetailInfo.Tax02;
                                            orderDetailInfo.LotAttr01 = tempSalesOrderDetailInfo.Udf1;

                                            orderDetailInfo.Udf1 = "";//转出库单的批属性需修改
                                            orderDetailInfo.Udf10 = tempSalesOrderDetailInfo.Udf10;
                                            orderDetailInfo.Udf2 = tempSalesOrderDetailInfo.Udf2;
                                            orderDetailInfo.Udf3 = tempSalesOrderDetailInfo.Udf3;
                                            orderDetailInfo.Udf4 = tempSalesOrderDetailInfo.Udf4;
                                            orderDetailInfo.Udf5 = tempSalesOrderDetailInfo.Udf5;
                                            orderDetailInfo.Udf6 = tempSalesOrderDetailInfo.Udf6;
                                            orderDetailInfo.Udf7 = tempSalesOrderDetailInfo.Udf7;
                                            orderDetailInfo.Udf8 = tempSalesOrderDetailInfo.Udf8;
                                            orderDetailInfo.Udf9 = tempSalesOrderDetailInfo.Udf9;
                                            orderDetailInfo.UnitPrice = tempSalesOrderDetailInfo.UnitPrice;
                                            orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                            orderDetailInfo.UpdatedDate = System.DateTime.Now;
                                            orderDetailInfo.WhID = tempSalesOrderDetailInfo.WhID;
                                            orderDetailInfo.EffectiveDate = System.DateTime.Now;
                                            orderDetailInfo.PickCode = "";
                                            orderDetailInfo.CartonGroup = "";
                                            orderDetailInfo.LpnID = "";
                                            orderDetailInfo.UpdateSource = "";
                                            orderDetailInfo.QcRequired = "";
                                            orderDetailInfo.QcAutoAdjust = "";
                                            orderDetailInfo.ShipGroup01 = "";
                                            orderDetailInfo.ShipGroup02 = "";
                                            orderDetailInfo.ShipGroup03 = "";
                                            orderDetailInfo.Lot = "";
                                            orderDetailInfo.LotAttr02 = "";
                                            orderDetailInfo.LotAttr03 = "";
                                            orderDetailInfo.LotAttr06 = "";
                                            orderDetailInfo.LotAttr07 = "";
                                            orderDetailInfo.LotAttr08 = "";
                                            orderDetailInfo.LotAttr09 = "";
                                            orderDetailInfo.LotAttr10 = "";
                                            orderDetailInfo.WpReleased = "";
                                            // The rules and prices here come from the fallback SKU
                                            // found under the fixed owner, not from the stage-one
                                            // SKU.
                                            orderDetailInfo.PreallocateRuleID = temp.PreallocateRuleID;
                                            orderDetailInfo.AllocateRuleID = temp.AllocateRuleID;
                                            orderDetailInfo.SkuRotation = temp.RotationRuleID;
                                            orderDetailInfo.SkuDescr = temp.Descr;


                                            orderDetailInfo.UnitPrice = Convert.ToDouble(temp.SalePrice);
                                            orderDetailInfo.ExtendedPrice = Convert.ToDouble(temp.SalePrice *
                                                                                             orderDetailInfo.OriginalQty);
                                            orderDetailInfos.Add(orderDetailInfo);

                                        }
                                    }
                                }
                                

                            }

                            // If no line was produced at any stage, the exception below ends the
                            // whole conversion loop.
                            if (orderDetailInfos.Count > 0)
                            {
                                OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                                // The collector is cleared before the owner loop, so it only holds
                                // IDs for this sales order.
                                returnMsgSub = string.Empty;
                                // One outbound order is made for each owner in the list that has
                                // lines, matched case-insensitively. Lines whose owner is not in
                                // the list go into no order.
                                for (int m = 0; ownerStr.Length > m;m++)
                                {
                                    List<OrderDetailInfo> OrdersTemp = new List<OrderDetailInfo>();
                               
                                    foreach (OrderDetailInfo temp in orderDetailInfos)
                                    {
                                        if (ownerStr[m].ToUpper() == temp.OwnerID.ToUpper())
                                        {
                                            OrdersTemp.Add(temp);
                                        }
                                   
                                    }
                                    if (OrdersTemp.Count > 0)
                                    {
                                        // The same header object is reused for each owner group.
                                        // Its OwnerID and lines are replaced before every insert.
                                        ordersInfo.OwnerID = ownerStr[m];
                                        //复制出库单判断，复制置为"Y"
                                        ordersInfo.IsCopy = "N";
                                        ordersInfo.OrderDetailInfos = OrdersTemp;
                                        string insertedOrderID = ordersBLL.InsertOrders(ordersInfo);
                                        if (!string.IsNullOrEmpty(insertedOrderID))
                                        {
                                            // The IDs are joined with trailing commas. For
                                            // example, two inserts give "O1,O2," and then
                                            // "O1,O2,提交成功" is added to returnMsg.
                                            returnMsgSub += insertedOrderID + ",";
                                        }
                                        // OrderID is cleared to empty before the next owner group
                                        // is inserted.
                                        ordersInfo.OrderID = "";
                                    }
                                   
                                }
                               
                                // The sales order and its lines become Scheduled if at least one
                                // outbound order was created.
                                if (!string.IsNullOrEmpty(returnMsgSub))
                                {
                                    returnMsg += returnMsgSub + "提交成功";
                                    //更新销售订单
                                    salesOrderDA.UpdateSalesOrderStatus(salesOrderInfo.OrderID, OrderStatus.Scheduled, pubParasInfo.UserID, databaseGroupId);
                                    //更新明细
                                    if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                                    {
                                        for (int j = 0; j < salesOrderInfo.SalesOrderDetailInfos.Count; j++)
                                        {
                                            salesOrderDetailDA.UpdateSalesOrderDetailStatusAndQty(salesOrderInfo.SalesOrderDetailInfos[j].OrderID, salesOrderInfo.SalesOrderDetailInfos[j].LineID.ToString(), OrderStatus.Scheduled, 0, pubParasInfo.UserID, databaseGroupId);

                                        }
                                    }

                                }
                            }
                            else
                            {
                                // This exception is caught by the outer catch, so the sales orders
                                // after this one are not converted.
                                throw new Exception("请确认提交的货品的库存数量是否充足!");                               
                            }

                            #endregion

                            #endregion
                        }
                    }

                }


            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            return returnMsg;
        }

        /// <summary>
        /// 手持维护销售订单,用于修改
        /// tianjin业务需求
        /// </summary>
        /// <param name="salesOrderInfo">销售订单</param>
        /// <returns></returns>
        public string TJUpdateOnLineSO(SalesOrderInfo salesOrderInfo)
        {

            // This TJ variant replaces the header and its lines, but without the header audit and
            // line before-images that UpdateOnLineSO writes.
            string orderID = string.Empty;
            string databaseGroupId = dataBaseID[0];//注：这里datagrouid都是一个但是用库ID中的一个。如果有多个库存仓库则需要循环
            //修改日志记录
            AuditDataBLL auditDataBLL = new AuditDataBLL();


            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {

                //货主判断
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                string[] ownerIDArr = salesOrderInfo.OwnerID.Split(',');
                // The owner checks receive the whole OwnerID string, which in the TJ flow can be a
                // comma-separated list.
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, databaseGroupId))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }
                // UpdatedBy is taken from the incoming CreatedBy. No stored header is read, so no
                // header audit row is written.
                salesOrderInfo.UpdatedBy = salesOrderInfo.CreatedBy;
                salesOrderInfo.UpdatedDate = System.DateTime.Now;

                //更新同一订单其他库存记录主表信息
                if (salesOrderDA.UpdateSalesOrder(connection, transaction, salesOrderInfo, databaseGroupId) > 0)
                {

                    orderID = salesOrderInfo.OrderID;

                    #region 明细销售单

                    // A non-empty line list replaces the existing lines. An empty list deletes
                    // them, as the else branch shows.
                    if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                    {
                        //删除销售单详细 2014-1-25
                        salesOrderDetailDA.DeleteSalesOrderDetail(connection, transaction, new List<string>() { orderID }, dataBaseID[0]);

                        //重新新增销售单详细
                        for (int j = 0; j < salesOrderInfo.SalesOrderDetailInfos.Count; j++)
                        {
                           
                            // The line's owners are tried in order, and the first one under which
                            // the SKU exists wins.
                            string[] tempowner = salesOrderInfo.SalesOrderDetailInfos[j].OwnerID.Split(',');
                            SkuInfo skuTemp = null;
                            string skuUnitPrice = string.Empty;
                            // Despite its name, errFlag is true when a SKU was found.
                            bool errFlag = false;
                            if (tempowner.Length > 0)
                            {

                                for (int i = 0; tempowner.Length > i; i++)
                                {
                                    // Each lookup goes through the open transaction, under one
                                    // candidate owner at a time.
                                    skuTemp = skuDA.GetSkuByID(connection, transaction, tempowner[i], salesOrderInfo.SalesOrderDetailInfos[j].SkuID, dataBaseID[0]);
                                    if (skuTemp != null && !String.IsNullOrEmpty(skuTemp.SkuID))
                                    {
                                        errFlag = true;
                                        skuUnitPrice = skuTemp.CostPrice.ToString();
                                        break;
                                    }
                                }

                            }
                            // If no listed owner has the SKU, F7100_001 is reported with the SKU
                            // ID.
                            if(!errFlag)
                            {
                               PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[j].SkuID });
                            }

                            // PackID is taken from the SKU that was found, and a blank UomID falls
                            // back to that pack's first unit.
                            salesOrderInfo.SalesOrderDetailInfos[j].PackID = skuTemp.PackID;

                            if (String.IsNullOrEmpty(salesOrderInfo.SalesOrderDetailInfos[j].UomID))
                            {

                                PackInfo packInfo = packDA.GetPackByID(connection, transaction, skuTemp.PackID, dataBaseID[0]);
                                salesOrderInfo.SalesOrderDetailInfos[j].UomID = packInfo.PackUom1;
                            }
                            
                            // The cost price goes through its text form and back. For example, a
                            // cost of 3.2 with a quantity of 5 gives a unit price of 3.2 and an
                            // extended price of 16.
                            salesOrderInfo.SalesOrderDetailInfos[j].UnitPrice = Convert.ToDouble(skuUnitPrice);
                            salesOrderInfo.SalesOrderDetailInfos[j].ExtendedPrice = Convert.ToDouble(decimal.Parse(skuUnitPrice) * salesOrderInfo.SalesOrderDetailInfos[j].OriginalQty);

                            salesOrderInfo.SalesOrderDetailInfos[j].OrderID = orderID;
                            // Line numbers are reassigned as 10, 20, 30 and so on by position in
                            // the list.
                            salesOrderInfo.SalesOrderDetailInfos[j].LineID = (j + 1) * 10;
                            salesOrderInfo.SalesOrderDetailInfos[j].CreatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[j].CreatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[j].UpdatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[j].UpdatedDate = System.DateTime.Now;

                            salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[j], databaseGroupId);

                            // Only the inserted lines are audited. The lines deleted above get no
                            // audit rows on this path.
                            auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[j], AuditAction.Insert,
                                                                      pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                        }

                       
                    }
                    else
                    {
                        // With no incoming lines, the order's existing lines are deleted, unlike
                        // UpdateOnLineSO, which keeps them.
                        salesOrderDetailDA.DeleteSalesOrderDetail(connection, transaction, new List<string>() { salesOrderInfo.OrderID }, dataBaseID[0]);//前台修改时存在模块中无订单详细信息则删除已有主单对应对应明细 2014-2-15
                    }

                    #endregion

                }
                // The header update and the line changes commit together.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            return orderID;
        }

        #endregion

        #region 泰山出库单逻辑

        /// <summary>
        /// 新增销售单基本信息和销售单详细
        /// </summary>
        /// <param name="salesOrderInfo">新增销售单信息</param>
        /// <returns>若能新增返回新增成功的销售单号，否则返回null</returns>
        public string TTInsertSalesOrderInfo(SalesOrderInfo salesOrderInfo)
        {
            // This TT insert follows InsertSalesOrderInfo step for step. Lines are priced from the
            // SKU cost under each line's own owner.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            string orderID = string.Empty;

            AuditDataBLL auditDataBLL = new AuditDataBLL();

            try
            {
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, dataBaseID[0]))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }

                //账务实体判断
                if (!String.IsNullOrEmpty(salesOrderInfo.BillToID))
                {
                    if (!billingEntityDA.CheckBillingEntityIDUnique(connection, transaction, salesOrderInfo.BillToID, dataBaseID[0]))
                    { //判断在数据库中是否存在账务实体信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                    }
                    else
                    {
                        if (!billingEntityDA.CheckAuthorizationBillingEntityUserID(connection, transaction, salesOrderInfo.BillToID, pubParasInfo, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2150_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.BillToID });
                        }
                    }
                }


                //单据号判断（同后台手动输入推荐单号 2014-1-8）
                if (!String.IsNullOrEmpty(salesOrderInfo.OrderID))
                {  //用户手动输入
                    // A user-given ID is rejected when the check returns true. An empty ID is
                    // replaced with the next SALES_ORDER number.
                    if (salesOrderDA.CheckSalesOrderIDUnique(connection, transaction, salesOrderInfo.OrderID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OrderID });
                    }

                }
                else
                {  //编号由编号控制产生
                    salesOrderInfo.OrderID = commonMethod.GenNextNumStr(connection, transaction, "SALES_ORDER", dataBaseID[0]);
                }



                //插入销售单主表信息
                salesOrderInfo.CreatedDate = System.DateTime.Now;
                salesOrderInfo.UpdatedDate = System.DateTime.Now;
                // The header insert decides whether orderID is set. That value is then stamped on
                // every line and returned.
                if (salesOrderDA.InsertSalesOrder(connection, transaction, salesOrderInfo, dataBaseID[0]) > 0)
                {
                    auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, null, salesOrderInfo, AuditAction.Insert,
                                                                pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                    orderID = salesOrderInfo.OrderID;
                }

                // 插入销售单明细信息
                if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                {
                    for (int i = 0; i < salesOrderInfo.SalesOrderDetailInfos.Count; i++)
                    {
                        salesOrderInfo.SalesOrderDetailInfos[i].OrderID = orderID;
                        //检查明细表销售单/行号是否已重复
                        if (salesOrderDetailDA.CheckSalesOrderDetailIDUnique(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].OrderID,
                            salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        { //判断在数据库中是否存在明细主键
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_006", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].OrderID, salesOrderInfo.SalesOrderDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            #region 自动查询明细货品价格,数量范围控制 2014-1-10

                            // The SKU lookup uses the line's owner. The price lines below read
                            // skuInfo directly.
                            SkuInfo skuInfo = skuDA.GetSkuByID(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i].OwnerID, salesOrderInfo.SalesOrderDetailInfos[i].SkuID, dataBaseID[0]);
                            if (skuInfo == null || String.IsNullOrEmpty(skuInfo.SkuID))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[i].SkuID });
                            }

                            // The cost price times the quantity gives ExtendedPrice. For example,
                            // 1.25 × 8 = 10.
                            salesOrderInfo.SalesOrderDetailInfos[i].UnitPrice = Convert.ToDouble(skuInfo.CostPrice);
                            salesOrderInfo.SalesOrderDetailInfos[i].ExtendedPrice = Convert.ToDouble(skuInfo.CostPrice * salesOrderInfo.SalesOrderDetailInfos[i].OriginalQty);

                            #endregion

                            salesOrderInfo.SalesOrderDetailInfos[i].CreatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[i].UpdatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[i], dataBaseID[0]);
                            auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[i], AuditAction.Insert,
                                                                      pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                        }
                    }
                }
                // Commit covers the header, the lines and their audit rows.
                transaction.Commit();

            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            return orderID;


        }

        /// <summary>
        /// 提交销售订单
        /// 泰山业务
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string TTConvertSalesOrder2ShippingOrder(List<string> orderID)
        {

            // This TT conversion builds one outbound order per sales order. It maps the line's
            // user-defined fields onto lot fields and reprices from the SKU sale price.
            string returnMsgSub = string.Empty;

            string returnMsg = string.Empty;


            try
            {
                // There is no transaction. An exception on any order ends the loop, and earlier
                // conversions stay in place.
                for (int i = 0; orderID.Count > i; i++)
                {
                    // The submitted mark is written first, then the header is read, so the mark is
                    // written even for an ID with no header.
                    string databaseGroupId = dataBaseID[0];//用户可以操作的仓库中的每个库的对应库ID
                    //更新提交记录
                    salesOrderDA.UpdateSalesOrderSubmitted(orderID[i], pubParasInfo.UserID, databaseGroupId);
                    //修改主表订单的信息
                    SalesOrderInfo salesOrderInfo = salesOrderDA.GetSalesOrderByID(orderID[i], databaseGroupId, pubParasInfo);
                    if (salesOrderInfo != null)
                    {
                        //每个库的对应出库单
                        salesOrderInfo.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(orderID[i], databaseGroupId, pubParasInfo);

                        #region 生成出库单---添加出库明细

                        // The outbound header is copied from the sales header with the same fixed
                        // values as the base conversion. It also sets IsDeclartion to N.
                        OrdersInfo ordersInfo = new OrdersInfo();

                        ordersInfo.BAddress = salesOrderInfo.BAddress;
                        ordersInfo.BCity = salesOrderInfo.BCity;
                        ordersInfo.BCompany = salesOrderInfo.BCompany;
                        ordersInfo.BContact1 = salesOrderInfo.BContact1;
                        ordersInfo.BContact2 = salesOrderInfo.BContact2;
                        ordersInfo.BCountry = salesOrderInfo.BCountry;
                        ordersInfo.BCountryCode = salesOrderInfo.BCountryCode;
                        ordersInfo.BEmail1 = salesOrderInfo.BEmail1;
                        ordersInfo.BEmail2 = salesOrderInfo.BEmail2;
                        ordersInfo.BFax1 = salesOrderInfo.BFax1;
                        ordersInfo.BFax2 = salesOrderInfo.BFax2;
                        ordersInfo.BillToID = salesOrderInfo.BillToID;
                        ordersInfo.BPhone1 = salesOrderInfo.BPhone1;
                        ordersInfo.BPhone2 = salesOrderInfo.BPhone2;
                        ordersInfo.BState = salesOrderInfo.BState;
                        ordersInfo.BVat = salesOrderInfo.BVat;
                        ordersInfo.BZip = salesOrderInfo.BZip;

                        ordersInfo.CAddress = salesOrderInfo.CAddress;
                        ordersInfo.CarrierAddress = salesOrderInfo.CarrierAddress;
                        ordersInfo.CarrierCity = salesOrderInfo.CarrierCity;
                        ordersInfo.CarrierCountry = salesOrderInfo.CarrierCountry;
                        ordersInfo.CarrierCountryCode = salesOrderInfo.CarrierCountryCode;
                        ordersInfo.CarrierID = salesOrderInfo.CarrierID;
                        ordersInfo.CarrierName = salesOrderInfo.CarrierName;
                        ordersInfo.CarrierPhone = salesOrderInfo.CarrierPhone;
                        ordersInfo.CarrierProv = salesOrderInfo.CarrierProv;
                        ordersInfo.CarrierZip = salesOrderInfo.CarrierZip;
                        ordersInfo.CCity = salesOrderInfo.CCity;
                        ordersInfo.CCompany = salesOrderInfo.CCompany;
                        ordersInfo.CContact1 = salesOrderInfo.CContact1;
                        ordersInfo.CContact2 = salesOrderInfo.CContact2;
                        ordersInfo.CCountry = salesOrderInfo.CCountry;
                        ordersInfo.CCountryCode = salesOrderInfo.CCountryCode;
                        ordersInfo.CEmail1 = salesOrderInfo.CEmail1;
                        ordersInfo.CEmail2 = salesOrderInfo.CEmail2;
                        ordersInfo.CFax1 = salesOrderInfo.CFax1;
                        ordersInfo.CFax2 = salesOrderInfo.CFax2;
                        ordersInfo.ConsigneeID = salesOrderInfo.ConsigneeID;
                        ordersInfo.ContainerQty = salesOrderInfo.ContainerQty;
                        ordersInfo.ContainerType = "DC20FT";
                        ordersInfo.CountryDestination = salesOrderInfo.CountryDestination;
                        ordersInfo.CountryOfOrigin = salesOrderInfo.CountryOfOrigin;

                        ordersInfo.CPhone1 = salesOrderInfo.CPhone1;
                        ordersInfo.CPhone2 = salesOrderInfo.CPhone2;
                        ordersInfo.CProv = salesOrderInfo.CProv;
                        ordersInfo.CoreReleaseID = "";
                        ordersInfo.IsDeclartion = "N";
                        ordersInfo.CreatedBy = pubParasInfo.UserID;
                        ordersInfo.CreatedDate = System.DateTime.Now;
                        ordersInfo.CVat = salesOrderInfo.CVat;
                        ordersInfo.CZip = salesOrderInfo.CZip;
                        ordersInfo.DeliveryPlace = salesOrderInfo.DeliveryPlace;
                        ordersInfo.DepartureDate = salesOrderInfo.DepartureDate;
                        ordersInfo.DischargePlace = salesOrderInfo.DischargePlace;
                        ordersInfo.Door = salesOrderInfo.Door;
                        ordersInfo.DriverName = salesOrderInfo.DriverName;
                        ordersInfo.ExternalLoadID = salesOrderInfo.ExternalLoadID;
                        ordersInfo.ExternOrderID = salesOrderInfo.ExternOrderID;
                        ordersInfo.IncoTerms = salesOrderInfo.IncoTerms;
                        ordersInfo.IsActive = salesOrderInfo.IsActive;
                        ordersInfo.LoadID = salesOrderInfo.LoadID;
                        ordersInfo.OpenQty = salesOrderInfo.OpenQty;
                        ordersInfo.OrderGroup = "";
                        ordersInfo.ShipTogether = "N";
                        ordersInfo.UpdateSource = "";//手动新增
                        ordersInfo.ActualShipDate = salesOrderInfo.ActualShipDate;
                        ordersInfo.DeliveryDate = salesOrderInfo.RequestedDeliveryDate;
                        ordersInfo.DeliveryDate2 = salesOrderInfo.DeliveryDate2;
                        // OrderDate is taken from the stored SubmittedDate, which was just set by
                        // the submitted update.
                        ordersInfo.OrderDate = salesOrderInfo.SubmittedDate;
                        ordersInfo.RequestedShipDate = salesOrderInfo.RequestedDeliveryDate;
                        ordersInfo.ReferenceNum = salesOrderInfo.OrderID;
                        // The outbound owner is the sales header's owner, so no split by owner
                        // happens in this variant.
                        ordersInfo.OwnerID = salesOrderInfo.OwnerID;
                        ordersInfo.PaymentTerm = "Cash";
                        ordersInfo.Priority = salesOrderInfo.Priority;
                        ordersInfo.ProNumber = salesOrderInfo.ProNumber;
                        ordersInfo.Remark = salesOrderInfo.Remark;
                        ordersInfo.Remark2 = salesOrderInfo.Remark2;
                        ordersInfo.Route = salesOrderInfo.Route;
                        ordersInfo.Stage = salesOrderInfo.Stage;
                        ordersInfo.Status = salesOrderInfo.Status;
                        ordersInfo.Stop = salesOrderInfo.Stop;
                        ordersInfo.TrailerNumber = salesOrderInfo.TrailerNumber;
                        ordersInfo.TrailerOwner = salesOrderInfo.TrailerOwner;
                        ordersInfo.TransportationMode = salesOrderInfo.TransportationMode;
                        ordersInfo.TransportationService = salesOrderInfo.TransportationService;
                        ordersInfo.Type = "Online";
                        ordersInfo.Udf1 = salesOrderInfo.Udf1;
                        ordersInfo.Udf10 = salesOrderInfo.Udf10;
                        ordersInfo.Udf2 = salesOrderInfo.Udf2;
                        ordersInfo.Udf3 = salesOrderInfo.Udf3;
                        ordersInfo.Udf4 = salesOrderInfo.Udf4;
                        ordersInfo.Udf5 = salesOrderInfo.Udf5;
                        ordersInfo.Udf6 = salesOrderInfo.Udf6;
                        ordersInfo.Udf7 = salesOrderInfo.Udf7;
                        ordersInfo.Udf8 = salesOrderInfo.Udf8;
                        ordersInfo.Udf9 = salesOrderInfo.Udf9;
                        ordersInfo.UpdatedBy = pubParasInfo.UserID;
                        ordersInfo.UpdatedDate = System.DateTime.Now;
                        ordersInfo.WhID = salesOrderInfo.WhID;
                        //复制出库单判断，复制置为"Y"
                        ordersInfo.IsCopy = "N";

                        #region 明细信息

                        // Without lines, OrderDetailInfos is left unset, and the header is still
                        // passed to InsertOrders.
                        if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                        {
                            List<OrderDetailInfo> orderDetailInfos = new List<OrderDetailInfo>();
                            foreach (SalesOrderDetailInfo tempSalesOrderDetailInfo in salesOrderInfo.SalesOrderDetailInfos)
                            {
                                OrderDetailInfo orderDetailInfo = new OrderDetailInfo();

                                orderDetailInfo.ActualShipDate = tempSalesOrderDetailInfo.ActualShipDate;
                                orderDetailInfo.AdjustedQty = tempSalesOrderDetailInfo.AdjustedQty;
                                orderDetailInfo.AltSkuID = tempSalesOrderDetailInfo.AltSkuID;
                                orderDetailInfo.CreatedBy = pubParasInfo.UserID;
                                orderDetailInfo.CreatedDate = System.DateTime.Now;
                                orderDetailInfo.ExtendedPrice = tempSalesOrderDetailInfo.ExtendedPrice;
                                orderDetailInfo.ExternLineID = tempSalesOrderDetailInfo.ExternLineID;
                                orderDetailInfo.ExternOrderID = tempSalesOrderDetailInfo.ExternOrderID;
                                orderDetailInfo.IsSubstitute = tempSalesOrderDetailInfo.IsSubstitute;
                                orderDetailInfo.LineID = tempSalesOrderDetailInfo.LineID;
                                orderDetailInfo.OkToSubstitute = tempSalesOrderDetailInfo.OkToSubstitute;
                                orderDetailInfo.OpenQty = tempSalesOrderDetailInfo.OpenQty;
                                orderDetailInfo.OrderID = tempSalesOrderDetailInfo.OrderID;
                                orderDetailInfo.OriginalQty = tempSalesOrderDetailInfo.OriginalQty;
                                // The owner and SKU come straight from the sales line, with no
                                // inventory split.
                                orderDetailInfo.OwnerID = tempSalesOrderDetailInfo.OwnerID;
                                orderDetailInfo.PackID = tempSalesOrderDetailInfo.PackID;
                                orderDetailInfo.ProductCube = tempSalesOrderDetailInfo.ProductCube;
                                orderDetailInfo.ProductWeight = tempSalesOrderDetailInfo.ProductWeight;
                                orderDetailInfo.Remark = tempSalesOrderDetailInfo.Remark;
                                orderDetailInfo.ShippedQty = tempSalesOrderDetailInfo.ShippedQty;
                                orderDetailInfo.SkuID = tempSalesOrderDetailInfo.SkuID;
                                orderDetailInfo.Status = tempSalesOrderDetailInfo.Status;
                                orderDetailInfo.Tax01 = tempSalesOrderDetailInfo.Tax01;
                                orderDetailInfo.Tax02 = tempSalesOrderDetailInfo.Tax02;
                                // Udf1 becomes LotAttr09 in uppercase, and Udf2 becomes the
                                // external lot.
                                orderDetailInfo.LotAttr09 = tempSalesOrderDetailInfo.Udf1.ToUpper();
                                orderDetailInfo.ExternalLot = tempSalesOrderDetailInfo.Udf2;
                                // Udf3 is parsed as the produce date only when it is non-empty.
                                // Text that DateTime.Parse cannot read throws, which ends the loop
                                // through the catch.
                                if(!string.IsNullOrEmpty(tempSalesOrderDetailInfo.Udf3))
                                {
                                    orderDetailInfo.ProduceDate = DateTime.Parse(tempSalesOrderDetailInfo.Udf3);
                                }
                                // The three user-defined fields that were moved into lot fields
                                // are then cleared.
                                orderDetailInfo.Udf1 = "";//转出库单的批属性需修改 2014-2-13
                                orderDetailInfo.Udf10 = tempSalesOrderDetailInfo.Udf10;
                                orderDetailInfo.Udf2 = "";//转出库单的批属性需修改 2014-2-13
                                orderDetailInfo.Udf3 = "";//转出库单的批属性需修改 2014-2-13
                                orderDetailInfo.Udf4 = tempSalesOrderDetailInfo.Udf4;
                                orderDetailInfo.Udf5 = tempSalesOrderDetailInfo.Udf5;
                                orderDetailInfo.Udf6 = tempSalesOrderDetailInfo.Udf6;
                                orderDetailInfo.Udf7 = tempSalesOrderDetailInfo.Udf7;
                                orderDetailInfo.Udf8 = tempSalesOrderDetailInfo.Udf8;
                                orderDetailInfo.Udf9 = tempSalesOrderDetailInfo.Udf9;
                                orderDetailInfo.UnitPrice = tempSalesOrderDetailInfo.UnitPrice;
                                orderDetailInfo.UomID = tempSalesOrderDetailInfo.UomID;
                                orderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                orderDetailInfo.UpdatedDate = System.DateTime.Now;
                                orderDetailInfo.WhID = tempSalesOrderDetailInfo.WhID;
                                orderDetailInfo.EffectiveDate = System.DateTime.Now;
                                orderDetailInfo.PickCode = "";
                                orderDetailInfo.CartonGroup = "";
                                orderDetailInfo.LpnID = "";
                                orderDetailInfo.UpdateSource = "";
                                orderDetailInfo.QcRequired = "";
                                orderDetailInfo.QcAutoAdjust = "";
                                orderDetailInfo.ShipGroup01 = "";
                                orderDetailInfo.ShipGroup02 = "";
                                orderDetailInfo.ShipGroup03 = "";
                                orderDetailInfo.Lot = "";
                                // LotAttr01 is blank in this variant. Lot information travels in
                                // LotAttr09, ExternalLot and ProduceDate instead.
                                orderDetailInfo.LotAttr01 = "";
                                orderDetailInfo.LotAttr02 = "";
                                orderDetailInfo.LotAttr03 = "";
                                orderDetailInfo.LotAttr06 = "";
                                orderDetailInfo.LotAttr07 = "";
                                orderDetailInfo.LotAttr08 = "";
                                orderDetailInfo.LotAttr10 = "";
                                orderDetailInfo.WpReleased = "";
                               

                                #region 添加货品规则及价格信息

                                // When the SKU exists under the line's owner, its rules and sale
                                // price replace the values copied from the sales line. When it
                                // does not, the sales line's prices are kept.
                                SkuInfo skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID,orderDetailInfo.SkuID, dataBaseID[0]);
                                if (skuInfo != null)
                                {
                                    orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                                    orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                                    orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;
                                    orderDetailInfo.SkuDescr = skuInfo.Descr;
                                    // The quantity is already set at this point. For example, a
                                    // sale price of 12 and a quantity of 5 give an ExtendedPrice
                                    // of 60.
                                    orderDetailInfo.UnitPrice = Convert.ToDouble(skuInfo.SalePrice);
                                    orderDetailInfo.ExtendedPrice = Convert.ToDouble(skuInfo.SalePrice * orderDetailInfo.OriginalQty);
                                }

                                #endregion

                                orderDetailInfos.Add(orderDetailInfo);
                            }

                            ordersInfo.OrderDetailInfos = orderDetailInfos;
                        }

                        #endregion



                        OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
                        // A non-empty outbound ID counts as success, and success sets the sales
                        // order and its lines to Scheduled.
                        returnMsgSub = ordersBLL.InsertOrders(ordersInfo);

                        if (!string.IsNullOrEmpty(returnMsgSub))
                        {
                            // Each success adds "<ID>提交成功" to the result with no separator.
                            returnMsg += returnMsgSub + "提交成功";
                            //更新销售订单
                            salesOrderDA.UpdateSalesOrderStatus(salesOrderInfo.OrderID, OrderStatus.Scheduled, pubParasInfo.UserID, databaseGroupId);
                            //更新明细
                            if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                            {
                                for (int j = 0; j < salesOrderInfo.SalesOrderDetailInfos.Count; j++)
                                {
                                    salesOrderDetailDA.UpdateSalesOrderDetailStatusAndQty(salesOrderInfo.SalesOrderDetailInfos[j].OrderID, salesOrderInfo.SalesOrderDetailInfos[j].LineID.ToString(), OrderStatus.Scheduled, 0, pubParasInfo.UserID, databaseGroupId);

                                }
                            }

                        }


                        #endregion
                    }
                }


            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            // The result holds the successes gathered before any exception.
            return returnMsg;
        }

        /// <summary>
        /// 手持维护销售订单,用于修改
        /// 泰山业务
        /// </summary>
        /// <param name="salesOrderInfo">销售订单</param>
        /// <returns></returns>
        public string TTUpdateOnLineSO(SalesOrderInfo salesOrderInfo)
        {

            // This TT variant matches UpdateOnLineSO: header audit, before-images of the lines, a
            // bulk delete, and repricing on insert.
            string orderID = string.Empty;
            // databaseGroupId and dataBaseID[0] are the same value and are used interchangeably
            // below.
            string databaseGroupId = dataBaseID[0];//注：这里datagrouid都是一个但是用库ID中的一个。如果有多个库存仓库则需要循环
            //修改日志记录
            AuditDataBLL auditDataBLL = new AuditDataBLL();


            DataBase database = new DataBase();
            DbConnection connection = database.connection;

            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();

            try
            {

                //货主判断
                IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                // The checks are the same as in UpdateOnLineSO, with no billing entity check.
                if (!ownerDA.CheckTradePartnerIDUnique(connection, transaction, salesOrderInfo.OwnerID, databaseGroupId))
                { //判断在数据库中是否存在货主信息
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_003", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                }
                else
                {
                    //用户货主授权
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(connection, transaction, pubParasInfo.UserID, salesOrderInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7100_004", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.OwnerID });
                    }
                }

                //承运商判断
                if (!String.IsNullOrEmpty(salesOrderInfo.CarrierID))
                {
                    if (!carrierDA.CheckCarrierIDUnique(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0]))
                    { //判断在数据库中是否存在承运商信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2140_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                    }
                    else
                    {
                        if (!carrierDA.CheckAuthorizationCarrierUserID(connection, transaction, salesOrderInfo.CarrierID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2140_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.CarrierID });
                        }
                    }
                }

                //客户查询判断
                if (!String.IsNullOrEmpty(salesOrderInfo.ConsigneeID))
                {
                    if (!customerDA.CheckCustomerIDUnique(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0]))
                    { //判断在数据库中是否存在客户信息
                        PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                    }
                    else
                    {
                        if (!customerDA.CheckAuthorizationCustomerIDUserID(connection, transaction, salesOrderInfo.ConsigneeID, dataBaseID[0], pubParasInfo))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_002", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.ConsigneeID });
                        }
                    }
                }


                #region 检查日志主表订单
                // A missing header makes the assignment on the next line throw, so an unknown
                // order ID rolls back the whole call.
                SalesOrderInfo salesOrderInfoOperator = salesOrderDA.GetSalesOrderByID(connection, transaction, salesOrderInfo.OrderID, databaseGroupId, pubParasInfo);
                //先查出订单详细的情况 2014-2-8
                salesOrderInfoOperator.SalesOrderDetailInfos = salesOrderDetailDA.GetSalesOrderDetailByID(connection, transaction, salesOrderInfo.OrderID, databaseGroupId, pubParasInfo);

                // UpdatedBy takes the incoming CreatedBy, not the session user.
                salesOrderInfo.UpdatedBy = salesOrderInfo.CreatedBy;
                salesOrderInfo.UpdatedDate = System.DateTime.Now;

                //更新同一订单其他库存记录主表信息
                if (salesOrderDA.UpdateSalesOrder(connection, transaction, salesOrderInfo, databaseGroupId) > 0)
                {
                    auditDataBLL.InsertAuditData<SalesOrderInfo>(connection, transaction, salesOrderInfoOperator, salesOrderInfo, AuditAction.Update,
                                                              pubParasInfo.UserID, "SALES_ORDER", dataBaseID[0]);
                    orderID = salesOrderInfo.OrderID;


                    #endregion

                    #region 明细销售单

                    // The lines are replaced only when some are sent. An empty list keeps the
                    // stored lines.
                    if (salesOrderInfo.SalesOrderDetailInfos != null && salesOrderInfo.SalesOrderDetailInfos.Count > 0)
                    {

                        #region 日志记录
                        //删除销售单详细日志记录 2014-2-8
                        if (salesOrderInfoOperator.SalesOrderDetailInfos != null && salesOrderInfoOperator.SalesOrderDetailInfos.Count > 0)
                        {
                            // The old lines are logged as Deletes before they are removed.
                            for (int k = 0; k < salesOrderInfoOperator.SalesOrderDetailInfos.Count; k++)
                            {
                                auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, salesOrderInfoOperator.SalesOrderDetailInfos[k], null, AuditAction.Delete,
                                                                          pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                            }
                        }
                        #endregion
                        //删除销售单详细 2014-1-25
                        salesOrderDetailDA.DeleteSalesOrderDetail(connection, transaction, new List<string>() { orderID }, dataBaseID[0]);
                        //重新新增销售单详细

                        for (int j = 0; j < salesOrderInfo.SalesOrderDetailInfos.Count; j++)
                        {

                            SkuInfo skuInfo = skuDA.GetSkuByID(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[j].OwnerID, salesOrderInfo.SalesOrderDetailInfos[j].SkuID, dataBaseID[0]);
                            if (skuInfo == null || String.IsNullOrEmpty(skuInfo.SkuID))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string> { salesOrderInfo.SalesOrderDetailInfos[j].SkuID });
                            }

                            // Each new line is priced at its SKU cost times its quantity.
                            salesOrderInfo.SalesOrderDetailInfos[j].UnitPrice = Convert.ToDouble(skuInfo.CostPrice);
                            salesOrderInfo.SalesOrderDetailInfos[j].ExtendedPrice = Convert.ToDouble(skuInfo.CostPrice * salesOrderInfo.SalesOrderDetailInfos[j].OriginalQty);


                            salesOrderInfo.SalesOrderDetailInfos[j].OrderID = orderID;
                            // Line numbers become 10, 20, 30 and so on by position, whatever
                            // LineID was sent.
                            salesOrderInfo.SalesOrderDetailInfos[j].LineID = (j + 1) * 10;
                            salesOrderInfo.SalesOrderDetailInfos[j].CreatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[j].CreatedDate = System.DateTime.Now;
                            salesOrderInfo.SalesOrderDetailInfos[j].UpdatedBy = pubParasInfo.UserID;
                            salesOrderInfo.SalesOrderDetailInfos[j].UpdatedDate = System.DateTime.Now;

                            salesOrderDetailDA.InsertSalesOrderDetail(connection, transaction, salesOrderInfo.SalesOrderDetailInfos[j], databaseGroupId);

                            #region 日志记录 2014-2-8
                            auditDataBLL.InsertAuditData<SalesOrderDetailInfo>(connection, transaction, null, salesOrderInfo.SalesOrderDetailInfos[j], AuditAction.Insert,
                                                                      pubParasInfo.UserID, "SALES_ORDER_DETAIL", dataBaseID[0]);
                            #endregion
                        }


                    }

                    #endregion

                }
                // Commit covers the header update, the replaced lines and their audit rows.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Operation);
            }
            finally
            {
                connection.Close();
            }

            return orderID;
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 按货主库存生成出库单明细
        /// </summary>
        /// <param name="skuInfo"></param>
        /// <param name="info"></param>
        /// <param name="ownerID"></param>
        /// <param name="whLoginID"></param>
        /// <param name="qty"></param>
        private List<OrderDetailInfo> GetInvConvertOrderDetailInfoBySkuIDOwnerID(ref SkuInfo skuInfo, SalesOrderDetailInfo info, string ownerID, string whLoginID, ref decimal qty)
        {
            // This draws the still-needed quantity from the listed owners' stock in rotation
            // order. It returns at most one line per owner and lowers qty by what it drew.
            List<OrderDetailInfo> list = new List<OrderDetailInfo>();
            // When the caller has no SKU yet, one is found through the user's authorized owners.
            // Because skuInfo is passed by ref, that result also reaches the caller.
            if (skuInfo == null)
            {
                skuInfo = commonMethod.GetSkuInfoByUserOwner(info.SkuID, pubParasInfo.UserID, whLoginID, pubParasInfo);
            }
            // The owner list is uppercased, and the fixed shared-owner ID followed by a comma is
            // removed, so that stage-one owner is not drawn from again. For example, an input of
            // that ID, a and b becomes "A,B". The ID is removed only where a comma follows it.
            ownerID = ownerID.ToUpper().Replace("CALDETRA,", "");
            Dictionary<string, RotationRuleInfo> dic = new Dictionary<string, RotationRuleInfo>();
            if (skuInfo != null)
            {
                RotationRuleInfo rotRuleInfo = null;
                // A SKU whose rotation rule cannot be found throws. The message reaches the
                // caller's catch and ends the conversion.
                if (!dic.ContainsKey(skuInfo.RotationRuleID))
                {
                    rotRuleInfo = rotataionRuleDA.GetRotationRuleByID(skuInfo.RotationRuleID, dataBaseID[0]);
                    if (rotRuleInfo != null)
                    {
                        // The rule's details are loaded separately here and placed on the rule
                        // before the ORDER BY clause is built.
                        rotRuleInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(rotRuleInfo.RotationRuleID, dataBaseID[0]);
                        dic.Add(rotRuleInfo.RotationRuleID, rotRuleInfo);
                    }
                    else
                    {
                        throw new Exception("货品" + skuInfo.SkuID + "没有指定周转规则 分配失败！");
                    }
                }
                else
                {
                    dic.TryGetValue(skuInfo.RotationRuleID, out rotRuleInfo);
                }


                string strOrderby = string.Empty;
                if (rotRuleInfo != null)
                {
                    if (rotRuleInfo.RotationRuleDetailInfo != null && rotRuleInfo.RotationRuleDetailInfo.Count > 0)
                    {
                        // Only the active details add "attribute direction," to the clause. The
                        // final comma is then trimmed.
                        strOrderby = " ORDER BY ";
                        for (int j = 0; j < rotRuleInfo.RotationRuleDetailInfo.Count; j++)
                        {
                            if (rotRuleInfo.RotationRuleDetailInfo[j].IsActive.ToUpper() == "Y")
                            {
                                strOrderby += rotRuleInfo.RotationRuleDetailInfo[j].LotAttributes + " " +
                                              rotRuleInfo.RotationRuleDetailInfo[j].Rotation + ",";
                            }
                        }
                        strOrderby = strOrderby.Substring(0, strOrderby.Length - 1);
                    }
                }

                LotAttributeInfo lotAttInfo = new LotAttributeInfo();
                lotAttInfo.LotAttr01 = info.Udf1;
                // Each owner is wrapped in quotes. For example, "A,B" becomes "'A','B'".
                lotAttInfo.OwnerID = "'" + ownerID.Replace(",", "','") + "'";
                lotAttInfo.SkuID = skuInfo.SkuID;
                // Only stock with status OK, lot attribute 01 equal to the line's Udf1 and this
                // SKU is returned.
                lotAttInfo.Status = "OK";
                List<InventoryInfo> result = inventoryMgtDA.GetInventoryInfoByLotAttribute(lotAttInfo, strOrderby, whLoginID);
                if (result != null && result.Count > 0)
                {
                    foreach (InventoryInfo invInfo in result)
                    {
                        // originalQty is reset for each inventory row. It holds what this row
                        // gives before that amount is added to the owner's line.
                        decimal originalQty = new decimal(0);
                        if (invInfo.Qty > 0)
                        {
                            // Available stock is on-hand minus allocated, picked, archived,
                            // expected, pick-in-process and pending move-in quantities.
                            decimal availableQty = invInfo.Qty - invInfo.AllocatedQty -
                                                   invInfo.PickedQty - invInfo.ArchiveQty - invInfo.ExpectedQty -
                                                   invInfo.PickinprocessQty - invInfo.PendingMoveIn;
                            // A row that covers the whole need gives all of it and sets qty to 0.
                            // A row that covers part of it gives what it has. A row with nothing
                            // available is skipped.
                            if (availableQty >= qty)
                            {
                                originalQty = qty;
                                qty = 0;
                            }
                            else if (availableQty > 0)
                            {
                                // The row's full available stock is drawn, and the caller's qty
                                // goes down by the same amount through ref.
                                qty = qty - availableQty;
                                originalQty += availableQty;
                            }
                            else
                            {
                                continue;
                            }

                            OrderDetailInfo info2 = null;
                            bool flag = true;
                            // Draws from the same owner, matched case-insensitively, are summed
                            // into that owner's existing line. For example, with 10 needed and
                            // rows A:3, B:5, A:4, the result is line A at 3 + 2 = 5 and line B at
                            // 5, with qty ending at 0.
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (list[i].OwnerID.ToUpper() == invInfo.OwnerID.ToUpper())
                                {
                                    // Only OriginalQty grows on a repeat draw. OpenQty keeps the
                                    // amount from the first draw.
                                    list[i].OriginalQty += originalQty;
                                    flag = false;
                                    break;
                                }
                            }

                            if (flag)
                            {
                                // A new line is created for the first draw from an owner. It takes
                                // that owner and SKU from the inventory row.
                                info2 = new OrderDetailInfo();
                                info2.OwnerID = invInfo.OwnerID;
                                info2.SkuID = invInfo.SkuID;
                                info2.OriginalQty = originalQty;
                                info2.ShippedQty = 0;

                                info2.LineID = info.LineID;
                                info2.OrderID = "";
                                info2.ActualShipDate = info.ActualShipDate;
                                info2.AdjustedQty = info.AdjustedQty;
                                info2.AltSkuID = info.AltSkuID;
                                info2.CreatedBy = pubParasInfo.UserID;
                                info2.CreatedDate = System.DateTime.Now;
                                info2.ExtendedPrice = info.ExtendedPrice;
                                info2.ExternLineID = info.ExternLineID;
                                info2.ExternOrderID = info.ExternOrderID;
                                info2.IsSubstitute = info.IsSubstitute;
                                info2.OkToSubstitute = info.OkToSubstitute;
                                // OpenQty is the first draw from this owner.
                                info2.OpenQty = originalQty;
                                if (!String.IsNullOrEmpty(info.PackID))
                                {
                                    info2.PackID = info.PackID;

                                }
                                else
                                {
                                    info2.PackID = skuInfo.PackID;

                                }

                                if (!String.IsNullOrEmpty(info.UomID))
                                {
                                    info2.UomID = info.UomID;
                                }
                                else
                                {
                                    // A blank UomID falls back to the first unit of the pack,
                                    // looked up in the given warehouse database.
                                    PackInfo packInfo = packDA.GetPackByID(info2.PackID, whLoginID);
                                    info2.UomID = packInfo.PackUom1;
                                }

                                info2.ProductCube = info.ProductCube;
                                info2.ProductWeight = info.ProductWeight;
                                info2.Remark = info.Remark;
                                info2.Status = info.Status;
                                info2.Tax01 = info.Tax01;
                                info2.Tax02 = info.Tax02;
                                // Udf1 moves into LotAttr01 and is cleared, as in the caller's own
                                // lines.
                                info2.LotAttr01 = info.Udf1;

                                info2.Udf1 = "";//转出库单的批属性需修改
                                info2.Udf10 = info.Udf10;
                                info2.Udf2 = info.Udf2;
                                info2.Udf3 = info.Udf3;
                                info2.Udf4 = info.Udf4;
                                info2.Udf5 = info.Udf5;
                                info2.Udf6 = info.Udf6;
                                info2.Udf7 = info.Udf7;
                                info2.Udf8 = info.Udf8;
                                info2.Udf9 = info.Udf9;
                                info2.UnitPrice = info.UnitPrice;
                                info2.UpdatedBy = pubParasInfo.UserID;
                                info2.UpdatedDate = System.DateTime.Now;
                                info2.WhID = info.WhID;
                                info2.EffectiveDate = System.DateTime.Now;
                                info2.PickCode = "";
                                info2.CartonGroup = "";
                                info2.LpnID = "";
                                info2.UpdateSource = "";
                                info2.QcRequired = "";
                                info2.QcAutoAdjust = "";
                                info2.ShipGroup01 = "";
                                info2.ShipGroup02 = "";
                                info2.ShipGroup03 = "";
                                info2.Lot = "";
                                info2.LotAttr02 = "";
                                info2.LotAttr03 = "";
                                info2.LotAttr06 = "";
                                info2.LotAttr07 = "";
                                info2.LotAttr08 = "";
                                info2.LotAttr09 = "";
                                info2.LotAttr10 = "";
                                info2.WpReleased = "";
                                // The rules, description and sale price come from the SKU, which
                                // may be the one this method loaded.
                                info2.PreallocateRuleID = skuInfo.PreallocateRuleID;
                                info2.AllocateRuleID = skuInfo.AllocateRuleID;
                                info2.SkuRotation = skuInfo.RotationRuleID;
                                info2.SkuDescr = skuInfo.Descr;

                                // The sale price times the first draw gives ExtendedPrice. For
                                // example, 8 × 3 = 24. Later draws added to this line do not
                                // change it.
                                info2.UnitPrice = Convert.ToDouble(skuInfo.SalePrice);
                                info2.ExtendedPrice = Convert.ToDouble(skuInfo.SalePrice * info2.OriginalQty);
                                list.Add(info2);
                            }
                        }
                        // The loop stops as soon as the need is met. Otherwise the remaining rows
                        // are tried.
                        if (qty == 0)
                        {
                            break;
                        }
                    }
                }
            }
            // The returned list may be empty. Through ref, qty holds whatever remains for the
            // caller's later stages.
            return list;
        }

        #endregion


    }
}
