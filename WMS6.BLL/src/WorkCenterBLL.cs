/*
 * Business layer for work-center records. The constructors turn the current warehouse into a list
 * of database IDs once, and every call after that sends reads and writes through the shared
 * IWorkCenterDA instance using those IDs. Reads pass only the first ID, while Insert, Update and
 * Delete pass the whole list to both the data layer and the audit writer. Each write opens its own
 * connection and transaction and runs the change and its audit entry inside it, then commits. On
 * any exception it rolls back, logs to file and returns an empty string.
 */
namespace WMS6.BLL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using WMS6.Common;
    using WMS6.DataEntity;
    using WMS6.IDAL;
    using WMS6.DALFactory;
    using WMS6.DBUtility;

    /// <summary>
    /// WorkCenterBLL类
    /// </summary>
    public class WorkCenterBLL 
    {
        /// <summary>
        /// Static readonly, so one data-access instance from the DataAccess factory is shared by
        /// every WorkCenterBLL object.
        /// </summary>
        private static readonly IWorkCenterDA WorkCenterDA = DataAccess.CreateWorkCenterDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs for the current warehouse. Element 0 is used for reads and the uniqueness
        /// check, and the full list goes to the inserts, updates, deletes and audit calls. It stays
        /// null when a constructor takes either alert branch.
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both dataBaseID and pubParasInfo null.
        /// </summary>
        public WorkCenterBLL() { }

        public WorkCenterBLL(string currentWH)
        {
            // A null or empty warehouse name shows alert C002 and skips ID lookup.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result from GetDataBaseID shows alert C001 and returns before
                // pubParasInfo is assigned.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return;
                }
                // This constructor gets a freshly constructed PubParasInfo, not one supplied by a
                // caller, and writes take pubParasInfo.UserID for their audit entries.
                pubParasInfo = new PubParasInfo();
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
                return;
            }
        }

        /// <summary>
        /// Same checks as the string constructor, but the alerts use the caller's UserLanguage.
        /// tempPubParasInfo itself must be non-null, because CurrentWH is read before anything
        /// else.
        /// </summary>
        public WorkCenterBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                    return;
                }
                else
                {
                    // The new instance is at once replaced by the caller's reference, so
                    // pubParasInfo is the caller's own object and reflects later changes to it.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
                return;
            }
        }
        #region CURD
        /// <summary>
        /// Returns the data layer's full work-center listing from the first database only.
        /// </summary>
        public DataSet GetAllInfo()
        {
            return WorkCenterDA.GetAllWorkCenter(dataBaseID[0]);
        }
        public DataSet GetInfoByQueryEntity(WMS6.QueryEntity.WorkCenterQueryEntity workCenterQuery)
        {
            // Each non-empty filter field adds one entry made of the column name and the raw
            // value, e.g. WorkCenterID "WC01" gives " WORK_CENTER_ID WC01". Empty fields are
            // skipped. GetWorkCenterByQueryList receives this list together with the whole query
            // object.
            List<string> workCenterQueryList = new List<string>();
            if (!string.IsNullOrEmpty(workCenterQuery.WorkCenterID))
            {
                workCenterQueryList.Add(" WORK_CENTER_ID " + workCenterQuery.WorkCenterID); //站台编号
            }
            if (!string.IsNullOrEmpty(workCenterQuery.Descr))
            {
                workCenterQueryList.Add(" DESCR " + workCenterQuery.Descr); //站台属性
            }
            if (!string.IsNullOrEmpty(workCenterQuery.Loc))
            {
                workCenterQueryList.Add(" LOC " + workCenterQuery.Loc); //站台库位
            }
            if (!string.IsNullOrEmpty(workCenterQuery.LocInbound))
            {
                workCenterQueryList.Add(" LOC_INBOUND " + workCenterQuery.LocInbound); //收货单上存放货物
            }
            if (!string.IsNullOrEmpty(workCenterQuery.LocOpComplete))
            {
                workCenterQueryList.Add(" LOC_OP_COMPLETE " + workCenterQuery.LocOpComplete); //打包工完成工作货架
            }
            if (!string.IsNullOrEmpty(workCenterQuery.LocFinishedGood))
            {
                workCenterQueryList.Add(" LOC_FINISHED_GOOD " + workCenterQuery.LocFinishedGood); //完成货架
            }
            if (!string.IsNullOrEmpty(workCenterQuery.IsActive))
            {
                workCenterQueryList.Add(" IS_ACTIVE " + workCenterQuery.IsActive); //是否生效
            }
            DataSet dt = WorkCenterDA.GetWorkCenterByQueryList(workCenterQueryList, workCenterQuery, dataBaseID[0]);
            return dt;
        }
        public WorkCenterInfo GetInfoByID(string workCenterID)
        {

            return WorkCenterDA.GetWorkCenterByID(workCenterID, dataBaseID[0]);
        }
        /// <summary>
        /// obj is cast with 'as', so a non-WorkCenterInfo becomes null. The first property access
        /// then throws inside try, which rolls back and returns an empty string.
        /// </summary>
        public string Insert(object obj)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection cnn = dataBase.connection;
            // Opening the connection and beginning the transaction happen before try, so failures
            // there reach the caller uncaught and skip the finally.
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            try
            {
                WorkCenterInfo myWorkCenter = obj as WorkCenterInfo;
                // The uniqueness check runs on the same transaction. A true result throws with the
                // duplicate ID, which rolls back and leaves the result empty.
                if (WorkCenterDA.CheckWorkCenterIDUnique(dataBase, myTrans, myWorkCenter.WorkCenterID, dataBaseID[0]))
                {
                    throw new Exception("WorkCenterID:" + myWorkCenter.WorkCenterID + "已经存在,请重新输入!");
                }
                // The creator is copied to UpdatedBy, and both dates come from DateTime.Now, so a
                // new row starts with its creation as its last change.
                myWorkCenter.UpdatedBy = myWorkCenter.CreatedBy;
                myWorkCenter.CreatedDate = DateTime.Now;
                myWorkCenter.UpdatedDate = DateTime.Now;
                // The audit entry (no old value, new value) and the returned ID happen only when
                // the insert reports at least one row. Otherwise the result stays empty, but the
                // transaction still commits.
                if (WorkCenterDA.InsertWorkCenter(dataBase, myTrans, myWorkCenter, dataBaseID) > 0)
                {
                    AuditDataBLL bo = new AuditDataBLL();
                    bo.InsertAuditData<WorkCenterInfo>(dataBase, myTrans, null, myWorkCenter, AuditAction.Insert, pubParasInfo.UserID, "WORK_CENTER", dataBaseID);
                    result = myWorkCenter.WorkCenterID;
                }
                // A single commit covers the insert and its audit entry together.
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                // Any failure undoes everything and is only logged to file, not rethrown, so
                // callers see just the empty result.
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            finally
            {
                // Runs on success and on failure, so the connection opened above is always closed.
                cnn.Close();
            }
            return result;
        }
        public string Update(object obj)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection cnn = dataBase.connection;
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            try
            {
                WorkCenterInfo myWorkCenter = obj as WorkCenterInfo;
                // Only UpdatedDate is set here; UpdatedBy is taken as the caller supplied it.
                myWorkCenter.UpdatedDate = DateTime.Now;
                // The current row is read inside the transaction before the update, so the audit
                // entry gets true before and after values.
                WorkCenterInfo old = WorkCenterDA.GetWorkCenterByID(dataBase, myTrans, myWorkCenter.WorkCenterID, dataBaseID[0]);
                if (WorkCenterDA.UpdateWorkCenter(dataBase, myTrans, myWorkCenter, dataBaseID) > 0)
                {
                    AuditDataBLL bo = new AuditDataBLL();
                    bo.InsertAuditData<WorkCenterInfo>(dataBase, myTrans, old, myWorkCenter, AuditAction.Update, pubParasInfo.UserID, "WORK_CENTER", dataBaseID);
                    result = myWorkCenter.WorkCenterID;
                }
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            finally
            {
                cnn.Close();
            }

            return result;
        }
        public string Delete(List<string> IDS)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection cnn = dataBase.connection;
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            try
            {
                // Old rows are gathered in IDS order, so myList[i] pairs with IDS[i] in the audit
                // loop below.
                List<WorkCenterInfo> myList = new List<WorkCenterInfo>();
                WorkCenterInfo old = null;
                foreach (var id in IDS)
                {
                    old = WorkCenterDA.GetWorkCenterByID(dataBase, myTrans, id, dataBaseID[0]);
                    myList.Add(old);
                }
                AuditDataBLL bo = new AuditDataBLL();
                // All IDs are deleted in one call. Any positive count then writes an audit entry
                // for every ID in IDS, with myList[i] as the old value and null as the new one.
                var diao = WorkCenterDA.DeleteWorkCenter(dataBase, myTrans, IDS, dataBaseID);
                if (diao > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        bo.InsertAuditData<WorkCenterInfo>(dataBase, myTrans, myList[i], null, AuditAction.Delete, pubParasInfo.UserID, "WORK_CENTER", dataBaseID);
                        // The IDs are joined with a trailing comma, which the Substring then
                        // trims, e.g. ["A","B"] gives "A,B," and then "A,B".
                        result = result + IDS[i] + ",";
                    }
                    result = result.Substring(0, result.Length - 1);
                }
                // One commit covers the reads, the delete and all audit entries.
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                myTrans.Rollback();

                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            finally
            {
                cnn.Close();
            }

            return result;
        }
        #endregion
    }
}
