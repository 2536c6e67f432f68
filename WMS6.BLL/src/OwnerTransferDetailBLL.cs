/*
 * Provides the detail-line operations for owner transfers in the database chosen by the warehouse
 * code given at construction: reading one line, inserting, updating and deleting lines. Insert and
 * update first confirm that both the source and the target SKU exist for their owners, and an
 * exception stops the operation if either check fails. Insert and delete run in their own
 * connection and transaction and write audit records for affected rows, while update calls the
 * data-access methods that take no db or transaction arguments. Exceptions are passed to the
 * common error handler, and the transactional methods roll back first.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class OwnerTransferDetailBLL
    {
        /// <summary>
        /// All four data-access objects are static and shared by every instance of this class.
        /// </summary>
        static readonly IOwnerTransferDA transferDA = DataAccess.CreateOwnerTransferDA();

        static readonly IOwnerTransferDetailDA transferDetailDA = DataAccess.CreateOwnerTransferDetailDA();

        static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the database IDs resolved from the warehouse code; only element 0 is read.
        /// </summary>
        List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this field. The write methods read UserID from
        /// it, and delete also reads UserLanguage.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public OwnerTransferDetailBLL()
        { }

        public OwnerTransferDetailBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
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
        /// Runs the same warehouse checks as the string constructor and keeps the caller's
        /// PubParasInfo object once the lookup succeeds.
        /// </summary>
        public OwnerTransferDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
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

        /// <summary>
        /// 根据单据类型和单据编号得到移仓的主体信息(编辑)
        /// </summary>
        /// <param name="transferID"></param>
        /// <returns></returns>
        public OwnerTransferDetailInfo GetOwnerTransferDetailInfoByID(string transferID, string LineID)
        {
            // A detail line is identified by the transfer ID together with its line ID.
            OwnerTransferDetailInfo strOwnerTransferDetailInfo = transferDetailDA.GetOwnerTransferDetailByID(transferID, LineID, dataBaseID[0]);
            return strOwnerTransferDetailInfo;
        }

        /// <summary>
        /// 添加一条明细信息
        /// </summary>
        /// <param name="transferDetailInfo"></param>
        /// <returns></returns>
        public string InsertOwnerTransferDetailInfo(OwnerTransferDetailInfo transferDetailInfo)
        {
            string conReturn = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string returnStr = string.Empty;
            try
            {
                // The creator is copied into UpdatedBy, and both timestamps are set before
                // validation.
                transferDetailInfo.UpdatedBy = transferDetailInfo.CreatedBy;
                transferDetailInfo.CreatedDate = DateTime.Now;
                transferDetailInfo.UpdatedDate = DateTime.Now;
                // A false result from CheckSkuIDUnique means the SKU was not found for that owner,
                // so the insert is abandoned by throwing. The exception goes to the catch below
                // and the transaction is rolled back.
                if (!skuDA.CheckSkuIDUnique(db, trans, transferDetailInfo.FromOwnerID, transferDetailInfo.FromSkuID, dataBaseID[0]))
                {
                    throw new Exception("原货品代码" + transferDetailInfo.FromSkuID + " 不存在！");
                }
                if (!skuDA.CheckSkuIDUnique(db, trans, transferDetailInfo.ToOwnerID, transferDetailInfo.ToSkuID, dataBaseID[0]))
                {
                    throw new Exception("至货品代码" + transferDetailInfo.ToSkuID + " 不存在！");
                }
                if (transferDetailDA.InsertOwnerTransferDetail(db, trans, transferDetailInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    //审计数据
                    auditData.InsertAuditData<OwnerTransferDetailInfo>(null, transferDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "TRANSFER_DETAIL", dataBaseID[0]);
                    // On success, the line ID is returned as text.
                    returnStr = transferDetailInfo.LineID.ToString();
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            return returnStr;
        }

        /// <summary>
        /// 更新一条明细信息
        /// </summary>
        /// <param name="transferDetailInfo"></param>
        /// <returns></returns>
        public string UpdateOwnerTransferDatail(OwnerTransferDetailInfo transferDetailInfo)
        {
            string returnStr = string.Empty;
            try
            {
                // The same two SKU existence checks as the insert, using the overloads without db
                // or transaction arguments.
                if (!skuDA.CheckSkuIDUnique(transferDetailInfo.FromOwnerID, transferDetailInfo.FromSkuID, dataBaseID[0]))
                {
                    throw new Exception("原货品代码" + transferDetailInfo.FromSkuID + " 不存在！");
                }
                if (!skuDA.CheckSkuIDUnique(transferDetailInfo.ToOwnerID, transferDetailInfo.ToSkuID, dataBaseID[0]))
                {
                    throw new Exception("至货品代码" + transferDetailInfo.ToSkuID + " 不存在！");
                }

                // The stored line is read before the update so the audit record can compare it
                // with the new values. The line ID is passed as text.
                OwnerTransferDetailInfo oldTransferDetailInfo = transferDetailDA.GetOwnerTransferDetailByID(transferDetailInfo.TransferID, transferDetailInfo.LineID.ToString(), dataBaseID[0]);
                if (transferDetailDA.UpdateOwnerTransferDetail(transferDetailInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    //审计数据
                    auditData.InsertAuditData<OwnerTransferDetailInfo>(oldTransferDetailInfo, transferDetailInfo, AuditAction.Update, pubParasInfo.UserID, "TRANSFER_DETAIL", dataBaseID[0]);
                    // The result has the form "transfer ID , line ID", for example "T1 , 2".
                    returnStr = transferDetailInfo.TransferID + " , " + transferDetailInfo.LineID;

                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            return returnStr;
        }

        /// <summary>
        /// 删除多条记录
        /// </summary>
        /// <param name="transferIDs"></param>
        /// <returns></returns>
        public string DeleteOwnerTransferDetail(List<string> transferIDs, List<string> LineIDs)
        {
            string returnStr = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // transferIDs and LineIDs are parallel lists, so entry i of each names one line. A
                // length mismatch triggers alert F5300_005 before anything is read.
                if (transferIDs.Count != LineIDs.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5300_005", pubParasInfo.UserLanguage);
                }
                List<OwnerTransferDetailInfo> transferDetailInfoList = new List<OwnerTransferDetailInfo>();
                OwnerTransferDetailInfo transferDetailInfo = null;
                for (int i = 0; i < transferIDs.Count; i++)
                {
                    // Lines are loaded in list order, so transferDetailInfoList[i] is the "before"
                    // image for the pair at index i.
                    transferDetailInfo = transferDetailDA.GetOwnerTransferDetailByID(db, trans, transferIDs[i], LineIDs[i], dataBaseID[0]);
                    transferDetailInfoList.Add(transferDetailInfo);
                }

                AuditDataBLL auditData = new AuditDataBLL();
                // All pairs are deleted in one data-access call, and auditing happens only if rows
                // were affected.
                if (transferDetailDA.DeleteOwnerTransferDetail(db, trans, transferIDs, LineIDs, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < transferIDs.Count; i++)
                    {
                        //审计数据
                        auditData.InsertAuditData<OwnerTransferDetailInfo>(db, trans, transferDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "TRANSFER_DETAIL", dataBaseID[0]);
                        // Each deleted pair adds "ID , line ; ". For two lines of T1 this gives
                        // "T1 , 1 ; T1 , 2 ; ".
                        returnStr += (transferIDs[i] + " , " + LineIDs[i] + " ; ");
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            if (returnStr.Length > 0)
            {
                // Removes only the final character, so "T1 , 1 ; T1 , 2 ; " is returned as "T1 , 1
                // ; T1 , 2 ;".
                return returnStr.Substring(0, returnStr.Length - 1);
            }
            return "";
        }
    }
}
