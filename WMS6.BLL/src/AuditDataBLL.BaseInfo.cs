/*
 * Writes and lists audit rows through auditDataDA against the first entry of dataBaseID. Rows are
 * only appended, so reading one by ID, updating and deleting all throw NotSupportedException.
 * Insert opens and closes its own connection and transaction. The overload taking a connection and
 * transaction hands the caller's transaction on instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public partial class AuditDataBLL
    {
        /// <summary>
        /// 插入审计数据（调用方持有连接和事务）
        /// </summary>
        public void InsertAuditData<T>(DbConnection connection, DbTransaction tran, T oldValue, T newValue,
            string auditAction, string createdBy, string tableName, string whLoginID)
        {
            // Forwards to the overload that takes a DataBase, passing a new DataBase together with
            // the caller's tran and the remaining arguments unchanged.
            InsertAuditData<T>(new DataBase(), tran, oldValue, newValue, auditAction, createdBy, tableName, whLoginID);
        }

        /// <summary>
        /// 获取所有的审计数据
        /// </summary>
        public DataSet GetAllInfo()
        {
            return auditDataDA.GetAllAuditData(dataBaseID[0]);
        }

        /// <summary>
        /// 审计数据没有行编号（AuditDataInfo 无主键），不能按编号读取
        /// </summary>
        public object GetInfoByID(string id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 插入一条审计数据
        /// </summary>
        public string Insert(object obj)
        {
            AuditDataInfo auditDataInfo = obj as AuditDataInfo;
            DataBase dataBase = new DataBase();
            DbConnection dataBaseConnection = dataBase.connection;
            dataBaseConnection.Open();
            DbTransaction dataBaseTransaction = dataBaseConnection.BeginTransaction();
            string returnMessage = string.Empty;
            try
            {
                // CreatedDate is set here, so any value the caller put there is replaced.
                auditDataInfo.CreatedDate = DateTime.Now;
                auditDataDA.InsertAuditData(dataBase, dataBaseTransaction, auditDataInfo, dataBaseID[0]);
                // Commit comes before PrimaryKey is read, so the key is returned only once the row
                // is stored, and a failure leaves the empty string.
                dataBaseTransaction.Commit();
                returnMessage = auditDataInfo.PrimaryKey;
            }
            catch (Exception ex)
            {
                dataBaseTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.System);
            }
            finally
            {
                dataBaseConnection.Close();
            }
            return returnMessage;
        }

        /// <summary>
        /// 审计数据只追加，不修改
        /// </summary>
        public string Update(object obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 审计数据只追加，不删除
        /// </summary>
        public string Delete(List<string> IDS)
        {
            throw new NotSupportedException();
        }
    }
}
