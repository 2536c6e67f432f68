/*
 * Manages owner transfers, which move stock from one owner and SKU to another owner and SKU while
 * the stock stays where it is. The lifecycle is create, allocate, confirm, revert allocation and
 * delete. Each instance resolves its warehouse to a database ID list in the constructor and passes
 * the first entry to every data-access call, while the static data-access objects are shared by
 * all instances. Allocation reserves stock by writing transfer pick detail rows and raising picked
 * quantities on the lot, lot-location-LPN and SKU-location records. Confirmation reads those pick
 * rows back and posts moves to the target owner, while revert subtracts the same quantities and
 * deletes the pick rows. Header status is recalculated from line statuses after each step, so
 * transfers are expected to go through insert and allocate, then execute or revert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class OwnerTransferBLL
    {
        /// <summary>
        /// The data-access objects are static: each is created once when the type is first used and
        /// is shared by every instance and thread. Only dataBaseID and pubParasInfo differ per
        /// instance.
        /// </summary>
        private static readonly IOwnerTransferDA transferDA = DataAccess.CreateOwnerTransferDA();
        private static readonly IOwnerTransferDetailDA transferDetailDA = DataAccess.CreateOwnerTransferDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly IInvLotDA invlotDA = DataAccess.CreateInvLotDA();
        private static readonly ITransferPickDetailDA itransferPickDetailDA = DataAccess.CreateTransferPickDetailDA();
        private static readonly IInvSkuLocDA invskuloc = DataAccess.CreateInvSkuLocDA();
        private static readonly ITransferPickDetailDA iTransferPickDetailDA = DataAccess.CreateTransferPickDetailDA();
        private static readonly ILotAttributeDA iLotattributeDA = DataAccess.CreateLotAttributeDA();

        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly IInventoryMgtDA inventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        private static readonly IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();
        private static readonly IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        /// <summary>
        /// Holds the database IDs for the current warehouse as returned by GetDataBaseID, and every
        /// method uses only element 0. It stays null with the parameterless constructor, an empty
        /// warehouse or an unmapped warehouse, and indexing dataBaseID[0] then raises
        /// NullReferenceException.
        /// </summary>
        private List<string> dataBaseID = null;
        #region 服务基础设施
        /// <summary>
        /// Supplies the caller's UserID and UserLanguage and is set only by the PubParasInfo
        /// constructor when the warehouse resolves. Methods that read pubParasInfo.UserID or
        /// UserLanguage therefore need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public OwnerTransferBLL()
        {
            
        }
        /// <summary>
        /// 构造函数 仓库初始化
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public OwnerTransferBLL(string currentWH)
        {
            // An empty warehouse raises alert C002, and a warehouse with no database mapping
            // raises C001. In either case dataBaseID is left null, and this constructor never sets
            // pubParasInfo.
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
        /// 构造函数 仓库初始化
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数(引用类型)</param>
        public OwnerTransferBLL(PubParasInfo tempPubParasInfo)
        {
            // Resolves the warehouse the same way as the string constructor, but alerts use the
            // caller's language and the parameters are kept only when a database ID list was
            // found. tempPubParasInfo must not be null, because CurrentWH is read before any
            // check.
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
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        /// <summary>
        /// 取得OwnerTransfer列表
        /// </summary>
        /// <param name="transferQuery">查询参数</param>
        /// <returns>OwnerTransfer列表</returns>
        public DataSet GetInvOwnerTransferInfoByQueryEntity(OwnerTransferQueryEntity transferQuery)
        {
            // Each non-empty filter adds one fragment made of the column name followed by the raw
            // filter value, and empty filters add nothing. A query with no filters therefore sends
            // an empty list, and GetOwnerTransferByQueryList receives both the fragments and the
            // whole query entity.
            List<string> strSqlForGet = new List<string>();
            if (!string.IsNullOrEmpty(transferQuery.TransferID))
            {
                strSqlForGet.Add(" TRANSFER_ID " + transferQuery.TransferID); 
            }
            if (!string.IsNullOrEmpty(transferQuery.ExternalTransferID))
            {
                strSqlForGet.Add(" EXTERNAL_TRANSFER_ID " + transferQuery.ExternalTransferID);             
            }
            if (!string.IsNullOrEmpty(transferQuery.Status))
            {
                strSqlForGet.Add(" STATUS " + transferQuery.Status); 
            }
            if (!string.IsNullOrEmpty(transferQuery.TransferType))
            {
                strSqlForGet.Add(" TRANSFER_TYPE " + transferQuery.TransferType);  
            }
            DataSet dataSet = transferDA.GetOwnerTransferByQueryList(strSqlForGet, transferQuery, dataBaseID[0]);
            return dataSet;
        }
        /// <summary>
        /// 取得OwnerTransfer信息
        /// </summary>
        /// <param name="transferID">OwnerTransfer主键</param>
        /// <returns>OwnerTransfer信息</returns>
        public OwnerTransferInfo GetOwnerTransferInfoByID(string transferID)
        {
            // The header, the detail lines and the transfer pick details are three separate reads
            // outside any transaction. When the header is missing, the method returns null without
            // reading the children.
            OwnerTransferInfo transferInfo = transferDA.GetOwnerTransferByID(transferID, dataBaseID[0]);
            if (transferInfo != null)
            {
                transferInfo.OwnerTransferDetailInfos = transferDetailDA.GetOwnerTransferDetailListByID(transferID, dataBaseID[0]);
                transferInfo.TransferPickDetailInfos = itransferPickDetailDA.GetTransferPickDetailByOrderID(transferID, dataBaseID[0]);
            }
            return transferInfo;
        }
        /// <summary>
        /// 转储单新增
        /// </summary>
        /// <param name="transferInfo">转储单实体</param>
        /// <returns>转储单ID</returns>
        public string InsertOwnerTransferInfo(OwnerTransferInfo transferInfo)
        {

            // One connection and transaction is shared by transfer number generation, the header
            // insert and the audit write, so the insert and its audit commit or roll back
            // together.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strTransferID = string.Empty;
            try
            {
                //检查货主
                if (!ownerDA.CheckTradePartnerIDUnique(transferInfo.FromOwnerID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5300_001", pubParasInfo.UserLanguage, new List<string>() { transferInfo.FromOwnerID });
                }
                else
                {
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, transferInfo.FromOwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5300_002", pubParasInfo.UserLanguage, new List<string>() { transferInfo.FromOwnerID });
                    }
                }
                if (!ownerDA.CheckTradePartnerIDUnique(transferInfo.ToOwnerID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5300_003", pubParasInfo.UserLanguage, new List<string>() { transferInfo.ToOwnerID });
                }
                else
                {
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, transferInfo.ToOwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5300_004", pubParasInfo.UserLanguage, new List<string>() { transferInfo.ToOwnerID });
                    }
                }
                //生成基本信息
                transferInfo.TransferID = commonMethod.GenNextNumStr(db, trans, "TRANSFER", dataBaseID[0]);
                transferInfo.UpdatedBy = transferInfo.CreatedBy;
                transferInfo.CreatedDate = System.DateTime.Now;
                transferInfo.UpdatedDate = System.DateTime.Now;
                // The ID is returned only when the insert reports at least one row and the audit
                // write after it does not throw. A zero-row insert still commits but leaves the
                // returned string empty.
                if (transferDA.InsertOwnerTransfer(db, trans, transferInfo, dataBaseID[0]) > 0)
                {
                    //新增审计
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData(db, trans, (OwnerTransferInfo)null, transferInfo, AuditAction.Insert, pubParasInfo.UserID, "TRANSFER",dataBaseID[0]);
                    strTransferID = transferInfo.TransferID;
                }
                trans.Commit();
            }
            catch (System.Exception ex)
            {
                // Any failure in validation, numbering, insert or audit rolls back the whole
                // transaction and goes to ErrorHandler. The finally block closes the connection on
                // every path.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return strTransferID;
        }
        /// <summary>
        /// 删除OwnerTransfer
        /// </summary>
        /// <param name="transferID">要删除的OwnerTransfer ID列表</param>
        /// <returns>已删除的OwnerTransfer ID，以逗号分隔</returns>
        public string DeleteOwnerTransferInfo(List<string> transferID)
        {
            // One transaction covers every ID in the list, so after an exception none of the
            // headers or their children are removed.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strTransferID = string.Empty;
            try
            {
                //批量删除存在的主表和细表
                List<OwnerTransferInfo> oldOwnerTransferInfos = new List<OwnerTransferInfo>();
                OwnerTransferInfo oldTransferInfo = null;
                // For each ID, the old header is read for the audit record, then its transfer pick
                // details and detail lines are deleted. This leaves no child row pointing at a
                // header removed in the next step.
                foreach (string transfer in transferID)
                {
                    oldTransferInfo =  transferDA.GetOwnerTransferByID(db, trans, transfer, dataBaseID[0]);
                    oldOwnerTransferInfos.Add(oldTransferInfo);
                    //根据ID删除TransferPickDetail
                    iTransferPickDetailDA.DeleteTransferPickDetail(db, trans, transfer, dataBaseID[0]);
                    //第一步：根据ID删除OwnerTransferDetail
                    transferDetailDA.DeleteOwnerTransferDetail(db, trans, transfer, dataBaseID[0]);
                }
                //第二步：TRANSFER删除
                AuditDataBLL auditer = new AuditDataBLL();
                // All headers are deleted in one call, and audits and the returned ID list are
                // produced only when that call reports affected rows. Example: IDs T1 and T2 give
                // audit rows for both and return "T1,T2", because the final Substring strips the
                // trailing comma.
                if (transferDA.DeleteOwnerTransfer(db, trans, transferID, dataBaseID[0]) > 0)
                {
                    //执行批量删除审计 
                    for (int i = 0; i < oldOwnerTransferInfos.Count; i++)
                    {
                        // oldOwnerTransferInfos has one entry per input ID in the same order, so
                        // index i pairs each audit with transferID[i]. An ID whose header was not
                        // found contributes a null entry.
                        auditer.InsertAuditData(db, trans, oldOwnerTransferInfos[i], (OwnerTransferInfo)null, AuditAction.Delete, pubParasInfo.UserID, "CONST_OWNER_TRANSFER", dataBaseID[0]);                        
                        strTransferID = strTransferID + transferID[i] + ",";
                    }
                    strTransferID = strTransferID.Substring(0, strTransferID.Length - 1);
                }
                trans.Commit();
            }
            catch (System.Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return strTransferID;
        }

        /// <summary>
        /// 单个Transfer状态判断
        /// </summary>
        /// <param name="transferDetailInfos">明细集</param>
        /// <returns>订单状态</returns>
        private string GetOwnerTransferInfoStatus(List<OwnerTransferDetailInfo> transferDetailInfos)
        {
            // Returns Confirmed only when every line is Confirmed and New otherwise, with no
            // intermediate status. Example: three lines with two Confirmed give New. An empty list
            // gives Confirmed because 0 equals 0, and a null list throws.
            string orderStatus = string.Empty;
            int confirmCount = 0;
            for (int i = 0; i < transferDetailInfos.Count; i++)
            {
                if (transferDetailInfos[i].Status == OwnerTransferStatus.Confirmed)
                {
                    confirmCount++;
                }
            }
            if (confirmCount == transferDetailInfos.Count)
            {
                orderStatus = OwnerTransferStatus.Confirmed;
            }
            else
            {
                orderStatus = OwnerTransferStatus.New;
            }
            return orderStatus;
        }

        /// <summary>
        /// Allocates each New or PartAllocated line of the transfer against the source owner's
        /// stock, using a search shaped by the SKU's rotation rule. Each line runs in its own
        /// transaction, so lines succeed or fail independently, and a line commits only when its
        /// whole remaining ToQty is covered. Afterwards the header is set to Allocated or
        /// PartAllocated from the number of committed lines.
        /// </summary>
        public string TransferAllocate(string transferID, string updatedBy)
        {
            string message = string.Empty;
            //查询Detail状态为New和Paritally_Allocated的UOM出项明细
            string strWhere = string.Empty;
            // The status filter is a SQL fragment built only from status constants, and transferID
            // is passed to the data layer separately.
            strWhere = "  AND  (STATUS ='" + OwnerTransferStatus.New + "' OR STATUS ='" + OwnerTransferStatus.PartAllocated + "')";
            List<OwnerTransferDetailInfo> transferDetails = transferDetailDA.GetOwnerTransferDetailListByStatus(transferID, strWhere, dataBaseID[0]);
            // Counts lines that were fully allocated and committed. At the end this count is
            // compared with the number of selected lines to choose the header status.
            int allocateSuccessSum = 0;//分配成功总数

            if (transferDetails != null && transferDetails.Count > 0)
            {
                // These caches live for one call and are shared by all lines. A SKU, rotation rule
                // or lot read for an earlier line is reused without another query.
                Dictionary<string, SkuInfo> dicSku = new Dictionary<string, SkuInfo>();
                Dictionary<string, RotationRuleInfo> dicRr = new Dictionary<string, RotationRuleInfo>();
                Dictionary<string, PackInfo> dicPack = new Dictionary<string, PackInfo>();

                // Holds lot records whose AllocatedQty is raised in memory as this call allocates.
                // A later line drawing on the same lot therefore sees the reduced availability
                // without re-reading the lot.
                Dictionary<string, InvLotInfo> dicInvLot = new Dictionary<string, InvLotInfo>();
                OutboundMgtBLL outBoundMgr = new OutboundMgtBLL(pubParasInfo);

                // Holds the remaining quantity for the current line. It is reset to ToQty for each
                // line and reaches 0 when the line is fully covered.
                decimal allocateQty = new decimal();//实际分配数量
                foreach (OwnerTransferDetailInfo transferDetail in transferDetails)
                {
                    // Each line gets a new connection and transaction, so a failed line rolls back
                    // only its own pick details, inventory updates and status change.
                    DataBase db = new DataBase();
                    DbConnection conn = db.connection;
                    conn.Open();
                    DbTransaction trans = conn.BeginTransaction();
                    try
                    {
                        //获得Sku信息
                        SkuInfo skuInfo = null;
                        // The SKU is cached even when the lookup returns null. A null SKU makes
                        // the line skip allocation entirely, adding no message and no success
                        // count.
                        if (!dicSku.ContainsKey(transferDetail.FromOwnerID+transferDetail.FromSkuID))
                        {
                            skuInfo = skuDA.GetSkuByID(db,trans,transferDetail.FromOwnerID,transferDetail.FromSkuID, dataBaseID[0]);
                            dicSku.Add(transferDetail.FromOwnerID + transferDetail.FromSkuID, skuInfo);
                        }
                        else
                        {
                            dicSku.TryGetValue(transferDetail.FromOwnerID + transferDetail.FromSkuID, out skuInfo);
                        }
                        if (skuInfo != null)
                        {
                            //获得周转规则细表信息
                            RotationRuleInfo rrInfo = null;
                            // A missing rotation rule throws, and the catch below rolls back and
                            // logs this line only. A rule that was not found is not cached, so
                            // every line using it queries again.
                            if (!dicRr.ContainsKey(skuInfo.RotationRuleID))
                            {
                                rrInfo = rotataionRuleDA.GetRotationRuleByID(db, trans, skuInfo.RotationRuleID, dataBaseID[0]);
                                if (rrInfo != null)
                                {
                                    rrInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(db, trans, rrInfo.RotationRuleID, dataBaseID[0]);
                                    dicRr.Add(skuInfo.RotationRuleID, rrInfo);
                                }
                                else
                                {
                                    throw (new System.Exception("货品" + transferDetail.FromSkuID + "没有指定周转规则 分配失败！"));
                                }
                            }
                            else
                            {
                                dicRr.TryGetValue(skuInfo.RotationRuleID, out rrInfo);
                            }

                            // OutboundMgtBLL.OrganizeRotationRule turns the rule and its detail
                            // list into a query string. That string is passed to the inventory
                            // search together with the lot filter.
                            string querySql = outBoundMgr.OrganizeRotationRule(rrInfo);
                            //过滤条件 批次属性条件--状态条件
                            LotAttributeInfo lotattribute = new LotAttributeInfo();
                            lotattribute.OwnerID = transferDetail.FromOwnerID;
                            lotattribute.SkuID = transferDetail.FromSkuID;
                            lotattribute.LotAttr01 = transferDetail.TransferLotInfo.LotAttr01;
                            lotattribute.LotAttr02 = transferDetail.TransferLotInfo.LotAttr02;
                            lotattribute.LotAttr03 = transferDetail.TransferLotInfo.LotAttr03;
                            lotattribute.LotAttr04 = transferDetail.TransferLotInfo.LotAttr04;
                            lotattribute.LotAttr05 = transferDetail.TransferLotInfo.LotAttr05;
                            lotattribute.LotAttr06 = transferDetail.TransferLotInfo.LotAttr06;
                            lotattribute.LotAttr07 = transferDetail.TransferLotInfo.LotAttr07;
                            lotattribute.LotAttr08 = transferDetail.TransferLotInfo.LotAttr08;
                            lotattribute.LotAttr09 = transferDetail.TransferLotInfo.LotAttr09;
                            lotattribute.LotAttr10 = transferDetail.TransferLotInfo.LotAttr10;
                            lotattribute.ProduceDate = transferDetail.TransferLotInfo.ProduceDate;
                            lotattribute.ExpiryDate = transferDetail.TransferLotInfo.ExpiryDate;
                            lotattribute.ReceiptDate = transferDetail.TransferLotInfo.ReceiptDate;
                            lotattribute.ExternalLot = transferDetail.TransferLotInfo.ExternalLot;
                            lotattribute.VendorID = transferDetail.TransferLotInfo.VendorID;
                            lotattribute.Status = "OK";
                            List<InventoryInfo> inventoryinfoSearch = inventoryMgtDA.GetInventoryInfoByLotAttribute(
                                lotattribute, transferDetail.FromLoc, transferDetail.FromLpnID, querySql, dataBaseID[0]);

                            // allocateQty starts at the line's ToQty. ToQty itself is reduced in
                            // memory after each partial take, so it always holds the quantity
                            // still unallocated.
                            allocateQty = transferDetail.ToQty;//这个参数用于计算每个产品在每次循环之后的剩余分配数量 以便进行下次循环使用 这次分配数量 如果是在循环之前在循环里面变动的话 会引起错误数量的传递，使分配的数量不正确
                            if (inventoryinfoSearch != null && inventoryinfoSearch.Count > 0)
                            {
                                decimal inventoryQty = new decimal();//计算实际可用库存数量
                                foreach (InventoryInfo inventoryinfo in inventoryinfoSearch)
                                {
                                    // Records with zero or negative on-hand quantity are skipped
                                    // without changing allocateQty.
                                    if (inventoryinfo.Qty > 0)//当找到的库存有库存数时 分配数量必须设置为0
                                    {
                                        // The free quantity at a record is on-hand minus the
                                        // allocated, picked, archive, expected, pick-in-process
                                        // and pending-move-in quantities.
                                        inventoryQty = inventoryinfo.Qty - inventoryinfo.AllocatedQty - inventoryinfo.PickedQty - inventoryinfo.ArchiveQty - inventoryinfo.ExpectedQty - inventoryinfo.PickinprocessQty - inventoryinfo.PendingMoveIn;
                                        
                                        //获取主表实际可分配数量
                                        InvLotInfo invLotinfojudge = null;
                                        // The lot record is read once per call and then served
                                        // from the cache, so its in-memory AllocatedQty includes
                                        // earlier takes made in this call.
                                        if (dicInvLot.ContainsKey(inventoryinfo.Lot))
                                        {
                                            dicInvLot.TryGetValue(inventoryinfo.Lot, out invLotinfojudge);
                                        }
                                        else
                                        {
                                            invLotinfojudge = invlotDA.GetInvLotByID(db, trans, inventoryinfo.Lot, dataBaseID[0]);
                                            dicInvLot.Add(inventoryinfo.Lot, invLotinfojudge);
                                        }
                                        // Computes the lot-level available quantity and caps the
                                        // record's free quantity by it, so several locations of
                                        // one lot cannot together exceed the lot. Example: a
                                        // record with 8 free, lot Qty 10 and lot PickedQty 4 gives
                                        // a lot available quantity of 6, so at most 6 is taken
                                        // here.
                                        decimal invATPQty = (invLotinfojudge.Qty
                                            - invLotinfojudge.PreallocatedQty
                                            - invLotinfojudge.AllocatedQty
                                            - invLotinfojudge.PickedQty
                                            - invLotinfojudge.OnholdQty);

                                        if (inventoryQty > invATPQty)
                                        {
                                            inventoryQty = invATPQty;
                                        }

                                        // Worked example for ToQty 10: record A with 4 free goes
                                        // to the else branch, ToQty becomes 6 and 4 is taken.
                                        // Record B with 8 free covers the remaining 6, so
                                        // allocateQty becomes 0, the take is set to that 6 and the
                                        // loop breaks. The result is two pick rows, of 4 and 6.
                                        if (inventoryQty >= allocateQty)
                                        {
                                            allocateQty = 0;
                                            inventoryQty = transferDetail.ToQty;
                                        }
                                        else
                                        {
                                            // A record with nothing free after the caps adds no
                                            // pick row and is passed over.
                                            if (inventoryQty > 0)
                                            {
                                                transferDetail.ToQty = transferDetail.ToQty-inventoryQty;
                                                allocateQty = transferDetail.ToQty;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }

                                        // Raises the cached lot's AllocatedQty so that the lot cap
                                        // above shrinks for later records and lines in this call.
                                        // The database records are changed through their PickedQty
                                        // below.
                                        invLotinfojudge.AllocatedQty += inventoryQty;
                                        //更新本地缓存
                                        dicInvLot[inventoryinfo.Lot] = invLotinfojudge;

                                        //同时插入转储拣货明细表信息(TransferPickDetail)
                                        TransferPickDetailInfo transferPickDetail = new TransferPickDetailInfo();

                                        // Each take writes one transfer pick detail numbered from
                                        // the TRANSFER_PICK_DETAIL sequence and linked to the
                                        // transfer line by OrderID and OrderLineID. FromLoc, Loc
                                        // and ToLoc are all the stock's own location, because the
                                        // transfer keeps the stock in place.
                                        transferPickDetail.PickDetailID = commonMethod.GenNextNumStr(db, trans, "TRANSFER_PICK_DETAIL", dataBaseID[0]);
                                        transferPickDetail.SkuID = inventoryinfo.SkuID;
                                        transferPickDetail.UomID = transferDetail.FromUomID;
                                        transferPickDetail.FromLoc = inventoryinfo.Loc;
                                        transferPickDetail.Loc = inventoryinfo.Loc;
                                        transferPickDetail.Lot = inventoryinfo.Lot;
                                        transferPickDetail.LpnID = inventoryinfo.LpnID;
                                        transferPickDetail.OrderID = transferDetail.TransferID;
                                        transferPickDetail.OrderLineID = transferDetail.LineID;
                                        transferPickDetail.OwnerID = inventoryinfo.OwnerID;
                                        transferPickDetail.PackID = transferDetail.FromPackID;

                                        transferPickDetail.ToLoc = inventoryinfo.Loc;
                                        // Qty is this take, and ExecuteInvOwnerTransfer and
                                        // AutoRevertAllocate later read exactly this amount back.
                                        // The fields that follow are filled with empty strings,
                                        // zeros and the current time.
                                        transferPickDetail.Qty = inventoryQty;
                                        transferPickDetail.QtyRejected = new decimal();
                                        transferPickDetail.AltSkuID = "";
                                        transferPickDetail.BatchCartonID = "";
                                        transferPickDetail.CartonGroup = "";
                                        transferPickDetail.CartonType = "";
                                        transferPickDetail.CaseID = "";
                                        transferPickDetail.CompanyPrefix = "";
                                        transferPickDetail.CrossDocked = "";
                                        transferPickDetail.DoCartonize = "";
                                        transferPickDetail.Door = "";
                                        transferPickDetail.DoReplenish = "";
                                        transferPickDetail.DropID = "";
                                        transferPickDetail.EffectiveDate = System.DateTime.Now;
                                        transferPickDetail.FreightCharges = 0;
                                        transferPickDetail.InterModalVehicle = "";
                                        transferPickDetail.IsClosed = "";
                                        transferPickDetail.LabelType = "";
                                        transferPickDetail.LoadID = "";
                                        transferPickDetail.MovedQty = new decimal();
                                        transferPickDetail.OptimizeCop = "";
                                        transferPickDetail.PickMethod = "";
                                        transferPickDetail.PickNotes = "";
                                        transferPickDetail.PreallocatePickDetailID = "";
                                        transferPickDetail.QcStatus = "";
                                        transferPickDetail.ReceiptID = "";
                                        transferPickDetail.RejectedReason = "";
                                        transferPickDetail.ReplenishZone = "";
                                        transferPickDetail.Route = "";
                                        transferPickDetail.SeqNo = 0;
                                        transferPickDetail.SerialReference = "";
                                        transferPickDetail.SortationLocation = "";
                                        transferPickDetail.SortationStation = "";
                                        transferPickDetail.Status = "";
                                        transferPickDetail.Stop = 0;
                                        transferPickDetail.TrackingID = "";
                                        transferPickDetail.UomQty = new decimal();
                                        transferPickDetail.UpdateSource = "";
                                        transferPickDetail.WaveID = "";
                                        transferPickDetail.FreightCharges = 0;
                                        transferPickDetail.CreatedBy = pubParasInfo.UserID;
                                        transferPickDetail.UpdatedBy = pubParasInfo.UserID;

                                        //插入转储拣货明细表
                                        itransferPickDetailDA.InsertTransferPickDetail(db, trans, transferPickDetail, dataBaseID[0]);

                                        //更新分配量 实际增加转储主表的在plan中主表的分配量应该也增加（当实际增加主表的时候 转储拣货表中应该有体现，并且拣货表中也应该和转储拣货表有接口实现数据更改）
                                        //更新周转库存批次表-可用和分配量更新--库存批次表
                                        InvLotInfo invlotinfo = new InvLotInfo();
                                        // The same take is posted as PickedQty to the lot,
                                        // lot-location-LPN and SKU-location records using the
                                        // PickedQtyOnly update types. AutoRevertAllocate posts the
                                        // negated pick Qty through the same three calls.
                                        invlotinfo.Lot = inventoryinfo.Lot;
                                        invlotinfo.UpdatedBy = updatedBy;
                                        invlotinfo.PickedQty = inventoryQty;
                                        invlotDA.UpdateInvLot(db, trans, invlotinfo,InvLotUpdateType.PickedQtyOnly, dataBaseID[0]);

                                        //更新周转库存批次位置表-可用和分配量更新--库存批次位置表InvLotLocLpn
                                        InvLotLocLpnInfo ill = new InvLotLocLpnInfo();
                                        ill.Lot = inventoryinfo.Lot;
                                        ill.Loc = inventoryinfo.Loc;
                                        ill.LpnID = inventoryinfo.LpnID;
                                        ill.PickedQty = inventoryQty;
                                        ill.UpdatedBy = updatedBy;

                                        invLotLocLpnDA.UpdateInvLotLocLpn(db, trans, ill, InvLotLocLpnUpdateType.PickedQtyOnly, dataBaseID[0]);

                                        //更新周转库存货品库位表-可用和分配量更新--库存货品库位表invskuLoc
                                        InvSkuLocInfo invskulocinfo = new InvSkuLocInfo();
                                        invskulocinfo.Loc = inventoryinfo.Loc;
                                        invskulocinfo.SkuID = inventoryinfo.SkuID;
                                        invskulocinfo.OwnerID = inventoryinfo.OwnerID;
                                        invskulocinfo.UpdatedBy = updatedBy;
                                        invskulocinfo.PickedQty = inventoryQty;

                                        invskuloc.UpdateInvSkuLoc(db, trans, invskulocinfo,InvSkuLocUpdateType.PickedQtyOnly, dataBaseID[0]);

                                        //分配成功后 更改转储详细状态为分配状态
                                        transferDetailDA.ChangeOwnerTransferDetailStatus(db, trans, transferDetail.TransferID, transferDetail.LineID.ToString(), OwnerTransferStatus.Allocated, updatedBy, dataBaseID[0]);
                                        // The Allocated line status set just above is written on
                                        // every take, partial ones included, so a line that is
                                        // later rolled back for shortage loses it again. Once
                                        // allocateQty reaches 0, no further records are used.
                                        if (allocateQty == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // When nothing remains, the line's pick rows and inventory updates
                                // are committed. Anything left rolls back the line and clears
                                // dicInvLot, because the cached lots include the rolled-back
                                // takes. Example: ToQty 10 with only 7 free rolls back all 7.
                                if (allocateQty == 0)
                                {
                                    allocateSuccessSum++;
                                    trans.Commit();
                                    message += transferDetail.LineID + "分配成功!;";
                                }
                                else if (allocateQty > 0)
                                {
                                    trans.Rollback();
                                    dicInvLot.Clear();
                                    message += transferDetail.LineID + "分配失败,库存数量不足,无法继续分配!;";
                                }
                            }
                            else
                            {
                                // No stock matched at all and nothing was written, so the rollback
                                // only ends the transaction.
                                trans.Rollback();
                                message += transferDetail.LineID + "分配失败,无法找到满足的库存进行分配;";
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Exceptions, the missing rotation rule included, roll back this line only
                        // and are passed to ErrorHandler. Lines committed earlier are unaffected.
                        trans.Rollback();
                        CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            //更改主表状态
            if (transferDetails != null && transferDetails.Count > 0 && allocateSuccessSum == transferDetails.Count)
            {
                //更改总状态为全分配状态
                transferDA.ChangeOwnerTransferStatus(transferID, OwnerTransferStatus.Allocated, updatedBy, dataBaseID[0]);
            }
            else if (allocateSuccessSum > 0)
            {
                //更改总状态为部分分配分配状态
                transferDA.ChangeOwnerTransferStatus(transferID, OwnerTransferStatus.PartAllocated, updatedBy, dataBaseID[0]);
            }
            // The header status set above is written outside any transaction. It becomes Allocated
            // when every selected line committed and PartAllocated when some did, and it is left
            // unchanged when none did. The message joins per-line results, each ending with a
            // semicolon.
            return message;
        }
        /// <summary>
        /// Confirms Allocated and PartConfirmed lines by turning each of their pick details into an
        /// inventory move from the source owner, SKU and lot to the target owner, SKU and a target
        /// lot, at the same location and LPN. All lines share one transaction, so any failure rolls
        /// back every move in the call. Throws when no line is in a confirmable status.
        /// </summary>
        public string ExecuteInvOwnerTransfer(string transferID, string updatedBy)
        {
            string strMessageSuccess = string.Empty;
            // This local variable hides the field of the same name. Later lines use
            // this.dataBaseID[0] to reach the field, which holds the same value.
            string dataBaseID = this.dataBaseID[0];

            //获取相关库存交易状态
            string strWhereStatus = string.Empty;
            strWhereStatus = "  AND  (STATUS ='" + OwnerTransferStatus.Allocated + "' OR STATUS ='" + OwnerTransferStatus.PartConfirmed + "' )";

            List<OwnerTransferDetailInfo> ownerTransferDetails = transferDetailDA.GetOwnerTransferDetailListByStatus(transferID, strWhereStatus,dataBaseID);

            // InventoryMgtBLL posts the moves using the db and trans passed to each of its calls.
            InventoryMgtBLL inventoryBll = new InventoryMgtBLL(pubParasInfo);

            if (ownerTransferDetails != null && ownerTransferDetails.Count > 0)
            {
                DataBase db = new DataBase();
                DbConnection conn = db.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    foreach (OwnerTransferDetailInfo ownerTransferDetail in ownerTransferDetails)
                    {
                        // These are the pick rows TransferAllocate wrote for this line. They and
                        // the lot attributes are read without db and trans, so the reads happen
                        // outside the open transaction.
                        List<TransferPickDetailInfo> transferPickDetailInfos = itransferPickDetailDA.GetTransferPickDetailByOrderID(ownerTransferDetail.TransferID, ownerTransferDetail.LineID.ToString(), dataBaseID);
                        for (int i = 0; i < transferPickDetailInfos.Count; i++)
                        {
                            // The source lot's attributes are copied unchanged into a receipt lot.
                            // CheckLotAttributeInfo, given the target owner and SKU, returns lott,
                            // which becomes the destination lot, so the moved stock carries the
                            // same attribute values under the new owner.
                            LotAttributeInfo lotAttributeInfo = iLotattributeDA.GetLotAttributeByID(transferPickDetailInfos[i].Lot, dataBaseID);

                            ReceiptLotInfo receiptLotInfo = new ReceiptLotInfo();//初始化
                            receiptLotInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                            receiptLotInfo.LotAttr02 = lotAttributeInfo.LotAttr02;
                            receiptLotInfo.LotAttr03 = lotAttributeInfo.LotAttr03;
                            receiptLotInfo.LotAttr04 = lotAttributeInfo.LotAttr04;
                            receiptLotInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
                            receiptLotInfo.LotAttr06 = lotAttributeInfo.LotAttr06;
                            receiptLotInfo.LotAttr07 = lotAttributeInfo.LotAttr07;
                            receiptLotInfo.LotAttr08 = lotAttributeInfo.LotAttr08;
                            receiptLotInfo.LotAttr09 = lotAttributeInfo.LotAttr09;
                            receiptLotInfo.LotAttr10 = lotAttributeInfo.LotAttr10;
                            receiptLotInfo.ExpiryDate = lotAttributeInfo.ExpiryDate;
                            receiptLotInfo.ExternalLot = lotAttributeInfo.ExternalLot;
                            receiptLotInfo.ProduceDate = lotAttributeInfo.ProduceDate;
                            receiptLotInfo.ReceiptDate = lotAttributeInfo.ReceiptDate;
                            receiptLotInfo.VendorID = lotAttributeInfo.VendorID;
                            InboundHelper inboundHelper = new InboundHelper();
                            string lott = inboundHelper.CheckLotAttributeInfo(receiptLotInfo, ownerTransferDetail.ToOwnerID, ownerTransferDetail.ToSkuID, dataBaseID, pubParasInfo.UserID);

                            // The move uses the pick detail's Qty, PackID and UomID on both sides,
                            // keeps the same Loc and LpnID for source and destination, and is
                            // tagged with the transfer ID and line.
                            InvMovesInfo invMoveInfo = new InvMovesInfo(ownerTransferDetail.FromOwnerID, ownerTransferDetail.FromSkuID, transferPickDetailInfos[i].Lot, transferPickDetailInfos[i].Loc, transferPickDetailInfos[i].LpnID
                                                             , ownerTransferDetail.ToOwnerID, ownerTransferDetail.ToSkuID, lott, transferPickDetailInfos[i].Loc, transferPickDetailInfos[i].LpnID
                                                             , transferPickDetailInfos[i].Qty, transferPickDetailInfos[i].PackID, transferPickDetailInfos[i].UomID, transferPickDetailInfos[i].Qty, transferPickDetailInfos[i].PackID
                                                             , transferPickDetailInfos[i].UomID, updatedBy, ownerTransferDetail.TransferID, ownerTransferDetail.LineID);

                            // Inventory is updated in this order: lot-location-LPN, SKU-location,
                            // LPN, lot, and then a TransferDetailAdd transaction record, all
                            // inside the shared transaction.
                            inventoryBll.UpdateInvLotLocLpn4Moves(db, trans, invMoveInfo, InvMoveType.OwnerTransfer, dataBaseID);

                            inventoryBll.UpdateInvSkuLoc4Moves(db, trans, invMoveInfo, InvMoveType.OwnerTransfer, dataBaseID);

                            inventoryBll.UpdateLpn4Moves(db, trans, invMoveInfo, dataBaseID);

                            inventoryBll.UpdateInvLot4Moves(db, trans, invMoveInfo, InvMoveType.OwnerTransfer, dataBaseID);
                            
                            // A second record follows, with empty source fields, the original
                            // owner, SKU and lot as its target, and a negative Qty. It is written
                            // only as a TransferDetailUpdate transaction record, with no inventory
                            // update calls. Example: a pick of 5 yields a move record of 5 and a
                            // second record of -5.
                            inventoryBll.InsertInvMovesTrans(db, trans, invMoveInfo, TransSourceType.TransferDetailAdd, dataBaseID);

                            //这句话具有执行移除的功能 因为是直接转储加1件库存的 所以 移除操作也需要有  因此 下面这句话是完成移除操作的
                            InvMovesInfo invMoveInfoOut = new InvMovesInfo("", "", "", transferPickDetailInfos[i].Loc, transferPickDetailInfos[i].LpnID
                                                             , ownerTransferDetail.FromOwnerID, ownerTransferDetail.FromSkuID, transferPickDetailInfos[i].Lot, transferPickDetailInfos[i].Loc, transferPickDetailInfos[i].LpnID
                                                             , transferPickDetailInfos[i].Qty *-1, transferPickDetailInfos[i].PackID, transferPickDetailInfos[i].UomID, transferPickDetailInfos[i].Qty, transferPickDetailInfos[i].PackID
                                                             , transferPickDetailInfos[i].UomID, updatedBy, ownerTransferDetail.TransferID, ownerTransferDetail.LineID);

                            //插入库存事务表 执行移除操作则  新货主和货品还有新库存批次属性为空的 相关数量为原始数量的负数 其实数量始终为平数量 正好执行的就是移除操作
                            inventoryBll.InsertInvMovesTrans(db, trans, invMoveInfoOut, TransSourceType.TransferDetailUpdate, dataBaseID);
                            //更改交易状态为交易结束
                            transferDetailDA.ChangeOwnerTransferDetailStatus(db, trans, ownerTransferDetail.TransferID, ownerTransferDetail.LineID.ToString(), TransferStatus.Confirmed, updatedBy, dataBaseID);
                            // One entry is added per pick detail, so a line with two pick details
                            // appears twice in the result. The line is set to Confirmed after each
                            // of its pick details.
                            strMessageSuccess += transferPickDetailInfos[i].OrderLineID.ToString() + ",";
                        }
                    }

                    // This check runs inside the transaction, so it sees the lines just confirmed.
                    // If any line is still New or Allocated the header becomes PartConfirmed,
                    // otherwise Confirmed, and only these two statuses count as unconfirmed.
                    string strWhereOrderDetail = string.Empty;
                    strWhereOrderDetail = "  AND  (STATUS ='" + WMS6.DataEntity.OwnerTransferStatus.New + "' OR STATUS ='" + WMS6.DataEntity.OwnerTransferStatus.Allocated + "' )";
                    List<OwnerTransferDetailInfo> ownerTransferDetailJudges = transferDetailDA.GetOwnerTransferDetailListByStatus(db, trans, transferID, strWhereOrderDetail, dataBaseID);
                    //根据默认的逻辑在执行确认的时候当依然包含初始化和分配状态的时候认为未全部确认（默认算法）
                    if (ownerTransferDetailJudges.Count > 0)
                    {
                        transferDA.ChangeOwnerTransferStatus(db, trans, transferID, OwnerTransferStatus.PartConfirmed, updatedBy, this.dataBaseID[0]);
                    }
                    else//当不包含 初始化和分配状态意味着全部转储单明细都已经确认 对应的转储单就更改确认状态为 确认（最后执行确认的情形下）
                    {
                        transferDA.ChangeOwnerTransferStatus(db, trans, transferID, OwnerTransferStatus.Confirmed, updatedBy, this.dataBaseID[0]);
                    }                    
                    trans.Commit(); 
                }
                catch (System.Exception ex)
                {
                    // A failure anywhere rolls back all moves, line statuses and the header status
                    // of this call, and is passed to ErrorHandler.
                    trans.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                }
                finally
                {
                    conn.Close();
                }     
            }
            else
            {
                throw (new System.Exception("未找到需要确认的数据!"));
            }

            // Trims the trailing comma, and an empty message is returned as is, for example when
            // the selected lines had no pick details.
            return strMessageSuccess.Length > 0 ? strMessageSuccess.Substring(0, strMessageSuccess.Length - 1) : strMessageSuccess;
        }

        /// <summary>
        /// Undoes allocation for each Allocated or PartAllocated line: it subtracts the line's pick
        /// quantities from the three inventory records, deletes those pick details and sets the
        /// line back to New. Each line has its own transaction, and the header status is
        /// recalculated after every line outside a transaction. Returns the reverted line IDs, each
        /// followed by a comma.
        /// </summary>
        public string AutoRevertAllocate(string transferID, string updatedBy)
        {
            string message = string.Empty;

            string dataBaseID = this.dataBaseID[0];


            string strWhere = string.Empty;
            strWhere = "  AND  (STATUS ='" + WMS6.DataEntity.OwnerTransferStatus.Allocated + "' OR STATUS ='" + WMS6.DataEntity.OwnerTransferStatus.PartAllocated + "' )";

            // The Count of this list is used below to tell whether every selected line has been
            // reverted.
            List<OwnerTransferDetailInfo> transferDetails = transferDetailDA.GetOwnerTransferDetailListByStatus(transferID, strWhere, this.dataBaseID[0]);
            int revertSuccessSum = 0;

            if (transferDetails != null && transferDetails.Count > 0)
            {
                foreach (OwnerTransferDetailInfo transferDetail in transferDetails)
                {
                    if (transferDetail.Status == OwnerTransferStatus.Allocated || transferDetail.Status == OwnerTransferStatus.PartAllocated)
                    {
                        //查找该转储单里面转储拣货信息
                        List<TransferPickDetailInfo> transferPickDetails = itransferPickDetailDA.GetTransferPickDetailByOrderID(transferDetail.TransferID, transferDetail.LineID.ToString(), dataBaseID);
                        //先从该明细里面查找是否有转储拣货明细，如果有先把转储拣货明细表中的数据先退回到库存表中去
                        DataBase db = new DataBase();
                        // The pick details are read before this transaction opens. A line with
                        // none still has its status reset to New and counts as reverted.
                        DbConnection conn = db.connection;
                        conn.Open();
                        DbTransaction trans = conn.BeginTransaction();
                        try
                        {
                            // Each pick detail's Qty is posted negated as PickedQty through the
                            // same three PickedQtyOnly updates that TransferAllocate used.
                            // Example: a pick of 6 posts -6 to the lot, the lot-location-LPN and
                            // the SKU-location records.
                            foreach (TransferPickDetailInfo tpd in transferPickDetails)
                            {
                                //更新库存分配量-清空--库存批次表
                                InvLotInfo invLotinfojudge = new InvLotInfo();
                                invLotinfojudge.Lot = tpd.Lot;
                                invLotinfojudge.PickedQty = tpd.Qty * -1;
                                invLotinfojudge.UpdatedBy = updatedBy;

                                invlotDA.UpdateInvLot(db, trans, invLotinfojudge,InvLotUpdateType.PickedQtyOnly, dataBaseID);//分配减少

                                //更新库存分配量-清空--库存批次位置表
                                InvLotLocLpnInfo invLlocLpn = new InvLotLocLpnInfo();
                                invLlocLpn.Lot = tpd.Lot;
                                invLlocLpn.Loc = tpd.Loc;
                                invLlocLpn.LpnID = tpd.LpnID;
                                invLlocLpn.PickedQty = tpd.Qty * -1;
                                invLlocLpn.UpdatedBy = updatedBy;

                                invLotLocLpnDA.UpdateInvLotLocLpn(db, trans, invLlocLpn, InvLotLocLpnUpdateType.PickedQtyOnly, dataBaseID);//分配减少

                                //更新库存分配量-清空--库存货品库位表
                                InvSkuLocInfo invSkuLoc = new InvSkuLocInfo();
                                invSkuLoc.Loc = tpd.Loc;
                                invSkuLoc.SkuID = tpd.SkuID;
                                invSkuLoc.OwnerID = tpd.OwnerID;
                                invSkuLoc.UpdatedBy = updatedBy;
                                invSkuLoc.PickedQty = tpd.Qty * -1;

                                invskuloc.UpdateInvSkuLoc(db, trans, invSkuLoc,InvSkuLocUpdateType.PickedQtyOnly, dataBaseID);//分配减少
                            }
                            //删除转储拣货明细信息
                            itransferPickDetailDA.DeleteTransferPickDetail(db, trans, transferDetail.TransferID, transferDetail.LineID.ToString(), dataBaseID);

                            //分配回退 细表状态退回新初始化
                            transferDetailDA.ChangeOwnerTransferDetailStatus(db, trans, transferDetail.TransferID, transferDetail.LineID.ToString(), OwnerTransferStatus.New, updatedBy, dataBaseID);

                            // The line is counted and listed only after its pick details are
                            // deleted and its status is reset without an exception.
                            revertSuccessSum++;
                            message += transferDetail.LineID + ",";

                            trans.Commit();
                        }
                        catch (System.Exception ex)
                        {
                            // A failure rolls back this line only, and lines already committed
                            // stay reverted.
                            trans.Rollback();
                            CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
                        }
                        finally
                        {
                            conn.Close();
                        }

                        // The header status is recalculated after every line rather than once at
                        // the end, so its final value comes from the last line processed.
                        strWhere = "  AND STATUS ='" + OwnerTransferStatus.Confirmed + "'  ";

                        // If any line is Confirmed the header becomes PartConfirmed; otherwise, if
                        // fewer lines have been reverted than were selected, it becomes
                        // PartAllocated; otherwise it becomes New. Example with three lines and
                        // none confirmed: after the first and second lines the header is
                        // PartAllocated, and after the third it is New.
                        List<OwnerTransferDetailInfo> transferDetailJudges = transferDetailDA.GetOwnerTransferDetailListByStatus(transferID, strWhere, dataBaseID);//当前转储单是否包含确认的细表

                        //如果反分配某细表执行后 转储细表依然有确认状态的细表 那么就更改状态为部分确认 否则如果该转储单还有部分分配的话 则改为部分分配
                        if (transferDetailJudges.Count > 0)
                        {
                            transferDA.ChangeOwnerTransferStatus(transferID, WMS6.DataEntity.OwnerTransferStatus.PartConfirmed, updatedBy, this.dataBaseID[0]);
                        }
                        else if (revertSuccessSum != transferDetails.Count)
                        {
                            transferDA.ChangeOwnerTransferStatus(transferID, OwnerTransferStatus.PartAllocated, updatedBy, this.dataBaseID[0]);
                        }
                        else
                        {
                            //更改总状态为全全部初始化状态
                            transferDA.ChangeOwnerTransferStatus(transferID, WMS6.DataEntity.OwnerTransferStatus.New, updatedBy, this.dataBaseID[0]);
                        }
                    }
                }
            }

            // The message is not trimmed, so a non-empty result ends with a comma after the last
            // reverted line ID.
            return message;
        }
    }
}
