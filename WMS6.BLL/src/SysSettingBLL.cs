/**********************************************
 * 类名：SysSettingBLL
 * 功能：系统设置信息与表[SYS_SETTING]的操作
 *********************************************/
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;


namespace WMS6.BLL
{
    /// <summary>
    /// 系统设置BLL
    /// </summary>
    public class SysSettingBLL : IBaseInfo
    {
        /// <summary>
        /// 通过客户端DAL工厂创建“系统设置”DAL物件
        /// </summary>
        private static readonly ISysSettingDA sysSettingDA = WMS6.DALFactory.DataAccess.CreateSysSettingDA();

        /// <summary>
        /// Both DA objects are static readonly. They are created once, when the type is first used,
        /// and every SysSettingBLL instance shares them. Per-instance state lives only in
        /// dataBaseID and pubParasInfo.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the physical database IDs that GetDataBaseID returns for the current warehouse.
        /// Reads always use element 0, while UpdateSysSetting, InsertSysSetting and
        /// DeleteSysSetting receive the whole list. It stays null when the warehouse code is empty
        /// or the lookup fails, and every later dataBaseID[0] then throws NullReferenceException.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 语言参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        
        /// <summary>
        /// 构造方法
        /// 获取物理库编号
        /// </summary>
        /// <param name="currentWH">登入的逻辑仓库编号</param>
        public SysSettingBLL(string currentWH)
        {
            // This overload never assigns pubParasInfo. Update, Insert and Delete read
            // pubParasInfo.UserID, so they need an instance built with the PubParasInfo overload.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null result means the warehouse could not be mapped. Alert C001 is raised and
                // dataBaseID remains null.
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                return;
            }
            // Reached only for a null or empty warehouse code. Alert C002 is raised and both
            // fields keep their default null values.
            PublicMethod.GetInstance().ShowAlertMessage("C002");
            return;
        }

