/*
 * Provides create, read, update, delete and table import of billing entity records for one
 * warehouse, with all persistence delegated to a static IBillingEntityDA. A constructor resolves
 * the warehouse to a list of database IDs, and the PubParasInfo constructor also keeps the
 * caller's settings, whose UserID and UserLanguage the write and import methods read. Each write
 * method opens its own DataBase connection and transaction and runs its data-access and
 * AuditDataBLL calls on that db/trans pair. It commits at the end, or on an exception rolls back
 * and passes the exception to CommonErrorHandler. Results come back as strings: affected IDs for
 * the single-record writes, per-row messages for the import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.IDAL;


namespace WMS6.BLL
{
    /// <summary>
    /// Implements IBaseInfo; every data method indexes dataBaseID[0], so an instance must come from
    /// one of the warehouse constructors, because the parameterless one leaves dataBaseID null.
    /// </summary>
    public class BillingEntityBLL : IBaseInfo
    {

        /// <summary>
        /// Static, so it is created once and shared by all instances; the target database is passed
        /// on every call rather than held per instance.
        /// </summary>
        private static readonly IBillingEntityDA BillingEntityDA = DataAccess.CreateBillingEntityDA();
        /// <summary>
        /// Filled from GetDataBaseID for the warehouse; reads pass only its first entry, while
        /// InsertBillingEntity, UpdateBillingEntity, DeleteBillingEntity and the audit calls
        /// receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Stays null unless the PubParasInfo constructor resolved the warehouse; Insert, Update,
        /// Delete and the import dereference it for UserID or UserLanguage.
        /// </summary>
        private PubParasInfo pubParasInfo = null;


        // init method of the current class.
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so only members that read neither field can be
        /// used on such an instance.
        /// </summary>
        public BillingEntityBLL()
        {
        }

        /// <summary>
        /// class construct function.
        /// </summary>
        /// <param name="currentWH">currentWH.</param>
        public BillingEntityBLL(string currentWH)
        {
            // An empty or null warehouse raises alert C002; a warehouse that resolves to no
            // database ID raises C001 and returns with dataBaseID still null.
            if (!string.IsNullOrEmpty(currentWH))
            {

                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return; 
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }

        }
        /// <summary>
        /// Same lookup as the string constructor, but alerts use the caller's language and the
        /// settings are kept only when the lookup succeeded; tempPubParasInfo itself must be
        /// non-null because CurrentWH is read before any check.
        /// </summary>
        public BillingEntityBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {

                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage);
                    return;
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The field refers to the caller's own instance, so changes the caller later
                    // makes to it are seen by this object.
                    pubParasInfo = tempPubParasInfo;
                }

            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }

        }
        /// <summary>
        /// get all data from database.
        /// </summary>
        /// <returns>dataset.</returns>
        public DataSet GetAllInfo()
        {

            // pubParasInfo is passed as is, which is null on an instance built with the string
            // constructor.
            return BillingEntityDA.GetAllBillingEntity(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// query message from database by query entity.
        /// </summary>
        /// <param name="obj">query entity.</param>
        /// <returns>dataset.</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a BillingEntityQueryEntity: as yields null for any other type and the
            // first property read then throws NullReferenceException.
            BillingEntityQueryEntity queryEntity = obj as BillingEntityQueryEntity;
            List<string> queryList = new List<string>();
            //check value .
            if (!string.IsNullOrEmpty(queryEntity.BillingEntityID))
            {
                // Each non-empty filter adds one entry of a space, the B.-qualified column name, a
                // space and the raw value, e.g. City "X" gives " B.CITY X"; how the entries are
                // combined is left to GetBillingEntityByQueryList, and an all-empty entity passes
                // an empty list.
                queryList.Add(" B.BILLING_ENTITY_ID " + queryEntity.BillingEntityID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Company))
            {
                queryList.Add(" B.COMPANY " + queryEntity.Company);
            }
            if (!string.IsNullOrEmpty(queryEntity.City))
            {
                queryList.Add(" B.CITY " + queryEntity.City);
            }
            if (!string.IsNullOrEmpty(queryEntity.Address))
            {
                queryList.Add(" B.ADDRESS " + queryEntity.Address);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" B.IS_ACTIVE " + queryEntity.IsActive);
            }

            //query.
            DataSet ds = BillingEntityDA.GetBillingEntityByQueryList(queryList, queryEntity, dataBaseID[0], pubParasInfo);

            return ds;

        }

        /// <summary>
        /// get message by id from database.
        /// </summary>
        /// <param name="BillingEntityID">billing entity id.</param>
        /// <returns></returns>
        public object GetInfoByID(string BillingEntityID)
        {
            // Uses the overload without db/trans, so the read runs on no transaction; a null from
            // the data access stays null through the cast and is returned as is.
            BillingEntityInfo BillingEntityInfo = (BillingEntityInfo)
               BillingEntityDA.GetBillingEntityByID(BillingEntityID, dataBaseID[0],pubParasInfo);
            return BillingEntityInfo;
        }

        /// <summary>
        /// add billing entity message to database.
        /// </summary>
        /// <param name="obj">billing entity.</param>
        /// <returns>if success return  billing entity id, else return empty.</returns>
        public string Insert(object obj)
        {
            // Stays empty unless InsertBillingEntity reports at least one affected row.
            string strID = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            // Opening the connection and starting the transaction happen before the try, so a
            // failure there is not caught here and reaches the caller.
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                //entity.
                BillingEntityInfo BillingEntityInfo = obj as BillingEntityInfo;
                //INSERT.
                if (BillingEntityDA.CheckBillingEntityIDUnique(db,trans,BillingEntityInfo.BillingEntityID, dataBaseID[0]))
                {
                    
                    // A true result from the uniqueness check is treated as an ID clash and raises
                    // alert F2150_001 with the ID as its argument; the check runs on the same
                    // transaction as the insert.
                    PublicMethod.GetInstance().ShowAlertMessage("F2150_001",pubParasInfo.UserLanguage, new List<string>() { 
                        BillingEntityInfo.BillingEntityID});
                }
                // The creator is recorded as the last updater, and both timestamps are taken from
                // this process's local clock, replacing whatever the caller set.
                BillingEntityInfo.UpdatedBy = BillingEntityInfo.CreatedBy;
                BillingEntityInfo.CreatedDate = DateTime.Now;
                BillingEntityInfo.UpdatedDate = DateTime.Now;




                // When the insert reports zero rows, the audit is skipped and strID stays empty,
                // but the transaction is still committed.
                if (BillingEntityDA.InsertBillingEntity(db, trans, BillingEntityInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit entry has no old value and the new entity, tagged BILLING_ENTITY,
                    // and is written on the same transaction so it commits or rolls back with the
                    // insert.
                    auditDataBLL.InsertAuditData<BillingEntityInfo>(db, trans, null, BillingEntityInfo, AuditAction.Insert, pubParasInfo.UserID, "BILLING_ENTITY", dataBaseID);

                    strID = BillingEntityInfo.BillingEntityID;
                }
                //commit.
                trans.Commit();

            }
            catch (Exception ex)
            {
                // Rolls back the insert and its audit entry together, then hands the exception to
                // CommonErrorHandler; strID is returned as it stood.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                // Runs on success and failure alike so the connection opened above is closed.
                conn.Close();
            }
            return strID;
        }

        /// <summary>
        /// update billing entity message to database.
        /// </summary>
        /// <param name="obj">billing entity.</param>
        /// <returns></returns>
        public string Update(object obj)
        {
            // Returns the entity ID only when UpdateBillingEntity reports affected rows.
            string strID = string.Empty;
            //// create db.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                //entity.
                BillingEntityInfo BillingEntityInfo = obj as BillingEntityInfo;
                // Only UpdatedDate is stamped here; CreatedBy, CreatedDate and UpdatedBy are sent
                // as the caller supplied them.
                BillingEntityInfo.UpdatedDate = DateTime.Now;
                //get old entity.
                BillingEntityInfo oldBillingEntityInfo = BillingEntityDA.GetBillingEntityByID
                    (db, trans, BillingEntityInfo.BillingEntityID, dataBaseID[0],pubParasInfo); 

                // The stored row was read just above on the same transaction and before this
                // update, so the audit can pair the previous values with the new ones.
                if (BillingEntityDA.UpdateBillingEntity(db, trans,
                    BillingEntityInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Old and new entities go to the audit with AuditAction.Update; an update that
                    // touched no rows writes no audit entry.
                    auditDataBLL.InsertAuditData<BillingEntityInfo>(db, trans, oldBillingEntityInfo,
                    BillingEntityInfo, AuditAction.Update, pubParasInfo.UserID, "BILLING_ENTITY", dataBaseID);

                    strID = BillingEntityInfo.BillingEntityID;
                }



                

                //commit db.
                trans.Commit();

            }
            catch (Exception ex)
            {
                // Rolls back the update and its audit entry together before the error is handled.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            return strID;
        }

        /// <summary>
        /// delete billing entity from database.
        /// </summary>
        /// <param name="BillingEntityIDS">billing entity ids.</param>
        /// <returns></returns>
        public string Delete(List<string> BillingEntityIDS)
        {
            // Builds a comma-separated list of deleted IDs, e.g. IDs E1 and E2 give "E1,E2," and
            // then "E1,E2" once the final comma is cut.
            string strID = string.Empty;
           
            //// create db.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                List<BillingEntityInfo> BillingEntityList = new List<BillingEntityInfo>();
                BillingEntityInfo item = null;
                // Every entity is loaded before deletion so its last values can be audited; the
                // list follows the order of BillingEntityIDS, which lets index i below pair each
                // ID with its snapshot.
                foreach (string row in BillingEntityIDS)
                {
                    string BillingEntityID = row;
                    item = (BillingEntityInfo)BillingEntityDA.GetBillingEntityByID(db, trans, BillingEntityID, dataBaseID[0],pubParasInfo);
                    BillingEntityList.Add(item);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Audit entries and the returned list are produced only when the delete reports
                // affected rows, and then one entry is written per requested ID, not per affected
                // row.
                if (BillingEntityDA.DeleteBillingEntity(BillingEntityIDS, dataBaseID) > 0)
                {

                    for (int i = 0; i < BillingEntityIDS.Count; i++)
                    {
                        // The snapshot is passed as the old value with null as the new value,
                        // which marks a deletion.
                        auditDataBLL.InsertAuditData<BillingEntityInfo>(db, trans, BillingEntityList[i], null,
                        AuditAction.Delete, pubParasInfo.UserID, "BILLING_ENTITY", dataBaseID);

                        strID = strID + BillingEntityIDS[i] + ",";
                    }
                    // Drops the trailing comma left by the loop.
                    strID = strID.Substring(0, strID.Length - 1);
                }

               
                //commit db.
                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            return strID;


        }

        /// <summary>
        /// Reads a table whose row 0 holds column titles and whose later rows each describe one
        /// billing entity, inserting new IDs and, only when IsUpdate is exactly "Y"
        /// (case-sensitive), updating existing ones, all on one transaction. Returns a message list
        /// with one "&lt;br/&gt;"-terminated entry per rejected, updated or unchanged existing row;
        /// inserted rows add no message.
        /// </summary>
        public string BillingImportByData(string[][] ImportByData,string IsUpdate)
        {
            string strID = string.Empty;
            // Collects the messages this method returns; each is the entity ID followed by a
            // localized resource text and "<br/>".
            string strNo = string.Empty;

            //// create db.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                #region
                // Starts at 1 because row 0 is the header; a new entity is built per data row so
                // no value carries over from one row to the next.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    BillingEntityInfo billingEntityInfo = new BillingEntityInfo();

                    // Walks the cells of the data row and pairs each with the header in the same
                    // column; a data row longer than the header makes ImportByData[0][j] throw,
                    // which the inner catch handles.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        try
                        {
                            // The header text selects the field; headers with no case fall to
                            // default and their cells are ignored, so the order of columns in the
                            // table does not matter.
                            switch (ImportByData[0][j]) 
                            { 
                                case "计费实体代码":
                                    // An empty ID cell leaves BillingEntityID unset, and a row
                                    // that ends up with no ID is skipped after the cell loop.
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        billingEntityInfo.BillingEntityID = ImportByData[i][j];
                                    }
                                    break;
                                // Apart from the ID, fields take the cell text as it is, empty
                                // strings included.
                                case "计费实体名称":billingEntityInfo.Company = ImportByData[i][j];
                                    break;
                                case "描述":
                                    billingEntityInfo.Description = ImportByData[i][j];
                                    break;
                                case "增值税号":
                                    billingEntityInfo.Vat = ImportByData[i][j];
                                    break;
                                case "城市":
                                    billingEntityInfo.City = ImportByData[i][j];
                                    break;
                                case "省份":
                                    billingEntityInfo.State = ImportByData[i][j];
                                    break;
                                case "邮编":
                                    billingEntityInfo.Zip = ImportByData[i][j];
                                    break;
                                case "国家":
                                    billingEntityInfo.Country = ImportByData[i][j];
                                    break;
                                case "ISO国家码":
                                    billingEntityInfo.CountryCode = ImportByData[i][j];
                                    break;
                                case "地址行":
                                    billingEntityInfo.Address = ImportByData[i][j];
                                    break;
                                case "联系人1":
                                    billingEntityInfo.Contact1 = ImportByData[i][j];
                                    break;
                                case "电话1":
                                    billingEntityInfo.Phone1 = ImportByData[i][j];
                                    break;
                                case "传真1":
                                    billingEntityInfo.Fax1 = ImportByData[i][j];
                                    break;
                                case "联系人1电子邮件":
                                    billingEntityInfo.Email1 = ImportByData[i][j];
                                    break;
                                case "联系人2":
                                    billingEntityInfo.Contact2 = ImportByData[i][j];
                                    break;
                                case "电话2":
                                    billingEntityInfo.Phone2 = ImportByData[i][j];
                                    break;
                                case "传真2":
                                    billingEntityInfo.Fax2 = ImportByData[i][j];
                                    break;
                                case "联系人2电子邮件":
                                    billingEntityInfo.Email2 = ImportByData[i][j];
                                    break;
                                case "B城市":
                                    billingEntityInfo.BCity = ImportByData[i][j];
                                    break;
                                case "B省份":
                                    billingEntityInfo.BState = ImportByData[i][j];
                                    break;
                                case "B邮编":
                                    billingEntityInfo.BZip = ImportByData[i][j];
                                    break;
                                case "B国家":
                                    billingEntityInfo.BCountry = ImportByData[i][j];
                                    break;
                                case "BISO国家码":
                                    billingEntityInfo.BCountryCode = ImportByData[i][j];
                                    break;
                                case "B账单地址":
                                    billingEntityInfo.BAddress = ImportByData[i][j];
                                    break;
                                case "B账单联系人1":
                                    billingEntityInfo.BContact1 = ImportByData[i][j];
                                    break;
                                case "B电话1":
                                    billingEntityInfo.BPhone1 = ImportByData[i][j];
                                    break;
                                case "B传真1":
                                    billingEntityInfo.BFax1 = ImportByData[i][j];
                                    break;
                                case "B电子邮件1":
                                    billingEntityInfo.BEmail1 = ImportByData[i][j];
                                    break;
                                case "B账单联系人2":
                                    billingEntityInfo.BContact2 = ImportByData[i][j];
                                    break;
                                case "B电话2":
                                    billingEntityInfo.BPhone2 = ImportByData[i][j];
                                    break;
                                case "B传真2":
                                    billingEntityInfo.BFax2 = ImportByData[i][j];
                                    break;
                                case "B电子邮件2":
                                    billingEntityInfo.BEmail2 = ImportByData[i][j];
                                    break;
                                case "自定义字段1":
                                    billingEntityInfo.Udf1 = ImportByData[i][j];
                                    break;
                                case "自定义字段2":
                                    billingEntityInfo.Udf2 = ImportByData[i][j];
                                    break;
                                case "自定义字段3":
                                    billingEntityInfo.Udf3 = ImportByData[i][j];
                                    break;
                                case "自定义字段4":
                                    billingEntityInfo.Udf4 = ImportByData[i][j];
                                    break;
                                case "自定义字段5":
                                    billingEntityInfo.Udf5 = ImportByData[i][j];
                                    break;
                                case "自定义字段6":
                                    billingEntityInfo.Udf6 = ImportByData[i][j];
                                    break;
                                case "自定义字段7":
                                    billingEntityInfo.Udf7 = ImportByData[i][j];
                                    break;
                                case "自定义字段8":
                                    billingEntityInfo.Udf8 = ImportByData[i][j];
                                    break;
                                case "自定义字段9":
                                    billingEntityInfo.Udf9 = ImportByData[i][j];
                                    break;
                                case "自定义字段10":
                                    billingEntityInfo.Udf10 = ImportByData[i][j];
                                    break;
                                case "备注":
                                    billingEntityInfo.Remark = ImportByData[i][j];
                                    break;
                                case "创建人":
                                    // The creator read here also becomes UpdatedBy once the whole
                                    // row is read.
                                    billingEntityInfo.CreatedBy = ImportByData[i][j];
                                    break;
                                default: break;
                            }
                        }
                        catch (Exception)
                        {
                            // A failing cell is recorded with resource C003 only if the ID column
                            // was already read earlier in the row, otherwise it leaves no message;
                            // either way the loop moves on to the next cell.
                            if (!string.IsNullOrEmpty(billingEntityInfo.BillingEntityID))
                            {
                                strNo += billingEntityInfo.BillingEntityID + PublicMethod.GetInstance().GetGlobalMsgResource("C003", pubParasInfo.UserLanguage) + "<br/>";
                            }
                        }

                    }
                    // Every imported row is marked active whatever the table says.
                    billingEntityInfo.IsActive = "Y";
                    billingEntityInfo.UpdatedBy = billingEntityInfo.CreatedBy;
                    // Rows without an ID add neither a record nor a message.
                    if (!string.IsNullOrEmpty(billingEntityInfo.BillingEntityID))
                    {
                        //更新
                        if (BillingEntityDA.CheckBillingEntityIDUnique(db, trans, billingEntityInfo.BillingEntityID, dataBaseID[0]))
                        {
                            // A true uniqueness result sends the row down the path for existing
                            // IDs; the user must first pass CheckAuthorizationBillingEntityUserID,
                            // otherwise resource C008 is recorded and the row is left unchanged.
                            if (!BillingEntityDA.CheckAuthorizationBillingEntityUserID(db, trans, billingEntityInfo.BillingEntityID, pubParasInfo, dataBaseID[0]))
                            {
                                strNo += billingEntityInfo.BillingEntityID + PublicMethod.GetInstance().GetGlobalMsgResource("C008", pubParasInfo.UserLanguage) + "<br/>";
                            }
                            else
                            {
                                //是否允许导入编辑的数据
                                if (IsUpdate == "Y")
                                {
                                    // A positive row count from the update adds resource C004; a
                                    // zero count adds no message.
                                    if (BillingEntityDA.UpdateBillingEntity(db, trans, billingEntityInfo, dataBaseID) > 0)
                                    {
                                        strNo += billingEntityInfo.BillingEntityID + PublicMethod.GetInstance().GetGlobalMsgResource("C004", pubParasInfo.UserLanguage) + "<br/>";
                                    }
                                }
                                else
                                {
                                    // Existing IDs are reported with C005 and left unchanged when
                                    // this call does not allow updates.
                                    strNo += billingEntityInfo.BillingEntityID + PublicMethod.GetInstance().GetGlobalMsgResource("C005", pubParasInfo.UserLanguage) + "<br/>";
                                }
                            }
                        }//新增
                        else 
                        {
                            // New IDs are inserted on the shared transaction, and a successful
                            // insert adds nothing to the returned messages.
                            if (BillingEntityDA.InsertBillingEntity(db, trans, billingEntityInfo, dataBaseID) > 0)
                            {
                                strID = strID + billingEntityInfo.BillingEntityID + ";"; 
                            }
                        }
                    }
                }
                //commit db.
                #endregion
                trans.Commit();
               

            }
            catch (Exception ex)
            {
                // Any exception outside the per-cell catch rolls back every row of this import,
                // including rows already inserted or updated.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            return strNo;
        }

    }
}
