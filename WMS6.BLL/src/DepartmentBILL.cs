/*
 * Handles department records for one warehouse. A constructor resolves the warehouse code into a
 * list of database IDs through the common-method data access object, and every later call depends
 * on that list. Reads and audit entries use its first entry; insert, update and delete writes get
 * the whole list. Each successful insert, update or delete also writes an audit row with the
 * before and after images of the record. Delete is the only operation that runs inside a
 * transaction it opens itself.
 */
using System;
using System.Collections.Generic;
using System.Data;

using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// DepartmentBILL Business logic class.
    /// </summary>
    /// <remarks>
    /// Description:
    ///       该类用于DepartmentBILL的数据库相关业务逻辑处理
    ///       继承自IBaseInfo接口
    /// </remarks>
  public class DepartmentBILL : IBaseInfo
    {
      /// <summary>
      /// Filled by GetDataBaseID in a constructor. Index 0 is the database used for queries and
      /// audits, so it must hold at least one entry before any other method is called.
      /// </summary>
      List<string> dataBaseID;
      /// <summary>
      /// Session parameters passed to every data-access call. They supply UserID for audit rows and
      /// UserLanguage for alert messages.
      /// </summary>
      PubParasInfo pubParasInfo = null;
      //实体化数据访问接口类
      static readonly IDepartmentDA departmentDA = DataAccess.CreateDepartmentDA();
      static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// With an empty warehouse code, alert C002 is raised and neither field is assigned here.
        /// </summary>
        public DepartmentBILL(string currentWH) 
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                // Assigned even after the C001 branch, and it is a fresh instance rather than
                // caller-supplied parameters.
                pubParasInfo = new PubParasInfo();
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }
        //初始化业务类
        public DepartmentBILL(PubParasInfo tempPubParasInfo) 
        {
            // Dereferences tempPubParasInfo directly, so the argument must not be null.
            if (!(string.IsNullOrEmpty(tempPubParasInfo.CurrentWH)))
            {
               dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                   PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Keeps the caller's object itself, so later changes the caller makes to it
                    // are seen by this business object.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }

        }

        /// <summary>
        /// Query all BaseInfo data.
        /// </summary>
        /// <returns>DataSet containing all BaseInfo.</returns>
      public DataSet GetAllInfo()
        {
            return departmentDA.GetAllDepartment(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// Query data by queryEntity. 
        /// </summary>
        /// <param name="obj">QueryEntity.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a DepartmentQuerEntity; any other type makes the as-cast yield null and
            // the next line throw.
            DepartmentQuerEntity queryEntity = obj as DepartmentQuerEntity;
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                // Each value is appended straight after the column name, so it must already carry
                // its own comparison. For example, "= 'Y'" becomes " D.IS_ACTIVE = 'Y'". Empty or
                // null fields add no condition.
                queryList.Add(" D.IS_ACTIVE " + queryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(queryEntity.DepartmentID))
            {
                queryList.Add(" D.DEPARTMENT_ID " + queryEntity.DepartmentID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                queryList.Add(" D.DESCR " + queryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(queryEntity.DPFax))
            {
                queryList.Add(" D.DP_FAX " + queryEntity.DPFax);
            }
            if (!string.IsNullOrEmpty(queryEntity.DPPhone))
            {
                queryList.Add(" D.DP_PHONE " + queryEntity.DPPhone);
            }
            if (!string.IsNullOrEmpty(queryEntity.DPAddress))
            {
                queryList.Add(" D.DP_ADDRESS " + queryEntity.DPAddress);
            }
            if (!string.IsNullOrEmpty(queryEntity.DPContact))
            {
                queryList.Add(" D.DP_CONTACT " + queryEntity.DPContact);
            }
            if (!string.IsNullOrEmpty(queryEntity.DPContactPhone))
            {
                queryList.Add(" D.DP_CONTACT_PHONE " + queryEntity.DPContactPhone);
            }
            if (!string.IsNullOrEmpty(queryEntity.DPContactPhone))
            {
                queryList.Add(" D.DP_CONTACT_PHONE " + queryEntity.DPContactPhone);
            }
            if (!string.IsNullOrEmpty(queryEntity.ParentDpID))
            {
                queryList.Add(" D.PARENT_DP_ID " + queryEntity.ParentDpID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Remark))
            {
                queryList.Add(" D.REMARK " + queryEntity.Remark);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedBy))
            {
                queryList.Add(" D.CREATED_BY " + queryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedDate))
            {
                // Here the value is a whole condition template. Each @CreatedDate@ placeholder in
                // it is replaced by the column name, so "@CreatedDate@ >= x" becomes "
                // D.CREATED_DATE  >= x".
                queryList.Add(queryEntity.CreatedDate.Replace("@CreatedDate@", " D.CREATED_DATE "));
            }

            // The data access layer receives both the condition list and the entity itself.
            DataSet ds = departmentDA.GetDepartmentByQueryList(queryList, queryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }
        
        /// <summary>
        /// 根据ID，取得某条对应的Departmentinfo信息
        /// </summary>
        /// <param name="departmentID">departmentID</param>
        /// <returns>DepartmentInfo</returns>
      public object GetInfoByID(string departmentID)
        {
           return  departmentDA.GetDepartmentByID(departmentID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// Insert BaseInfo.
        /// </summary>
        /// <param name="obj">BaseInfoEntity object to insert.</param>
        /// <returns>DataBaseID that record was inserted.</returns>
        public string Insert(object obj)
        {
            // Stays empty unless the insert affects at least one row, so callers can treat "" as
            // failure.
            string reultMsg = string.Empty;
            try
            {
                DepartmentInfo info = obj as DepartmentInfo;
                // When this check returns true, alert F2640_001 is raised with the department ID
                // as its argument.
                if (departmentDA.CheckDepartmentIDUnique(info.DepartmentID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2640_001",pubParasInfo.UserLanguage,new List<string>{info.DepartmentID});
                }

                // Timestamps are set here and override any values the caller supplied. UpdatedBy
                // is copied from CreatedBy, so a new row shows its creator as last updater.
                info.CreatedDate = DateTime.Now;
                info.UpdatedDate = DateTime.Now;
                info.UpdatedBy = info.CreatedBy;

                // The audit row is written only when the insert reports more than zero affected
                // rows. Its before-image is null because the record is new.
                if (departmentDA.InsertDepartment(info, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<DepartmentInfo>(null, info, AuditAction.Insert, pubParasInfo.UserID, "DEPARTMENT", dataBaseID[0]);
                    reultMsg = info.DepartmentID;
                }
            }
            catch (Exception ex)
            {
                
                // Any exception is passed to the handler and the method returns an empty string,
                // since reultMsg is assigned only as the last step of the try.
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            
            return reultMsg;
        }

        /// <summary>
        /// Update BaseInfo.
        /// </summary>
        /// <param name="obj">BaseInfoEntity object to update.</param>
        /// <returns>DataBaseID that record was update.</returns>
      public string Update(object obj)
        {
            string reultMsg = string.Empty;
            try
            {
                DepartmentInfo departmentInfo = obj as DepartmentInfo;
                departmentInfo.UpdatedDate = DateTime.Now;
                // The stored record is read before the update so the audit can record old and new
                // values side by side.
                DepartmentInfo departmentInfoBefore = departmentDA.GetDepartmentByID(departmentInfo.DepartmentID, dataBaseID[0],pubParasInfo);
                // No transaction wraps this update and its audit insert; each runs as its own
                // call.
                if (departmentDA.UpdateDepartment(departmentInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<DepartmentInfo>(departmentInfoBefore, departmentInfo, AuditAction.Update, pubParasInfo.UserID, "DEPARTMENT", dataBaseID[0]);
                    reultMsg = departmentInfo.DepartmentID;
                }
            }
            catch (Exception ex)
            {
                
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return reultMsg;
        }

        /// <summary>
        /// Delete BaseInfo.
        /// </summary>
        /// <param name="departmentIDS">List<string> departmentIDS</param>
        /// <returns>Comma-separated IDs of the deleted records.</returns>
      public string Delete(List<string> departmentIDS)
        {
            string deleteDepartmentID = string.Empty;
            // Delete opens its own connection and transaction. The reads, the delete and every
            // audit insert share dBase and dbTransaction, so they commit or roll back together.
            DataBase dBase = new DataBase();
            DbConnection connection = dBase.connection;
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                List<DepartmentInfo> departmentInfoList = new List<DepartmentInfo>();
                DepartmentInfo departmentInfo = null;
                // Before-images are read before the delete, while the rows still exist.
                // departmentInfoList[i] lines up with departmentIDS[i] for the audit loop below.
                for (int i = 0; i < departmentIDS.Count; i++)
                {
                    departmentInfo = departmentDA.GetDepartmentByID(dBase, dbTransaction, departmentIDS[i], dataBaseID[0], pubParasInfo);
                    departmentInfoList.Add(departmentInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                if (departmentDA.DeleteDepartment(dBase, dbTransaction, departmentIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < departmentIDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<DepartmentInfo>(dBase, dbTransaction, departmentInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "DEPARTMENT", dataBaseID[0]);
                        // The trailing comma is trimmed after the loop: ["D1","D2"] builds
                        // "D1,D2," and becomes "D1,D2".
                        deleteDepartmentID += departmentIDS[i] + ",";
                    }
                    deleteDepartmentID = deleteDepartmentID.Substring(0, deleteDepartmentID.Length - 1);
                }

                // Reached even when the delete affects zero rows. The transaction still commits
                // and the method returns an empty string.
                dbTransaction.Commit(); 
            }
            catch (Exception ex)
            {
                // Rolling back undoes the delete together with any audit rows already written in
                // this transaction.
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Runs on success and on failure, so the connection opened above is closed on
                // every path.
                connection.Close();
            }
            return deleteDepartmentID;
        }
    }
}
