/*
 * Provides the business layer for work classes: lookups and queries go straight to a work-class
 * data access object, while Insert, Update and Delete each run in their own database transaction
 * together with an audit record for table name WORK_CLASS. Both constructors resolve the
 * warehouse's database IDs. Reads pass only the first ID, while the writes pass the whole list to
 * the data layer. The writes read UserID and UserLanguage from pubParasInfo, which only the
 * PubParasInfo constructor sets, so with the string constructor they fail inside the transaction
 * and roll back. Each write returns the affected IDs as text, or an empty string on failure.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data;
using WMS6.Common;
using System.Data.Common;

namespace WMS6.BLL
{
    public class WorkClassBLL : IBaseInfo
    {
        /// <summary>
        /// Reads and the delete audit use element zero; inserts, updates, deletes and the other
        /// audits receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Null unless the PubParasInfo constructor's lookup succeeded; the write methods
        /// dereference it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        private static readonly IWorkClassDA workClassDA = DataAccess.CreateWorkClassDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Alert C001 is shown when the warehouse lookup returns null, and C002 when no warehouse
        /// is given.
        /// </summary>
        public WorkClassBLL(string currentWH)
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
        /// Looks up IDs for CurrentWH, and keeps the caller's PubParasInfo only when that lookup
        /// returns a list.
        /// </summary>
        public WorkClassBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        /// <summary>
        /// 获取全部班别
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return workClassDA.GetAllWorkClass(this.dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询实体获取班别信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // A non-WorkClassQueryEntity argument makes queryEntity null, and the first property
            // read throws.
            WorkClassQueryEntity queryEntity = obj as WorkClassQueryEntity;
            List<string> whereList = new List<string>();

            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                // These fragments have no table alias. Each value is appended after its column
                // name, e.g. IsActive "= 'Y'" gives " IS_ACTIVE = 'Y'".
                whereList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(queryEntity.WorkClassID))
            {
                whereList.Add(" WORK_CLASS_ID " + queryEntity.WorkClassID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                whereList.Add(" DESCR " + queryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedBy))
            {
                whereList.Add(" CREATED_BY " + queryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreateDate))
            {
                // CreateDate carries a whole condition with the placeholder @CreateDate@, which is
                // swapped for the column name. For example, "@CreateDate@ > X" becomes "
                // CREATE_DATE  > X".
                whereList.Add(queryEntity.CreateDate.Replace("@CreateDate@", " CREATE_DATE "));
            }
            DataSet workClassDs = workClassDA.GetWorkClassByQueryList(whereList, queryEntity, this.dataBaseID[0]);
            return workClassDs;
        }

        /// <summary>
        /// 根据班别ID获取班别信息
        /// </summary>
        /// <param name="workClassID"></param>
        /// <returns></returns>
        public object GetInfoByID(string workClassID)
        {
            // Non-transactional overload, returned as object for the caller to cast to
            // WorkClassInfo.
            return workClassDA.GetWorkClassByID(workClassID, this.dataBaseID[0]);
        }

        /// <summary>
        /// 插入班别信息
        /// </summary>
        /// <param name="obj">班别实体对象</param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            string returnValue = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            // Every step below shares this transaction. Any exception rolls back the whole insert,
            // including its audit row, and the connection is closed in finally.
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                WorkClassInfo localWorkClassInfo = obj as WorkClassInfo;
                //Check the unique
                if (workClassDA.CheckWorkClassIDUnique(db, tran, localWorkClassInfo.WorkClassID, this.dataBaseID[0]))
                {
                    // Runs when the uniqueness check returns true, passing the ID as the message
                    // argument. Execution reaches the insert only if this alert call returns.
                    PublicMethod.GetInstance().ShowAlertMessage("F2160_001", pubParasInfo.UserLanguage, new List<string> { localWorkClassInfo.WorkClassID });
                }
                // A new record starts with UpdatedBy equal to CreatedBy.
                localWorkClassInfo.UpdatedBy = localWorkClassInfo.CreatedBy;
                // The audit row (no old value, only the new entity) and the returned ID are
                // produced only when at least one row is inserted.
                if (workClassDA.InsertWorkClass(db, tran, localWorkClassInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLLBO = new AuditDataBLL();
                    auditDataBLLBO.InsertAuditData<WorkClassInfo>(db, tran, null, localWorkClassInfo, AuditAction.Insert, pubParasInfo.UserID, "WORK_CLASS", dataBaseID);
                    returnValue = localWorkClassInfo.WorkClassID;
                }

                // Committed even when zero rows were inserted, in which case the method returns an
                // empty string.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }
            finally
            {
                conn.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// 更新班别信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            string returnValue = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                WorkClassInfo localWorkClassInfo = obj as WorkClassInfo;
                // Reads the current row inside the same transaction before updating, so the audit
                // record holds both the old and the new values.
                WorkClassInfo tempWorkClassInfo = workClassDA.GetWorkClassByID(db, tran, localWorkClassInfo.WorkClassID, this.dataBaseID[0]);
                if (workClassDA.UpdateWorkClass(db, tran, localWorkClassInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLLBO = new AuditDataBLL();
                    auditDataBLLBO.InsertAuditData<WorkClassInfo>(db, tran, tempWorkClassInfo, localWorkClassInfo, AuditAction.Update, pubParasInfo.UserID, "WORK_CLASS", dataBaseID);
                    returnValue = localWorkClassInfo.WorkClassID;
                }
                // With zero rows updated, no audit is written and the commit still runs, so an
                // empty string is returned.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }
            finally
            {
                conn.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// 删除班别信息
        /// </summary>
        /// <param name="workClassIDS"></param>
        /// <returns></returns>
        public string Delete(List<string> workClassIDS)
        {
            string returnValue = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<WorkClassInfo> workClassInfos = new List<WorkClassInfo>();
                WorkClassInfo tempWorkClassInfo = null;

                foreach (string wkClassID in workClassIDS)
                {
                    tempWorkClassInfo = workClassDA.GetWorkClassByID(db, tran, wkClassID, this.dataBaseID[0]);
                    workClassInfos.Add(tempWorkClassInfo);
                }

                AuditDataBLL auditDataBLLBO = new AuditDataBLL();
                // When the delete reports any rows, one audit row is written per requested ID, not
                // per deleted row. These audits pass only the first database ID.
                if (workClassDA.DeleteWorkClass(db, tran, workClassIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < workClassIDS.Count; i++)
                    {
                        auditDataBLLBO.InsertAuditData<string>(db, tran, workClassIDS[i], null, AuditAction.Delete, pubParasInfo.UserID, "WORK_CLASS", dataBaseID[0]);
                        returnValue += workClassIDS[i] + ",";
                    }
                    // Drops the trailing comma: for IDs A and B, "A,B," becomes "A,B".
                    returnValue = returnValue.Substring(0, returnValue.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // A failure in any lookup, the delete or an audit undoes them all, and the method
                // returns empty.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }
            finally
            {
                conn.Close();
            }
            return returnValue;
        }
    }
}
