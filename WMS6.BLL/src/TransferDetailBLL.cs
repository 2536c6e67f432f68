/*
 * Handles the detail lines of a material transfer in the warehouse database chosen in the
 * constructor. It reads one line, inserts a line, updates a line and deletes several lines, and
 * writes an audit record for each change. Insert and delete share one connection and transaction
 * from DataBase: they commit at the end or roll back on any exception. Update uses the data access
 * overloads that take no transaction. Insert and update both apply the LPN duplicate setting and
 * work out the target lot from the line's lot attributes before saving. Methods that write audit
 * data read pubParasInfo.UserID, so the instance must be built with the PubParasInfo constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;

using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 物料转移页面 BLL
    /// </summary>
    public class TransferDetailBLL
    {
        #region 定义常量
        /// <summary>
        /// These data access objects are static and shared by every instance of this class; each
        /// call passes the database ID explicitly.
        /// </summary>
        private static readonly ITransferDA transferDA = DataAccess.CreateTransferDA();
        private static readonly ITransferDetailDA transferDetailDA = DataAccess.CreateTransferDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        #endregion

        #region 定义字段以及变量
        /// <summary>
        /// 当前库ID
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// 登录的用户信息
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion


        #region 构造函数
        //页面加载时デフォルト方法
        public TransferDetailBLL()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前库ID</param>
        public TransferDetailBLL(string currentWH)
        {
            // An empty warehouse skips the lookup and leaves dataBaseID null, and so does a null
            // result from GetDataBaseID. Every data method indexes dataBaseID[0], so all of them
            // need this lookup to succeed.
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
        /// Performs the same lookup as the string constructor, but the alerts use the user's
        /// language. The login info is kept only when the lookup succeeds; on either alert path
        /// pubParasInfo stays null.
        /// </summary>
        public TransferDetailBLL(PubParasInfo tempPubParasInfo)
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

        #region 公：根据指定ID得到物料转移消息
        /// <summary>
        /// 功能描述：根据指定物料转移ID和行号得到物料转移明细信息
        /// </summary>     
        /// <param name="transferID">物料转移ID</param>
        /// <param name="LineID">行号</param>
        /// <returns>对应的物料转移明细信息</returns>
        public TransferDetailInfo GetTransferDetailInfoByID(string transferID, string LineID)
        {
            // Returns whatever the data layer gives for the pair, with no null check here.
            TransferDetailInfo transferDetailInfo = transferDetailDA.GetTransferDetailByID(transferID, LineID, dataBaseID[0]);
            return transferDetailInfo;
        }
        #endregion

        /// <summary>
        /// 物料转移WCS 插入物料转移明细
        /// </summary>
        /// <param name="transferDetailInfo"></param>
        /// <returns></returns>
        public string InsertTransferDetailInfo(TransferDetailInfo transferDetailInfo)
        {
            // Only element 0 of dataBaseID is used, as the key passed to each data access call.
            string connString = dataBaseID[0];
            DataBase db = new DataBase();
            System.Data.Common.DbConnection conn = db.connection;
            // The connection is opened before the try, so a failure to open it or to begin the
            // transaction is not handled by this method's catch. Once the try is entered, finally
            // always closes the connection.
            conn.Open();
            //开始事务
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            string str = string.Empty;
            try
            {
                //获得用户配置参数：LPN是否允许重复
                SysSettingInfo tmpSysSetting = sysSettingDA.GetSysSettingByID(db, tran, "LPNWhetherToallowDuplicate", connString, pubParasInfo);

                if (tmpSysSetting != null)
                {
                    if (tmpSysSetting.Value == "N")
                    {
                        // A true result means ToLpnID is already in use, as the thrown message
                        // says. The throw jumps to the catch, which rolls back, so nothing from
                        // this call is kept.
                        if (lpnDA.CheckLpnIDUnique(db, tran, transferDetailInfo.ToLpnID, connString))
                        {
                            throw new Exception("LPN已经存在,请重新输入!");
                        }
                    }
                }                

                transferDetailInfo.UpdatedBy = transferDetailInfo.CreatedBy;
                // The created and updated dates come from two separate DateTime.Now reads, so they
                // can differ slightly.
                transferDetailInfo.CreatedDate = DateTime.Now;
                transferDetailInfo.UpdatedDate = DateTime.Now;
               
               
                InboundHelper inboundHelper = new InboundHelper();
                // The lot for the target owner and SKU is worked out from TransferLotInfo on the
                // same transaction, with UpdatedBy as the user. It is stored in ToLot so the
                // inserted line refers to it.
                string lotNum = inboundHelper.CheckLotAttributeInfo(db, tran, transferDetailInfo.TransferLotInfo, transferDetailInfo.ToOwnerID, transferDetailInfo.ToSkuID, connString,transferDetailInfo.UpdatedBy);                
                transferDetailInfo.ToLot = lotNum;

                // The audit record and the returned line number are produced only when the insert
                // reports at least one affected row. With zero rows the transaction still commits
                // and the result is an empty string.
                if (transferDetailDA.InsertTransferDetail(db, tran, transferDetailInfo, dataBaseID[0]) > 0)
                {
                    //记录审计数据
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // This audit overload is called without db and tran, unlike the audit calls in
                    // DeleteTransferDetail.
                    auditDataBLL.InsertAuditData<TransferDetailInfo>(null, transferDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "TRANSFER_DETAIL", dataBaseID[0]);

                    str = transferDetailInfo.LineID.ToString();
                }

                // Commit comes after the audit call; an exception anywhere before it rolls back
                // the inserted line.
                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                // After the rollback the error goes to ErrorHandler. If that returns, the method
                // returns str: empty, or the line number if the failure came at Commit.
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            return str;
        }

        /// <summary>
        /// 物料转移 WCS更新物料转移明细和审计数据
        /// </summary>
        /// <param name="transferDetailInfo"></param>
        /// <returns></returns>
        public string UpdateTransferDatail(TransferDetailInfo transferDetailInfo)
        {
            string str = string.Empty;
            try
            {

                //获得用户配置参数：LPN是否允许重复
                SysSettingInfo tmpSysSetting = sysSettingDA.GetSysSettingByID("LPNWhetherToallowDuplicate", dataBaseID[0], pubParasInfo);

                if (tmpSysSetting != null)
                {
                    if (tmpSysSetting.Value == "N")
                    {
                        if (lpnDA.CheckLpnIDUnique(transferDetailInfo.ToLpnID, dataBaseID[0]))
                        {
                            throw new Exception("LPN已经存在,请重新输入!");
                        }
                    }
                } 


                // The stored line is read before the update so the audit record can hold both the
                // old and the new values.
                TransferDetailInfo oldTransferDetailInfo = transferDetailDA.GetTransferDetailByID(transferDetailInfo.TransferID, transferDetailInfo.LineID.ToString(), dataBaseID[0]);

                InboundHelper inboundHelper = new InboundHelper();
                // Unlike insert, this lot lookup runs outside a transaction and receives
                // pubParasInfo.UserID as the user instead of the line's UpdatedBy.
                string oldLotNum = inboundHelper.CheckLotAttributeInfo(transferDetailInfo.TransferLotInfo, transferDetailInfo.ToOwnerID, transferDetailInfo.ToSkuID, dataBaseID[0], pubParasInfo.UserID);

                transferDetailInfo.ToLot = oldLotNum;
                //更新物料转移信息
                if (transferDetailDA.UpdateTransferDetail(transferDetailInfo, dataBaseID[0]) > 0)
                {
                    //记录审计数据
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<TransferDetailInfo>(oldTransferDetailInfo, transferDetailInfo, AuditAction.Update, pubParasInfo.UserID, "TRANSFER_DETAIL", dataBaseID[0]);

                    // Example: TransferID "T1" with LineID 3 gives "T1 , 3". The string stays
                    // empty when no row was updated or when an exception was handled.
                    str = transferDetailInfo.TransferID + " , " + transferDetailInfo.LineID;
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            return str;
        }

        /// <summary>
        /// 物料转移 WCS删除物料转移明细和审计数据
        /// </summary>
        /// <param name="transferIDs"></param>
        /// <param name="LineIDs"></param>
        /// <returns></returns>
        public string DeleteTransferDetail(List<string> transferIDs, List<string> LineIDs)
        {
            string str = string.Empty;
            //得到数据库Connection
            DataBase db = new DataBase();
            System.Data.Common.DbConnection conn = db.connection;
            conn.Open();
            //开始事务
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The two lists are parallel: transferIDs[i] pairs with LineIDs[i], and both loops
                // below walk transferIDs.Count entries.
                if (transferIDs.Count != LineIDs.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5300_005", pubParasInfo.UserLanguage);
                }
                List<TransferDetailInfo> transferDetailInfos = new List<TransferDetailInfo>();
                TransferDetailInfo transferDetailInfo = null;
                for (int i = 0; i < transferIDs.Count; i++)
                {
                    // Each line is read inside the transaction before the delete, so its last
                    // state can be written to the audit as the old value.
                    transferDetailInfo = transferDetailDA.GetTransferDetailByID(db, tran, transferIDs[i], LineIDs[i], dataBaseID[0]);
                    transferDetailInfos.Add(transferDetailInfo);
                }
                //记录审计数据
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // One call deletes all pairs. Audit rows and the result string are built only when
                // that call reports affected rows.
                if (transferDetailDA.DeleteTransferDetail(db, tran, transferIDs, LineIDs, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < transferIDs.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<TransferDetailInfo>(db, tran, transferDetailInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "TRANSFER_DETAIL", dataBaseID[0]);

                        // Each pair appends "ID , line ; ", in input order.
                        str += transferIDs[i] + " , " + LineIDs[i] + " ; ";
                    }
                }

                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            // The trim removes only the last character. Example: pairs (T1,1) and (T2,2) build "T1
            // , 1 ; T2 , 2 ; ", which is returned as "T1 , 1 ; T2 , 2 ;".
            if (str.Length > 0)
                return str.Substring(0, str.Length - 1);
            else
                return "";
        }
    }
}
