/*
 * Business logic for email-setting records. The constructor maps a warehouse ID to a database ID
 * list, and every later call passes element 0 of that list to the static data-access object.
 * Insert and Update set timestamps and call the data layer. When the row count is positive they
 * write an audit entry and return the record ID; an exception goes to the shared error handler and
 * leaves the empty string. Delete does its reads, the delete and the audit writes on one
 * connection and transaction. So dataBaseID must be set before any other member is used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// EmailSetting业务逻辑层
    /// </summary>
    public class EmailSettingBLL : IBaseInfo
    {
        /// <summary>
        /// Static, so one data-access object built by the factory is shared by every instance of
        /// this class.
        /// </summary>
        private static readonly IEmailSettingDA emaiilSettingDA = DataAccess.CreateEmaiilSettingDA();   //EmailSetting数据库访问
        /// <summary>
        /// Used only by the constructors, to turn a warehouse ID into the database ID list.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod(); //公共方法数据库访问
        /// <summary>
        /// Every data method indexes element 0. Neither constructor sets it on its alert branches,
        /// where it keeps its default null.
        /// </summary>
        private List<string> dataBaseID;//includes DataBase Name and DataBase Schema//包含数据库名和数据库用户名
        /// <summary>
        /// Supplies UserID to the audit calls and UserLanguage to the alerts.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前仓库ID</param>
        public EmailSettingBLL(string currentWH)
        {
            string warehouseID = currentWH;
            // Made empty here, not taken from a caller, so the audit entries get this new object's
            // UserID and the insert alert gets its UserLanguage.
            pubParasInfo = new PubParasInfo();
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result means the warehouse has no database entry, which raises alert
                // C001.
                dataBaseID = commonMethod.GetDataBaseID(warehouseID); //获取当前仓库ID信息//for Multiple database connection
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");//表示仓库ID不存在或已被删除
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");//"当前用户没有关联仓库信息,请联系管理员!
            }
        }

        /// <summary>
        /// Unlike the string constructor, this one sets pubParasInfo only when the database lookup
        /// succeeds. On either alert branch it keeps its null initializer.
        /// </summary>
        public EmailSettingBLL(PubParasInfo tempPubParasInfo)
        {
            string warehouseID = tempPubParasInfo.CurrentWH;
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(warehouseID); //获取当前仓库ID信息//for Multiple database connection
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);//表示仓库ID不存在或已被删除
                }
                else
                {
                    // The new instance is replaced at once by the caller's object. That object is
                    // held by reference, so later changes the caller makes to it are seen here.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);//"当前用户没有关联仓库信息,请联系管理员!
            }
        }
        #endregion    

        #region 获取全部EmaiilSetting列表
        /// <summary>
        /// 获取全部EmaiilSetting列表
        /// </summary>
        /// <returns>EmaiilSetting列表</returns>
        public DataSet GetAllInfo()
        {
            // Only the first entry of the database ID list reaches the data layer.
            DataSet ds = emaiilSettingDA.GetAllEmaiilSetting(dataBaseID[0]);
            return ds;
        }
        #endregion

        #region 根据过滤条件获取EmaiilSetting列表
        /// <summary>
        /// 根据过滤条件获取EmaiilSetting列表
        /// </summary>
        /// <param name="obj">EmailSetting查询实体类</param>
        /// <returns>EmaiilSetting列表</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // If obj is some other type, the as cast yields null and the first property read
            // throws a NullReferenceException.
            EmailSettingQueryEntity condition = obj as EmailSettingQueryEntity;

            // Each non-empty field adds one fragment: a column name, a space, then the raw value
            // with nothing between them. Any comparison operator therefore has to come in the
            // value itself or be added by the data layer.
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(condition.EmailSettingID))
            {
                queryList.Add(" EMAIL_SETTING_ID " + condition.EmailSettingID);
            }
            if (!string.IsNullOrEmpty(condition.Description))
            {
                queryList.Add(" DESCRIPTION " + condition.Description);
            }
            if (!string.IsNullOrEmpty(condition.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + condition.IsActive);
            }
            // The full condition object goes down with the fragments, so the data layer can read
            // fields beyond the three checked here.
            DataSet ds = emaiilSettingDA.GetEmaiilSettingByQueryList(queryList, condition, dataBaseID[0]);
            return ds;
        }
        #endregion

        #region 根据传入ID获取EmaiilSetting信息
        /// <summary>
        /// 根据传入ID获取EmaiilSetting信息
        /// </summary>
        /// <param name="emaiilSettingID">EmaiilSettingID</param>
        /// <returns>EmaiilSetting实体类</returns>
        public object GetInfoByID(string emaiilSettingID)
        {
            // Whatever the data layer returns for the ID is passed through unchanged.
            EmailSettingInfo emaiilSettingInfo = emaiilSettingDA.GetEmaiilSettingByID(emaiilSettingID, dataBaseID[0]);
            return emaiilSettingInfo;
        }
        #endregion

        #region 新增EmaiilSetting信息
        /// <summary>
        /// 新增EmaiilSetting信息
        /// </summary>
        /// <param name="obj">EmaiilSetting实体类</param>
        /// <returns>操作结果</returns>
        public string Insert(object obj)
        {
            string strEmaiilSetting = string.Empty;
            try
            {
                EmailSettingInfo emaiilSettingInfo = obj as EmailSettingInfo;
                //检查输入信息合法性
                if (emaiilSettingDA.CheckEmaiilSettingIDUnique(emaiilSettingInfo.EmailSettingID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2250_001", pubParasInfo.UserLanguage, new List<String>() { emaiilSettingInfo.EmailSettingID });
                }
                // The created and updated dates come from two separate DateTime.Now calls, and
                // UpdatedBy is copied from CreatedBy. A new record therefore shows its creator as
                // its last editor.
                emaiilSettingInfo.CreatedDate = DateTime.Now;
                emaiilSettingInfo.UpdatedDate = DateTime.Now;
                emaiilSettingInfo.UpdatedBy = emaiilSettingInfo.CreatedBy;
                //添加EmailSetting信息
                if (emaiilSettingDA.InsertEmaiilSetting(emaiilSettingInfo, dataBaseID[0]) > 0)
                {
                    //记录审计日志
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // A null before-image and the new object as after-image record this as an
                    // insert.
                    auditDataBLL.InsertAuditData<EmailSettingInfo>(null, emaiilSettingInfo, AuditAction.Insert, pubParasInfo.UserID, "EMAIL_SETTING", dataBaseID[0]);
                    strEmaiilSetting = emaiilSettingInfo.EmailSettingID;
                }
            }
            catch (Exception ex)
            {
                //异常处理  
                CommonErrorHandler.ErrorHandler(ex, LogType.WMS360EmailProcessing);
            }
            // The empty string covers both a zero row count and a caught exception.
            return strEmaiilSetting;
        }
        #endregion

        #region 修改EmaiilSetting信息
        /// <summary>
        /// 修改EmaiilSetting信息
        /// </summary>
        /// <param name="obj">EmaiilSetting实体类</param>
        /// <returns>操作结果</returns>
        public string Update(object obj)
        {
            string strEmaiilSetting = string.Empty;
            try
            {
                EmailSettingInfo emaiilSettingInfo = obj as EmailSettingInfo;
                // Only UpdatedDate is stamped here; UpdatedBy is left as the caller supplied it.
                emaiilSettingInfo.UpdatedDate = DateTime.Now;
                //根据ID获取修改前的信息
                EmailSettingInfo beforeModifyEmaiilSettingInfo = emaiilSettingDA.GetEmaiilSettingByID(emaiilSettingInfo.EmailSettingID, dataBaseID[0]);
                //修改EmailSetting信息
                if (emaiilSettingDA.UpdateEmaiilSetting(emaiilSettingInfo, dataBaseID[0]) > 0)
                {
                    //记录审计日志
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<EmailSettingInfo>(beforeModifyEmaiilSettingInfo, emaiilSettingInfo, AuditAction.Update, pubParasInfo.UserID, "EMAIL_SETTING", dataBaseID[0]);
                    strEmaiilSetting = emaiilSettingInfo.EmailSettingID;
                }
            }
            catch (Exception ex)
            {
                //异常处理  
                CommonErrorHandler.ErrorHandler(ex, LogType.WMS360EmailProcessing);
            }
            return strEmaiilSetting;
        }
        #endregion

        #region 删除EmaiilSetting信息
        /// <summary>
        /// 删除EmaiilSetting信息
        /// </summary>
        /// <param name="emaiilSettingIDS">EmaiilSettingIDs</param>
        /// <returns>操作结果</returns>
        public string Delete(List<string> emaiilSettingIDS)
        {
            string strEmaiilSettingID = string.Empty;
            // The connection opened here is closed in the finally block. The same db and trans are
            // passed to every data-access and audit call, so the delete and its audit rows commit
            // or roll back together.
            DataBase db = new DataBase();
            DbConnection con = db.connection;
            con.Open();
            DbTransaction trans = con.BeginTransaction();
            try
            {
                List<EmailSettingInfo> beforeModifyEmaiilSettingInfos = new List<EmailSettingInfo>();
                EmailSettingInfo beforeModifyEmaiilSettingInfo = null;
                // Before-images must be read before the delete, since the rows are gone
                // afterwards. Index i keeps this list aligned with emaiilSettingIDS for the audit
                // loop.
                for (int i = 0; i < emaiilSettingIDS.Count; i++)
                {
                    //获取修改前信息
                    beforeModifyEmaiilSettingInfo = emaiilSettingDA.GetEmaiilSettingByID(db, trans, emaiilSettingIDS[i], dataBaseID[0]);
                    beforeModifyEmaiilSettingInfos.Add(beforeModifyEmaiilSettingInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                //删除操作
                if (emaiilSettingDA.DeleteEmaiilSetting(db, trans, emaiilSettingIDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < emaiilSettingIDS.Count; i++)
                    {
                        //记录审计日志
                        auditDataBLL.InsertAuditData<EmailSettingInfo>(db, trans, beforeModifyEmaiilSettingInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "EMAIL_SETTING", dataBaseID[0]);
                        // For IDs A and B this builds "A,B,", and the Substring below trims it to
                        // "A,B".
                        strEmaiilSettingID = strEmaiilSettingID + emaiilSettingIDS[i] + ",";
                    }
                    strEmaiilSettingID = strEmaiilSettingID.Substring(0, strEmaiilSettingID.Length - 1);
                }
                // The transaction is committed even when no rows were deleted, in which case the
                // method returns the empty string.
                trans.Commit();
            }
            catch (Exception ex)
            {
                //回滚事务                
                trans.Rollback();
                //异常处理  
                CommonErrorHandler.ErrorHandler(ex, LogType.WMS360EmailProcessing);
            }
            finally
            {
                // Closing in finally releases the connection after either a commit or a rollback.
                con.Close();
            }
            return strEmaiilSettingID;
        }
        #endregion
    }
}
