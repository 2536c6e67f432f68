/*
 * Business layer for roles and their permissions. Read methods pass straight through to the
 * role-function data access object. The write methods open their own connection and transaction
 * and call several data access methods in a fixed order before committing. Saving a role may
 * insert or update the role row and may copy another role, then replaces the role's function and
 * operation grants. Deleting removes operation and function grants before the role rows. The
 * dataBaseID list chosen by the constructor is the state that the role checks and role writes
 * share.
 */
using System.Collections.Generic;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using System;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.Common;
using System.Data;
using WMS6.Common;
using System.Data.SqlClient;

namespace WMS6.BLL
{
    public class RoleFunctionBLL
    {
        #region DAL

        private static readonly IRoleFunctionDA RoleFunctionDA = DataAccess.CreateRoleFunctionDA();
        private static readonly IRoleDA RoleDA = DataAccess.CreateRoleDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        #endregion

        #region 构造函数

        /// <summary>
        /// Database identifiers for the current warehouse. Element 0 is what the role uniqueness
        /// check takes, and the whole list goes to role inserts, updates and deletes.
        /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoleFunctionBLL()
        {
            // With no warehouse given, the list holds only the fixed system entry, so role checks
            // and writes use that one database.
            dataBaseID = new List<string> { "SYSADM." };
        }
        public RoleFunctionBLL(string currentWH)
        {
            // An empty warehouse or a null lookup raises an alert instead of setting the list. If
            // that alert returns, the field stays null and any later dataBaseID[0] throws.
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
        #endregion
        public DataSet GetRoleMenuData(string roleID, string currentWH, string isShowQuery, PubParasInfo pubParasInfo)
        {
            // The user language is read from pubParasInfo, so it must not be null.
            return RoleFunctionDA.GetRoleMenuData(roleID, pubParasInfo.UserLanguage, isShowQuery, currentWH);
        }

        public DataSet GetAllFunctionList()
        {
            return RoleFunctionDA.GetAllFunctionList();
        }

        public DataSet GetRoleFunctionData(string id, string type, PubParasInfo pubParasInfo)
        {
            return RoleFunctionDA.GetRoleFunctionData(id, pubParasInfo.UserLanguage, type);
        }

        public DataSet GetRoleAndRoleFunctionDataByRoleId(string roleId, PubParasInfo pubParasInfo)
        {
            return RoleFunctionDA.GetRoleAndRoleFunctionDataByRoleId(roleId);
        }

        public DataSet GetWHDataByUserID(string userID, PubParasInfo pubParasInfo)
        {
            return RoleFunctionDA.GetWHDataByUserID(userID);
        }

        /// <summary>
        /// Type "0" adds the role and "1" updates it; any other value skips the role row and only
        /// rewrites grants and the optional copy. For "0" it returns strRoleId after the commit,
        /// which is empty when the insert affected no rows. Every other path returns null,
        /// including a successful update and a caught SQL error.
        /// </summary>
        public string UpdateRoleFunctionAndOperationByRoleGID(string Type, RoleInfo roleInfo, List<string> FunctionTrueList, List<string> FunctionFalseList, List<string> OperationTrueList, List<string> OperationFalseList, string strCopyName, PubParasInfo pubParasInfo)
        {
            DataBase doh = new DataBase();
            string strRoleId = string.Empty;
            DbConnection conn = doh.connection;
            conn.Open();
            // The copy, grant deletes and grant inserts all go through doh and tran, so they
            // commit or roll back together.
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                RoleInfo roleInfoClass = roleInfo;
                // roleInfoClass is the same reference as roleInfo, so the caller's object gets
                // UpdatedBy copied from CreatedBy.
                roleInfoClass.UpdatedBy = roleInfoClass.CreatedBy;

                switch (Type)
                {
                    case "0"://添加角色
                        // CheckRoleIDUnique returns true when the ID already exists. The add runs
                        // only on false, and the update below runs only on true.
                        if (!RoleDA.CheckRoleIDUnique(roleInfoClass.RoleID, dataBaseID[0])) //判断是否重复
                        {
                            if (RoleDA.InsertRole(roleInfoClass, dataBaseID) > 0)
                            {
                                strRoleId = roleInfoClass.RoleID;
                            }
                        }
                        else
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F1100_001", pubParasInfo.UserLanguage, new List<string>() { roleInfoClass.RoleID });
                        }
                        break;
                    case "1"://修改角色
                        if (RoleDA.CheckRoleIDUnique(roleInfoClass.RoleID, dataBaseID[0])) //判断是否重复
                        {
                            RoleDA.UpdateRole(roleInfoClass, dataBaseID);
                            strRoleId = roleInfoClass.RoleID;
                        }
                        else
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F1100_002", pubParasInfo.UserLanguage, new List<string>() { roleInfoClass.RoleID });
                        }
                        break;
                }
                // A non-empty strCopyName copies from that role before the grant lists are
                // applied, inside the same transaction.
                if (!string.IsNullOrEmpty(strCopyName))
                {
                    RoleDA.RoleCopy(doh, tran, strCopyName, roleInfo);
                }


