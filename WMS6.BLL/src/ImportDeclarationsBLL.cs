/*
 * Implements the business rules for import customs declarations: reading them, creating and
 * updating them, reallocating declared quantities over receipt lines, deleting them, and building
 * draft declaration lines from receipts. A constructor resolves the warehouse's database IDs into
 * dataBaseID, and every method then works against dataBaseID[0]. The PubParasInfo constructor also
 * stores the session parameters that supply the user ID for audit and ownership columns. Each
 * write method opens its own connection and transaction from DataBase and passes both to every
 * data-access call, so those writes commit or roll back together. On an exception it rolls back,
 * passes the error to the common handler and closes the connection in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// Holds no state beyond the two instance fields set by the constructors; the data-access
    /// objects are static and shared by every instance.
    /// </summary>
    public class ImportDeclarationsBLL
    {
        #region 静态
        /// <summary>
        /// 静态接口
        /// </summary>
        private static readonly WMS6.IDAL.IImportDeclarationsDA importDeclarationsDA = WMS6.DALFactory.DataAccess.CreateImportDeclarationsDA();

        /// <summary>
        /// Reads and writes declaration lines; several of its calls take the open db and
        /// transaction so line changes stay inside the caller's unit of work.
        /// </summary>
        private static readonly WMS6.IDAL.IImportDeclarationsDetailDA importDeclarationsDetailDA = WMS6.DALFactory.DataAccess.CreateImportDeclarationsDetailDA();


        /// <summary>
        /// Attachments are stored under a key built from the declaration ID plus the suffix
        /// "IMPORTD", not under the bare declaration ID.
        /// </summary>
        private static readonly WMS6.IDAL.IAttachDA attachDA = WMS6.DALFactory.DataAccess.CreateAttachDA();

        private static readonly WMS6.IDAL.IAttachDetailDA attachDetailDA = WMS6.DALFactory.DataAccess.CreateAttachDetailDA();



        /// <summary>
        /// Receipt header access, used to check whether a receipt is palletized and to maintain the
        /// receipt's external receipt ID for CR declarations.
        /// </summary>
        private static readonly WMS6.IDAL.IReceiptDA receiptDA = WMS6.DALFactory.DataAccess.CreateReceiptDA();

        /// <summary>
        /// Receipt line access for receipts that are not palletized; its declaration-quantity
        /// updates mirror those of receiptDetailLpnDA.
        /// </summary>
        private static readonly WMS6.IDAL.IReceiptDetailDA receiptDetailDA = WMS6.DALFactory.DataAccess.CreateReceiptDetailDA();

        /// <summary>
        /// Line access for palletized receipts (IsPalletized "Y"); each method picks this or
        /// receiptDetailDA from that flag.
        /// </summary>
        private static readonly WMS6.IDAL.IReceiptDetailLpnDA receiptDetailLpnDA = WMS6.DALFactory.DataAccess.CreateReceiptDetailLpnDA();


        /// <summary>
        /// Looks up the description of an item number while draft declaration lines are built in
        /// ReceiptIDChanged.
        /// </summary>
        private static readonly WMS6.IDAL.IItemNoDA itemNoDA = WMS6.DALFactory.DataAccess.CreateItemNoDA();


        /// <summary>
        /// Used in UpdateDeclarationsInfo to find a SKU's rotation rule ID from owner and SKU.
        /// </summary>
        private static readonly WMS6.IDAL.ISkuDA skuDA = WMS6.DALFactory.DataAccess.CreateSkuDA();

        /// <summary>
        /// Rotation rule header and detail access; the details become the ORDER BY clause that
        /// ranks candidate declaration lines.
        /// </summary>
        private static readonly WMS6.IDAL.IRotationRuleDA rotataionRuleDA = WMS6.DALFactory.DataAccess.CreateRotationRuleDA();

        private static readonly WMS6.IDAL.IRotationRuleDetailDA rotataionRuleDetailDA = WMS6.DALFactory.DataAccess.CreateRotationRuleDetailDA();



        /// <summary>
        /// Provides GetDataBaseID for the constructors and GenNextNumStr for numbering new
        /// declarations inside a transaction.
        /// </summary>
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();

        private static readonly WMS6.IDAL.ISysSettingDA sysSettingDA = WMS6.DALFactory.DataAccess.CreateSysSettingDA();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        public ImportDeclarationsBLL() { }

        /// <summary>
        /// Sets only dataBaseID; pubParasInfo stays null here, so methods that read
        /// pubParasInfo.UserID need the PubParasInfo constructor. An empty warehouse or a failed
        /// lookup shows an alert and leaves dataBaseID null.
        /// </summary>
        public ImportDeclarationsBLL(string currentWH)
        {
            // An empty or null warehouse code skips the lookup entirely and shows alert C002
            // instead.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null result means no database is mapped to the warehouse; the constructor only
                // alerts, it does not throw.
                if (dataBaseID == null)
                {
                    Common.PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                Common.PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Same lookup as the string constructor, but alerts in the caller's language and keeps the
        /// session parameters when the lookup succeeds.
        /// </summary>
        public ImportDeclarationsBLL(WMS6.DataEntity.PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                    // Returning here leaves pubParasInfo null, so the instance has neither a
                    // usable database ID nor a user.
                    return;
                }
                else
                {
                    pubParasInfo = new DataEntity.PubParasInfo();
                    // The freshly created object is discarded at once; the field ends up holding
                    // the argument passed in.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion 构造函数

        #region 成员变量
        /// <summary>
        /// 成员变量 数据库
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Stays null unless the PubParasInfo constructor found a database for the warehouse.
        /// </summary>
        private WMS6.DataEntity.PubParasInfo pubParasInfo = null;
        #endregion

        #region 成员方法
        /// <summary>
        /// 得到所有进仓报关信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDeclarationsInfo()
        {
            // Unfiltered read against the first database ID only.
            return importDeclarationsDA.GetAllImportDeclarations(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件得到进仓报关信息
        /// </summary>
        /// <param name="importDeclarationsQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetDeclarationsInfoByQueryEntity(WMS6.QueryEntity.ImportDeclarationsQueryEntity importDeclarationsQueryEntity)
        {
            // Each fragment appends the query entity's value directly after a column name, so each
            // value has to carry its own comparison. For example, a DeclarationsID of "= 'D1'"
            // yields " IDS.DECLARATIONS_ID = 'D1'". Empty fields add no fragment.
            List<string> sqlList = new List<string>();
            if (!string.IsNullOrEmpty(importDeclarationsQueryEntity.DeclarationsID))
            {
                sqlList.Add(" IDS.DECLARATIONS_ID " + importDeclarationsQueryEntity.DeclarationsID);
            }
            if (!string.IsNullOrEmpty(importDeclarationsQueryEntity.OwnerID))
            {
                sqlList.Add(" IDS.OWNER_ID " + importDeclarationsQueryEntity.OwnerID);
            }
            if (!string.IsNullOrEmpty(importDeclarationsQueryEntity.DeclarationsType))
            {
                sqlList.Add(" IDS.DECLARATIONS_TYPE " + importDeclarationsQueryEntity.DeclarationsType);
            }
            if (!string.IsNullOrEmpty(importDeclarationsQueryEntity.ReceiptID))
            {
                sqlList.Add(" IDS.RECEIPT_ID " + importDeclarationsQueryEntity.ReceiptID);
            }
            if (!string.IsNullOrEmpty(importDeclarationsQueryEntity.DeclarationsDate))
            {
                // The date value is a template rather than a plain value: every @DeclarationsDate@
                // placeholder in it is replaced by the column name, which lets one entry express a
                // range with the column named twice.
                sqlList.Add(importDeclarationsQueryEntity.DeclarationsDate.Replace("@DeclarationsDate@", "IDS.DECLARATIONS_DATE"));
            }
            if (!string.IsNullOrEmpty(importDeclarationsQueryEntity.Status))
            {
                sqlList.Add("IDS.STATUS " + importDeclarationsQueryEntity.Status);
            }
            // The fragments and the entity itself go to the data layer, which decides how they are
            // joined and how the entity's other settings apply.
            DataSet ds = importDeclarationsDA.GetImportDeclarationsByQueryList(sqlList, importDeclarationsQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据进仓报关ID查询进仓报关信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataEntity.ImportDeclarationsInfo GetDeclarationsInfoByID(string id)
        {
            // Returns null when no header exists, and in that case no details or attachments are
            // loaded.
            DataEntity.ImportDeclarationsInfo importDeclarationsInfo = importDeclarationsDA.GetImportDeclarationsByID(id, dataBaseID[0], pubParasInfo);
            if (importDeclarationsInfo != null)
            {
                // Lines come back grouped by the data layer rather than as raw rows, unlike
                // DeleteDeclarationsInfo, which loads them with GetImportDeclarationsDetailByID.
                importDeclarationsInfo.ImportDeclarationsDetailInfos = importDeclarationsDetailDA.GetImportDeclarationsDetailGroupBy(id, dataBaseID[0]);
                // The attachment key is the declaration ID plus "IMPORTD", e.g. "D1" becomes
                // "D1IMPORTD"; DeleteDeclarationsInfo builds the same key to remove attachments.
                importDeclarationsInfo.AttachInfos = attachDA.GetAttachByID(id + "IMPORTD", dataBaseID[0]); //在查询头时顺带查出
                // Attachment lines are read only when an attachment header exists, so
                // AttachDetailInfos is never set on a null header.
                if (importDeclarationsInfo.AttachInfos != null)
                {
                    importDeclarationsInfo.AttachInfos.AttachDetailInfos = attachDetailDA.GetAttachDetailListByID(id + "IMPORTD", dataBaseID[0]);
                }
            }
            return importDeclarationsInfo;
        }


        /// <summary>
        /// 插入进仓报关明细信息
        /// </summary>
        /// <param name="importDeclarationsInfo">进仓报关信息</param>
        /// <returns></returns>
        public string InsertDeclarationsInfo(DataEntity.ImportDeclarationsInfo importDeclarationsInfo)
        {
            // Uniqueness is checked only for caller-supplied IDs and before any connection opens,
            // so a duplicate throws straight to the caller rather than going through rollback and
            // the handler.
            if (!string.IsNullOrEmpty(importDeclarationsInfo.DeclarationsID))
            {
                if (importDeclarationsDA.CheckImportDeclarationsIDUnique(importDeclarationsInfo.DeclarationsID, dataBaseID[0]))
                {
                    throw new Exception("此报关单号已存在!");
                }
            }

            string dataBaseIDCode = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection dbConnection = db.connection;
            // The connection is opened before the try, so an Open failure is not caught by the
            // handler below.
            dbConnection.Open();
            DbTransaction transaction = dbConnection.BeginTransaction();
            string DeclarationsID = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(importDeclarationsInfo.DeclarationsID))
                {
                    // A blank ID is generated from the IMPORT_DECLARATIONS sequence inside the
                    // same transaction, so the header and lines below receive this number.
                    importDeclarationsInfo.DeclarationsID = commonMethod.GenNextNumStr(db, transaction, "IMPORT_DECLARATIONS", dataBaseIDCode);
                }
                // The check upper-cases the type, so "cr" and "CR" both stamp this declaration ID
                // onto the matching receipts, using the transaction, before the header row exists.
                if (importDeclarationsInfo.DeclarationsType.ToUpper() == "CR")
                {
                    receiptDA.UpdateExternalReceiptIDByDIDcr(db, transaction, importDeclarationsInfo.DeclarationsID, importDeclarationsInfo.ReceiptID, dataBaseIDCode, pubParasInfo);
                }
                importDeclarationsInfo.CreatedBy = pubParasInfo.UserID;
                importDeclarationsInfo.UpdatedBy = importDeclarationsInfo.CreatedBy;

                // Lines are inserted, and the ID is returned, only when the header insert reports
                // at least one affected row.
                if (importDeclarationsDA.InsertImportDeclarations(db, transaction, importDeclarationsInfo, dataBaseIDCode) > 0)
                {
                    if (importDeclarationsInfo.ImportDeclarationsDetailInfos != null && importDeclarationsInfo.ImportDeclarationsDetailInfos.Count > 0)
                    {
                        foreach (var item in importDeclarationsInfo.ImportDeclarationsDetailInfos)
                        {
                            // Each line inherits the header's final ID, which covers the case
                            // where it was generated a few steps earlier.
                            item.DeclarationsID = importDeclarationsInfo.DeclarationsID;
                            item.CreatedBy = pubParasInfo.UserID;
                            item.UpdatedBy = item.CreatedBy;
                            importDeclarationsDetailDA.InsertImportDeclarationsDetail(db, transaction, item, dataBaseIDCode);
                        }
                    }
                    // DeclarationsID stays empty unless the header insert succeeded, so an empty
                    // return means nothing was inserted or an exception was handled.
                    DeclarationsID = importDeclarationsInfo.DeclarationsID;
                    BLL.AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit entry has no old value and records the header object as it stands
                    // after numbering and user stamping.
                    auditDataBLL.InsertAuditData<DataEntity.ImportDeclarationsInfo>(db, transaction, null, importDeclarationsInfo, DataEntity.AuditAction.Insert, pubParasInfo.UserID, "IMPORT_DECLARATIONS", dataBaseID[0]);
                }
                // Commit runs even when the header insert affected no rows; in that case only the
                // CR receipt update, if any, is kept.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Everything done under this transaction, including any generated number and CR
                // receipt update, is undone; if the handler returns, the caller receives an empty
                // string.
                transaction.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.异常日志记录);
            }
            finally
            {
                dbConnection.Close();
            }
            return DeclarationsID;
        }

        /// <summary>
        /// 更新进仓报关信息
        /// </summary>
        /// <param name="importDeclarationsInfo">进仓报关信息</param>
        /// <returns></returns>
        public string UpdateDeclarationsInfo(DataEntity.ImportDeclarationsInfo importDeclarationsInfo)
        {
            string dataBaseIDCode = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection dbConnection = db.connection;
            dbConnection.Open();
            DbTransaction transaction = dbConnection.BeginTransaction();
            string DeclarationsID = string.Empty;
            try
            {
                importDeclarationsInfo.UpdatedBy = pubParasInfo.UserID;

                // The old header is read inside the transaction before the update so the audit
                // entry can compare before and after.
                DataEntity.ImportDeclarationsInfo oldImportDeclarationInfo = importDeclarationsDA.GetImportDeclarationsByID(db, transaction, importDeclarationsInfo.DeclarationsID, dataBaseIDCode, pubParasInfo);
                if (importDeclarationsDA.UpdateImportDeclarations(db, transaction, importDeclarationsInfo, dataBaseIDCode) > 0)
                {
                    // Per-call caches that avoid repeated SKU and rotation-rule lookups when
                    // several lines share an owner, SKU or rule; packDictionary is never filled.
                    Dictionary<string, DataEntity.SkuInfo> skuDictionary = new Dictionary<string, DataEntity.SkuInfo>();
                    Dictionary<string, DataEntity.RotationRuleInfo> rotationRuleDictionary = new Dictionary<string, DataEntity.RotationRuleInfo>();
                    Dictionary<string, DataEntity.PackInfo> packDictionary = new Dictionary<string, DataEntity.PackInfo>();
                    if (importDeclarationsInfo.ImportDeclarationsDetailInfos != null && importDeclarationsInfo.ImportDeclarationsDetailInfos.Count > 0)
                    {
                        foreach (DataEntity.ImportDeclarationsDetailInfo item in importDeclarationsInfo.ImportDeclarationsDetailInfos)
                        {
                            //通过货主和skuid查询先进先出规则
                            DataEntity.SkuInfo skuInfo = null;
                            // The cache key is OwnerID and SkuID joined directly, e.g. "OW1" and
                            // "SKU9" give "OW1SKU9".
                            if (!skuDictionary.ContainsKey(item.OwnerID + item.SkuID))
                            {
                                skuInfo = skuDA.GetSkuByID(db, transaction, item.OwnerID, item.SkuID, dataBaseIDCode);
                                skuDictionary.Add(item.OwnerID + item.SkuID, skuInfo);
                            }
                            else
                            {
                                skuDictionary.TryGetValue(item.OwnerID + item.SkuID, out skuInfo);
                            }

                            DataEntity.RotationRuleInfo rotationRuleInfo = null;
                            // A rule is cached only when it is found, so a missing rule is looked
                            // up again for each line that uses it.
                            if (!rotationRuleDictionary.ContainsKey(skuInfo.RotationRuleID))
                            {
                                rotationRuleInfo = rotataionRuleDA.GetRotationRuleByID(db, transaction, skuInfo.RotationRuleID, dataBaseID[0]);
                                if (rotationRuleInfo != null)
                                {
                                    rotationRuleInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(db, transaction, rotationRuleInfo.RotationRuleID, dataBaseID[0]);
                                    rotationRuleDictionary.Add(rotationRuleInfo.RotationRuleID, rotationRuleInfo);
                                }
                            }
                            else
                            {
                                rotationRuleDictionary.TryGetValue(skuInfo.RotationRuleID, out rotationRuleInfo);
                            }
                            // A null or detail-less rule produces an empty string, so candidate
                            // lines are then fetched without any ordering.
                            string strRotationRule = OrganizeRotationRule(rotationRuleInfo);
                            // Returns existing declaration lines that match this incoming line, in
                            // rotation-rule order; the incoming Qty is then spread over them in
                            // that order.
                            List<DataEntity.ImportDeclarationsDetailInfo> importDeclarationsDetailInfos = importDeclarationsDetailDA.GetImportDeclarationsDetailInfoByRotationRule(db, transaction, item, strRotationRule, dataBaseIDCode);


                            if (importDeclarationsDetailInfos != null && importDeclarationsDetailInfos.Count > 0)
                            {

                                foreach (DataEntity.ImportDeclarationsDetailInfo tempItem in importDeclarationsDetailInfos)
                                {
                                    // Gathers every declaration line that points to the same
                                    // receipt line, so existImportQty ends up as the total already
                                    // declared against it, including tempItem's own quantity.
                                    List<DataEntity.ImportDeclarationsDetailInfo> importDeclarationsInfoList = importDeclarationsDetailDA.GetImportDeclarationsDetailReceiptIDLineID(db, transaction, tempItem.ReceiptID, tempItem.ReceiptLineID.ToString(), dataBaseIDCode);
                                    decimal existImportQty = new decimal(0);   //报关表中已有的量
                                    decimal importQty = new decimal(0);  //报关的量
                                    if (importDeclarationsInfoList != null && importDeclarationsInfoList.Count > 0)
                                    {
                                        foreach (DataEntity.ImportDeclarationsDetailInfo infoImporter in importDeclarationsInfoList)
                                        {
                                            existImportQty = existImportQty + infoImporter.Qty;
                                        }
                                    }
                                    // Outstanding quantity on the receipt line is ReceivedQty
                                    // minus all declared quantity. Adding tempItem.Qty back gives
                                    // what this candidate may hold. Example: received 100,
                                    // declared 70 of which tempItem has 30, so 30 is outstanding
                                    // and 60 is available.
                                    existImportQty = tempItem.ReceivedQty - existImportQty;
                                    // With 60 available, a request of 50 is fully met (importQty
                                    // 50, item.Qty becomes 0). A request of 80 takes 60 and leaves
                                    // item.Qty at 20 for the next candidate.
                                    if (existImportQty + tempItem.Qty >= item.Qty)
                                    {
                                        importQty = item.Qty;  //需要的量小于等于收货的量
                                        existImportQty = item.Qty;

                                        item.Qty = new decimal(0);
                                    }
                                    else
                                    {
                                        importQty = existImportQty + tempItem.Qty;
                                        item.Qty = item.Qty - importQty;

                                    }
                                    // Price follows the newly assigned quantity, e.g. 50 units at
                                    // 2.5 gives 125.
                                    decimal extendedPrice = importQty * tempItem.UnitPrice;
                                    // The candidate line receives the newly assigned quantity and
                                    // its recomputed price.
                                    importDeclarationsDetailDA.UpdateImportDeclarationsDetailQtyByDeclarationsID(db, transaction, tempItem.DeclarationsID, tempItem.LineID.ToString(), importQty, extendedPrice, pubParasInfo.UserID, dataBaseIDCode);
                                    DataEntity.ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(db, transaction, tempItem.ReceiptID, dataBaseIDCode, pubParasInfo);
                                    // Palletized receipts keep their declared quantity on LPN
                                    // lines, others on receipt lines; both receive the same
                                    // arguments.
                                    if (receiptInfo.IsPalletized == "Y")
                                    {
                                        // The receipt is adjusted by the change only, importQty
                                        // minus the candidate's previous Qty, e.g. 50 − 30 = +20;
                                        // the empty flag distinguishes this from the "DELETE"
                                        // path.
                                        receiptDetailLpnDA.UpdateReceiptDeclarationQtyByReceiptIDLineID(db, transaction, tempItem.ReceiptID, tempItem.ReceiptLineID.ToString(), importQty - tempItem.Qty, "", pubParasInfo.UserID, dataBaseIDCode);
                                    }
                                    else
                                    {
                                        receiptDetailDA.UpdateReceiptDeclarationQtyByReceiptIDLineID(db, transaction, tempItem.ReceiptID, tempItem.ReceiptLineID.ToString(), importQty - tempItem.Qty, "", pubParasInfo.UserID, dataBaseIDCode);
                                    }
                                    // Stops once the request is used up. If candidates run out
                                    // first, the remainder is simply left in item.Qty with no
                                    // error.
                                    if (item.Qty == new decimal(0))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    DeclarationsID = importDeclarationsInfo.DeclarationsID;
                    BLL.AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit's new value is the incoming object, whose line quantities have
                    // been reduced by the allocation loop above.
                    auditDataBLL.InsertAuditData<DataEntity.ImportDeclarationsInfo>(db, transaction, oldImportDeclarationInfo, importDeclarationsInfo, DataEntity.AuditAction.Update, pubParasInfo.UserID, "IMPORT_DECLARATIONS", dataBaseID[0]);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.异常日志记录);
            }
            finally
            {
                dbConnection.Close();
            }
            return DeclarationsID;
        }


        /// <summary>
        /// 更新报关的货品数据
        /// </summary>
        /// <param name="importDeclarationsInfo"></param>
        /// <param name="pubParasInfo"></param>
        /// <returns></returns>
        public string UpdateDeclarationsInfoData(DataEntity.ImportDeclarationsInfo importDeclarationsInfo, DataEntity.PubParasInfo pubParasInfo)
        {
            // Uses the pubParasInfo argument, which shadows the field, so this method can record a
            // user even on an instance built without session parameters.
            string dataBaseIDCode = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection dbConnection = db.connection;
            dbConnection.Open();
            DbTransaction transaction = dbConnection.BeginTransaction();
            string DeclarationsID = string.Empty;
            try
            {
                importDeclarationsInfo.UpdatedBy = pubParasInfo.UserID;

                if (importDeclarationsDA.UpdateImportDeclarations(db, transaction, importDeclarationsInfo, dataBaseIDCode) > 0)
                {
                    if (importDeclarationsInfo.ImportDeclarationsDetailInfos != null && importDeclarationsInfo.ImportDeclarationsDetailInfos.Count > 0)
                    {
                        foreach (DataEntity.ImportDeclarationsDetailInfo item in importDeclarationsInfo.ImportDeclarationsDetailInfos)
                        {

                            // Fetches the stored lines of the same declaration and SKU; the
                            // incoming line's totals are spread evenly across them.
                            List<DataEntity.ImportDeclarationsDetailInfo> detailList = importDeclarationsDetailDA.GetImportDeclarationsDetail(db, transaction, item.DeclarationsID, item.SkuID, dataBaseIDCode);
                            // The count is held as a decimal so the divisions below stay in
                            // decimal; zero matching lines skips the SKU without error.
                            decimal itemCount = detailList.Count;
                            if (itemCount != new decimal(0))
                            {
                                foreach (DataEntity.ImportDeclarationsDetailInfo dinfo in detailList)
                                {
                                    // Weights and cube are split evenly, e.g. a GrossWgt of 90
                                    // over 3 lines gives 30 each.
                                    dinfo.GrossWgt = item.GrossWgt / itemCount;
                                    dinfo.NetWgt = item.NetWgt / itemCount;
                                    dinfo.Cube = item.Cube / itemCount;
                                    // Udf1 and Udf2 must parse as decimals; a non-numeric or null
                                    // value throws, and the whole transaction rolls back.
                                    dinfo.Udf1 = (decimal.Parse(item.Udf1) / itemCount).ToString();
                                    dinfo.Udf2 = (decimal.Parse(item.Udf2) / itemCount).ToString();
                                    dinfo.UnitPrice = item.UnitPrice;
                                    // Each line's extended price uses its own stored Qty times the
                                    // shared unit price, so lines with different quantities get
                                    // different prices.
                                    dinfo.ExtendedPrice = dinfo.Qty * item.UnitPrice;
                                    importDeclarationsDetailDA.UpdateImportDeclarationsDetailByDeclarationsID(db, transaction, dinfo, pubParasInfo.UserID, dataBaseIDCode);
                                }
                            }
                        }
                        // The ID is returned only when detail lines were supplied; a header-only
                        // update still commits but returns an empty string. This method writes no
                        // audit entry.
                        DeclarationsID = importDeclarationsInfo.DeclarationsID;
                    }

                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.异常日志记录);
            }
            finally
            {
                dbConnection.Close();
            }
            return DeclarationsID;
        }


        /// <summary>
        /// Builds an ORDER BY clause from the rule's detail rows in their list order, prefixing
        /// each attribute with the IT alias that the data layer's query has to define.
        /// </summary>
        private string OrganizeRotationRule(DataEntity.RotationRuleInfo rotationRuleInfo)
        {
            string OrganizedRotationRule = string.Empty;
            if (rotationRuleInfo != null)
            {
                if (rotationRuleInfo.RotationRuleDetailInfo != null && rotationRuleInfo.RotationRuleDetailInfo.Count > 0)
                {
                    OrganizedRotationRule = " ORDER BY ";
                    for (int i = 0; i < rotationRuleInfo.RotationRuleDetailInfo.Count; i++)
                    {
                        // Two details (LotAttr01, ASC) and (LotAttr02, DESC) build " ORDER BY
                        // IT.LotAttr01 ASC, IT.LotAttr02 DESC," before the last comma is cut.
                        OrganizedRotationRule = OrganizedRotationRule + " IT." + rotationRuleInfo.RotationRuleDetailInfo[i].LotAttributes + " "
                            + rotationRuleInfo.RotationRuleDetailInfo[i].Rotation + ",";
                    }
                    // Removes only the single trailing comma left by the loop.
                    OrganizedRotationRule = OrganizedRotationRule.Substring(0, OrganizedRotationRule.Length - 1);
                }
            }
            // An empty string means no ordering, and callers append it to their query as is.
            return OrganizedRotationRule;
        }
        /// <summary>
        /// 删除进仓报关信息
        /// </summary>
        /// <param name="IDS">进仓报关ID列表</param>
        /// <returns></returns>
        public string DeleteDeclarationsInfo(List<string> IDS)
        {
            DataBase db = new DataBase();
            DbConnection dbConnection = db.connection;
            dbConnection.Open();
            DbTransaction transaction = dbConnection.BeginTransaction();
            string prompt = string.Empty;
            try
            {
                // The first ID's header becomes the audit record for the whole batch; an empty
                // list throws here and goes through rollback and the handler.
                string id = IDS[0];
                DataEntity.ImportDeclarationsInfo oldImportDeclarationInfo = importDeclarationsDA.GetImportDeclarationsByID(db, transaction, id, dataBaseID[0], pubParasInfo);
                // The first header collects the lines of every ID in the list, so the loop below
                // restores receipt quantities for all of them.
                oldImportDeclarationInfo.ImportDeclarationsDetailInfos = importDeclarationsDetailDA.GetImportDeclarationsDetailByID(db, transaction, id, dataBaseID[0]); //顺带把详情带出来
                foreach (string item in IDS)
                {
                    // Each header is read to find its type, owner and receipt ID, which the CR
                    // clean-up below needs.
                    DataEntity.ImportDeclarationsInfo dI = importDeclarationsDA.GetImportDeclarationsByID(db, transaction, item, dataBaseID[0], pubParasInfo);
                    // The first ID's lines were loaded above, so they are skipped here to avoid
                    // adding them twice.
                    if (item != id)
                    {
                        var otherDetails = importDeclarationsDetailDA.GetImportDeclarationsDetailByID(db, transaction, item, dataBaseID[0]);
                        if (otherDetails != null)
                        {
                            oldImportDeclarationInfo.ImportDeclarationsDetailInfos.AddRange(otherDetails);
                        }
                    }
                    // For CR declarations, the ID is removed from the receipts' external receipt
                    // IDs. These calls are given no db or transaction, unlike the rest of this
                    // method.
                    if (dI.DeclarationsType.ToUpper() == "CR")
                    {
                        UpdateExternalIDByDID(dI.DeclarationsID, "DELETE", dI.OwnerID, dI.ReceiptID, pubParasInfo);
                    }
                }
                //把附加资料带出来，以便后面删除
                id = id + "IMPORTD";
                // Attachment lines are read before any deletion, and without the transaction.
                List<DataEntity.AttachDetailInfo> attachDetailList = attachDetailDA.GetAttachDetailListByID(id, dataBaseID[0]);


                BLL.AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Audit, line deletion and receipt restoration happen only if the header delete
                // affected rows.
                if (importDeclarationsDA.DeleteImportDeclarations(db, transaction, IDS, dataBaseID[0]) > 0)
                {
                    auditDataBLL.InsertAuditData<DataEntity.ImportDeclarationsInfo>(db, transaction, oldImportDeclarationInfo, null, DataEntity.AuditAction.Delete, pubParasInfo.UserID, "IMPORT_DECLARATIONS", dataBaseID[0]);

                    // Receipt quantities are restored only when the line delete affected rows;
                    // each restored line is also audited as deleted.
                    if (importDeclarationsDetailDA.DeleteImportDeclarationsDetail(db, transaction, IDS, dataBaseID[0]) > 0)
                    {
                        for (int i = 0; i < oldImportDeclarationInfo.ImportDeclarationsDetailInfos.Count; i++)
                        {
                            DataEntity.ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(db, transaction, oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].ReceiptID, dataBaseID[0], pubParasInfo);
                            if (receiptInfo.IsPalletized == "Y")
                            {
                                // The "DELETE" flag with the line's full Qty tells the data layer
                                // to take that quantity back off the receipt line, in contrast to
                                // the signed delta used in UpdateDeclarationsInfo.
                                receiptDetailLpnDA.UpdateReceiptDeclarationQtyByReceiptIDLineID(db, transaction, oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].ReceiptID, oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].ReceiptLineID.ToString(), oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].Qty, "DELETE", pubParasInfo.UserID, dataBaseID[0]);
                            }
                            else
                            {
                                receiptDetailDA.UpdateReceiptDeclarationQtyByReceiptIDLineID(db, transaction, oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].ReceiptID, oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].ReceiptLineID.ToString(), oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i].Qty, "DELETE", pubParasInfo.UserID, dataBaseID[0]);
                            }
                            auditDataBLL.InsertAuditData<DataEntity.ImportDeclarationsDetailInfo>(db, transaction, oldImportDeclarationInfo.ImportDeclarationsDetailInfos[i], null, DataEntity.AuditAction.Delete, pubParasInfo.UserID, "IMPORT_DECLARATIONS", dataBaseID[0]);
                        }
                    }


                    // The result is the deleted IDs joined by commas, e.g. ["D1","D2"] gives
                    // "D1,D2"; it stays empty if the header delete affected no rows.
                    for (int i = 0; IDS.Count > i; i++)
                    {
                        prompt = prompt + IDS[i] + ",";
                    }
                    prompt = prompt.Substring(0, prompt.Length - 1);
                }
                // Attachment removal does not depend on the header delete having succeeded.
                if (attachDetailList.Count > 0)
                {
                    // This overwrites the caller's list, so DeleteAttach receives the attachment
                    // key for the first entry and the bare IDs for the rest.
                    IDS[0] = id;

                    attachDetailDA.DeleteAttachDetail(id, dataBaseID[0]);
                    attachDA.DeleteAttach(IDS, dataBaseID[0]); //这里顺带删除附加档表头信息
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.异常日志记录);
            }
            finally
            {
                dbConnection.Close();
            }
            return prompt;
        }

        /// <summary>
        /// 进仓报关改变后根据入库单或者核放单新增一笔信息
        /// </summary>
        /// <param name="recepitID"></param>
        /// <param name="type"></param>
        /// <param name="ownerID"></param>
        /// <param name="pubParasInfo"></param>
        /// <returns></returns>
        public DataEntity.ImportDeclarationsInfo ReceiptIDChanged(string recepitID, string type, string ownerID, DataEntity.PubParasInfo pubParasInfo)
        {
            // Builds an unsaved draft declaration from receipt data. A non-CR type reads one
            // receipt by its ID; CR treats the ID as a CR number and gathers the lines of every
            // matching receipt. Nothing is written.
            List<DataEntity.ReceiptDetailInfo> receiptDetailInfoList = new List<DataEntity.ReceiptDetailInfo>();
            string externalReceiptID = "";

            if (type != "CR")
            {
                DataEntity.ReceiptInfo receiptInfo = new DataEntity.ReceiptInfo();
                receiptInfo = receiptDA.GetReceiptByID(recepitID, dataBaseID[0], pubParasInfo);

                // A receipt counts as missing when it is null or has an empty ReceiptID, which
                // reaches the "does not exist" error.
                if (receiptInfo != null && receiptInfo.ReceiptID != "")
                {
                    // The checks run in order: type must be NCR, not already declared, owner must
                    // match when an owner is given, and status must be ReceivedComplete or Closed.
                    // The first failure throws.
                    if (receiptInfo.DeclarationsType == "NCR")
                    {
                        if (receiptInfo.IsDeclartion == "Y")
                        {
                            throw new Exception("入库单:" + recepitID + "无法重复报关,请重新输入!");
                        }
                        if (receiptInfo.OwnerID != ownerID && !string.IsNullOrEmpty(ownerID))
                        {
                            throw new Exception("入库单:" + recepitID + "与货主不匹配,请重新输入!");
                        }
                        if (receiptInfo.Status == "ReceivedComplete" || receiptInfo.Status == "Closed")
                        {
                            // For non-CR drafts, the receipt's external receipt ID becomes the
                            // proposed declaration ID; CR drafts leave it empty.
                            externalReceiptID = receiptInfo.ExternalReceiptID;
                            if (receiptInfo.IsPalletized == "Y")
                            {
                                receiptDetailInfoList = receiptDetailLpnDA.GetReceiptDetailLpnListByID(recepitID, dataBaseID[0], pubParasInfo);
                            }
                            else
                            {
                                receiptDetailInfoList = receiptDetailDA.GetReceiptDetailListByID(recepitID, dataBaseID[0], pubParasInfo);
                            }
                        }
                        else
                        {
                            throw new Exception("入库单:" + recepitID + "状态不等于 收货完成或者 关闭 无法进行报关操作!");
                        }
                    }
                    else
                    {
                        throw new Exception("入库单:" + recepitID + "报关类型不是非集报,请重新输入或选择入库单!");
                    }
                }
                else
                {
                    throw new Exception("入库单号:" + recepitID + "不存在!");
                }
            }
            else
            {
                // CR mode matches receipts by CR number and owner; receipts already declared are
                // skipped silently, and an error is raised only when no receipt matches at all.
                List<DataEntity.ReceiptInfo> receiptInfoList = receiptDA.GetReceiptByCRID(recepitID, ownerID, dataBaseID[0], pubParasInfo);
                if (receiptInfoList != null && receiptInfoList.Count > 0)
                {
                    foreach (DataEntity.ReceiptInfo item in receiptInfoList)
                    {
                        if (item.IsDeclartion != "Y")
                        {
                            if (item.IsPalletized == "Y")
                            {
                                item.ReceiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailLpnListByID(item.ReceiptID, dataBaseID[0], pubParasInfo);
                            }
                            else
                            {
                                item.ReceiptDetailInfos = receiptDetailDA.GetReceiptDetailListByID(item.ReceiptID, dataBaseID[0], pubParasInfo);
                            }
                            if (item.ReceiptDetailInfos != null && item.ReceiptDetailInfos.Count > 0)
                            {
                                foreach (DataEntity.ReceiptDetailInfo receiptDetailInfo in item.ReceiptDetailInfos)
                                {
                                    receiptDetailInfoList.Add(receiptDetailInfo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("核放单号:" + recepitID + "未找到匹配的数据源!");
                }
            }
            List<DataEntity.ImportDeclarationsDetailInfo> importDeclarationsDetailInfoList = new List<DataEntity.ImportDeclarationsDetailInfo>();

            if (receiptDetailInfoList != null && receiptDetailInfoList.Count > 0)
            {

                for (int i = 0; receiptDetailInfoList.Count > i; i++)
                {
                    // Only lines with an outstanding quantity are kept, e.g. 100 received and 40
                    // declared gives DifferencesQty 60; fully declared lines are dropped.
                    if (receiptDetailInfoList[i].ReceivedQty - receiptDetailInfoList[i].DeclarationQty > new decimal(0))
                    {
                        DataEntity.ImportDeclarationsDetailInfo importDeclarationsDetailInfo = new DataEntity.ImportDeclarationsDetailInfo();
                        // Line numbers come from the position in the combined list, so skipped
                        // lines leave gaps, e.g. keeping positions 0 and 2 gives 10 and 30.
                        importDeclarationsDetailInfo.LineID = (i + 1) * 10;
                        importDeclarationsDetailInfo.ReceiptID = receiptDetailInfoList[i].ReceiptID;
                        importDeclarationsDetailInfo.ReceiptLineID = receiptDetailInfoList[i].ReceiptLineID;
                        importDeclarationsDetailInfo.SkuID = receiptDetailInfoList[i].SkuID;
                        importDeclarationsDetailInfo.SkuDescr = receiptDetailInfoList[i].SkuDescr;
                        importDeclarationsDetailInfo.AltSkuID = receiptDetailInfoList[i].AltSkuID;
                        importDeclarationsDetailInfo.ItemNoID = receiptDetailInfoList[i].ReceiptLot.LotAttr03;
                        // The description is looked up only when the receipt line has LotAttr03
                        // set; otherwise ItemNoDescr stays unset.
                        if (!string.IsNullOrEmpty(receiptDetailInfoList[i].LotAttr03))
                        {
                            //这里其实是料号编号
                            importDeclarationsDetailInfo.ItemNoDescr = itemNoDA.GetItemNoDescrByID(receiptDetailInfoList[i].LotAttr03, dataBaseID[0]);
                        }
                        importDeclarationsDetailInfo.OwnerID = receiptDetailInfoList[i].OwnerID;
                        importDeclarationsDetailInfo.CaseID = receiptDetailInfoList[i].CaseID;
                        importDeclarationsDetailInfo.Status = "New";
                        importDeclarationsDetailInfo.UomID = receiptDetailInfoList[i].UomID;
                        importDeclarationsDetailInfo.PackID = receiptDetailInfoList[i].PackID;
                        // Cube and weights are per-unit figures scaled by the full received
                        // quantity through float conversion, e.g. cube 0.5 × 20 received gives 10.
                        importDeclarationsDetailInfo.Cube = Convert.ToDecimal(receiptDetailInfoList[i].Cube * Convert.ToSingle(receiptDetailInfoList[i].ReceivedQty));
                        importDeclarationsDetailInfo.GrossWgt = Convert.ToDecimal(receiptDetailInfoList[i].GrossWgt * Convert.ToSingle(receiptDetailInfoList[i].ReceivedQty));
                        importDeclarationsDetailInfo.NetWgt = Convert.ToDecimal(receiptDetailInfoList[i].NetWgt * Convert.ToSingle(receiptDetailInfoList[i].ReceivedQty));
                        importDeclarationsDetailInfo.OtherUnit1 = Convert.ToDecimal(receiptDetailInfoList[i].OtherUnit1);
                        importDeclarationsDetailInfo.OtherUnit2 = Convert.ToDecimal(receiptDetailInfoList[i].OtherUnit2);
                        importDeclarationsDetailInfo.UnitPrice = Convert.ToDecimal(receiptDetailInfoList[i].UnitPrice);
                        importDeclarationsDetailInfo.ExtendedPrice = new decimal(0);
                        importDeclarationsDetailInfo.Udf1 = receiptDetailInfoList[i].Udf1;
                        importDeclarationsDetailInfo.Udf2 = receiptDetailInfoList[i].Udf2;
                        importDeclarationsDetailInfo.Udf3 = receiptDetailInfoList[i].Udf3;
                        importDeclarationsDetailInfo.Udf4 = receiptDetailInfoList[i].Udf4;
                        importDeclarationsDetailInfo.Udf5 = receiptDetailInfoList[i].Udf5;
                        importDeclarationsDetailInfo.Udf6 = receiptDetailInfoList[i].Udf6;
                        importDeclarationsDetailInfo.Udf7 = receiptDetailInfoList[i].Udf7;
                        importDeclarationsDetailInfo.Udf8 = receiptDetailInfoList[i].Udf8;
                        importDeclarationsDetailInfo.Udf9 = receiptDetailInfoList[i].Udf9;
                        importDeclarationsDetailInfo.Udf10 = receiptDetailInfoList[i].Udf10;
                        importDeclarationsDetailInfo.Remark = receiptDetailInfoList[i].Remark;
                        importDeclarationsDetailInfo.CreatedBy = receiptDetailInfoList[i].CreatedBy;
                        importDeclarationsDetailInfo.CreatedDate = receiptDetailInfoList[i].CreatedDate;
                        importDeclarationsDetailInfo.UpdatedBy = receiptDetailInfoList[i].UpdatedBy;
                        importDeclarationsDetailInfo.UpdatedDate = receiptDetailInfoList[i].UpdatedDate;
                        importDeclarationsDetailInfo.Ts = receiptDetailInfoList[i].Ts;
                        // The draft starts with Qty 0 and no extended price; the quantity to
                        // declare is filled in later, up to DifferencesQty.
                        importDeclarationsDetailInfo.Qty = new decimal(0);
                        importDeclarationsDetailInfo.ReceivedQty = receiptDetailInfoList[i].ReceivedQty;
                        importDeclarationsDetailInfo.DifferencesQty = receiptDetailInfoList[i].ReceivedQty - receiptDetailInfoList[i].DeclarationQty;
                        importDeclarationsDetailInfoList.Add(importDeclarationsDetailInfo);
                    }
                }
            }
            // Returns a header with only ID, type and lines set; owner and receipt ID are not
            // filled in.
            return new DataEntity.ImportDeclarationsInfo { DeclarationsID = externalReceiptID, DeclarationsType = type, ImportDeclarationsDetailInfos = importDeclarationsDetailInfoList };
        }

        /// <summary>
        /// Sets the same status on the header and on all its lines in one transaction, and also
        /// stores the verification form ID when one is given.
        /// </summary>
        public string UpdateDeclarationsStatus(string declarationsID, string status, string verificationFormID, DataEntity.PubParasInfo pubParasInfo)
        {
            string dataBaseIDCode = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection dbConnection = db.connection;
            dbConnection.Open();
            DbTransaction transaction = dbConnection.BeginTransaction();
            string DeclarationsID = string.Empty;
            try
            {
                // An empty form ID uses the overload without it, so the stored form ID is not
                // passed.
                if (!string.IsNullOrEmpty(verificationFormID))
                {
                    importDeclarationsDA.UpdateImportDeclarationsStatusByID(db, transaction, declarationsID, verificationFormID, status, pubParasInfo.UserID, dataBaseIDCode);
                }
                else
                {
                    importDeclarationsDA.UpdateImportDeclarationsStatusByID(db, transaction, declarationsID, status, pubParasInfo.UserID, dataBaseIDCode);
                }
                importDeclarationsDetailDA.UpdateImportDeclarationsDetailStatusByID(db, transaction, declarationsID, status, pubParasInfo.UserID, dataBaseIDCode);

                // The ID is returned only when both updates run without an exception; otherwise an
                // empty string comes back after rollback.
                DeclarationsID = declarationsID;
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, Common.LogType.异常日志记录);
            }
            finally
            {
                dbConnection.Close();
            }
            return DeclarationsID;
        }

        /// <summary>
        /// A flag of "ADD", in any case, stamps the declaration onto the receipts; any other flag
        /// removes it from the comma-separated ExternalReceiptID of receipts matched by CR number
        /// and owner. None of these calls takes a transaction.
        /// </summary>
        private void UpdateExternalIDByDID(string declarationsID, string flag, string ownerID, string receiptID, DataEntity.PubParasInfo pubParasInfo)
        {
            if (flag.ToUpper() == "ADD")
            {
                receiptDA.UpdateExternalReceiptIDByDIDcr(declarationsID, receiptID, dataBaseID[0], pubParasInfo);
            }
            else
            {
                List<DataEntity.ReceiptInfo> receiptInfoList = receiptDA.GetReceiptByCRID(receiptID, ownerID, dataBaseID[0], pubParasInfo);
                foreach (DataEntity.ReceiptInfo item in receiptInfoList)
                {
                    if (item.ExternalReceiptID.Contains(declarationsID))
                    {
                        // An exact match clears the field, e.g. "D2" becomes "".
                        if (item.ExternalReceiptID == declarationsID)
                        {

                            item.ExternalReceiptID = item.ExternalReceiptID.Replace(declarationsID, "");
                        }
                        else
                        {
                            // Removes the ID together with its following comma, e.g. "D1,D2,D3"
                            // becomes "D1,D3".
                            item.ExternalReceiptID = item.ExternalReceiptID.Replace(declarationsID + ",", "");
                            if (item.ExternalReceiptID.Contains(declarationsID))
                            {
                                // When the ID is the last entry, no comma follows it, so the
                                // preceding comma is removed instead, e.g. "D1,D3" becomes "D1"
                                // when removing D3.
                                item.ExternalReceiptID = item.ExternalReceiptID.Replace("," + declarationsID, "");
                            }
                        }
                        // Only receipts whose external ID contained the declaration ID are saved.
                        receiptDA.UpdateReceipt(item, dataBaseID[0]);
                    }
                }
            }
        }
        #endregion
    }
}
