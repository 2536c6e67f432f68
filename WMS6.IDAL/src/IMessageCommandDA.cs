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
    /// Data access of message command.
    /// </summary>
    public interface IMessageCommandDA
    {
        /// <summary>
        /// Deletes the message command.
        /// </summary>
        int DeleteMessageCommand(DataBase dataBase, DbTransaction tran, List<string> IDS, List<string> dataBaseID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets all message command rows.
        /// </summary>
        DataSet GetAllMessageCommand(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the message command by its ID.
        /// </summary>
        MessageCommandInfo GetMessageCommandByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the message command by its ID.
        /// </summary>
        MessageCommandInfo GetMessageCommandByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the message command rows that match the where-clause list.
        /// </summary>
        DataSet GetMessageCommandByQueryList(List<string> sqlWhere, MessageCommandQueryEntity messageCommandQuery, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the message commands rows that match the where-clause list.
        /// </summary>
        List<MessageCommandInfo> GetMessageCommandsByQueryList(List<string> sqlWhere, MessageCommandQueryEntity messageCommandQuery, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the message command.
        /// </summary>
        int InsertMessageCommand(DataBase dataBase, DbTransaction tran, MessageCommandInfo messageCommandInfo, List<string> dataBaseID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the message commands.
        /// </summary>
        int InsertMessageCommands(DataBase dataBase, DbTransaction tran, List<MessageCommandInfo> messageCommandInfos, List<string> dataBaseID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates the message command.
        /// </summary>
        int UpdateMessageCommand(DataBase dataBase, DbTransaction tran, MessageCommandInfo messageCommandInfo, List<string> dataBaseID, PubParasInfo pubParasInfo);
    }
}
