/*
 * Maintains SKU master records: reading and querying them, single inserts and updates from the UI,
 * batch inserts and updates arriving through a web service, deletes, activation changes, and a
 * table-driven import. Each instance is bound to a warehouse whose database ID list is resolved in
 * the constructor. Reads and existence checks use the first ID, while most write calls receive the
 * whole list. Most writes open their own connection and transaction, run their checks through that
 * same transaction, write audit rows beside the data in the UI paths, and roll everything back on
 * an exception before passing it to the shared error handler; UpdateDetail runs without a
 * transaction. The web-service methods also collect per-SKU log entries, which are written after
 * the transaction has ended, whether it committed or rolled back.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using System.Data;
using WMS6.Common;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data.Common;
using System.Configuration;
using WMS6.DALFactory;

namespace WMS6.BLL
{
    /// <summary>
    /// SKU基础类
    /// 适用于：SKU商品
    /// 类名：SkuBLL
    /// </summary>
    public class SkuBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Database IDs resolved from the current warehouse; stays null when the warehouse is blank
        /// or unknown. Element 0 is the database that every read and check goes to, and the full
        /// list is what most write calls receive.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller context (user, language, current warehouse) is set only by the PubParasInfo
        /// constructor; with the other constructors it stays null, so every method that reads
        /// UserLanguage, UserID or CurrentWH from it needs an instance built that way.
        /// </summary>
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// The data-access objects are static, created once by the factory when the type
        /// initialises, and shared by every SkuBLL instance; each call passes its database ID and,
        /// where needed, the db/transaction pair explicitly.
        /// </summary>
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly IAlternateSkuDA alternateDA = DataAccess.CreateAlternateSkuDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly IZoneDA zoneDA = DataAccess.CreateZoneDA();
        private static readonly ISubstituteSkuDA substituteDA = DataAccess.CreateSubstituteSkuDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly ISkuClassDA skuClassDA = DataAccess.CreateSkuClassDA();
        private static readonly IInvSkuLocDA invSkuLocDA = DataAccess.CreateInvSkuLocDA();
        private static readonly ITariffDA iTariffDa = DataAccess.CreateTariffDA();
        private static readonly IPackDA iPackDA = DataAccess.CreatePackDA();
        private static readonly ILotTemplateDA iLotTemplateDA = DataAccess.CreateLotTemplateDA();
        private static readonly ICartonDA cartonDA = DataAccess.CreateCartonDA();
        private static readonly IItemNoDA itemNoDA = DataAccess.CreateItemNoDA();
        private static readonly IEdiLogDA edilogDA = DataAccess.CreateEdiLogDA();

        /// <summary>
        /// 构造函数
        /// </summary>
        public SkuBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// 参数：currentWH:当前仓库编码
        /// </summary>
        public SkuBLL(string currentWH)
        {
            // A blank warehouse code raises alert C002, and a code that resolves to no database
            // list raises C001; in both cases dataBaseID is left null, and this constructor never
            // sets pubParasInfo.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Turns the warehouse code into the list of database IDs that every later call
                // indexes with [0] or passes on whole.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    //如果该单据选择了仓库,但是该仓库在系统中不存在,则报错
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
        /// 参数：pubParasInfo
        /// </summary>
        public SkuBLL(PubParasInfo tempPubParasInfo)
        {
            // Resolves the warehouse the same way as the string constructor, but alerts use the
            // caller's language and the context is kept only when the warehouse resolves;
            // tempPubParasInfo itself must not be null, because CurrentWH is read first.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    //如果该单据选择了仓库,但是该仓库在系统中不存在,则报错
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // pubParasInfo ends up referencing the caller's instance, not a copy, so
                    // changes the caller later makes to it show up here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取所有SKU基础信息
        /// </summary>
        /// <returns>操作结果</returns>
        public DataSet GetAllDetailInfo()
        {
            // Returns every SKU from the first database of the warehouse, with the caller context
            // passed through to the data layer.
            return skuDA.GetAllSku(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 查询SKU基础信息
        /// </summary>
        /// <param>实体对象：SkuQueryEntity,储存待查询的SKU基础信息</param>
        /// <returns>操作结果</returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // obj has to be a SkuQueryEntity; the as-cast gives null for anything else, and the
            // first property read then throws.
            SkuQueryEntity skuQueryEntity = obj as SkuQueryEntity;
            List<string> queryList = new List<string>();
            //创建一个类属性列表，因为where后面的条件一定是类属性
            if (!string.IsNullOrEmpty(skuQueryEntity.IsActive))
            {
                // Each condition is the column name followed directly by the entity's value, with
                // no operator added here, so the value must bring its own comparison: IsActive "=
                // 'Y'" becomes " SKU.IS_ACTIVE = 'Y'". Empty or null properties add no condition,
                // so an all-empty entity gives an empty list.
                queryList.Add(" SKU.IS_ACTIVE " + skuQueryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(skuQueryEntity.SkuID))
            {
                queryList.Add(" SKU.SKU_ID " + skuQueryEntity.SkuID);
            }
            if (!string.IsNullOrEmpty(skuQueryEntity.OwnerID))
            {
                queryList.Add(" SKU.OWNER_ID " + skuQueryEntity.OwnerID);
            }
            if (!string.IsNullOrEmpty(skuQueryEntity.PackID))
            {
                queryList.Add(" SKU.PACK_ID " + skuQueryEntity.PackID);
            }
            if (!string.IsNullOrEmpty(skuQueryEntity.Descr))
            {
                queryList.Add(" SKU.DESCR " + skuQueryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(skuQueryEntity.LotTemplateID))
            {
                queryList.Add(" SKU.LOT_TEMPLATE_ID " + skuQueryEntity.LotTemplateID);
            }
            if (!string.IsNullOrEmpty(skuQueryEntity.SkuClassID))
            {
                queryList.Add(" SKU.SKU_CLASS_ID " + skuQueryEntity.SkuClassID);
            }
            // The condition list goes to the data layer together with the entity itself, against
            // the first database only.
            DataSet ds = skuDA.GetSkuByQueryList(queryList, skuQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据编号获取SKU详细信息
        /// </summary>
        /// <param>mainID：SKU编号</param>
        /// <returns>操作结果</returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            return null;
        }

        /// <summary>
        /// 根据编号获取SKU详细信息
        /// </summary>
        /// <param>主键</param>
        /// <returns>操作结果</returns>
        public object GetDetailInfoByID(string ownerID, string skuID, string pk3)
        {
            // pk3 is not used; the SKU is looked up by owner and SKU code in the first database,
            // and null is returned as it is when nothing matches.
            SkuInfo skuEntity = skuDA.GetSkuByID(ownerID, skuID, dataBaseID[0]);
            if (skuEntity != null)
            {
                // Related rows are attached only when the main record exists: alternate codes,
                // substitutes and per-location inventory for the same owner and SKU.
                skuEntity.AlternateSkuInfos = alternateDA.GetAlternateSkuListByID(ownerID, skuID, dataBaseID[0]);
                skuEntity.SubstituteSkuInfos = substituteDA.GetSubstituteSkuListByID(ownerID, skuID, dataBaseID[0]);
                //货主库存查询
                skuEntity.InvSkuLocInfos = invSkuLocDA.GetInvSkuLocByID(ownerID, skuID, dataBaseID[0], pubParasInfo);
            }
            return skuEntity;
        }

        /// <summary>
        /// 插入SKU详细信息
        /// </summary>
        /// <param>detailInfoEntity：待插入的详细信息对象</param>
        /// <returns>操作结果</returns>
        public string InsertDetail(object obj)
        {
            //事务处理开始
            DataBase db = new DataBase();
            // The connection is opened and the transaction started before the try, so a failure
            // there escapes without a rollback or the error handler; the finally closes the
            // connection on every later path.
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // A non-SkuInfo argument gives null here; the try body then does nothing, nothing is
            // committed, and an empty string is returned.
            SkuInfo skuEntity = obj as SkuInfo;
            string skuID = string.Empty;
            try
            {
                if (skuEntity != null)
                {
                    //检查货主是否存在
                    if (!ownerDA.CheckTradePartnerIDUnique(skuEntity.OwnerID, dataBaseID[0]))
                    {
                        // A false result from CheckTradePartnerIDUnique is treated as owner not
                        // found (F2210_003); only a found owner goes on to the authorisation check
                        // for the current user (F2210_004).
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_003", pubParasInfo.UserLanguage, new List<string> { skuEntity.OwnerID });
                    }
                    else//如果存在,再检查是否授权
                    {
                        if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, skuEntity.OwnerID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2210_004", pubParasInfo.UserLanguage, new List<string> { skuEntity.OwnerID });
                        }
                    }
                    //检查sku是否数据库已存在
                    if (skuDA.CheckSkuIDUnique(db, tran, skuEntity.OwnerID, skuEntity.SkuID, dataBaseID[0]))
                    {
                        // Here a true result means the owner/SKU pair already exists, as read
                        // inside the transaction, and it raises F2210_005.
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_005", pubParasInfo.UserLanguage, new List<string> { skuEntity.SkuID });
                    }
                    //上架库位检查,如果库位为空,则报错
                    LocationInfo locationInfo = locationDA.GetLocationByID(skuEntity.PutawayLoc, dataBaseID[0]);
                    // The putaway location is mandatory: a missing location row, or one with an
                    // empty Loc, raises F2210_006.
                    if (locationInfo == null || string.IsNullOrEmpty(locationInfo.Loc))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_006", pubParasInfo.UserLanguage, new List<string> { skuEntity.PutawayLoc });
                    }
                    //SKU分类不存在时报错
                    if (!string.IsNullOrEmpty(skuEntity.SkuClassID))
                    {
                        // The SKU class is optional, but when one is given it must exist for this
                        // SKU's owner, not merely for some owner.
                        if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuEntity.SkuClassID, skuEntity.OwnerID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2210_015", pubParasInfo.UserLanguage, new List<string> { skuEntity.SkuClassID });
                        }
                    }
                    IPackDA iPackDA = DataAccess.CreatePackDA();
                    // Pack and lot template are always checked, so an empty PackID or
                    // LotTemplateID is looked up like any other value.
                    if (!iPackDA.CheckPackIDUnique(db, tran, skuEntity.PackID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_007", pubParasInfo.UserLanguage, new List<string> { skuEntity.PackID });
                    }

                    ILotTemplateDA iLotTemplateDa = DataAccess.CreateLotTemplateDA();
                    if (!iLotTemplateDa.CheckLotTemplateIDUnique(db, tran, skuEntity.LotTemplateID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_008", pubParasInfo.UserLanguage, new List<string> { skuEntity.LotTemplateID });
                    }

                    // 箱规不存在时报错
                    if (!string.IsNullOrEmpty(skuEntity.CartonGroup))
                    {
                        // Carton group, tariff and item number are checked only when they are
                        // supplied.
                        if (!cartonDA.CheckCartonUniqueByCartonGroup(db, tran, skuEntity.CartonGroup, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2210_019", pubParasInfo.UserLanguage, new List<string> { skuEntity.CartonGroup });
                        }
                    }
                    //价目表不存在时报错
                    if (!string.IsNullOrEmpty(skuEntity.TariffID))
                    {
                        if (!iTariffDa.CheckTariffIDUnique(db, tran, skuEntity.TariffID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2210_018", pubParasInfo.UserLanguage, new List<string> { skuEntity.TariffID });
                        }
                    }
                    //项号不存在时报错
                    if (!string.IsNullOrEmpty(skuEntity.ItemNoID))
                    {
                        if (!itemNoDA.CheckItemNoIDUnique(db, tran, skuEntity.ItemNoID, dataBaseID[0]))
                        {
                            // A missing item number throws directly instead of using an alert
                            // code, and the catch below rolls the transaction back.
                            throw new Exception("项号不存在,请重新输入!");
                        }
                    }
                    // The creator is copied into UpdatedBy, and both timestamps are set to the
                    // current time before insertion.
                    skuEntity.UpdatedBy = skuEntity.CreatedBy;
                    skuEntity.CreatedDate = DateTime.Now;
                    skuEntity.UpdatedDate = DateTime.Now;
                    // The insert receives the whole database ID list and runs in the transaction
                    // opened above.
                    skuDA.InsertSku(db, tran, skuEntity, dataBaseID);
                    //Insert Audit
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit row has no old value and the new entity as its new value; it is
                    // written in the same transaction, so it is rolled back together with the
                    // insert.
                    auditDataBLL.InsertAuditData<SkuInfo>(db, tran, null, skuEntity, AuditAction.Insert, pubParasInfo.UserID, "SKU", dataBaseID);
                    // skuID is recorded right after the main insert, before any child rows are
                    // written.
                    skuID = skuEntity.SkuID;

                    // Alternate codes supplied with the new SKU are inserted one by one; each is
                    // checked by owner, SKU, alternate code and vendor, and a combination that
                    // already exists raises F2210_009 instead of being inserted.
                    if (skuEntity.AlternateSkuInfos != null && skuEntity.AlternateSkuInfos.Count > 0)
                    {
                        for (int i = 0; i < skuEntity.AlternateSkuInfos.Count; i++)
                        {
                            if (alternateDA.CheckAlternateSkuIDUnique(db, tran, skuEntity.AlternateSkuInfos[i].OwnerID, skuEntity.AlternateSkuInfos[i].SkuID, skuEntity.AlternateSkuInfos[i].AltSkuID, skuEntity.AlternateSkuInfos[i].VendorID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2210_009", pubParasInfo.UserLanguage, new List<string> { skuEntity.AlternateSkuInfos[i].AltSkuID });
                            }
                            else
                            {
                                skuEntity.AlternateSkuInfos[i].CreatedDate = DateTime.Now;
                                skuEntity.AlternateSkuInfos[i].UpdatedDate = DateTime.Now;
                                skuEntity.AlternateSkuInfos[i].CreatedBy = pubParasInfo.UserID;
                                skuEntity.AlternateSkuInfos[i].UpdatedBy = pubParasInfo.UserID;
                                // Each child takes the current user as creator and updater and
                                // gets its own audit row in the same transaction.
                                alternateDA.InsertAlternateSku(db, tran, skuEntity.AlternateSkuInfos[i], dataBaseID);
                                //Insert Audit
                                auditDataBLL.InsertAuditData<AlternateSkuInfo>(db, tran, null, skuEntity.AlternateSkuInfos[i], AuditAction.Insert, pubParasInfo.UserID, "ALTERNATE_SKU", dataBaseID);
                            }
                        }

                    }

                    // Substitutes follow the same pattern, keyed by owner, SKU and substitute
                    // code, with F2210_010 for an existing combination.
                    if (skuEntity.SubstituteSkuInfos != null && skuEntity.SubstituteSkuInfos.Count > 0)
                    {
                        for (int i = 0; i < skuEntity.SubstituteSkuInfos.Count; i++)
                        {
                            if (substituteDA.CheckSubstituteSkuIDUnique(db, tran, skuEntity.SubstituteSkuInfos[i].OwnerID, skuEntity.SubstituteSkuInfos[i].SkuID, skuEntity.SubstituteSkuInfos[i].SubstituteSkuID, dataBaseID[0]))
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F2210_010", pubParasInfo.UserLanguage, new List<string> { skuEntity.SubstituteSkuInfos[i].SubstituteSkuID });
                            }
                            else
                            {
                                skuEntity.SubstituteSkuInfos[i].CreatedDate = DateTime.Now;
                                skuEntity.SubstituteSkuInfos[i].UpdatedDate = DateTime.Now;
                                skuEntity.SubstituteSkuInfos[i].CreatedBy = pubParasInfo.UserID;
                                skuEntity.SubstituteSkuInfos[i].UpdatedBy = pubParasInfo.UserID;
                                substituteDA.InsertSubstituteSku(db, tran, skuEntity.SubstituteSkuInfos[i], dataBaseID);
                                //Insert Audit
                                auditDataBLL.InsertAuditData<SubstituteSkuInfo>(db, tran, null, skuEntity.SubstituteSkuInfos[i], AuditAction.Insert, pubParasInfo.UserID, "SUBSTITUTE_SKU", dataBaseID);
                            }
                        }
                    }


                    //提交事务
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {   //事务回滚
                // Any exception in the try, including those from the data layer and from the
                // item-number check, undoes every insert and audit row written so far before the
                // shared error handler sees it.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                // The connection is closed whether the transaction committed or was rolled back.
                conn.Close();
            }
            // Returns the SKU code recorded after the main insert, or an empty string when the
            // argument was not a SkuInfo.
            return skuID;
        }

        /// <summary>
        /// 通过WebService插入SKU详细信息,货主1000,3000,9000各自写入
        /// </summary>
        /// <param>skuinfo：待插入的SKU列表</param>
        /// <returns>操作结果</returns>
        public string InsertSkuByWebService(List<SkuInfo> skuinfo)
        {
            //事务处理开始
            DataBase db = new DataBase();
            // The whole batch shares one transaction, so a failure on any SKU rolls back all SKUs,
            // classes and alternate codes written earlier in the call.
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // Stays "OK" unless an exception occurs, in which case it becomes the exception
            // message.
            string returnStr = "OK";
            // Tracks the SKU in progress so that the catch block can name it in the failure log
            // entry.
            SkuInfo skuEntity = null;
            // Log entries are collected in memory and written only in finally, after the
            // transaction has ended.
            List<EdiLogInfo> edilogs = new List<EdiLogInfo>();
            try
            {
                // Each SKU goes through class creation, the location check, a write for each of
                // the three owner codes, alternate-code creation and logging before the next SKU
                // starts.
                foreach (SkuInfo skuInfoEntity in skuinfo)
                {
                    skuEntity = skuInfoEntity;
                    //SKU分类不存在时新增
                    if (!string.IsNullOrEmpty(skuInfoEntity.SkuClassID))
                    {
                        // For each of the owner codes 1000, 3000 and 9000, a missing class is
                        // created with the incoming Udf9 as its description, marked active and
                        // stamped as created by the web service; existing classes are left
                        // untouched.
                        if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuInfoEntity.SkuClassID, "1000", dataBaseID[0]))
                        {
                            SkuClassInfo skuClassEntity = new SkuClassInfo();
                            skuClassEntity.SkuClassID = skuInfoEntity.SkuClassID;
                            skuClassEntity.OwnerID = "1000";

                            skuClassEntity.Descr = skuInfoEntity.Udf9;
                            skuClassEntity.IsActive = "Y";
                            skuClassEntity.CreatedBy = "WebService";
                            skuClassEntity.UpdatedBy = "WebService";
                            skuClassEntity.CreatedDate = DateTime.Now;
                            skuClassEntity.UpdatedDate = DateTime.Now;
                            // Class rows go to the whole database list inside the batch
                            // transaction, so a later failure removes them too.
                            skuClassDA.InsertSkuClass(db, tran, skuClassEntity, dataBaseID);
                        }
                        if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuInfoEntity.SkuClassID, "3000", dataBaseID[0]))
                        {
                            SkuClassInfo skuClassEntity = new SkuClassInfo();
                            skuClassEntity.SkuClassID = skuInfoEntity.SkuClassID;
                            skuClassEntity.OwnerID = "3000";

                            skuClassEntity.Descr = skuInfoEntity.Udf9;
                            skuClassEntity.IsActive = "Y";
                            skuClassEntity.CreatedBy = "WebService";
                            skuClassEntity.UpdatedBy = "WebService";
                            skuClassEntity.CreatedDate = DateTime.Now;
                            skuClassEntity.UpdatedDate = DateTime.Now;
                            skuClassDA.InsertSkuClass(db, tran, skuClassEntity, dataBaseID);
                        }
                        if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuInfoEntity.SkuClassID, "9000", dataBaseID[0]))
                        {
                            SkuClassInfo skuClassEntity = new SkuClassInfo();
                            skuClassEntity.SkuClassID = skuInfoEntity.SkuClassID;
                            skuClassEntity.OwnerID = "9000";

                            skuClassEntity.Descr = skuInfoEntity.Udf9;
                            skuClassEntity.IsActive = "Y";
                            skuClassEntity.CreatedBy = "WebService";
                            skuClassEntity.UpdatedBy = "WebService";
                            skuClassEntity.CreatedDate = DateTime.Now;
                            skuClassEntity.UpdatedDate = DateTime.Now;
                            skuClassDA.InsertSkuClass(db, tran, skuClassEntity, dataBaseID);
                        }

                        //清空
                        skuInfoEntity.Udf9 = "";
                    }

                    //上架库位检查,如果库位为空,则报错
                    LocationInfo locationInfo = locationDA.GetLocationByID(skuInfoEntity.PutawayLoc, dataBaseID[0]);
                    // The putaway location is the only reference here that must already exist; the
                    // alert reads pubParasInfo, so the instance needs the PubParasInfo
                    // constructor.
                    if (locationInfo == null || string.IsNullOrEmpty(locationInfo.Loc))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_006", pubParasInfo.UserLanguage, new List<string> { skuInfoEntity.PutawayLoc });
                    }

                    // Udf10 carries the alternate SKU code. It is saved aside and cleared before
                    // the SKU is written, so it is used only to create alternate records and is
                    // not stored in the SKU's own Udf10; Udf9 was cleared the same way above when
                    // a class was given.
                    string alterSkuid = skuInfoEntity.Udf10;
                    skuInfoEntity.Udf10 = "";
                    //把该字段的值清空

                    if (skuDA.CheckSkuIDUnique(db, tran, "1000", skuInfoEntity.SkuID, dataBaseID[0]))
                    {
                        // The same entity is written once per owner code. OwnerID is overwritten
                        // with that owner, then the SKU is updated if it already exists for that
                        // owner and inserted otherwise, so whatever OwnerID the caller sent is
                        // ignored.
                        skuInfoEntity.OwnerID = "1000";
                        skuDA.UpdateSku(db, tran, skuInfoEntity, dataBaseID);

                    }
                    else
                    {
                        //强制修改货主
                        skuInfoEntity.OwnerID = "1000";
                        skuDA.InsertSku(db, tran, skuInfoEntity, dataBaseID);
                    }
                    if (skuDA.CheckSkuIDUnique(db, tran, "3000", skuInfoEntity.SkuID, dataBaseID[0]))
                    {
                        skuInfoEntity.OwnerID = "3000";
                        skuDA.UpdateSku(db, tran, skuInfoEntity, dataBaseID);
                    }
                    else
                    {
                        //强制修改货主
                        skuInfoEntity.OwnerID = "3000";
                        skuDA.InsertSku(db, tran, skuInfoEntity, dataBaseID);
                    }
                    // Because OwnerID is changed in place, the objects in the caller's list end up
                    // with OwnerID 9000 and an empty Udf10 after the call.
                    if (skuDA.CheckSkuIDUnique(db, tran, "9000", skuInfoEntity.SkuID, dataBaseID[0]))
                    {
                        skuInfoEntity.OwnerID = "9000";
                        skuDA.UpdateSku(db, tran, skuInfoEntity, dataBaseID);
                    }
                    else
                    {
                        //强制修改货主
                        skuInfoEntity.OwnerID = "9000";
                        skuDA.InsertSku(db, tran, skuInfoEntity, dataBaseID);
                    }
                    //插入别名
                    if (!string.IsNullOrEmpty(alterSkuid))
                    {

                        //1000
                        if (!alternateDA.CheckAlternateSkuIDUnique("1000", skuInfoEntity.SkuID, alterSkuid, "", dataBaseID[0]))
                        {
                            // Each missing alternate record gets fixed values: no vendor, pack
                            // STD, default unit EA, type Vendor, active, and the web service as
                            // creator; the existence check includes the empty vendor, so a code
                            // already recorded with no vendor is skipped.
                            AlternateSkuInfo alterSkuinfoEntity = new AlternateSkuInfo();
                            alterSkuinfoEntity.OwnerID = "1000";
                            alterSkuinfoEntity.SkuID = skuInfoEntity.SkuID;
                            alterSkuinfoEntity.AltSkuID = alterSkuid;
                            alterSkuinfoEntity.VendorID = "";
                            alterSkuinfoEntity.PackID = "STD";
                            alterSkuinfoEntity.DefaultUomID = "EA";
                            alterSkuinfoEntity.Type = "Vendor";
                            alterSkuinfoEntity.IsActive = "Y";

                            alterSkuinfoEntity.CreatedBy = "WebService";
                            alterSkuinfoEntity.UpdatedBy = "WebService";
                            alterSkuinfoEntity.CreatedDate = DateTime.Now;
                            alterSkuinfoEntity.UpdatedDate = DateTime.Now;
                            alternateDA.InsertAlternateSku(db, tran, alterSkuinfoEntity, dataBaseID);
                        }

                        //3000
                        if (!alternateDA.CheckAlternateSkuIDUnique("3000", skuInfoEntity.SkuID, alterSkuid, "", dataBaseID[0]))
                        {
                            AlternateSkuInfo alterSkuinfoEntity = new AlternateSkuInfo();
                            alterSkuinfoEntity.OwnerID = "3000";
                            alterSkuinfoEntity.SkuID = skuInfoEntity.SkuID;
                            alterSkuinfoEntity.AltSkuID = alterSkuid;
                            alterSkuinfoEntity.VendorID = "";
                            alterSkuinfoEntity.PackID = "STD";
                            alterSkuinfoEntity.DefaultUomID = "EA";
                            alterSkuinfoEntity.Type = "Vendor";
                            alterSkuinfoEntity.IsActive = "Y";

                            alterSkuinfoEntity.CreatedBy = "WebService";
                            alterSkuinfoEntity.UpdatedBy = "WebService";
                            alterSkuinfoEntity.CreatedDate = DateTime.Now;
                            alterSkuinfoEntity.UpdatedDate = DateTime.Now;
                            alternateDA.InsertAlternateSku(db, tran, alterSkuinfoEntity, dataBaseID);
                        }
                        //9000
                        if (!alternateDA.CheckAlternateSkuIDUnique("9000", skuInfoEntity.SkuID, alterSkuid, "", dataBaseID[0]))
                        {
                            AlternateSkuInfo alterSkuinfoEntity = new AlternateSkuInfo();
                            alterSkuinfoEntity.OwnerID = "9000";
                            alterSkuinfoEntity.SkuID = skuInfoEntity.SkuID;
                            alterSkuinfoEntity.AltSkuID = alterSkuid;
                            alterSkuinfoEntity.VendorID = "";
                            alterSkuinfoEntity.PackID = "STD";
                            alterSkuinfoEntity.DefaultUomID = "EA";
                            alterSkuinfoEntity.Type = "Vendor";
                            alterSkuinfoEntity.IsActive = "Y";

                            alterSkuinfoEntity.CreatedBy = "WebService";
                            alterSkuinfoEntity.UpdatedBy = "WebService";
                            alterSkuinfoEntity.CreatedDate = DateTime.Now;
                            alterSkuinfoEntity.UpdatedDate = DateTime.Now;
                            alternateDA.InsertAlternateSku(db, tran, alterSkuinfoEntity, dataBaseID);
                        }
                    }
                    //写日志
                    EdiLogInfo logEntity = new EdiLogInfo();
                    logEntity.WhID = "";
                    logEntity.LogDate = DateTime.Now;
                    // One success entry is made per SKU, dated at processing time rather than at
                    // commit; it is kept only if the whole batch reaches the commit.
                    logEntity.IsSuccess = "成功";
                    logEntity.LogDescr = "货品" + skuInfoEntity.SkuID + "插入成功";
                    logEntity.UserID = "PRILALIOWebService";
                    logEntity.Udf1 = "新增";
                    logEntity.Udf2 = "货品名称:" + skuInfoEntity.SkuID;
                    logEntity.Udf3 = "货品资料";
                    logEntity.Udf4 = "产品描述:" + skuInfoEntity.Descr;
                    // Entries are only collected here; nothing is logged until finally.
                    edilogs.Add(logEntity);
                }
                //提交事务
                tran.Commit();
            }
            catch (Exception ex)
            {   //事务回滚
                // On failure, the success entries for earlier SKUs are discarded together with the
                // rollback, and a single failure entry naming the SKU in progress replaces them,
                // with the exception message appended to its description.
                tran.Rollback();

                edilogs = new List<EdiLogInfo>();
                EdiLogInfo logEntity = new EdiLogInfo();
                logEntity.WhID = "";
                logEntity.LogDate = DateTime.Now;
                logEntity.IsSuccess = "异常";
                logEntity.LogDescr = "货品" + skuEntity.SkuID + "插入失败:" + ex.Message;
                logEntity.UserID = "PRILALIOWebService";
                logEntity.Udf1 = "新增";
                logEntity.Udf2 = "货品名称:" + skuEntity.SkuID;
                logEntity.Udf3 = "货品资料";
                logEntity.Udf4 = "产品描述:" + skuEntity.Descr;
                edilogs.Add(logEntity);

                // The caller learns of the failure only through the returned message; nothing is
                // rethrown.
                returnStr = ex.Message;
            }
            finally
            {

                // The log write is not given the transaction, so its entries are stored after a
                // rollback as well as after a commit.
                edilogDA.InsertEdiLogs(edilogs);
                conn.Close();
            }
            // Returns "OK" when every SKU was written, which includes an empty list; otherwise
            // returns the message of the exception that stopped the batch.
            return returnStr;
        }

        /// <summary>
        /// 通过WebService更新SKU详细信息
        /// </summary>
        /// <param>skuInfo：待更新的SKU列表</param>
        /// <returns>操作结果</returns>
        public string UpdateSkuWebService(List<SkuInfo> skuInfo)
        {
            //事务处理开始
            DataBase db = new DataBase();
            // As with the batch insert, all updates share one transaction, so one failing SKU
            // undoes the whole batch.
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnStr = "OK";
            SkuInfo skuEntity = null;
            List<EdiLogInfo> edilogs = new List<EdiLogInfo>();

            // Copies of the incoming code and description, used by the failure log when the
            // existing record could not be loaded and skuEntity is null.
            string DescrTmp = string.Empty;
            string skuIDTmp = string.Empty;
            try
            {
                foreach (SkuInfo skuInfoEntity in skuInfo)
                {
                    DescrTmp = skuInfoEntity.Descr;
                    skuIDTmp = skuInfoEntity.SkuID;
                    // Unlike the batch insert, the caller's OwnerID is used as given; the loaded
                    // record is the base that gets saved, and only supplied fields are copied onto
                    // it.
                    skuEntity = skuDA.GetSkuByID(skuInfoEntity.OwnerID, skuInfoEntity.SkuID, dataBaseID[0]);
                    if (skuEntity == null)
                    {
                        // A SKU that is not found for its owner aborts the batch: the throw lands
                        // in the catch, which rolls back every earlier update in the call.
                        throw new Exception("未找到匹配的单据");
                    }

                    //只更新非空值
                    if (!string.IsNullOrEmpty(skuInfoEntity.IsActive))
                    {
                        skuEntity.IsActive = skuInfoEntity.IsActive;
                    }
                    // Empty or null strings mean leave unchanged, so a web-service caller cannot
                    // blank any of these fields through this method.
                    if (!string.IsNullOrEmpty(skuInfoEntity.Descr))
                    {
                        skuEntity.Descr = skuInfoEntity.Descr;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.SkuGroup))
                    {
                        skuEntity.SkuGroup = skuInfoEntity.SkuGroup;
                    }

                    if (!string.IsNullOrEmpty(skuInfoEntity.SkuGroup2))
                    {
                        skuEntity.SkuGroup2 = skuInfoEntity.SkuGroup2;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.Udf1))
                    {
                        skuEntity.Udf1 = skuInfoEntity.Udf1;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.Udf2))
                    {
                        skuEntity.Udf2 = skuInfoEntity.Udf2;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.Udf3))
                    {
                        skuEntity.Udf3 = skuInfoEntity.Udf3;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.Udf4))
                    {
                        skuEntity.Udf4 = skuInfoEntity.Udf4;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.Udf5))
                    {
                        skuEntity.Udf5 = skuInfoEntity.Udf5;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.SkuClassID))
                    {
                        // A supplied class is stored on the record and, as in the batch insert,
                        // created for each of the owner codes 1000, 3000 and 9000 when missing,
                        // with Udf9 as its description; these class rows belong to the same
                        // transaction as the update.
                        skuEntity.SkuClassID = skuInfoEntity.SkuClassID;
                        //SKU分类不存在时新增
                        {
                            if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuInfoEntity.SkuClassID, "1000", dataBaseID[0]))
                            {
                                SkuClassInfo skuClassEntity = new SkuClassInfo();
                                skuClassEntity.SkuClassID = skuInfoEntity.SkuClassID;
                                skuClassEntity.OwnerID = "1000";

                                skuClassEntity.Descr = skuInfoEntity.Udf9;
                                skuClassEntity.IsActive = "Y";
                                skuClassEntity.CreatedBy = "WebService";
                                skuClassEntity.UpdatedBy = "WebService";
                                skuClassEntity.CreatedDate = DateTime.Now;
                                skuClassEntity.UpdatedDate = DateTime.Now;
                                skuClassDA.InsertSkuClass(db, tran, skuClassEntity, dataBaseID);
                            }
                            if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuInfoEntity.SkuClassID, "3000", dataBaseID[0]))
                            {
                                SkuClassInfo skuClassEntity = new SkuClassInfo();
                                skuClassEntity.SkuClassID = skuInfoEntity.SkuClassID;
                                skuClassEntity.OwnerID = "3000";

                                skuClassEntity.Descr = skuInfoEntity.Udf9;
                                skuClassEntity.IsActive = "Y";
                                skuClassEntity.CreatedBy = "WebService";
                                skuClassEntity.UpdatedBy = "WebService";
                                skuClassEntity.CreatedDate = DateTime.Now;
                                skuClassEntity.UpdatedDate = DateTime.Now;
                                skuClassDA.InsertSkuClass(db, tran, skuClassEntity, dataBaseID);
                            }
                            if (!skuClassDA.CheckSkuClassIDUnique(db, tran, skuInfoEntity.SkuClassID, "9000", dataBaseID[0]))
                            {
                                SkuClassInfo skuClassEntity = new SkuClassInfo();
                                skuClassEntity.SkuClassID = skuInfoEntity.SkuClassID;
                                skuClassEntity.OwnerID = "9000";

                                skuClassEntity.Descr = skuInfoEntity.Udf9;
                                skuClassEntity.IsActive = "Y";
                                skuClassEntity.CreatedBy = "WebService";
                                skuClassEntity.UpdatedBy = "WebService";
                                skuClassEntity.CreatedDate = DateTime.Now;
                                skuClassEntity.UpdatedDate = DateTime.Now;
                                skuClassDA.InsertSkuClass(db, tran, skuClassEntity, dataBaseID);
                            }

                            //清空
                            skuInfoEntity.Udf9 = "";
                        }
                    }
                    // Zero counts as not supplied, so a reorder quantity cannot be set back to
                    // zero here.
                    if (skuInfoEntity.ReorderQty != 0)
                    {
                        skuEntity.ReorderQty = skuInfoEntity.ReorderQty;
                    }
                    if (!string.IsNullOrEmpty(skuInfoEntity.SkuStyle))
                    {
                        skuEntity.SkuStyle = skuInfoEntity.SkuStyle;
                    }
                    //插入别名
                    if (!string.IsNullOrEmpty(skuInfoEntity.Udf10))
                    {

                        //1000
                        if (!alternateDA.CheckAlternateSkuIDUnique("1000", skuInfoEntity.SkuID, skuInfoEntity.Udf10, "", dataBaseID[0]))
                        {
                            // Udf10 again carries an alternate code, which is added for all three
                            // owner codes with the same fixed defaults as in the batch insert,
                            // whichever owner the updated SKU belongs to.
                            AlternateSkuInfo alterSkuinfoEntity = new AlternateSkuInfo();
                            alterSkuinfoEntity.OwnerID = "1000";
                            alterSkuinfoEntity.SkuID = skuInfoEntity.SkuID;
                            alterSkuinfoEntity.AltSkuID = skuInfoEntity.Udf10;
                            alterSkuinfoEntity.VendorID = "";
                            alterSkuinfoEntity.PackID = "STD";
                            alterSkuinfoEntity.DefaultUomID = "EA";
                            alterSkuinfoEntity.Type = "Vendor";
                            alterSkuinfoEntity.IsActive = "Y";
                            alterSkuinfoEntity.CreatedBy = "WebService";
                            alterSkuinfoEntity.UpdatedBy = "WebService";
                            alterSkuinfoEntity.CreatedDate = DateTime.Now;
                            alterSkuinfoEntity.UpdatedDate = DateTime.Now;
                            alternateDA.InsertAlternateSku(db, tran, alterSkuinfoEntity, dataBaseID);
                        }

                        //3000
                        if (!alternateDA.CheckAlternateSkuIDUnique("3000", skuInfoEntity.SkuID, skuInfoEntity.Udf10, "", dataBaseID[0]))
                        {
                            AlternateSkuInfo alterSkuinfoEntity = new AlternateSkuInfo();
                            alterSkuinfoEntity.OwnerID = "3000";
                            alterSkuinfoEntity.SkuID = skuInfoEntity.SkuID;
                            alterSkuinfoEntity.AltSkuID = skuInfoEntity.Udf10;
                            alterSkuinfoEntity.VendorID = "";
                            alterSkuinfoEntity.PackID = "STD";
                            alterSkuinfoEntity.DefaultUomID = "EA";
                            alterSkuinfoEntity.Type = "Vendor";
                            alterSkuinfoEntity.IsActive = "Y";
                            alterSkuinfoEntity.CreatedBy = "WebService";
                            alterSkuinfoEntity.UpdatedBy = "WebService";
                            alterSkuinfoEntity.CreatedDate = DateTime.Now;
                            alterSkuinfoEntity.UpdatedDate = DateTime.Now;
                            alternateDA.InsertAlternateSku(db, tran, alterSkuinfoEntity, dataBaseID);
                        }
                        //9000
                        if (!alternateDA.CheckAlternateSkuIDUnique("9000", skuInfoEntity.SkuID, skuInfoEntity.Udf10, "", dataBaseID[0]))
                        {
                            AlternateSkuInfo alterSkuinfoEntity = new AlternateSkuInfo();
                            alterSkuinfoEntity.OwnerID = "9000";
                            alterSkuinfoEntity.SkuID = skuInfoEntity.SkuID;
                            alterSkuinfoEntity.AltSkuID = skuInfoEntity.Udf10;
                            alterSkuinfoEntity.VendorID = "";
                            alterSkuinfoEntity.PackID = "STD";
                            alterSkuinfoEntity.DefaultUomID = "EA";
                            alterSkuinfoEntity.Type = "Vendor";
                            alterSkuinfoEntity.IsActive = "Y";
                            alterSkuinfoEntity.CreatedBy = "WebService";
                            alterSkuinfoEntity.UpdatedBy = "WebService";
                            alterSkuinfoEntity.CreatedDate = DateTime.Now;
                            alterSkuinfoEntity.UpdatedDate = DateTime.Now;
                            alternateDA.InsertAlternateSku(db, tran, alterSkuinfoEntity, dataBaseID);
                        }
                        // Udf9 and Udf10 are cleared on the incoming object, not on the loaded
                        // record that is saved, so the stored Udf9 and Udf10 keep their previous
                        // values; incoming Udf6 to Udf10 are never copied.
                        skuInfoEntity.Udf10 = "";
                    }

                    // The updater is a fixed web-service user ID, not a value supplied by the
                    // caller.
                    skuEntity.UpdatedBy = "PRILALIOWebService";
                    skuEntity.UpdatedDate = DateTime.Now;
                    // The record goes back through the whole database ID list inside the shared
                    // transaction.
                    skuDA.UpdateSku(db, tran, skuEntity, dataBaseID);

                    //写日志
                    EdiLogInfo logEntity = new EdiLogInfo();
                    logEntity.WhID = "";
                    logEntity.LogDate = DateTime.Now;
                    logEntity.IsSuccess = "成功";
                    // The log describes the record as saved, using the loaded SKU's code and its
                    // possibly updated description.
                    logEntity.LogDescr = "货品" + skuEntity.SkuID + "更新成功";
                    logEntity.UserID = "PRILALIOWebService";
                    logEntity.Udf1 = "更新";
                    logEntity.Udf2 = "货品名称:" + skuEntity.SkuID;
                    logEntity.Udf3 = "货品资料";
                    logEntity.Udf4 = "产品描述:" + skuEntity.Descr;
                    edilogs.Add(logEntity);

                    returnStr = "OK";
                }
                //提交事务
                tran.Commit();
            }
            catch (Exception ex)
            {   //事务回滚
                tran.Rollback();
                // As in the batch insert, the success entries collected so far are replaced by a
                // single failure entry.
                edilogs = new List<EdiLogInfo>();
                EdiLogInfo logEntity = new EdiLogInfo();
                logEntity.WhID = "";
                logEntity.LogDate = DateTime.Now;
                logEntity.IsSuccess = "异常";
                // skuEntity is null only when the lookup for the current SKU failed, so the saved
                // input code and description name the SKU in that case; otherwise the loaded
                // record's values are used.
                if (skuEntity != null)
                {
                    logEntity.LogDescr = "货品" + skuEntity.SkuID + "更新失败:" + ex.Message;
                    logEntity.Udf2 = "货品名称:" + skuEntity.SkuID;
                    logEntity.Udf4 = "产品描述:" + skuEntity.Descr;
                }
                else
                {
                    logEntity.LogDescr = "货品" + skuIDTmp + "更新失败:" + ex.Message;
                    logEntity.Udf2 = "货品名称:" + skuIDTmp;
                    logEntity.Udf4 = "产品描述:" + DescrTmp;
                }

                logEntity.UserID = "PRILALIOWebService";
                logEntity.Udf1 = "更新";
                logEntity.Udf3 = "货品资料";
                edilogs.Add(logEntity);

                // The caller gets the exception message, for example the not-found text when a SKU
                // did not exist; earlier SKUs in the list are not reported separately.
                returnStr = ex.Message;
            }
            finally
            {
                // Logs are written after the rollback or commit, outside the transaction.
                edilogDA.InsertEdiLogs(edilogs);
                conn.Close();
            }
            return returnStr;
        }

        /// <summary>
        /// 更新SKU详细信息
        /// </summary>
        /// <param>detailInfoEntity：待更新的详细信息对象</param>
        /// <returns>操作结果</returns>
        public string UpdateDetail(object obj)
        {
            // Stays empty unless UpdateSku reports at least one affected row, so an empty result
            // covers both an exception and a record that matched nothing.
            string skuid = string.Empty;
            try
            {
                SkuInfo skuEntity = obj as SkuInfo;
                // Unlike InsertDetail, this update uses no transaction: the checks, the read of
                // the old record, the update and the audit each run on their own. The location
                // overload used here also receives the caller context.
                LocationInfo locationInfo = locationDA.GetLocationByID(skuEntity.PutawayLoc, dataBaseID[0], pubParasInfo);
                if (locationInfo == null || string.IsNullOrEmpty(locationInfo.Loc))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_011", pubParasInfo.UserLanguage, new List<string> { skuEntity.PutawayLoc });
                }
                //上架区不存在时报错
                if(!string.IsNullOrEmpty(skuEntity.ZoneID))
                {
                    // The putaway zone is optional; when one is given, a missing zone row or one
                    // with an empty ZoneID raises F2210_012.
                    ZoneInfo zoneInfo = zoneDA.GetZoneByID(skuEntity.ZoneID, dataBaseID[0]);
                    if (zoneInfo == null || string.IsNullOrEmpty(zoneInfo.ZoneID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_012", pubParasInfo.UserLanguage, new List<string> { skuEntity.ZoneID });
                    }
                }

                //包装不存在时报错
                IPackDA iPackDA = DataAccess.CreatePackDA();
                // These overloads take no db/transaction pair, unlike the ones used in
                // InsertDetail; pack and lot template are checked even when they are empty.
                if (!iPackDA.CheckPackIDUnique(skuEntity.PackID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_007", pubParasInfo.UserLanguage, new List<string> { skuEntity.PackID });
                }

                //SKU分类不存在时报错
                if (!string.IsNullOrEmpty(skuEntity.SkuClassID))
                {
                    // The class check is scoped to the SKU's own owner.
                    if (!skuClassDA.CheckSkuClassIDUnique(skuEntity.SkuClassID, skuEntity.OwnerID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_015", pubParasInfo.UserLanguage, new List<string> { skuEntity.SkuClassID });
                    }
                }

                //批次模板不存在时报错
                ILotTemplateDA iLotTemplateDa = DataAccess.CreateLotTemplateDA();
                if (!iLotTemplateDa.CheckLotTemplateIDUnique(skuEntity.LotTemplateID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_008", pubParasInfo.UserLanguage, new List<string> { skuEntity.LotTemplateID });
                }

                //价目表不存在时报错
                if (!string.IsNullOrEmpty(skuEntity.TariffID))
                {
                    if (!iTariffDa.CheckTariffIDUnique(skuEntity.TariffID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_018", pubParasInfo.UserLanguage, new List<string> { skuEntity.TariffID });
                    }
                }

                // 箱规不存在时报错
                if (!string.IsNullOrEmpty(skuEntity.CartonGroup))
                {
                    if (!cartonDA.CheckCartonUniqueByCartonGroup(skuEntity.CartonGroup, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_019", pubParasInfo.UserLanguage, new List<string> { skuEntity.CartonGroup });
                    }
                }

                //项号不存在时报错
                if (!string.IsNullOrEmpty(skuEntity.ItemNoID))
                {
                    // A missing item number throws, and the catch below passes the exception to
                    // the error handler.
                    if (!itemNoDA.CheckItemNoIDUnique(skuEntity.ItemNoID, dataBaseID[0]))
                    {
                        throw new Exception("项号不存在,请重新输入!");
                    }
                }
                // The stored record is read before the update so that the audit row can hold the
                // old and new values side by side.
                SkuInfo skuEntityOld = skuDA.GetSkuByID(skuEntity.OwnerID, skuEntity.SkuID, dataBaseID[0]);
                // Audit is written only when the update affected at least one row, so an unmatched
                // owner/SKU pair leaves no audit trail and returns an empty string.
                if (skuDA.UpdateSku(skuEntity, dataBaseID) > 0)
                {
                    //Insert Audit
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // This audit overload takes only the first database ID, not the list.
                    auditDataBLL.InsertAuditData<SkuInfo>(skuEntityOld, skuEntity, AuditAction.Update, pubParasInfo.UserID, "SKU", dataBaseID[0]); //主表
                    skuid = skuEntity.SkuID;
                }
            }
            catch (Exception ex)
            {

                CommonErrorHandler.ErrorHandler(ex);
            }
            return skuid;
        }

        /// <summary>
        /// 删除SKU详细信息
        /// </summary>
        /// <param>主键</param>
        /// <returns>操作结果</returns>
        public string DeleteDetail(List<string> ownerID, List<string> skuID, List<string> pk3)
        {
            // Filled with "owner,sku;" per pair only in the audit loop before the commit, and
            // trimmed at the end.
            string resultStr = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // ownerID and skuID are parallel lists in which element i of each names one SKU;
                // lists of different lengths raise F2210_013.
                if (ownerID.Count != skuID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_013", pubParasInfo.UserLanguage);
                }
                List<SkuInfo> skuInfoList = new List<SkuInfo>();
                SkuInfo skuEntity = null;
                for (int i = 0; i < ownerID.Count; i++)
                {
                    // Every SKU, with its alternates and substitutes, is read inside the
                    // transaction before anything is deleted, because the audit rows written after
                    // the delete need the full old records.
                    skuEntity = skuDA.GetSkuByID(db, tran, ownerID[i], skuID[i], dataBaseID[0]);
                    skuEntity.AlternateSkuInfos = alternateDA.GetAlternateSkuListByID(db, tran, ownerID[i], skuID[i], dataBaseID[0]);
                    skuEntity.SubstituteSkuInfos = substituteDA.GetSubstituteSkuListByID(db, tran, ownerID[i], skuID[i], dataBaseID[0]);
                    skuInfoList.Add(skuEntity);
                }

                //Insert Audit
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                //删除替代
                substituteDA.DeleteSubstituteSku(db, tran, ownerID, skuID, dataBaseID);
                //删除别名
                alternateDA.DeleteAlternateSku(db, tran, ownerID, skuID, dataBaseID);
                //删除主表
                skuDA.DeleteSku(db, tran, ownerID, skuID, dataBaseID);

                // The bulk deletes above remove substitutes, then alternates, then the SKUs for
                // all pairs at once, so no child row is left naming a removed SKU; this loop then
                // writes one delete audit row per SKU and per attached child from the snapshots
                // taken earlier.
                for (int j = 0; j < ownerID.Count; j++)
                {
                    auditDataBLL.InsertAuditData<SkuInfo>(db, tran, skuInfoList[j], null, AuditAction.Delete, pubParasInfo.UserID, "SKU", dataBaseID);
                    if (skuInfoList[j].AlternateSkuInfos != null && skuInfoList[j].AlternateSkuInfos.Count > 0)
                    {
                        for (int k = 0; k < skuInfoList[j].AlternateSkuInfos.Count; k++)
                        {
                            auditDataBLL.InsertAuditData<AlternateSkuInfo>(db, tran, skuInfoList[j].AlternateSkuInfos[k], null, AuditAction.Delete, pubParasInfo.UserID, "ALTERNATE_SKU", dataBaseID);
                        }
                    }
                    if (skuInfoList[j].SubstituteSkuInfos != null && skuInfoList[j].SubstituteSkuInfos.Count > 0)
                    {
                        for (int k = 0; k < skuInfoList[j].SubstituteSkuInfos.Count; k++)
                        {
                            auditDataBLL.InsertAuditData<SubstituteSkuInfo>(db, tran, skuInfoList[j].SubstituteSkuInfos[k], null, AuditAction.Delete, pubParasInfo.UserID, "SUBSTITUTE_SKU", dataBaseID);
                        }
                    }
                    // Example: owners ["O1","O1"] and SKUs ["A","B"] give "O1,A;O1,B;", which is
                    // trimmed to "O1,A;O1,B" on return.
                    resultStr += ownerID[j] + "," + skuID[j] + ";";
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            // Only the trailing semicolon is removed; an empty string comes back unchanged.
            if (resultStr.Length > 0)
                return resultStr.Substring(0, resultStr.Length - 1);
            else
                return "";
        }

        /// <summary>
        /// 更新数据库激活状态
        /// </summary>
        /// <param>ownerID:货主编码</param>
        /// <param>skuID:SKU编码</param>
        /// <param>isActive:激活状态</param>
        /// <returns>操作结果</returns>
        public string UpdateIsActive(List<string> ownerID, List<string> skuID, string isActive)
        {
            string resultStr = string.Empty;
            // The GLOBAL_SETTING application setting names the central warehouse; when the
            // caller's current warehouse equals it, the change is applied to every database in the
            // list.
            string CENTER_WH = System.Configuration.ConfigurationManager.AppSettings["GLOBAL_SETTING"];   //中心仓

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The same parallel-list rule as DeleteDetail applies to ownerID and skuID.
                if (ownerID.Count != skuID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_013", pubParasInfo.UserLanguage);
                }
                List<SkuInfo> skuInfoList = new List<SkuInfo>();
                SkuInfo skuEntity = null;
                for (int i = 0; i < ownerID.Count; i++)
                {
                    skuEntity = skuDA.GetSkuByID(db, tran, ownerID[i], skuID[i], dataBaseID[0]);
                    skuEntity.AlternateSkuInfos = alternateDA.GetAlternateSkuListByID(db, tran, ownerID[i], skuID[i], dataBaseID[0]);
                    skuEntity.SubstituteSkuInfos = substituteDA.GetSubstituteSkuListByID(db, tran, ownerID[i], skuID[i], dataBaseID[0]);
                    skuInfoList.Add(skuEntity);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // The comparison is ordinal and case-sensitive; if the setting is missing it reads
                // as null, no non-null warehouse matches, and only the first database is changed.
                if (pubParasInfo.CurrentWH == CENTER_WH) //如果是中心仓，直接更新所有库SKU资料
                {
                    skuDA.UpdateIsActive(db, tran, ownerID, skuID, isActive, dataBaseID, pubParasInfo);
                }
                else //其他仓库，只更新自己仓库的SKU资料即可
                {
                    // A new one-element list holds just the first database ID, which limits the
                    // change to this warehouse's own database.
                    skuDA.UpdateIsActive(db, tran, ownerID, skuID, isActive, new List<string> { dataBaseID[0] }, pubParasInfo);
                }
                for (int j = 0; j < ownerID.Count; j++)
                {
                    // The result lists every requested pair in "owner,sku" form, whether or not
                    // the data layer changed a row for it.
                    resultStr += ownerID[j] + "," + skuID[j] + ";";
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            // Trimmed the same way as in DeleteDetail: "O1,A;O1,B;" becomes "O1,A;O1,B".
            if (resultStr.Length > 0)
                return resultStr.Substring(0, resultStr.Length - 1);
            else
                return "";
        }

        /// <summary>
        /// 导入SKU详细信息By数据
        /// </summary>
        /// <param>ImportByData：待导入的数据,第一行为列名</param>
        /// <returns>操作结果</returns>
        public string SkuImportByData(string[][] ImportByData, string IsUpdate)
        {

            // Collects one HTML line per row that was updated, rejected or failed, each ending in
            // "<br/>"; this is what the method returns.
            string resultStr = string.Empty;
            string resultStr2 = string.Empty;
            // The same central-warehouse rule as UpdateIsActive: only the central warehouse
            // validates references and inserts new SKUs, while other warehouses only update SKUs
            // that already exist in their first database.
            string CENTER_WH = System.Configuration.ConfigurationManager.AppSettings["GLOBAL_SETTING"];   //中心仓

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                List<TradePartnerInfo> tradePartnerList = new List<TradePartnerInfo>();

                ISysSettingDA iSysSettingDA = (ISysSettingDA)DataAccess.CreateSysSettingDA();
                SysSettingInfo syssetInfo = new SysSettingInfo();
                // The SetBCode10EqSkuIDWhenImport system setting is read once per import;
                // syssetInfo must not be null, and only the exact value "Y" turns on copying the
                // SKU code into BUdf10.
                syssetInfo = iSysSettingDA.GetSysSettingByID(db, tran, "SetBCode10EqSkuIDWhenImport", dataBaseID[0], pubParasInfo);
                bool BcodeSetIsTrue = false;
                if (syssetInfo.Value == "Y")
                {
                    BcodeSetIsTrue = true;
                }

                // Row 0 holds the column headers and each later row is one SKU; a table with only
                // a header row commits an empty transaction and returns an empty string.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    SkuInfo skuEntity = new SkuInfo();
                    //新增的货品为Y
                    skuEntity.IsActive = "Y";
                    skuEntity.UpdatedBy = skuEntity.CreatedBy;

                    skuEntity.CartonGroup = "";
                    // Defaults are applied before the cells are read, so a supplied cell overrides
                    // them: pack and lot template start as STD, the putaway location as Stage, and
                    // several optional codes as empty strings rather than null.
                    if (string.IsNullOrEmpty(skuEntity.PackID))
                    {
                        skuEntity.PackID = "STD";
                    }
                    if (string.IsNullOrEmpty(skuEntity.LotTemplateID))
                    {
                        skuEntity.LotTemplateID = "STD";
                    }
                    skuEntity.HazmatCode = "";
                    skuEntity.ShelfLifeCodeType = "";
                    skuEntity.IsSalePromption = "";
                    skuEntity.ReceiptValidationTemplate = "";
                    skuEntity.CalculatePutawayLocation = "";
                    skuEntity.ReceiptValidationID = "";
                    // Because this default is never empty, putawayLocGiven below is needed to tell
                    // a location supplied in the row from the default.
                    skuEntity.PutawayLoc = "Stage";
                    skuEntity.ReceiptInspectionLoc = "";
                    skuEntity.ReturnsLoc = "";
                    skuEntity.QcLoc = "";
                    skuEntity.CcDiscrepanCyrule = "";
                    skuEntity.ItemNoID = "";


                    // Cells are matched to fields by the header text in the same column; a row
                    // shorter than the header leaves the missing fields at their defaults, and a
                    // cell beyond the last header lands in the per-cell catch.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        try
                        {
                            // Empty cells are skipped before the header is looked at, so they
                            // never overwrite a default.
                            if (!string.IsNullOrEmpty(ImportByData[i][j]))
                            {
                                // Headers are compared exactly; unknown headers fall through to
                                // default and are ignored, and a later column with the same header
                                // overwrites an earlier one.
                                switch (ImportByData[0][j])
                                {
                                    case "货主代码": skuEntity.OwnerID = ImportByData[i][j].Trim(); break;
                                    case "货品代码": skuEntity.SkuID = ImportByData[i][j].Trim(); break;
                                    case "描述": skuEntity.Descr = ImportByData[i][j].Trim(); break;
                                    case "描述2": skuEntity.Descr2 = ImportByData[i][j].Trim(); break;
                                    case "包装": skuEntity.PackID = ImportByData[i][j].Trim(); break;
                                    case "批次模板": skuEntity.LotTemplateID = ImportByData[i][j].Trim(); break;
                                    case "价目表": skuEntity.TariffID = ImportByData[i][j].Trim(); break;
                                    case "货品类型": skuEntity.SkuClassID = ImportByData[i][j].Trim(); break;
                                    case "产品组": skuEntity.SkuGroup = ImportByData[i][j].Trim(); break;
                                    case "产品组2": skuEntity.SkuGroup2 = ImportByData[i][j].Trim(); break;
                                    case "运输方式": skuEntity.TransportMode = ImportByData[i][j].Trim(); break;
                                    case "货运类别": skuEntity.FreightClass = ImportByData[i][j].Trim(); break;
                                    case "ABC": skuEntity.Abc = ImportByData[i][j].Trim(); break;
                                    // Dimension and weight cells go through Convert.ToSingle,
                                    // which parses with the current culture; text that is not a
                                    // number throws and is reported by the per-cell catch.
                                    case "长": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.Length = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "宽": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.Width = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "高": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.Height = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "体积": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.Cube = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "毛重": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.GrossWgt = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "净重": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.NetWgt = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "皮重": if (!string.IsNullOrEmpty(ImportByData[i][j].Trim())) { skuEntity.TareWgt = Convert.ToSingle(ImportByData[i][j].Trim()); }; break;
                                    case "项号": skuEntity.ItemNoID = ImportByData[i][j].Trim(); break;


                                    case "条形码": skuEntity.BUdf1 = ImportByData[i][j].Trim(); break;
                                    case "尺码": skuEntity.SkuSize = ImportByData[i][j].Trim(); break;
                                    case "颜色": skuEntity.SkuColor = ImportByData[i][j].Trim(); break;
                                    case "型号": skuEntity.SkuStyle = ImportByData[i][j].Trim(); break;
                                    // Prices and quantities go through Convert.ToDecimal, and
                                    // counts and day values through Convert.ToInt32; a value such
                                    // as "2.5" in an Int32 column throws and is caught for that
                                    // cell.
                                    case "成本价格": skuEntity.CostPrice = Convert.ToDecimal(ImportByData[i][j].Trim()); break;
                                    case "销售价格": skuEntity.SalePrice = Convert.ToDecimal(ImportByData[i][j].Trim()); break;
                                    case "净价": skuEntity.NetPrice = Convert.ToDecimal(ImportByData[i][j].Trim()); break;



                                    case "保质期天数": skuEntity.DaysToExpire = Convert.ToInt32(ImportByData[i][j].Trim()); break;
                                    case "最小订货量": skuEntity.ReorderQty = Convert.ToDecimal(ImportByData[i][j].Trim()); break;






                                    // Only the shelf-life flag is upper-cased, so "y" becomes "Y".
                                    case "保质期控制": skuEntity.ShelfLifeIndicator = Convert.ToString(ImportByData[i][j].Trim()).ToUpper(); break;
                                    case "保质期类型": skuEntity.ShelfLifeCodeType = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "入库保质期天数": skuEntity.ShelfLifeOnReceiving = Convert.ToInt32(ImportByData[i][j].Trim()); break;
                                    case "出库保质期天数": skuEntity.ShelfLife = Convert.ToInt32(ImportByData[i][j].Trim()); break;
                                    case "危险品代码": skuEntity.HazmatCode = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "海关代码": skuEntity.CustomSkuNo = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "原产国": skuEntity.CountryOfOrigin = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "促销品": skuEntity.IsSalePromption = Convert.ToString(ImportByData[i][j].Trim()); break;

                                    case "备注": skuEntity.Remark2 = ImportByData[i][j].Trim(); break;
                                    case "自定义01": skuEntity.Udf1 = ImportByData[i][j].Trim(); break;
                                    case "自定义02": skuEntity.Udf2 = ImportByData[i][j].Trim(); break;
                                    case "自定义03": skuEntity.Udf3 = ImportByData[i][j].Trim(); break;
                                    case "自定义04": skuEntity.Udf4 = ImportByData[i][j].Trim(); break;
                                    case "自定义05": skuEntity.Udf5 = ImportByData[i][j].Trim(); break;
                                    case "自定义06": skuEntity.Udf6 = ImportByData[i][j].Trim(); break;
                                    case "自定义07": skuEntity.Udf7 = ImportByData[i][j].Trim(); break;
                                    case "自定义08": skuEntity.Udf8 = ImportByData[i][j].Trim(); break;
                                    case "自定义09": skuEntity.Udf9 = ImportByData[i][j].Trim(); break;
                                    case "自定义10": skuEntity.Udf10 = ImportByData[i][j].Trim(); break;
                                    // When this column is present the creator is taken from the
                                    // row; otherwise it falls back to the importing user after the
                                    // cell loop.
                                    case "创建人": skuEntity.CreatedBy = ImportByData[i][j].Trim(); break;

                                    case "收货验证规则": skuEntity.ReceiptValidationID = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "上架规则": skuEntity.PutawayRuleID = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "预分配规则": skuEntity.PreallocateRuleID = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "分配规则": skuEntity.AllocateRuleID = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "周转规则": skuEntity.RotationRuleID = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "上架区": skuEntity.ZoneID = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "上架货位": skuEntity.PutawayLoc = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "入库质检货位": skuEntity.ReceiptInspectionLoc = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "出库质检货位": skuEntity.QcLocOut = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "退货接收货位": skuEntity.ReturnsLoc = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "最小库存": skuEntity.MinQty = Convert.ToDecimal(ImportByData[i][j].Trim()); break;
                                    case "最大库存": skuEntity.MaxQty = Convert.ToDecimal(ImportByData[i][j].Trim()); break;
                                    case "订货点": skuEntity.ReorderPoint = Convert.ToInt32(ImportByData[i][j].Trim()); break;
                                    case "计算上架时机": skuEntity.CalculatePutawayLocation = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    // This header fills the same Abc field as the ABC column, so
                                    // whichever of the two appears later in the header row wins.
                                    case "循环盘点级别": skuEntity.Abc = Convert.ToString(ImportByData[i][j].Trim()); break;
                                    case "循环盘点差异处理规则": skuEntity.CcDiscrepanCyrule = Convert.ToString(ImportByData[i][j].Trim()); break;

                                    default: break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A conversion error is reported only when the SKU code was already
                            // read from an earlier column; the row continues with its remaining
                            // cells and goes on to be processed with that field unset. Example:
                            // headers 货品代码 and 长 with cells "A1" and "x" add an "A1(数据内容异常,导入失败)…"
                            // line, and the row is processed without a length.
                            if (!string.IsNullOrEmpty(skuEntity.SkuID))
                            {
                                resultStr += skuEntity.SkuID + "(数据内容异常,导入失败)" + ex.Message + ";<br/>";
                            }
                        }
                    }

                    // With the setting on, BUdf10 is set to the SKU code for every row.
                    if (BcodeSetIsTrue)
                    {
                        skuEntity.BUdf10 = skuEntity.SkuID;
                    }

                    // Group and class are changed from null to empty strings before saving.
                    if (string.IsNullOrEmpty(skuEntity.SkuGroup))
                    {
                        skuEntity.SkuGroup = "";
                    }
                    if (string.IsNullOrEmpty(skuEntity.SkuClassID))
                    {
                        skuEntity.SkuClassID = "";
                    }
                    // The creator falls back to the importing user, and the updater to the
                    // creator.
                    if (string.IsNullOrEmpty(skuEntity.CreatedBy))
                    {
                        skuEntity.CreatedBy = pubParasInfo.UserID;
                    }
                    if (string.IsNullOrEmpty(skuEntity.UpdatedBy))
                    {
                        skuEntity.UpdatedBy = skuEntity.CreatedBy;
                    }

                    // Rows without a SKU code are skipped, with no entry in the result.
                    if (!string.IsNullOrEmpty(skuEntity.SkuID))
                    {
                        skuEntity.SkuID = skuEntity.SkuID.Trim();
                        // PutawayLoc always holds a value because of the Stage default, so the
                        // header is searched to learn whether this row really supplied a location.
                        // Example: with no 上架货位 column, putawayLocCol is -1 and putawayLocGiven is
                        // false, so an update keeps the stored location instead of writing Stage.
                        int putawayLocCol = Array.IndexOf(ImportByData[0], "上架货位");
                        bool putawayLocGiven = putawayLocCol >= 0 && putawayLocCol < ImportByData[i].Length && !string.IsNullOrEmpty(ImportByData[i][putawayLocCol]);

                        if (!string.IsNullOrEmpty(skuEntity.ItemNoID))
                        {
                            // A missing item number rejects only this row, and continue moves on
                            // to the next row without saving it.
                            if (!itemNoDA.CheckItemNoIDUnique(db, tran, skuEntity.ItemNoID, dataBaseID[0]))
                            {
                                resultStr += skuEntity.SkuID + "(货品 " + skuEntity.SkuID + " 项号不存在);<br/>";
                                continue;
                            }
                        }

                        try
                        {
                            //如果是中心仓，直接更新所有库SKU资料
                            if (pubParasInfo.CurrentWH == CENTER_WH)
                            {
                                // The checks run in a fixed order and only the first failing one
                                // is reported: owner, then class for that owner when one is given,
                                // then lot template, then pack. A row that fails one of them is
                                // neither inserted nor updated.
                                if (!ownerDA.CheckTradePartnerIDUnique(db, tran, skuEntity.OwnerID, dataBaseID[0]))
                                {
                                    resultStr += skuEntity.SkuID + "(货主 " + skuEntity.OwnerID + " 不存在);<br/>";
                                }
                                else if (!string.IsNullOrEmpty(skuEntity.SkuClassID) && !skuClassDA.CheckSkuClassIDUnique(db, tran, skuEntity.SkuClassID, skuEntity.OwnerID, dataBaseID[0]))
                                {
                                    resultStr += skuEntity.SkuID + "(货品分类 " + skuEntity.SkuClassID + " 不存在);<br/>";
                                }
                                else if (!iLotTemplateDA.CheckLotTemplateIDUnique(db, tran, skuEntity.LotTemplateID, dataBaseID[0]))
                                {
                                    resultStr += skuEntity.SkuID + "(批次模板 " + skuEntity.LotTemplateID + " 不存在);<br/>";
                                }
                                else if (!iPackDA.CheckPackIDUnique(db, tran, skuEntity.PackID, dataBaseID[0]))
                                {
                                    resultStr += skuEntity.SkuID + "(包装 " + skuEntity.PackID + " 不存在);<br/>";
                                }
                                else
                                {
                                    // A true result here means the owner/SKU pair already exists,
                                    // which leads to an update or a rejection depending on
                                    // IsUpdate.
                                    if (skuDA.CheckSkuIDUnique(db, tran, skuEntity.OwnerID, skuEntity.SkuID, dataBaseID[0]))
                                    {
                                        // Only the exact value "Y" allows existing SKUs to be
                                        // overwritten; any other value reports them as already
                                        // present.
                                        if (IsUpdate == "Y")//修改
                                        {
                                            // Fields the row left empty are filled from the stored
                                            // record before the update, so they keep their values;
                                            // fields not listed here are passed to the update
                                            // exactly as the row filled them.
                                            SkuInfo skuEntityOld = skuDA.GetSkuByID(db, tran, skuEntity.OwnerID, skuEntity.SkuID, dataBaseID[0]);
                                            skuEntity.ReceiptValidationID = string.IsNullOrEmpty(skuEntity.ReceiptValidationID) ? skuEntityOld.ReceiptValidationID : skuEntity.ReceiptValidationID;
                                            skuEntity.PutawayRuleID = string.IsNullOrEmpty(skuEntity.PutawayRuleID) ? skuEntityOld.PutawayRuleID : skuEntity.PutawayRuleID;
                                            skuEntity.PreallocateRuleID = string.IsNullOrEmpty(skuEntity.PreallocateRuleID) ? skuEntityOld.PreallocateRuleID : skuEntity.PreallocateRuleID;
                                            skuEntity.AllocateRuleID = string.IsNullOrEmpty(skuEntity.AllocateRuleID) ? skuEntityOld.AllocateRuleID : skuEntity.AllocateRuleID;
                                            skuEntity.RotationRuleID = string.IsNullOrEmpty(skuEntity.RotationRuleID) ? skuEntityOld.RotationRuleID : skuEntity.RotationRuleID;

                                            skuEntity.ReceiptInspectionLoc = string.IsNullOrEmpty(skuEntity.ReceiptInspectionLoc) ? skuEntityOld.ReceiptInspectionLoc : skuEntity.ReceiptInspectionLoc;
                                            skuEntity.QcLocOut = string.IsNullOrEmpty(skuEntity.QcLocOut) ? skuEntityOld.QcLocOut : skuEntity.QcLocOut;
                                            skuEntity.ReturnsLoc = string.IsNullOrEmpty(skuEntity.ReturnsLoc) ? skuEntityOld.ReturnsLoc : skuEntity.ReturnsLoc;
                                            skuEntity.ZoneID = string.IsNullOrEmpty(skuEntity.ZoneID) ? skuEntityOld.ZoneID : skuEntity.ZoneID;
                                            // The location from the row is used only when the row
                                            // really supplied one; otherwise the Stage default
                                            // would replace the stored location.
                                            skuEntity.PutawayLoc = string.IsNullOrEmpty(skuEntity.PutawayLoc) || !putawayLocGiven ? skuEntityOld.PutawayLoc : skuEntity.PutawayLoc;
                                            skuEntity.ReceiptInspectionLoc = string.IsNullOrEmpty(skuEntity.ReceiptInspectionLoc) ? skuEntityOld.ReceiptInspectionLoc : skuEntity.ReceiptInspectionLoc;
                                            skuEntity.QcLoc = string.IsNullOrEmpty(skuEntity.QcLoc) ? skuEntityOld.QcLoc : skuEntity.QcLoc;
                                            // Numeric fields treat zero as not supplied, so an
                                            // import cannot set them to zero on an existing SKU.
                                            // Example: a MinQty of 0 in the row keeps a stored
                                            // value of 5.
                                            skuEntity.MinQty = skuEntity.MinQty == 0 ? skuEntityOld.MinQty : skuEntity.MinQty;
                                            skuEntity.MaxQty = skuEntity.MaxQty == 0 ? skuEntityOld.MaxQty : skuEntity.MaxQty;
                                            skuEntity.ReorderQty = skuEntity.ReorderQty == 0 ? skuEntityOld.ReorderQty : skuEntity.ReorderQty;
                                            skuEntity.CalculatePutawayLocation = string.IsNullOrEmpty(skuEntity.CalculatePutawayLocation) ? skuEntityOld.CalculatePutawayLocation : skuEntity.CalculatePutawayLocation;
                                            skuEntity.Abc = string.IsNullOrEmpty(skuEntity.Abc) ? skuEntityOld.Abc : skuEntity.Abc;
                                            skuEntity.CcDiscrepanCyrule = string.IsNullOrEmpty(skuEntity.CcDiscrepanCyrule) ? skuEntityOld.CcDiscrepanCyrule : skuEntity.CcDiscrepanCyrule;

                                            // Dimensions and weights follow the same rule that
                                            // zero keeps the stored value.
                                            if (skuEntity.Length == 0) { skuEntity.Length = skuEntityOld.Length; }
                                            if (skuEntity.Width == 0) { skuEntity.Width = skuEntityOld.Width; }
                                            if (skuEntity.Height == 0) { skuEntity.Height = skuEntityOld.Height; }
                                            if (skuEntity.Cube == 0) { skuEntity.Cube = skuEntityOld.Cube; }
                                            if (skuEntity.GrossWgt == 0) { skuEntity.GrossWgt = skuEntityOld.GrossWgt; }
                                            if (skuEntity.NetWgt == 0) { skuEntity.NetWgt = skuEntityOld.NetWgt; }
                                            if (skuEntity.TareWgt == 0) { skuEntity.TareWgt = skuEntityOld.TareWgt; }

                                            // The update goes to the whole database ID list; a
                                            // zero row count adds nothing to the result.
                                            if (skuDA.UpdateSku(db, tran, skuEntity, dataBaseID) > 0)
                                            {
                                                resultStr += skuEntity.SkuID + "(数据已经更新);<br/>";
                                            }
                                        }
                                        else
                                        {
                                            resultStr += skuEntity.SkuID + "(数据已经存在,导入失败);<br/>";
                                        }
                                    }
                                    else
                                    {
                                        TradePartnerInfo tradeEntity = null;
                                        // Owners are cached in tradePartnerList and searched
                                        // linearly by OwnerID; on a miss the owner is read inside
                                        // the transaction and appended, so many rows for one owner
                                        // cost a single lookup.
                                        for (int k = 0; k < tradePartnerList.Count; k++)
                                        {
                                            if (tradePartnerList[k].OwnerID == skuEntity.OwnerID)
                                            {
                                                tradeEntity = tradePartnerList[k];
                                                break;
                                            }
                                        }
                                        if (tradeEntity == null)
                                        {
                                            tradeEntity = ownerDA.GetTradePartnerByID(db, tran, skuEntity.OwnerID, dataBaseID[0]);
                                            tradePartnerList.Add(tradeEntity);
                                        }
                                        // New SKUs take their validation, putaway, preallocation,
                                        // allocation and rotation rules, the putaway calculation
                                        // timing, and the QC and returns locations from the
                                        // owner's defaults, overwriting whatever the row supplied
                                        // for those columns.
                                        skuEntity.ReceiptValidationID = tradeEntity.ReceiptValidationID;
                                        skuEntity.PutawayRuleID = tradeEntity.DefaultPutawayRuleID;
                                        skuEntity.PreallocateRuleID = tradeEntity.DefaultPreallocateRuleID;
                                        skuEntity.AllocateRuleID = tradeEntity.DefaultAllocateRuleID;
                                        skuEntity.RotationRuleID = tradeEntity.DefaultRotationRuleID;
                                        skuEntity.CalculatePutawayLocation = tradeEntity.CalculatePutawayLocation;
                                        skuEntity.ReceiptInspectionLoc = tradeEntity.DefaultQcLoc;
                                        skuEntity.QcLocOut = tradeEntity.DefaultQcLocOut;
                                        skuEntity.ReturnsLoc = tradeEntity.DefaultReturnsLoc;
                                        // Successful inserts add no line to the returned text.
                                        if (skuDA.InsertSku(db, tran, skuEntity, dataBaseID) > 0)
                                        {
                                            resultStr2 += skuEntity.SkuID + ";";
                                        }
                                    }
                                }

                            }
                            else //其他仓库，只更新自己仓库的SKU资料即可
                            {
                                // Outside the central warehouse, no owner, class, lot template or
                                // pack checks run, and rows whose owner/SKU pair does not exist
                                // are neither inserted nor reported.
                                if (skuDA.CheckSkuIDUnique(db, tran, skuEntity.OwnerID, skuEntity.SkuID, dataBaseID[0]))
                                {
                                    // Here the direction is reversed: supplied values are copied
                                    // onto the stored record, which is what gets saved, so every
                                    // field outside this list, including the descriptions, keeps
                                    // its stored value.
                                    SkuInfo skuEntityOld = skuDA.GetSkuByID(db, tran, skuEntity.OwnerID, skuEntity.SkuID, dataBaseID[0]);
                                    skuEntityOld.ReceiptValidationID = string.IsNullOrEmpty(skuEntity.ReceiptValidationID) ? skuEntityOld.ReceiptValidationID : skuEntity.ReceiptValidationID;
                                    skuEntityOld.PutawayRuleID = string.IsNullOrEmpty(skuEntity.PutawayRuleID) ? skuEntityOld.PutawayRuleID : skuEntity.PutawayRuleID;
                                    skuEntityOld.PreallocateRuleID = string.IsNullOrEmpty(skuEntity.PreallocateRuleID) ? skuEntityOld.PreallocateRuleID : skuEntity.PreallocateRuleID;
                                    skuEntityOld.AllocateRuleID = string.IsNullOrEmpty(skuEntity.AllocateRuleID) ? skuEntityOld.AllocateRuleID : skuEntity.AllocateRuleID;
                                    skuEntityOld.ZoneID = string.IsNullOrEmpty(skuEntity.ZoneID) ? skuEntityOld.ZoneID : skuEntity.ZoneID;
                                    // The same rule as in the central-warehouse branch applies to
                                    // the putaway location: only a location the row really
                                    // supplied replaces the stored one.
                                    skuEntityOld.PutawayLoc = string.IsNullOrEmpty(skuEntity.PutawayLoc) || !putawayLocGiven ? skuEntityOld.PutawayLoc : skuEntity.PutawayLoc;
                                    skuEntityOld.ReceiptInspectionLoc = string.IsNullOrEmpty(skuEntity.ReceiptInspectionLoc) ? skuEntityOld.ReceiptInspectionLoc : skuEntity.ReceiptInspectionLoc;
                                    skuEntityOld.QcLocOut = string.IsNullOrEmpty(skuEntity.QcLocOut) ? skuEntityOld.QcLocOut : skuEntity.QcLocOut;
                                    skuEntityOld.ReturnsLoc = string.IsNullOrEmpty(skuEntity.ReturnsLoc) ? skuEntityOld.ReturnsLoc : skuEntity.ReturnsLoc;
                                    // Zero again means keep the stored value.
                                    skuEntityOld.MinQty = skuEntity.MinQty == 0 ? skuEntityOld.MinQty : skuEntity.MinQty;
                                    skuEntityOld.MaxQty = skuEntity.MaxQty == 0 ? skuEntityOld.MaxQty : skuEntity.MaxQty;
                                    skuEntityOld.ReorderQty = skuEntity.ReorderQty == 0 ? skuEntityOld.ReorderQty : skuEntity.ReorderQty;
                                    skuEntityOld.CalculatePutawayLocation = string.IsNullOrEmpty(skuEntity.CalculatePutawayLocation) ? skuEntityOld.CalculatePutawayLocation : skuEntity.CalculatePutawayLocation;
                                    skuEntityOld.Abc = string.IsNullOrEmpty(skuEntity.Abc) ? skuEntityOld.Abc : skuEntity.Abc;
                                    skuEntityOld.CcDiscrepanCyrule = string.IsNullOrEmpty(skuEntity.CcDiscrepanCyrule) ? skuEntityOld.CcDiscrepanCyrule : skuEntity.CcDiscrepanCyrule;
                                    if (!string.IsNullOrEmpty(skuEntity.RotationRuleID))
                                    {
                                        skuEntityOld.RotationRuleID = skuEntity.RotationRuleID;
                                    }
                                    // The save receives the full database ID list; a zero row
                                    // count is reported as 数据不存在.
                                    if (skuDA.UpdateSku(db, tran, skuEntityOld, dataBaseID) > 0)
                                    {
                                        resultStr += skuEntity.SkuID + "(数据已经更新);<br/>";
                                    }
                                    else
                                    {
                                        resultStr += skuEntity.SkuID + "(数据不存在);<br/>";
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A data-layer exception for one row is reported when the SKU code is
                            // known, and the import goes on with the next row inside the same
                            // transaction.
                            if (!string.IsNullOrEmpty(skuEntity.SkuID))
                            {
                                resultStr += skuEntity.SkuID + "(数据交互时出现异常,导入失败)" + ex.Message + ";<br/>";
                            }
                            // continue moves on to the next row after the error line has been
                            // added.
                            continue;
                        }
                    }

                }
                //提交事务
                tran.Commit();
            }
            catch (Exception ex)
            {   //事务回滚
                // Only exceptions outside the per-row handlers reach this catch, such as one from
                // reading the system setting; they roll back every row already written.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            // The returned text holds only update, rejection and error lines; inserted rows add
            // nothing to it.
            return resultStr;
        }

    }
}
