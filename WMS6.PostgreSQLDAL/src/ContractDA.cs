/*
 * Reads and writes one warehouse's CONTRACT rows, with the prefix whLoginID formatted in front of
 * the table name. Inserts default IS_ACTIVE to 'Y' and IS_AUDIT to 'N'. Updates keep both flags
 * when the entity leaves them null, and AuditContractByContractID changes IS_AUDIT alone. Calls
 * that take a DataBase and transaction run inside the caller's unit of work, and the others run on
 * their own.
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
    /// 合同 (CONTRACT)
    /// </summary>
    public class ContractDA : IContractDA
    {
        private const string SQL_SELECT = "SELECT CONTRACT.* FROM {0}CONTRACT CONTRACT";
        /// <summary>
        /// Both timestamps come from the database clock; a null IS_ACTIVE is stored as 'Y' and a
        /// null IS_AUDIT as 'N'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CONTRACT (CONTRACT_ID, CREATED_BY, CREATED_DATE, DEPOSIT, OWNER_ID, UPDATED_BY, UPDATED_DATE, CONTRACT_TYPE, END_TIME, IS_ACTIVE, IS_AUDIT, START_TIME) VALUES (@CONTRACT_ID, @CREATED_BY, LOCALTIMESTAMP, @DEPOSIT, @OWNER_ID, @UPDATED_BY, LOCALTIMESTAMP, @CONTRACT_TYPE, @END_TIME, COALESCE(@IS_ACTIVE, 'Y'), COALESCE(@IS_AUDIT, 'N'), @START_TIME)";
        /// <summary>
        /// COALESCE keeps the stored flags when the entity carries null, while every other listed
        /// column, START_TIME and END_TIME included, is overwritten with the entity's value.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CONTRACT SET DEPOSIT = @DEPOSIT, OWNER_ID = @OWNER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, CONTRACT_TYPE = @CONTRACT_TYPE, END_TIME = @END_TIME, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), IS_AUDIT = COALESCE(@IS_AUDIT, IS_AUDIT), START_TIME = @START_TIME WHERE CONTRACT_ID = @CONTRACT_ID";

        public int AuditContractByContractID(DataBase dataBase, DbTransaction tran, string contractID, string audit, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Only IS_AUDIT and the update stamp change; audit is written as given, and a null
            // pubParasInfo leaves UPDATED_BY null.
            string sql = string.Format("UPDATE {0}CONTRACT SET IS_AUDIT = @IS_AUDIT, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE CONTRACT_ID = @CONTRACT_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("IS_AUDIT", audit), DAHelper.Param("UPDATED_BY", pubParasInfo == null ? null : pubParasInfo.UserID), DAHelper.Param("CONTRACT_ID", contractID));
        }

        public bool CheckContractIDUnique(DataBase dataBase, DbTransaction tran, string contractID, string whLoginID)
        {
            // Returns true when a contract with this ID already exists.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}CONTRACT WHERE CONTRACT_ID = @CONTRACT_ID", whLoginID), DAHelper.Param("CONTRACT_ID", contractID));
        }

        public int DeleteContract(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // A single DELETE removes all the IDs: InList turns them into the parameter list after
            // IN and fills ps, and the result is the number of contracts removed.
            string sql = string.Format("DELETE FROM {0}CONTRACT WHERE CONTRACT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllContract(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CONTRACT.CONTRACT_ID");
        }

        public ContractInfo GetContractByID(string id, string whLoginID)
        {
            return GetContractByID(null, null, id, whLoginID);
        }

        public ContractInfo GetContractByID(DataBase dataBase, DbTransaction tran, string contractID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CONTRACT.CONTRACT_ID = @CONTRACT_ID";
            return DAHelper.First<ContractInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("CONTRACT_ID", contractID)));
        }

        /// <summary>
        /// The owner's latest contract whose IS_ACTIVE is the given flag.
        /// </summary>
        public ContractInfo GetContractByOwnerID(string ownerID, string isActive, string whLoginID)
        {
            // When the owner has several contracts with this flag, ordering by CREATED_DATE
            // descending with LIMIT 1 keeps the newest.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CONTRACT.OWNER_ID = @OWNER_ID AND CONTRACT.IS_ACTIVE = @IS_ACTIVE ORDER BY CONTRACT.CREATED_DATE DESC LIMIT 1";
            return DAHelper.First<ContractInfo>(DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("IS_ACTIVE", isActive)));
        }

        public DataSet GetContractByQueryList(List<string> sqlParamList, ContractQueryEntity contractQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The caller's conditions become the WHERE clause before paging, with
            // CONTRACT.CONTRACT_ID passed to DAHelper.Page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlParamList), contractQueryEntity, "CONTRACT.CONTRACT_ID"));
        }

        public int InsertContract(DataBase dataBase, DbTransaction tran, ContractInfo contractInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // DAHelper.Bind receives the formatted statement and the entity, and returns the
            // parameters handed to Execute.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, contractInfo));
        }

        public int UpdateContract(DataBase dataBase, DbTransaction tran, ContractInfo contractInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, contractInfo));
        }
    }
}
