/*
 * Manages cycle count class records for one warehouse. A constructor turns the warehouse code into
 * a list of database IDs, and the read methods pass the first of those IDs straight to the
 * ICycleCountClassDA. Insert, Update and Delete each open their own connection and transaction,
 * write the change and an audit row for table CYCLE_COUNT_CLASS, then commit. The write methods
 * read pubParasInfo.UserID, so they need an object built with the PubParasInfo constructor after a
 * successful lookup. All methods index dataBaseID, which the parameterless constructor never sets.
 * On a caught exception the transaction is rolled back and the exception is passed to
 * CommonErrorHandler.
 */
using System;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.QueryEntity;
using System.Collections.Generic;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class CycleCountClassBLL : IBaseInfo
    {
        /// <summary>
        /// These data-access objects are static readonly, so they are created once when the class
        /// is first used and are shared by every CycleCountClassBLL instance; per-call state
        /// travels only through the arguments.
        /// </summary>
        private static readonly ICycleCountClassDA cycleCountClassDA = DataAccess.CreateCycleCountClassDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Database IDs for the current warehouse, from GetDataBaseID. Reads and the uniqueness
        /// check use only element [0], while the insert, update, delete and audit calls receive the
        /// whole list. It stays null after the parameterless constructor or a failed lookup, so any
        /// method then throws on dataBaseID[0].
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Caller context, assigned only by the PubParasInfo constructor and only when the database
        /// lookup succeeds; Insert, Update and Delete take the audit user ID from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造
        /// </summary>
        public CycleCountClassBLL()
        { 
        
        }

        /// <summary>
        /// Resolves the warehouse code without keeping any user context, so pubParasInfo stays null
        /// and only the read methods can use an instance built this way. An empty code raises alert
        /// C002 and a null lookup result raises C001, both without a language argument.
        /// </summary>
        public CycleCountClassBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (this.dataBaseID == null)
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
        /// Same lookup as the string constructor, but alerts are shown in the caller's UserLanguage
        /// and, on success, the caller's context is kept for the audit fields used by the write
        /// methods.
        /// </summary>
        public CycleCountClassBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The fresh object is replaced on the next line, so the field ends up
                    // referencing the caller's PubParasInfo itself; later changes the caller makes
                    // to it are seen here.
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
        /// 得到所有的基础信息
        /// </summary>
        /// <returns>BaseInfoDataSet</returns>
        public System.Data.DataSet GetAllInfo()
        {
            return cycleCountClassDA.GetAllCycleCountClass(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件得到基础信息
        /// </summary>
        /// <param name="obj">查询实体</param>
        /// <returns>BaseInfoDataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The as cast gives null for any other type, and the next line then throws
            // NullReferenceException.
            CycleCountClassQueryEntity info = obj as CycleCountClassQueryEntity;

            // Each non-empty filter adds a fragment of column name plus the field's raw text, with
            // nothing placed between them; for example ClassID "= 'A1'" becomes " CLASS_ID =
            // 'A1'". Empty fields add nothing, so an all-empty entity passes an empty list.
            List<string> sqlList = new List<string>();
            if (!string.IsNullOrEmpty(info.ClassID))
            {
                sqlList.Add(" CLASS_ID " + info.ClassID);
            }
            if (!string.IsNullOrEmpty(info.CycleDays))
            {
                sqlList.Add(" CYCLE_DAYS " + info.CycleDays);
            }
            if (!string.IsNullOrEmpty(info.PosQtyVariance))
            {
                sqlList.Add(" POS_QTY_VARIANCE " + info.PosQtyVariance);
            }
            if (!string.IsNullOrEmpty(info.NegCntVariance))
            {
                sqlList.Add(" NEG_CNT_VARIANCE " + info.NegCntVariance);
            }
            if (!string.IsNullOrEmpty(info.PosValueVariance))
            {
                sqlList.Add(" POS_VALUE_VARIANCE " + info.PosValueVariance);
            }
            if (!string.IsNullOrEmpty(info.NegValueVariance))
            {
                sqlList.Add(" NEG_VALUE_VARIANCE " + info.NegValueVariance);
            }
            if (!string.IsNullOrEmpty(info.IsActive))
            {
                sqlList.Add(" IS_ACTIVE " + info.IsActive);
            }
            DataSet dataSet;
            dataSet = cycleCountClassDA.GetCycleCountClassByQueryList(sqlList, info, dataBaseID[0]);

            return dataSet;
        }

        /// <summary>
        /// 根据ID得到基础信息实体
        /// </summary>
        /// <param name="classID">Cycle Count classID</param>
        /// <returns>CycleCountClass实体</returns>
        public object GetInfoByID(string classID)
        {
            // Uses the overload with no db or trans, so the lookup runs outside any transaction;
            // the result is returned as object to satisfy IBaseInfo.
            CycleCountClassInfo info = cycleCountClassDA.GetCycleCountClassByID(classID, dataBaseID[0]);
            return info;
        }

        /// <summary>
        /// 插入CycleCountClass
        /// </summary>
        /// <param name="obj">CycleCountClass实体</param>
        /// <returns>classID</returns>
        public string Insert(object obj)
        {
            // Every write method follows this sequence: open the connection, begin a transaction,
            // do all reads and writes through db and trans, commit, and close the connection in
            // finally whatever happens.
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            string classID = string.Empty;
            try
            {
                CycleCountClassInfo cycleCountClassInfo = obj as CycleCountClassInfo;
                // The ID check runs inside the same transaction as the insert, so both see the
                // same state of the table.
                if (cycleCountClassDA.CheckCycleCountClassIDUnique(db, trans,
                    cycleCountClassInfo.ClassID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2620_001", this.pubParasInfo.UserLanguage,
                        new List<string>() { cycleCountClassInfo.ClassID });
                }

                // The creator also becomes the first updater, and both dates are set from the
                // server clock, overwriting whatever the caller put in these fields.
                cycleCountClassInfo.CreatedBy = this.pubParasInfo.UserID;
                cycleCountClassInfo.UpdatedBy = cycleCountClassInfo.CreatedBy;
                cycleCountClassInfo.CreatedDate = System.DateTime.Now;
                cycleCountClassInfo.UpdatedDate = System.DateTime.Now;
                cycleCountClassDA.InsertCycleCountClass(db, trans, cycleCountClassInfo, dataBaseID);

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // The audit row has no old value (null) and the new entity as the new value;
                // because it shares trans, a failed audit also rolls back the inserted row.
                auditDataBLL.InsertAuditData<CycleCountClassInfo>(db, trans, null, cycleCountClassInfo,
                    AuditAction.Insert, pubParasInfo.UserID, "CYCLE_COUNT_CLASS", dataBaseID);

                // classID is set only after the insert and audit succeed, so if the method returns
                // after a caught exception it returns string.Empty.
                classID = cycleCountClassInfo.ClassID;
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally
            {
                connection.Close();
            }
            return classID;
        }

        /// <summary>
        /// 更新CycleCountClass
        /// </summary>
        /// <param name="obj">CycleCountClass实体</param>
        /// <returns>classID</returns>
        public string Update(object obj)
        {
            string classID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            try
            {
                CycleCountClassInfo cycleCountClassInfo = obj as CycleCountClassInfo;
                // The current row is read inside the transaction before it is changed, so the
                // audit can record old and new values.
                CycleCountClassInfo orgInfo = cycleCountClassDA.GetCycleCountClassByID(db, trans,  
                    cycleCountClassInfo.ClassID, dataBaseID[0]);

                // The audit row and the returned ID depend on the update reporting at least one
                // affected row; if none is reported, the method still commits and returns
                // string.Empty.
                if (cycleCountClassDA.UpdateCycleCountClass(db, trans, cycleCountClassInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<CycleCountClassInfo>(db, trans, orgInfo, cycleCountClassInfo,
                        AuditAction.Update, pubParasInfo.UserID, "CYCLE_COUNT_CLASS", dataBaseID);

                    classID = cycleCountClassInfo.ClassID;
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally
            {
                connection.Close();
            }
            return classID;
        }

        /// <summary>
        /// 删除CycleCountClass
        /// </summary>
        /// <param name="classIDs">classID列表</param>
        /// <returns>classIDs</returns>
        public string Delete(List<string> classIDs)
        {
            string idList = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction trans = connection.BeginTransaction();
            try
            {
                List<CycleCountClassInfo> cycleCountClassInfoList = new List<CycleCountClassInfo>();
                CycleCountClassInfo cycleCountClassInfo = null;

                // Each record is read before the delete so the audit rows can hold the deleted
                // values; the list keeps the same order as classIDs, which the audit loop below
                // relies on when it pairs the two lists by index.
                foreach (string id in classIDs)
                {
                    cycleCountClassInfo = cycleCountClassDA.GetCycleCountClassByID(db, trans, id, dataBaseID[0]);
                    cycleCountClassInfoList.Add(cycleCountClassInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // One DeleteCycleCountClass call removes all IDs. Audit rows and the returned list
                // are produced only if it reports affected rows; otherwise the empty string is
                // committed and returned.
                if (cycleCountClassDA.DeleteCycleCountClass(db, trans, classIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < classIDs.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<CycleCountClassInfo>(db, trans, cycleCountClassInfoList[i], null,
                            AuditAction.Delete, pubParasInfo.UserID, "CYCLE_COUNT_CLASS", dataBaseID);
                        idList += classIDs[i] + ",";
                    }
                    // Removes the trailing comma, so IDs ["A","B"] build "A,B," and return "A,B".
                    idList = idList.Substring(0, idList.Length - 1);


                }
                trans.Commit();

            }
            catch (Exception ex)
            {

                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Service);
            }
            finally
            {
                connection.Close();
            }
            return idList;
        }
    }
}
