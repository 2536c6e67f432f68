/*
 * Business logic for domain records. Reads go straight to the domain data-access object. Insert,
 * Update and Delete each open their own connection and transaction, write the row or rows and the
 * matching audit entries, then commit or roll back together. A constructor chooses the database
 * list kept in dataBaseID: the first entry is used for reads, number generation and uniqueness
 * checks, and the whole list is passed to the write and audit calls. The write methods take the
 * audit user from pubParasInfo, which only the PubParasInfo constructor assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 区域 业务逻辑类
    /// </summary>
    public class DomainBLL : IBaseInfo
    {
        #region before
        /// <summary>
        /// Static, so every instance shares one data-access object; the only per-instance state is
        /// the database list and the session parameters.
        /// </summary>
        private static readonly IDomainDA domainDA = DataAccess.CreateDomainDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database identifiers for the current warehouse. It stays null when a warehouse
        /// constructor gets an empty name or the lookup returns null, and every method here indexes
        /// or passes it.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;
        #endregion
        #region 构造函数

        /// <summary>
        /// Without a warehouse, the list holds only the global-table constant, so index 0 refers to
        /// it.
        /// </summary>
        public DomainBLL() 
        {
            dataBaseID = new List<string>();
            dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DomainBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Resolves the warehouse name to its database identifiers; a null result raises
                // alert C001, and an empty name raises C002 instead.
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
        public DomainBLL(PubParasInfo tempPubParasInfo)
        {
            // Same lookup as the string constructor, but the alerts use the session's
            // UserLanguage.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // Kept only when the database lookup succeeded; Insert, Update and Delete read
                    // UserID from it for their audit rows.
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

        #region 查询
        /// <summary>
        /// 获取所有定义Domain信息
        /// </summary>
        public DataSet GetAllInfo()
        {
            // Only the first database identifier is used.
            return domainDA.GetAllDomain(dataBaseID[0]);
        }

        /// <summary>
        /// 不支持使用查询实体查询Domain信息
        /// </summary>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 获取DomainInfo
        /// </summary>
        /// <param name="domainID"></param>
        public object GetInfoByID(string domainID)
        {
            return domainDA.GetDomainByID(domainID, dataBaseID[0]);
        }
        #endregion


        #region 插入


        /// <summary>
        /// 插入信息
        /// </summary>
        public string Insert(object obj)
        {
            string domainID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                DomainInfo domainInfo = obj as DomainInfo;
                // A DomainID of 0 asks for a generated number, taken from the "Domain" counter
                // inside the same transaction and converted from text to int.
                if (domainInfo.DomainID == 0)
                {
                    domainInfo.DomainID = Convert.ToInt32(commonMethod.GenNextNumStr(db, tran, "Domain", dataBaseID[0]));
                }
                // An existing ID throws, and the catch below rolls back the transaction before
                // passing the exception to CommonErrorHandler.
                if (domainDA.CheckDomainIDUnique(db, tran, domainInfo.DomainID.ToString(), dataBaseID[0]))
                {
                    throw new Exception("仓库'" + domainInfo.DomainID + "'已经存在! 请重新输入!");
                }

                domainInfo.CreatedDate = DateTime.Now;
                domainInfo.UpdatedDate = DateTime.Now;
                // A new row starts with its updater equal to its creator.
                domainInfo.UpdatedBy = domainInfo.CreatedBy;
                // The audit row and the returned ID depend on at least one row being inserted;
                // otherwise the transaction still commits and an empty string is returned.
                if (domainDA.InsertDomain(db, tran, domainInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<DomainInfo>(db, tran, null, domainInfo, AuditAction.Insert, pubParasInfo.UserID, "DOMAIN", dataBaseID);
                    domainID = domainInfo.DomainID.ToString();
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                connection.Close();
            }


            return domainID;
        }

        #endregion

        #region 更新
        /// <summary>
        /// 更新信息
        /// </summary>
        public string Update(object obj)
        {
            string domainID = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                DomainInfo domainInfo = obj as DomainInfo;
                domainInfo.UpdatedDate = DateTime.Now;
                // The before image is read inside the same transaction before the update, so the
                // audit row can pair old and new values.
                DomainInfo beforeObj = domainDA.GetDomainByID(db, tran, domainInfo.DomainID.ToString(), dataBaseID[0]);
                if (domainDA.UpdateDomain(db, tran, domainInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<DomainInfo>(db, tran, beforeObj, domainInfo, AuditAction.Update, pubParasInfo.UserID, "DOMAIN", dataBaseID);
                    domainID = domainInfo.DomainID.ToString();
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                connection.Close();
            }
            return domainID;
        }
        #endregion

        #region 删除

        /// <summary>
        /// 根据domainIDS删除相关信息
        /// </summary>
        /// <param name="domainIDS"></param>
        public string Delete(List<string> domainIDS)
        {
            string ids = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                List<DomainInfo> beforeDomainList = new List<DomainInfo>();
                DomainInfo beforeInfo = null;
                // Each before image is read first, in input order, so beforeDomainList[i] matches
                // domainIDS[i] when the audit loop runs after the rows are gone.
                foreach (string item in domainIDS)
                {
                    beforeInfo = domainDA.GetDomainByID(db, tran, item, dataBaseID[0]);
                    beforeDomainList.Add(beforeInfo);
                }
                AuditDataBLL auditBLL = new AuditDataBLL();
                // Audit rows and the ID list are built only when the delete reports affected rows;
                // the list then holds every requested ID.
                if (domainDA.DeleteDomain(db, tran, domainIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < domainIDS.Count; i++)
                    {
                        auditBLL.InsertAuditData<DomainInfo>(db, tran, beforeDomainList[i], null, AuditAction.Delete, pubParasInfo.UserID, "DOMAIN", dataBaseID);
                        ids += domainIDS[i] + ",";
                    }
                    // Drops the trailing comma; for example, IDs "3" and "7" give "3,7".
                    ids = ids.Substring(0, ids.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                connection.Close();
            }

            return ids;
        }
        #endregion
    }
}
