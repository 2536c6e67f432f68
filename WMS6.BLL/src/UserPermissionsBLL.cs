/*
 * Loads and saves one user's access grants: roles, warehouses, owners, billing entities, carriers,
 * customers and vendors. It works through static data-access objects made by DataAccess.
 * GetInfoByID builds a UserPermissionsInfo by reading authorized and unauthorized lists for each
 * grant type. Update writes them back in one transaction: each authorized entry is deleted and
 * re-inserted, and each unauthorized entry is only deleted. Delete calls every grant type's
 * per-user delete for the listed users, also in one transaction. The database-ID list set by the
 * constructor goes to these calls, and its first entry is used wherever a single ID is expected.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using System;

namespace WMS6.BLL
{
    /// <summary>
    /// 用户权限BLL
    /// </summary>
    public class UserPermissionsBLL : IBaseInfo
    {
        /// <summary>
        /// Database IDs handed to the data-access calls; some calls take the whole list and others
        /// take element 0. The parameterless and PubParasInfo constructors set it to the single
        /// CONST_GLOBAL_TABLE entry. The warehouse constructor fills it from GetDataBaseID, and if
        /// an alert there returns, it stays null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor when its argument is non-null. Update reads
        /// UserLanguage from it when building the role alert.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Static readonly data-access objects, created once for the type and shared by every
        /// instance.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IRoleDA roleDa = DataAccess.CreateRoleDA();
        private static readonly IUserWhDA userWh = DataAccess.CreateUserWhDA();
        private static readonly IUserRoleDA userRole = DataAccess.CreateUserRoleDA();
        private static readonly IUserOwnerDA userOwner = DataAccess.CreateUserOwnerDA();
        private static readonly IUserBillingentityDA userBillingentityDA = DataAccess.CreateUserBillingentityDA();
        private static readonly IUserCarrierDA userCarrierDA = DataAccess.CreateUserCarrierDA();
        private static readonly IUserCustomerDA userCustomerDA = DataAccess.CreateUserCustomerDA();
        private static readonly IUserVendorDA userVendorDA = DataAccess.CreateUserVendorDA();


        /// <summary>
        /// Every data call from this instance targets the global table only.
        /// </summary>
        public UserPermissionsBLL()
        {
            dataBaseID = new List<string>();
            dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
        }

        /// <summary>
        /// Resolves the database IDs for the given warehouse. A null lookup result raises alert
        /// C001 and an empty warehouse code raises C002.
        /// </summary>
        public UserPermissionsBLL(string currentWH)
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
        /// The new object made on the next line is replaced at once by the caller's reference, so
        /// the caller's instance is kept. The target is always the global table, whatever warehouse
        /// the parameters name.
        /// </summary>
        public UserPermissionsBLL(PubParasInfo tempPubParasInfo)
        {
            if (tempPubParasInfo != null)
            {
                pubParasInfo = new PubParasInfo();
                pubParasInfo = tempPubParasInfo;
            }
            dataBaseID = new List<string>();
            dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
        }
        #region IBaseInfo 成员

        /// <summary>
        /// 跟据用户账号获取该账号的信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public object GetInfoByID(string userID)
        {
            // Created before the try, so if ErrorHandler returns after a failed query, the caller
            // gets the object with only the fields filled before the failure.
            UserPermissionsInfo userPermissions = new UserPermissionsInfo();
            try
            {
                // Owners, billing entities, carriers, customers and vendors are read from the
                // database resolved from CONST_GLOBAL_SETTING. Roles use dataBaseID[0], and the
                // warehouse queries take the user ID alone.
                string globalDatabaseID = commonMethod.GetDataBaseIDByWhDBName(ConstUtils.CONST_GLOBAL_SETTING);// 全局数据库ID
                userPermissions.UserID = userID;
                userPermissions.AuthorizedWH = userWh.GetAuthorizedWHByUserID(userID);
                userPermissions.UnauthorizedWH = userWh.GetUnauthorizedWHByUserID(userID);
                userPermissions.UserRoleInfo = userRole.GetUserRoleByUserID(userID, dataBaseID[0]);
                userPermissions.AuthorizedOwner = userOwner.GetAuthorizedOwnerByUserID(userID, globalDatabaseID);
                userPermissions.UnauthorizedOwner = userOwner.GetUnauthorizedOwnerByUserID(userID, globalDatabaseID);
                userPermissions.AuthorizedBillingEntity = userBillingentityDA.GetAuthorizedBillingentityByUserID(userID, globalDatabaseID);
                userPermissions.UnauthorizedBillingEntity = userBillingentityDA.GetUnauthorizedBillingentityByUserID(userID, globalDatabaseID);
                userPermissions.AuthorizedCarrier = userCarrierDA.GetAuthorizedCarrierByUserID(userID, globalDatabaseID);
                userPermissions.UnauthorizedCarrier = userCarrierDA.GetUnauthorizedCarrierByUserID(userID, globalDatabaseID);
                userPermissions.AuthorizedCustomer = userCustomerDA.GetAuthorizedCustomerByUserID(userID, globalDatabaseID);
                userPermissions.UnauthorizedCustomer = userCustomerDA.GetUnauthorizedCustomerByUserID(userID, globalDatabaseID);
                userPermissions.AuthorizedVendor = userVendorDA.GetAuthorizedVendorByUserID(userID, globalDatabaseID);
                userPermissions.UnauthorizedVendor = userVendorDA.GetUnauthorizedVendorByUserID(userID, globalDatabaseID);
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            return userPermissions;
        }

        /// <summary>
        /// 暂时没用
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// 保存用户权限
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            // If obj is not a UserPermissionsInfo, the cast below yields null and the first
            // property access throws inside the try. The transaction is then rolled back, and this
            // empty string is returned if the handler returns.
            string strUserID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            // Every write below shares this transaction, so all grant types are committed together
            // or rolled back together.
            DbTransaction tran = conn.BeginTransaction();
            UserPermissionsInfo userPermissions = obj as UserPermissionsInfo;
            try
            {
                strUserID = userPermissions.UserID;

                #region 处理角色
                // Roles are replaced wholesale: all of the user's roles are removed, then each
                // role in UserRoleInfo is inserted. An empty list leaves the user with no roles.
                userRole.DeleteUserRole(dataBase, tran, strUserID, dataBaseID);

                if (userPermissions.UserRoleInfo.Count > 0)
                {
                    foreach (UserRoleInfo userRoleInfo in userPermissions.UserRoleInfo)
                    {
                        // A role ID that fails CheckRoleIDUnique raises alert F1100_002 with the
                        // role ID as its argument; if the alert returns, the insert still goes
                        // ahead.
                        if (!roleDa.CheckRoleIDUnique(dataBase, tran, userRoleInfo.RoleID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F1100_002", pubParasInfo.UserLanguage, new List<string>() { userRoleInfo.RoleID });
                        }
                        // The edited user's own ID, not the operator's, is stamped as creator and
                        // updater on every inserted grant row.
                        userRoleInfo.CreatedBy = strUserID;
                        userRoleInfo.CreatedDate = System.DateTime.Now;
                        userRoleInfo.UpdatedBy = strUserID;
                        userRoleInfo.UpdatedDate = System.DateTime.Now;

                        userRole.InsertUserRole(dataBase, tran, userRoleInfo, dataBaseID);
                    }
                }
                #endregion
                #region 处理仓库

                // Each authorized warehouse row is deleted before it is inserted. This keeps the
                // row from being duplicated and refreshes its IsDefault flag. Warehouses in
                // neither list are left as they are.
                foreach (DbConfigInfo dbConfigInfo in userPermissions.AuthorizedWH)
                {
                    userWh.DeleteUserWh(dataBase, tran, dbConfigInfo.WhDbID.ToString(), strUserID, dataBaseID);

                    UserWhInfo userWhInfo = new UserWhInfo();
                    userWhInfo.WhDbID = dbConfigInfo.WhDbID.ToString();
                    userWhInfo.UserID = strUserID;
                    userWhInfo.IsDefault = dbConfigInfo.IsDefault;
                    userWhInfo.CreatedBy = strUserID;
                    userWhInfo.CreatedDate = System.DateTime.Now;
                    userWhInfo.UpdatedBy = strUserID;
                    userWhInfo.UpdatedDate = System.DateTime.Now;
                    userWh.InsertUserWh(dataBase, tran, userWhInfo, dataBaseID);
                }
                // Unauthorized warehouses are only deleted, so these removals run after the
                // authorized inserts.
                foreach (DbConfigInfo dbConfigInfo in userPermissions.UnauthorizedWH)
                {
                    userWh.DeleteUserWh(dataBase, tran, dbConfigInfo.WhDbID.ToString(), strUserID, dataBaseID);
                }

                #endregion
                #region 处理货主

                // Owners follow the warehouse pattern. Delete takes the owner ID before the user
                // ID, together with the whole dataBaseID list.
                foreach (OwnerInfo ownerInfo in userPermissions.AuthorizedOwner)
                {
                    userOwner.DeleteUserOwner(dataBase, tran, ownerInfo.OwnerID, strUserID, dataBaseID);

                    UserOwnerInfo userOwnerInfo = new UserOwnerInfo();
                    userOwnerInfo.OwnerID = ownerInfo.OwnerID;
                    userOwnerInfo.IsDefault = ownerInfo.IsDefault;
                    userOwnerInfo.UserID = strUserID;
                    userOwnerInfo.CreatedBy = strUserID;
                    userOwnerInfo.CreatedDate = System.DateTime.Now;
                    userOwnerInfo.UpdatedBy = strUserID;
                    userOwnerInfo.UpdatedDate = System.DateTime.Now;

                    userOwner.InsertUserOwner(dataBase, tran, userOwnerInfo, dataBaseID);
                }
                foreach (OwnerInfo ownerInfo in userPermissions.UnauthorizedOwner)
                {
                    userOwner.DeleteUserOwner(dataBase, tran, ownerInfo.OwnerID, strUserID, dataBaseID);
                }
                #endregion
                #region 处理客户

                // Customer calls take the user ID before the customer ID and pass only
                // dataBaseID[0]. This argument order differs from the owner and warehouse calls.
                foreach (UserCustomerInfo userCustomerInfo in userPermissions.AuthorizedCustomer)
                {
                    userCustomerDA.DeleteUserCustomer(dataBase,tran,strUserID, userCustomerInfo.CustomerID, dataBaseID[0]);

                    var assignUserCustomerInfo=new UserCustomerInfo();
                    assignUserCustomerInfo.CustomerID = userCustomerInfo.CustomerID;
                    assignUserCustomerInfo.IsDefault = userCustomerInfo.IsDefault;
                    assignUserCustomerInfo.UserID = strUserID;
                    assignUserCustomerInfo.CreatedBy = strUserID;
                    assignUserCustomerInfo.CreatedDate = System.DateTime.Now;
                    assignUserCustomerInfo.UpdatedBy = strUserID;
                    assignUserCustomerInfo.UpdatedDate = System.DateTime.Now;
                    
                    userCustomerDA.InsertUserCustomer(dataBase, tran, assignUserCustomerInfo, dataBaseID[0]);
                }
                foreach (UserCustomerInfo userCustomerInfo in userPermissions.UnauthorizedCustomer)
                {
                    userCustomerDA.DeleteUserCustomer(dataBase, tran, strUserID, userCustomerInfo.CustomerID, dataBaseID[0]);
                }
                #endregion
                #region 处理计费借款人
                // Billing entities use the same delete-then-insert pattern as customers, with
                // arguments in the same order and dataBaseID[0].
                foreach (UserBillingentityInfo userBillingentityInfo in userPermissions.AuthorizedBillingEntity)
                {
                    userBillingentityDA.DeleteUserBillingentity(dataBase, tran, strUserID, userBillingentityInfo.BillingentityID, dataBaseID[0]);

                    var assignUserBillingentityInfo = new UserBillingentityInfo();
                    assignUserBillingentityInfo.BillingentityID = userBillingentityInfo.BillingentityID;
                    assignUserBillingentityInfo.IsDefault = userBillingentityInfo.IsDefault;
                    assignUserBillingentityInfo.UserID = strUserID;
                    assignUserBillingentityInfo.CreatedBy = strUserID;
                    assignUserBillingentityInfo.CreatedDate = System.DateTime.Now;
                    assignUserBillingentityInfo.UpdatedBy = strUserID;
                    assignUserBillingentityInfo.UpdatedDate = System.DateTime.Now;

                    userBillingentityDA.InsertUserBillingentity(dataBase, tran, assignUserBillingentityInfo, dataBaseID[0]);
                }
                foreach (UserBillingentityInfo userBillingentityInfo in userPermissions.UnauthorizedBillingEntity)
                {
                    userBillingentityDA.DeleteUserBillingentity(dataBase, tran, strUserID, userBillingentityInfo.BillingentityID, dataBaseID[0]);
                }
                #endregion
                #region 处理承运商
                // Carriers use the same delete-then-insert pattern, with the user ID before the
                // carrier ID.
                foreach (UserCarrierInfo userCarrierInfo in userPermissions.AuthorizedCarrier)
                {
                    userCarrierDA.DeleteUserCarrier(dataBase, tran, strUserID, userCarrierInfo.CarrierID, dataBaseID[0]);

                    var assignUserCarrierInfo = new UserCarrierInfo();
                    assignUserCarrierInfo.CarrierID = userCarrierInfo.CarrierID;
                    assignUserCarrierInfo.IsDefault = userCarrierInfo.IsDefault;
                    assignUserCarrierInfo.UserID = strUserID;
                    assignUserCarrierInfo.CreatedBy = strUserID;
                    assignUserCarrierInfo.CreatedDate = System.DateTime.Now;
                    assignUserCarrierInfo.UpdatedBy = strUserID;
                    assignUserCarrierInfo.UpdatedDate = System.DateTime.Now;

                    userCarrierDA.InsertUserCarrier(dataBase, tran, assignUserCarrierInfo, dataBaseID[0]);
                }
                foreach (UserCarrierInfo userCarrierInfo in userPermissions.UnauthorizedCarrier)
                {
                    userCarrierDA.DeleteUserCarrier(dataBase, tran, strUserID, userCarrierInfo.CarrierID, dataBaseID[0]);
                }
                #endregion
                #region 处理供应商
                // Vendors follow the same pattern. The local variable is a UserVendorInfo despite
                // its name.
                foreach (UserVendorInfo userVendorInfo in userPermissions.AuthorizedVendor)
                {
                    userVendorDA.DeleteUserVendor(dataBase, tran, strUserID, userVendorInfo.VendorID, dataBaseID[0]);

                    var assignUserBillingentityInfo = new UserVendorInfo();
                    assignUserBillingentityInfo.VendorID = userVendorInfo.VendorID;
                    assignUserBillingentityInfo.IsDefault = userVendorInfo.IsDefault;
                    assignUserBillingentityInfo.UserID = strUserID;
                    assignUserBillingentityInfo.CreatedBy = strUserID;
                    assignUserBillingentityInfo.CreatedDate = System.DateTime.Now;
                    assignUserBillingentityInfo.UpdatedBy = strUserID;
                    assignUserBillingentityInfo.UpdatedDate = System.DateTime.Now;

                    userVendorDA.InsertUserVendor(dataBase, tran, assignUserBillingentityInfo, dataBaseID[0]);
                }
                foreach (UserVendorInfo userVendorInfo in userPermissions.UnauthorizedVendor)
                {
                    userVendorDA.DeleteUserVendor(dataBase, tran, strUserID, userVendorInfo.VendorID, dataBaseID[0]);
                }
                #endregion

                // Reached only when every grant type has been processed without an exception.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The rollback also undoes the role replacement done at the start, so a failure
                // leaves the user's previous grants intact.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            // The user ID is already set before most failures can occur, so it is returned even
            // after a rollback if the handler returns.
            return strUserID;
        }

        /// <summary>
        /// 跟据用户账号删除该账号
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            // Running total of the row counts returned by every per-user delete, across all users
            // and grant types. For example, one user with 3 rows and another with 2 give "5".
            int i = 0;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                
                // An empty list commits an empty transaction and returns "0".
                for (int j=0;IDS.Count > j;j++)
                {
                    // These overloads take only the user ID, so each call deletes all of the
                    // user's rows of that grant type.
                    i += userWh.DeleteUserWh(dataBase, tran, IDS[j], dataBaseID);
                    i += userOwner.DeleteUserOwner(dataBase, tran, IDS[j], dataBaseID);
                    i += userRole.DeleteUserRole(dataBase, tran, IDS[j], dataBaseID);
                    i += userCustomerDA.DeleteUserCustomer(dataBase, tran, IDS[j], dataBaseID[0]);
                    i += userBillingentityDA.DeleteUserBillingentity(dataBase, tran, IDS[j], dataBaseID[0]);
                    i += userCarrierDA.DeleteUserCarrier(dataBase,tran, IDS[j], dataBaseID[0]);
                    i += userVendorDA.DeleteUserVendor(dataBase, tran,IDS[j], dataBaseID[0]);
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
            // After a rollback this still holds the counts summed before the failure, even though
            // those deletions were undone.
            return i.ToString();
        }

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// 跟据查询条件获取信息
        /// </summary>
        /// <param name="obj">查询条件对象</param>
        /// <returns>查询结果集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
