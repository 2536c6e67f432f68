/*
 * Manages user master records, which live in the global table set unless a warehouse code is
 * supplied. GetInfoByID builds a full user view: it decrypts the stored password and merges the
 * warehouse, owner, customer, role and function-permission data that other data-access objects
 * return. Insert and Update encrypt the password with the shared key, write the record and log an
 * audit row to a fixed audit database. Insert and Update call the data layer without a shared
 * transaction, while Delete wraps its snapshots, deletion and audit rows in one transaction.
 * Insert also refuses a new user once the current user count reaches the entity's MaxUsers value.
 */
using System;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.BLL;
using System.Collections.Generic;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// UserMstBLL 的摘要说明 
    /// </summary>
    public class UserMstBLL : IBaseInfo
    {
        /// <summary>
        /// Data-access objects created once by the factory and shared by every instance of this
        /// class.
        /// </summary>
        private static readonly IUserMstDA userDA = WMS6.DALFactory.DataAccess.CreateUserMstDA();
        private static readonly ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        private static readonly IUserOwnerDA userOwnerDA = WMS6.DALFactory.DataAccess.CreateUserOwnerDA();
        private static readonly IUserCustomerDA UsercustomerDA = WMS6.DALFactory.DataAccess.CreateUserCustomerDA();
        private static readonly IUserRoleDA UserRoleDA = WMS6.DALFactory.DataAccess.CreateUserRoleDA();

        /// <summary>
        /// Key given to EnDeCrypt both to encrypt passwords on save and to decrypt them in
        /// GetInfoByID. Changing it means passwords stored under the old key can no longer be
        /// decrypted here.
        /// </summary>
        private const string objScretKey = "YOUR_ENCRYPTION_KEY";
        /// <summary>
        /// _functionID and _menuID form the pair that GetInfoByID checks to set
        /// IsPremissionsFunctionID.
        /// </summary>
        private const string _functionID = "1031";
        private const string _menuID = "41";
        /// <summary>
        /// Audit rows from Insert, Update and Delete go to this fixed database prefix, whatever
        /// dataBaseID holds.
        /// </summary>
        private const string auditDataBaseID = "wh1.";

        /// <summary>
        /// Methods read element 0 for queries, and Insert, Update and Delete also pass the whole
        /// list to the data layer.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public UserMstBLL()
        {
            // Without a warehouse code, the instance targets the global table set named by
            // ConstUtils.
            dataBaseID = new List<string>();
            dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public UserMstBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Only this constructor resolves a warehouse database. A null result raises C001,
                // and an empty code raises C002.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //判断是否存在指定WH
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
        /// <param name="tempPubParasInfo">公共参数对象信息</param>
        public UserMstBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // This constructor also targets the global table. CurrentWH is only tested for
                // emptiness and is not resolved.
                dataBaseID = new List<string>();
                dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
                //判断是否存在指定WH
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Stores a reference to the caller's object, which supplies UserLanguage for
                    // alerts and UserID for audit rows.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        ///<summary>
        ///返回基础资料全部数据
        ///</summary>  
        ///<returns>全部基础数据</returns>       
        public DataSet GetAllInfo()
        {
            return userDA.GetAllUserMst(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件实体查询基础资料信息
        /// </summary>
        /// <param name="obj">QueryEntity.UserMstQueryEntity对象</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // An argument of another type makes the cast yield null, and the first property access
            // then throws.
            UserMstQueryEntity userMstQuery = obj as UserMstQueryEntity;

            // Each non-empty field adds the column name followed by its value, so Email a@b gives
            // " EMAIL a@b". The data layer receives the list together with the entity.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(userMstQuery.UserID))
            {
                list.Add(" USER_ID " + userMstQuery.UserID);
            }
            if (!string.IsNullOrEmpty(userMstQuery.UserName))
            {
                list.Add(" USER_Name " + userMstQuery.UserName);
            }
            if (!string.IsNullOrEmpty(userMstQuery.City))
            {
                list.Add(" CITY " + userMstQuery.City);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Country))
            {
                list.Add(" COUNTRY " + userMstQuery.Country);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Department))
            {
                list.Add(" DEPARTMENT " + userMstQuery.Department);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Email))
            {
                list.Add(" EMAIL " + userMstQuery.Email);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Fax))
            {
                list.Add(" FAX " + userMstQuery.Fax);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Mobile))
            {
                list.Add(" MOBILE " + userMstQuery.Mobile);
            }
            if (!string.IsNullOrEmpty(userMstQuery.State))
            {
                list.Add(" STATE " + userMstQuery.State);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Zip))
            {
                list.Add(" ZIP " + userMstQuery.Zip);
            }
            if (!string.IsNullOrEmpty(userMstQuery.Phone))
            {
                list.Add(" PHONE " + userMstQuery.Phone);
            }
            if (!string.IsNullOrEmpty(userMstQuery.IsWhUser))
            {
                list.Add(" IS_WH_USER " + userMstQuery.IsWhUser);
            }
            DataSet userMstDS = userDA.GetUserMstByQueryList(list, userMstQuery, dataBaseID[0]);
            return userMstDS;
        }

        ///<summary>
        ///根据ID查询基础资料Info
        ///</summary>
        ///<param name="userID">userID</param>
        ///<returns>基础资料Info</returns>
        public object GetInfoByID(string userID)
        {
            // A null result skips all enrichment and is returned as null.
            UserMstInfo userMstInfo = userDA.GetUserMstByID(userID, dataBaseID[0]);
            if (userMstInfo != null)
            {
                IUserWhDA userWhDA = DataAccess.CreateUserWhDA();
                DbConfigInfo dbInfo = userWhDA.GetUserWhByUserId(userMstInfo.UserID);
                // The stored password is decrypted with the shared key, so callers receive it in
                // readable form.
                EnDeCrypt endecrypt = new EnDeCrypt(objScretKey);
                userMstInfo.Passwd = endecrypt.DeCrypt(userMstInfo.Passwd);
                // dbInfo, ownerInfo and userCusInfo are dereferenced directly, so a null from any
                // of these lookups throws NullReferenceException.
                userMstInfo.CurrentWH = dbInfo.WhDbName;
                userMstInfo.IsGlobal = dbInfo.IsGlobal;
                userMstInfo.WhDbDesc = dbInfo.WhDbDesc;
                OwnerInfo ownerInfo = userOwnerDA.GetOwnerByUserID(userMstInfo.UserID);
                userMstInfo.OwnerID = ownerInfo.OwnerID;
                UserCustomerInfo userCusInfo = UsercustomerDA.GetCustomerByUserID(userMstInfo.UserID);
                userMstInfo.CustomerID = userCusInfo.CustomerID;
                userMstInfo.UserRoleInfos = UserRoleDA.GetUserRoleByUserID(userMstInfo.UserID, dataBaseID[0]);
                // IsPremissionsFunctionID is set to Y only when the user holds the function and
                // menu pair; otherwise it keeps whatever value the data layer returned.
                if (userDA.CheckUserFunctionID(userID, _functionID, _menuID, dataBaseID[0]))
                {
                    userMstInfo.IsPremissionsFunctionID = "Y";
                }
            }

            return userMstInfo;
        }

        ///<summary>
        ///插入基础资料
        ///</summary>
        ///<param name="obj">obj</param>
        public string Insert(object obj)
        {
            string returnID = string.Empty;
            try
            {
                UserMstInfo userMstInfo = obj as UserMstInfo;
                // A true result means the user ID is taken and raises alert F1200_001 with that
                // ID.
                if (userDA.CheckUserMstIDUnique(userMstInfo.UserID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F1200_001", pubParasInfo.UserLanguage, new List<string>() { userMstInfo.UserID });
                }

                DataSet currentUserAndWH = commonMethod.GetCurrentUserAndWHCount();
                if (currentUserAndWH != null && currentUserAndWH.Tables.Count > 0)
                {
                    // Reads the first cell of the first result table as the current user count.
                    // For example, a count of 50 with MaxUsers 50 throws, so a new user is
                    // accepted only while the count is below MaxUsers. An empty result set skips
                    // the check.
                    if (int.Parse(currentUserAndWH.Tables[0].Rows[0][0].ToString()) >= userMstInfo.MaxUsers)
                    {
                        throw new Exception("用户数已达到系统注册用户数上限,不可再新增!");
                    }
                }

                EnDeCrypt endecrypt = new EnDeCrypt(objScretKey);
                // The password is encrypted before storage; GetInfoByID reverses this with the
                // same key.
                userMstInfo.Passwd = endecrypt.EnCrypt(userMstInfo.Passwd);
                userMstInfo.CreatedDate = DateTime.Now;
                userMstInfo.UpdatedDate = DateTime.Now;
                // On creation the updater is the creator, and both timestamps come from separate
                // DateTime.Now reads.
                userMstInfo.UpdatedBy = userMstInfo.CreatedBy;



                // Runs without a transaction, so the insert and the audit write are separate
                // calls. The full dataBaseID list goes to the data layer.
                if (userDA.InsertUserMst(userMstInfo, dataBaseID) > 0)
                {
                    //插入发送的info
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(null, userMstInfo, AuditAction.Insert, pubParasInfo.UserID, "USER_MST", auditDataBaseID);

                    returnID = userMstInfo.UserID;
                }
            }
            catch (Exception ex)
            {
                // Errors, including the user-limit exception, go to CommonErrorHandler, and the
                // method returns whatever returnID held at that point, normally empty.
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            return returnID;
        }

        ///<summary>
        ///修改基础资料
        ///</summary>  
        ///<param name="obj">obj</param>
        public string Update(object obj)
        {
            string returnID = string.Empty;
            try
            {
                EnDeCrypt endecrypt = new EnDeCrypt(objScretKey);
                UserMstInfo userMstInfo = obj as UserMstInfo;
                userMstInfo.UpdatedDate = DateTime.Now;
                // The incoming password is encrypted before saving, matching Insert, so callers
                // pass it in the readable form that GetInfoByID returns.
                userMstInfo.Passwd = endecrypt.EnCrypt(userMstInfo.Passwd);

                //获取原来对象信息
                UserMstInfo _orgUserMstInfo = userDA.GetUserMstByID(userMstInfo.UserID, dataBaseID[0]);
                // The original record's password also goes through EnCrypt before the record is
                // handed to the audit log alongside the new one.
                _orgUserMstInfo.Passwd = endecrypt.EnCrypt(_orgUserMstInfo.Passwd);

                // The audit row and the return ID are produced only when the update reports
                // affected rows.
                if (userDA.UpdateUserMst(userMstInfo, dataBaseID) > 0)
                {
                    //插入发送的info
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(_orgUserMstInfo, userMstInfo, AuditAction.Update, pubParasInfo.UserID, "USER_MST", auditDataBaseID);

                    returnID = userMstInfo.UserID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            return returnID;
        }

        ///<summary>
        ///批量删除基础资料
        ///</summary> 
        ///<param name="UserIDS">基础数据ID集合</param>
        public string Delete(List<string> UserIDS)
        {
            string returnStr = string.Empty;

            DataBase db = new DataBase();
            DbConnection myConnection = db.connection;
            myConnection.Open();
            // Snapshots, deletion and audit rows share this transaction, so a failure in any step
            // undoes all of them.
            DbTransaction myTransaction = myConnection.BeginTransaction();
            try
            {
                //插入info
                List<UserMstInfo> userMstInfos = new List<UserMstInfo>();
                UserMstInfo userMstInfo = null;
                for (int i = 0; i < UserIDS.Count; i++)
                {
                    // Each user is read before deletion so its values can be audited; the list
                    // stays index-aligned with UserIDS.
                    userMstInfo = userDA.GetUserMstByID(db, myTransaction, UserIDS[i], dataBaseID[0]);
                    userMstInfos.Add(userMstInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                if (userDA.DeleteUserMst(db, myTransaction, UserIDS, dataBaseID) > 0)
                {
                    //插入info
                    for (int i = 0; i < UserIDS.Count; i++)
                    {
                        // One audit row per requested ID, using the snapshot at the same index,
                        // with null as the new value to mark a delete.
                        auditDataBLL.InsertAuditData(db, myTransaction, userMstInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "USER_MST", auditDataBaseID);
                        returnStr += UserIDS[i] + ",";
                    }

                    // Trims the last comma, so UserIDS [u1, u2] yields "u1,u2"; if no rows were
                    // affected the result stays empty.
                    returnStr = returnStr.Substring(0, returnStr.Length - 1);
                }
                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back every snapshot, delete and audit write, then hands the exception to
                // CommonErrorHandler.
                myTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            finally
            {
                myConnection.Close();
            }
            return returnStr;
        }
    }
}
