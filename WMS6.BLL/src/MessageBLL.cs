/*
 * Business logic for message-command records. The constructor looks up the current warehouse's
 * database IDs once. Reads then pass the first ID to the data-access object, and writes pass the
 * whole list; both also pass the caller's parameters. Each query method turns every non-empty
 * field of a MessageCommandQueryEntity into an equality condition string and hands that list to
 * the data layer. Each write method opens its own connection and transaction, stamps dates and
 * calls the data layer. It then commits, or rolls back, hands the exception to the common error
 * handler and returns its default result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class MessageBLL
    {
        #region 变量
        /// <summary>
        /// Created once by the factory and shared by every instance of this class; all
        /// message-command reads and writes go through it.
        /// </summary>
        private static readonly IMessageCommandDA MessageCommandDA = DataAccess.CreateMessageCommandDA();
        /// <summary>
        /// Used only by the constructors, to map a warehouse code to its list of database IDs.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
         
        /// <summary>
        /// Database IDs for the current warehouse: reads use element 0 and writes pass the whole
        /// list. It stays null after the parameterless constructor or a failed lookup, and then any
        /// method that indexes it throws NullReferenceException.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor when the lookup succeeds, otherwise null; the
        /// delete path then records an empty user ID in its audit entries.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion
        #region InitializeComponent
        /// <summary>
        /// Leaves dataBaseID and pubParasInfo unset, so no database method can be used on an
        /// instance built this way.
        /// </summary>
        public MessageBLL()
        {
        }

        /// <summary>
        /// Looks up the database IDs for the given warehouse code. An empty code shows alert C002
        /// and a failed lookup shows C001; in both cases the object is still built, with dataBaseID
        /// null.
        /// </summary>
        public MessageBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (this.dataBaseID == null)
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
        /// Same lookup as the string constructor, but alerts use the user's language and the
        /// parameters are kept only when IDs are found. tempPubParasInfo itself must not be null,
        /// because CurrentWH is read before any check.
        /// </summary>
        public MessageBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);

                }
                else
                {
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion


        #region MessageCommand管理
        #region GetAllInfo
        public DataSet GetAllMessageCommandInfo()
        {
            return MessageCommandDA.GetAllMessageCommand(this.dataBaseID[0],this.pubParasInfo);
        }
        #endregion

        #region GetIndexInfoByQueryEntity
        /// <summary>
        /// Each non-empty field adds one condition, and null or empty fields add none, so an
        /// all-empty entity passes an empty list. Example: WhID "W1" and IsActive "Y" give [" WH_ID
        /// = 'W1'", " IS_ACTIVE = 'Y'"].
        /// </summary>
        public DataSet GetMessageCommandInfoByQueryEntity(MessageCommandQueryEntity messageCommandQuery)
        {
            List<string> SqlWhere = new List<string>();

            if (!string.IsNullOrEmpty(messageCommandQuery.WhID))
            {
                // Single quotes in the value are doubled so the value stays inside its quoted
                // literal; for example, O'Neil is written as 'O''Neil'.
                SqlWhere.Add(" WH_ID = '" + messageCommandQuery.WhID.Replace("'", "''") + "'");
            } 

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageType))
            {
                SqlWhere.Add(" MESSAGE_TYPE = '" + messageCommandQuery.MessageType.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageID))
            {
                SqlWhere.Add(" MESSAGE_ID = '" + messageCommandQuery.MessageID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageTitle))
            {
                SqlWhere.Add(" MESSAGE_TITLE = '" + messageCommandQuery.MessageTitle.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsSend))
            {
                SqlWhere.Add(" MESSAGE_IS_SEND = '" + messageCommandQuery.MessageIsSend.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsRead))
            {
                SqlWhere.Add(" MESSAGE_IS_READ = '" + messageCommandQuery.MessageIsRead.Replace("'", "''") + "'");
            }

            
            if (!string.IsNullOrEmpty(messageCommandQuery.IsActive))
            {
                SqlWhere.Add(" IS_ACTIVE = '" + messageCommandQuery.IsActive.Replace("'", "''") + "'");

            }

            // The condition strings are passed as a list; how they are joined into a WHERE clause
            // is left to the data layer.
            DataSet messageCommandInfoDataSet = MessageCommandDA.GetMessageCommandByQueryList(SqlWhere, messageCommandQuery, this.dataBaseID[0],this.pubParasInfo);
            return messageCommandInfoDataSet;
        }
        #endregion


        #region GetInfoByID
        /// <summary>
        /// Returns the data layer's result as a plain object, so callers must cast it to the record
        /// type they expect.
        /// </summary>
        public Object GetMessageCommandInfoByID(string ID)
        {
            return MessageCommandDA.GetMessageCommandByID(ID, this.dataBaseID[0], this.pubParasInfo);
        }
        #endregion

        #region Insert
        public string InsertMessageCommand(MessageCommandInfo messageCommandInfo)
        {
            string ret = string.Empty;

            // Every write method opens its own connection and transaction; the finally block
            // closes the connection on both success and failure.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {

                // A new row starts with its updater equal to its creator and both timestamps set
                // to the current local time.
                messageCommandInfo.UpdatedBy = messageCommandInfo.CreatedBy;
                messageCommandInfo.CreatedDate = DateTime.Now;
                messageCommandInfo.UpdatedDate = DateTime.Now;
                //调用DA插入数据
                if (MessageCommandDA.InsertMessageCommand(db, tran, messageCommandInfo, this.dataBaseID,this.pubParasInfo) > 0)
                {
                    // The MessageID is returned only when the data layer reports at least one
                    // affected row; otherwise the result stays empty even though the transaction
                    // still commits.
                    ret = messageCommandInfo.MessageID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Undoes everything done on this transaction. The exception goes to the shared
                // handler and is not rethrown, so callers see only the empty return value.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion
        //批量新增
        #region InsertMessageCommands
        /// <summary>
        /// 批量新增MessageCommands
        /// </summary>
        /// <param name="messageCommandInfos">MessageCommandInfo集合</param>
        /// <returns>true/false</returns>
        public bool InsertMessageCommands(List<MessageCommandInfo> messageCommandInfos)
        {
            // Stays false unless the batch insert reports one or more affected rows; a zero count
            // or any exception leaves it false.
            bool ret = false;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {

                // Stamps every item before the single batch call; the objects in the caller's list
                // are changed in place.
                foreach (MessageCommandInfo info in messageCommandInfos)
                {
                    info.UpdatedBy = info.CreatedBy;
                    info.CreatedDate = DateTime.Now;
                    info.UpdatedDate = DateTime.Now;
                }
                //调用DA插入数据
                if (MessageCommandDA.InsertMessageCommands(db, tran, messageCommandInfos, this.dataBaseID, this.pubParasInfo) > 0)
                {
                    ret = true;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        } 
        #endregion
        #region Update
        /// <summary>
        /// Only UpdatedDate is stamped here; UpdatedBy comes from the caller. On success the row's
        /// RowID is returned as text, otherwise an empty string, and no audit entry is written on
        /// this path.
        /// </summary>
        public string UpdateMessageCommand(MessageCommandInfo messageCommandInfo)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {

                messageCommandInfo.UpdatedDate = DateTime.Now;

                if (MessageCommandDA.UpdateMessageCommand(db, tran, messageCommandInfo, this.dataBaseID, this.pubParasInfo) > 0)
                {
                    ret = messageCommandInfo.RowID.ToString();
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the given IDs in one transaction. It returns them joined by commas when the
        /// delete affects any row, e.g. ["M1","M2"] gives "M1,M2", and otherwise returns an empty
        /// string.
        /// </summary>
        public string DeleteMessageCommand(List<string> IDS)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //调用DA
                List<MessageCommandInfo> messageCommandInfos = new List<MessageCommandInfo>();
                MessageCommandInfo messageCommandInfo = null;
                foreach (string ID in IDS)
                {
                    // Each record is read on the same connection and transaction before the
                    // delete, so the audit can store the values being removed. One entry is added
                    // per ID in order, so index i of both lists refers to the same record.
                    messageCommandInfo = MessageCommandDA.GetMessageCommandByID(db, tran, ID, this.dataBaseID[0], this.pubParasInfo);
                    messageCommandInfos.Add(messageCommandInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // The delete count is only tested for being positive; the audit loop below then
                // runs over every requested ID, not over the rows actually removed.
                if (MessageCommandDA.DeleteMessageCommand(db, tran, IDS, this.dataBaseID, this.pubParasInfo) > 0)
                {
                    // Writes one delete audit entry per ID, with the old record and no new one.
                    // The user is the current one, or an empty ID when no parameters were
                    // supplied.
                    for (int i = 0; i < IDS.Count; i++)
                    {

                        //添加审核记录
                        auditDataBLL.InsertAuditData<MessageCommandInfo>(db, tran, messageCommandInfos[i], null, AuditAction.Delete, this.pubParasInfo != null ? this.pubParasInfo.UserID : string.Empty, "MESSAGE_COMMAND", this.dataBaseID);
                        
                        ret += IDS[i] + ",";
                    }
                    // Drops the trailing comma. If IDS were empty, ret would be empty and
                    // Substring(0, -1) would throw ArgumentOutOfRangeException, which the catch
                    // turns into a rollback.
                    ret = ret.Substring(0, ret.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion
        #region 附近class公用方法
        /// <summary>
        /// Appends the same conditions as the other overload, but to the caller's list, so
        /// conditions already in it are kept and the list still holds the added ones after the call
        /// returns.
        /// </summary>
        public DataSet GetMessageCommandInfoByQueryEntity(List<string> sqlWhere, MessageCommandQueryEntity messageCommandQuery)
        {
            if (!string.IsNullOrEmpty(messageCommandQuery.WhID))
            {
                sqlWhere.Add(" WH_ID = '" + messageCommandQuery.WhID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageType))
            {
                sqlWhere.Add(" MESSAGE_TYPE = '" + messageCommandQuery.MessageType.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageID))
            {
                sqlWhere.Add(" MESSAGE_ID = '" + messageCommandQuery.MessageID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageTitle))
            {
                sqlWhere.Add(" MESSAGE_TITLE = '" + messageCommandQuery.MessageTitle.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsSend))
            {
                sqlWhere.Add(" MESSAGE_IS_SEND = '" + messageCommandQuery.MessageIsSend.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsRead))
            {
                sqlWhere.Add(" MESSAGE_IS_READ = '" + messageCommandQuery.MessageIsRead.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.IsActive))
            {
                sqlWhere.Add(" IS_ACTIVE = '" + messageCommandQuery.IsActive.Replace("'", "''") + "'");

            }




            return MessageCommandDA.GetMessageCommandByQueryList(sqlWhere, messageCommandQuery, this.dataBaseID[0],this.pubParasInfo);
        }
        #endregion

        #region  InfoList
        /// <summary>
        /// Builds the same conditions as the DataSet query, but asks the data layer for typed
        /// MessageCommandInfo objects instead of a DataSet.
        /// </summary>
        public List<MessageCommandInfo> GetMessageCommandInfosByQueryEntity(MessageCommandQueryEntity messageCommandQuery)
        {
            List<string> sqlWhere = new List<string>();

            if (!string.IsNullOrEmpty(messageCommandQuery.WhID))
            {
                sqlWhere.Add(" WH_ID = '" + messageCommandQuery.WhID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageType))
            {
                sqlWhere.Add(" MESSAGE_TYPE = '" + messageCommandQuery.MessageType.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageID))
            {
                sqlWhere.Add(" MESSAGE_ID = '" + messageCommandQuery.MessageID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageTitle))
            {
                sqlWhere.Add(" MESSAGE_TITLE = '" + messageCommandQuery.MessageTitle.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsSend))
            {
                sqlWhere.Add(" MESSAGE_IS_SEND = '" + messageCommandQuery.MessageIsSend.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsRead))
            {
                sqlWhere.Add(" MESSAGE_IS_READ = '" + messageCommandQuery.MessageIsRead.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.IsActive))
            {
                sqlWhere.Add(" IS_ACTIVE = '" + messageCommandQuery.IsActive.Replace("'", "''") + "'");

            }



            return MessageCommandDA.GetMessageCommandsByQueryList(sqlWhere, messageCommandQuery, this.dataBaseID[0],this.pubParasInfo);
        }
        #endregion

        #region  GetMessageCommandInfosByQueryEntity
        /// <summary>
        /// Typed-list form of the overload that takes a caller's list. The conditions are added to
        /// sqlWhere itself, so passing the same list to a second call repeats them.
        /// </summary>
        public List<MessageCommandInfo> GetMessageCommandInfosByQueryEntity(List<string> sqlWhere, MessageCommandQueryEntity messageCommandQuery)
        {
            if (!string.IsNullOrEmpty(messageCommandQuery.WhID))
            {
                sqlWhere.Add(" WH_ID = '" + messageCommandQuery.WhID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageType))
            {
                sqlWhere.Add(" MESSAGE_TYPE = '" + messageCommandQuery.MessageType.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageID))
            {
                sqlWhere.Add(" MESSAGE_ID = '" + messageCommandQuery.MessageID.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageTitle))
            {
                sqlWhere.Add(" MESSAGE_TITLE = '" + messageCommandQuery.MessageTitle.Replace("'", "''") + "'");
            }

            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsSend))
            {
                sqlWhere.Add(" MESSAGE_IS_SEND = '" + messageCommandQuery.MessageIsSend.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.MessageIsRead))
            {
                sqlWhere.Add(" MESSAGE_IS_READ = '" + messageCommandQuery.MessageIsRead.Replace("'", "''") + "'");
            }


            if (!string.IsNullOrEmpty(messageCommandQuery.IsActive))
            {
                sqlWhere.Add(" IS_ACTIVE = '" + messageCommandQuery.IsActive.Replace("'", "''") + "'");

            }

            return MessageCommandDA.GetMessageCommandsByQueryList(sqlWhere, messageCommandQuery, this.dataBaseID[0],this.pubParasInfo);
        }
        #endregion
        #endregion

    }
}
