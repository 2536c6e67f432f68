/*
 * Provides the purchase order business rules for reading, creating, editing, deleting and closing
 * purchase orders and their detail lines in the warehouse database chosen at construction. Every
 * method reads dataBaseID[0], which is resolved from the current warehouse ID. Methods that read
 * the user ID or language also need pubParasInfo, which only the PubParasInfo constructor sets.
 * The insert, delete and online methods open one connection and transaction, check owner, vendor
 * and order IDs, write the header and then the detail lines with an audit row for each record, and
 * then commit or roll back. UpdatePurchaseOrder calls the data layer without a shared transaction,
 * and ClosePurchaseOrder uses a separate transaction for each order.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data;
using System.Data.SqlClient;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data.Common;
using WMS6.DALFactory;

namespace WMS6.BLL
{
    /// <summary>
    /// 采购订单BLL
    /// </summary>
    public class PurchaseOrderBLL
    {
        /// <summary>
        /// 采购订单数据访问层
        /// </summary>
        private static readonly IPurchaseOrderDA purchaseOrderDA = DALFactory.DataAccess.CreatePurchaseOrderDA();

        /// <summary>
        /// 采购订单明细数据访问层
        /// </summary>
        private static readonly IPurchaseOrderDetailDA purchaseOrderDetailDA = DALFactory.DataAccess.CreatePurchaseOrderDetailDA();

        /// <summary>
        /// 包装规格数据访问层的变量
        /// </summary>
        private static readonly WMS6.IDAL.IPackDA packDA = WMS6.DALFactory.DataAccess.CreatePackDA();

        /// <summary>
        /// 商品主数据数据访问层的变量
        /// </summary>
        private static readonly WMS6.IDAL.ISkuDA skuDA = WMS6.DALFactory.DataAccess.CreateSkuDA();

        /// <summary>
        /// 数据库连接对象列表
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 公共方法的变量
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();

        /// <summary>
        /// 当前仓库参数类
        /// </summary>
        private WMS6.DataEntity.PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 采购订单BLL类
        /// 约束:一定要当前仓库ID不能为空
        /// </summary>
        public PurchaseOrderBLL()
        {
        }

        /// <summary>
        /// 采购订单BLL类
        /// 约束:一定要当前仓库ID不能为空
        /// 说明：采购订单BLL类的构造方法不能进行异常的try{}catch{}捕获，用户异常抛到客户端，否则最后会抛出系统异常。 
        /// </summary>
        /// <param name="currentWH">当前仓库ID</param>
        public PurchaseOrderBLL(string currentWH)
        {
            // A null or empty warehouse ID skips the lookup, so dataBaseID stays null. Every other
            // method in this class indexes dataBaseID[0], so an instance is only usable when this
            // branch succeeds.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // The list of database IDs for this warehouse is resolved once here and reused by
                // every call made through this instance. Only the first entry is ever read on its
                // own, and some data-layer calls receive the whole list.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null lookup result means the warehouse has no database mapping. The alert code
                // is raised here during construction and is not caught, so it reaches the caller
                // directly.
                if (dataBaseID == null)
                {
                    // This overload passes no language, unlike the PubParasInfo constructor, which
                    // forwards UserLanguage to the same alert call.
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                // This reports the missing warehouse ID. This constructor never sets pubParasInfo,
                // so methods that read UserID or UserLanguage need an instance built with the
                // PubParasInfo overload instead.
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 业务层构造函数（带参数）
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public PurchaseOrderBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is dereferenced before any check, so passing null fails here. When
            // it is non-null, its CurrentWH decides which database the instance works against.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // This is the same warehouse-to-database lookup as the string constructor, keyed
                // by the warehouse carried in the parameter object.
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                // When the lookup fails, pubParasInfo is left null, so the instance has neither a
                // database nor user context.
                if (dataBaseID == null)
                {
                    // The alert uses the caller's UserLanguage so the message code is shown in the
                    // user's language.
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // pubParasInfo is only kept once a database list exists. The reference stored
                    // is the caller's object, so later changes the caller makes to it are seen by
                    // this instance.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }

            }
            else
            {
                // An empty CurrentWH leaves both dataBaseID and pubParasInfo unset.
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 取得所有采购订单
        /// </summary>
        /// <returns>采购订单DataSet数据集</returns>
        public DataSet GetAllInfoPurchaseOrder()
        {
            // The query runs against the first database ID. The warehouse parameters are passed
            // down so the data layer can scope the result to the current user's context.
            return purchaseOrderDA.GetAllPurchaseOrder(dataBaseID[0], this.pubParasInfo);
        }

        /// <summary>
        /// 根据查询对象取得采购订单DataSet数据集
        /// </summary>
        /// <param name="purchaseOrderQueryEntity">查询对象</param>
        /// <returns>采购订单DataSet数据集</returns>
        public DataSet GetPurchaseOrderInfoByQueryEntity(PurchaseOrderQueryEntity purchaseOrderQueryEntity)
        {
            // 采购订单实体
            PurchaseOrderQueryEntity tempPurchaseOrder = purchaseOrderQueryEntity;
            // 查询条件
            List<string> purchaseOrderQueryList = new List<string>();
            // 如果指定采购订单号
            if (!string.IsNullOrEmpty(tempPurchaseOrder.PoID))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.PO_ID " + tempPurchaseOrder.PoID + "");
            }
            // 如果指定采购订单组
            if (!string.IsNullOrEmpty(tempPurchaseOrder.PoGroup))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.PO_GROUP " + tempPurchaseOrder.PoGroup + "");
            }
            // 如果指定状态
            if (!string.IsNullOrEmpty(tempPurchaseOrder.Status))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.STATUS " + tempPurchaseOrder.Status + "");
            }
            // 如果指定货主ID
            if (!string.IsNullOrEmpty(tempPurchaseOrder.OwnerID))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.OWNER_ID " + tempPurchaseOrder.OwnerID + "");
            }
            // 如果指定订单类型
            if (!string.IsNullOrEmpty(tempPurchaseOrder.PoType))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.PO_TYPE " + tempPurchaseOrder.PoType + "");
            }
            // 如果指定订单日期
            if (!string.IsNullOrEmpty(tempPurchaseOrder.PoDate))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(tempPurchaseOrder.PoDate.Replace("@PoDate@", " PO.PO_DATE "));
            }
            // 如果指定供应商ID
            if (!string.IsNullOrEmpty(tempPurchaseOrder.VendorID))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.VENDOR_ID " + tempPurchaseOrder.VendorID + "");
            }
            // 如果指定供应商名
            if (!string.IsNullOrEmpty(tempPurchaseOrder.VendorName))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.VENDOR_NAME " + tempPurchaseOrder.VendorName + "");
            }
            // 如果指定供应商参考
            if (!string.IsNullOrEmpty(tempPurchaseOrder.VendorRef))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.VENDOR_REF " + tempPurchaseOrder.VendorRef + "");
            }
            // 如果指定有效标志
            if (!string.IsNullOrEmpty(tempPurchaseOrder.IsActive))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.IS_ACTIVE " + tempPurchaseOrder.IsActive + "");
            }
            // 如果指定外部订单号
            if (!string.IsNullOrEmpty(tempPurchaseOrder.ExternalPoID))
            {
                // 设置并加入查询对象
                purchaseOrderQueryList.Add(" PO.EXTERNAL_PO_ID " + tempPurchaseOrder.ExternalPoID + "");
            }

            // 根据采购订单查询对象取得采购订单DataSet数据集
            DataSet purchaseOrderDS = purchaseOrderDA.GetPurchaseOrderByQueryList(purchaseOrderQueryList, tempPurchaseOrder, dataBaseID[0], this.pubParasInfo);

            // 返回DataSet数据集
            return purchaseOrderDS;
        }

        /// <summary>
        /// 根据采购订单ID取得采购订单实体
        /// </summary>
        /// <param name="poID">采购订单ID</param>
        /// <returns>采购订单实体</returns>
        public PurchaseOrderInfo GetPurchaseOrderInfoByID(string poID)
        {
            // 根据采购订单ID取得采购订单实体
            PurchaseOrderInfo tmpPurchaseOrderInfo = purchaseOrderDA.GetPurchaseOrderByID(poID, dataBaseID[0], this.pubParasInfo);

            // 如果采购订单实体非空
            if (tmpPurchaseOrderInfo != null)
            {
                // 采购订单明细取得
                tmpPurchaseOrderInfo.PurchaseOrderDetailInfos = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(tmpPurchaseOrderInfo.PoID, dataBaseID[0], this.pubParasInfo);

                // Quantity conversion only runs when the order exists and has at least one detail
                // line. A missing order comes back as null and an order without lines comes back
                // as it is.
                if (tmpPurchaseOrderInfo.PurchaseOrderDetailInfos != null && tmpPurchaseOrderInfo.PurchaseOrderDetailInfos.Count > 0)
                {
                    //重新计算订单数量和收货量(以订单表的UOM为主，转换成包装规格的其他数量)
                    InboundHelper helper = new InboundHelper();
                    // This cache is keyed by PackID, so each distinct pack is loaded once per
                    // call. For example, lines with packs A, A and B cause two GetPackByID calls
                    // and one cache hit.
                    Dictionary<String, PackInfo> dicPackInfo = new Dictionary<String, PackInfo>();
                    // The lines are changed in place on the returned entity, so callers receive
                    // the converted quantities and not the stored values.
                    for (int i = 0; i < tmpPurchaseOrderInfo.PurchaseOrderDetailInfos.Count; i++)
                    {
                        // This reset on each iteration keeps the previous line's pack from leaking
                        // into the next one.
                        PackInfo tmpPackInfo = null;
                        // The ContainsKey check guards the Add below, which would throw on a
                        // duplicate PackID.
                        if (dicPackInfo.ContainsKey(tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].PackID))
                        {
                            // A cached pack is reused even when the earlier lookup returned null,
                            // so a missing pack is only queried once.
                            tmpPackInfo = dicPackInfo[tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].PackID];
                        }
                        else
                        {
                            // The pack is read outside any transaction, using only the first
                            // database ID.
                            tmpPackInfo = packDA.GetPackByID(tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].PackID, dataBaseID[0]);
                            // The result is stored even when it is null, so later lines with the
                            // same PackID skip the database.
                            dicPackInfo.Add(tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].PackID, tmpPackInfo);
                        }
                        // OrderedQty is recalculated through the line's pack and its UomID, with
                        // the mode flag "R" passed unchanged to InboundHelper.ExchangeUom. The
                        // result replaces the original value on the entity.
                        tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].OrderedQty = helper.ExchangeUom(tmpPackInfo, tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].UomID, tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].OrderedQty, "R");
                        // ReceivedQty goes through the same pack, UOM and mode as OrderedQty, so
                        // both quantities stay in the same unit after conversion.
                        tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].ReceivedQty = helper.ExchangeUom(tmpPackInfo, tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].UomID, tmpPurchaseOrderInfo.PurchaseOrderDetailInfos[i].ReceivedQty, "R");
                    }
                }
            }

            // 返回采购订单实体
            return tmpPurchaseOrderInfo;
        }

        /// <summary>
        /// 插入采购订单
        /// </summary>
        /// <param name="purchaseOrderInfo">采购订单实体</param>
        /// <returns>采购订单ID</returns>
        public string InserPurchaseOrder(PurchaseOrderInfo purchaseOrderInfo)
        {
            // 根据数据库连接对象DataBase的实例
            DataBase db = new DataBase();
            // 根据数据库链接对象DataBase的实例取得SqlConnection
            DbConnection conn = db.connection;
            // 设置数据库链接对象DataBase的实例取得SqlConnection
            conn.Open();
            // 开启Sql数据库事务
            DbTransaction transaction = conn.BeginTransaction();
            // 根据审计表数据叐ｸБLL类的实例
            AuditDataBLL auditDataBLL = new AuditDataBLL();
            // 初期化采购订单ID
            string poID = string.Empty;

            // All validation and writes sit inside this try, so an exception from any alert or
            // data-layer call reaches the catch. The catch rolls back everything done through db
            // and transaction. The owner existence check and the owner authorization check are
            // called without db or transaction.
            try
            {
                // 根据货主表数据叐ｺBＬL类的实例
                WMS6.IDAL.IOwnerDA ownerDA = WMS6.DALFactory.DataAccess.CreateOwnerDA();
                // 如果货主ID存在
                if (!ownerDA.CheckTradePartnerIDUnique(purchaseOrderInfo.OwnerID, dataBaseID[0]))
                {
                    // 抛出货主不存在异常
                    PublicMethod.GetInstance().ShowAlertMessage("F3100_001", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                }
                else
                {
                    // 判断当前登录用户的可访问的货主
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, purchaseOrderInfo.OwnerID))
                    {
                        // 抛出当前登录用户的不可访问的指定货主异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_002", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                    }
                }


                // 如果供应商ID不为空
                if (!string.IsNullOrEmpty(purchaseOrderInfo.VendorID))
                {
                    // 根据供应商数据叐ｸБLL类的实例
                    WMS6.IDAL.IVendorDA vendorDA = WMS6.DALFactory.DataAccess.CreateVendorDA();
                    // 如果不存在类型为Vendor的货主
                    if (!vendorDA.CheckVendorIDUnique(db, transaction, purchaseOrderInfo.VendorID, dataBaseID[0]))
                    {
                        // 抛出不存在指定供应商异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_003", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                    }
                    else
                    {
                        // 判断当前激活用户对于选择的供应商是否可访问
                        if (!vendorDA.CheckAuthorizationVendorIDUserID(db, transaction, purchaseOrderInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            // 抛出对于选择的供应商当前激活用户不可访问的异常
                            PublicMethod.GetInstance().ShowAlertMessage("F2130_002", this.pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                        }
                    }
                }

                // 如果采购订单ＩＤ字段不等于空
                if (!string.IsNullOrEmpty(purchaseOrderInfo.PoID))
                {
                    // 如果数据库中已有该采购订单
                    if (purchaseOrderDA.CheckPurchaseOrderIDUnique(db, transaction, purchaseOrderInfo.PoID, dataBaseID[0]))
                    {
                        // 抛出订单已存在异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_004", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.PoID });
                    }
                    else
                    {
                        // A caller-supplied PoID is kept only when CheckPurchaseOrderIDUnique
                        // returns false. If it returns true, alert F3100_004 is raised. If PoID is
                        // empty, the next number is generated inside this same transaction.
                        poID = purchaseOrderInfo.PoID;
                    }
                }
                else
                {
                    // 调用存储过程采番采购订单ＩＤ
                    poID = commonMethod.GenNextNumStr(db, transaction, "PURCHASE_ORDER", dataBaseID[0]);
                }

                // 根据货主ＩＤ取得货主信息
                TradePartnerInfo changeTradePartnerInfo = ownerDA.GetTradePartnerByID(db, transaction, purchaseOrderInfo.OwnerID, dataBaseID[0]);
                // 如果货主信息非空可通过货主的参数，为采购订单添加前辍
                if (changeTradePartnerInfo != null && !string.IsNullOrEmpty(changeTradePartnerInfo.OwnerID))
                {
                    // 如果采购订单前辍非空
                    if (!string.IsNullOrEmpty(changeTradePartnerInfo.PoAlphaPrefix))
                    {
                        // 采购订单前辍＋采购订单ＩＤ
                        poID = changeTradePartnerInfo.PoAlphaPrefix + poID;
                    }
                }
                else
                {
                    // 抛出不能取得ＯＷＮＥＲ信息的异常
                    PublicMethod.GetInstance().ShowAlertMessage("F3100_005", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                }

                // The final ID is written back onto the caller's entity before the insert. This
                // makes the header row, its audit record and every detail line share it. The owner
                // prefix above is added to both supplied and generated IDs, so with prefix "PO"
                // and number "1001" the stored ID is "PO1001".
                purchaseOrderInfo.PoID = poID;

                // 设置采购订单的更新者
                purchaseOrderInfo.UpdatedBy = purchaseOrderInfo.CreatedBy;
                // 设置采购订单的创建Date
                purchaseOrderInfo.CreatedDate = DateTime.Now;
                // 设置采购订单的更新Date
                purchaseOrderInfo.UpdatedDate = DateTime.Now;

                // 插入采购订单
                purchaseOrderDA.InsertPurchaseOrder(db, transaction, purchaseOrderInfo, this.dataBaseID);

                // 插入审计
                auditDataBLL.InsertAuditData<PurchaseOrderInfo>(db, transaction, null, purchaseOrderInfo, AuditAction.Insert, this.pubParasInfo.UserID, "PURCHASE_ORDER", this.dataBaseID[0]);

                // 取得采购订单ＩＤ
                poID = purchaseOrderInfo.PoID;

                // 如果采购订单明细实体一览不为空
                if (purchaseOrderInfo.PurchaseOrderDetailInfos != null && purchaseOrderInfo.PurchaseOrderDetailInfos.Count > 0)
                {
                    // Each line takes the header's final PoID and is checked by PoID plus LineID
                    // as a string. Line status, received quantity, rejected quantity, dates and
                    // creator are then overwritten whatever the caller sent. The creator is the
                    // logged-in UserID, while the header's UpdatedBy is copied from the entity's
                    // own CreatedBy.
                    for (Int32 i = 0; i < purchaseOrderInfo.PurchaseOrderDetailInfos.Count; i++)
                    {
                        // 设置采购订单明细订单编号
                        purchaseOrderInfo.PurchaseOrderDetailInfos[i].PoID = poID;
                        // 如果数据库中已有该采购订单
                        if (purchaseOrderDetailDA.CheckPurchaseOrderDetailIDUnique(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[i].PoID, purchaseOrderInfo.PurchaseOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        {
                            // 抛出订单已存在异常
                            PublicMethod.GetInstance().ShowAlertMessage("F3100_006", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.PurchaseOrderDetailInfos[i].PoID, purchaseOrderInfo.PurchaseOrderDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            // 设置采购订单明细状态:未释放
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].Status = "New";
                            // 设置采购订单明细的已收数量
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].ReceivedQty = 0.0M;
                            // 设置采购订单明细的拒收数量
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].RejectedQty = 0.0M;
                            // 设置采购订单明细的创建Date
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].CreatedDate = DateTime.Now;
                            // 设置采购订单明细的更新Date
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].UpdatedDate = DateTime.Now;
                            // 设置采购订单明细的创建者
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            // 设置采购订单明细的更新者
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            // 插入采购订单明细
                            purchaseOrderDetailDA.InsertPurchaseOrderDetail(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[i], this.dataBaseID);

                            // 插入审计
                            auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(db, transaction, null, purchaseOrderInfo.PurchaseOrderDetailInfos[i], AuditAction.Insert, this.pubParasInfo.UserID, "PURCHASE_ORDER_DETAIL", this.dataBaseID[0]);


                        }
                    }


                }

                // 提交数据库事务
                transaction.Commit();

            }
            catch (Exception ex)
            {   // 事务回滚
                // The rollback undoes the header insert, the detail inserts and their audit rows,
                // because all of them were given this transaction. The exception is then passed to
                // CommonErrorHandler with LogType.Log.
                transaction.Rollback();
                // 异常抛出
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                // SQL数据库链接关闭
                conn.Close();
            }

            // 返回采购订单ＩＤ
            return poID;
        }

        /// <summary>
        /// 更新采购订单
        /// </summary>
        /// <param name="purchaseOrderInfo">采购订单实体</param>
        /// <returns>采购订单ID</returns>
        public string UpdatePurchaseOrder(PurchaseOrderInfo purchaseOrderInfo)
        {
            // 初期化采购订单ID
            string poID = string.Empty;
            // No connection or transaction is opened here, so the owner and vendor checks, the
            // before-image read, the header update and the audit run as separate data-layer calls.
            // Detail lines on the entity are not written by this method.
            try
            {
                // 根据货主表数据叐ｺBＬL类的实例
                WMS6.IDAL.IOwnerDA ownerDA = WMS6.DALFactory.DataAccess.CreateOwnerDA();
                // 如果货主ID存在
                if (!ownerDA.CheckTradePartnerIDUnique(purchaseOrderInfo.OwnerID, dataBaseID[0]))
                {
                    // 抛出货主不存在异常
                   PublicMethod.GetInstance().ShowAlertMessage("F3100_001", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                }
                else
                {
                    // 判断当前登录用户的可访问的货主
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, purchaseOrderInfo.OwnerID))
                    {
                        // 抛出当前登录用户的不可访问的指定货主异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_002", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                    }
                }

                // 如果供应商ID不为空
                if (!string.IsNullOrEmpty(purchaseOrderInfo.VendorID))
                {
                    // 根据供应商数据叐ｸБLL类的实例
                    WMS6.IDAL.IVendorDA vendorDA = WMS6.DALFactory.DataAccess.CreateVendorDA();
                    // 如果不存在类型为Vendor的货主
                    if (!vendorDA.CheckVendorIDUnique(purchaseOrderInfo.VendorID, dataBaseID[0]))
                    {
                        // 抛出不存在指定供应商异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_003", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                    }
                    else
                    {
                        // 判断当前激活用户对于选择的供应商是否可访问
                        if (!vendorDA.CheckAuthorizationVendorIDUserID(purchaseOrderInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            // 抛出对于选择的供应商当前激活用户不可访问的异常
                            PublicMethod.GetInstance().ShowAlertMessage("F2130_002", this.pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                        }
                    }
                }

                // 根据采购订单ＩＤ取得指定采购订单
                PurchaseOrderInfo changeBeforePurchaseOrderInfo = purchaseOrderDA.GetPurchaseOrderByID(purchaseOrderInfo.PoID, dataBaseID[0], this.pubParasInfo);

                // 更新采购订单
                if (purchaseOrderDA.UpdatePurchaseOrder(purchaseOrderInfo, dataBaseID) > 0)
                {
                    // The audit records the state read before the update next to the caller's
                    // entity, so the audit row compares old and new header values.
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<PurchaseOrderInfo>(changeBeforePurchaseOrderInfo, purchaseOrderInfo, AuditAction.Update, this.pubParasInfo.UserID, "PURCHASE_ORDER", dataBaseID[0]);
                    // 获取修改后的采购订单编号
                    poID = purchaseOrderInfo.PoID;
                }
            }
            catch (Exception ex)
            {
                // 异常抛出
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }

            // 返回修改后的采购订单编号
            return poID;
        }

        /// <summary>
        /// 删除采购订单
        /// </summary>
        /// <param name="poIDs">采购订单ID</param>
        /// <returns>采购订单ID</returns>
        public string DeletePurchaseOrder(List<string> poIDs)
        {
            // This string collects the ID of each order that was audited as deleted, with a
            // trailing comma. It is only trimmed after the connection closes.
            string deletedPoIDs = string.Empty;
            // 根据数据库连接对象DataBase的实例
            DataBase myDataBase = new DataBase();
            // 根据数据库链接对象DataBase的实例取得SqlConnection
            DbConnection conn = myDataBase.connection;
            // 设置数据库链接对象DataBase的实例取得SqlConnection
            conn.Open();
            // 开启Sql数据库事务
            DbTransaction transaction = conn.BeginTransaction();
            // Before-images of every order and its lines are loaded inside the transaction before
            // anything is deleted, because the audit rows written afterwards need the removed
            // data. An ID that matches no order returns null, and assigning
            // PurchaseOrderDetailInfos on null then throws, which rolls back the whole batch.
            try
            {
                // 用于存储删除前的采购订单信息
                List<PurchaseOrderInfo> purchaseOrderInfoList = new List<PurchaseOrderInfo>();
                // 采购订单实体类
                PurchaseOrderInfo purchaseOrderInfo = null;
                // 遍历采购订单ＩＤ一览
                foreach (string poID in poIDs)
                {
                    // 根据采购订单ＩＤ取得采购订单实体
                    purchaseOrderInfo = purchaseOrderDA.GetPurchaseOrderByID(myDataBase, transaction, poID, dataBaseID[0], this.pubParasInfo);
                    // 采购订单明细取得
                    purchaseOrderInfo.PurchaseOrderDetailInfos = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(myDataBase, transaction, poID, dataBaseID[0], this.pubParasInfo);
                    // purchaseOrderInfoList is built in the same order as poIDs. The audit loop
                    // below pairs poIDs[i] with purchaseOrderInfoList[i] by index, so the two
                    // lists must keep the same length and order.
                    purchaseOrderInfoList.Add(purchaseOrderInfo);
                }
                // 根据审计表数据叐ｸБLL类的实例
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // 删除采购订单明细
                purchaseOrderDetailDA.DeletePurchaseOrderDetail(myDataBase, transaction, poIDs, dataBaseID);


                // 删除采购订单
                if (purchaseOrderDA.DeletePurchaseOrder(myDataBase, transaction, poIDs, dataBaseID) > 0)
                {
                    // Audit rows are written only when the header delete reports at least one
                    // affected row. In that case every ID in poIDs is audited and added to the
                    // result, whether or not each ID was removed. The detail delete just above
                    // runs before the header delete, and both use the same transaction.
                    for (Int32 i = 0; i < poIDs.Count; i++)
                    {
                        // 审计表插入数据
                        auditDataBLL.InsertAuditData<PurchaseOrderInfo>(myDataBase, transaction, purchaseOrderInfoList[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "PURCHASE_ORDER", this.dataBaseID[0]);
                        // 采购订单明细一览如果不为空
                        if (purchaseOrderInfoList[i].PurchaseOrderDetailInfos != null && purchaseOrderInfoList[i].PurchaseOrderDetailInfos.Count > 0)
                        {
                            // 审计表插入数据
                            for (Int32 j = 0; j < purchaseOrderInfoList[i].PurchaseOrderDetailInfos.Count; j++)
                            {
                                // 审计表插入数据
                                auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(myDataBase, transaction, purchaseOrderInfoList[i].PurchaseOrderDetailInfos[j], null, AuditAction.Delete, this.pubParasInfo.UserID, "PURCHASE_ORDER_DETAIL", this.dataBaseID[0]);

                            }

                        }
                        // 设置删除后的采购订单编号拼接串
                        deletedPoIDs = deletedPoIDs + poIDs[i] + ",";
                    }
                }

                // 提交数据库事务
                transaction.Commit();
            }
            catch (Exception ex)
            {   // 事务回滚
                // The rollback restores the detail rows, the header rows and the audit rows
                // written so far, because each of those calls received this transaction.
                transaction.Rollback();
                // 异常抛出
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                // SQL数据库链接关闭
                conn.Close();
            }

            // 删除后的采购订单编号拼接串不为空
            if (deletedPoIDs.Length > 0)
            {
                // 返回实际删除后的采购订单编号拼接串，例如：boi001,boi002
                return deletedPoIDs.Substring(0, deletedPoIDs.Length - 1);
            }
            else
            {
                // An empty result is returned when poIDs is empty or when the header delete
                // affects no rows. Otherwise the trailing comma is cut off, so ["A","B"]
                // accumulates "A,B," and returns "A,B".
                return "";
            }

        }

        /// <summary>
        /// 关闭采购订单
        /// </summary>
        /// <param name="poIDs">订单号列表</param>
        /// <returns>订单号,逗号分割</returns>
        public string ClosePurchaseOrder(List<string> poIDs)
        {
            // 返回结果
            string result = string.Empty;
            // 数据库ID
            string dbID = this.dataBaseID[0];
            // A null or empty list skips all work and returns an empty string. Each order then
            // gets its own connection and transaction, so a failure on one order leaves the orders
            // already closed committed.
            if (poIDs != null && poIDs.Count > 0)
            {
                for (int i = 0; i < poIDs.Count; i++)
                {
                    // 根据数据库连接对象DataBase的实例
                    DataBase myDataBase = new DataBase();
                    // 根据数据库链接对象DataBase的实例取得SqlConnection
                    DbConnection conn = myDataBase.connection;
                    // 设置数据库链接对象DataBase的实例取得SqlConnection
                    conn.Open();
                    // 开启Sql数据库事务
                    DbTransaction transaction = conn.BeginTransaction();
                    // The header status and the detail status are both set to
                    // PurchaseOrderStatus.Closed in one transaction, so an order is closed
                    // completely or not at all.
                    try
                    {
                        // 将采购订单状态设置为关闭状态
                        string poStatus = PurchaseOrderStatus.Closed;
                        // 更新采购订单表
                        purchaseOrderDA.UpdatePurchaseOrderStatus(myDataBase, transaction, poIDs[i], poStatus, dbID, pubParasInfo.UserID);
                        // 更新采购订单明细表
                        purchaseOrderDetailDA.UpdatePurchaseOrderDetailStatus(myDataBase, transaction, poIDs[i], poStatus, dbID, pubParasInfo.UserID);
                        // 提交数据库事务
                        transaction.Commit();
                        // An ID is added only after its commit succeeds, so the result lists
                        // exactly the orders that were closed.
                        result += poIDs[i] + ",";
                    }
                    catch (Exception)
                    {   // 事务回滚
                        // The exception is not logged or rethrown here. The failed order is simply
                        // left out of the result and the loop moves on to the next ID.
                        transaction.Rollback();
                    }
                    finally
                    {
                        // SQL数据库链接关闭
                        conn.Close();
                    }
                }
            }
            // The trailing comma is removed. For ["P1","P2","P3"] where P2 fails, result is
            // "P1,P3," and the method returns "P1,P3".
            return (string.IsNullOrEmpty(result)) ? "" : result.Substring(0, result.Length - 1);
        }

        /// <summary>
        /// 插入采购订单
        /// </summary>
        /// <param name="purchaseOrderInfo">采购订单实体</param>
        /// <returns>采购订单ID</returns>
        public string InserOnLinePurchaseOrder(PurchaseOrderInfo purchaseOrderInfo)
        {
            // 根据数据库连接对象DataBase的实例
            DataBase db = new DataBase();
            // 根据数据库链接对象DataBase的实例取得SqlConnection
            DbConnection conn = db.connection;
            // 设置数据库链接对象DataBase的实例取得SqlConnection
            conn.Open();
            // 开启Sql数据库事务
            DbTransaction transaction = conn.BeginTransaction();
            // 根据审计表数据叐ｸБLL类的实例
            AuditDataBLL auditDataBLL = new AuditDataBLL();
            // 初期化采购订单ID
            string poID = string.Empty;

            // This follows InserPurchaseOrder step by step. In addition, each detail line's SKU is
            // looked up under the line's own OwnerID inside the transaction and must have IsActive
            // "Y". The line's price, cube and weight totals are then calculated from the SKU
            // master instead of taken from the caller.
            try
            {
                // 根据货主表数据叐ｺBＬL类的实例
                WMS6.IDAL.IOwnerDA ownerDA = WMS6.DALFactory.DataAccess.CreateOwnerDA();
                // 如果货主ID存在
                if (!ownerDA.CheckTradePartnerIDUnique(purchaseOrderInfo.OwnerID, dataBaseID[0]))
                {
                    // 抛出货主不存在异常
                    PublicMethod.GetInstance().ShowAlertMessage("F3100_001", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                }
                else
                {
                    // 判断当前登录用户的可访问的货主
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, purchaseOrderInfo.OwnerID))
                    {
                        // 抛出当前登录用户的不可访问的指定货主异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_002", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                    }
                }


                // 如果供应商ID不为空
                if (!string.IsNullOrEmpty(purchaseOrderInfo.VendorID))
                {
                    // 根据供应商数据叐ｸБLL类的实例
                    WMS6.IDAL.IVendorDA vendorDA = WMS6.DALFactory.DataAccess.CreateVendorDA();
                    // 如果不存在类型为Vendor的货主
                    if (!vendorDA.CheckVendorIDUnique(db, transaction, purchaseOrderInfo.VendorID, dataBaseID[0]))
                    {
                        // 抛出不存在指定供应商异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_003", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                    }
                    else
                    {
                        // 判断当前激活用户对于选择的供应商是否可访问
                        if (!vendorDA.CheckAuthorizationVendorIDUserID(db, transaction, purchaseOrderInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            // 抛出对于选择的供应商当前激活用户不可访问的异常
                            PublicMethod.GetInstance().ShowAlertMessage("F2130_002", this.pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                        }
                    }
                }

                // 如果采购订单ＩＤ字段不等于空
                if (!string.IsNullOrEmpty(purchaseOrderInfo.PoID))
                {
                    // 如果数据库中已有该采购订单
                    if (purchaseOrderDA.CheckPurchaseOrderIDUnique(db, transaction, purchaseOrderInfo.PoID, dataBaseID[0]))
                    {
                        // 抛出订单已存在异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_004", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.PoID });
                    }
                    else
                    {
                        // A supplied PoID is used only when CheckPurchaseOrderIDUnique returns
                        // false. Otherwise alert F3100_004 is raised, and an empty PoID gets a
                        // generated number in this transaction.
                        poID = purchaseOrderInfo.PoID;
                    }
                }
                else
                {
                    // 调用存储过程采番采购订单ＩＤ
                    poID = commonMethod.GenNextNumStr(db, transaction, "PURCHASE_ORDER", dataBaseID[0]);
                }

                // 根据货主ＩＤ取得货主信息
                TradePartnerInfo changeTradePartnerInfo = ownerDA.GetTradePartnerByID(db, transaction, purchaseOrderInfo.OwnerID, dataBaseID[0]);
                // 如果货主信息非空可通过货主的参数，为采购订单添加前辍
                if (changeTradePartnerInfo != null && !string.IsNullOrEmpty(changeTradePartnerInfo.OwnerID))
                {
                    // 如果采购订单前辍非空
                    if (!string.IsNullOrEmpty(changeTradePartnerInfo.PoAlphaPrefix))
                    {
                        // 采购订单前辍＋采购订单ＩＤ
                        poID = changeTradePartnerInfo.PoAlphaPrefix + poID;
                    }
                }
                else
                {
                    // 抛出不能取得ＯＷＮＥＲ信息的异常
                    PublicMethod.GetInstance().ShowAlertMessage("F3100_005", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                }

                // The prefixed ID is stored on the entity before the header insert, so the header,
                // its audit row and the lines below all use the same value. The line totals
                // computed afterwards are each the SKU figure times OrderedQty as a double. For
                // example, NetPrice 2.5 with OrderedQty 4 gives UnitPrice 2.5 and TotalPrice 10.0,
                // and Cube 0.1 gives TotalCube 0.4.
                purchaseOrderInfo.PoID = poID;

                // 设置采购订单的更新者
                purchaseOrderInfo.UpdatedBy = purchaseOrderInfo.CreatedBy;
                // 设置采购订单的创建Date
                purchaseOrderInfo.CreatedDate = DateTime.Now;
                // 设置采购订单的更新Date
                purchaseOrderInfo.UpdatedDate = DateTime.Now;

                // 插入采购订单
                purchaseOrderDA.InsertPurchaseOrder(db, transaction, purchaseOrderInfo, this.dataBaseID);

                // 插入审计
                auditDataBLL.InsertAuditData<PurchaseOrderInfo>(db, transaction, null, purchaseOrderInfo, AuditAction.Insert, this.pubParasInfo.UserID, "PURCHASE_ORDER", this.dataBaseID[0]);

                // 取得采购订单ＩＤ
                poID = purchaseOrderInfo.PoID;

                // 如果采购订单明细实体一览不为空
                if (purchaseOrderInfo.PurchaseOrderDetailInfos != null && purchaseOrderInfo.PurchaseOrderDetailInfos.Count > 0)
                {
                    //商品主数据不存在非法的校验
                    for (Int32 i = 0; i < purchaseOrderInfo.PurchaseOrderDetailInfos.Count; i++)
                    {
                        // 设置采购订单明细订单编号
                        purchaseOrderInfo.PurchaseOrderDetailInfos[i].PoID = poID;
                        // 如果数据库中已有该采购订单
                        if (purchaseOrderDetailDA.CheckPurchaseOrderDetailIDUnique(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[i].PoID, purchaseOrderInfo.PurchaseOrderDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        {
                            // 抛出订单已存在异常
                            PublicMethod.GetInstance().ShowAlertMessage("F3100_006", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.PurchaseOrderDetailInfos[i].PoID, purchaseOrderInfo.PurchaseOrderDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            // 获取商品主数据
                            SkuInfo tmpSkuInfo = skuDA.GetSkuByID(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[i].OwnerID, purchaseOrderInfo.PurchaseOrderDetailInfos[i].SkuID, dataBaseID[0]);
                            // 掩饰用于不存在，或非有效状态
                            if (tmpSkuInfo == null || string.IsNullOrEmpty(tmpSkuInfo.SkuID) || tmpSkuInfo.IsActive != "Y")
                            {
                                // 抛出采购订单明细商品不存在或非有效异常
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.PurchaseOrderDetailInfos[i].SkuID });
                            }

                            // 商品主数量单价
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].UnitPrice = Convert.ToDouble(tmpSkuInfo.NetPrice);
                            // 商品主数量总体积
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].TotalCube = Convert.ToDouble(tmpSkuInfo.Cube) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[i].OrderedQty);
                            // 商品主数量总毛重
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].TotalGrossWeight = Convert.ToDouble(tmpSkuInfo.GrossWgt) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[i].OrderedQty);
                            // 商品主数量总净重
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].TotalNetWeight = Convert.ToDouble(tmpSkuInfo.NetWgt) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[i].OrderedQty);
                            // 商品主数量总金额
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].TotalPrice = Convert.ToDouble(tmpSkuInfo.NetPrice) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[i].OrderedQty);
                            // 设置采购订单明细状态:未释放
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].Status = "New";
                            // 设置采购订单明细的已收数量
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].ReceivedQty = 0.0M;
                            // 设置采购订单明细的拒收数量
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].RejectedQty = 0.0M;
                            // 设置采购订单明细的创建Date
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].CreatedDate = DateTime.Now;
                            // 设置采购订单明细的更新Date
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].UpdatedDate = DateTime.Now;
                            // 设置采购订单明细的创建者
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            // 设置采购订单明细的更新者
                            purchaseOrderInfo.PurchaseOrderDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            // 插入采购订单明细
                            purchaseOrderDetailDA.InsertPurchaseOrderDetail(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[i], this.dataBaseID);

                            // 插入审计
                            auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(db, transaction, null, purchaseOrderInfo.PurchaseOrderDetailInfos[i], AuditAction.Insert, this.pubParasInfo.UserID, "PURCHASE_ORDER_DETAIL", this.dataBaseID[0]);


                        }
                    }


                }

                // 提交数据库事务
                transaction.Commit();

            }
            catch (Exception ex)
            {   // 事务回滚
                // The rollback covers the header, the detail lines, the SKU reads and the audit
                // rows written through db and transaction. The exception then goes to
                // CommonErrorHandler with LogType.Log.
                transaction.Rollback();
                // 异常抛出
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                // SQL数据库链接关闭
                conn.Close();
            }

            // 返回采购订单ＩＤ
            return poID;
        }

        /// <summary>
        /// 修改采购订单
        /// </summary>
        /// <param name="purchaseOrderInfo">采购订单实体</param>
        /// <returns>采购订单ID</returns>
        public string UpdateOnLinePurchaseOrder(PurchaseOrderInfo purchaseOrderInfo)
        {
            // 根据数据库连接对象DataBase的实例
            DataBase db = new DataBase();
            // 根据数据库链接对象DataBase的实例取得SqlConnection
            DbConnection conn = db.connection;
            // 设置数据库链接对象DataBase的实例取得SqlConnection
            conn.Open();
            // 开启Sql数据库事务
            DbTransaction transaction = conn.BeginTransaction();
            // 初期化采购订单ID
            string poID = string.Empty;
            // A transaction is opened, but the owner checks, the vendor checks and the
            // before-image read above the update are called without db or transaction. Only the
            // header update and the detail replacement below receive them.
            try
            {
                // 根据货主表数据叐ｺBＬL类的实例
                WMS6.IDAL.IOwnerDA ownerDA = WMS6.DALFactory.DataAccess.CreateOwnerDA();
                // 如果货主ID存在
                if (!ownerDA.CheckTradePartnerIDUnique(purchaseOrderInfo.OwnerID, dataBaseID[0]))
                {
                    // 抛出货主不存在异常
                    PublicMethod.GetInstance().ShowAlertMessage("F3100_001", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                }
                else
                {
                    // 判断当前登录用户的可访问的货主
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, purchaseOrderInfo.OwnerID))
                    {
                        // 抛出当前登录用户的不可访问的指定货主异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_002", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.OwnerID });
                    }
                }

                // 如果供应商ID不为空
                if (!string.IsNullOrEmpty(purchaseOrderInfo.VendorID))
                {
                    // 根据供应商数据叐ｸБLL类的实例
                    WMS6.IDAL.IVendorDA vendorDA = WMS6.DALFactory.DataAccess.CreateVendorDA();
                    // 如果不存在类型为Vendor的货主
                    if (!vendorDA.CheckVendorIDUnique(purchaseOrderInfo.VendorID, dataBaseID[0]))
                    {
                        // 抛出不存在指定供应商异常
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_003", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                    }
                    else
                    {
                        // 判断当前激活用户对于选择的供应商是否可访问
                        if (!vendorDA.CheckAuthorizationVendorIDUserID(purchaseOrderInfo.VendorID, dataBaseID[0], pubParasInfo))
                        {
                            // 抛出对于选择的供应商当前激活用户不可访问的异常
                           PublicMethod.GetInstance().ShowAlertMessage("F2130_002", this.pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.VendorID });
                        }
                    }
                }

                // 根据采购订单ＩＤ取得指定采购订单
                PurchaseOrderInfo changeBeforePurchaseOrderInfo = purchaseOrderDA.GetPurchaseOrderByID(purchaseOrderInfo.PoID, dataBaseID[0], this.pubParasInfo);

                // 更新采购订单
                if (purchaseOrderDA.UpdatePurchaseOrder(db, transaction, purchaseOrderInfo, dataBaseID) > 0)
                {
                    // This audit call uses the overload without db or transaction, while the
                    // detail audit calls below pass both.
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<PurchaseOrderInfo>(changeBeforePurchaseOrderInfo, purchaseOrderInfo, AuditAction.Update, this.pubParasInfo.UserID, "PURCHASE_ORDER", dataBaseID[0]);
                    // poID is taken from the stored order and not from the caller's entity. The
                    // old detail lines are then deleted and the new ones are inserted under that
                    // stored ID.
                    poID = changeBeforePurchaseOrderInfo.PoID;

                    //更新采购订单明细
                    if (purchaseOrderInfo.PurchaseOrderDetailInfos != null && purchaseOrderInfo.PurchaseOrderDetailInfos.Count > 0)
                    {
                        //原明细数据写入审计
                        if (changeBeforePurchaseOrderInfo.PurchaseOrderDetailInfos != null && changeBeforePurchaseOrderInfo.PurchaseOrderDetailInfos.Count > 0)
                        {
                            // Old lines are replaced only when the caller sent at least one new
                            // line. An empty or null detail list leaves the existing lines
                            // untouched and changes only the header.
                            for (Int32 i = 0; i < changeBeforePurchaseOrderInfo.PurchaseOrderDetailInfos.Count; i++)
                            {
                                // Each previous line is audited as a Delete before the rows are
                                // removed, so the audit trail holds the replaced values. This only
                                // happens when the fetched order carries detail lines.
                                auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(db, transaction, changeBeforePurchaseOrderInfo.PurchaseOrderDetailInfos[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "PURCHASE_ORDER_DETAIL", dataBaseID[0]);
                            }
                        }

                        //删除原明细数据
                        purchaseOrderDetailDA.DeletePurchaseOrderDetail(db, transaction, new List<String>(){poID}, dataBaseID);

                        //商品主数据不存在非法的校验
                        for (Int32 j = 0; j < purchaseOrderInfo.PurchaseOrderDetailInfos.Count; j++)
                        {
                            // 获取商品主数据
                            SkuInfo tmpSkuInfo = skuDA.GetSkuByID(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[j].OwnerID, purchaseOrderInfo.PurchaseOrderDetailInfos[j].SkuID, dataBaseID[0]);
                            // 掩饰用于不存在，或非有效状态
                            if (tmpSkuInfo == null || string.IsNullOrEmpty(tmpSkuInfo.SkuID) || tmpSkuInfo.IsActive != "Y")
                            {
                                // 抛出采购订单明细商品不存在或非有效异常
                                PublicMethod.GetInstance().ShowAlertMessage("F7100_001", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderInfo.PurchaseOrderDetailInfos[j].SkuID });
                            }

                            //设置值信息
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].PoID = poID;
                            // Lines are renumbered in steps of ten by position, whatever LineID
                            // the caller sent. The first line becomes 10 and the third becomes 30.
                            // This keeps line numbers unique across the reinserted set.
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].LineID = (j + 1) * 10;
                            // Because every line is deleted and inserted again, creator and
                            // creation date are reset to the current user and time. Unlike the
                            // insert methods, Status, ReceivedQty and RejectedQty keep the values
                            // the caller supplied.
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].CreatedBy = pubParasInfo.UserID;
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].CreatedDate = DateTime.Now;
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].UpdatedBy = pubParasInfo.UserID;
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].UpdatedDate = DateTime.Now;
                            // 商品主数量单价
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].UnitPrice = Convert.ToDouble(tmpSkuInfo.NetPrice);
                            // 商品主数量总体积
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].TotalCube = Convert.ToDouble(tmpSkuInfo.Cube) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[j].OrderedQty);
                            // 商品主数量总毛重
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].TotalGrossWeight = Convert.ToDouble(tmpSkuInfo.GrossWgt) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[j].OrderedQty);
                            // 商品主数量总净重
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].TotalNetWeight = Convert.ToDouble(tmpSkuInfo.NetWgt) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[j].OrderedQty);
                            // 商品主数量总金额
                            purchaseOrderInfo.PurchaseOrderDetailInfos[j].TotalPrice = Convert.ToDouble(tmpSkuInfo.NetPrice) * Convert.ToDouble(purchaseOrderInfo.PurchaseOrderDetailInfos[j].OrderedQty);

                            //插入数据
                            purchaseOrderDetailDA.InsertPurchaseOrderDetail(db, transaction, purchaseOrderInfo.PurchaseOrderDetailInfos[j], this.dataBaseID);

                            //设置审计日志
                            auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(db, transaction, null, purchaseOrderInfo.PurchaseOrderDetailInfos[j], AuditAction.Insert, this.pubParasInfo.UserID, "PURCHASE_ORDER_DETAIL", this.dataBaseID[0]);

                        }

                        //赋值主表主键
                        poID = purchaseOrderInfo.PoID;

                    }
                }

                // The commit is reached even when the header update affects no rows. In that case
                // nothing was written through the transaction and poID stays empty.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes the header update, the detail delete, the detail inserts and
                // the detail audit rows made through this transaction. The exception is then
                // handed to CommonErrorHandler.
                transaction.Rollback();
                // 异常抛出
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                // The connection is closed in finally, so it is released whether the method
                // commits or rolls back.
                conn.Close();
            }

            // 返回修改后的采购订单编号
            return poID;
        }
    }
}
