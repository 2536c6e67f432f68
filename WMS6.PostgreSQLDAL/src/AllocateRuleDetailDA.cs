/*
 * Reads and writes ALLOCATE_RULE_DETAIL rows, which are the numbered lines under an allocate rule,
 * keyed by rule ID plus LINE_ID. Key-based reads, checks and single-line deletes bind their key
 * through Key, which parses the line ID string to an integer, so each of them needs a numeric line
 * ID. Writes go through Write, which repeats the statement for every warehouse prefix in the list
 * and returns the summed counts from DAHelper.Execute. Reads format a single whLoginID prefix into
 * the table name.
 */
using System;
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
    /// 分配规则明细 (ALLOCATE_RULE_DETAIL)
    /// </summary>
    public class AllocateRuleDetailDA : IAllocateRuleDetailDA
    {
        private const string SQL_SELECT = "SELECT ARD.* FROM {0}ALLOCATE_RULE_DETAIL ARD";
        /// <summary>
        /// Selects by rule and line together; LINE_ID is bound as an integer by Key.
        /// </summary>
        private const string SQL_KEY = " WHERE ARD.ALLOCATE_RULE_ID = @ID AND ARD.LINE_ID = @LINE_ID";
        /// <summary>
        /// Lists every line of one rule. The ORDER BY is part of this fragment so that it follows
        /// the WHERE clause.
        /// </summary>
        private const string SQL_LIST = " WHERE ARD.ALLOCATE_RULE_ID = @ID ORDER BY ARD.LINE_ID";
        /// <summary>
        /// Null CREATED_DATE or UPDATED_DATE values default to LOCALTIMESTAMP through COALESCE.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ALLOCATE_RULE_DETAIL (ALLOCATE_RULE_ID, ALLOCATE_STRATEGY, CREATED_BY, CREATED_DATE, IS_ACTIVE, LINE_ID, UOM_ID, UPDATED_BY, UPDATED_DATE) VALUES (@ALLOCATE_RULE_ID, @ALLOCATE_STRATEGY, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @IS_ACTIVE, @LINE_ID, @UOM_ID, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// The rule ID and line number only locate the row; this update never changes them or the
        /// CREATED_ columns.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ALLOCATE_RULE_DETAIL SET ALLOCATE_STRATEGY = @ALLOCATE_STRATEGY, IS_ACTIVE = @IS_ACTIVE, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE ALLOCATE_RULE_ID = @ALLOCATE_RULE_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Removes all lines of every listed rule with one statement per warehouse, using the array
        /// bound to ANY.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}ALLOCATE_RULE_DETAIL WHERE ALLOCATE_RULE_ID = ANY(@IDS)";
        /// <summary>
        /// Removes one line, once for each (rule, line) pair passed to the second
        /// DeleteAllocateRuleDetail overload.
        /// </summary>
        private const string SQL_DELETE_LINE = "DELETE FROM {0}ALLOCATE_RULE_DETAIL WHERE ALLOCATE_RULE_ID = @ID AND LINE_ID = @LINE_ID";

        #region IAllocateRuleDetailDA

        public bool CheckAllocateRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string allocateRuleID, string lineID, string whLoginID)
        {
            // Runs the same check as the overload below, but inside the caller's database and
            // transaction.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(allocateRuleID, lineID));
        }

        public bool CheckAllocateRuleDetailIDUnique(string allocateRuleID, string lineID, string whLoginID)
        {
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(allocateRuleID, lineID));
        }

        public int DeleteAllocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> allocateRuleIDs, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", allocateRuleIDs.ToArray()) });
        }

        public int DeleteAllocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> allocateRuleID, List<string> lineID, List<string> dataBaseID)
        {
            int count = 0;
            // allocateRuleID and lineID are parallel lists in which entry i of each forms one key,
            // so allocateRuleID must have at least as many entries as lineID. For example, pairs
            // ["R1","R1"] and ["1","2"] with two prefixes give four DELETE statements.
            for (int i = 0; i < lineID.Count; i++)
            {
                // The lambda captures i, but Write calls it immediately within this iteration, so
                // each call binds the current pair.
                count += Write(dataBase, tran, SQL_DELETE_LINE, dataBaseID, sql => Key(allocateRuleID[i], lineID[i]));
            }
            return count;
        }

        public DataSet GetAllAllocateRuleDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Ordering by rule and then by line keeps each rule's lines next to each other.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ARD.ALLOCATE_RULE_ID, ARD.LINE_ID");
        }

        public AllocateRuleDetailInfo GetAllocateRuleDetailByID(string allocateRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<AllocateRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(allocateRuleID, lineID)));
        }

        public AllocateRuleDetailInfo GetAllocateRuleDetailByID(DataBase dataBase, DbTransaction tran, string allocateRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<AllocateRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(allocateRuleID, lineID)));
        }

        public DataSet GetAllocateRuleDetailByQueryList(List<string> strWhere, AllocateRuleDetailQueryEntity allocateRuleQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where joins the caller's conditions onto the plain select, and
            // DAHelper.Page then orders by rule and line.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(strWhere), allocateRuleQueryEntity, "ARD.ALLOCATE_RULE_ID, ARD.LINE_ID"));
        }

        public List<AllocateRuleDetailInfo> GetAllocateRuleDetailListByID(string allocateRuleID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // ToList maps every row in LINE_ID order, whereas the ByID lookups take only the first
            // row.
            return DAHelper.ToList<AllocateRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", allocateRuleID)));
        }

        public int InsertAllocateRuleDetail(DataBase dataBase, DbTransaction tran, AllocateRuleDetailInfo allocateRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, allocateRuleDetailInfo));
        }

        public int InsertAllocateRuleDetail(AllocateRuleDetailInfo allocateRuleDetailInfo, List<string> dataBaseID)
        {
            // Runs the same insert as the overload above, passing no database or transaction.
            return Write(null, null, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, allocateRuleDetailInfo));
        }

        public int UpdateAllocateRuleDetail(AllocateRuleDetailInfo allocateRuleDetailInfo, List<string> dataBaseID)
        {
            // Passes no database or transaction, so this update is not joined to any caller
            // transaction given here.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, allocateRuleDetailInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                // The parameters are built for this prefix's formatted text, and the counts from
                // all prefixes are summed.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        private static DbParameter[] Key(string id, string lineID)
        {
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