                // Both lists are deleted before inserting. The false list drops revoked grants,
                // and clearing the true list first keeps re-inserted grants from duplicating
                // existing rows. Example: true {A,B} and false {C} leave exactly A and B.
                RoleFunctionDA.DeleteRoleFunction(doh, tran, FunctionFalseList, roleInfoClass.RoleID);
                RoleFunctionDA.DeleteRoleFunction(doh, tran, FunctionTrueList, roleInfoClass.RoleID);


                List<RoleFunctionInfo> roleFunctionInfoList = new List<RoleFunctionInfo>();
                RoleFunctionInfo roleFunctionInfo;
                for (int i = 0; i < FunctionTrueList.Count; i++)
                {
                    roleFunctionInfo = new RoleFunctionInfo();
                    // CreatedBy and UpdatedBy on each grant row are set to the role ID, not a user
                    // ID.
                    roleFunctionInfo.CreatedBy = roleInfoClass.RoleID;
                    roleFunctionInfo.UpdatedBy = roleInfoClass.RoleID;
                    roleFunctionInfo.FunctionID = FunctionTrueList[i].ToString();
                    roleFunctionInfo.RoleID = roleInfoClass.RoleID;

                    RoleFunctionDA.InsertRoleFunction(doh, tran, roleFunctionInfo);
                }

                // Operations follow the same delete-then-insert pattern as functions.
                RoleFunctionDA.DeleteRoleOperation(doh, tran, OperationFalseList, roleInfoClass.RoleID);
                RoleFunctionDA.DeleteRoleOperation(doh, tran, OperationTrueList, roleInfoClass.RoleID);


                List<RoleOperationInfo> roleOperationInfoList = new List<RoleOperationInfo>();
                RoleOperationInfo roleOperationInfo;
                for (int i = 0; i < OperationTrueList.Count; i++)
                {
                    roleOperationInfo = new RoleOperationInfo();
                    roleOperationInfo.CreatedBy = roleInfoClass.RoleID;
                    roleOperationInfo.UpdatedBy = roleInfoClass.RoleID;
                    roleOperationInfo.OperationID = OperationTrueList[i].ToString();
                    roleOperationInfo.RoleID = roleInfoClass.RoleID;

                    RoleFunctionDA.InsertRoleOperation(doh, tran, roleOperationInfo);
                }

                tran.Commit();

                // Only the add path returns here; an update falls through to the final return
                // null.
                if (Type == "0")
                {
                    return strRoleId;
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught and rolled back. Any other exception propagates
                // after the finally block closes the connection.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);
            }
            finally
            {
                conn.Close();
            }
            return null;
        }

        /// <summary>
        /// Deletes several roles in one transaction. Returns the IDs joined by commas followed by
        /// the F110_003 message text, or an empty string when no role row was deleted.
        /// </summary>
        public string DeleteRoleAndRoleFunction(List<string> roleID, PubParasInfo pubParasInfo)
        {
            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string resultStr = string.Empty;
            try
            {

                // Operation and function grants are removed before the role rows they belong to.
                RoleFunctionDA.DeleteRoleOperation(doh, tran, roleID);
                RoleFunctionDA.DeleteRoleFunction(doh, tran, roleID);

                if (RoleDA.DeleteRole(doh, tran, roleID, dataBaseID) > 0)
                {
                    for (int i = 0; roleID.Count > i; i++)
                    {
                        // Example: {R1,R2} builds "R1,R2,". The trailing comma is cut below before
                        // the message text is appended.
                        resultStr = resultStr + roleID[i] + ",";
                    }
                }

                tran.Commit();
            }
            catch (Exception ex)
            {

                // Any exception type is caught here, unlike the SqlException-only handler in the
                // save method.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);

            }
            finally
            {
                conn.Close();
            }

            if (!string.IsNullOrEmpty(resultStr))
            {
                resultStr = resultStr.Substring(0, resultStr.Length - 1) + PublicMethod.GetInstance().GetGlobalMsgResource("F110_003", pubParasInfo.UserLanguage);
            }

            return resultStr;

        }



        /// <summary>
        /// Returns the BUTTON_NAME values from the first table. When the dataset is null or has no
        /// rows it returns null, not an empty list, so callers must check for null.
        /// </summary>
        public List<string> GetOperationByUserIDAndFunctionID(string userID, string functionID, PubParasInfo pubParasInfo)
        {
            DataSet ds = RoleFunctionDA.GetOperationByUserIDAndFunctionID(userID, functionID);
            List<string> opList = null;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                opList = new List<string>();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    opList.Add(ds.Tables[0].Rows[i]["BUTTON_NAME"].ToString());
                }
            }
            return opList;
        }


    }
}
