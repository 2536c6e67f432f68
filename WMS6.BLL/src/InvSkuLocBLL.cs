/*
 * Maintains SKU-by-location records keyed by owner, SKU and location, as the IBaseInfoDetail
 * implementation for that table. Reads, inserts, updates and deletes go through IInvSkuLocDA, and
 * inserts first confirm the location through ILocationDA. Each successful change writes an
 * INV_SKU_LOC audit entry through AuditDataBLL, which uses the user ID from pubParasInfo. Insert
 * and update catch every exception, pass it to CommonErrorHandler and then return an empty string.
 * Delete runs its reads, the delete and its audit entries inside one database transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.Common;

namespace WMS6.BLL
{
    public class InvSkuLocBLL : IBaseInfoDetail
    {
        private static readonly WMS6.IDAL.IInvSkuLocDA invSkuLocDA = WMS6.DALFactory.DataAccess.CreateInvSkuLocDA();
        private static readonly WMS6.IDAL.ILocationDA locationDA = WMS6.DALFactory.DataAccess.CreateLocationDA();
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        /// <summary>
        /// Filled only by the warehouse constructors; every data call below indexes its first
        /// entry.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this, and the insert, update and delete audits
        /// read UserID from it, so instances that change data need that constructor.
        /// </summary>
        private WMS6.DataEntity.PubParasInfo pubParasInfo = null;

        #region
        /// <summary>
        /// 构造函数
        /// </summary>
        public InvSkuLocBLL()
        {
        }

        public InvSkuLocBLL(string currentWH)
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public InvSkuLocBLL(WMS6.DataEntity.PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    // The field keeps the caller's object itself.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #endregion 构造函数

        /// <summary>
        /// 商品表属性定义 
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            // Always throws; this member of the interface has no implementation here.
            throw new NotImplementedException("bll层函数未实现");
        }

        /// <summary>
        /// 商品表查询功能(按照输入的查询条件) 
        /// </summary>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            throw new NotImplementedException("bll层函数未实现");
        }

        /// <summary>
        /// 根据id获取详细信息 
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string mainID,string subID)
        {
            throw new NotImplementedException("bll层函数未实现");
        }

        /// <summary>
        /// 根据id获取详细信息 
        /// </summary>
        /// <param name="mainID">货主</param>
        /// <param name="subID">货品</param>
        /// <param name="pk3">货位</param>
        /// <returns></returns>
        public object GetDetailInfoByID(string mainID,string subID, string pk3)
        {
            // Arguments go straight through in owner, SKU, location order, the same key order used
            // by GetInvSkuLocByID in UpdateDetail.
            return invSkuLocDA.GetInvSkuLocByID(mainID, subID, pk3, dataBaseID[0]);
        }

        /// <summary>
        /// 新建商品明细信息 
        /// </summary>
        /// <param name="obj">明细信息</param>
        /// <returns>货位</returns>
        public string InsertDetail(object obj)
        {
            // The as-cast yields null for any other type, and then nothing is written and the
            // empty string is returned.
            WMS6.DataEntity.InvSkuLocInfo invSkuLocInfo = obj as WMS6.DataEntity.InvSkuLocInfo;
            string resStr = string.Empty;
            try
            {
                if (invSkuLocInfo != null)
                {
                    // A new row records its creator as its last updater too.
                    invSkuLocInfo.UpdatedBy = invSkuLocInfo.CreatedBy;
                    // A false result means the location was not found, and the insert is abandoned
                    // with an error naming that location.
                    if (!locationDA.CheckLocationIDUnique(invSkuLocInfo.Loc,dataBaseID[0]))
                    {
                        throw new Exception("货位 " + invSkuLocInfo.Loc + " 不存在,请重新输入!");
                    }
                    // A true result means the owner, SKU and location combination already exists,
                    // so duplicates are rejected before any insert.
                    if (invSkuLocDA.CheckInvSkuLocIDUnique(invSkuLocInfo.OwnerID, invSkuLocInfo.SkuID,invSkuLocInfo.Loc,dataBaseID[0]))
                    {
                        throw new Exception("货位 " + invSkuLocInfo.Loc + " 货主 " + invSkuLocInfo.OwnerID + " 货品 " + invSkuLocInfo.SkuID + " 已经存在,请重新输入!");
                    }
                    else
                    {
                        // The audit entry, with no old value, is written and the location returned
                        // only when the insert reports at least one affected row.
                        if (invSkuLocDA.InsertInvSkuLoc(invSkuLocInfo, dataBaseID[0]) > 0)
                        {
                            WMS6.BLL.AuditDataBLL auditDataBLL = new WMS6.BLL.AuditDataBLL();
                            auditDataBLL.InsertAuditData<WMS6.DataEntity.InvSkuLocInfo>(null, invSkuLocInfo, WMS6.DataEntity.AuditAction.Insert, pubParasInfo.UserID,"INV_SKU_LOC",dataBaseID[0]);
                            resStr = invSkuLocInfo.Loc;
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                // Validation failures end up here as well, so the caller sees only an empty return
                // value.
                CommonErrorHandler.ErrorHandler(exe, LogType.Error);
            }
            return resStr;
        }

        /// <summary>
        /// 更新商品明细信息 
        /// </summary>
        /// <param name="obj">明细信息</param>
        /// <returns>货位</returns>
        public string UpdateDetail(object obj)
        {
            string resStr = string.Empty;
            try
            {
                // A null or wrongly typed obj leads to a NullReferenceException on the next line,
                // which the catch below handles.
                WMS6.DataEntity.InvSkuLocInfo invSkuLocInfo = obj as WMS6.DataEntity.InvSkuLocInfo;

                // The current row is read before the update so the audit can store both the before
                // and after values.
                WMS6.DataEntity.InvSkuLocInfo oldInvSkuLocInfo = invSkuLocDA.GetInvSkuLocByID(invSkuLocInfo.OwnerID,invSkuLocInfo.SkuID,invSkuLocInfo.Loc,dataBaseID[0]);
                if (invSkuLocDA.UpdateInvSkuLoc(invSkuLocInfo,dataBaseID[0]) > 0)
                {
                    WMS6.BLL.AuditDataBLL auditDataBLL = new WMS6.BLL.AuditDataBLL();
                    auditDataBLL.InsertAuditData<WMS6.DataEntity.InvSkuLocInfo>(oldInvSkuLocInfo, invSkuLocInfo, WMS6.DataEntity.AuditAction.Update, pubParasInfo.UserID,"INV_SKU_LOC",dataBaseID[0]);
                    resStr = invSkuLocInfo.Loc;
                }
            }
            catch (Exception exe)
            {
                CommonErrorHandler.ErrorHandler(exe, LogType.Error);
            }
            return resStr;
        }

        /// <summary>
        /// 删除货品货位信息 
        /// </summary>
        /// <param name="mainID">货主列表</param>
        /// <param name="subId">货品列表</param>
        /// <param name="pk3">货位列表</param>
        /// <returns>已删除记录的描述</returns>
        public string DeleteDetail(List<string> mainID,List<string> subId,List<string> pk3)
        {
            string resStr = string.Empty;
            // This one connection and transaction are passed to every read, the delete and every
            // audit insert, so they commit or roll back together.
            WMS6.DBUtility.DataBase dataBase = new WMS6.DBUtility.DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;

            connection.Open();
            System.Data.Common.DbTransaction transaction = connection.BeginTransaction();

            try
            {
                List<WMS6.DataEntity.InvSkuLocInfo> tempInfo = new List<WMS6.DataEntity.InvSkuLocInfo>();
                WMS6.DataEntity.InvSkuLocInfo oldtmpInfo = null;
                // The three lists are parallel: entry i of each forms one key, so subId and pk3
                // need at least mainID.Count entries.
                for (int i = 0; i < mainID.Count; i++)
                {
                    oldtmpInfo = invSkuLocDA.GetInvSkuLocByID(dataBase, transaction, mainID[i], subId[i],pk3[i],dataBaseID[0]);
                    tempInfo.Add(oldtmpInfo);
                }


                WMS6.BLL.AuditDataBLL auditDataBLL = new WMS6.BLL.AuditDataBLL();
                // All keys are deleted in a single call, and audit entries are written only if
                // that call reports more than zero rows.
                if (invSkuLocDA.DeleteInvSkuLoc(dataBase, transaction, mainID, subId,pk3,dataBaseID[0]) > 0)
                {
                    for (int i = 0; mainID.Count > i; i++)
                    {
                        // tempInfo[i] lines up with key i because the loop above added records in
                        // the same order.
                        auditDataBLL.InsertAuditData<WMS6.DataEntity.InvSkuLocInfo>(dataBase, transaction, tempInfo[i], null, WMS6.DataEntity.AuditAction.Delete, pubParasInfo.UserID, "INV_SKU_LOC", dataBaseID[0]);
                        // For example, owner O1, SKU S1 and location L1 append " 货主 O1货品 S1货位L1; "
                        // to the result.
                        resStr += " 货主 " + mainID[i] + "货品 " + subId[i] + "货位" + pk3[i] + "; ";
                    }
                }
                transaction.Commit();
            }
            catch (Exception exe)
            {
                // Undoes the delete and any audit rows already written in this transaction.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(exe, LogType.Error);
            }
            finally
            {
                // Runs on success and failure alike, so the connection opened above is always
                // closed.
                connection.Close();
            }
            return resStr;
        }

        /// <summary>
        /// 更新商品明细启用,禁用状态信息 
        /// </summary>
        /// <param name="mainID">商品编码列表</param>
        /// <param name="subId">货主编码</param>
        /// <param name="isActive">禁用状态信息</param>
        /// <returns>商品编码列表</returns>
        public string UpdateIsActive(List<string> mainID,List<string> subId, string isActive)
        {
            // Always throws; enabling or disabling these records is not implemented in this class.
            throw new NotImplementedException();
        }
    }
}
