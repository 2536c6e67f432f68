/*
 * Runs the business rules for export customs declarations: querying them, creating and editing
 * them, splitting weights and prices across detail lines, changing status and deleting them, and
 * building a draft declaration from outbound orders. An instance must be built with a warehouse so
 * that dataBaseID is resolved, and each method passes its first entry to the data-access layer.
 * Write methods open one connection and transaction, route every transactional data-access call
 * through that same db/tran pair, commit at the end and roll back on exception. Declared
 * quantities are kept in step between declaration detail lines and order lines, and audit rows
 * record inserts, updates and deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using System.Data.Common;

namespace WMS6.BLL
{
    public class ExportDeclarationsBLL
    {
        /// <summary>
        /// Data-access objects are static and created once from the factory, so every instance of
        /// this class shares them; per-instance state is only dataBaseID and pubParasInfo.
        /// </summary>
        private readonly static IExportDeclarationsDA exportDeclarationsDA = DataAccess.CreateExportDeclarationsDA();
        private readonly static IExportDeclarationsDetailDA exportDeclarationsDetailDA = DataAccess.CreateExportDeclarationsDetailDA();
        private readonly static IAttachDA attachDA = DataAccess.CreateAttachDA();
        private readonly static IAttachDetailDA attachDetailDA = DataAccess.CreateAttachDetailDA();
        private readonly static IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private readonly static IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private readonly static IItemNoDA itemNoDA = DataAccess.CreateItemNoDA();
        private readonly static ISkuDA skuDA = DataAccess.CreateSkuDA();
        private readonly static IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();
        private readonly static IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        private readonly static ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private readonly static ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        /// <summary>
        /// Database IDs resolved from the current warehouse; every method reads only its first
        /// entry.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller context, including UserID and language; it is set only by the PubParasInfo
        /// constructor and only when a database is found for the warehouse.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID null, so any method that reads dataBaseID[0] cannot be used on an
        /// instance built this way.
        /// </summary>
        public ExportDeclarationsBLL()
        { 
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="currentWH">仓库号</param>
        public ExportDeclarationsBLL(string currentWH)
        {
            // An empty warehouse gets alert C002 and a warehouse with no database gets alert C001;
            // either way pubParasInfo stays null, so methods that read pubParasInfo.UserID need
            // the other constructor.
            if (!string.IsNullOrEmpty(currentWH))
            {
                //查询仓库中心的所在数据库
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

        public ExportDeclarationsBLL(PubParasInfo tempPubParasInfo)
        {
            // Same lookup as the string constructor, but alerts are shown in the caller's language
            // and the context is kept for later calls.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //查询仓库中心的所在数据库
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Keeps a reference to the caller's object, so later changes the caller makes
                    // to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
    
        }

        /// <summary>
        /// 取得所有的报关单
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDeclarationsInfo()
        {
            // Returns every declaration in the warehouse's database with no filter.
            return exportDeclarationsDA.GetAllExportDeclarations(dataBaseID[0]);
        }

        /// <summary>
        /// 查询记录（通过工作表进行查询）
        /// </summary>
        /// <param name="exportDeclarationsQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetDeclarationsInfoByQueryEntity(ExportDeclarationsQueryEntity exportDeclarationsQueryEntity)
        {
            // Each entity field is appended straight after its column name with no operator in
            // between, so the field text must already carry its own comparison, for example
            // DeclarationsID "= 'D1'" gives " EDS.DECLARATIONS_ID = 'D1'".
            List<string> Wheres = new List<string>();
            if (!string.IsNullOrEmpty(exportDeclarationsQueryEntity.DeclarationsID))
            { 
                Wheres.Add(" EDS.DECLARATIONS_ID " + exportDeclarationsQueryEntity.DeclarationsID);
            }


            if (!string.IsNullOrEmpty(exportDeclarationsQueryEntity.OwnerID))
            {
                Wheres.Add(" EDS.OWNER_ID " + exportDeclarationsQueryEntity.OwnerID);
            }

            if (!string.IsNullOrEmpty(exportDeclarationsQueryEntity.DeclarationsType))
            {
                Wheres.Add(" EDS.DECLARATIONS_TYPE " + exportDeclarationsQueryEntity.DeclarationsType);
            }

            if (!string.IsNullOrEmpty(exportDeclarationsQueryEntity.OrderID))
            {
                Wheres.Add(" EDS.ORDER_ID " + exportDeclarationsQueryEntity.OrderID);
            }

            // The date field is a complete condition in which the placeholder @DeclarationsDate@
            // stands for the column, which lets the caller express ranges rather than a single
            // comparison.
            if (!string.IsNullOrEmpty(exportDeclarationsQueryEntity.DeclarationsDate))
            {
                Wheres.Add(exportDeclarationsQueryEntity.DeclarationsDate.Replace("@DeclarationsDate@", "EDS.DECLARATIONS_DATE"));
            }

            if (!string.IsNullOrEmpty(exportDeclarationsQueryEntity.Status))
            {
                Wheres.Add("EDS.STATUS " + exportDeclarationsQueryEntity.Status);
            }

            // The data-access layer joins the conditions and also receives the entity itself and
            // the caller context.
            DataSet ds = exportDeclarationsDA.GetExportDeclarationsByQueryList(Wheres, exportDeclarationsQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 通过报关单单号查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ExportDeclarationsInfo GetDeclarationsInfoByID(string id)
        {
            // Returns null when no header exists; otherwise the header is filled with grouped
            // detail lines and any attachment.
            ExportDeclarationsInfo exportDeclarationsInfo = exportDeclarationsDA.GetExportDeclarationsByID(id, dataBaseID[0], pubParasInfo);
            if (exportDeclarationsInfo != null)
            {
                exportDeclarationsInfo.exportDeclarationsDetailInfos = exportDeclarationsDetailDA.GetExportDeclarationsDetailGroupBy(id, dataBaseID[0]);
                // Attachments for a declaration are keyed by its ID with the suffix "EXPORTD"; the
                // same key is used when deleting.
                exportDeclarationsInfo.AttachInfos = attachDA.GetAttachByID(id + "EXPORTD", dataBaseID[0]);
                if (exportDeclarationsInfo.AttachInfos != null)
                {
                    exportDeclarationsInfo.AttachInfos.AttachDetailInfos = attachDetailDA.GetAttachDetailListByID(id + "EXPORTD", dataBaseID[0]);
                }
            }
            return exportDeclarationsInfo;
        }

        /// <summary>
        /// 报关单插入
        /// </summary>
        /// <param name="exportDeclarationsInfo"></param>
        /// <returns></returns>
        public string InsertDeclarationsInfo(ExportDeclarationsInfo exportDeclarationsInfo)
        {
            // A caller-supplied ID is checked for uniqueness before the transaction opens; an
            // empty ID skips the check and is generated from the number sequence inside the
            // transaction.
            if (!string.IsNullOrEmpty(exportDeclarationsInfo.DeclarationsID))
            {
                if (exportDeclarationsDA.CheckExportDeclarationsIDUnique(exportDeclarationsInfo.DeclarationsID, dataBaseID[0]))
                {
                    throw new Exception("此报关单号已存在!");
                }
            }

            string curDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string id = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(exportDeclarationsInfo.DeclarationsID))
                {
                    // Numbers come from the EXPORT_DECLARATIONS sequence in the same transaction,
                    // so a rollback also undoes the use of the number.
                    exportDeclarationsInfo.DeclarationsID = commonMethod.GenNextNumStr(db, tran, "EXPORT_DECLARATIONS", curDataBaseID);
                }
                // For type CR the orders are updated with the declaration ID before the header row
                // is written.
                if (exportDeclarationsInfo.DeclarationsType.ToUpper() == "CR")
                {
                    ordersDA.UpdateExternalOrderIDByDIDcr(db, tran, exportDeclarationsInfo.DeclarationsID, exportDeclarationsInfo.OrderID, curDataBaseID, pubParasInfo);
                }
                exportDeclarationsInfo.CreatedBy = pubParasInfo.UserID;
                exportDeclarationsInfo.UpdatedBy = exportDeclarationsInfo.CreatedBy;
                // Detail lines, the NCR order update and the audit row only run when the header
                // insert reports affected rows; otherwise the transaction still commits and an
                // empty string is returned.
                if (exportDeclarationsDA.InsertExportDeclarations(db, tran, exportDeclarationsInfo, curDataBaseID) > 0)
                {
                    if (exportDeclarationsInfo.DeclarationsType == "NCR")
                    { 
                        //判断是否将出库单的外部单号替换为报关单号
                        SysSettingInfo sysSettingInfo=sysSettingDA.GetSysSettingByID("UpdateByCustomsTheOtORIn",curDataBaseID,pubParasInfo);
                        if (sysSettingInfo != null)
                        {
                            if (sysSettingInfo.Value == "Y")
                            {
                                ordersDA.UpdateOrdersExternOrderIDByOrderID(exportDeclarationsInfo.OrderID, exportDeclarationsInfo.DeclarationsID, curDataBaseID, pubParasInfo);
                            }
                        }
                    }
                    //判断此对象是否为空，且子订单列表是否大于0
                    //当不为空则 ，则循环向报关单子订单列表中插入数据
                    if (exportDeclarationsInfo.exportDeclarationsDetailInfos != null && exportDeclarationsInfo.exportDeclarationsDetailInfos.Count > 0)
                    {
                        foreach (ExportDeclarationsDetailInfo exportDeclarationsDetailInfo in exportDeclarationsInfo.exportDeclarationsDetailInfos)
                        {
                            // Every detail line is stamped with the header's ID, which may have
                            // been generated above, and with the current user.
                            exportDeclarationsDetailInfo.DeclarationsID = exportDeclarationsInfo.DeclarationsID;
                            exportDeclarationsDetailInfo.CreatedBy = pubParasInfo.UserID;
                            exportDeclarationsDetailInfo.UpdatedBy = exportDeclarationsDetailInfo.CreatedBy;
                            exportDeclarationsDetailDA.InsertExportDeclarationsDetail(db, tran, exportDeclarationsDetailInfo, curDataBaseID);
                        }
                    }
                    id = exportDeclarationsInfo.DeclarationsID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Audited as an insert, with no old value and the new header as the new value.
                    auditDataBLL.InsertAuditData<ExportDeclarationsInfo>(db, tran, null, exportDeclarationsInfo, AuditAction.Insert, pubParasInfo.UserID, "EXPORT_DECLARATIONS", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // Returns the declaration ID on success; on an exception the transaction is rolled
            // back, the error is passed to the handler and id stays empty.
            return id;
        }
        /// <summary>
        /// 报关详单修改，以及相关出入库单报关数量的修改
        /// </summary>
        /// <param name="exportDeclarationsInfo"></param>
        /// <returns></returns>
        public string UpdateDeclarationsInfo(ExportDeclarationsInfo exportDeclarationsInfo)
        {
            string curDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();


            string id = string.Empty;
            try
            {
                exportDeclarationsInfo.UpdatedBy = pubParasInfo.UserID;

                // The stored header is read inside the transaction before the update so the audit
                // row can record the old and new values.
                ExportDeclarationsInfo orgExportDeclarationsInfo = exportDeclarationsDA.GetExportDeclarationsByID(db, tran, exportDeclarationsInfo.DeclarationsID, dataBaseID[0], pubParasInfo);
                if (exportDeclarationsDA.UpdateExportDeclarations(db, tran, exportDeclarationsInfo, curDataBaseID) > 0)
                {
                    // Caches for the current call: SKUs keyed by owner ID plus SKU ID, and
                    // rotation rules keyed by rule ID, so repeated lines reuse the first lookup.
                    // packDic is not filled here.
                    Dictionary<string, SkuInfo> skuDic = new Dictionary<string, SkuInfo>();
                    Dictionary<string, RotationRuleInfo> rotationRuleDic = new Dictionary<string, RotationRuleInfo>();
                    Dictionary<string, PackInfo> packDic = new Dictionary<string, PackInfo>();
                    //判断此对象是否为空，且子订单列表是否大于0
                    if (exportDeclarationsInfo.exportDeclarationsDetailInfos != null && exportDeclarationsInfo.exportDeclarationsDetailInfos.Count > 0)
                    {
                        // Each incoming line carries a requested Qty that is handed out across
                        // matching stored detail lines in rotation order; the line's Qty is
                        // lowered as it is consumed, so the caller's object is changed.
                        foreach (ExportDeclarationsDetailInfo exportDeclarationsDetailInfo in exportDeclarationsInfo.exportDeclarationsDetailInfos)
                        {
                            SkuInfo skuInfo = null;
                            if (!skuDic.ContainsKey(exportDeclarationsDetailInfo.OwnerID + exportDeclarationsDetailInfo.SkuID))
                            {
                                skuInfo = skuDA.GetSkuByID(db, tran, exportDeclarationsDetailInfo.OwnerID, exportDeclarationsDetailInfo.SkuID, curDataBaseID);
                                // The SKU is cached even when the lookup returns null.
                                skuDic.Add(exportDeclarationsDetailInfo.OwnerID + exportDeclarationsDetailInfo.SkuID, skuInfo);
                            }
                            else
                            {
                                skuDic.TryGetValue(exportDeclarationsDetailInfo.OwnerID + exportDeclarationsDetailInfo.SkuID, out skuInfo);
                            }

                            RotationRuleInfo rotationRuleInfo = null;
                            if (!rotationRuleDic.ContainsKey(skuInfo.RotationRuleID))
                            {
                                rotationRuleInfo = rotataionRuleDA.GetRotationRuleByID(db, tran, skuInfo.RotationRuleID, dataBaseID[0]);
                                // A rule that is not found is not cached, so it is looked up again
                                // for each line that uses it.
                                if (rotationRuleInfo != null)
                                {
                                    //取出属性
                                    rotationRuleInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(db, tran, rotationRuleInfo.RotationRuleID, dataBaseID[0]);
                                    rotationRuleDic.Add(rotationRuleInfo.RotationRuleID, rotationRuleInfo);
                                }
                            }
                            else
                            {
                                rotationRuleDic.TryGetValue(skuInfo.RotationRuleID, out rotationRuleInfo);
                            }

                            // An empty ordering string is passed when the SKU has no rule or the
                            // rule has no detail rows.
                            string order = OrganizeRotationRule(rotationRuleInfo);
                            List<ExportDeclarationsDetailInfo> inventorys = exportDeclarationsDetailDA.GetExportDeclarationsDetailInfoByRotationRule(db, tran, exportDeclarationsDetailInfo, order, curDataBaseID);
                            if (inventorys != null && inventorys.Count > 0)
                            {
                                foreach (ExportDeclarationsDetailInfo inventory in inventorys)
                                {
                                    // Reads every declaration detail line that points at the same
                                    // order line, so their quantities can be totalled.
                                    List<ExportDeclarationsDetailInfo> exportDeclarationsDetailInfoList = exportDeclarationsDetailDA.GetExportDeclarationsDetailOrderIDLineID(db, tran, inventory.OrderID, inventory.OrderLineID.ToString(), curDataBaseID);
                                   decimal DeclarationQty=new decimal(0);
                                   decimal qty = new decimal(0);
                                    if (exportDeclarationsDetailInfoList != null && exportDeclarationsDetailInfoList.Count > 0)
                                    {
                                        foreach (ExportDeclarationsDetailInfo exportinfo in exportDeclarationsDetailInfoList)
                                        {
                                            DeclarationQty += exportinfo.Qty;
                                        }
                                    }
                                    // Shipped quantity less the quantity already on declaration
                                    // lines for that order line, which is the part still free to
                                    // declare.
                                    DeclarationQty=inventory.ShippedQty-DeclarationQty;

                                    // Worked example: ShippedQty 100, lines already declared 60,
                                    // this line's Qty 20, requested 50. Free is 40 and 40 + 20 =
                                    // 60 is at least 50, so this line becomes 50 and the request
                                    // drops to 0. With a request of 70 instead, the line takes 60
                                    // and 10 is left for the next line.
                                    if ((DeclarationQty + inventory.Qty) >= exportDeclarationsDetailInfo.Qty)
                                    {
                                        qty = exportDeclarationsDetailInfo.Qty;
                                        DeclarationQty = exportDeclarationsDetailInfo.Qty;
                                        exportDeclarationsDetailInfo.Qty = 0;
                                    }
                                    else
                                    {
                                        qty = DeclarationQty + inventory.Qty;
                                        exportDeclarationsDetailInfo.Qty = exportDeclarationsDetailInfo.Qty - qty;
                                    }

                                    // Extended price is the new quantity times the stored unit
                                    // price of the line being changed.
                                    decimal ExtendedPrice = qty * inventory.UnitPrice;

                                    exportDeclarationsDetailDA.UpdateExportDeclarationsDetailQtyByDeclarationsID(db, tran,inventory.DeclarationsID, inventory.LineID.ToString(), qty, ExtendedPrice, pubParasInfo.UserID, curDataBaseID);

                                    OrdersInfo ordersInfo = ordersDA.GetOrdersByID(db, tran, inventory.OrderID, curDataBaseID, pubParasInfo);


                                    // The order line receives the change in declared quantity, new
                                    // qty minus the line's old Qty, so in the first example above
                                    // 50 - 20 = 30 is added.
                                    orderDetailDA.UpdateOrderDeclarationQtyByOrderIDLineID(db, tran, inventory.OrderID, inventory.OrderLineID.ToString(), qty - inventory.Qty, "", pubParasInfo.UserID, curDataBaseID);
                                    // Stops consuming stored lines once the request is fully
                                    // placed; any amount still left after the last line is not
                                    // placed anywhere.
                                    if (exportDeclarationsDetailInfo.Qty == 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                    }
                    id = exportDeclarationsInfo.DeclarationsID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Audited as an update with the header read before the change as the old
                    // value.
                    auditDataBLL.InsertAuditData<ExportDeclarationsInfo>(db, tran, orgExportDeclarationsInfo, exportDeclarationsInfo, AuditAction.Update, pubParasInfo.UserID, "EXPORT_DECLARATIONS", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// 报关单明细重量及价格修改
        /// </summary>
        /// <param name="exportDeclarationsInfo"></param>
        /// <returns></returns>
        public string UpdateDeclarationsInfoData(ExportDeclarationsInfo exportDeclarationsInfo, PubParasInfo pubParasInfo)
        {
            string curDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();


            string id = string.Empty;
            try
            {
                exportDeclarationsInfo.UpdatedBy = pubParasInfo.UserID;

                // The header update uses the overload that takes no db/tran pair, while the detail
                // reads and writes below use the transaction.
                if (exportDeclarationsDA.UpdateExportDeclarations(exportDeclarationsInfo, curDataBaseID) > 0)
                {
                    //判断此对象是否为空，且子订单列表是否大于0
                    if (exportDeclarationsInfo.exportDeclarationsDetailInfos != null && exportDeclarationsInfo.exportDeclarationsDetailInfos.Count > 0)
                    {
                        foreach (ExportDeclarationsDetailInfo exportDeclarationsDetailInfo in exportDeclarationsInfo.exportDeclarationsDetailInfos)
                        {
                            // Finds all stored lines of this declaration with the same SKU; the
                            // weights and the Udf1/Udf2 values entered for the SKU are split
                            // evenly across them.
                            List<ExportDeclarationsDetailInfo> exportDeclarationsDetailInfo1 = exportDeclarationsDetailDA.GetExportDeclarationsDetail(db, tran, exportDeclarationsDetailInfo.DeclarationsID, exportDeclarationsDetailInfo.SkuID, curDataBaseID);
                            decimal num = exportDeclarationsDetailInfo1.Count;
                            if (num != 0)
                            { 
                            
                                foreach (ExportDeclarationsDetailInfo exportinfo in exportDeclarationsDetailInfo1)
                                {
                                    // Worked example: GrossWgt 30 entered for a SKU with 3 stored
                                    // lines gives 10 on each line; Cube and NetWgt are split the
                                    // same way.
                                    exportinfo.GrossWgt = exportDeclarationsDetailInfo.GrossWgt / num;
                                    exportinfo.NetWgt = exportDeclarationsDetailInfo.NetWgt / num;
                                    exportinfo.Cube = exportDeclarationsDetailInfo.Cube / num;
                                    // Udf1 and Udf2 must parse as decimals; text that does not
                                    // parse raises an exception, which rolls back the whole
                                    // transaction.
                                    exportinfo.Udf1 = (decimal.Parse(exportDeclarationsDetailInfo.Udf1) / num).ToString();
                                    exportinfo.Udf2 = (decimal.Parse(exportDeclarationsDetailInfo.Udf2) / num).ToString();
                                    exportinfo.UnitPrice = exportDeclarationsDetailInfo.UnitPrice;
                                    // Unit price is copied unchanged, and each line's extended
                                    // price uses that line's own Qty rather than the split share.
                                    exportinfo.ExtendedPrice = exportinfo.Qty * exportDeclarationsDetailInfo.UnitPrice;
                                    exportDeclarationsDetailDA.UpdateExportDeclarationsDetailByDeclarationsID(db, tran, exportinfo, pubParasInfo.UserID, curDataBaseID);
                                }
                            }
                        }
                        // id is set only when detail lines were supplied, so an update with no
                        // lines commits and still returns an empty string.
                        id = exportDeclarationsInfo.DeclarationsID;
                    }
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// 组合规则拼接成语句
        /// </summary>
        /// <param name="rotationRuleInfo"></param>
        /// <returns></returns>
        private string OrganizeRotationRule(RotationRuleInfo rotationRuleInfo)
        { 
            // Returns an empty string when there is no rule or no rule detail rows, which the
            // caller passes on as "no ordering".
            string str = string.Empty;
            if (rotationRuleInfo != null)
            {


                if (rotationRuleInfo.RotationRuleDetailInfo != null && rotationRuleInfo.RotationRuleDetailInfo.Count > 0)
                {
                    str = " ORDER BY ";
                    for (int i = 0; i < rotationRuleInfo.RotationRuleDetailInfo.Count; i++)
                    {
                        // Each detail row adds a column of the IT alias plus its direction, and
                        // the trailing comma is removed afterward; for example two rows LOT_ATTR01
                        // ASC and LOT_ATTR05 DESC give " ORDER BY  IT.LOT_ATTR01 ASC,
                        // IT.LOT_ATTR05 DESC".
                        str += " IT." + rotationRuleInfo.RotationRuleDetailInfo[i].LotAttributes + " " + rotationRuleInfo.RotationRuleDetailInfo[i].Rotation + ",";
                    }
                    str = str.Substring(0, str.Length - 1);
                }
            }
            return str;
        }
    

        /// <summary>
        /// 报关单删除
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string DeleteDeclarationsInfo(List<string> IDS)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string id = string.Empty;
            try
            {
                // The first ID supplies the header that is audited and the only attachment that is
                // removed; detail lines of all the other IDs are added to its list so they can be
                // audited and returned to their orders together.
                string declarationsID = IDS[0];
                ExportDeclarationsInfo exportDeclarationsInfo = exportDeclarationsDA.GetExportDeclarationsByID(db, tran, declarationsID, dataBaseID[0], pubParasInfo);
                exportDeclarationsInfo.exportDeclarationsDetailInfos = exportDeclarationsDetailDA.GetExportDeclarationsDetailByID(db, tran, declarationsID, dataBaseID[0]);

                foreach (string declarationsIDTemp in IDS)
                {

                    ExportDeclarationsInfo exportDeclarationsInfoTemp = exportDeclarationsDA.GetExportDeclarationsByID(db, tran, declarationsIDTemp, dataBaseID[0], pubParasInfo);
                    // The first ID's lines were loaded above, so they are skipped here to avoid
                    // adding them twice.
                    if (declarationsIDTemp != IDS[0])
                    {
                        List<ExportDeclarationsDetailInfo> detailInfosTemp = exportDeclarationsDetailDA.GetExportDeclarationsDetailByID(db, tran, declarationsIDTemp, dataBaseID[0]);
                        if (detailInfosTemp != null)
                        {
                            exportDeclarationsInfo.exportDeclarationsDetailInfos.AddRange(detailInfosTemp);
                        }
                    }

                    // For each CR declaration its ID is removed from the external order IDs of the
                    // orders it covers; this helper call does not receive the db/tran pair.
                    if (exportDeclarationsInfoTemp.DeclarationsType.ToUpper() == "CR")
                    {
                        UpdateExternalIDByDID(exportDeclarationsInfoTemp.DeclarationsID, "DELETE", exportDeclarationsInfoTemp.OwnerID, exportDeclarationsInfoTemp.OrderID, pubParasInfo);
                    }
                }

                declarationsID = declarationsID + "EXPORTD";
                // Attachment details are read before the headers are deleted, using the suffixed
                // key of the first ID.
                List<AttachDetailInfo> attachDetailInfoList = attachDetailDA.GetAttachDetailListByID(declarationsID, dataBaseID[0]);

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // The audit rows, detail deletion, order updates and attachment removal all run
                // only when the header delete reports affected rows.
                if (exportDeclarationsDA.DeleteExportDeclarations(db, tran, IDS, dataBaseID[0]) > 0)
                {
                    auditDataBLL.InsertAuditData<ExportDeclarationsInfo>(db, tran, exportDeclarationsInfo, null, AuditAction.Delete, pubParasInfo.UserID, "EXPORT_DECLARATIONS", dataBaseID[0]);
                    if (exportDeclarationsInfo.exportDeclarationsDetailInfos.Count > 0)
                    {
                        if (exportDeclarationsDetailDA.DeleteExportDeclarationsDetail(db, tran,IDS, dataBaseID[0]) > 0)
                        {
                            for (int i = 0; i < exportDeclarationsInfo.exportDeclarationsDetailInfos.Count; i++)
                            {
                              
                                OrdersInfo ordersInfo = ordersDA.GetOrdersByID(db, tran, exportDeclarationsInfo.exportDeclarationsDetailInfos[i].OrderID, dataBaseID[0], pubParasInfo);

                                // Each removed line passes its Qty to the order line with the
                                // "DELETE" flag, whereas UpdateDeclarationsInfo passes a
                                // difference and an empty flag.
                                orderDetailDA.UpdateOrderDeclarationQtyByOrderIDLineID(db, tran, exportDeclarationsInfo.exportDeclarationsDetailInfos[i].OrderID, exportDeclarationsInfo.exportDeclarationsDetailInfos[i].OrderLineID.ToString(), exportDeclarationsInfo.exportDeclarationsDetailInfos[i].Qty, "DELETE", pubParasInfo.UserID, dataBaseID[0]);
                                auditDataBLL.InsertAuditData<ExportDeclarationsDetailInfo>(db, tran, exportDeclarationsInfo.exportDeclarationsDetailInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "EXPORT_DECLARATIONS", dataBaseID[0]);
                            }
                        }
                    }

                    if (attachDetailInfoList.Count > 0)
                    {
                        attachDetailDA.DeleteAttachDetail(declarationsID, dataBaseID[0]);
                        // The caller's list is changed here: its first entry becomes the
                        // attachment key so the attachment header delete receives it in list form.
                        IDS[0] = declarationsID;
                        attachDA.DeleteAttach(IDS, dataBaseID[0]);

                    }
                    // The result joins the entries of IDS with commas, for example ["D1","D2"]
                    // gives "D1,D2" when no attachment detail rows exist.
                    for (int j = 0; IDS.Count > j; j++)
                    {
                        id = id + IDS[j] + ",";
                    }
                    id = id.Substring(0, id.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        ///入库单/出库单，并带出相关数据
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public ExportDeclarationsInfo OrderIDChanged(string orderID, string type, string ownerID, PubParasInfo pubParasInfo)
        {
            // Collects the order lines to declare: one outbound order when type is not CR, or all
            // orders found for the given number and owner when type is CR.
            List<OrderDetailInfo> orderDetailInfoList = new List<OrderDetailInfo>();
            string ExternOrderID = "";
            if (type != "CR")
            {

                OrdersInfo ordersInfo = new OrdersInfo();
                ordersInfo = ordersDA.GetOrdersByID(orderID, dataBaseID[0], pubParasInfo);
                // An outbound order must exist, have type NCR, not already be marked as declared,
                // match the owner when one is given, and have status Shipped or Closed; each
                // failure throws with its own message.
                if (ordersInfo != null && ordersInfo.OrderID != "")
                {
                    if (ordersInfo.DeclarationsType == "NCR")
                    {
                        if (ordersInfo.IsDeclartion == "Y")
                        {
                            throw new Exception("出库单:" + orderID + "无法重复报关,请重新输入!");
                        }
                        else if (ordersInfo.OwnerID != ownerID && !string.IsNullOrEmpty(ownerID))
                        {
                            throw new Exception("出库单:" + orderID + "与货主不匹配,请重新输入!");
                        }
                        else if (ordersInfo.Status == "Shipped" || ordersInfo.Status == "Closed")
                        {
                            // Only the non-CR path sets ExternOrderID, so a CR result carries an
                            // empty DeclarationsID.
                            ExternOrderID = ordersInfo.ExternOrderID;
                            orderDetailInfoList = orderDetailDA.GetOrderDetailListByOrderID(orderID, dataBaseID[0], pubParasInfo);
                        }
                        else
                        {
                            throw new Exception("出库单:" + orderID + "状态不等于 发货完成或者 关闭 无法进行报关操作!");
                        }
                    }
                    else
                    {
                        throw new Exception("出库单:" + orderID + "报关类型不是非集报,请重新输入或选择入库单!");
                    }
                }
                else
                {
                    throw new Exception("出库单:" + orderID + "不存在!");
                }
            }
            else
            {
                // No matching orders throws; orders that are found but have no lines simply add
                // nothing.
                List<OrdersInfo> ordersInfoList = ordersDA.GetOrdersByCRID(orderID, ownerID, dataBaseID[0], pubParasInfo);
                if (ordersInfoList != null && ordersInfoList.Count > 0)
                {
                    foreach (OrdersInfo Temp in ordersInfoList)
                    {
                        Temp.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(Temp.OrderID, dataBaseID[0], pubParasInfo);
                        if (Temp.OrderDetailInfos != null && Temp.OrderDetailInfos.Count > 0)
                        {
                            foreach (OrderDetailInfo tempinfo in Temp.OrderDetailInfos)
                            {
                                orderDetailInfoList.Add(tempinfo);
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("核放单号:" + orderID + "未找到匹配的数据源!");
                }
            }
            List<ExportDeclarationsDetailInfo> exportDeclarationsDetailInfoList = new List<ExportDeclarationsDetailInfo>();
            if (orderDetailInfoList != null && orderDetailInfoList.Count > 0)
            {
                for (int i = 0; orderDetailInfoList.Count > i; i++)
                {

                    // Only lines with shipped quantity not yet fully declared become draft lines;
                    // for example ShippedQty 10 with DeclarationQty 10 is skipped.
                    if ((orderDetailInfoList[i].ShippedQty - orderDetailInfoList[i].DeclarationQty) > 0)
                    {
                        SkuInfo skuInfo = skuDA.GetSkuByID(orderDetailInfoList[i].OwnerID, orderDetailInfoList[i].SkuID, dataBaseID[0]);
                        ExportDeclarationsDetailInfo exportDeclarationsDetailInfo = new ExportDeclarationsDetailInfo();
                        exportDeclarationsDetailInfo.LineID = (i + 1) * 10;
                        exportDeclarationsDetailInfo.OrderID = orderDetailInfoList[i].OrderID;
                        exportDeclarationsDetailInfo.OrderLineID = orderDetailInfoList[i].LineID;
                        exportDeclarationsDetailInfo.SkuID = orderDetailInfoList[i].SkuID;
                        exportDeclarationsDetailInfo.SkuDescr = orderDetailInfoList[i].SkuDescr;
                        exportDeclarationsDetailInfo.AltSkuID = orderDetailInfoList[i].AltSkuID;
                        // LotAttr03 of the order line is used as the item number, and its
                        // description is looked up only when it is not empty.
                        exportDeclarationsDetailInfo.ItemNoID = orderDetailInfoList[i].LotAttr03;
                        if (!string.IsNullOrEmpty(orderDetailInfoList[i].LotAttr03))
                        {
                            exportDeclarationsDetailInfo.ItemNoDescr = itemNoDA.GetItemNoDescrByID(orderDetailInfoList[i].LotAttr03, dataBaseID[0]);
                        }

                        exportDeclarationsDetailInfo.OwnerID = orderDetailInfoList[i].OwnerID;
                        exportDeclarationsDetailInfo.CaseID = "";
                        exportDeclarationsDetailInfo.Status = "New";
                        exportDeclarationsDetailInfo.UomID = orderDetailInfoList[i].UomID;
                        exportDeclarationsDetailInfo.PackID = orderDetailInfoList[i].PackID;
                        // Per-unit cube and weights are multiplied by the shipped quantity in
                        // single precision and then converted to decimal; for example Cube 0.5
                        // with ShippedQty 4 gives 2.
                        exportDeclarationsDetailInfo.Cube =Convert.ToDecimal(orderDetailInfoList[i].Cube * Convert.ToSingle(orderDetailInfoList[i].ShippedQty));
                        exportDeclarationsDetailInfo.GrossWgt = Convert.ToDecimal(orderDetailInfoList[i].GrossWGT * Convert.ToSingle(orderDetailInfoList[i].ShippedQty));
                        exportDeclarationsDetailInfo.NetWgt = Convert.ToDecimal(orderDetailInfoList[i].NetWGT * Convert.ToSingle(orderDetailInfoList[i].ShippedQty));
                        exportDeclarationsDetailInfo.UnitPrice = Convert.ToDecimal(orderDetailInfoList[i].UnitPrice);
                        exportDeclarationsDetailInfo.ExtendedPrice = 0;
                        exportDeclarationsDetailInfo.Udf1 = orderDetailInfoList[i].Udf1;
                        exportDeclarationsDetailInfo.Udf2 = orderDetailInfoList[i].Udf2;
                        exportDeclarationsDetailInfo.Udf3 = orderDetailInfoList[i].Udf3;
                        exportDeclarationsDetailInfo.Udf4 = orderDetailInfoList[i].Udf4;
                        exportDeclarationsDetailInfo.Udf5 = orderDetailInfoList[i].Udf5;
                        exportDeclarationsDetailInfo.Udf6 = orderDetailInfoList[i].Udf6;
                        exportDeclarationsDetailInfo.Udf7 = orderDetailInfoList[i].Udf7;
                        exportDeclarationsDetailInfo.Udf8 = orderDetailInfoList[i].Udf8;
                        exportDeclarationsDetailInfo.Udf9 = orderDetailInfoList[i].Udf9;
                        exportDeclarationsDetailInfo.Udf10 = orderDetailInfoList[i].Udf10;
                        exportDeclarationsDetailInfo.Remark = orderDetailInfoList[i].Remark;
                        exportDeclarationsDetailInfo.CreatedBy = orderDetailInfoList[i].CreatedBy;
                        exportDeclarationsDetailInfo.CreatedDate = orderDetailInfoList[i].CreatedDate;
                        exportDeclarationsDetailInfo.UpdatedBy = orderDetailInfoList[i].UpdatedBy;
                        exportDeclarationsDetailInfo.UpdatedDate = orderDetailInfoList[i].UpdatedDate;
                        exportDeclarationsDetailInfo.Ts = orderDetailInfoList[i].Ts;
                        // Qty starts at 0 for the user to fill in, and DifferencesQty holds the
                        // amount still free to declare, shipped minus already declared.
                        exportDeclarationsDetailInfo.Qty = 0;
                        exportDeclarationsDetailInfo.ShippedQty = orderDetailInfoList[i].ShippedQty;
                        exportDeclarationsDetailInfo.DifferencesQty = orderDetailInfoList[i].ShippedQty - orderDetailInfoList[i].DeclarationQty;
                        exportDeclarationsDetailInfoList.Add(exportDeclarationsDetailInfo);
                    }
                }
            }
            ExportDeclarationsInfo exportDeclarationsInfo = new ExportDeclarationsInfo()
            {
                DeclarationsID = ExternOrderID,
                DeclarationsType = type,
                exportDeclarationsDetailInfos = exportDeclarationsDetailInfoList
            };
            return exportDeclarationsInfo;
        }

        /// <summary>
        /// 报关单状态修改
        /// </summary>
        /// <param name="declarationsID"></param>
        /// <param name="status"></param>
        /// <param name="verificationFormID"></param>
        /// <param name="pubParasInfo"></param>
        /// <returns></returns>
        public string UpdateDeclarationsStatus(string declarationsID, string status, string verificationFormID, PubParasInfo pubParasInfo)
        {
            string curDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();


            string id = string.Empty;
            try
            {

                // With a verification form ID the overload that also stores it is used; otherwise
                // only the status changes.
                if (!string.IsNullOrEmpty(verificationFormID))
                {
                    exportDeclarationsDA.UpdateExportDeclarationsStatusByID(db,tran,declarationsID, verificationFormID, status, pubParasInfo.UserID, curDataBaseID);

                }
                else
                {
                    exportDeclarationsDA.UpdateExportDeclarationsStatusByID(db, tran, declarationsID, status, pubParasInfo.UserID, curDataBaseID);
                }
                // Detail lines get the same status as the header in the same transaction.
                exportDeclarationsDetailDA.UpdateExportDeclarationsDetailStatusByID(db, tran, declarationsID, status, pubParasInfo.UserID, curDataBaseID);
                id = declarationsID;

                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// 回写订单的报关单号
        /// </summary>
        /// <param name="declarationsID"></param>
        /// <param name="flag"></param>
        /// <param name="ownerID"></param>
        /// <param name="orderID"></param>
        private void UpdateExternalIDByDID(string declarationsID, string flag, string ownerID, string orderID, PubParasInfo pubParasInfo)
        {
            // "ADD" is matched case-insensitively and writes the declaration ID onto the orders;
            // any other flag removes it from each matching order's comma-separated external order
            // ID.
            if (flag.ToUpper() == "ADD")
            {
                ordersDA.UpdateExternalOrderIDByDIDcr(declarationsID, orderID, dataBaseID[0],pubParasInfo);
            }
            else
            {
                List<OrdersInfo> ordersInfoList = ordersDA.GetOrdersByCRID(orderID, ownerID, dataBaseID[0],pubParasInfo);
                foreach (OrdersInfo ords in ordersInfoList)
                {
                    if (ords.ExternOrderID.Contains(declarationsID))
                    {
                        // Worked example: removing B from "B" leaves ""; from "A,B,C" replacing
                        // "B," leaves "A,C"; from "A,B,C" removing C finds no "C," so ",C" is
                        // replaced instead, leaving "A,B".
                        if (ords.ExternOrderID == declarationsID)
                        {
                            ords.ExternOrderID = ords.ExternOrderID.Replace(declarationsID, "");
                        }
                        else
                        {
                            ords.ExternOrderID = ords.ExternOrderID.Replace(declarationsID + ",", "");

                            if (ords.ExternOrderID.Contains(declarationsID))
                            {
                                ords.ExternOrderID = ords.ExternOrderID.Replace("," + declarationsID, "");
                            }
                        }
                        // Only orders whose external order ID contained the declaration ID are
                        // written back, through the overload that takes no transaction.
                        ordersDA.UpdateOrders(ords, dataBaseID[0]);
                    }
                }
            }
        }
    }
}
