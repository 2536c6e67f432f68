/*
 * Handles accounting subjects. A constructor first maps a warehouse to a database ID. Reads go
 * through the subject data access object. Writes run in a single database transaction that also
 * records audit rows. Every read and write uses the first entry of the resolved database ID list,
 * so one of the warehouse-taking constructors must have run first. The write methods also read the
 * user ID for audit rows from the parameter object, so that constructor is the one that fits them.
 * Insert, Update and both delete methods each open their own connection. They commit when no
 * exception occurs, or roll back and pass the exception to the common error handler, and they
 * return the affected IDs as a string.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.DALFactory;

namespace WMS6.BLL 
{
	/// <summary>
    /// 描    述： 科目业务对象类 
	/// </summary>
	public class SubjectBLL : IBaseInfo
	{

        #region 构造函数和所需的类定义
        /// <summary>
        /// Static, so one data access object is created through the factory and shared by every
        /// instance.
        /// </summary>
        private static readonly ISubjectDA subjectDA = DataAccess.CreateSubjectDA();
        /// <summary>
        /// Used only by Delete, to find general ledger detail rows that still point at a subject.
        /// </summary>
        private static readonly IGeneralLedgerDetailDA generalLedgerDetailDA = DataAccess.CreateGeneralLedgerDetailDA();
        
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// List returned for the warehouse, of which only index 0 is read; it stays null with the
        /// parameterless constructor or when the warehouse is empty.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only when the database ID lookup succeeds in the parameter-object constructor;
        /// Insert, Update and both deletes read its UserID for the audit rows.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public SubjectBLL()
        { }

        public SubjectBLL(string currentWH)
        {
            // An empty warehouse shows alert C002, and a warehouse without a database ID shows
            // C001; neither branch throws, so the object is still created.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        public SubjectBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                // The parameter object is kept only when a database ID was found, so a failed
                // lookup leaves both fields null.
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The field ends up referencing the caller's object; the instance created on
                    // the line above is replaced at once.
                    pubParasInfo = tempPubParasInfo;
                }
                
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
            
        }
        #endregion


        #region 增删改等公开方法

        /// <summary>
        /// 删除 科目
        /// </summary>
        public string DeleteSubject(List<string> IDS)
        {
            // Unlike Delete, this method does not check for general ledger references before
            // removing subjects.
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            //创建事务处理
            DbTransaction transaction = conn.BeginTransaction();
            string strDeletedSubjectID = string.Empty;
            try
            {
                // Rows are read before deleting because the audit entries need the old values,
                // which no longer exist after the delete.
                List<SubjectInfo> subjectInfos = new List<SubjectInfo>();
                SubjectInfo subjectInfo = null;
                foreach (string ID in IDS)
                {
                    subjectInfo = subjectDA.GetSubjectByID(database, transaction, ID, dataBaseID[0]);
                    subjectInfos.Add(subjectInfo);
                }
                AuditDataBLL audit = new AuditDataBLL();
                // Audit rows and the ID string are produced only when the delete reports affected
                // rows; otherwise the transaction still commits and an empty string is returned.
                if (subjectDA.DeleteSubject(database, transaction, IDS, dataBaseID[0]) > 0)
                {
                    // subjectInfos[i] pairs with IDS[i] because both lists were filled in the same
                    // order.
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        audit.InsertAuditData<SubjectInfo>(database, transaction, subjectInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "SUBJECT", dataBaseID[0]);
                        strDeletedSubjectID += IDS[i] + ",";
                    }
                    // Drops the trailing comma: IDS S1 and S2 build "S1,S2," and the method
                    // returns "S1,S2".
                    strDeletedSubjectID = strDeletedSubjectID.Substring(0, strDeletedSubjectID.Length - 1);
                }

                //提交事务
                transaction.Commit();
            }
            catch (Exception ex)
            {
                //事务回滚
                transaction.Rollback();
                // If the handler returns, the method returns whatever ID string was built before
                // the failure, which is empty when the delete had not yet completed.
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                //释放资源
                conn.Close();
            }
            return strDeletedSubjectID;
        }



        #endregion 增删改等公开方法结束

        #region 公开方法
        /// <summary>
        /// 获取所有科目
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return subjectDA.GetAllSubject(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件，获取科目
        /// </summary>
        /// <param name="obj">查询实体(将object类型转换为SubjectQueryEntity)</param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Only filled properties become conditions, so with nothing filled the list is empty.
            SubjectQueryEntity queryEntity = obj as SubjectQueryEntity;
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.SubjectID))
            {
                // The entity's value is appended as-is after the column name; how each entry
                // becomes a filter is decided by GetSubjectByQueryList, which also receives the
                // whole entity.
                queryList.Add(" SUBJECT_ID " + queryEntity.SubjectID);
            }
            if (!string.IsNullOrEmpty(queryEntity.SubjectName))
            {
                queryList.Add(" SUBJECT_NAME " + queryEntity.SubjectName);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }

            DataSet ds = subjectDA.GetSubjectByQueryList(queryList, queryEntity, dataBaseID[0]);
            return ds;
        }

     
        /// <summary>
        /// 根据ID，获取科目
        /// </summary>
        /// <param name="id">科目ID</param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            // Reads outside any transaction, unlike the transactional overload used by the write
            // methods.
            return subjectDA.GetSubjectByID(id, dataBaseID[0]);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj">科目实体(将object类型转换为SubjectInfo)</param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            SubjectInfo info = obj as SubjectInfo;
            // The local copy shadows the field and supplies the first database ID to every call in
            // this transaction.
            string dataBaseID = this.dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            //创建事务处理
            DbTransaction transaction = conn.BeginTransaction();
            string strInsertedID = string.Empty;
            try
            {
                // A blank SubjectID is filled with the next number for SUBJECT, fetched through
                // the open transaction before the insert.
                if (string.IsNullOrEmpty(info.SubjectID))
                {
                    info.SubjectID = commonMethod.GenNextNumStr(database, transaction, "SUBJECT", dataBaseID);
                }
                // A new record starts with UpdatedBy equal to CreatedBy, and with both dates set
                // from the local clock.
                info.UpdatedBy = info.CreatedBy;
                info.CreatedDate = System.DateTime.Now;
                info.UpdatedDate = System.DateTime.Now;
                //插入明细
                if (subjectDA.InsertSubject(database, transaction, info, dataBaseID) > 0)
                {
                    strInsertedID = info.SubjectID;
                    AuditDataBLL audit = new AuditDataBLL(); 
                    // Audited with no old value and the passed object as the new value; that
                    // object already carries any generated ID, because info is the same object.
                    audit.InsertAuditData(database, transaction, null, obj, AuditAction.Insert,pubParasInfo.UserID,"SUBJECT", dataBaseID);
 
                }

                //提交事务
                transaction.Commit();
            }
            catch (Exception ex)
            {
                //事务回滚
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                //释放资源
                conn.Close();
            }
            return strInsertedID;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="obj">科目实体(将object类型转换为SubjectInfo)</param>
        /// <returns></returns>
        public string Update(object obj)
        {
            SubjectInfo info = obj as SubjectInfo;
            string dataBaseID = this.dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            //创建事务处理
            DbTransaction transaction = conn.BeginTransaction();
            string strUpdatedID = string.Empty;
            try
            {
                // The stored row is read inside the transaction before updating, so the audit can
                // record old and new values side by side.
                SubjectInfo oldInfo = subjectDA.GetSubjectByID(database, transaction, info.SubjectID, dataBaseID);
                if (subjectDA.UpdateSubject(database, transaction, info, dataBaseID) > 0)
                {
                    strUpdatedID = info.SubjectID;
                    AuditDataBLL audit = new AuditDataBLL(); 
                    audit.InsertAuditData<object>(database, transaction, oldInfo, obj, AuditAction.Update,pubParasInfo.UserID,"SUBJECT", dataBaseID);

                }
                //提交事务
                transaction.Commit();
            }
            catch (Exception ex)
            {
                //事务回滚
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                //释放资源
                conn.Close();
            }
            return strUpdatedID;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="IDS">科目ID</param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            //创建事务处理
            DbTransaction transaction = conn.BeginTransaction();
            string strDeletedIDs = string.Empty;
            try
            {
                List<SubjectInfo> oldInfos = new List<SubjectInfo>();
                SubjectInfo oldinfo = null;
                foreach (string ID in IDS)
                {
                    oldinfo = subjectDA.GetSubjectByID(database, transaction, ID, dataBaseID[0]);
                    oldInfos.Add(oldinfo);
                }
                AuditDataBLL audit = new AuditDataBLL();
                #region 检查子表和父表是否被引用
                // Collects ledger IDs that reference the subject being checked; the first subject
                // with any references aborts the whole delete.
                string generalLedgerIDs = "";
                foreach (string ID in IDS)
                {
                    DataSet dsLedger = generalLedgerDetailDA.CheckGeneralLedgerDetailIDBySubjectID(database, transaction, ID, dataBaseID[0]);
                    for (int i = 0; i < dsLedger.Tables[0].Rows.Count; i++)
                    {
                        generalLedgerIDs = generalLedgerIDs + dsLedger.Tables[0].Rows[i][0] + ",";
                    }
                    // For a subject referenced by ledger rows 7 and 9, the message lists "7,9";
                    // the throw sends control to the rollback, so no subject in IDS is deleted.
                    if (!string.IsNullOrEmpty(generalLedgerIDs))
                    {
                        generalLedgerIDs = generalLedgerIDs.Substring(0, generalLedgerIDs.Length - 1);
                        throw new Exception("科目:" + ID + "在总账分配" + generalLedgerIDs + "中有引用,无法删除!请先删除总账分配再删除此科目!");
                      
                    }
                    dsLedger.Clear();


                }
                #endregion
                // Reached only when no subject in IDS is referenced; the audit rows and the ID
                // string then follow the same order-paired pattern as DeleteSubject.
                if (subjectDA.DeleteSubject(database, transaction, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        audit.InsertAuditData<SubjectInfo>(database, transaction, oldInfos[i], null, AuditAction.Delete,pubParasInfo.UserID,"SUBJECT", dataBaseID[0]);
                        strDeletedIDs =strDeletedIDs + IDS[i] + ",";
                    }
                    strDeletedIDs = strDeletedIDs.Substring(0, strDeletedIDs.Length - 1);
                }

                //提交事务
                transaction.Commit();
            }
            catch (Exception ex)
            {
                //事务回滚
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                //释放资源
                conn.Close();
            }
            // Holds the comma-separated deleted IDs, or an empty string when nothing was deleted
            // or the reference check failed.
            return strDeletedIDs;
        }

        #endregion
        
	}
}
