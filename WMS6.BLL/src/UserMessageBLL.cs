/*
 * Provides the business layer for user-to-user messages: it resolves a database ID, then forwards
 * reads, sends, read-marks, updates and deletes to a user-message data access object created once
 * per type. The constructors set dataBaseID, and every later method passes only its element zero,
 * so a constructor must have filled that list before any other call. The query methods turn the
 * non-empty fields of a query entity into where fragments and pass both the fragments and the
 * entity to the data layer. The write methods catch exceptions, hand them to the common error
 * handler and return text: a row count, or the message title for Update.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.DALFactory;
using System.Data;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class UserMessageBLL : IBaseInfo
    {
        /// <summary>
        /// Database IDs for this instance. It stays null when a constructor only shows an alert,
        /// and element zero is then read by every data call.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Static readonly, so one data access object is shared by all instances.
        /// </summary>
        private static readonly IUserMessageDA userMessageDA = DataAccess.CreateUserMessageDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Targets the global table ID directly, with no warehouse lookup.
        /// </summary>
        public UserMessageBLL()
        {
            dataBaseID = new List<string>();
            dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
        }
        /// <summary>
        /// Resolves the database IDs for the warehouse. Alert C001 is shown when the lookup returns
        /// null, and C002 when no warehouse is given.
        /// </summary>
        public UserMessageBLL(string currentWH)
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
        /// Uses the global table ID, as the parameterless constructor does, rather than looking up
        /// CurrentWH, which only has to be non-empty here. UserLanguage picks the language of the
        /// alerts.
        /// </summary>
        public UserMessageBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = new List<string>();
                dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The field ends up referencing the caller's object, so later changes the
                    // caller makes to it are seen here.
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取全部消息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            // Returns every message from the first database ID, with no filtering.
            return userMessageDA.GetAllUserMessage(this.dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询实体获取消息列表
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Callers must pass a UserMessageQueryEntity. For any other object, `as` yields null
            // and the first property read throws.
            UserMessageQueryEntity queryEntity = obj as UserMessageQueryEntity;
            List<string> whereList = new List<string>();

            // Each non-empty field is appended as-is after its aliased column name. For example,
            // an IsRead value of "= 'Y'" gives the fragment " M.IS_READ = 'Y'". Empty or null
            // fields add nothing.
            if (!string.IsNullOrEmpty(queryEntity.FromUserID))
            {
                whereList.Add(" M.FROM_USER_ID " + queryEntity.FromUserID);
            }
            if (!string.IsNullOrEmpty(queryEntity.ToUserID))
            {
                whereList.Add(" M.TO_USER_ID " + queryEntity.ToUserID);
            }
            if (!string.IsNullOrEmpty(queryEntity.MessageTitle))
            {
                whereList.Add(" M.MESSAGE_TITLE " + queryEntity.MessageTitle);
            }
            if (!string.IsNullOrEmpty(queryEntity.MessageContent))
            {
                whereList.Add(" M.MESSAGE_CONTENT " + queryEntity.MessageContent);
            }
            if (!string.IsNullOrEmpty(queryEntity.SystemCreated))
            {
                whereList.Add(" M.SYSTEM_CREATED " + queryEntity.SystemCreated);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsRead))
            {
                whereList.Add(" M.IS_READ " + queryEntity.IsRead);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                whereList.Add(" M.IS_ACTIVE " + queryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedBy))
            {
                whereList.Add(" M.CREATED_BY " + queryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedDate))
            {
                whereList.Add(" M.CREATED_DATE " + queryEntity.CreatedDate);
            }

            if (!string.IsNullOrEmpty(queryEntity.UpdatedBy))
            {
                whereList.Add(" M.UPDATED_BY " + queryEntity.UpdatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.UpdatedDate))
            {
                whereList.Add(" M.UPDATED_DATE " + queryEntity.UpdatedDate);
            }

            // The entity is passed along with the fragments. An entity with every field empty
            // sends an empty list.
            DataSet userMessageDs = userMessageDA.GetUserMessageByQueryList(whereList, queryEntity, this.dataBaseID[0]);
            return userMessageDs;
        }

        /// <summary>
        /// 获取全部未读消息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllUnreadUserMessage()
        {
            return userMessageDA.GetAllUnreadUserMessage(this.dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询实体获取Inbox消息列表
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInMessageByQueryEntity(object obj)
        {
            // Builds exactly the same fragments as GetInfoByQueryEntity, and only the data-layer
            // call differs, so a change to one filter list should be made in both.
            UserMessageQueryEntity queryEntity = obj as UserMessageQueryEntity;
            List<string> whereList = new List<string>();

            if (!string.IsNullOrEmpty(queryEntity.FromUserID))
            {
                whereList.Add(" M.FROM_USER_ID " + queryEntity.FromUserID);
            }
            if (!string.IsNullOrEmpty(queryEntity.ToUserID))
            {
                whereList.Add(" M.TO_USER_ID " + queryEntity.ToUserID);
            }
            if (!string.IsNullOrEmpty(queryEntity.MessageTitle))
            {
                whereList.Add(" M.MESSAGE_TITLE " + queryEntity.MessageTitle);
            }
            if (!string.IsNullOrEmpty(queryEntity.MessageContent))
            {
                whereList.Add(" M.MESSAGE_CONTENT " + queryEntity.MessageContent);
            }
            if (!string.IsNullOrEmpty(queryEntity.SystemCreated))
            {
                whereList.Add(" M.SYSTEM_CREATED " + queryEntity.SystemCreated);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsRead))
            {
                whereList.Add(" M.IS_READ " + queryEntity.IsRead);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                whereList.Add(" M.IS_ACTIVE " + queryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedBy))
            {
                whereList.Add(" M.CREATED_BY " + queryEntity.CreatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.CreatedDate))
            {
                whereList.Add(" M.CREATED_DATE " + queryEntity.CreatedDate);
            }

            if (!string.IsNullOrEmpty(queryEntity.UpdatedBy))
            {
                whereList.Add(" M.UPDATED_BY " + queryEntity.UpdatedBy);
            }
            if (!string.IsNullOrEmpty(queryEntity.UpdatedDate))
            {
                whereList.Add(" M.UPDATED_DATE " + queryEntity.UpdatedDate);
            }

            DataSet inMessageDs = userMessageDA.GetInMessageByQueryList(whereList, queryEntity, this.dataBaseID[0]);
            return inMessageDs;
        }

        /// <summary>
        /// 根据UserID获取未读消息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public object GetUserUnreadMessageByID(string userID)
        {
            // The typed result is returned as object, so callers cast it back to
            // UserUnreadMessageInfo.
            UserUnreadMessageInfo newUserUnreaedMessageInfo = userMessageDA.GetUserUnreadMessageByID(userID, this.dataBaseID[0]);

            return newUserUnreaedMessageInfo;
        }

        /// <summary>
        /// 根据UserMessageID获取消息信息
        /// </summary>
        /// <param name="userMessageID"></param>
        /// <returns></returns>
        public object GetInfoByID(string userMessageID)
        {
            // Returned as object; callers cast it to UserMessageInfo.
            UserMessageInfo userMessageInfo = userMessageDA.GetUserMessageByID(userMessageID, this.dataBaseID[0]);

            return userMessageInfo;
        }

        /// <summary>
        /// 发送多条消息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertList(object obj)
        {
            // Stays 0 when obj is not a List<UserMessageInfo> or when the insert throws, so "0"
            // means no inserted rows were reported.
            int i = 0;
            try
            {
                List<UserMessageInfo> newUserMessageInfo = obj as List<UserMessageInfo>;
                if (newUserMessageInfo != null)
                {
                    i = userMessageDA.InsertUserMessageList(newUserMessageInfo, this.dataBaseID[0]);
                }
            }
            catch (Exception ex)
            {
                // If the handler returns, the method falls through and returns the count, which is
                // still 0.
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }

            return i.ToString();
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            // Stays 0 for a non-UserMessageInfo argument or a failed insert; otherwise it holds
            // the count from the data layer.
            int i = 0;
            try
            {
                UserMessageInfo newUserMessageInfo = obj as UserMessageInfo;
                if (newUserMessageInfo != null)
                {
                    i = userMessageDA.InsertUserMessage(newUserMessageInfo, this.dataBaseID[0]);
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }

            return i.ToString();
        }

        /// <summary>
        /// 标记已读
        /// </summary>
        /// <param name="rowIDs"></param>
        /// <param name="isRead"></param>
        /// <returns></returns>
        public string UpdateMarkUserMessage(string rowIDs, string isRead)
        {
            int i = 0;
            try
            {
                // rowIDs is passed through as one unparsed string, and isRead is the flag value to
                // write. No validation happens at this layer.
                i = userMessageDA.UpdateMarkUserMessage(rowIDs, isRead, this.dataBaseID[0]);
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }

            return i.ToString();
        }

        /// <summary>
        /// 更新消息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            // An empty string signals failure: a non-UserMessageInfo argument, zero rows updated,
            // or a handled exception. On success the message title is returned, not an ID.
            string returnvalue = "";
            int i = 0;
            try
            {
                UserMessageInfo newUserMessageInfo = obj as UserMessageInfo;
                if (newUserMessageInfo != null)
                {
                    i = userMessageDA.UpdateUserMessage(newUserMessageInfo, this.dataBaseID[0]);
                    if (i > 0)
                    {
                        returnvalue = newUserMessageInfo.MessageTitle;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }
            return returnvalue;
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        /// <param name="UserMessageID"></param>
        /// <returns></returns>
        public string Delete(List<string> UserMessageID)
        {
            string returnValue = string.Empty;
            // Opens its own connection and transaction. The transaction is committed after the
            // delete call returns and rolled back if it throws, and the connection is closed in
            // finally on every path.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            int j = 0;
            try
            {
                AuditDataBLL auditDataBLLBO = new AuditDataBLL();

                // The count from the data layer is the method's result. It stays 0 when an
                // exception is caught.
                j = userMessageDA.DeleteUserMessage(UserMessageID, this.dataBaseID[0]);

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }
            finally
            {
                conn.Close();
            }
            return j.ToString();
        }

        /// <summary>
        /// 删除已发送消息
        /// </summary>
        /// <param name="UserMessageID"></param>
        /// <returns></returns>
        public string DeleteSendMessage(List<string> UserMessageID)
        {
            string returnValue = string.Empty;
            // Follows the same open, commit or roll back, and close order as Delete, but calls the
            // sent-message delete.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            int j = 0;
            try
            {
                AuditDataBLL auditDataBLLBO = new AuditDataBLL();

                // The returned count becomes the result text. It is 0 on exception.
                j = userMessageDA.DeleteSendMessage(UserMessageID, this.dataBaseID[0]);

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Toscreen);
            }
            finally
            {
                conn.Close();
            }
            return j.ToString();
        }
    }
}
