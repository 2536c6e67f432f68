/*
 * Business layer for receipt-validation records, keyed by a single ID. Constructors turn the
 * current warehouse into a database ID list through the shared common-method data access object.
 * Reads go to the receipt-validation data access object with the first of those IDs. Insert,
 * update and delete each open a connection and transaction from DataBase, commit at the end and
 * roll back on any exception, which is logged; the caller then gets an empty string. Before images
 * are read ahead of updates and deletes so AuditDataBLL can record old and new values.
 */
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.Common;
using System.Collections.Generic;
using System;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Implements the single-key base-info interface, with records addressed by
    /// ReceiptValidationID.
    /// </summary>
    public class ReceiptValidationBLL : IBaseInfo
    {
        /// <summary>
        /// Database IDs of the current warehouse. Only the first one is passed to the data access
        /// object and audit calls, for writes as well as reads.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Holds UserLanguage for alerts and UserID for audit records; it is only set by the
        /// PubParasInfo constructor after a successful lookup.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID null, so the data methods need one of the other constructors.
        /// </summary>
        public ReceiptValidationBLL()
        {
        }

        /// <summary>
        /// Alerts C001 when the lookup fails and C002 for an empty warehouse. It does not set
        /// pubParasInfo, which the write methods read.
        /// </summary>
        public ReceiptValidationBLL(string currentWH)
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
        /// Same lookup, with alerts in the caller's language and the parameters kept after a
        /// successful lookup.
        /// </summary>
        public ReceiptValidationBLL(PubParasInfo tempPubParasInfo)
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
                    // The new instance is replaced straight away, so the field holds the caller's
                    // argument.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// Although declared after the constructors, these static fields are initialised before any
        /// instance constructor runs, so commonMethod is ready for GetDataBaseID.
        /// </summary>
        private static readonly IReceiptValidationDA receiptValidationDA = DALFactory.DataAccess.CreateReceiptValidationDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        #region IBaseInfo 成员

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            DataSet ds = receiptValidationDA.GetAllReceiptValidation(dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据查询实体获取所有
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The cast uses as, so the argument must be a ReceiptValidationQueryEntity for the
            // field reads below.
            ReceiptValidationQueryEntity info = obj as ReceiptValidationQueryEntity;
            List<string> whereList = new List<string>();
            if (!string.IsNullOrEmpty(info.ReceiptValidationID))
            {
                // Filters are the column name followed by the raw value. For example, Descr "X"
                // adds " DESCR X", and empty fields add nothing.
                whereList.Add(" RECEIPT_VALIDATION_ID " + info.ReceiptValidationID);
            }
            if (!string.IsNullOrEmpty(info.Descr))
            {
                whereList.Add(" DESCR " + info.Descr);
            }
            if (!string.IsNullOrEmpty(info.IsActive))
            {
                whereList.Add(" IS_ACTIVE " + info.IsActive);
            }
            DataSet ds = receiptValidationDA.GetReceiptValidationByQueryList(whereList, info, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据ID获取详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            // Returns the data access object's result for the ID as an object.
            ReceiptValidationInfo info = receiptValidationDA.GetReceiptValidationByID(id, dataBaseID[0]);
            return info;
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            // The cast happens before the try, so its result is fixed before the transaction is
            // opened.
            ReceiptValidationInfo recvInfo = obj as ReceiptValidationInfo;
            string ret = string.Empty;

            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // A true result from the ID check raises F2340_006 with the ID.
                if (receiptValidationDA.CheckReceiptValidationIDUnique(dataBase, trans, recvInfo.ReceiptValidationID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2340_006", pubParasInfo.UserLanguage, new List<string> { recvInfo.ReceiptValidationID });
                }

                // Both dates take the current local time, and the creator is copied into
                // UpdatedBy.
                recvInfo.CreatedDate = DateTime.Now;
                recvInfo.UpdatedDate = DateTime.Now;
                recvInfo.UpdatedBy = recvInfo.CreatedBy;
                // The affected-row count is not inspected: any insert that does not throw is
                // audited, committed and reported by ID.
                receiptValidationDA.InsertReceiptValidation(dataBase, trans, recvInfo, dataBaseID[0]);

                AuditDataBLL opeLog = new AuditDataBLL();
                opeLog.InsertAuditData<ReceiptValidationInfo>(dataBase, trans, null, recvInfo, AuditAction.Insert, pubParasInfo.UserID, "RECEIPT_VALIDATION", dataBaseID[0]);

                // ret is only set after a successful commit, so a rollback always leaves it empty.
                trans.Commit();
                ret = recvInfo.ReceiptValidationID;
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            ReceiptValidationInfo recvInfo = obj as ReceiptValidationInfo;

            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // The stored record is read before the update so the audit holds its old values.
                ReceiptValidationInfo oldRVInfo = receiptValidationDA.GetReceiptValidationByID(dataBase, trans, recvInfo.ReceiptValidationID, dataBaseID[0]);
                receiptValidationDA.UpdateReceiptValidation(dataBase, trans, recvInfo, dataBaseID[0]);

                AuditDataBLL opeLog = new AuditDataBLL();
                // This audit call gets no connection or transaction arguments, unlike those in
                // Insert and Delete.
                opeLog.InsertAuditData<ReceiptValidationInfo>(oldRVInfo, recvInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_VALIDATION", dataBaseID[0]);

                trans.Commit();
                // Returning inside the try still runs the finally block, so the connection is
                // closed after the commit.
                return recvInfo.ReceiptValidationID;
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            // Only reached after a caught exception, so a failed update returns an empty string.
            return "";
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string inAreaDB = dataBaseID[0];

            string ret = string.Empty;
            AuditDataBLL opeLog = new AuditDataBLL();
            try
            {
                List<ReceiptValidationInfo> recvInfoList = new List<ReceiptValidationInfo>();
                ReceiptValidationInfo recvInfo = null;
                // Before images are collected in IDS order, so recvInfoList[i] matches IDS[i] in
                // the audit loop.
                foreach (string item in IDS)
                {
                    recvInfo = receiptValidationDA.GetReceiptValidationByID(dataBase, trans, item, dataBaseID[0]);
                    recvInfoList.Add(recvInfo);
                }
                // Audit records and result text follow only a positive delete count, but the
                // transaction is committed either way.
                if (receiptValidationDA.DeleteReceiptValidation(dataBase, trans, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        opeLog.InsertAuditData<ReceiptValidationInfo>(dataBase, trans, recvInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "RECEIPT_VALIDATION", dataBaseID[0]);
                        ret = ret + IDS[i] + ",";
                    }
                }
                trans.Commit();
                // Trims the trailing comma: ["R1","R2"] builds "R1,R2," and returns "R1,R2". If
                // nothing was deleted, the result stays empty.
                if (ret.Length > 0)
                {
                    ret = ret.Substring(0, ret.Length - 1);
                }
            }
            catch (Exception ex)
            {
                // Rolls back the delete and any audit records written in the loop; ret can still
                // hold text built before the failure.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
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
