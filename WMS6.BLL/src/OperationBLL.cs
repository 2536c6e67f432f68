/*
 * Business logic for operation records. Reads go through the data-access object using the first
 * database ID of the current warehouse, and writes run in per-call transactions that add audit
 * entries. The constructors look up the database IDs. Insert, Update and Delete read
 * pubParasInfo.UserID for the audit, so they need an instance built from PubParasInfo whose lookup
 * succeeded. Each write commits on success, or rolls back, hands the exception to the common error
 * handler and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class OperationBLL
    {
        /// <summary>
        /// Created once by the factory and shared by all instances.
        /// </summary>
        private static readonly IOperationDA OperationDA = DataAccess.CreateOperationDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Element 0 is used for reads and the whole list for writes; it stays null if the
        /// warehouse lookup did not run or failed.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Non-null only after the PubParasInfo constructor found database IDs; Insert, Update and
        /// Delete dereference it for UserID.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region InitializeComponent
        public OperationBLL()
        {
        }

        public OperationBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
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
        /// Shows alert C002 for an empty warehouse code and C001 for a failed lookup, in the user's
        /// language; the parameters are stored only on success.
        /// </summary>
        public OperationBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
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
        #endregion

        #region GetAllInfo
        public DataSet GetAllInfo()
        {
            // Passes only the first database ID, with no user parameters.
            return OperationDA.GetAllOperation(this.dataBaseID[0]);
        }
        #endregion

        #region GetIndexInfoByQueryEntity
        /// <summary>
        /// Each non-empty field is appended right after the column name, with no operator or
        /// quoting. The field must therefore already carry its own comparison; e.g. OperationID "=
        /// 'OP1'" gives " OPERATION_ID = 'OP1'".
        /// </summary>
        public DataSet GetInfoByQueryEntity(OperationQueryEntity operationQuery)
        {
            List<string> sqlWhere = new List<string>();


            if (!string.IsNullOrEmpty(operationQuery.OperationID))
            {
                sqlWhere.Add(" OPERATION_ID " + operationQuery.OperationID);
            }

            if (!string.IsNullOrEmpty(operationQuery.Descr))
            {
                sqlWhere.Add(" DESCR " + operationQuery.Descr);
            }

            if (!string.IsNullOrEmpty(operationQuery.IsActive))
            {
                sqlWhere.Add(" IS_ACTIVE " + operationQuery.IsActive);

            }

            if (!string.IsNullOrEmpty(operationQuery.OperationType))
            {
                sqlWhere.Add(" OPERATION_TYPE " + operationQuery.OperationType);
            }

            DataSet operationDataSet = OperationDA.GetOperationByQueryList(sqlWhere, operationQuery, this.dataBaseID[0]);

            return operationDataSet;
        }
        #endregion


        #region GetInfoByID
        public OperationInfo GetInfoByID(string operationid)
        {

            return OperationDA.GetOperationByID(operationid, this.dataBaseID[0]);
        }
        #endregion

        #region Insert
        /// <summary>
        /// Casts the argument with as, so a value that is not an OperationInfo becomes null. The
        /// first property access then throws inside the try, which rolls back and returns an empty
        /// string.
        /// </summary>
        public string Insert(object obj)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                OperationInfo operationInfo = obj as OperationInfo;

                // Runs on the same transaction. A true result means the ID is already taken, per
                // the thrown message, and the throw sends the insert down the rollback path.
                if (OperationDA.CheckOperationIDUnique(db, tran, operationInfo.OperationID, this.dataBaseID[0]))
                {
                    throw new Exception("OperationID:" + operationInfo.OperationID + "已经存在,请重新输入!");
                }
                operationInfo.UpdatedBy = operationInfo.CreatedBy;
                operationInfo.CreatedDate = DateTime.Now;
                operationInfo.UpdatedDate = DateTime.Now;
                //调用DA插入数据
                if (OperationDA.InsertOperation(db, tran, operationInfo, this.dataBaseID) > 0)
                {

                    //添加审核记录
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The insert audit has no old value and the new record as its new value; it is
                    // written only when the insert reports affected rows.
                    auditDataBLL.InsertAuditData<OperationInfo>(db, tran, null, operationInfo, AuditAction.Insert, this.pubParasInfo.UserID, "OPERATION", this.dataBaseID);

                    ret = operationInfo.OperationID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion

        #region Update
        public string Update(object obj)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                OperationInfo operationInfo = obj as OperationInfo;


                operationInfo.UpdatedDate = DateTime.Now;


                // Reads the previous state on the same transaction before the update, so the audit
                // gets the old values.
                OperationInfo oldOperationInfo = OperationDA.GetOperationByID(db, tran, operationInfo.OperationID, this.dataBaseID[0]);

                if (OperationDA.UpdateOperation(db, tran, operationInfo, this.dataBaseID) > 0)
                {
                    //添加审核记录
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<OperationInfo>(db, tran, oldOperationInfo, operationInfo, AuditAction.Update, this.pubParasInfo.UserID, "OPERATION", this.dataBaseID);


                    // The OperationID is returned only when the update changes at least one row.
                    ret = operationInfo.OperationID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Snapshots each ID, deletes them all in one call, then audits each and returns the IDs
        /// joined by commas, e.g. ["A","B"] gives "A,B".
        /// </summary>
        public string Delete(List<string> IDS)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //调用DA
                List<OperationInfo> OperationInfos = new List<OperationInfo>();
                OperationInfo OperationInfo = null;
                foreach (string ID in IDS)
                {
                    OperationInfo = OperationDA.GetOperationByID(db, tran, ID, this.dataBaseID[0]);
                    OperationInfos.Add(OperationInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Audit entries and the returned IDs depend only on the delete count being
                // positive; they cover every requested ID in the order given.
                if (OperationDA.DeleteOperation(db, tran, IDS, this.dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {

                        //添加审核记录
                        auditDataBLL.InsertAuditData<OperationInfo>(db, tran, OperationInfos[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "OPERATION", this.dataBaseID);

                        ret += IDS[i] + ",";
                    }
                    ret = ret.Substring(0, ret.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion


    }
}
