using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access of user message.
    /// </summary>
    public interface IUserMessageDA
    {
        /// <summary>
        /// Deletes the send message.
        /// </summary>
        int DeleteSendMessage(List<string> userMessageID, string whLoginID);

        /// <summary>
        /// Deletes the user message.
        /// </summary>
        int DeleteUserMessage(List<string> userMessageID, string whLoginID);

        /// <summary>
        /// Gets all unread user message rows.
        /// </summary>
        DataSet GetAllUnreadUserMessage(string whLoginID);

        /// <summary>
        /// Gets all user message rows.
        /// </summary>
        DataSet GetAllUserMessage(string whLoginID);

        /// <summary>
        /// Gets the in message rows that match the where-clause list.
        /// </summary>
        DataSet GetInMessageByQueryList(List<string> whereList, UserMessageQueryEntity queryEntity, string whLoginID);

        /// <summary>
        /// Gets the user message by its ID.
        /// </summary>
        UserMessageInfo GetUserMessageByID(string userMessageID, string whLoginID);

        /// <summary>
        /// Gets the user message rows that match the where-clause list.
        /// </summary>
        DataSet GetUserMessageByQueryList(List<string> whereList, UserMessageQueryEntity queryEntity, string whLoginID);

        /// <summary>
        /// Gets the user unread message by its ID.
        /// </summary>
        UserUnreadMessageInfo GetUserUnreadMessageByID(string userID, string whLoginID);

        /// <summary>
        /// Inserts the user message.
        /// </summary>
        int InsertUserMessage(UserMessageInfo userMessageInfo, string whLoginID);

        /// <summary>
        /// Inserts the user message.
        /// </summary>
        void InsertUserMessage(DataBase dataBase, DbTransaction tran, UserMessageInfo userMessageInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts the user message list.
        /// </summary>
        int InsertUserMessageList(List<UserMessageInfo> userMessageInfo, string whLoginID);

        /// <summary>
        /// Updates the mark user message.
        /// </summary>
        int UpdateMarkUserMessage(string rowIDs, string isRead, string whLoginID);

        /// <summary>
        /// Updates the user message.
        /// </summary>
        int UpdateUserMessage(UserMessageInfo userMessageInfo, string whLoginID);
    }
}