        /// <summary>
        /// Does the same lookup as the string overload, but alerts use UserLanguage.
        /// tempPubParasInfo must not be null, because CurrentWH is read before any check.
        /// </summary>
        public SysSettingBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    //获取物理仓库编号失败
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // pubParasInfo is set only when the lookup succeeded. The next line replaces
                    // the fresh instance with the caller's own object, so later changes the caller
                    // makes to it are seen here too.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
                return;
            }
            //物理仓库编号为空
            PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            return;
        }

        /// <summary>
        /// 获取所有系统设置信息列表
        /// </summary>
        /// <returns>系统设置信息数据集</returns>
        public DataSet GetAllInfo()
        {
           // Returns every setting row from the first physical database, without filtering and
           // without pubParasInfo.
           return sysSettingDA.GetAllSysSetting(dataBaseID[0]);
        }
        /// <summary>
        /// 通过查询实体查询系统设置信息列表
        /// </summary>
        /// <param name="obj">系统设置查询实体类</param>
        /// <returns>符合查询条件的系统设置信息数据集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The cast uses as, so an object of any other type becomes null and the first property
            // read throws NullReferenceException.
            SysSettingQueryEntity sysSettingQueryEntity = obj as SysSettingQueryEntity;
            // Each non-empty filter adds one fragment: an SS.-prefixed column followed by the
            // entity's text exactly as supplied. No operator or quoting is added. For example,
            // SysSettingID "X" gives " SS.SYS_SETTING_ID X".
            List<string> queryColumn = new List<string>();
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.SysSettingID))
            {
                queryColumn.Add(" SS.SYS_SETTING_ID " + sysSettingQueryEntity.SysSettingID);
            }
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.Value))
            {
                queryColumn.Add(" SS.VALUE " + sysSettingQueryEntity.Value);
            }
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.Value))
            {
                queryColumn.Add(" SS.VALUE " + sysSettingQueryEntity.Value);
            }
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.ValueDefault))
            {
                queryColumn.Add(" SS.VALUE_DEFAULT " + sysSettingQueryEntity.ValueDefault);
            }
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.ParamType))
            {
                queryColumn.Add(" SS.PARAM_TYPE " + sysSettingQueryEntity.ParamType);
            }
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.IsModifiable))
            {
                queryColumn.Add(" SS.IS_MODIFIABLE " + sysSettingQueryEntity.IsModifiable);
            }
            if (!string.IsNullOrEmpty(sysSettingQueryEntity.Effective))
            {
                queryColumn.Add(" SS.EFFECTIVE " + sysSettingQueryEntity.Effective);
            }
            // The fragment list and the whole query entity are both passed on, together with
            // pubParasInfo, which is null when the string constructor was used.
            DataSet ds = sysSettingDA.GetSysSettingByQueryList(queryColumn, sysSettingQueryEntity, dataBaseID[0],pubParasInfo);
            return ds;

        }
        /// <summary>
        /// 通过主键查询系统设置信息列表
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>符合查询条件的系统设置信息列表</returns>
        public object GetInfoByID(string id)
        {
            // Returns the DA's SysSettingInfo typed as object, so callers cast it back.
            return sysSettingDA.GetSysSettingByID(id, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 修改系统设置信息
        /// </summary>
        /// <param name="obj">修改系统设置信息</param>
        /// <returns>执行结果(SysSettingID)</returns>
        public string Update(object obj)
        {
            string returnValue = string.Empty;
            try
            {
                SysSettingInfo sysSettingInfo = obj as SysSettingInfo;
                // The update timestamp is set here from DateTime.Now, so any value the caller put
                // in UpdatedDate is replaced.
                sysSettingInfo.UpdatedDate = DateTime.Now;
                // The stored row is read before the update so the audit entry can hold both the
                // before and after images. This read and the update run without a shared
                // transaction.
                SysSettingInfo oldSysSettingInfo = sysSettingDA.GetSysSettingByID(sysSettingInfo.SysSettingID, dataBaseID[0], pubParasInfo);
                // The audit row and a non-empty result happen only when the DA reports at least
                // one changed row. Zero rows leave returnValue empty.
                if (sysSettingDA.UpdateSysSetting(sysSettingInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<SysSettingInfo>(oldSysSettingInfo, sysSettingInfo, AuditAction.Update, pubParasInfo.UserID, "SYS_SETTING", dataBaseID[0]);
                    returnValue = sysSettingInfo.SysSettingID;
                }
            }
            catch (Exception ex)
            {
                // Any failure goes to the shared handler, including a failed cast or a null
                // pubParasInfo. If the handler returns, the method returns whatever returnValue
                // held at that point.
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnValue;
        }

        /// <summary>
        /// 新增系统设置信息
        /// </summary>
        /// <param name="obj">系统设置信息</param>
        /// <returns>执行结果(SysSettingID)</returns>
        public string Insert(object obj)
        {
            string returnValue = string.Empty;
            try
            {
                SysSettingInfo sysSettingInfo = obj as SysSettingInfo;
                // Both dates come from DateTime.Now at insert time, and UpdatedBy copies
                // CreatedBy, so a new row starts with matching creation and update stamps.
                sysSettingInfo.CreatedDate = DateTime.Now;
                sysSettingInfo.UpdatedDate = DateTime.Now;
                sysSettingInfo.UpdatedBy = sysSettingInfo.CreatedBy;
                if (sysSettingDA.InsertSysSetting(sysSettingInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The null old image marks this audit entry as an insert. The new image is the
                    // stamped sysSettingInfo.
                    auditDataBLL.InsertAuditData<SysSettingInfo>(null, sysSettingInfo, AuditAction.Insert, pubParasInfo.UserID, "SYS_SETTING", dataBaseID[0]);
                    returnValue = sysSettingInfo.SysSettingID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnValue;
        }

        /// <summary>
        /// 删除系统设置信息
        /// </summary>
        /// <param name="IDS">系统设置编号列表</param>
        /// <returns>执行结果(SysSettingID列表)</returns>
        public string Delete(List<string> IDS)
        {
            string returnValue = string.Empty;
            // Only Delete uses an explicit transaction. The reads, the delete and every audit row
            // share conn and tran, so a failure in any of them rolls back all of them.
            WMS6.DBUtility.DataBase dataBase = new WMS6.DBUtility.DataBase();
            System.Data.Common.DbConnection conn = dataBase.connection;
            // Open and BeginTransaction run before the try. If either fails, the exception reaches
            // the caller without Rollback or Close.
            conn.Open();
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<SysSettingInfo> oldSysSettingInfos = new List<SysSettingInfo>();
                // Old rows are captured before the delete and in IDS order. That keeps
                // oldSysSettingInfos[i] paired with IDS[i] in the audit loop below.
                for (int i = 0; i < IDS.Count; i++)
                {
                    oldSysSettingInfos.Add(sysSettingDA.GetSysSettingByID(dataBase, tran, IDS[i], dataBaseID[0], pubParasInfo));
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Audit rows and the returned ID list are produced only when the DA reports at
                // least one deleted row. In that case one audit row is written for every requested
                // ID.
                if (sysSettingDA.DeleteSysSetting(dataBase, tran, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<SysSettingInfo>(dataBase, tran, oldSysSettingInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "SYS_SETTING", dataBaseID[0]);
                        returnValue += IDS[i] + ",";
                    }
                    // Drops the trailing comma. For example, IDS ["A","B"] builds "A,B," and
                    // returns "A,B".
                    returnValue = returnValue.Substring(0, returnValue.Length - 1);
                }
                // Commit also runs when nothing was deleted, and the result then stays empty.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The rollback also undoes any audit rows already written in this transaction.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // The connection is closed on every path through the try, including after a
                // rollback.
                conn.Close();
            }
            return returnValue;
        }
    }
}
