/*
 * Business logic for warehouse contracts: listing, filtered search, loading one contract with its
 * rented-warehouse details and attachments, and creating, editing and deleting contracts. Every
 * operation reads `dataBaseID[0]`, which only the warehouse-aware constructors fill in. `Insert`,
 * `Update` and `Delete` each open their own connection and transaction, write an audit record
 * inside it, then commit, or roll back and pass the exception to `CommonErrorHandler`. Attachments
 * are linked to a contract through an attach ID made of the contract ID followed by "CRT".
 * `Insert` writes rented-warehouse details and attachments through `Copy`, which runs only after
 * the contract's transaction has ended.
 */
using System;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 合同业务逻辑类ContractBLL 的摘要说明
    /// </summary>
    public class ContractBLL : IBaseInfo
    {
        #region 变量
        /// <summary>
        /// 合同数据操作实例
        /// </summary>
        private static readonly IContractDA contractDA = DataAccess.CreateContractDA();

        /// <summary>
        /// 公共方法数据操作实例
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 客商信息数据操作实例
        /// </summary>
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();

        /// <summary>
        /// 租用仓库明细数据操作实例
        /// </summary>
        private static readonly IRentWhDetailDA rentWhDetailDA = DataAccess.CreateRentWhDetailDA();

        /// <summary>
        /// 附件数据操作实例
        /// </summary>
        private static readonly IAttachDA attachDA = DataAccess.CreateAttachDA();

        /// <summary>
        /// 附件明细数据操作实例
        /// </summary>
        private static readonly IAttachDetailDA attachDetailDA = DataAccess.CreateAttachDetailDA();

        /// <summary>
        /// 当前仓库的数据库连接
        /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// 公共参数实体
        /// </summary>
        PubParasInfo pubParasInfo = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ContractBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">currentWH</param>
        public ContractBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Resolves the warehouse code to its database IDs; later calls use only the first
                // entry.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    // Shown when the warehouse code resolves to no database, which leaves
                    // `dataBaseID` null.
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
        /// <param name="tempPubParasInfo">公共参数实体</param>
        public ContractBLL(PubParasInfo tempPubParasInfo)
        {
            // `tempPubParasInfo` is dereferenced here, so a null argument fails before any check
            // runs.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // `pubParasInfo` is kept only when the database lookup succeeds. The create,
                    // edit and delete methods read `UserID` and `UserLanguage` from it, so they
                    // need an instance built this way.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region GetAllInfo  获取所有基本资料
        /// <summary>
        /// 获取所有合同信息
        /// </summary>
        ///<returns>DateSet</returns>
        public DataSet GetAllInfo()
        {
            return contractDA.GetAllContract(dataBaseID[0]);
        }
        #endregion

        #region GetInfoByQueryEntity  根据查询条件获取信息
        /// <summary>
        /// 根据查询条件获取信息
        /// </summary>
        /// <param name="obj">查询实体对象</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The argument is expected to be a `ContractQueryEntity`; any other type gives null
            // and fails at the first property read.
            ContractQueryEntity qe = obj as ContractQueryEntity;
            List<string> sqlParamList = new List<string>();

            if (!string.IsNullOrEmpty(qe.ContractID))
            {
                // Each filter is the column name followed by the raw value, added only when that
                // value is non-empty. For example, an OwnerID of "X1" becomes " Owner_ID X1". The
                // data-access method both receives this list and gets the whole query entity.
                sqlParamList.Add(" Contract_ID " + qe.ContractID);
            }

            if (!string.IsNullOrEmpty(qe.OwnerID))
            {
                sqlParamList.Add(" Owner_ID " + qe.OwnerID);
            }

            if (!string.IsNullOrEmpty(qe.ContractType))
            {
                sqlParamList.Add(" Contract_Type " + qe.ContractType);
            }

            if (!string.IsNullOrEmpty(qe.StartTime))
            {
                sqlParamList.Add(" Start_Time " + qe.StartTime);
            }

            if (!string.IsNullOrEmpty(qe.EndTime))
            {
                sqlParamList.Add(" End_Time " + qe.EndTime);
            }

            if (!string.IsNullOrEmpty(qe.IsActive))
            {
                sqlParamList.Add(" Is_Active " + qe.IsActive);
            }

            if (!string.IsNullOrEmpty(qe.IsAudit))
            {
                sqlParamList.Add(" Is_Audit " + qe.IsAudit);
            }
            DataSet dst = contractDA.GetContractByQueryList(sqlParamList, qe, dataBaseID[0], pubParasInfo);
            return dst;
        }
        #endregion


        #region GetInfoByID  根据主键获取信息（合同号）
        /// <summary>
        /// 根据主键获取信息（合同号）
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>合同实体类</returns>
        public object GetInfoByID(string id)
        {
            // Loads the contract row first; the related collections are attached only when it
            // exists, otherwise null is returned.
            ContractInfo info = contractDA.GetContractByID(id, dataBaseID[0]);

            if (info != null)
            {
                info.RentWhDetailInfos = rentWhDetailDA.GetRentWhDetailByID(id, dataBaseID[0]);

                // Attachments are stored under the contract ID plus "CRT". For contract "K100" the
                // attach ID is "K100CRT".
                info.AttachInfos = attachDA.GetAttachByID(id + "CRT", dataBaseID[0]);

                if (info.AttachInfos != null)
                {
                    info.AttachInfos.AttachDetailInfos = attachDetailDA.GetAttachDetailListByID(id + "CRT", dataBaseID[0]);//从业务表中得到附件明细信息
                }
            }
            return info;
        }
        #endregion

        #region Insert  新建合同
        /// <summary>
        /// 新建合同
        /// </summary>
        /// <param name="obj">合同实体类</param>
        /// <returns>合同编号</returns>
        public string Insert(object obj)
        {
            ContractInfo info = obj as ContractInfo;
            // The connection and transaction opened here cover only the contract row, its
            // generated number and its audit record.
            string dataBaseId = dataBaseID[0];
            DataBase dbhelper = new DataBase();
            DbConnection conn = dbhelper.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            string strReturnID = string.Empty;
            try
            {
                //判断合同编码是否已使用(合同号有用户录入时)
                if (!string.IsNullOrEmpty(info.ContractID))
                {
                    // Runs only when the caller supplied a contract ID; an empty ID is instead
                    // generated further down.
                    if (contractDA.CheckContractIDUnique(dbhelper, tran, info.ContractID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9110_002", pubParasInfo.UserLanguage, new List<string>() { info.ContractID });
                    }
                }

                //判断客商编码是否存在
                if (!ownerDA.CheckTradePartnerIDUnique(dbhelper, tran, info.OwnerID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9110_001", pubParasInfo.UserLanguage, new List<string>() { info.OwnerID });
                }

                //如果合同号为空时动态获取
                if (string.IsNullOrEmpty(info.ContractID))
                {
                    // Takes the next number from the "CONTRACT" sequence inside the same
                    // transaction.
                    info.ContractID = commonMethod.GenNextNumStr(dbhelper, tran, "CONTRACT", dataBaseId);
                }

                // On creation the updater is the creator, and both timestamps get the same current
                // time.
                info.UpdatedBy = info.CreatedBy;
                info.CreatedDate = DateTime.Now;
                info.UpdatedDate = DateTime.Now;

                // The returned ID is set only when the insert reports affected rows. If it affects
                // none, the method returns an empty string and no details are copied.
                if (contractDA.InsertContract(dbhelper, tran, info, dataBaseId) > 0)
                {
                    strReturnID = info.ContractID;

                    //插入审计追踪
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Audit for an insert has no "before" image, so null is passed as the old
                    // data.
                    auditDataBLL.InsertAuditData<object>(dbhelper, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "CONTRACT", dataBaseID[0]);

                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.SERVICE);
            }
            finally
            {
                conn.Close();
            }
            if (!string.IsNullOrEmpty(strReturnID))
            {
                // Details and attachments are written after the contract's transaction has
                // committed. They use data-access overloads without a transaction, so they do not
                // join its commit or rollback.
                Copy(strReturnID, info);
            }
            return strReturnID;
        }

        /// <summary>
        /// Writes the child rows of a newly inserted contract, stamping each with the contract ID
        /// and the current user from `pubParasInfo`.
        /// </summary>
        private void Copy(string strContractID, ContractInfo contractInfo)
        {

            //租用仓库明细信息插入
            if (contractInfo.RentWhDetailInfos != null && contractInfo.RentWhDetailInfos.Count > 0)
            {
                foreach (var d in contractInfo.RentWhDetailInfos)
                {
                    d.ContractID = strContractID;
                    d.CreatedBy = pubParasInfo.UserID;
                    // Each rented-warehouse detail is inserted one by one.
                    rentWhDetailDA.InsertRentWhDetail(d, this.dataBaseID[0]);
                }

            }
            //如果附件明细信息不为空，则新增附件信息
            if (contractInfo.AttachInfos != null)
            {
                // The attachment header is created only when there is at least one attachment
                // detail to go under it.
                if (contractInfo.AttachInfos.AttachDetailInfos != null && contractInfo.AttachInfos.AttachDetailInfos.Count > 0)
                {

                    //赋值
                    contractInfo.AttachInfos.AttachID = strContractID + "CRT";
                    // The header's attach ID is the contract ID plus "CRT", and its document ID is
                    // the contract ID, matching how `GetInfoByID` and `Delete` look it up.
                    contractInfo.AttachInfos.DocID = strContractID;
                    contractInfo.AttachInfos.CreatedBy = pubParasInfo.UserID;
                    attachDA.InsertAttach(contractInfo.AttachInfos, this.dataBaseID[0]);

                    //如果附件明细信息不为空，则新增附件明细信息
                    foreach (AttachDetailInfo detail in contractInfo.AttachInfos.AttachDetailInfos)
                    {
                        //赋值
                        detail.AttachID = strContractID + "CRT";
                        // File name is the current time to the millisecond plus the detail's
                        // position in the list and its extension. For example, the second detail
                        // of type "pdf" gives a timestamp followed by "1.pdf".
                        detail.AttachName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + contractInfo.AttachInfos.AttachDetailInfos.IndexOf(detail) + "." + detail.AttachType;
                        detail.CreatedBy = pubParasInfo.UserID;
                        attachDetailDA.InsertAttachDetail(detail, this.dataBaseID[0]);
                    }

                }
            }
        }
        #endregion

        #region Update  修改合同
        /// <summary>
        /// 编辑合同
        /// </summary>
        /// <param name="obj">合同实体类</param>
        /// <returns>合同编号</returns>
        public string Update(object obj)
        {
            // The argument is expected to be a `ContractInfo`.
            ContractInfo info = obj as ContractInfo;

            string dataBaseId = dataBaseID[0];
            DataBase dbhelper = new DataBase();
            DbConnection conn = dbhelper.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            string strReturnID = string.Empty;
            try
            {
                // The pre-update row is read inside the same transaction so the audit record can
                // compare old and new values.
                ContractInfo beforeData = contractDA.GetContractByID(dbhelper, tran, info.ContractID, dataBaseID[0]);
                if (contractDA.UpdateContract(dbhelper, tran, info, dataBaseId) > 0)
                {
                    strReturnID = info.ContractID;

                    //插入审计追踪
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Audit gets both the old row and the new object; it is written only when the
                    // update touched rows.
                    auditDataBLL.InsertAuditData<object>(dbhelper, tran, beforeData, obj, AuditAction.Update, pubParasInfo.UserID, "CONTRACT", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.SERVICE);
            }
            finally
            {
                conn.Close();
            }
            // Empty when no row was updated.
            return strReturnID;
        }

        #endregion

        #region Delete  删除基本资料
        /// <summary>
        /// 删除基本资料
        /// </summary>
        /// <param name="IDS">编号集合</param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            // One transaction covers deleting details, attachments, contracts and writing audit
            // rows for all the given IDs.
            DataBase dbhelper = new DataBase();
            DbConnection conn = dbhelper.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string resultSTR = string.Empty;
            try
            {
                List<ContractInfo> info = new List<ContractInfo>();
                ContractInfo result = null;
                string strAttachID = IDS[0];
                strAttachID = strAttachID + "CRT";
                List<string> Attachs = new List<string>();
                Attachs.Add(strAttachID);
                foreach (string st in IDS)
                {
                    // Each contract is loaded before deletion so its data can go into the audit
                    // trail. The `info` list stays in the same order as `IDS`.
                    result = contractDA.GetContractByID(dbhelper, tran, st, this.dataBaseID[0]);
                    info.Add(result);
                }


                //插入审计追踪
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                for (int j = 0; j < IDS.Count; j++)
                {
                    strAttachID = IDS[j] + "CRT";
                    Attachs = new List<string>() { strAttachID };

                    // Details and attachment lines are read with overloads that take no
                    // transaction; the deletes that follow do run inside it.
                    info[j].RentWhDetailInfos = rentWhDetailDA.GetRentWhDetailByID(IDS[j], dataBaseID[0]);

                    List<AttachDetailInfo> AttachDetailInfos = attachDetailDA.GetAttachDetailListByID(strAttachID, dataBaseID[0]);//从业务表中得到附件明细信息

                    //删除仓库明细
                    if (info[j].RentWhDetailInfos != null && info[j].RentWhDetailInfos.Count > 0)
                    {
                        // Rented-warehouse details are deleted only when the contract has some.
                        rentWhDetailDA.DeleteRentWhDetailByID(dbhelper, tran, IDS[j], this.dataBaseID[0]);
                    }
                    //删除附件
                    if (AttachDetailInfos.Count > 0)
                    {
                        // Attachment details are deleted before their header, and only when the
                        // contract has attachment lines.
                        attachDetailDA.DeleteAttachDetail(dbhelper, tran, strAttachID, this.dataBaseID[0]);
                        attachDA.DeleteAttach(dbhelper, tran, Attachs, this.dataBaseID[0]);
                    }
                }

                // All contracts are deleted in one call. The audit records and the returned list
                // are produced only when it reports affected rows.
                if (contractDA.DeleteContract(dbhelper, tran, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        // Uses `info[i]`, which relies on `info` having been filled in the same
                        // order as `IDS`.
                        auditDataBLL.InsertAuditData<ContractInfo>(dbhelper, tran, info[i], null, AuditAction.Delete, pubParasInfo.UserID, "CONTRACT", dataBaseID[0]);
                        resultSTR += IDS[i] + ",";
                    }
                    // Drops the trailing comma, so IDs "A" and "B" give "A,B".
                    resultSTR = resultSTR.Substring(0, resultSTR.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.SERVICE);
            }
            finally
            {
                conn.Close();
            }
            // Empty when nothing was deleted.
            return resultSTR;
        }
        #endregion

    }
}
