/*
 * Provides the business logic for purchase order detail lines: reading them, inserting and
 * updating single lines with audit records, deleting several lines, bulk-importing lines from a
 * string grid, and pushing a new unit price from an order line down to receipts, inventory
 * transactions and lots. Each instance resolves the warehouse's database ID list in its
 * constructor. Queries use the first entry, and most writes receive the whole list. The user
 * context supplies the user ID and language. Delete, import and price change open their own
 * connection and transaction, pass them to every data-access call, and commit at the end. On an
 * exception they roll back and pass it to CommonErrorHandler. Quantities go through
 * InboundHelper.ExchangeUom with "W" before an insert and "R" after reading a single line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;

namespace WMS6.BLL
{
	public class PurchaseOrderDetailBLL
	{
        //purchaseOrderDetail数据访问接口 
        private static readonly IPurchaseOrderDetailDA purchaseOrderDetailDA = DataAccess.CreatePurchaseOrderDetailDA();
        /// <summary>
        /// Used only by UpdateDetail, to rewrite the order header's status after one of its lines
        /// changes.
        /// </summary>
        private static readonly IPurchaseOrderDA purchaseOrderDA = DataAccess.CreatePurchaseOrderDA();

        // CommonMethod数据访问接口 
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        // receiptDetailDA数据访问接口 
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();

        // receiptDetailLpnDA数据访问接口 
        private static readonly IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();

        // dataBase对应数据库代码
        private List<string> dataBaseID;

        // packDA数据访问接口 
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();

        // skuDA数据访问接口 
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        // invLot数据访问接口 
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();

        // invTrans数据访问接口 
        private static readonly IInvTransDA invTransDA = DataAccess.CreateInvTransDA();      

        // pubParasInfo 用户信息
        private PubParasInfo pubParasInfo = null;

		#region 构造函数

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so every data method here needs one of the
        /// other constructors first.
        /// </summary>
        public PurchaseOrderDetailBLL()
        {
        }

        /// <summary>
        /// Sets dataBaseID but leaves pubParasInfo null. Any method that reads the user ID or
        /// language needs the PubParasInfo constructor instead.
        /// </summary>
        public PurchaseOrderDetailBLL(string currentWH)
        {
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
        /// 构造函数,根据语言设置加载对应的数据语言项
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public PurchaseOrderDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // pubParasInfo is kept only when the warehouse resolves to a database ID list;
                // otherwise it stays null.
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

		#endregion

        /// <summary>
        /// 获得所有PurchaseOrderDetail
        /// </summary>
        /// <returns>DataList</returns>
        public DataSet GetAllpurchaseOrderDetailInfo()
        {
            return purchaseOrderDetailDA.GetAllPurchaseOrderDetail(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 通过pickpurchaseOrderDetailID检索PurchaseOrderDetail
        /// </summary>
        /// <returns>purchaseOrderDetailInfo实例</returns>
        public List<PurchaseOrderDetailInfo> GetDetailInfoListByID(string poID)
        {
            // Unlike GetDetailInfoByID, the lines come back exactly as the data layer returns
            // them, with no unit conversion.
            return purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(poID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 通过pickpurchaseOrderDetailID检索PurchaseOrderDetail
        /// </summary>
        /// <returns>purchaseOrderDetailInfo实例</returns>
        public PurchaseOrderDetailInfo GetDetailInfoByID(string poID, string lineID)
        {
            PurchaseOrderDetailInfo purchaseOrderDetailInfo = purchaseOrderDetailDA.GetPurchaseOrderDetailByID(poID, lineID, dataBaseID[0], pubParasInfo);
            // A missing line is returned as null without conversion. A found line has all four
            // quantities converted with "R" through its own pack and UOM, so the caller sees them
            // in the line's unit.
            if (purchaseOrderDetailInfo != null)
            {
                InboundHelper inboundHelper = new InboundHelper();
                PackInfo packInfoByData = packDA.GetPackByID(purchaseOrderDetailInfo.PackID, dataBaseID[0]);
                purchaseOrderDetailInfo.OrderedQty = inboundHelper.ExchangeUom(packInfoByData, purchaseOrderDetailInfo.UomID, purchaseOrderDetailInfo.OrderedQty, "R");
                purchaseOrderDetailInfo.AdjustedQty = inboundHelper.ExchangeUom(packInfoByData, purchaseOrderDetailInfo.UomID, purchaseOrderDetailInfo.AdjustedQty, "R");
                purchaseOrderDetailInfo.ReceivedQty = inboundHelper.ExchangeUom(packInfoByData, purchaseOrderDetailInfo.UomID, purchaseOrderDetailInfo.ReceivedQty, "R");
                purchaseOrderDetailInfo.RejectedQty = inboundHelper.ExchangeUom(packInfoByData, purchaseOrderDetailInfo.UomID, purchaseOrderDetailInfo.RejectedQty, "R");
            }
            return purchaseOrderDetailInfo;
        }

        /// <summary>
        /// 插入一条PurchaseOrderDetail
        /// </summary>
        /// <param name="purchaseOrderDetailInfo"></param>
        /// <returns></returns>
        public string InsertDetail(PurchaseOrderDetailInfo purchaseOrderDetailInfo)
        {
            // This is the caller's own object, not a copy, so the caller's instance ends up with
            // the converted OrderedQty and the new dates.
            PurchaseOrderDetailInfo purchaseOrderDetailInfoByData = purchaseOrderDetailInfo;
            string returnID = string.Empty;
            try
            {
                if (purchaseOrderDetailInfoByData != null)
                {
                    // 如果purchaseOrderDetailInfo存在 明细报错
                    if (purchaseOrderDetailDA.CheckPurchaseOrderDetailIDUnique(purchaseOrderDetailInfoByData.PoID, purchaseOrderDetailInfoByData.LineID.ToString(), dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F3100_007", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderDetailInfoByData.PoID
                                                , purchaseOrderDetailInfoByData.LineID.ToString() });
                    }
                    //检查输入的货品是否存在，不存在报错
                    if (!skuDA.CheckSkuIDUnique(purchaseOrderDetailInfoByData.OwnerID,purchaseOrderDetailInfoByData.SkuID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_011", pubParasInfo.UserLanguage, new List<string>() { purchaseOrderDetailInfoByData.SkuID });
                    }
                    InboundHelper myHelper = new InboundHelper();
                    // Only OrderedQty is converted with "W", using the line's PackID and UomID.
                    // Received and rejected quantities are stored as supplied.
                    purchaseOrderDetailInfoByData.OrderedQty = myHelper.ExchangeUom(purchaseOrderDetailInfoByData.PackID, purchaseOrderDetailInfoByData.UomID, purchaseOrderDetailInfoByData.OrderedQty, "W", dataBaseID[0]);

                    // UpdatedBy is copied from CreatedBy, so the caller must fill CreatedBy; the
                    // logged-in user is used only for the audit row.
                    purchaseOrderDetailInfoByData.UpdatedBy = purchaseOrderDetailInfoByData.CreatedBy;
                    purchaseOrderDetailInfoByData.CreatedDate = DateTime.Now;
                    purchaseOrderDetailInfoByData.UpdatedDate = DateTime.Now;
                    // The audit row, with a null old value marking an insert, is written only when
                    // the insert affected at least one row. It is not inside a transaction with
                    // the insert.
                    if (purchaseOrderDetailDA.InsertPurchaseOrderDetail(purchaseOrderDetailInfoByData, dataBaseID) > 0)
                    {
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(null, purchaseOrderDetailInfoByData, AuditAction.Insert, pubParasInfo.UserID,
                            "PURCHASE_ORDER_DETAIL", dataBaseID[0]);
                        returnID = purchaseOrderDetailInfoByData.LineID.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so callers detect failure, or a null
                // argument, only by the empty return string.
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnID;
        }

        /// <summary>
        /// 更新一条PurchaseOrderDetail
        /// </summary>
        /// <param name="purchaseOrderDetailInfo"></param>
        /// <returns></returns>
        public string UpdateDetail(PurchaseOrderDetailInfo purchaseOrderDetailInfo)
        {
            string returnID = string.Empty;
            try
            {
                purchaseOrderDetailInfo.CreatedDate = DateTime.Now;
                purchaseOrderDetailInfo.UpdatedBy = pubParasInfo.UserID;
                purchaseOrderDetailInfo.UpdatedDate = DateTime.Now;

                // For example, ordered 100 and received 100 sets ReceivedComplete. With ordered
                // 100 and received 40, the status the caller supplied is written unchanged.
                if (purchaseOrderDetailInfo.OrderedQty <= purchaseOrderDetailInfo.ReceivedQty)
                {
                    purchaseOrderDetailInfo.Status = "ReceivedComplete";
                }
                //更新前取明细信息
                PurchaseOrderDetailInfo poDetailInfo = purchaseOrderDetailDA.GetPurchaseOrderDetailByID(purchaseOrderDetailInfo.PoID, purchaseOrderDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);

                // The snapshot above must be read before this update, so that the audit row can
                // compare the stored values with the new ones.
                if (purchaseOrderDetailDA.UpdatePurchaseOrderDetail(purchaseOrderDetailInfo, dataBaseID) > 0)
                {
                    // All lines are reloaded after the update so the header status is derived from
                    // the changed line plus its siblings.
                    List<PurchaseOrderDetailInfo> detailInfoList = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(purchaseOrderDetailInfo.PoID, dataBaseID[0], pubParasInfo);
                    // 检查是否全部入库，更新PurchaseOrder_Header的状态
                    InboundHelper inboundHelper = new InboundHelper();
                    string poStatus = inboundHelper.GetPurchaseOrderStatus(detailInfoList);
                    purchaseOrderDA.UpdatePurchaseOrderStatus(purchaseOrderDetailInfo.PoID, poStatus, dataBaseID[0], pubParasInfo.UserID);
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(poDetailInfo, purchaseOrderDetailInfo, AuditAction.Update, pubParasInfo.UserID,
                        "PURCHASE_ORDER_DETAIL", dataBaseID[0]);
                    returnID = purchaseOrderDetailInfo.LineID.ToString();
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnID;
        }

        //删除PurchaseOrderDetail 明细
        public string DeleteDetail(List<string> poIDs, List<string> lineIDs)
        {
            string returnID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            // The connection is opened before the try, so a failure to open reaches the caller
            // directly instead of the error handler.
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // poIDs and lineIDs are paired by index, so poIDs[i] and lineIDs[i] together name
                // one line.
                if (poIDs.Count != lineIDs.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F3100_009", pubParasInfo.UserLanguage);
                }
                List<PurchaseOrderDetailInfo> auditInfoListByOld = new List<PurchaseOrderDetailInfo>();
                PurchaseOrderDetailInfo purchaseOrderDetailInfo = null;
                for (int i = 0; i < poIDs.Count; i++)
                {
                    // Old rows are read inside the same transaction before deletion, so each audit
                    // entry records the line as it was.
                    purchaseOrderDetailInfo = purchaseOrderDetailDA.GetPurchaseOrderDetailByID(dataBase, transaction, poIDs[i], lineIDs[i], dataBaseID[0], pubParasInfo);
                    auditInfoListByOld.Add(purchaseOrderDetailInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // auditInfoListByOld is index-aligned with poIDs, which lets the loop below pair
                // each deleted key with its snapshot. Audits are written only if the delete
                // affected any row.
                if (purchaseOrderDetailDA.DeletePurchaseOrderDetail(dataBase, transaction, poIDs, lineIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < poIDs.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<PurchaseOrderDetailInfo>(dataBase, transaction, auditInfoListByOld[i], null, AuditAction.Delete, pubParasInfo.UserID,
                            "PURCHASE_ORDER_DETAIL", dataBaseID[0]);
                        returnID += poIDs[i] + "," + lineIDs[i] + ";";
                    }
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back discards the delete and any audit rows already written, because
                // both used this transaction.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            if (returnID.Length > 0)
            {
                // Drops the trailing ';'. "PO1,10;PO1,20;" becomes "PO1,10;PO1,20". On failure or
                // no deletion the result is "".
                return returnID.Substring(0, returnID.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 单据 明细导入(Excel)
        /// </summary>
        /// <param name="ImportByData"></param>
        /// <returns></returns>
        public string purchaseOrderDetailImportByData(string[][] ImportByData)
        {
            string returnID = string.Empty;
            string skuStr = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                int lineIDBS = 0;
                // Row 0 is the header row. Each later cell is mapped by its column's header,
                // compared in upper case, and unknown headers are ignored.
                for (int row = 1; row < ImportByData.Length; row++)
                {

                    PurchaseOrderDetailInfo purchaseOrderDetailByData = new PurchaseOrderDetailInfo();
                    for (int col = 0; col < ImportByData[row].Length; col++)
                    {

                        try
                        {
                            switch (ImportByData[0][col].ToUpper())
                            {
                                case "ORDERID":
                                    if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                    {
                                        purchaseOrderDetailByData.PoID = ImportByData[row][col];
                                        // The maximum existing line number is fetched only once,
                                        // for the order ID on the first row that has one. Every
                                        // later row adds 10 to the running counter whatever its
                                        // order ID. For example, a max of 30 gives 40, then 50,
                                        // 60.
                                        if (lineIDBS == 0)
                                        {
                                            lineIDBS = commonMethod.GetMaxLineID("PURCHASE_ORDER_DETAIL", purchaseOrderDetailByData.PoID, dataBaseID[0]);
                                            lineIDBS = lineIDBS + 10;
                                        }
                                        else
                                        {
                                            lineIDBS = lineIDBS + 10;
                                        }
                                        purchaseOrderDetailByData.LineID = lineIDBS;
                                    }
                                    break;
                                case "SKU":
                                    if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                    {
                                        purchaseOrderDetailByData.SkuID = ImportByData[row][col];
                                    }
                                    break;
                                case "QTY":
                                    if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                    {
                                        purchaseOrderDetailByData.OrderedQty = Convert.ToDecimal(ImportByData[row][col]);
                                    }
                                    break;
                                case "OWNERID":
                                    if (!string.IsNullOrEmpty(ImportByData[row][col]))
                                    {
                                        purchaseOrderDetailByData.OwnerID = ImportByData[row][col];
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Conversion errors, such as Convert.ToDecimal on a non-numeric QTY,
                            // are rethrown with the SKU prefixed. The SKU is empty if its column
                            // comes after the failing one.
                            throw new Exception(purchaseOrderDetailByData.SkuID + "（内容异常:" + ex.Message + ")");
                        }
                    }
                    // 先判断主单是否存在
                    if (!string.IsNullOrEmpty(purchaseOrderDetailByData.PoID))
                    {
                        try
                        {
                            // Imported lines always start as New, with nothing received or
                            // rejected, QC flags off and blank user-defined fields and remark.
                            purchaseOrderDetailByData.Status = "New";
                            purchaseOrderDetailByData.ReceivedQty = 0;
                            purchaseOrderDetailByData.RejectedQty = 0;
                            purchaseOrderDetailByData.QcAutoAdjust = "N";
                            purchaseOrderDetailByData.QcRequired = "N";
                            purchaseOrderDetailByData.Udf1 = "";
                            purchaseOrderDetailByData.Udf2 = "";
                            purchaseOrderDetailByData.Udf3 = "";
                            purchaseOrderDetailByData.Udf4 = "";
                            purchaseOrderDetailByData.Udf5 = "";
                            purchaseOrderDetailByData.Udf6 = "";
                            purchaseOrderDetailByData.Udf7 = "";
                            purchaseOrderDetailByData.Udf8 = "";
                            purchaseOrderDetailByData.Udf9 = "";
                            purchaseOrderDetailByData.Udf10 = "";
                            purchaseOrderDetailByData.Remark = "";

                            IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
                            // Owner existence and the user's authorization for that owner are both
                            // checked before the SKU lookup. Either failure throws and is
                            // re-wrapped by the catch below.
                            if (!ownerDA.CheckTradePartnerIDUnique(purchaseOrderDetailByData.OwnerID, dataBaseID[0]))
                            {
                                throw new Exception(purchaseOrderDetailByData.SkuID + "( 货主" + purchaseOrderDetailByData.OwnerID + ")不存在,导入失败);");
                            }
                            if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, purchaseOrderDetailByData.OwnerID))
                            {
                                throw new Exception(purchaseOrderDetailByData.SkuID + "( 货主" + purchaseOrderDetailByData.OwnerID + ")没有权限,导入失败);");
                            }
                            // 获取sku信息
                            SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, transaction, purchaseOrderDetailByData.OwnerID, purchaseOrderDetailByData.SkuID, dataBaseID[0]);
                            if (skuInfo != null)
                            {
                                // Only SKUs with IsActive "Y" can be imported; any other value
                                // rejects the row.
                                if (skuInfo.IsActive != "Y")
                                {
                                    throw new Exception(purchaseOrderDetailByData.SkuID + "( 货主" + purchaseOrderDetailByData.OwnerID + "  Sku(货品 " + purchaseOrderDetailByData.SkuID + ")未启用,导入失败");
                                }
                                purchaseOrderDetailByData.SkuDesc = skuInfo.Descr;
                                purchaseOrderDetailByData.AltSkuID = "";
                                purchaseOrderDetailByData.PackID = skuInfo.PackID;
                                // The UOM is taken from the pack's PackUom1 only when the SKU has
                                // a pack. OrderedQty is stored as imported, without ExchangeUom.
                                if (!string.IsNullOrEmpty(purchaseOrderDetailByData.PackID))
                                {
                                    PackInfo packInfo = packDA.GetPackByID(dataBase, transaction, purchaseOrderDetailByData.PackID, dataBaseID[0]);
                                    purchaseOrderDetailByData.UomID = packInfo.PackUom1;
                                }
                                // Totals are SKU unit values times the ordered quantity. For
                                // example, GrossWgt 2.5 and QTY 4 give TotalGrossWeight 10. The
                                // same applies to net weight, cost price and cube.
                                purchaseOrderDetailByData.TotalGrossWeight = Convert.ToSingle(Convert.ToDecimal(skuInfo.GrossWgt) * purchaseOrderDetailByData.OrderedQty);
                                purchaseOrderDetailByData.TotalNetWeight = Convert.ToSingle(Convert.ToDecimal(skuInfo.NetWgt) * purchaseOrderDetailByData.OrderedQty);
                                purchaseOrderDetailByData.UnitPrice = Convert.ToSingle(skuInfo.CostPrice);
                                purchaseOrderDetailByData.TotalPrice = Convert.ToSingle(skuInfo.CostPrice * purchaseOrderDetailByData.OrderedQty);
                                purchaseOrderDetailByData.TotalCube = Convert.ToSingle(Convert.ToDecimal(skuInfo.Cube) * purchaseOrderDetailByData.OrderedQty);
                                purchaseOrderDetailByData.CreatedBy = pubParasInfo.UserID;
                                purchaseOrderDetailByData.UpdatedBy = purchaseOrderDetailByData.CreatedBy;
                                if (purchaseOrderDetailDA.InsertPurchaseOrderDetail(dataBase, transaction, purchaseOrderDetailByData, dataBaseID) > 0)
                                {
                                    skuStr = skuStr + purchaseOrderDetailByData.SkuID + ";";
                                }
                            }
                            else
                            {
                                throw new Exception(purchaseOrderDetailByData.SkuID + "( 货主" + purchaseOrderDetailByData.OwnerID + "  Sku(货品 " + purchaseOrderDetailByData.SkuID + ")不存在,导入失败");
                            
                            }
                        }
                        catch (Exception ex2)
                        {
                            // The error is rethrown, and the whole import rolled back, only when
                            // the row has a SKU. A row with an order ID but no SKU has its error
                            // dropped, and the loop moves on to the next row.
                            if (!string.IsNullOrEmpty(purchaseOrderDetailByData.SkuID))
                            {
                                throw new Exception(purchaseOrderDetailByData.SkuID + "（交互异常:" + ex2.Message + "）");
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("（导入异常:主单据未保存");
                    }
                }
                // Reached only if no row threw, so the import is all-or-nothing for errors that
                // propagate.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            return returnID;
        }

        /// <summary>
        /// Changes one order line's unit price and total price. The new unit price is then copied
        /// to every linked receipt line and to the inventory transactions and lots those receipts
        /// created, all in one transaction. It returns "" on success, or a message when no receipt
        /// is linked.
        /// </summary>
        public string purchaseOrderDetailPriceChanges(string PoID,string poLineID,float price,float totalprice)
        {
            string returnID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                purchaseOrderDetailDA.PurchaseOrderDetailPriceChanges(dataBase, transaction, PoID, poLineID, price, totalprice,dataBaseID[0],pubParasInfo.UserID);
                // Plain receipt lines take priority. The LPN receipt lines below are consulted
                // only when this list is null or empty.
                List<ReceiptDetailInfo> receiptDetailList = receiptDetailDA.GetReceiptDetailListByPoID(dataBase, transaction, PoID, poLineID, dataBaseID[0], pubParasInfo);
                if (receiptDetailList != null && receiptDetailList.Count > 0)
                {
                    foreach (ReceiptDetailInfo receiptDetail in receiptDetailList)
                    {
                        ReceiptDetailInfo receiptDetailInfo = receiptDetail;
                        receiptDetailInfo.UnitPrice = price; 
                        receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                        receiptDetailDA.UpdateReceiptDetail(dataBase, transaction, receiptDetailInfo, dataBaseID[0]);
                        // Each receipt line may have several inventory transactions. The price is
                        // rewritten per lot on both the transactions and the lot records, so every
                        // transaction sharing a lot is updated.
                        List<InvTransInfo> invTranList = invTransDA.GetInvTransListByReceiptID(dataBase, transaction, receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), dataBaseID[0], pubParasInfo);
                        if (invTranList != null && invTranList.Count > 0)
                        {
                            foreach (InvTransInfo invTrans in invTranList)
                            {
                                invTransDA.UpdateInvTransUnitPriceByLot(dataBase, transaction, invTrans.Lot, price, dataBaseID[0], pubParasInfo.UserID);
                                invLotDA.UpdateInvLotUnitPriceBylot(dataBase, transaction, invTrans.Lot, price, pubParasInfo.UserID, dataBaseID[0]);

                            }
                        }
                    }
                }
                else
                {
                    List<ReceiptDetailInfo> receiptDetailLpnList = receiptDetailLpnDA.GetReceiptDetailListByPoID(dataBase, transaction, PoID, poLineID, dataBaseID[0], pubParasInfo);
                    if (receiptDetailLpnList != null && receiptDetailLpnList.Count>0)
                    {
                        foreach (ReceiptDetailInfo receiptDetail in receiptDetailLpnList)
                        {
                            ReceiptDetailInfo receiptDetailInfo = receiptDetail;
                            receiptDetailInfo.UnitPrice = price;
                            receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                            receiptDetailLpnDA.UpdateReceiptDetailLpn(dataBase, transaction, receiptDetailInfo, dataBaseID[0]);
                            // Unlike the branch above, only one inventory transaction is fetched
                            // per LPN receipt line, and its lot gets the new price.
                            InvTransInfo invTrans = invTransDA.GetInvTransByReceiptID(dataBase, transaction, receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), dataBaseID[0], pubParasInfo);
                            if (invTrans != null)
                            {
                                invTransDA.UpdateInvTransUnitPriceByLot(dataBase, transaction, invTrans.Lot, price, dataBaseID[0], pubParasInfo.UserID);
                                invLotDA.UpdateInvLotUnitPriceBylot(dataBase, transaction, invTrans.Lot, price, pubParasInfo.UserID, dataBaseID[0]);

                            }
                        }
                    }
                    else
                    {
                        // The order line's own price update above is still committed in this case;
                        // only the message tells the caller that nothing downstream was touched.
                        returnID = PoID + "未找到对应的数据源！";  
                    }
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            return returnID;
        }
	}
}
