/*
 * Implements role maintenance under the IBaseInfo contract: list, filtered search, lookup by role
 * ID, insert, update and delete, each followed by an audit record under the "ROLE" name. The
 * parameterless constructor fixes the database ID to "SYSADM.", while the other two resolve IDs
 * from a warehouse. Insert and Update call the DA and audit without a shared transaction. Delete
 * reads the before-images, deletes and audits on one connection and transaction. Exceptions are
 * caught and logged, leaving an empty return string.
 */
#region Defined included classes
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DALFactory;
#endregion

namespace WMS6.BLL
{
    public class RoleBLL:IBaseInfo
    {
        /// <summary>
        /// These are static factory-created DA instances, shared across all RoleBLL objects.
        /// </summary>
        private static readonly IRoleDA RoleDA = DataAccess.CreateRoleDA();
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Lookups use element 0, while InsertRole, UpdateRole and DeleteRole receive the whole
        /// list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// 公用参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Here pubParasInfo stays null. Insert and Update fall back to the record's own user
        /// fields, but Delete reads pubParasInfo.UserID directly.
        /// </summary>
        public RoleBLL()
        {
            //SYSADM数据库ID
            this.dataBaseID = new List<string> { "SYSADM." };
        }

        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="currentWH">当前RH</param>
        public RoleBLL(string currentWH)
        {
            // An empty warehouse code shows alert C002. A null ID list shows C001. Either way
            // dataBaseID ends up null.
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
        public RoleBLL(PubParasInfo tempPubParasInfo)
        {
            // The caller's parameters are kept only when the warehouse resolves to database IDs.
            // Otherwise pubParasInfo remains null.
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
        /// 查询所有角色信息
        /// </summary>
        /// <returns>角色信息列表</returns>
        public DataSet GetAllInfo()
        {
            return RoleDA.GetAllRole(dataBaseID[0]);
        }

        /// <summary>
        /// 根据QueryEntity查询角色信息
        /// </summary>
        /// <param name="obj">RoleQueryEntity</param>
        /// <returns>角色信息列表</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a RoleQueryEntity. Otherwise as yields null and the first property
            // access throws.
            RoleQueryEntity queryEntity = obj as RoleQueryEntity;

            List<string> queryList = new List<string>();

            //IsActive
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                // Fragments are a column name plus the raw entered value, for example RoleName
                // "Admin" adds " ROLE_NAME Admin". Empty criteria add nothing.
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            //RoleID
            if (!string.IsNullOrEmpty(queryEntity.RoleID))
            {
                queryList.Add(" ROLE_ID " + queryEntity.RoleID);
            }
            //RoleName
            if (!string.IsNullOrEmpty(queryEntity.RoleName))
            {
                queryList.Add(" ROLE_NAME " + queryEntity.RoleName);
            }

            // This call uses the fixed "sysadm." prefix, whichever constructor set dataBaseID.
            DataSet ds = RoleDA.GetRoleByQueryList(queryList, queryEntity, "sysadm.");

            return ds;
        }

        /// <summary>
        /// 根据ID查询角色信息
        /// </summary>
        /// <param name="RoleID">RoleID</param>
        /// <returns>RoleInfo</returns>
        public object GetInfoByID(string RoleID)
        {
            return RoleDA.GetRoleByID(RoleID, this.dataBaseID[0]);
        }

        /// <summary>
        /// 添加角色信息
        /// </summary>
        /// <param name="obj">RoleInfo</param>
        /// <returns>RoleID</returns>
        public string Insert(object obj)
        {
            string ret = string.Empty;

            try
            {
                RoleInfo info = obj as RoleInfo;

                // When the check returns true, alert F1100_001 is raised with the role ID. The
                // language falls back to null if no parameters were supplied.
                if (RoleDA.CheckRoleIDUnique(info.RoleID, this.dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F1100_001", pubParasInfo != null ? pubParasInfo.UserLanguage : null, new List<string> { info.RoleID });
                }

                // New records start with matching create and update stamps, and the creator
                // doubles as the first updater.
                info.UpdatedBy = info.CreatedBy;
                info.CreatedDate = DateTime.Now;
                info.UpdatedDate = DateTime.Now;

                // The audit and the returned RoleID happen only when the insert reports affected
                // rows. Otherwise ret stays empty.
                if (RoleDA.InsertRole(info, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    // The audit user is the session user when parameters exist, else the record's
                    // CreatedBy.
                    auditData.InsertAuditData<RoleInfo>(null, info, AuditAction.Insert, pubParasInfo != null ? pubParasInfo.UserID : info.CreatedBy, "ROLE", dataBaseID[0]);

                    ret = info.RoleID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }

            return ret;
        }

        /// <summary>
        /// 更新角色信息
        /// </summary>
        /// <param name="obj">RoleInfo</param>
        /// <returns>RoleID</returns>
        public string Update(object obj)
        {
            string ret = string.Empty;

            try
            {
                RoleInfo info = obj as RoleInfo;
                info.UpdatedDate = DateTime.Now;

                // The current row is read before the update so the audit entry can hold both
                // images.
                RoleInfo old = RoleDA.GetRoleByID(info.RoleID, this.dataBaseID[0]);

                if (RoleDA.UpdateRole(info, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    // The audit user falls back to UpdatedBy when no session parameters were
                    // given.
                    auditData.InsertAuditData<RoleInfo>(old, info, AuditAction.Update, pubParasInfo != null ? pubParasInfo.UserID : info.UpdatedBy, "ROLE", this.dataBaseID[0]);

                    ret = info.RoleID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }

            return ret;
        }

        /// <summary>
        /// 删除角色信息
        /// </summary>
        /// <param name="roleIDS">RoleID</param>
        /// <returns>RoleID</returns>
        public string Delete(List<string> roleIDS)
        {
            string ret = string.Empty;

            // One connection and transaction cover the reads, the delete and every audit insert,
            // so a failure in any of them rolls all back.
            DataBase sysadmDB = new DataBase();

            DbConnection conn = sysadmDB.connection;
            conn.Open();

            System.Data.Common.DbTransaction trans = conn.BeginTransaction();

            try
            {
                List<RoleInfo> removeRoleOld = new List<RoleInfo>();
                RoleInfo removeRoleTmp = null;

                // Before-images are kept in roleIDS order, so removeRoleOld[i] matches roleIDS[i]
                // in the audit loop.
                foreach (string roleId in roleIDS)
                {
                    removeRoleTmp = RoleDA.GetRoleByID(sysadmDB, trans, roleId, this.dataBaseID[0]);
                    removeRoleOld.Add(removeRoleTmp);
                }

                AuditDataBLL auditData = new AuditDataBLL();

                // A zero affected count skips the audits and leaves ret empty, but the transaction
                // still commits.
                if (RoleDA.DeleteRole(sysadmDB, trans, roleIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < roleIDS.Count; i++)
                    {
                        auditData.InsertAuditData<RoleInfo>(sysadmDB, trans, removeRoleOld[i], null, AuditAction.Delete, pubParasInfo.UserID, "ROLE", this.dataBaseID[0]);

                        ret += roleIDS[i] + ",";
                    }

                    // This drops the trailing comma, for example R1 and R2 give "R1,R2".
                    ret = ret.Substring(0, ret.Length - 1);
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
            return ret;
        }
    }
}
