/*
 * Business logic for vendor records in one warehouse's database. It covers lookups, single edits,
 * batch inserts and updates sent by a web service, and a table import. A constructor resolves the
 * warehouse to database identifiers and keeps the caller's parameters, which the other methods use
 * for reads, audit user IDs and message language. Every write method opens its own connection and
 * one transaction, passes it to each data-access and audit call, then commits or rolls back and
 * closes the connection in finally. The web-service methods also collect EDI log entries and store
 * them after the transaction ends.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    public class VendorBLL : IBaseInfo
    {
        #region IVendorBLL


        /// <summary>
        /// Static data-access objects shared by every instance; the warehouse is chosen on each
        /// call by the database identifier passed in.
        /// </summary>
        private static readonly IVendorDA VendorDA = DataAccess.CreateVendorDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Stores the EDI log entries produced by the two web-service batch methods.
        /// </summary>
        private static readonly IEdiLogDA edilogDA = DataAccess.CreateEdiLogDA();
        //当前操作WH对应的数据库库标识
        private List<string> dataBaseID;
        /// <summary>
        /// Stays null unless the PubParasInfo constructor found the warehouse; writes read UserID
        /// and UserLanguage from it, so they need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public VendorBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前操作仓别</param>
        public VendorBLL(string currentWH)
        {
            // Without a warehouse code dataBaseID is never set, and every method that reads
            // dataBaseID[0] needs a resolved warehouse.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C001.ToString());
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C002.ToString());
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数</param>
        public VendorBLL(PubParasInfo tempPubParasInfo)
        {
            // Resolves the warehouse like the string constructor, but reports in the caller's
            // language and keeps the parameters only when an identifier was found.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C001.ToString(), tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C002.ToString(), tempPubParasInfo.UserLanguage);
            }
        }


        /// <summary>
        /// 取得所有信息 DataSet
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            // The caller's parameters are passed with the query to the data-access layer.
            return VendorDA.GetAllVendor(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 取得指定查询条件的信息列表 DataSet
        /// </summary> 
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Each non-empty filter adds a clause made of the V-prefixed column and the raw filter
            // text, and empty filters add nothing, so a blank entity yields an empty list.
            VendorQueryEntity VendorQueryEntity = obj as VendorQueryEntity;
            List<string> sqlList = new List<string>();

            if (!string.IsNullOrEmpty(VendorQueryEntity.VendorID))
            {
                sqlList.Add(" V.VENDOR_ID " + VendorQueryEntity.VendorID);
            }

            if (!string.IsNullOrEmpty(VendorQueryEntity.Company))
            {
                sqlList.Add(" V.COMPANY " + VendorQueryEntity.Company);
            }

            if (!string.IsNullOrEmpty(VendorQueryEntity.Description))
            {
                sqlList.Add(" V.DESCRIPTION " + VendorQueryEntity.Description);
            }

            if (!string.IsNullOrEmpty(VendorQueryEntity.City))
            {
                sqlList.Add(" V.CITY " + VendorQueryEntity.City);
            }

            if (!string.IsNullOrEmpty(VendorQueryEntity.IsActive))
            {
                sqlList.Add(" V.IS_ACTIVE " + VendorQueryEntity.IsActive);
            }


            DataSet dataSetResult = VendorDA.GetVendorByQueryList(sqlList, VendorQueryEntity, dataBaseID[0], pubParasInfo);

            return dataSetResult;
        }

        /// <summary> 
        /// 取得指定编号的信息列表 DataSet
        /// </summary>
        /// <param name="VendorID"></param>
        /// <returns></returns>
        public object GetInfoByID(string VendorID)
        {
            return VendorDA.GetVendorByID(VendorID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj">待插入的信息，类型为 VendorInfo</param>
        /// <returns>主键</returns>
        public string Insert(object obj)
        {
            string identityvalue = string.Empty;
            // The uniqueness check, insert and audit share this transaction, so the vendor row and
            // its audit row are committed or rolled back together.
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();

            try
            {
                VendorInfo VendorInfo = obj as VendorInfo;

                //主键唯一性检查
                if (VendorDA.CheckVendorIDUnique(db, myTrans, VendorInfo.VendorID, dataBaseID[0]))
                {                
                    // A true uniqueness result is treated as the ID already existing; if the alert
                    // throws, the catch rolls back before anything is inserted.
                    PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.F2130_001.ToString(), pubParasInfo.UserLanguage, new List<string> { VendorInfo.VendorID });
                }

                // The creator is also stamped as the last updater before the row is written.
                VendorInfo.UpdatedBy = VendorInfo.CreatedBy;
                // The audit row and the returned VendorID follow only a positive row count, and
                // otherwise an empty string is returned; the commit below runs in both cases.
                if (VendorDA.InsertVendor(db, myTrans, VendorInfo, dataBaseID) > 0)
                {
                    //插入审计信息
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<VendorInfo>(db, myTrans, null, VendorInfo, AuditAction.Insert, pubParasInfo.UserID,  "VENDOR", dataBaseID);
                    identityvalue = VendorInfo.VendorID;
                }

                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }
            finally
            {
                connection.Close();
            }
            return identityvalue;
        }

        /// <summary>
        /// Inserts a web-service batch in one transaction, so the first exception undoes every
        /// vendor of the batch. On success it logs one entry per vendor and returns "OK". On
        /// failure it discards the collected entries, logs a single failure entry naming the vendor
        /// being handled, and returns the exception message.
        /// </summary>
        public string InsertVendorByWebService(List<VendorInfo> vendorInfo)
        {
            string identityvalue = string.Empty;
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();
            // Tracks the vendor currently being handled so that the catch block can name it in the
            // failure log.
            VendorInfo tempVendorInfo = null;
            List<EdiLogInfo> logInfos = new List<EdiLogInfo>();
            try
            {
                foreach (VendorInfo vendor in vendorInfo)
                {
                    tempVendorInfo = vendor;
                    // A true authorization result is reported with F2120_001 for this vendor; if
                    // that alert throws, the whole batch rolls back.
                    if (VendorDA.CheckAuthorizationVendorIDUserID(db, myTrans, vendor.VendorID, dataBaseID[0], pubParasInfo))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.F2120_001.ToString(), pubParasInfo.UserLanguage, new List<string> { vendor.VendorID });
                    }

                    // The row count is not checked; the success entry below is added as soon as
                    // the call returns without throwing.
                    VendorDA.InsertVendor(db, myTrans, vendor, dataBaseID);
                    EdiLogInfo logInfo = new EdiLogInfo();

                    logInfo.WhID = "";
                    logInfo.LogDate = DateTime.Now;
                    logInfo.IsSuccess = "成功";
                    logInfo.LogDescr = "承运商" + vendor.VendorID + "插入成功";
                    logInfo.UserID = "PRILALIOWebService";
                    logInfo.Udf1 = "新增";
                    logInfo.Udf2 = "承运商代码:" + vendor.VendorID;
                    logInfo.Udf3 = "承运商资料";
                    logInfo.Udf4 = "国家代码:" + vendor.Country;
                    logInfos.Add(logInfo);
                }

                myTrans.Commit();

                // "OK" is set only after the commit has returned.
                identityvalue = "OK";
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                // Entries for vendors already processed are dropped, since the rollback undid
                // their inserts as well; only the failure entry remains.
                logInfos = new List<EdiLogInfo>();
                EdiLogInfo logInfo = new EdiLogInfo();
                logInfo.WhID = "";
                logInfo.LogDate = DateTime.Now;
                logInfo.IsSuccess = "异常";
                logInfo.LogDescr = "承运商" + tempVendorInfo.VendorID + "插入失败:" + ex.Message;
                logInfo.UserID = "PRILALIOWebService";
                logInfo.Udf1 = "新增";
                logInfo.Udf2 = "承运商代码:" + tempVendorInfo.VendorID;
                logInfo.Udf3 = "承运商资料";
                logInfo.Udf4 = "国家代码:" + tempVendorInfo.Country;
                logInfos.Add(logInfo);
                identityvalue = ex.Message;
            }
            finally
            {
                // InsertEdiLogs is given no transaction and runs after commit or rollback, so the
                // log is written for both outcomes.
                edilogDA.InsertEdiLogs(logInfos);
                connection.Close();
            }
            return identityvalue;
        }

       

        /// <summary>
        /// Applies a web-service batch by merging into stored rows. Each vendor is looked up inside
        /// the transaction, and only non-empty IsActive and Udf1 to Udf4 values overwrite the
        /// stored ones, so other columns keep their stored values. A vendor that cannot be found
        /// throws, which rolls back the whole batch. Returns "OK" or the exception message, and
        /// logs like the insert batch.
        /// </summary>
        public string UpdateVendorByWebService(List<VendorInfo> vendorInfo)
        {
            string identityvalue = string.Empty;
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();
            VendorInfo tempVendorInfo = null;
            List<EdiLogInfo> logInfos = new List<EdiLogInfo>();
            // The incoming ID and country are kept apart from tempVendorInfo, because
            // tempVendorInfo is null when a lookup finds nothing and the failure log still has to
            // name the vendor.
            string tempVendorID = string.Empty;
            string tempCountry = string.Empty;
            try
            {
                foreach (VendorInfo vendor in vendorInfo)
                {
                    tempVendorID = vendor.VendorID;
                    tempVendorInfo = VendorDA.GetVendorWebServiceByID(db, myTrans, vendor.VendorID, dataBaseID[0], pubParasInfo);
                    // A missing vendor fails the whole batch rather than being skipped: the throw
                    // sends control to the catch, which also rolls back the vendors updated before
                    // it.
                    if (tempVendorInfo == null)
                    {
                        throw new Exception("未找到匹配数据源");
                    }
                    tempCountry = vendor.Country;
                    // An empty value means keep the stored one; for example, a request with
                    // IsActive "N" and every Udf field empty changes only IsActive.
                    if (!string.IsNullOrEmpty(vendor.IsActive))
                    {
                        tempVendorInfo.IsActive = vendor.IsActive;
                    }
                    if (!string.IsNullOrEmpty(vendor.Udf1))
                    {
                        tempVendorInfo.Udf1 = vendor.Udf1;
                    }
                    if (!string.IsNullOrEmpty(vendor.Udf2))
                    {
                        tempVendorInfo.Udf2 = vendor.Udf2;
                    }
                    if (!string.IsNullOrEmpty(vendor.Udf3))
                    {
                        tempVendorInfo.Udf3 = vendor.Udf3;
                    }
                    if (!string.IsNullOrEmpty(vendor.Udf4))
                    {
                        tempVendorInfo.Udf4 = vendor.Udf4;
                    }

                    // The merged stored object is written, not the incoming one, so fields the
                    // request does not carry are written back unchanged.
                    VendorDA.UpdateVendor(db, myTrans, tempVendorInfo, dataBaseID);
                    EdiLogInfo logInfo = new EdiLogInfo();

                    logInfo.WhID = "";
                    logInfo.LogDate = DateTime.Now;
                    logInfo.IsSuccess = "成功";
                    logInfo.LogDescr = "承运商" + tempVendorInfo.VendorID + "更新成功";
                    logInfo.UserID = "PRILALIOWebService";
                    logInfo.Udf1 = "更新";
                    logInfo.Udf2 = "承运商代码:" + tempVendorInfo.VendorID;
                    logInfo.Udf3 = "承运商资料";
                    logInfo.Udf4 = "国家代码:" + tempVendorInfo.Country;
                    logInfos.Add(logInfo);
                }

                myTrans.Commit();

                identityvalue = "OK";
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                logInfos = new List<EdiLogInfo>();
                EdiLogInfo logInfo = new EdiLogInfo();
                logInfo.WhID = "";
                logInfo.LogDate = DateTime.Now;
                logInfo.IsSuccess = "异常";
                logInfo.UserID = "PRILALIOWebService";
                logInfo.Udf1 = "更新";
                logInfo.Udf3 = "承运商资料";
                // When tempVendorInfo is null, the ID and country taken from the request are used
                // instead to fill the failure entry.
                if (tempVendorInfo != null)
                {
                    logInfo.LogDescr = "客户" + tempVendorInfo.VendorID + "更新失败:" + ex.Message;
                    logInfo.Udf2 = "承运商代码:" + tempVendorInfo.VendorID;
                    logInfo.Udf4 = "国家代码:" + tempVendorInfo.Country;
                }
                else
                {
                    logInfo.LogDescr = "客户" + tempVendorID + "更新失败:" + ex.Message;
                    logInfo.Udf2 = "承运商代码:" + tempVendorID;
                    logInfo.Udf4 = "国家代码:" + tempCountry;
                }
                logInfos.Add(logInfo);
                identityvalue = ex.Message;
            }
            finally
            {
                // As in the insert batch, logs are written after the transaction has ended, for
                // success and failure alike.
                edilogDA.InsertEdiLogs(logInfos);
                connection.Close();
            }
            return identityvalue;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="obj">待更新的信息，类型为VendorInfo</param>
        /// <returns>主键</returns>
        public string Update(object obj)
        {
            string identityvalue = string.Empty;
            // Reading the old row, the update and the audit share one transaction, so the audit's
            // old values match what was replaced.
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();

            try
            {
                // If obj is not a VendorInfo, the cast gives null and the next line throws, which
                // the catch rolls back and logs.
                VendorInfo VendorInfo = obj as VendorInfo;
                // UpdatedDate is stamped from the application clock here, while UpdatedBy is taken
                // from the caller's object as given.
                VendorInfo.UpdatedDate = DateTime.Now;
                VendorInfo auditOldInfo = VendorDA.GetVendorByID(db, myTrans, VendorInfo.VendorID, dataBaseID[0], pubParasInfo);

                // The audit and the returned ID follow only a positive row count; otherwise the
                // commit still runs and an empty string is returned.
                if (VendorDA.UpdateVendor(db, myTrans, VendorInfo, dataBaseID) > 0)
                {
                    //插入审计信息
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<VendorInfo>(db, myTrans, auditOldInfo, VendorInfo, AuditAction.Update, pubParasInfo.UserID, "VENDOR", dataBaseID);

                    identityvalue = VendorInfo.VendorID;
                }

                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }
            finally
            {
                connection.Close();
            }

            return identityvalue;
        }

        /// <summary>
        /// 删除
        /// </summary> 
        /// <param name="vendorIDS">待删除的信息</param>
        /// <returns>主键</returns>
        public string Delete(List<string> vendorIDS)
        {
            string deleteBackResult = string.Empty;
            // Old rows are read first in the same transaction so that they can still be audited
            // once deleted.
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();

            try
            {
                //Get all the old data for audit
                List<VendorInfo> VendorInfoList = new List<VendorInfo>();
                VendorInfo tempDelete = null;

                foreach (string vendorID in vendorIDS)
                {
                    tempDelete = VendorDA.GetVendorByID(db, myTrans, vendorID, dataBaseID[0], pubParasInfo);
                    // Positions follow vendorIDS, so VendorInfoList[i] is the old row of
                    // vendorIDS[i] in the audit loop.
                    VendorInfoList.Add(tempDelete);
                }

                //插入审计信息
                AuditDataBLL auditDataBLL = new AuditDataBLL();

               

                //删除供应商
                if (VendorDA.DeleteVendor(db, myTrans, vendorIDS, dataBaseID) > 0)
                {
                    // A single positive row count for the batch delete leads to an audit and a
                    // result entry for every requested ID.
                    for (int i = 0; i < vendorIDS.Count; i++)
                    {
                        //插入审计信息
                        auditDataBLL.InsertAuditData<VendorInfo>(db, myTrans, VendorInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "VENDOR", dataBaseID);
                        deleteBackResult += vendorIDS[i] + ",";
                    }

                    // The trailing comma is trimmed inside the branch, so "V1,V2," becomes "V1,V2"
                    // and an empty result never reaches Substring.
                    deleteBackResult = deleteBackResult.Substring(0, deleteBackResult.Length - 1);
                }

                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }
            finally
            {
                connection.Close();
            }

            return deleteBackResult;
        }

        /// <summary>
        /// 供应商导入
        /// </summary>
        /// <param name="ImportByData"></param>
        /// <param name="IsUpdate"></param>
        /// <returns></returns>
        public string VendorImportByData(string[][] ImportByData, string IsUpdate)
        {
            // resErr collects messages for rows that failed, already existed or were updated, and
            // is what the method returns; res gathers the inserted IDs.
            string res = string.Empty;
            string resErr = string.Empty;
            DataBase db = new DataBase();
            //Add the transaction begin here.
            DbConnection connection = db.connection;

            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();
            try
            {
                // Row 0 holds the column titles, so data starts at row 1; each cell is assigned
                // according to the title in the same column, and titles not listed below are
                // ignored.
                for (int i = 1; ImportByData.Length > i; i++)
                {
                    VendorInfo VendorInfo = new VendorInfo();
                    // A data row longer than the header makes ImportByData[0][j] throw, and the
                    // per-cell catch records that against the vendor ID if one was already read.
                    for (int j = 0; ImportByData[i].Length > j; j++)
                    {
                        try
                        {
                            switch (ImportByData[0][j])
                            {
                                // An empty ID cell leaves VendorID unset, and a row without an ID
                                // is skipped after the cell loop.
                                case "供应商代码":
                                    if (!string.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        VendorInfo.VendorID = ImportByData[i][j];
                                    }
                                    break;
                                case "供应商名称":
                                    VendorInfo.Company = ImportByData[i][j];
                                    break;
                                case "描述":
                                    VendorInfo.Description = ImportByData[i][j];
                                    break;
                                case "增值税号":
                                    VendorInfo.Vat = ImportByData[i][j];
                                    break;
                                case "城市":
                                    VendorInfo.City = ImportByData[i][j];
                                    break;
                                case "省份":
                                    VendorInfo.State = ImportByData[i][j];
                                    break;
                                case "邮编":
                                    VendorInfo.Zip = ImportByData[i][j];
                                    break;
                                case "国家":
                                    VendorInfo.Country = ImportByData[i][j];
                                    break;
                                case "ISO国家码":
                                    VendorInfo.CountryCode = ImportByData[i][j];
                                    break;
                                case "地址行":
                                    VendorInfo.Address = ImportByData[i][j];
                                    break;
                                case "联系人1":
                                    VendorInfo.Contact1 = ImportByData[i][j];
                                    break;
                                case "电话1":
                                    VendorInfo.Phone1 = ImportByData[i][j];
                                    break;
                                case "传真1":
                                    VendorInfo.Fax1 = ImportByData[i][j];
                                    break;

                                case "联系人1电子邮件":
                                    VendorInfo.Email1 = ImportByData[i][j];
                                    break;
                                case "联系人2":
                                    VendorInfo.Contact2 = ImportByData[i][j];
                                    break;
                                case "电话2":
                                    VendorInfo.Phone2 = ImportByData[i][j];
                                    break;
                                case "传真2":
                                    VendorInfo.Fax2 = ImportByData[i][j];
                                    break;
                                case "联系人2电子邮件":
                                    VendorInfo.Email2 = ImportByData[i][j];
                                    break;
                                case "B城市":
                                    VendorInfo.BCity = ImportByData[i][j];
                                    break;
                                case "B省份":
                                    VendorInfo.BState = ImportByData[i][j];
                                    break;
                                case "B邮编":
                                    VendorInfo.BZip = ImportByData[i][j];
                                    break;
                                case "B国家":
                                    VendorInfo.BCountry = ImportByData[i][j];
                                    break;
                                case "BISO国家码":
                                    VendorInfo.BCountryCode = ImportByData[i][j];
                                    break;
                                case "B账单地址":
                                    VendorInfo.BAddress = ImportByData[i][j];
                                    break;
                                case "B账单联系人1":
                                    VendorInfo.BContact1 = ImportByData[i][j];
                                    break;
                                case "B电话1":
                                    VendorInfo.BPhone1 = ImportByData[i][j];
                                    break;
                                case "B传真1":
                                    VendorInfo.BFax1 = ImportByData[i][j];
                                    break;
                                case "B电子邮件1":
                                    VendorInfo.BEmail1 = ImportByData[i][j];
                                    break;
                                case "B账单联系人2":
                                    VendorInfo.BContact2 = ImportByData[i][j];
                                    break;
                                case "B电话2":
                                    VendorInfo.BPhone2 = ImportByData[i][j];
                                    break;
                                case "B传真2":
                                    VendorInfo.BFax2 = ImportByData[i][j];
                                    break;
                                case "B电子邮件2":
                                    VendorInfo.BEmail2 = ImportByData[i][j];
                                    break;
                                case "自定义字段1":
                                    VendorInfo.Udf1 = ImportByData[i][j];
                                    break;
                                case "自定义字段2":
                                    VendorInfo.Udf2 = ImportByData[i][j];
                                    break;
                                case "自定义字段3":
                                    VendorInfo.Udf3 = ImportByData[i][j];
                                    break;
                                case "自定义字段4":
                                    VendorInfo.Udf4 = ImportByData[i][j];
                                    break;
                                case "自定义字段5":
                                    VendorInfo.Udf5 = ImportByData[i][j];
                                    break;
                                case "自定义字段6":
                                    VendorInfo.Udf6 = ImportByData[i][j];
                                    break;
                                case "自定义字段7":
                                    VendorInfo.Udf7 = ImportByData[i][j];
                                    break;
                                case "自定义字段8":
                                    VendorInfo.Udf8 = ImportByData[i][j];
                                    break;
                                case "自定义字段9":
                                    VendorInfo.Udf9 = ImportByData[i][j];
                                    break;
                                case "自定义字段10":
                                    VendorInfo.Udf10 = ImportByData[i][j];
                                    break;
                                case "备注":
                                    VendorInfo.Remark = ImportByData[i][j];
                                    break;
                                // The creator column also becomes UpdatedBy once the row has been
                                // read.
                                case "创建人":
                                    VendorInfo.CreatedBy = ImportByData[i][j];
                                    break;
                            }
                        }
                        catch
                        {
                            // Cell errors are reported only when the ID is already known, so an
                            // error in a cell read before the ID cell leaves no message.
                            if (!string.IsNullOrEmpty(VendorInfo.VendorID))
                            {
                                resErr += VendorInfo.VendorID + "（数据内容异常,导入失败）;/r/n";
                            }
                        }
                    }

                    // Every imported vendor is marked active regardless of the file, and the
                    // creator is reused as updater.
                    VendorInfo.IsActive = "Y";
                    VendorInfo.UpdatedBy = VendorInfo.CreatedBy;

                    if (!string.IsNullOrEmpty(VendorInfo.VendorID))
                    {
                        try
                        {


                            // A true uniqueness result is treated as the ID already existing:
                            // unauthorized IDs get the C008 message, IsUpdate "Y" overwrites the
                            // row, and any other IsUpdate value reports the row as existing; new
                            // IDs are inserted.
                            if (VendorDA.CheckVendorIDUnique(db, myTrans, VendorInfo.VendorID, dataBaseID[0]))
                            {
                                if (!VendorDA.CheckAuthorizationVendorIDUserID(db, myTrans, VendorInfo.VendorID, dataBaseID[0], pubParasInfo))
                                {                                  
                                    resErr += VendorInfo.VendorID + PublicMethod.GetInstance().GetGlobalMsgResource(AlertMessageResource.C008.ToString(), pubParasInfo.UserLanguage) + "<br/>";
                                }
                                else
                                {
                                    if (IsUpdate == "Y")
                                    {
                                        // The update writes the freshly built object rather than
                                        // merging it with the stored row.
                                        if (VendorDA.UpdateVendor(db, myTrans, VendorInfo, dataBaseID) > 0)
                                        {
                                            resErr += VendorInfo.VendorID + "（数据已经更新）;<br/>";
                                        }
                                    }
                                    else
                                    {
                                        resErr += VendorInfo.VendorID + "（数据已经存在,导入失败）;<br/>";
                                    }
                                }
                            }
                            else
                            {
                                // Inserted IDs are appended to res with a semicolon after each,
                                // for example "V1;V2;".
                                if (VendorDA.InsertVendor(db, myTrans, VendorInfo, dataBaseID) > 0)
                                {
                                    res += VendorInfo.VendorID + ";";
                                }
                            }
                        }
                        catch
                        {
                            // A failure on one row is recorded and the loop moves on to the next
                            // row instead of aborting the import; commit is still attempted at the
                            // end.
                            if (!string.IsNullOrEmpty(VendorInfo.VendorID))
                            {
                                resErr += VendorInfo.VendorID + "（数据交互时出现异常,导入失败） ;<br/>";
                            }
                            continue;
                        }
                    }
                }

                // The commit covers every row that went through; only an exception outside the
                // per-row handlers reaches the outer catch and rolls back the whole import.
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }
            finally
            {
                connection.Close();
            }
            return resErr;
        }
        #endregion
    }
}
