/*
 * Business layer for system code detail records, keyed by a code type and a code. A constructor
 * turns the warehouse into a list of database IDs: entry 0 is used for reads, the full list for
 * writes. Inserts, updates and deletes record audit rows for SYS_CODE_DETAIL through AuditDataBLL,
 * and deletes run inside one transaction. Insert, update and delete read pubParasInfo.UserID and
 * UserLanguage with no fallback, and the query passes pubParasInfo to the data layer, so callers
 * are expected to use the PubParasInfo constructor.
 */
using System;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;
using System.Data;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class SysCodeDetailBLL : IBaseInfoDetail
    {
        private static readonly ISysCodeDetailDA sysCodeDetailDA = DataAccess.CreateSysCodeDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Null when the warehouse code is empty or the lookup fails. Every data method then reads
        /// entry 0, or passes the whole list for writes.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public SysCodeDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // An empty warehouse code calls the alert helper with C002. A null lookup result
                // calls it with C001.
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

        public SysCodeDetailBLL(PubParasInfo tempPubParasInfo)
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
                    // Kept only after a successful lookup. It is the sole source of UserID and
                    // UserLanguage for the write methods.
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
        ///根据查询条件动态生成语句获得查询出来的数据列表
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            SysCodeDetailQueryEntity queryEntity = obj as SysCodeDetailQueryEntity;
            List<string> conditionWhList = new List<string>();

            if (!String.IsNullOrEmpty(queryEntity.IsActive))
            {
                // The condition is the column name followed by the IsActive text as given. The
                // query entity and pubParasInfo are passed along with it.
                conditionWhList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }

            DataSet ds = sysCodeDetailDA.GetSysCodeDetailByQueryList(conditionWhList, queryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据主键获得详细信息
        /// </summary>
        /// <param name="sysCodeType"></param>
        /// <param name="sysCode"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public object GetDetailInfoByID(string sysCodeType, string sysCode, string pk3)
        {
            // The lookup uses only the code type and code; pk3 does not reach the data layer.
            SysCodeDetailInfo codeDetailInfo = sysCodeDetailDA.GetSysCodeDetailByID(sysCodeType, sysCode, dataBaseID[0]);
            return codeDetailInfo;
        }

        /// <summary>
        /// 插入数据表;先检索检索单表中有没有对应数据，如果有返回提示，没有则插入新数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            string returnStr = string.Empty;
            try
            {
                SysCodeDetailInfo sysCodeDetailInfo = obj as SysCodeDetailInfo;
                // The uniqueness check takes the code first and the type second, the reverse of
                // GetSysCodeDetailByID. A duplicate calls the alert helper with F1800_001 and the
                // code.
                if (sysCodeDetailDA.CheckSysCodeDetailIDUnique(sysCodeDetailInfo.SysCode, sysCodeDetailInfo.SysCodeType, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F1800_001", pubParasInfo.UserLanguage, new List<string>() { sysCodeDetailInfo.SysCode });
                }

                // A new row records its creator as its last editor, with both dates set to the
                // current time.
                sysCodeDetailInfo.CreatedDate = DateTime.Now;
                sysCodeDetailInfo.UpdatedDate = DateTime.Now;
                sysCodeDetailInfo.UpdatedBy = sysCodeDetailInfo.CreatedBy;
                // A positive count means the insert succeeded. Only then is an audit entry with no
                // old image written and the code returned.
                if (sysCodeDetailDA.InsertSysCodeDetail(sysCodeDetailInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData(null, sysCodeDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "SYS_CODE_DETAIL", dataBaseID[0]);
                    returnStr = sysCodeDetailInfo.SysCode;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnStr;
        }

        /// <summary>
        /// 修改代码定义类型明细数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            string returnStr = string.Empty;
            try
            {
                SysCodeDetailInfo sysCodeDetailInfo = obj as SysCodeDetailInfo;

                //审计信息 
                SysCodeDetailInfo oldSysCodeDetailInfo = sysCodeDetailDA.GetSysCodeDetailByID(sysCodeDetailInfo.SysCodeType, sysCodeDetailInfo.SysCode, dataBaseID[0]);

                if (sysCodeDetailDA.UpdateSysCodeDetail(sysCodeDetailInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData(oldSysCodeDetailInfo, sysCodeDetailInfo, AuditAction.Update, pubParasInfo.UserID, "SYS_CODE_DETAIL", dataBaseID[0]);
                    // Update returns the code type, while insert returns the code itself.
                    returnStr = sysCodeDetailInfo.SysCodeType;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnStr;
        }

        /// <summary>
        /// 删除数据表具体要删除的信息
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subId"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string returnStr = string.Empty;

            // One transaction covers the old-row reads, the delete and the audit rows. Rollback on
            // error and closing the connection in finally keep the connection from staying open.
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction transaction = connection.BeginTransaction();
            try
            {
                List<SysCodeDetailInfo> oldSysCodeDetailInfoList = new List<SysCodeDetailInfo>();
                SysCodeDetailInfo oldSysCodeDetailInfo = null;

                //审计信息 
                for (int i = 0; i < mainID.Count; i++)
                {
                    // Rows are read by type and code in input order, so
                    // oldSysCodeDetailInfoList[i] matches the key at index i.
                    oldSysCodeDetailInfo = sysCodeDetailDA.GetSysCodeDetailByID(dataBase, transaction, mainID[i], subId[i], dataBaseID[0]);
                    oldSysCodeDetailInfoList.Add(oldSysCodeDetailInfo);
                }

                AuditDataBLL auditBLL = new AuditDataBLL();
                // The delete is keyed by type and code only; pk3 is not passed.
                if (sysCodeDetailDA.DeleteSysCodeDetail(dataBase, transaction, mainID, subId, dataBaseID) > 0)
                {
                    // This loop runs to subId.Count and indexes the old-row list with the same i,
                    // so subId may not hold more items than mainID.
                    for (int i = 0; subId.Count > i; i++)
                    {
                        auditBLL.InsertAuditData(dataBase, transaction, oldSysCodeDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "SYS_CODE_DETAIL", dataBaseID);
                        // Only codes go into the result. For example, deleted codes A and B build
                        // "A,B," before the trailing comma is removed.
                        returnStr += subId[i] + ",";
                    }
                }

                // Commit also runs when nothing was deleted, and the result is then empty.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback undoes the delete together with any audit rows already written in
                // this transaction.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            if (returnStr.Length > 0)
            {
                return returnStr.Substring(0, returnStr.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取所有的系统代码明细
        /// </summary>
        public DataSet GetAllDetailInfo()
        {
            // Reads every detail row from the first database of the warehouse.
            return sysCodeDetailDA.GetAllSysCodeDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 获取一个代码类型的明细
        /// </summary>
        public List<object> GetDetailInfoListByID(string sysCodeType, string subID)
        {
            // Fetches all details for the code type; subID is not passed. Null is returned instead
            // of an empty list when there are none.
            List<SysCodeDetailInfo> sysCodeDetailInfos = sysCodeDetailDA.GetSysCodeDetailByID(sysCodeType, dataBaseID[0]);
            List<object> detailInfos = null;
            if (sysCodeDetailInfos != null && sysCodeDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                for (int i = 0; i < sysCodeDetailInfos.Count; i++)
                {
                    detailInfos.Add(sysCodeDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        /// <summary>
        /// Changing the active flag through this interface is not offered here; every call throws
        /// NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
