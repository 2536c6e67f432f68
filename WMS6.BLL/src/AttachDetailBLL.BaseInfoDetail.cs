/*
 * Serves attachment lines from attachDetailDA, and every call goes to the first entry of
 * dataBaseID. The list read returns the data-access results recast as objects. UpdateDetail opens
 * its own connection and transaction, writes the line and its audit row together, and returns the
 * attachment ID or an empty string. The query-entity and active-flag methods throw
 * NotSupportedException.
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
    public partial class AttachDetailBLL
    {
        /// <summary>
        /// 获取所有的附件明细
        /// </summary>
        public DataSet GetAllDetailInfo()
        {
            return attachDetailDA.GetAllAttachDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 附件明细没有查询实体，只按编号读取
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 获取一个附件的明细
        /// </summary>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            List<AttachDetailInfo> attachDetailInfos = attachDetailDA.GetAttachDetailListByID(mainID, dataBaseID[0]);
            List<object> detailInfos = null;
            // A null or empty result returns null rather than an empty list, so callers must check
            // for null.
            if (attachDetailInfos != null && attachDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                // Copies element by element because a List<AttachDetailInfo> cannot be converted
                // to a List<object>.
                for (int i = 0; i < attachDetailInfos.Count; i++)
                {
                    detailInfos.Add(attachDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        /// <summary>
        /// 根据附件编号和行号获取明细
        /// </summary>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            return attachDetailDA.GetAttachDetailByID(mainID, subID, dataBaseID[0]);
        }

        /// <summary>
        /// 修改附件明细
        /// </summary>
        public string UpdateDetail(object obj)
        {
            AttachDetailInfo attachDetailInfo = obj as AttachDetailInfo;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string resStr = string.Empty;
            try
            {
                attachDetailInfo.UpdatedDate = DateTime.Now;
                // The old line is looked up by attachment ID and by line number as text (LineID 3
                // becomes "3"). This happens before the update so the audit can hold both
                // versions.
                AttachDetailInfo oldAttachDetailInfo = attachDetailDA.GetAttachDetailByID(attachDetailInfo.AttachID, attachDetailInfo.LineID.ToString(), dataBaseID[0]);
                // Zero changed rows skips the audit and leaves resStr empty, though the
                // transaction still commits.
                if (attachDetailDA.UpdateAttachDetail(db, trans, attachDetailInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL baseBLL = new AuditDataBLL();
                    baseBLL.InsertAuditData<AttachDetailInfo>(db, trans, oldAttachDetailInfo, attachDetailInfo, AuditAction.Update,
                        pubParasInfo.UserID, "ATTACH_DETAIL", dataBaseID[0]);
                    resStr = attachDetailInfo.AttachID;
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();//事务回滚
                // Errors here are written to LogType.DalLog, while the attachment header update
                // logs to LogType.System.
                CommonErrorHandler.ErrorHandler(ex, LogType.DalLog);
            }
            finally
            {
                conn.Close();
            }
            return resStr;
        }

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
