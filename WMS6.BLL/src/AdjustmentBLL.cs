/*
 * Keeps inventory adjustment documents and applies adjustment lines to stock. The warehouse
 * constructors turn a warehouse code into a list of database IDs, and every query and write in
 * this class passes element 0 of that list to the data-access objects. Insert and update each run
 * inside one DbTransaction with an audit row. Delete reads every header first so the audit trail
 * can record what was removed. ExecuteInvAdjustment reads the header, writes an inventory
 * transaction, inserts the detail line carrying that transaction's ID, and then adds the signed
 * quantity to the lot, lot/location/LPN, SKU/location and optional LPN records, all in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.BLL
{
    public class AdjustmentBLL
    {
        #region 对象
        /// <summary>
        /// The data-access objects are created once for the type and shared by every AdjustmentBLL
        /// instance. Per-call context reaches them as arguments: the database ID, and for
        /// transactional calls the DataBase and DbTransaction.
        /// </summary>
        private static readonly IAdjustmentDA adjustmentDA = DataAccess.CreateAdjustmentDA();
        private static readonly IAdjustmentDetailDA adjustmentdetailDA = DataAccess.CreateAdjustmentDetailDA();
        private static readonly IInvTransDA invTranDA = DataAccess.CreateInvTransDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvLotDA invLot = DataAccess.CreateInvLotDA();
        private static readonly IInvLotLocLpnDA invLotLocLpn = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInvSkuLocDA invskuloc = DataAccess.CreateInvSkuLocDA();
        private static readonly ILpnDA lpn = DataAccess.CreateLpnDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();

        #endregion
        #region 属性

        /// <summary>
        /// Only element 0 is ever read. It stays null after the parameterless constructor, after an
        /// empty warehouse code, or after a failed lookup, so a warehouse constructor must succeed
        /// before any method that indexes dataBaseID[0] is called.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor and only when the warehouse lookup succeeds.
        /// Insert, update, delete and the query read UserID, UserLanguage or the whole object from
        /// it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion
        #region 构造函数
        /// <summary>
        /// Leaves both fields null. Only AdjustInventoryQty works on an instance built this way,
        /// because it takes its database ID as a parameter and uses only the static data-access
        /// objects.
        /// </summary>
        public AdjustmentBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public AdjustmentBLL(string currentWH)
        {
            // A null or empty code raises C002. A code with no database ID mapping raises C001.
            if (!String.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public AdjustmentBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null, because CurrentWH is read from it without a
            // check. UserLanguage from the same object localises both alerts.
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else//因为异常外部还需要继续执行，故需要添加else语句
                {
                    // The freshly built object is replaced at once, so pubParasInfo ends up as the
                    // same reference the caller passed in.
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region 取得所有调整单信息
        /// <summary>
        /// 取得所有调整单信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllAdJustMentInfo()
        {
            DataSet ds = adjustmentDA.GetAllAdjustment(dataBaseID[0]);
            return ds;
        }
        #endregion

        #region 调整单查询
        /// <summary>
        /// 调整单查询
        /// </summary>
        /// <param name="adjumentEntity"></param>
        /// <returns></returns>
        public DataSet GetAdJustMentInfoByQueryEntity(AdjustmentQueryEntity adjumentEntity)
        {

            // Each non-empty filter becomes a column name followed directly by the entity's text,
            // so each field must carry its own operator and value. For example, an AdjustmentID of
            // "= 'A1'" gives " A.ADJUSTMENT_ID = 'A1'". Fields on the header use alias A and
            // fields on the detail use alias B.
            List<string> queryIDList = new List<string>();
            if (!String.IsNullOrEmpty(adjumentEntity.AdjustmentID))
            {
                queryIDList.Add(" A.ADJUSTMENT_ID " + adjumentEntity.AdjustmentID);
            }
            if (!String.IsNullOrEmpty(adjumentEntity.AdjustmentDate))
            {
                // The date filter is a template rather than a suffix. Every @AdJustMentDate@
                // placeholder is replaced by the column, so "@AdJustMentDate@ >= X AND
                // @AdJustMentDate@ < Y" becomes two conditions on A.ADJUSTMENT_DATE.
                queryIDList.Add(adjumentEntity.AdjustmentDate.Replace("@AdJustMentDate@", " A.ADJUSTMENT_DATE "));
            }
            if (!String.IsNullOrEmpty(adjumentEntity.IsActive))
            {
                queryIDList.Add(" A.IS_ACTIVE " + adjumentEntity.IsActive);
            }
            if (!String.IsNullOrEmpty(adjumentEntity.WhID))
            {
                queryIDList.Add(" A.WH_ID " + adjumentEntity.WhID);
            }
            if (!String.IsNullOrEmpty(adjumentEntity.OwnerID))
            {
                queryIDList.Add(" A.OWNER_ID " + adjumentEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(adjumentEntity.ReceiptID))
            {
                queryIDList.Add(" B.RECEIPT_ID " + adjumentEntity.ReceiptID);
            }
            if (!String.IsNullOrEmpty(adjumentEntity.ReasonCode))
            {
                queryIDList.Add(" B.REASON_CODE " + adjumentEntity.ReasonCode);
            }

            // With no filters set the list is empty. The whole entity and pubParasInfo are also
            // handed to the data-access call alongside the fragments.
            DataSet ds = adjustmentDA.GetAdjustmentByQueryList(queryIDList, adjumentEntity, dataBaseID[0], this.pubParasInfo);
            return ds;
        }
        #endregion

        #region 根据表单号取得调整单相关信息
        /// <summary>
        /// 根据表单号取得调整单相关信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AdjustmentInfo GetAdJustMentInfoByID(string id)
        {
            // Details are loaded only when the header exists, so an unknown ID returns null rather
            // than a header with no lines.
            AdjustmentInfo info = adjustmentDA.GetAdjustmentByID(id, dataBaseID[0]);
            if (info != null)
            {
                info.AdjustmentDetail = adjustmentdetailDA.GetAdjustmentDetailListByID(id, dataBaseID[0]);
            }
            return info;
        }
        #endregion
        #region 插入调整单及调整单行项
        /// <summary>
        /// 插入调整单及调整单行项
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertAdJustMent(AdjustmentInfo obj)
        {
            // The connection and transaction are opened before the checks, so number generation,
            // the insert and the audit row all run on the same tran.
            DataBase database = new DataBase();

            DbConnection conn = database.connection;

            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            string retAsnID = string.Empty;


            try
            {
                //判断当前记录创建人是否有操作此记录权限,如果权限为all,则通过；如果为单个或多个货主，则先获取所有货主，然后判断当前单据中货主是否在所有的货主范围之内
                IOwnerDA iowner = DALFactory.DataAccess.CreateOwnerDA();

                // The owner ID is checked in order. When CheckTradePartnerIDUnique returns false,
                // F5150_001 is raised. Otherwise the logged-in user's authorization for that owner
                // is checked and F5150_002 is raised if it fails.
                if (!iowner.CheckTradePartnerIDUnique(obj.OwnerID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5150_001", pubParasInfo.UserLanguage, new List<string>() { obj.OwnerID });
                }
                //判断登录用户是否有此货主权限，无则抛异常
                else if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, obj.OwnerID))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5150_002", pubParasInfo.UserLanguage, new List<string>() { obj.OwnerID });
                }

                // The new number is written into obj itself, so the caller's object keeps this ID
                // even if the transaction is later rolled back.
                obj.AdjustmentID = commonMethod.GenNextNumStr(database, tran, "ADJUSTMENT", dataBaseID[0]);

                // The creator is copied to the updater, and both timestamps come from the
                // application server clock.
                obj.UpdatedBy = obj.CreatedBy;
                obj.CreatedDate = System.DateTime.Now;
                obj.UpdatedDate = System.DateTime.Now;
                // The ID is kept and the audit row written only when at least one row is inserted.
                // With zero rows the transaction still commits and the empty string is returned.
                if (adjustmentDA.InsertAdjustment(database, tran, obj, dataBaseID[0]) > 0)
                {
                    retAsnID = obj.AdjustmentID;

                    AuditDataBLL ab = new AuditDataBLL();

                    // The audit row passes null as the old value, because an insert has no prior
                    // state.
                    ab.InsertAuditData(database, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "ADJUSTMENT", dataBaseID[0]);

                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // On any exception the whole unit is rolled back before the error goes to
                // CommonErrorHandler.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ExceptionAudit);
            }
            finally
            {
                conn.Close();
            }
            return retAsnID;
        }
        #endregion
        #region 更新调整单
        /// <summary>
        /// 更新调整单
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateAdJustMent(AdjustmentInfo obj)
        {
            DataBase database = new DataBase();

            DbConnection conn = database.connection;

            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            string retAdId = string.Empty;
            try
            {

                // The current row is read inside the same transaction before updating, so the
                // audit entry can hold both the before and after values.
                AdjustmentInfo oldObj = adjustmentDA.GetAdjustmentByID(database, tran, obj.AdjustmentID, dataBaseID[0]);

                // As with insert, a zero-row update still commits, and the empty string is
                // returned.
                if (adjustmentDA.UpdateAdjustment(database, tran, obj, dataBaseID[0]) > 0)
                {
                    retAdId = obj.AdjustmentID;

                    AuditDataBLL ab = new AuditDataBLL();

                    ab.InsertAuditData(database, tran, oldObj, obj, AuditAction.Update, pubParasInfo.UserID, "ADJUSTMENT", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ExceptionAudit);
            }
            finally
            {
                conn.Close();
            }
            return retAdId;
        }
        #endregion
        #region 删除一组调整单
        /// <summary>
        /// 删除一组调整单
        /// </summary>
        /// <param name="IDS">调整单ID数组</param>
        /// <returns></returns>
        public string DeleteAdJustMent(List<string> IDS)
        {
            string returndAdID = string.Empty;
            try
            {
                // Headers are loaded one per ID before the delete, so adInfoList[i] lines up with
                // IDS[i]. An ID with no header adds a null entry at its position.
                List<AdjustmentInfo> adInfoList = new List<AdjustmentInfo>();
                AdjustmentInfo obj = null;
                foreach (string id in IDS)
                {
                    obj = adjustmentDA.GetAdjustmentByID(id, dataBaseID[0]);
                    adInfoList.Add(obj);
                }
                AuditDataBLL adb = new AuditDataBLL();
                if (adjustmentDA.DeleteAdjustment(IDS, dataBaseID[0]) > 0)
                {
                    // One audit row is written per ID, and the IDs are joined. For example, IDS
                    // ["A1","A2"] builds "A1,A2," and the Substring removes the trailing comma to
                    // give "A1,A2".
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        adb.InsertAuditData(adInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "ADJUSTMENT", dataBaseID[0]);
                        returndAdID += IDS[i] + ",";
                    }
                    return returndAdID.Substring(0, returndAdID.Length - 1);
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.ExceptionAudit);
            }
            // Reached when DeleteAdjustment reports no rows or an exception was handled.
            return returndAdID;
        }
        #endregion

        #region 调整业务
        /// <summary>
        /// 调整业务
        /// </summary>
        /// <returns></returns>
        public string ExecuteInvAdjustment(AdjustmentDetailInfo AdjustmentDetail)
        {
            // The header read, the transaction record, the detail insert and all quantity updates
            // share this one transaction, so a failure in any step rolls all of them back.
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                InboundHelper inhelper = new InboundHelper();
                //赋值行记录建立日期
                AdjustmentInfo adinfo = adjustmentDA.GetAdjustmentByID(dataBase, tran, AdjustmentDetail.AdjustmentID, whLoginID);
                // The header must exist, because adinfo is used without a null check. Copying its
                // date onto the detail lets InsertAdjustmentTrans stamp the inventory transaction
                // with the document date.
                AdjustmentDetail.AdjustmentDate = adinfo.AdjustmentDate;

                // The inventory transaction is written first because its generated ID must be
                // stored on the detail line before that line is inserted.
                string transID = InsertAdjustmentTrans(dataBase, tran, AdjustmentDetail, whLoginID);
                AdjustmentDetail.TransID = transID;
                adjustmentdetailDA.InsertAdjustmentDetail(dataBase, tran, AdjustmentDetail, whLoginID);
                // Qty is signed: a positive value adds stock and a negative value removes it, at
                // every inventory level updated below.
                AdjustInventoryQty(dataBase, tran, AdjustmentDetail.Lot, AdjustmentDetail.Loc, AdjustmentDetail.LpnID,
                AdjustmentDetail.SkuID, AdjustmentDetail.OwnerID, AdjustmentDetail.UpdatedBy, AdjustmentDetail.Qty, whLoginID);

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ExceptionAudit);
            }
            finally
            {
                connection.Close();
            }

            // The incoming adjustment ID is returned after a rollback as well, so the return value
            // does not signal success.
            return AdjustmentDetail.AdjustmentID;
        }

        /// <summary>
        /// 调整库存
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="lot"></param>
        /// <param name="loc"></param>
        /// <param name="lpnid"></param>
        /// <param name="skuid"></param>
        /// <param name="ownerid"></param>
        /// <param name="updateby"></param>
        /// <param name="qty"></param>
        /// <param name="whLoginID"></param>
        public void AdjustInventoryQty(DataBase dataBase, DbTransaction tran, string lot, string loc, string lpnid,
            string skuid, string ownerid, string updateby, decimal qty, string whLoginID)
        {
            // Each level is read, has qty added, and is written back inside the caller's
            // transaction. For example, a lot holding 100 with qty -5 becomes 95, and the same -5
            // is applied to the lot/location/LPN row and the SKU/location row. These three rows
            // are used without null checks, so they must already exist. The InvLotInfo created
            // here is replaced by the fetched one.
            InvLotInfo invlotinfo = new InvLotInfo();
            invlotinfo = invLot.GetInvLotByID(dataBase, tran, lot, whLoginID);
            invlotinfo.UpdatedBy = updateby;
            invlotinfo.Qty = invlotinfo.Qty + qty;

            invLot.UpdateInvLot(dataBase, tran, invlotinfo, InvLotUpdateType.Qty, whLoginID);

            InvLotLocLpnInfo invlotloclpninfo = new InvLotLocLpnInfo();
            invlotloclpninfo = invLotLocLpn.GetInvLotLocLpnByID(dataBase, tran, lot, loc, lpnid, whLoginID);
            invlotloclpninfo.Qty = invlotloclpninfo.Qty + qty;
            invlotloclpninfo.UpdatedBy = updateby;
            invLotLocLpn.UpdateInvLotLocLpn(dataBase, tran, invlotloclpninfo, InvLotLocLpnUpdateType.Qty, whLoginID);

            InvSkuLocInfo InvSkuLocinfo = new InvSkuLocInfo();
            InvSkuLocinfo = invskuloc.GetInvSkuLocByID(dataBase, tran, ownerid, skuid, loc, whLoginID);
            InvSkuLocinfo.UpdatedBy = updateby;

            InvSkuLocinfo.Qty = InvSkuLocinfo.Qty + qty;
            invskuloc.UpdateInvSkuLoc(dataBase, tran, InvSkuLocinfo, InvSkuLocUpdateType.Qty, whLoginID);

            LpnInfo lpninfo = new LpnInfo();
            // The LPN level is optional. An empty lpnid or an LPN that is not found skips only
            // this update, and the three levels above are still adjusted.
            if (!string.IsNullOrEmpty(lpnid))
            {
                lpninfo = lpn.GetLpnByID(dataBase, tran, lpnid, whLoginID);
                if (lpninfo != null)
                {
                    lpninfo.Qty = lpninfo.Qty + qty;
                    lpninfo.UpdatedBy = updateby;

                    lpn.UpdateLpn(dataBase, tran, lpninfo, LpnUpdateType.Qty, whLoginID);
                }

            }

        }

        /// <summary>
        /// 插入事务记录
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="AdjustmentDetail"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        private string InsertAdjustmentTrans(DataBase dataBase, DbTransaction tran, AdjustmentDetailInfo AdjustmentDetail,
            string whLoginID)
        {
            //取流水号
            string transID = commonMethod.GenNextNumStr(dataBase, tran, "INV_TRANS", whLoginID);
            // The transaction ID comes from the INV_TRANS sequence inside the caller's transaction
            // and is returned so it can be stored on the detail line.
            InvTransInfo info = new InvTransInfo();
            info.TransID = transID;
            info.DocID = AdjustmentDetail.AdjustmentID;
            info.DocLineID = AdjustmentDetail.LineID;
            info.CaseCnt = AdjustmentDetail.CaseCnt;
            info.Cube = AdjustmentDetail.Cube;
            info.Descr = AdjustmentDetail.Descr;
            info.GrossWgt = AdjustmentDetail.GrossWgt;
            info.InnerPack = AdjustmentDetail.InnerPack;
            info.NetWgt = AdjustmentDetail.NetWgt;
            info.OtherUnit1 = AdjustmentDetail.OtherUnit1;
            info.OtherUnit2 = AdjustmentDetail.OtherUnit2;
            info.OwnerID = AdjustmentDetail.OwnerID;
            info.PackID = AdjustmentDetail.PackID;
            info.Pallet = AdjustmentDetail.Pallet;
            info.Qty = AdjustmentDetail.Qty;
            info.ReceiptID = AdjustmentDetail.ReceiptID;
            info.ReceiptLineID = AdjustmentDetail.ReceiptLineID;
            info.SkuID = AdjustmentDetail.SkuID;
            info.Status = TransStatus.OK;
            info.TransType = TransType.Adjustment;
            info.UomID = AdjustmentDetail.UomID;
            //全局事物源
            info.SourceTransType = TransSourceType.AdjustmentDetailAdd;
            // This is a fallback of now. It is overwritten by the lot attribute's receipt date
            // when that row exists.
            info.ReceiptDate = DateTime.Now;
            //用来记录此Lot下库存发生的变化
            info.FromLoc = AdjustmentDetail.Loc;
            info.FromLpnID = AdjustmentDetail.LpnID;
            info.ToLoc = AdjustmentDetail.Loc;
            info.ToLpnID = AdjustmentDetail.LpnID;
            // info.Lot and the lot attributes are filled only from this row. When no attribute row
            // is found they stay unset, even though AdjustmentDetail.Lot was supplied.
            LotAttributeInfo obj = lotAttributeDA.GetLotAttributeByID(dataBase, tran, AdjustmentDetail.Lot, whLoginID);
            if (obj != null)
            {
                info.Lot = obj.Lot;
                info.LotAttr01 = obj.LotAttr01;
                info.LotAttr02 = obj.LotAttr02;
                info.LotAttr03 = obj.LotAttr03;
                info.LotAttr04 = obj.LotAttr04;
                info.LotAttr05 = obj.LotAttr05;
                info.LotAttr06 = obj.LotAttr06;
                info.LotAttr07 = obj.LotAttr07;
                info.LotAttr08 = obj.LotAttr08;
                info.LotAttr09 = obj.LotAttr09;
                info.LotAttr10 = obj.LotAttr10;
                info.ExpiryDate = obj.ExpiryDate;
                info.ReceiptDate = obj.ReceiptDate;
                info.ProduceDate = obj.ProduceDate;
                info.ExternalLot = obj.ExternalLot;
                info.VendorID = obj.VendorID;
            }
            // A default(DateTime) means the header date was never set, so the current time is used
            // instead.
            info.TransDate = AdjustmentDetail.AdjustmentDate != default(DateTime) ? AdjustmentDetail.AdjustmentDate : DateTime.Now;

            info.CreatedBy = AdjustmentDetail.CreatedBy;
            info.UpdatedBy = info.CreatedBy;

            //从此lot取单价
            InvLotInfo invLotInfo = invLot.GetInvLotByID(dataBase, tran, AdjustmentDetail.Lot, whLoginID);
            if (invLotInfo != null)
            {
                info.UnitPrice = invLotInfo.UnitPrice;
            }
            // The insert joins the caller's transaction, so it is undone together with the detail
            // and quantity updates if a later step fails.
            invTranDA.InsertInvTrans(dataBase, tran, info, whLoginID);
            return transID;
        }
        #endregion
    }
}
