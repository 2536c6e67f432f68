/*
 * Manages system code types together with their detail rows under the IBaseInfo contract. Each
 * instance is bound to the database IDs resolved from a warehouse. Lookups and filtered searches
 * pass the stored PubParasInfo down to the code DA. Insert and Delete handle the header and all
 * its details on a single connection and transaction, auditing each row under "SYS_CODE" or
 * "SYS_CODE_DETAIL", while Update touches only the header without a transaction. Exceptions are
 * caught, rolled back where a transaction exists, and logged.
 */
#region Defined included classes
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DALFactory;
#endregion

namespace WMS6.BLL
{
    public class SysCodeBLL : IBaseInfo
    {
        /// <summary>
        /// Header and detail DAs are separate static factory instances shared by all SysCodeBLL
        /// objects.
        /// </summary>
        static readonly ISysCodeDA sysCodeDA = DataAccess.CreateSysCodeDA();
        static readonly ISysCodeDetailDA sysCodeDetailDA = DataAccess.CreateSysCodeDetailDA();
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Reads use element 0. Inserts, updates, deletes and several audits receive the full list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// 公用参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="currentWH">当前WH</param>
        public SysCodeBLL(string currentWH)
        {
            // An empty warehouse code shows C002. A null resolution shows C001, and dataBaseID is
            // then null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                //得到所有需要操作的数据库ID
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
        /// 构造函数2
        /// </summary>
        /// <param name="tempPubParasInfo">公用参数</param>
        public SysCodeBLL(PubParasInfo tempPubParasInfo)
        {
            // The caller's parameters are stored only after the database IDs resolve, so on
            // failure pubParasInfo is null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //得到所有需要操作的数据库ID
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
        /// 查询所有SysCode信息
        /// </summary>
        /// <returns>SysCode信息列表</returns>
        public DataSet GetAllInfo()
        {
            return sysCodeDA.GetAllSysCode(dataBaseID[0]);
        }

        /// <summary>
        /// 根据QueryEntity查询SysCode信息
        /// </summary>
        /// <param name="obj">SysCodeQueryEntity</param>
        /// <returns>SysCode信息列表</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a SysCodeQueryEntity. Any other type makes queryEntity null, and the
            // next property read throws.
            SysCodeQueryEntity queryEntity = obj as SysCodeQueryEntity;

            List<string> queryList = new List<string>();

            //SysCodeType
            if (!string.IsNullOrEmpty(queryEntity.SysCodeType))
            {
                queryList.Add(" SYS_CODE_TYPE " + queryEntity.SysCodeType);
            }
            //Description
            if (!string.IsNullOrEmpty(queryEntity.Description))
            {
                // The description criterion targets the T.[TEXT] column rather than a column on
                // the code table. Like the type filter, it appends the raw entered value.
                queryList.Add(" T.[TEXT] " + queryEntity.Description);
            }
            // pubParasInfo is passed through to the DA along with the filters.
            DataSet ds = sysCodeDA.GetSysCodeByQueryList(queryList, queryEntity, dataBaseID[0], this.pubParasInfo);

            return ds;
        }

        /// <summary>
        /// 根据ID查询SysCode信息
        /// </summary>
        /// <param name="id">SysCodeType</param>
        /// <returns>SysCodeInfo</returns>
        public object GetInfoByID(string id)
        {
            SysCodeInfo info = new SysCodeInfo();

            // The header comes from the code DA, and its detail list is then filled from the
            // detail DA using the same type ID.
            info = sysCodeDA.GetSysCodeByID(id, dataBaseID[0], this.pubParasInfo);

            ISysCodeDetailDA sysCodeDetailDA = WMS6.DALFactory.DataAccess.CreateSysCodeDetailDA();
            info.SysCodeDetailInfo = sysCodeDetailDA.GetSysCodeDetailByID(id, dataBaseID[0]);

            return info;
        }

        /// <summary>
        /// 添加SysCode信息
        /// </summary>
        /// <param name="obj">SysCodeInfo</param>
        /// <returns>SysCodeType</returns>
        public string Insert(object obj)
        {
            DataBase sysadmDB = new DataBase();
            DbConnection conn = sysadmDB.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string ret = string.Empty;

            try
            {
                SysCodeInfo info = obj as SysCodeInfo;

                // The duplicate check runs inside the transaction. A true result raises alert
                // F1800_001 with the type.
                if (sysCodeDA.CheckSysCodeIDUnique(sysadmDB, trans, info.SysCodeType, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F1800_001", pubParasInfo.UserLanguage, new List<string>() { info.SysCodeType });
                }

                info.CreatedDate = DateTime.Now;
                info.UpdatedDate = DateTime.Now;
                // Both timestamps are taken at insert time, and the creator is recorded as the
                // updater.
                info.UpdatedBy = info.CreatedBy;

                // The header is inserted and audited before any detail. All of them share sysadmDB
                // and trans.
                sysCodeDA.InsertSysCode(sysadmDB, trans, info, dataBaseID);
                AuditDataBLL auditData = new AuditDataBLL();
                auditData.InsertAuditData<SysCodeInfo>(sysadmDB, trans, null, info, AuditAction.Insert, pubParasInfo.UserID, "SYS_CODE", dataBaseID);

                // ret is set here, before the detail loop runs.
                ret = info.SysCodeType;

                if(info.SysCodeDetailInfo != null &&info.SysCodeDetailInfo.Count > 0)
                {
                    for (int i = 0; i < info.SysCodeDetailInfo.Count; i++)
                    {
                        // Each detail is checked by its code and type. A duplicate raises
                        // F1800_001 with the detail code and is not inserted. Unique details are
                        // inserted and audited one by one.
                        if (sysCodeDetailDA.CheckSysCodeDetailIDUnique(sysadmDB, trans, info.SysCodeDetailInfo[i].SysCode, info.SysCodeDetailInfo[i].SysCodeType, dataBaseID[0]))
                            PublicMethod.GetInstance().ShowAlertMessage("F1800_001", pubParasInfo.UserLanguage, new List<string>() { info.SysCodeDetailInfo[i].SysCode });
                        else
                        { 
                            sysCodeDetailDA.InsertSysCodeDetail(sysadmDB, trans, info.SysCodeDetailInfo[i], dataBaseID);
                            auditData.InsertAuditData<SysCodeDetailInfo>(sysadmDB, trans, null, info.SysCodeDetailInfo[i], AuditAction.Insert, pubParasInfo.UserID, "SYS_CODE_DETAIL", dataBaseID);
                        }
                    }
                }

                // Only here do the header and all inserted details become visible together. Any
                // earlier exception rolls them all back.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }
            finally 
            {
                conn.Close();
            }
            return ret;
        }

        /// <summary>
        /// 更新SysCode信息
        /// </summary>
        /// <param name="obj">SysCodeInfo</param>
        /// <returns>SysCodeType</returns>
        public string Update(object obj)
        {
            string ret = string.Empty;

            try
            {
                SysCodeInfo info = obj as SysCodeInfo;
                // Only the header row is updated. Details on info are not written by this method.
                info.UpdatedDate = DateTime.Now;

                // The before-image is read outside any transaction, then the update and audit
                // follow.
                SysCodeInfo old = sysCodeDA.GetSysCodeByID(info.SysCodeType, dataBaseID[0], this.pubParasInfo);

                if (sysCodeDA.UpdateSysCode(info, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<SysCodeInfo>(old, info, AuditAction.Update, pubParasInfo.UserID, "SYS_CODE", dataBaseID[0]);

                    ret = info.SysCodeType;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }

            return ret;
        }

        /// <summary>
        /// 删除SysCode信息
        /// </summary>
        /// <param name="SysCodeType">SysCodeType</param>
        /// <returns>SysCodeType</returns>
        public string Delete(List<string> SysCodeType)
        {
            string ret = string.Empty;

            DataBase sysadmDB = new DataBase();
            DbConnection conn = sysadmDB.connection;
            conn.Open();

            DbTransaction trans = conn.BeginTransaction();

            try
            {
                List<SysCodeInfo> sysCodeOld = new List<SysCodeInfo>();
                SysCodeInfo sysCodeTmp = null;

                // Each before-image bundles the header with its detail rows, read inside the
                // transaction before anything is deleted.
                foreach(string sysCodeType in SysCodeType)
                {
                    sysCodeTmp = sysCodeDA.GetSysCodeByID(sysadmDB, trans, sysCodeType, dataBaseID[0], this.pubParasInfo);
                    sysCodeTmp.SysCodeDetailInfo = sysCodeDetailDA.GetSysCodeDetailByID(sysadmDB, trans, sysCodeType, dataBaseID[0]);
                    sysCodeOld.Add(sysCodeTmp);
                }

                AuditDataBLL auditData = new AuditDataBLL();

                // Details for every listed type are deleted first, then the headers, all in the
                // same transaction.
                sysCodeDetailDA.DeleteSysCodeDetail(sysadmDB, trans, SysCodeType, dataBaseID);

                // Audits run only if the header delete affects rows. Each type gets one header
                // audit plus one audit per detail it had.
                if (sysCodeDA.DeleteSysCode(sysadmDB, trans, SysCodeType, dataBaseID) > 0)
                {
                    for (int i = 0; i < SysCodeType.Count; i++)
                    {
                        auditData.InsertAuditData<SysCodeInfo>(sysadmDB, trans, sysCodeOld[i], null, AuditAction.Delete, pubParasInfo.UserID, "SYS_CODE", dataBaseID);

                        if (sysCodeOld[i].SysCodeDetailInfo != null && sysCodeOld[i].SysCodeDetailInfo.Count > 0)
                        {
                            for (int j = 0; j < sysCodeOld[i].SysCodeDetailInfo.Count; j++)
                            {
                                auditData.InsertAuditData<SysCodeDetailInfo>(sysadmDB, trans, sysCodeOld[i].SysCodeDetailInfo[j], null, AuditAction.Delete, pubParasInfo.UserID, "SYS_CODE_DETAIL", dataBaseID);
                            }
                        }
                        // IDs are joined with commas, for example types T1 and T2 give "T1,T2,".
                        ret += SysCodeType[i] + ",";
                    }
                 }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }
            finally
            {
                conn.Close();
            }

            // The trailing comma is removed after the connection closes. A failed or empty delete
            // returns "".
            if (ret.Length > 0)
                return ret.Substring(0, ret.Length - 1);
            else
                return "";
        }
    }
}
