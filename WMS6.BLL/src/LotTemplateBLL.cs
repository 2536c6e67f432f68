/*
 * Lists, queries, inserts, updates and deletes lot templates keyed by LotTemplateID, and writes an
 * audit row for each successful change. A constructor turns the warehouse into database IDs, and
 * every call below depends on that mapping. Reads, insert and update call the data-access object
 * directly without a transaction. Delete reads the old rows, deletes, and writes the audit rows
 * inside one transaction on its own connection.
 */
using System;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// Business-layer class for lot templates, implementing IBaseInfo.
    /// </summary>
    public class LotTemplateBLL:IBaseInfo
    {
        private static readonly ILotTemplateDA lotTemplateDA = DataAccess.CreateLotTemplateDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs for the current warehouse. Queries use element 0, while the insert, update
        /// and delete calls receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;
        public LotTemplateBLL()
        {
        }

        public LotTemplateBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //判断当前操作仓库是否归属某个WMS库
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C002);
            }
        }

        /// <summary>
        /// Alerts C002 for an empty warehouse and C001 for an unmapped one, in the caller's
        /// UserLanguage. The context is kept only when a mapping exists.
        /// </summary>
        public LotTemplateBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //判断当前操作仓库是否归属某个WMS库
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C001,tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C002, tempPubParasInfo.UserLanguage);
            }
        }

        #region 查询所有
        /// <summary>
        /// 查询所有
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllInfo()
        {
            DataSet ds = lotTemplateDA.GetAllLotTemplate(dataBaseID[0]);
            return ds;
        }
        #endregion

        #region Query By LotTemplateQueryEntity
        /// <summary>
        /// Query By LotTemplateQueryEntity。
        /// </summary>
        /// <param name="obj">LotTemplateQueryEntity对象</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            LotTemplateQueryEntity query = obj as LotTemplateQueryEntity;
            List<string> listQuery = new List<string>();

            #region 生成查询列表
            // Each non-empty criterion becomes a column-and-value string. For example, a
            // LotTemplateID of L01 gives " LOT_TEMPLATE_ID L01". With no criteria set, the list
            // passed on is empty.
            if (!string.IsNullOrEmpty(query.IsActive))
            {
                listQuery.Add(" IS_ACTIVE " + query.IsActive);
            }
            if (!string.IsNullOrEmpty(query.LotTemplateID))
            {
                listQuery.Add(" LOT_TEMPLATE_ID " + query.LotTemplateID);
            }
            if (!string.IsNullOrEmpty(query.Description))
            {
                listQuery.Add(" DESCRIPTION " + query.Description);
            }
            #endregion

            DataSet ds = lotTemplateDA.GetLotTemplateByQueryList(listQuery, query, dataBaseID[0]);
            return ds;
        }
        #endregion

        #region 通过LotTemplateID查询记录

        /// <summary>
        /// 通过LotTemplateID查询记录
        /// </summary>
        /// <param name="LotTemplateID">LOT模板编码</param>
        /// <returns>object</returns>
        public object GetInfoByID(string LotTemplateID)
        {
            return lotTemplateDA.GetLotTemplateByID(LotTemplateID, dataBaseID[0]);
        }
        #endregion

        #region 插入LotTemplateInfo信息
        /// <summary>
        /// 插入LotTemplateInfo信息
        /// </summary>
        /// <param name="obj">LOT模板信息:不为null</param>
        /// <returns>string:LOT_TEMPLATE_ID</returns>
        public string Insert(object obj)
        {
            // pk stays empty unless the insert reports at least one row. An empty result therefore
            // means nothing was written or an error was logged.
            string pk = string.Empty;
            try
            {
                LotTemplateInfo lotTemplateInfo = obj as LotTemplateInfo;

                //检查LOT模板编码是否重复
                if (lotTemplateDA.CheckLotTemplateIDUnique(lotTemplateInfo.LotTemplateID, dataBaseID[0]))
                {
                    // A true result from CheckLotTemplateIDUnique is treated as an ID already in
                    // use and raises alert F2230_001 with that ID.
                    PublicMethod.GetInstance().ShowAlertMessage("F2230_001", pubParasInfo.UserLanguage,
                               new List<string> { lotTemplateInfo.LotTemplateID });
                }

                //赋特殊值
                lotTemplateInfo.CreatedDate = System.DateTime.Now;
                // Both dates are set to now, and UpdatedBy mirrors the caller's CreatedBy.
                lotTemplateInfo.UpdatedDate = System.DateTime.Now;
                lotTemplateInfo.UpdatedBy = lotTemplateInfo.CreatedBy;

                //处理插入
                if (lotTemplateDA.InsertLotTemplate(lotTemplateInfo, dataBaseID) > 0)
                {
                    // The audit row is written outside any transaction, after the template row has
                    // been stored.
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<LotTemplateInfo>(null, lotTemplateInfo, AuditAction.Insert, pubParasInfo.UserID, "LOT_TEMPLATE", dataBaseID[0]);
                    pk = lotTemplateInfo.LotTemplateID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return pk;
        }
        #endregion
        
        #region 更新LotTemplateInfo信息
        /// <summary>
        /// 更新LotTemplateInfo信息
        /// </summary>
        /// <param name="obj">LOT模板信息:不为空</param>
        /// <returns>string:LOT_TEMPLATE_ID</returns>
        public string Update(object obj)
        {
            string pk = string.Empty;
            try
            {
                // Only UpdatedDate is set here. UpdatedBy and the other fields come from the
                // caller as they are.
                LotTemplateInfo lotTemplateInfo = obj as LotTemplateInfo;

                //赋特殊值
                lotTemplateInfo.UpdatedDate = System.DateTime.Now;

                //获取旧信息
                LotTemplateInfo lotTemplateInfoOld = lotTemplateDA.GetLotTemplateByID(lotTemplateInfo.LotTemplateID, dataBaseID[0]);

                //处理更新
                int result = lotTemplateDA.UpdateLotTemplate(lotTemplateInfo, dataBaseID); ;
                // The audit row and the returned ID are produced only when at least one row
                // changed. The row read before the update is the audit's old value.
                if (result > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<LotTemplateInfo>(lotTemplateInfoOld, lotTemplateInfo, AuditAction.Update, pubParasInfo.UserID, "LOT_TEMPLATE", dataBaseID[0]);
                    pk = lotTemplateInfo.LotTemplateID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }

            return pk;
        }
        #endregion

        #region  删除LotTemplateInfo信息

        /// <summary>
        /// 删除LotTemplateInfo信息
        /// </summary>
        /// <param name="LotTemplateID">模板编码集合:不为空</param>
        /// <returns>string:已删除的模板编码，逗号分隔</returns>
        public string Delete(List<string> LotTemplateID)
        {
            // A single transaction covers reading the old rows, the delete and every audit row.
            string pk = string.Empty;
            DataBase dbBase = new DataBase();
            DbConnection conn = dbBase.connection;
            conn.Open();
            //开始事务处理
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                //获取旧信息
                List<LotTemplateInfo> listOldInfo = new List<LotTemplateInfo>();
                LotTemplateInfo lotTemplateInfo = null;
                foreach (string LotTemplateId in LotTemplateID)
                {
                    // Old rows are read in the same order as the IDs, so listOldInfo[i] belongs to
                    // LotTemplateID[i] in the audit loop below.
                    lotTemplateInfo = lotTemplateDA.GetLotTemplateByID(dbBase, tran, LotTemplateId, dataBaseID[0]);
                    listOldInfo.Add(lotTemplateInfo);
                }

                AuditDataBLL auditData = new AuditDataBLL();
                //处理删除
                if (lotTemplateDA.DeleteLotTemplate(dbBase, tran, LotTemplateID, dataBaseID) > 0)
                {
                    // Writes one Delete audit row per requested ID. pk collects the IDs with a
                    // comma after each, and the last comma is then cut: A and B give "A,B," and
                    // then "A,B".
                    for (int i = 0; i < LotTemplateID.Count; i++)
                    {
                        auditData.InsertAuditData<LotTemplateInfo>(dbBase, tran, listOldInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "LOT_TEMPLATE", dataBaseID);
                        pk = pk + LotTemplateID[i] + ",";
                    }
                    pk = pk.Substring(0, pk.Length - 1);
                }

                // On an exception everything rolls back, the error is logged with LogType.BLL, and
                // the connection is closed in finally.
                tran.Commit();
            }
            catch (Exception ex)
            {
                //回滚事务
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // 关闭连接
                conn.Close();
            }

            return pk;
        }
        #endregion
    }
}
