/*
 * Reads and maintains wave flow detail lines in the warehouse database picked at construction.
 * Inside the same transaction it writes an audit record for every insert, update and delete. Reads
 * call the static data-access object directly. Each write opens a connection, begins a
 * transaction, changes and audits the rows, then commits, or rolls back on error. Write methods
 * take the acting user from pubParasInfo.UserID. Successful writes return line keys in the form
 * "WaveFlowID/LineID".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.DALFactory;

namespace WMS6.BLL
{
    public class WaveFlowDetailBLL
    {
        private static readonly IWaveFlowDA waveFlowDA = DataAccess.CreateWaveFlowDA();
        private static readonly IWaveFlowDetailDA waveFlowDetailDA = DataAccess.CreateWaveFlowDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Set only by the two warehouse-based constructors. The parameterless one leaves it null,
        /// and every method here indexes dataBaseID[0].
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both dataBaseID and pubParasInfo null.
        /// </summary>
        public WaveFlowDetailBLL() { }

        /// <summary>
        /// Alerts C001 when the warehouse lookup returns null and C002 when no warehouse code is
        /// given.
        /// </summary>
        public WaveFlowDetailBLL(string currentWH)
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
        /// The caller's parameters are kept only when the warehouse lookup succeeds. Otherwise the
        /// C001 or C002 alert is shown in the user's language.
        /// </summary>
        public WaveFlowDetailBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }                
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        public DataSet GetAllWaveFlowDetailInfo()
        {
            // Returns the data-access result unchanged, with no exception handling.
            return waveFlowDetailDA.GetAllWaveFlowDetail(dataBaseID[0]);
        }

        public List<WaveFlowDetailInfo> GetWaveFlowDetailInfoByID(string waveFlowID)
        {
            List<WaveFlowDetailInfo> waveFlowDetailInfo = new List<WaveFlowDetailInfo>();
            try
            {
                // On failure, callers get a plain Exception that carries only the original
                // message, not the original exception type.
                waveFlowDetailInfo = waveFlowDetailDA.GetWaveFlowDetailListByID(waveFlowID, dataBaseID[0], pubParasInfo);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return waveFlowDetailInfo;
        }

        public WaveFlowDetailInfo GetWaveFlowDetailInfoByIDLineID(string waveFlowID, string lineID)
        {
            WaveFlowDetailInfo waveFlowDetailInfo = null;
            try
            {
                // The same message-only rethrow applies to the single-line lookup.
                waveFlowDetailInfo = waveFlowDetailDA.GetWaveFlowDetailByIDLineID(waveFlowID, lineID, dataBaseID[0], pubParasInfo);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return waveFlowDetailInfo;
        }

        /// <summary>
        /// 插入波次方案详细信息记录
        /// </summary>
        /// <param name="waveFlowDetailInfo">要插入的波次方案详细信息</param>
        /// <returns>新插入波次方案详细信息的ID</returns>
        public string InsertWaveFlowDetailInfo(WaveFlowDetailInfo waveFlowDetailInfo)
        {
            // This variable holds the target database ID, not a detail ID, and is passed to the
            // insert.
            string strWaveFlowDetailInfoID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string info = string.Empty;
            try
            {
                waveFlowDetailInfo.CreatedBy = pubParasInfo.UserID;
                waveFlowDetailInfo.UpdatedBy = waveFlowDetailInfo.CreatedBy;
                // The audit and the returned key are produced only when the insert reports more
                // than zero affected rows. Otherwise the transaction still commits and the empty
                // string is returned.
                if (waveFlowDetailDA.InsertWaveFlowDetail(dataBase, tran, waveFlowDetailInfo, strWaveFlowDetailInfoID) > 0)
                {
                    // For example, WaveFlowID "W01" with LineID 2 gives "W01/2".
                    info = waveFlowDetailInfo.WaveFlowID + "/" + waveFlowDetailInfo.LineID; 

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // A null old value records a creation. Because it shares the transaction, the
                    // audit row is rolled back along with a failed insert.
                    auditDataBLL.InsertAuditData<WaveFlowDetailInfo>(dataBase, tran, null, waveFlowDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "WAVE_FLOW_DETAIL", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return info;
        }

        /// <summary>
        /// 更新波次方案详细信息记录
        /// </summary>
        /// <param name="WaveFlowDetailInfo">要更新的波次方案详细信息</param>
        /// <returns>更新记录数</returns>
        public string UpdateWaveFlowDetailInfo(WaveFlowDetailInfo waveFlowDetailInfo)
        {
            string strWaveFlowDetailInfoID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string info = string.Empty;
            try
            {
                // Reads the current row inside the same transaction before updating it, so the
                // audit records both the before and after values.
                WaveFlowDetailInfo waveFlowDetailInfoOld = waveFlowDetailDA.GetWaveFlowDetailByIDLineID(dataBase, tran, waveFlowDetailInfo.WaveFlowID, waveFlowDetailInfo.LineID.ToString(), strWaveFlowDetailInfoID, pubParasInfo);

                if (waveFlowDetailDA.UpdateWaveFlowDetail(dataBase, tran, waveFlowDetailInfo, strWaveFlowDetailInfoID) > 0)
                {
                    info = waveFlowDetailInfo.WaveFlowID + "/" + waveFlowDetailInfo.LineID;

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<WaveFlowDetailInfo>(dataBase, tran, waveFlowDetailInfoOld, waveFlowDetailInfo, AuditAction.Update, pubParasInfo.UserID, "WAVE_FLOW_DETAIL", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return info;
        }

        /// <summary>
        /// 删除波次方案详细信息记录
        /// </summary>
        /// <param name="waveFlowID">要删除的波次方案详细信息列表</param>
        /// <returns>删除记录数</returns>
        public string DeleteWaveFlowInfo(List<string> waveFlowID, List<string> lineID)
        {
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string info = string.Empty;
            try
            {
                List<WaveFlowDetailInfo> waveFlowDetailInfoOldlist = new List<WaveFlowDetailInfo>();
                WaveFlowDetailInfo waveFlowDetailInfoOld = null;
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // waveFlowID and lineID are parallel lists, and lineID needs at least as many
                // entries. The old rows are snapshotted in the same order so they can be audited
                // after they are gone.
                for (int j = 0; j < waveFlowID.Count; j++) //获取删除前的记录
                {
                    waveFlowDetailInfoOld = waveFlowDetailDA.GetWaveFlowDetailByIDLineID(dataBase, tran, waveFlowID[j], lineID[j], dataBaseID[0], pubParasInfo);
                    waveFlowDetailInfoOldlist.Add(waveFlowDetailInfoOld);
                }
                // A single call deletes every pair. When the total count is above zero, an audit
                // entry is written for each pair, even one that matched no row.
                if (waveFlowDetailDA.DeleteWaveFlowDetailByID(dataBase, tran, waveFlowID, lineID, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < waveFlowID.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<WaveFlowDetailInfo>(dataBase, tran, waveFlowDetailInfoOldlist[i], null, AuditAction.Delete, pubParasInfo.UserID, "WAVE_FLOW_DETAIL", dataBaseID[0]);
                        info = info + waveFlowID[i] + "/" + lineID[i] + ",";
                    }
                    // Drops the trailing comma, so "W01/1,W01/2," becomes "W01/1,W01/2".
                    info = info.Substring(0, info.Length - 1);
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            // Empty when nothing was deleted or after a rollback.
            return info;
        }
    }
}
