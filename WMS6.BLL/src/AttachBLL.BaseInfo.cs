/*
 * Reads, updates and deletes attachment headers through attachDA, and their lines through
 * attachDetailDA. Every call goes to the first entry of dataBaseID. Update opens its own
 * connection and transaction, so the header write and its audit row commit or roll back together.
 * Delete snapshots each header and removes its lines, then removes all headers in one call and
 * audits each removal. Both log failures through CommonErrorHandler instead of throwing them.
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
    public partial class AttachBLL
    {
        /// <summary>
        /// 获取所有的附件
        /// </summary>
        public DataSet GetAllInfo()
        {
            return attachDA.GetAllAttach(dataBaseID[0]);
        }

        /// <summary>
        /// 附件没有查询实体，只按编号读取
        /// </summary>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 根据附件编号获取附件及其明细
        /// </summary>
        public object GetInfoByID(string id)
        {
            AttachInfo attachInfo = attachDA.GetAttachByID(id, dataBaseID[0]);
            // Lines are loaded only when the header exists, so an unknown ID returns null.
            if (attachInfo != null)
            {
                attachInfo.AttachDetailInfos = attachDetailDA.GetAttachDetailListByID(id, dataBaseID[0]);
            }
            return attachInfo;
        }

        /// <summary>
        /// 修改附件表头
        /// </summary>
        public string Update(object obj)
        {
            AttachInfo attachInfo = obj as AttachInfo;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnMessage = string.Empty;
            try
            {
                attachInfo.UpdatedDate = DateTime.Now;
                // Read before the write so the audit row can hold both the old and the new values.
                AttachInfo oldAttachInfo = attachDA.GetAttachByID(attachInfo.AttachID, dataBaseID[0]);
                // With zero changed rows the audit is skipped and the empty string is returned,
                // though the transaction still commits.
                if (attachDA.UpdateAttach(dataBase, tran, attachInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<AttachInfo>(dataBase, tran, oldAttachInfo, attachInfo, AuditAction.Update, pubParasInfo.UserID, "ATTACH", dataBaseID[0]);
                    returnMessage = attachInfo.AttachID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.System);
            }
            finally
            {
                conn.Close();
            }
            return returnMessage;
        }

        /// <summary>
        /// 删除附件及其明细
        /// </summary>
        public string Delete(List<string> IDS)
        {
            string returnMessage = string.Empty;
            try
            {
                // Headers are read before any delete, because the audits after the loop need the
                // old values.
                List<AttachInfo> oldAttachInfos = new List<AttachInfo>();
                for (int i = 0; i < IDS.Count; i++)
                {
                    oldAttachInfos.Add(attachDA.GetAttachByID(IDS[i], dataBaseID[0]));
                    attachDetailDA.DeleteAttachDetail(IDS[i], dataBaseID[0]);
                }
                attachDA.DeleteAttach(IDS, dataBaseID[0]);

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                for (int i = 0; i < IDS.Count; i++)
                {
                    auditDataBLL.InsertAuditData<AttachInfo>(oldAttachInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "ATTACH", dataBaseID[0]);
                    returnMessage += IDS[i] + ",";
                }
                // Drops the trailing comma: IDS ["A1","A2"] builds "A1,A2," and returns "A1,A2",
                // while an empty list returns the empty string.
                if (returnMessage.Length > 0)
                {
                    returnMessage = returnMessage.Substring(0, returnMessage.Length - 1);
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.System);
            }
            return returnMessage;
        }
    }
}
