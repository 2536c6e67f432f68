/*
 * Stores user-to-user messages in USER_MESSAGE and reads them back with the sender's and
 * receiver's names joined from USER_MST. Reads share SQL_SELECT and sort newest first by
 * CREATED_DATE, then ROW_ID, so rows with the same timestamp keep a fixed order across pages. Row
 * IDs arrive as strings and are matched against ROW_ID cast to text. Both delete paths go through
 * Remove, which sets a flag through Update and then purges any message that both sides have
 * deleted. Most writes pass no database or transaction; only the multi-schema insert takes the
 * caller's.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 用户消息 (USER_MESSAGE). The receiver's delete clears IS_ACTIVE, the sender's sets SEND_DELETED;
    /// a message deleted by both is removed.
    /// </summary>
    public class UserMessageDA : IUserMessageDA
    {
        /// <summary>
        /// LEFT JOIN keeps a message whose sender or receiver has no USER_MST row; its FROM_NAME or
        /// TO_NAME is then null.
        /// </summary>
        private const string SQL_SELECT = "SELECT M.*, FU.USER_NAME AS FROM_NAME, TU.USER_NAME AS TO_NAME FROM {0}USER_MESSAGE M "
            + "LEFT JOIN {0}USER_MST FU ON FU.USER_ID = M.FROM_USER_ID LEFT JOIN {0}USER_MST TU ON TU.USER_ID = M.TO_USER_ID";
        /// <summary>
        /// A null flag takes its default: SYSTEM_CREATED 'N', IS_READ 'N' and IS_ACTIVE 'Y'. Null
        /// dates become LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_MESSAGE (FROM_USER_ID, TO_USER_ID, MESSAGE_TITLE, MESSAGE_CONTENT, SYSTEM_CREATED, IS_READ, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "VALUES (@FROM_USER_ID, @TO_USER_ID, @MESSAGE_TITLE, @MESSAGE_CONTENT, COALESCE(@SYSTEM_CREATED, 'N'), COALESCE(@IS_READ, 'N'), COALESCE(@IS_ACTIVE, 'Y'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public int DeleteSendMessage(List<string> userMessageID, string whLoginID)
        {
            return Remove("SEND_DELETED = 'Y'", userMessageID, whLoginID);
        }

        public int DeleteUserMessage(List<string> userMessageID, string whLoginID)
        {
            return Remove("IS_ACTIVE = 'N'", userMessageID, whLoginID);
        }

        public DataSet GetAllUnreadUserMessage(string whLoginID)
        {
            // Covers every user's unread, undeleted messages, not just those of one receiver.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE M.IS_READ = 'N' AND M.IS_ACTIVE = 'Y' ORDER BY M.CREATED_DATE DESC, M.ROW_ID DESC");
        }

        public DataSet GetAllUserMessage(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY M.CREATED_DATE DESC, M.ROW_ID DESC");
        }

        /// <summary>
        /// The inbox: the messages the receiver has not deleted.
        /// </summary>
        public DataSet GetInMessageByQueryList(List<string> whereList, UserMessageQueryEntity queryEntity, string whLoginID)
        {
            // Copies the caller's conditions before adding the receiver filter, so whereList
            // itself is left unchanged.
            List<string> where = new List<string>(whereList) { " M.IS_ACTIVE = 'Y' " };
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where), queryEntity, "M.CREATED_DATE DESC, M.ROW_ID DESC"));
        }

        public UserMessageInfo GetUserMessageByID(string userMessageID, string whLoginID)
        {
            // Comparing ROW_ID as text lets the string ID match directly; "12" finds row 12, but
            // "012" finds nothing.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CAST(M.ROW_ID AS VARCHAR) = @ID";
            return DAHelper.First<UserMessageInfo>(DAHelper.Query(sql, DAHelper.Param("ID", userMessageID)));
        }

        /// <summary>
        /// The sent messages that the sender has not deleted.
        /// </summary>
        public DataSet GetUserMessageByQueryList(List<string> whereList, UserMessageQueryEntity queryEntity, string whLoginID)
        {
            // Makes the same copy as the inbox does, but filters on the sender's flag instead of
            // IS_ACTIVE.
            List<string> where = new List<string>(whereList) { " M.SEND_DELETED = 'N' " };
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where), queryEntity, "M.CREATED_DATE DESC, M.ROW_ID DESC"));
        }

        /// <summary>
        /// The user's newest unread message, or null when there is none.
        /// </summary>
        public UserUnreadMessageInfo GetUserUnreadMessageByID(string userID, string whLoginID)
        {
            // Here newest means the highest ROW_ID, not the latest CREATED_DATE.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE M.TO_USER_ID = @USER_ID AND M.IS_READ = 'N' AND M.IS_ACTIVE = 'Y' ORDER BY M.ROW_ID DESC LIMIT 1";
            return DAHelper.First<UserUnreadMessageInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public int InsertUserMessage(UserMessageInfo userMessageInfo, string whLoginID)
        {
            // Wraps the one message in a list, so the result is that single Execute result.
            return InsertUserMessageList(new List<UserMessageInfo> { userMessageInfo }, whLoginID);
        }

        public void InsertUserMessage(DataBase dataBase, DbTransaction tran, UserMessageInfo userMessageInfo, List<string> dataBaseID)
        {
            // Writes the same message into each listed schema inside the caller's transaction;
            // nothing is counted or returned.
            foreach (string whLoginID in dataBaseID)
            {
                DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, userMessageInfo));
            }
        }

        public int InsertUserMessageList(List<UserMessageInfo> userMessageInfo, string whLoginID)
        {
            int count = 0;
            foreach (UserMessageInfo info in userMessageInfo)
            {
                // Sums Execute's results; an empty list returns 0.
                count += DAHelper.Execute(null, null, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, info));
            }
            return count;
        }

        /// <summary>
        /// Marks the messages (ROW_IDs joined by commas) read or unread.
        /// </summary>
        public int UpdateMarkUserMessage(string rowIDs, string isRead, string whLoginID)
        {
            // Split does not trim, so "12,15" marks rows 12 and 15, but "12, 15" passes " 15",
            // which matches no ROW_ID text.
            return Update("IS_READ = @IS_READ", new List<string>(rowIDs.Split(',')), whLoginID, DAHelper.Param("IS_READ", isRead));
        }

        public int UpdateUserMessage(UserMessageInfo userMessageInfo, string whLoginID)
        {
            // A null IS_READ or IS_ACTIVE keeps the stored value. TO_USER_ID, the title and the
            // content are always overwritten, and UPDATED_DATE is always reset.
            const string sql = "UPDATE {0}USER_MESSAGE SET TO_USER_ID = @TO_USER_ID, MESSAGE_TITLE = @MESSAGE_TITLE, MESSAGE_CONTENT = @MESSAGE_CONTENT, IS_READ = COALESCE(@IS_READ, IS_READ), "
                + "IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ROW_ID = @ROW_ID";
            return DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, userMessageInfo));
        }

        private static int Update(string set, List<string> rowIDs, string whLoginID, params DbParameter[] extra)
        {
            // Starts from the extra parameters, such as @IS_READ. InList is handed this list while
            // the SQL is built, so its ID parameters are already in it when ToArray runs
            // afterwards.
            List<DbParameter> ps = new List<DbParameter>(extra);
            // set is SQL text supplied by the callers in this class, and UPDATED_DATE is refreshed
            // on every row that is touched.
            string sql = string.Format("UPDATE {0}USER_MESSAGE SET {1}, UPDATED_DATE = LOCALTIMESTAMP WHERE CAST(ROW_ID AS VARCHAR) IN {2}", whLoginID, set, DAHelper.InList(rowIDs, ps, "ID"));
            return DAHelper.Execute(null, null, sql, ps.ToArray());
        }

        private static int Remove(string set, List<string> rowIDs, string whLoginID)
        {
            // The flag is set first, so a row whose other flag was already set now meets the purge
            // below. Example: message 7 already has IS_ACTIVE 'N'; its sender deletes it, it gets
            // SEND_DELETED 'Y', and the purge removes it.
            int count = Update(set, rowIDs, whLoginID);
            // The purge is not limited to rowIDs; it removes every row in the schema that has both
            // flags set.
            DAHelper.Execute(null, null, string.Format("DELETE FROM {0}USER_MESSAGE WHERE IS_ACTIVE = 'N' AND SEND_DELETED = 'Y'", whLoginID));
            // Returns how many rows were flagged; the purge count is not included.
            return count;
        }
    }
}
