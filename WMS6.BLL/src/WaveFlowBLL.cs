/**************************************************
 * 类名：WaveFlowBLL
 * 功能：表[WAVE_FLOW] 与表[WAVE_FLOW_DETAIL]的操作
 **************************************************/
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;
namespace WMS6.BLL
{


    /// <summary>
    /// 表[WAVE_FLOW] BLL
    /// </summary>
    public class WaveFlowBLL
    {
        /// <summary>
        /// DA
        /// </summary>
        private static readonly IWaveFlowDA waveFlowDA = DataAccess.CreateWaveFlowDA();
        /// <summary>
        /// Detail rows are loaded, inserted and deleted next to their header through this DA, and
        /// in the same transaction as the header where one is open.
        /// </summary>
        private static readonly IWaveFlowDetailDA waveFlowDetailDA = DataAccess.CreateWaveFlowDetailDA();

        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Filled by the warehouse constructors. It stays null after the parameterless constructor
        /// or a failed lookup, and every method that indexes dataBaseID[0] then fails.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 语言参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both fields null. Such an instance cannot reach the data methods without failing
        /// on dataBaseID[0].
        /// </summary>
        public WaveFlowBLL() { 
        
        }

        /// <summary>
        /// 构造方法
        /// 获取物理库编号
        /// </summary>
        /// <param name="currentWH">登入的逻辑仓库编号</param>
        public WaveFlowBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // This overload also leaves pubParasInfo null, while insert, update and delete
                // read pubParasInfo.UserID.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                return;
            }
            PublicMethod.GetInstance().ShowAlertMessage("C002");
            return;
        }

        public WaveFlowBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // On success, the caller's PubParasInfo is kept. It supplies the user ID for
                // CreatedBy, UpdatedBy and the audit entries.
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    //获取物理仓库编号失败
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
                return;
            }
            //物理仓库编号为空
            PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            return;
        }

        /// <summary>
        /// 获取所有波次流程信息列表
        /// </summary>
        /// <returns>波次流程信息数据集</returns>
        public DataSet GetAllWaveFlowInfo()
        {
            // Returns every wave flow header row from the first physical database.
            return waveFlowDA.GetAllWaveFlow(dataBaseID[0]);
        }

        /// <summary>
        /// 通过查询实体查询波次流程信息列表
        /// </summary>
        /// <param name="waveFlowQueryEntity">波次流程查询实体类</param>
        /// <returns>符合查询条件的波次流程信息数据集</returns>
        public DataSet GetWaveFlowInfoByQueryEntity(WaveFlowQueryEntity waveFlowQueryEntity)
        {
            // WaveFlowID and Descr fragments take the entity text exactly as given after the
            // column name.
            List<string> queryColumn = new List<string>();
                //判断是否输入了波次流程编号
                if (!string.IsNullOrEmpty(waveFlowQueryEntity.WaveFlowID))
                {
                    queryColumn.Add(" WAVE_FLOW_ID " + waveFlowQueryEntity.WaveFlowID);
                }
                //判断是否输入了描述
                if (!string.IsNullOrEmpty(waveFlowQueryEntity.Descr))
                {
                    queryColumn.Add(" DESCR " + waveFlowQueryEntity.Descr);
                }
                //判断是否输入了是否启用
                if (!string.IsNullOrEmpty(waveFlowQueryEntity.IsActive))
                {
                    //如果被选中最终查询“是否启用”包含"Y"
                    queryColumn.Add(" IS_ACTIVE='" + waveFlowQueryEntity.IsActive.Replace("'", "''") + "'");
                }
            // IS_ACTIVE is the one fragment built as a complete comparison, with single quotes
            // doubled. For example, "Y" yields " IS_ACTIVE='Y'" and O'K becomes 'O''K'. Unlike
            // other queries, this DA call receives no pubParasInfo.
            DataSet ds = waveFlowDA.GetWaveFlowByQueryList(queryColumn, waveFlowQueryEntity, dataBaseID[0]);
            return ds;
        }
        /// <summary>
        /// 通过主键查询波次流程信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>符合查询条件的波次流程信息</returns>
        public WaveFlowInfo GetWaveFlowInfoByID(string id)
        {
            WaveFlowInfo waveFlowInfo = null;
            try
            {
                // Reads the header outside any transaction.
                waveFlowInfo = waveFlowDA.GetWaveFlowByID(id, dataBaseID[0]);
                // Details are loaded only when a header was found. Otherwise the method returns
                // null with no detail lookup.
                if (waveFlowInfo != null)
                {
                    waveFlowInfo.WaveFlowDetailInfos = waveFlowDetailDA.GetWaveFlowDetailListByID(id, dataBaseID[0],pubParasInfo);
                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception that carries only the message. The original
                // exception type, inner exception and stack trace do not reach the caller.
                throw new Exception(ex.Message);
            }
            return waveFlowInfo;
        }
        /// <summary>
        /// 新建波次流程信息
        /// </summary>
        /// <param name="waveFlowInfo">新建波次流程信息</param>
        /// <returns>执行结果（WaveFlowID）</returns>
        public string InsertWaveFlowInfo(WaveFlowInfo waveFlowInfo)
        {

            //只要判断非空或者不为NULL，就说明用户输入WAVE_FLOW_ID且需要判断唯一性，否则让系统自动生成
            if (!string.IsNullOrEmpty(waveFlowInfo.WaveFlowID))
            {
                // A true result from CheckWaveFlowIDUnique is treated as the ID already existing.
                // The method throws before any connection is opened, so nothing needs to be rolled
                // back.
                if (waveFlowDA.CheckWaveFlowIDUnique(waveFlowInfo.WaveFlowID, dataBaseID[0]))
                {
                    //此波次流程已存在, 请重新输入或为空系统自动生成!
                    throw new Exception("此波次流程已存在,请重新输入或为空系统自动生成!");
                }
            }
            // The remaining steps share one transaction and the first database ID.
            string dataBaseId = dataBaseID[0];

            #region ++事务++
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            string id = string.Empty;
            try
            {
                //还没输入的情况下系统自动生成WeaveFlowID
                if (string.IsNullOrEmpty(waveFlowInfo.WaveFlowID))
                {
                    // Runs inside the same transaction as the insert, and only when the caller
                    // left WaveFlowID empty.
                    waveFlowInfo.WaveFlowID = commonMethod.GenNextNumStr(dataBase, dbTransaction, "WAVE_FLOW", dataBaseId);
                }
                // CreatedBy is always replaced with the session user, and UpdatedBy copies it. Any
                // value the caller put there is discarded.
                waveFlowInfo.CreatedBy = pubParasInfo.UserID;
                waveFlowInfo.UpdatedBy = waveFlowInfo.CreatedBy;
                // Details and the audit row are written only after the header insert reports at
                // least one row.
                if (waveFlowDA.InsertWaveFlow(dataBase, dbTransaction, waveFlowInfo, dataBaseId) > 0)
                {
                    id = waveFlowInfo.WaveFlowID;
                    //新建波次流程详细
                    if (waveFlowInfo.WaveFlowDetailInfos != null && waveFlowInfo.WaveFlowDetailInfos.Count > 0)
                    {
                        foreach (WaveFlowDetailInfo detailInfo in waveFlowInfo.WaveFlowDetailInfos)
                        {
                            detailInfo.CreatedBy = pubParasInfo.UserID;
                            detailInfo.UpdatedBy = detailInfo.CreatedBy;
                            // Each detail gets the final header ID, which matters when the ID was
                            // generated above. The row counts of detail inserts are not checked,
                            // but an exception from any of them rolls back the whole set.
                            detailInfo.WaveFlowID = id;
                            waveFlowDetailDA.InsertWaveFlowDetail(dataBase, dbTransaction, detailInfo, dataBaseId);
                        }

                    }

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // A single audit entry is written for the header object, which still holds its
                    // detail list. No separate audit rows are written for details.
                    auditDataBLL.InsertAuditData<WaveFlowInfo>(dataBase, dbTransaction, null, waveFlowInfo, AuditAction.Insert, pubParasInfo.UserID, "WAVE_FLOW", dataBaseID[0]);
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                dbConnection.Close();
            }
            #endregion
            // Empty when the header insert reported no rows or when an exception was handled.
            return id;
        }
        /// <summary>
        /// 修改波次流程信息
        /// </summary>
        /// <param name="waveFlowInfo">修改波次流程信息</param>
        /// <returns>执行结果（WaveFlowID）</returns>
        public string UpdateWaveFlowInfo(WaveFlowInfo waveFlowInfo)
        {
            // Updates only the header row. The WaveFlowDetailInfos on the passed object are not
            // written.
            string dataBaseId = dataBaseID[0];
            #region ++事务++
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            string id = string.Empty;
            try
            {
                //变更之前的波次流程信息
                WaveFlowInfo oldWaveFlowInfo = waveFlowDA.GetWaveFlowByID(dataBase, dbTransaction, waveFlowInfo.WaveFlowID, dataBaseID[0]);

                // The before image is read in the same transaction, ahead of this update, so the
                // audit compares the stored row with the new one.
                if (waveFlowDA.UpdateWaveFlow(dataBase, dbTransaction, waveFlowInfo, dataBaseId) > 0)
                {
                    id = waveFlowInfo.WaveFlowID;

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<WaveFlowInfo>(dataBase, dbTransaction, oldWaveFlowInfo, waveFlowInfo, AuditAction.Update, pubParasInfo.UserID, "WAVE_FLOW", dataBaseID[0]);
                }
                // Commit runs even when no row changed, and the result then stays empty.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                dbConnection.Close();
            }
            #endregion
            // Returns WaveFlowID only when the update reported at least one row.
            return id;
        }
        /// <summary>
        /// 删除波次流程信息
        /// </summary>
        /// <param name="IDS">波次流程IDS</param>
        /// <returns>执行结果</returns>
        public string DeleteWaveFlowInfo(List<string> IDS)
        {
            #region ++事务++
            // Header reads, header delete, audit rows and detail delete all share this one
            // transaction.
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            string returnValue = string.Empty;
            try
            {
                List<WaveFlowInfo> oldWaveFlowInfos = new List<WaveFlowInfo>();
                WaveFlowInfo oldWaveFlowInfo = null;
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Old headers are read in IDS order, so oldWaveFlowInfos[i] pairs with IDS[i] in
                // the audit loop.
                foreach (string id in IDS)
                {
                    oldWaveFlowInfo = waveFlowDA.GetWaveFlowByID(dataBase, dbTransaction, id, dataBaseID[0]);
                    oldWaveFlowInfos.Add(oldWaveFlowInfo);
                }

                // The audit rows, the returned list and the detail delete all depend on the header
                // delete reporting at least one row.
                if (waveFlowDA.DeleteWaveFlow(dataBase, dbTransaction, IDS,dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<WaveFlowInfo>(dataBase, dbTransaction,oldWaveFlowInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "WAVE_FLOW", dataBaseID[0]);
                        returnValue = returnValue + IDS[i] + ",";
                    }
                    // For example, IDS ["W1","W2"] returns "W1,W2". Detail rows for every listed
                    // ID are then deleted in the same transaction.
                    returnValue = returnValue.Substring(0, returnValue.Length - 1);
                    //删除关联的波次流程详细信息
                    waveFlowDetailDA.DeleteWaveFlowDetail(dataBase, dbTransaction, IDS, dataBaseID[0]);
                }

                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the header delete, the detail delete and any audit rows together.
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                dbConnection.Close();
            }
            #endregion
            // Empty when nothing was deleted or when an exception was handled.
            return returnValue;
        }
    }
}
