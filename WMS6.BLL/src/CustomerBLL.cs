/*
 * Handles customer records. Each instance turns a warehouse into a list of database IDs in its
 * constructor, then sends reads, inserts, updates, deletes and bulk imports through the shared
 * customer data-access object. Reads pass only the first database ID. Writes pass the whole list,
 * plus a DataBase connection and a transaction opened inside the method. Each write method runs
 * all its steps, audit rows included, in that one transaction: it commits at the end, rolls back
 * on any exception and closes the connection in finally. The web-service methods write EDI log
 * entries once the transaction has ended, and the Excel import gathers one result message per row.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;


using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.Common;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>

    /// 客户表 逻辑层
    /// </summary>
    public class CustomerBLL : IBaseInfo
    {
        /// <summary>
        /// 数据库连接集合
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// 自定义参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// DAL 初始化
        /// </summary>
        static readonly ICustomerDA CustomerDA = DataAccess.CreateCustomerDA();

        /// <summary>
        ///  通用方法 初始化
        /// </summary>
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        ///  交易日志 初始化
        /// </summary>
        static readonly IEdiLogDA edilogDA = DataAccess.CreateEdiLogDA();

        /// <summary>
        /// 无参构造
        /// </summary>
        public CustomerBLL()
        {
        }

        /// <summary>
        /// 带参构造
        /// </summary>
        /// <param name="currentWH"></param>
        public CustomerBLL(string currentWH)
        {
            // The parameterless constructor leaves dataBaseID and pubParasInfo null, and every
            // data method indexes dataBaseID[0], so callers need one of these constructors. This
            // one also never sets pubParasInfo, so it stays null for all later calls.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // The lookup returns the list of database IDs for the warehouse. Element 0 is used
                // as the single ID for reads, and the whole list is passed to inserts, updates,
                // deletes and audit writes.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                // A null list means the warehouse could not be resolved. The alert is raised here,
                // and dataBaseID stays null.
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                // An empty or null warehouse code skips the lookup entirely and only raises alert
                // C002.
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 带参构造
        /// </summary>
        /// <param name="tempPubParasInfo">自定义参数</param>
        public CustomerBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is dereferenced before any check, so a null argument throws here
            // rather than raising one of the alerts.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // The lookup is the same as in the string constructor, but here the alert messages
                // are shown in the caller's UserLanguage.
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // pubParasInfo is set only when the lookup succeeds, so on either failure path
                    // it stays null. Methods that read UserID or UserLanguage from it would then
                    // fail.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
               // An empty warehouse code leaves both fields null and reports C002 in the user's
               // language.
               PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 查询所有客户
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllInfo()
        {
            // Reads all customers from the first database of the warehouse. pubParasInfo is passed
            // through as is, and it may be null when the string constructor was used.
            return CustomerDA.GetAllCustomer(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 通过查询实体查询
        /// </summary>
        /// <param name="obj">QueryEntity</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The cast uses as, so any argument that is not a CustomerQueryEntity becomes null,
            // and the first property access below throws NullReferenceException.
            CustomerQueryEntity tempCustomerQueryEntity = obj as CustomerQueryEntity;
            // Collects one condition fragment per non-empty filter field. Empty fields add
            // nothing, so an entity with no filters yields an empty list.
            List<string> tempEntityList = new List<string>();

            #region 拼装查询条件

            //客户代码
            if (!string.IsNullOrEmpty(tempCustomerQueryEntity.CustomerID))
            {
                // Each fragment is the column name followed directly by the raw value text; no
                // operator is added here. For example, CustomerID "= 'C01'" gives " C.CUSTOMER_ID
                // = 'C01'".
                tempEntityList.Add(" C.CUSTOMER_ID " + tempCustomerQueryEntity.CustomerID);
            }

            //Description
            if (!string.IsNullOrEmpty(tempCustomerQueryEntity.Description))
            {
                tempEntityList.Add(" C.DESCRIPTION " + tempCustomerQueryEntity.Description);
            }

            //Company
            if (!string.IsNullOrEmpty(tempCustomerQueryEntity.Company))
            {
                tempEntityList.Add(" C.COMPANY " + tempCustomerQueryEntity.Company);
            }

            //城市
            if (!string.IsNullOrEmpty(tempCustomerQueryEntity.City))
            {
                tempEntityList.Add(" C.CITY " + tempCustomerQueryEntity.City);
            }

            //是否有效
            if (!string.IsNullOrEmpty(tempCustomerQueryEntity.IsActive))
            {
                // IsActive is added the same way as the text fields, so the operator and quoting
                // also have to come from the value itself.
                tempEntityList.Add(" C.IS_ACTIVE " + tempCustomerQueryEntity.IsActive);
            }

            #endregion 拼装查询条件

            // The condition list and the entity both go to the data layer. The entity is passed as
            // well, so it can read anything in it that the conditions do not carry.
            DataSet tempDataSet = CustomerDA.GetCustomerByQueryList(tempEntityList, tempCustomerQueryEntity, dataBaseID[0], pubParasInfo);
            return tempDataSet;
        }

        /// <summary>
        /// 通过ID查询
        /// </summary>
        /// <param name="CustomerID">客户代码</param>
        /// <returns>客户 DataEntity</returns>
        public object GetInfoByID(string CustomerID)
        {
            // A read outside any transaction, against the first database ID; the result is
            // whatever the data layer returns for that code.
            return CustomerDA.GetCustomerByID(CustomerID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="tmpCustomerInfo">客户 DataEntity</param>
        /// <returns>成功插入的客户代码</returns>
        public string Insert(object obj)
        {
            // Stays empty unless the insert reports at least one affected row, so callers can
            // treat an empty return as "not inserted".
            string InsertCustomerID = string.Empty;

            // Opens a connection and transaction owned by this method. The uniqueness check, the
            // insert and the audit row all share them, so they are committed or rolled back
            // together.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                // A non-CustomerInfo argument becomes null and throws on the next line. The catch
                // below then rolls back and hands the exception to the error handler.
                CustomerInfo tempCustomerInfo = obj as CustomerInfo;

                // 查询相同客户代码是否存在
                if (CustomerDA.CheckCustomerIDUnique(db, trans, tempCustomerInfo.CustomerID, dataBaseID[0]))
                {
                    // A true result from CheckCustomerIDUnique is treated as the code already
                    // existing, and alert F2120_001 names that customer code.
                    PublicMethod.GetInstance().ShowAlertMessage("F2120_001",pubParasInfo.UserLanguage,  new List<string>() { tempCustomerInfo.CustomerID });
                }

                //最后更新人
                tempCustomerInfo.UpdatedBy = tempCustomerInfo.CreatedBy;
                //创建日期
                tempCustomerInfo.CreatedDate = System.DateTime.Now;
                //最后更新日期
                tempCustomerInfo.UpdatedDate = System.DateTime.Now;

                // 执行插入数据操作
                if (CustomerDA.InsertCustomer(db, trans, tempCustomerInfo, dataBaseID) > 0)
                {
                    //AuditData
                    AuditDataBLL tempAuditDataBLL = new AuditDataBLL();
                    // The audit row is written with no old value and the new entity as the new
                    // value, inside the same transaction, so a failure here also rolls back the
                    // customer insert.
                    tempAuditDataBLL.InsertAuditData<CustomerInfo>(db, trans, null, tempCustomerInfo, AuditAction.Insert, pubParasInfo.UserID, "CUSTOMER", dataBaseID);
                    InsertCustomerID = tempCustomerInfo.CustomerID;
                }
                // The commit also runs when InsertCustomer affected no rows. In that case nothing
                // is audited, and the method returns an empty string.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback discards both the customer row and the audit row. The exception
                // goes to the common handler, and the method still reaches its return with an
                // empty code.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // The connection is closed on both the success path and the failure path.
                conn.Close();
            }

            //返回成功插入的客户代码
            return InsertCustomerID;
        }

        /// <summary>
        /// 插入客户
        /// </summary>
        /// <param name="tmpCustomerInfo"></param>
        /// <returns></returns>
        public string InsertCustomerByWebService(List<CustomerInfo> customerInfo)
        {

           // Returns "OK" when every customer in the list is inserted. Otherwise it returns the
           // message of the first exception, and then nothing from the batch is kept.
           string result = string.Empty;

           DataBase db = new DataBase();
           DbConnection conn = db.connection;

           conn.Open();
           // A single transaction covers the whole list, so any failing item undoes the items
           // before it.
           DbTransaction trans = conn.BeginTransaction();

           // Tracks the customer being processed, so the catch block can name the item that caused
           // the failure.
           CustomerInfo tempCustomerInfoname=null;
           List<EdiLogInfo> ediLogInfos = new List<EdiLogInfo>();

           try
           {
               EdiLogInfo ediLogInfo;
               // Processes items in list order. An empty list commits an empty transaction, writes
               // no log entries and returns "OK".
               foreach (CustomerInfo tempCustomerInfo in customerInfo)
               {
                   tempCustomerInfoname = tempCustomerInfo;
                   // 查询相同客户代码是否存在
                   if (CustomerDA.CheckCustomerIDUnique(db, trans, tempCustomerInfo.CustomerID, dataBaseID[0]))
                   {
                       PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string>() { tempCustomerInfo.CustomerID });
                   }

                   // 执行插入数据操作
                   CustomerDA.InsertCustomer(db, trans, tempCustomerInfo, dataBaseID);

                   // Builds one success log entry per customer. These entries are only buffered
                   // here and are written in finally.
                   ediLogInfo = new EdiLogInfo();
                   ediLogInfo.WhID = "";
                   ediLogInfo.LogDate = System.DateTime.Now;
                   ediLogInfo.IsSuccess = "成功";
                   ediLogInfo.LogDescr = "客户" + tempCustomerInfo.CustomerID + "插入成功";
                   // The log user is a fixed web-service identity rather than the caller's UserID.
                   ediLogInfo.UserID = "PRILALIOWebService";
                   ediLogInfo.Udf1 = "新增";
                   ediLogInfo.Udf2 = "客户代码:" + tempCustomerInfo.CustomerID;
                   ediLogInfo.Udf3 = "客户资料";
                   ediLogInfo.Udf4 = "客户类型:" + tempCustomerInfo.Company;
                   ediLogInfos.Add(ediLogInfo);
               }
               // Commit happens only after every item has been inserted, so success entries are
               // never logged for a batch that was not committed.
               trans.Commit();
               result = "OK";
           }
           catch (Exception ex)
           {
               // After the rollback, the buffered success entries are replaced by one failure
               // entry. Those entries no longer describe stored data.
               trans.Rollback();

               //edilog
               ediLogInfos = new List<EdiLogInfo>();
               // The failure entry names the customer in progress when the exception was thrown
               // and carries the exception message.
               EdiLogInfo ediLogInfo = new EdiLogInfo();
               ediLogInfo.WhID = "";
               ediLogInfo.LogDate = System.DateTime.Now;
               ediLogInfo.IsSuccess = "异常";
               ediLogInfo.LogDescr = "客户" + tempCustomerInfoname.CustomerID + "插入失败:" + ex.Message;
               ediLogInfo.UserID = "PRILALIOWebService";
               ediLogInfo.Udf1 = "新增";
               ediLogInfo.Udf2 = "客户代码:" + tempCustomerInfoname.CustomerID;
               ediLogInfo.Udf3 = "客户资料";
               ediLogInfo.Udf4 = "客户类型:" + tempCustomerInfoname.Company;
               ediLogInfos.Add(ediLogInfo);
               result = ex.Message;

           }
           finally
           {
               // Log entries are written after the commit or rollback and without the transaction
               // object, so they are written whether the batch was kept or discarded.
               edilogDA.InsertEdiLogs(ediLogInfos);
               conn.Close();
           }

           return result;
        }

        /// <summary>
        /// 更新客户
        /// </summary>
        /// <param name="tmpCustomerInfo"></param>
        /// <returns></returns>
        public string UpdateCustomerByWebService(List<CustomerInfo> customerInfo)
        {
            // Returns "OK" after updating every listed customer in one transaction. Otherwise it
            // returns the first exception's message, and every change in the batch is rolled back.
            string result = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;

            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            // Holds the stored record fetched for the current item. Incoming values are merged
            // into it, and it is what gets saved and logged.
            CustomerInfo tempCustomerInfoname=null;

            List<EdiLogInfo> ediLogInfos = new List<EdiLogInfo>();
            // These two strings record the current customer code and the last supplied Company.
            // The failure log uses them when no stored record is available to name.
            string Udf2LogInfoCustomerID=string.Empty;
            string Udf4LogInfoCompany=string.Empty;

            try
            {
                EdiLogInfo ediLogInfo;
                foreach (CustomerInfo tempCustomerInfo in customerInfo)
                {
                    Udf2LogInfoCustomerID = tempCustomerInfo.CustomerID;
                 
                    // The stored record is loaded inside the transaction, so the merged update
                    // starts from the current row rather than from the sparse incoming object.
                    tempCustomerInfoname = CustomerDA.GetCustomerWebServiceByID(db, trans, tempCustomerInfo.CustomerID, dataBaseID[0], pubParasInfo);
                        // A missing customer throws, which rolls back the whole batch. Its code is
                        // still logged through Udf2LogInfoCustomerID, because tempCustomerInfoname
                        // is now null.
                        if (tempCustomerInfoname == null)
                        {
                            throw new Exception("未找到匹配数据源");
                        }
                        // 客户名称
                        if (!string.IsNullOrEmpty(tempCustomerInfo.Company))
                        {
                            // Only non-empty incoming fields overwrite stored values. For example,
                            // an item with just Company "Acme" changes Company and keeps the
                            // stored IsActive, Address and Udf1–Udf5.
                            tempCustomerInfoname.Company = tempCustomerInfo.Company;
                            Udf4LogInfoCompany = tempCustomerInfo.Company;
                        }


                        // 是否有效
                        if (!string.IsNullOrEmpty(tempCustomerInfo.IsActive))
                        {
                            tempCustomerInfoname.IsActive = tempCustomerInfo.IsActive;
                        }

                        if (!string.IsNullOrEmpty(tempCustomerInfo.Address))
                        {
                            tempCustomerInfoname.Address = tempCustomerInfo.Address;
                        }

                        if (!string.IsNullOrEmpty(tempCustomerInfo.Udf1))
                        {
                            tempCustomerInfoname.Udf1 = tempCustomerInfo.Udf1;
                        }

                        if (!string.IsNullOrEmpty(tempCustomerInfo.Udf2))
                        {
                            tempCustomerInfoname.Udf2 = tempCustomerInfo.Udf2;
                        }
                        if (!string.IsNullOrEmpty(tempCustomerInfo.Udf3))
                        {
                            tempCustomerInfoname.Udf3 = tempCustomerInfo.Udf3;
                        }

                        if (!string.IsNullOrEmpty(tempCustomerInfo.Udf4))
                        {
                            tempCustomerInfoname.Udf4 = tempCustomerInfo.Udf4;
                        }

                        if (!string.IsNullOrEmpty(tempCustomerInfo.Udf5))
                        {
                            tempCustomerInfoname.Udf5 = tempCustomerInfo.Udf5;
                        }
                     // The affected-row count is not checked here. An update that touches no rows
                     // is still logged as successful.
                     CustomerDA.UpdateCustomer(db, trans, tempCustomerInfoname, dataBaseID);
                     ediLogInfo = new EdiLogInfo();
                     ediLogInfo.WhID = "";
                     ediLogInfo.LogDate = System.DateTime.Now;
                     ediLogInfo.IsSuccess = "成功";
                     ediLogInfo.LogDescr = "客户" + tempCustomerInfoname.CustomerID + "更新成功";
                     ediLogInfo.UserID = "PRILALIOWebService";
                     ediLogInfo.Udf1 = "更新";
                     ediLogInfo.Udf2 = "客户代码:" + tempCustomerInfoname.CustomerID;
                     ediLogInfo.Udf3 = "客户资料"; 
                     ediLogInfo.Udf4 = "客户类型:" + tempCustomerInfoname.Company;
                     ediLogInfos.Add(ediLogInfo);
                }
                // The commit runs only after every item has been merged and saved, and result
                // becomes "OK" after it.
                trans.Commit();
                result = "OK";
            }
            catch (Exception ex)
            {
                // The rollback undoes every update in the batch, and the success entries gathered
                // so far are dropped in favour of one failure entry.
                trans.Rollback();
                //edilog
                ediLogInfos = new List<EdiLogInfo>();
                EdiLogInfo ediLogInfo = new EdiLogInfo();
                ediLogInfo.WhID = "";
                ediLogInfo.LogDate = System.DateTime.Now;
                ediLogInfo.IsSuccess = "异常";
                ediLogInfo.UserID = "PRILALIOWebService";
                ediLogInfo.Udf1 = "更新";
                // When the stored record was found, the failure entry names it. Otherwise it falls
                // back to the code and company captured from the input.
                if (tempCustomerInfoname != null)
                {
                    ediLogInfo.LogDescr = "客户" + tempCustomerInfoname.CustomerID + "更新失败:" + ex.Message;
                    ediLogInfo.Udf2 = "客户代码:" + tempCustomerInfoname.CustomerID;
                    ediLogInfo.Udf4 = "客户类型:" + tempCustomerInfoname.Company;
                    ediLogInfo.Udf3 = "客户资料";
                }
                else
                {
                    // The fallback path covers a lookup that returned null or threw before any
                    // record was loaded.
                    ediLogInfo.LogDescr = "客户" + Udf2LogInfoCustomerID + "更新失败:" + ex.Message;
                    ediLogInfo.Udf2 = "客户代码:" + Udf2LogInfoCustomerID;
                    ediLogInfo.Udf4 = "客户类型:" + Udf4LogInfoCompany;
                    ediLogInfo.Udf3 = "客户资料";
                }
                ediLogInfos.Add(ediLogInfo);
                result = ex.Message;
            }
            finally
            {
                // As with inserts, the log is written after the transaction has ended, so the
                // failure entry is stored even though the updates were rolled back.
                edilogDA.InsertEdiLogs(ediLogInfos);
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="obj">客户 DataEntity</param>
        /// <returns>成功更新的客户代码</returns>
        public string Update(object obj)
        {
            // Stays empty unless UpdateCustomer reports at least one affected row, so an empty
            // return means nothing was updated or an error occurred.
            string updateCustomerID = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                // 更新后数据
                CustomerInfo tempCustomerInfo = obj as CustomerInfo;

                // Only UpdatedDate is stamped here. UpdatedBy and the other fields are taken as
                // supplied by the caller.
                tempCustomerInfo.UpdatedDate = System.DateTime.Now;

                // 更新前数据
                CustomerInfo oldCustomerInfo = CustomerDA.GetCustomerByID(db, trans, tempCustomerInfo.CustomerID, dataBaseID[0], pubParasInfo);

                // 执行更新数据操作
                if (CustomerDA.UpdateCustomer(db, trans, tempCustomerInfo, dataBaseID) > 0)
                {
                    //AuditData
                    AuditDataBLL tempAuditDataBLL = new AuditDataBLL();
                    // The audit row gets the pre-update record, read in the same transaction, as
                    // the old value and the incoming entity as the new value, so it records the
                    // change that was committed.
                    tempAuditDataBLL.InsertAuditData<CustomerInfo>(db, trans, oldCustomerInfo, tempCustomerInfo, AuditAction.Update, pubParasInfo.UserID, "CUSTOMER", dataBaseID);
                    updateCustomerID = tempCustomerInfo.CustomerID;
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes both the update and its audit row. The exception goes to the
                // common handler, and an empty code is returned.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally { conn.Close(); }

            //返回成功更新的客户代码
            return updateCustomerID;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="tmpCustomerInfo">客户 DataEntity</param>
        /// <returns>成功删除的客户代码</returns>
        public string Delete(List<string> CustomerIDS)
        {
            // On success, holds the deleted codes as a comma-separated list, in the order they
            // were supplied.
            string deleteCustomerIDS = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                // 删除前数据
                List<CustomerInfo> oldCustomerInfo = new List<CustomerInfo>();
                CustomerInfo tempCustomerInfo = null;
                // The old records are read before deletion, one per code and in input order, so
                // oldCustomerInfo[i] lines up with CustomerIDS[i] in the audit loop.
                foreach (string cId in CustomerIDS)
                {
                    // An unknown code adds whatever the lookup returns for it, so the list keeps
                    // the same length as CustomerIDS.
                    tempCustomerInfo = CustomerDA.GetCustomerByID(db, trans, cId, dataBaseID[0], pubParasInfo);
                    oldCustomerInfo.Add(tempCustomerInfo);
                }

                //AuditData
                AuditDataBLL tempAuditDataBLL = new AuditDataBLL();
                
                // 执行删除数据操作
                if (CustomerDA.DeleteCustomer(db, trans, CustomerIDS, dataBaseID) > 0)
                {
                    // All codes are audited as soon as the delete reports any affected row, even
                    // if fewer rows were removed than codes were given.
                    for (int i = 0; i < CustomerIDS.Count; i++)
                    {
                        // A delete audit carries the old record and a null new value, and it is
                        // written in the same transaction as the delete.
                        tempAuditDataBLL.InsertAuditData<CustomerInfo>(db, trans, oldCustomerInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "CUSTOMER", dataBaseID);
                        deleteCustomerIDS += CustomerIDS[i] + ",";
                    }
                    // Drops the trailing comma: codes A and B build "A,B," and the result is
                    // "A,B".
                    deleteCustomerIDS = deleteCustomerIDS.Substring(0, deleteCustomerIDS.Length - 1);
                }
                // The commit runs even when the delete affected no rows. Nothing is audited in
                // that case, and the return stays empty.
                trans.Commit();
           }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            //返回成功删除的客户代码
            return deleteCustomerIDS;
        }

        /// <summary>
        /// 通过Excel导入客户资料
        /// </summary>
        /// <param name="ImportByData">导入数据</param>
        /// <param name="IsUpdate">是否更新标志</param>
        /// <returns>导入失败的订单代码集合</returns>
        public string CustomerImportByData(string[][] ImportByData, string IsUpdate)
        {
            // result collects one message per notable row, each ending in "<br/>", and it is the
            // only value returned.
            string result = string.Empty;
            string msg = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                //批量处理（第一行为标题行，按照第一行的key写入到字段，第二行开始为数据行）

                for (int j = 1; j < ImportByData.Length; j++)
                {

                    // 客户基本信息
                    CustomerInfo tempCustomerInfo = new CustomerInfo();

                    // Each cell in a data row is matched to the header cell in the same column of
                    // row 0. Headers not listed in the switch are ignored, so column order does
                    // not matter.
                    for (int i = 0; i < ImportByData[j].Length; i++)
                    {
                        try
                        {
                            // Example: header row ["客户代码","客户名称"] with data row ["C01","Acme"]
                            // sets CustomerID to C01 and Company to Acme. If a data row has more
                            // cells than the header row, indexing row 0 throws into the catch
                            // below.
                            switch (ImportByData[0][i])
                            {
                                case "客户代码":
                                    // An empty customer-code cell leaves CustomerID unset. The row
                                    // is then skipped after parsing, because only rows with a code
                                    // are saved.
                                    if (!string.IsNullOrEmpty(ImportByData[j][i]))
                                    {
                                        tempCustomerInfo.CustomerID = ImportByData[j][i];
                                    }
                                    break;
                                case "客户名称":
                                    tempCustomerInfo.Company = ImportByData[j][i];
                                    break;
                                case "描述":
                                    tempCustomerInfo.Description = ImportByData[j][i];
                                    break;
                                case "增值税号":
                                    tempCustomerInfo.Vat = ImportByData[j][i];
                                    break;
                                case "城市":
                                    tempCustomerInfo.City = ImportByData[j][i];
                                    break;
                                case "省份":
                                    tempCustomerInfo.State = ImportByData[j][i];
                                    break;
                                case "邮编":
                                    tempCustomerInfo.Zip = ImportByData[j][i];
                                    break;
                                case "国家":
                                    tempCustomerInfo.Country = ImportByData[j][i];
                                    break;
                                case "ISO国家码":
                                    tempCustomerInfo.CountryCode = ImportByData[j][i];
                                    break;
                                case "地址行":
                                    tempCustomerInfo.Address = ImportByData[j][i];
                                    break;
                                case "联系人1":
                                    tempCustomerInfo.Contact1 = ImportByData[j][i];
                                    break;
                                case "电话1":
                                    tempCustomerInfo.Phone1 = ImportByData[j][i];
                                    break;
                                case "传真1":
                                    tempCustomerInfo.Fax1 = ImportByData[j][i];
                                    break;
                                case "联系人1电子邮件":
                                    tempCustomerInfo.Email1 = ImportByData[j][i];
                                    break;
                                case "联系人2":
                                    tempCustomerInfo.Contact2 = ImportByData[j][i];
                                    break;
                                case "电话2":
                                    tempCustomerInfo.Phone2 = ImportByData[j][i];
                                    break;
                                case "传真2":
                                    tempCustomerInfo.Fax2 = ImportByData[j][i];
                                    break;
                                case "联系人2电子邮件":
                                    tempCustomerInfo.Email2 = ImportByData[j][i];
                                    break;
                                case "B城市":
                                    tempCustomerInfo.BCity = ImportByData[j][i];
                                    break;
                                case "B省份":
                                    tempCustomerInfo.BState = ImportByData[j][i];
                                    break;
                                case "B邮编":
                                    tempCustomerInfo.BZip = ImportByData[j][i];
                                    break;
                                case "B国家":
                                    tempCustomerInfo.BCountry = ImportByData[j][i];
                                    break;
                                case "BISO国家码":
                                    tempCustomerInfo.BCountryCode = ImportByData[j][i];
                                    break;
                                case "B账单地址":
                                    tempCustomerInfo.BAddress = ImportByData[j][i];
                                    break;
                                case "B账单联系人1":
                                    tempCustomerInfo.BContact1 = ImportByData[j][i];
                                    break;
                                case "B电话1":
                                    tempCustomerInfo.BPhone1 = ImportByData[j][i];
                                    break;
                                case "B传真1":
                                    tempCustomerInfo.BFax1 = ImportByData[j][i];
                                    break;
                                case "B电子邮件1":
                                    tempCustomerInfo.BEmail1 = ImportByData[j][i];
                                    break;
                                case "B账单联系人2":
                                    tempCustomerInfo.BContact2 = ImportByData[j][i];
                                    break;
                                case "B电话2":
                                    tempCustomerInfo.BPhone2 = ImportByData[j][i];
                                    break;
                                case "B传真2":
                                    tempCustomerInfo.BFax2 = ImportByData[j][i];
                                    break;
                                case "B电子邮件2":
                                    tempCustomerInfo.BEmail2 = ImportByData[j][i];
                                    break;
                                case "自定义字段1":
                                    tempCustomerInfo.Udf1 = ImportByData[j][i];
                                    break;
                                case "自定义字段2":
                                    tempCustomerInfo.Udf2 = ImportByData[j][i];
                                    break;
                                case "自定义字段3":
                                    tempCustomerInfo.Udf3 = ImportByData[j][i];
                                    break;
                                case "自定义字段4":
                                    tempCustomerInfo.Udf4 = ImportByData[j][i];
                                    break;
                                case "自定义字段5":
                                    tempCustomerInfo.Udf5 = ImportByData[j][i];
                                    break;
                                case "自定义字段6":
                                    tempCustomerInfo.Udf6 = ImportByData[j][i];
                                    break;
                                case "自定义字段7":
                                    tempCustomerInfo.Udf7 = ImportByData[j][i];
                                    break;
                                case "自定义字段8":
                                    tempCustomerInfo.Udf8 = ImportByData[j][i];
                                    break;
                                case "自定义字段9":
                                    tempCustomerInfo.Udf9 = ImportByData[j][i];
                                    break;
                                case "自定义字段10":
                                    tempCustomerInfo.Udf10 = ImportByData[j][i];
                                    break;
                                case "备注":
                                    tempCustomerInfo.Remark = ImportByData[j][i];
                                    break;
                                case "创建人":
                                    tempCustomerInfo.CreatedBy = ImportByData[j][i];
                                    break;
                            }
                        }
                        catch
                        {
                            // A parsing error is reported with message C003 only if the code was
                            // already read from an earlier column. Later cells of the same row are
                            // still processed.
                            if (!string.IsNullOrEmpty(tempCustomerInfo.CustomerID))
                            {
                                result += tempCustomerInfo.CustomerID + PublicMethod.GetInstance().GetGlobalMsgResource("C003",pubParasInfo.UserLanguage) + "<br/>";
                            }
                        }
                    }

                  // 默认是否有效 为 Y
                    tempCustomerInfo.IsActive = "Y";

                    //最后更新人
                    tempCustomerInfo.UpdatedBy = tempCustomerInfo.CreatedBy;
                    
                    // 当客户代码不为空的时候 更新/新增 数据
                    if (!string.IsNullOrEmpty(tempCustomerInfo.CustomerID))
                    {
                        // Each row has its own try, so one failing row is reported and the loop
                        // goes on, while all rows stay in the shared transaction.
                        try
                        {
                            // 判断数据是否存在
                            if (CustomerDA.CheckCustomerIDUnique(db, trans, tempCustomerInfo.CustomerID, dataBaseID[0]))
                            {
                                // 判断jxc用户是否存在
                                if (!CustomerDA.CheckAuthorizationCustomerIDUserID(db, trans, tempCustomerInfo.CustomerID, dataBaseID[0], pubParasInfo))
                                {
                                    // An existing customer that fails the authorization check gets
                                    // message C008, and continue skips the update for that row.
                                    result += tempCustomerInfo.CustomerID + PublicMethod.GetInstance().GetGlobalMsgResource("C008", pubParasInfo.UserLanguage) + "<br/>";
                                    continue;
                                }
                                    // 如果是更新，执行更新操作
                                    if (IsUpdate == "Y")
                                    {
                                        if (CustomerDA.UpdateCustomer(db, trans, tempCustomerInfo, dataBaseID) > 0)
                                        {
                                            result += tempCustomerInfo.CustomerID + PublicMethod.GetInstance().GetGlobalMsgResource("C004", pubParasInfo.UserLanguage) + "<br/>";
                                        }
                                    }
                                    else
                                    {
                                        // An existing customer is updated only when IsUpdate is
                                        // exactly "Y". Any other value leaves the row untouched
                                        // and reports C005.
                                        result += tempCustomerInfo.CustomerID + PublicMethod.GetInstance().GetGlobalMsgResource("C005", pubParasInfo.UserLanguage) + "<br/>";
                                    }
                            }
                            else
                            {
                                // A new code is inserted with IsActive forced to "Y" and UpdatedBy
                                // copied from the 创建人 column. Successful inserts add no entry to
                                // result.
                                if (CustomerDA.InsertCustomer(db, trans, tempCustomerInfo, dataBaseID) > 0)
                                {
                                    msg += tempCustomerInfo.CustomerID + ";";
                                }
                            }

                        }
                        catch
                        {
                            // A database error on a row is reported as C006 with its code. The
                            // row's earlier work is not undone on its own, because only the outer
                            // catch rolls back.
                            if (!string.IsNullOrEmpty(tempCustomerInfo.CustomerID))
                            {
                                result += tempCustomerInfo.CustomerID + PublicMethod.GetInstance().GetGlobalMsgResource("C006", pubParasInfo.UserLanguage) + "<br/>";
                            }
                        }
                    }
                }

                // One commit keeps all rows saved in the loop. Rows whose errors were caught
                // inside the loop do not stop it.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Only an exception that escapes the per-row handlers reaches this catch, and the
                // rollback then undoes every row in the import.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }

            //返回导入失败的客户代码集合，将返回的字符串取出成数组\r\n，并进行进行显示处理
            return result;
        }
       
    }
}
