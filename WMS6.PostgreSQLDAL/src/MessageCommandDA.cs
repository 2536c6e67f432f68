/*
 * Stores message commands in MESSAGE_COMMAND across several warehouse schemas. Writes take a list
 * of whLoginID prefixes (dataBaseID), run the same statement once per prefix and return the summed
 * row counts. Reads take a single prefix. ForEach carries the insert and update fan-out, and
 * deletes loop over the prefixes in the same way.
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
    /// 消息命令 (MESSAGE_COMMAND)
    /// </summary>
    public class MessageCommandDA : IMessageCommandDA
    {
        private const string SQL_SELECT = "SELECT MC.* FROM {0}MESSAGE_COMMAND MC";
        /// <summary>
        /// COALESCE fills in defaults: null dates become the current time and a null IS_ACTIVE
        /// becomes 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}MESSAGE_COMMAND (MESSAGE_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, IS_ACTIVE, MESSAGE_IS_READ, MESSAGE_IS_SEND, MESSAGE_TITLE, MESSAGE_TYPE, WH_ID) VALUES (@MESSAGE_ID, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), COALESCE(@IS_ACTIVE, 'Y'), @MESSAGE_IS_READ, @MESSAGE_IS_SEND, @MESSAGE_TITLE, @MESSAGE_TYPE, @WH_ID)";

        public int DeleteMessageCommand(DataBase dataBase, DbTransaction tran, List<string> IDS, List<string> dataBaseID, PubParasInfo pubParasInfo)
        {
            int count = 0;
            // An empty dataBaseID deletes nothing and returns 0.
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list for each prefix, because InList adds the ID parameters to it.
                // Reusing one list would carry the previous schema's parameters along.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}MESSAGE_COMMAND WHERE MESSAGE_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllMessageCommand(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY MC.MESSAGE_ID");
        }

        public MessageCommandInfo GetMessageCommandByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetMessageCommandByID(null, null, id, whLoginID, pubParasInfo);
        }

        public MessageCommandInfo GetMessageCommandByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The key parameter is named @ID, not @MESSAGE_ID.
            return DAHelper.First<MessageCommandInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE MC.MESSAGE_ID = @ID", DAHelper.Param("ID", id)));
        }

        public DataSet GetMessageCommandByQueryList(List<string> sqlWhere, MessageCommandQueryEntity messageCommandQuery, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), messageCommandQuery, "MC.MESSAGE_ID"));
        }

        public List<MessageCommandInfo> GetMessageCommandsByQueryList(List<string> sqlWhere, MessageCommandQueryEntity messageCommandQuery, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs the same paged query and converts the rows to entities.
            return DAHelper.ToList<MessageCommandInfo>(GetMessageCommandByQueryList(sqlWhere, messageCommandQuery, whLoginID, pubParasInfo));
        }

        public int InsertMessageCommand(DataBase dataBase, DbTransaction tran, MessageCommandInfo messageCommandInfo, List<string> dataBaseID, PubParasInfo pubParasInfo)
        {
            return ForEach(dataBase, tran, SQL_INSERT, messageCommandInfo, dataBaseID);
        }

        public int InsertMessageCommands(DataBase dataBase, DbTransaction tran, List<MessageCommandInfo> messageCommandInfos, List<string> dataBaseID, PubParasInfo pubParasInfo)
        {
            int count = 0;
            foreach (MessageCommandInfo info in messageCommandInfos)
            {
                // Each command is inserted into every schema, so 2 commands and 3 schemas give a
                // count of 6.
                count += ForEach(dataBase, tran, SQL_INSERT, info, dataBaseID);
            }
            return count;
        }

        public int UpdateMessageCommand(DataBase dataBase, DbTransaction tran, MessageCommandInfo messageCommandInfo, List<string> dataBaseID, PubParasInfo pubParasInfo)
        {
            // A null IS_ACTIVE keeps the stored value, and a null UPDATED_DATE becomes the current
            // time. The CREATED_ columns are not touched.
            return ForEach(dataBase, tran, "UPDATE {0}MESSAGE_COMMAND SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), MESSAGE_IS_READ = @MESSAGE_IS_READ, MESSAGE_IS_SEND = @MESSAGE_IS_SEND, MESSAGE_TITLE = @MESSAGE_TITLE, MESSAGE_TYPE = @MESSAGE_TYPE, WH_ID = @WH_ID WHERE MESSAGE_ID = @MESSAGE_ID", messageCommandInfo, dataBaseID);
        }

        /// <summary>
        /// Formats sql once per prefix and executes it. Bind receives the unformatted text, whose
        /// parameter names do not depend on the prefix.
        /// </summary>
        private static int ForEach(DataBase dataBase, DbTransaction tran, string sql, MessageCommandInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
