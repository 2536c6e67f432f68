/*
 * Reads and writes APPORTION_RULE rows, keyed by owner, customer and sequence number, with the
 * over-shipment columns as the data that can change. Key lookups and deletes share SQL_KEY and
 * KeyParams, which bind the three key parts and keep the sequence number as a string. Inserts and
 * updates go through Write, while deletes loop directly. Both repeat the statement per warehouse
 * prefix and sum the counts from DAHelper.Execute.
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
    /// 分摊规则 (APPORTION_RULE), keyed by owner, customer and sequence.
    /// </summary>
    public class ApportionRuleDA : IApportionRuleDA
    {
        /// <summary>
        /// The alias repeats the table name so that SQL_KEY and the ORDER BY lists can qualify
        /// columns with APPORTION_RULE.
        /// </summary>
        private const string SQL_SELECT = "SELECT APPORTION_RULE.* FROM {0}APPORTION_RULE APPORTION_RULE";
        /// <summary>
        /// SEQ_NO is cast to text and compared with the string parameter. So "3" matches sequence
        /// 3, but "03" does not, because 3 becomes "3".
        /// </summary>
        private const string SQL_KEY = " WHERE APPORTION_RULE.OWNER_ID = @OWNER_ID AND APPORTION_RULE.CUSTOMER_ID = @CUSTOMER_ID AND APPORTION_RULE.SEQ_NO::TEXT = @SEQ_NO";
        private const string SQL_INSERT = "INSERT INTO {0}APPORTION_RULE (CREATED_BY, CREATED_DATE, CUSTOMER_ID, OWNER_ID, SEQ_NO, UPDATED_BY, UPDATED_DATE, ALLOW_OVER_SHIPMENT, MAXIMUM_PER_OVER) VALUES (@CREATED_BY, LOCALTIMESTAMP, @CUSTOMER_ID, @OWNER_ID, @SEQ_NO, @UPDATED_BY, LOCALTIMESTAMP, @ALLOW_OVER_SHIPMENT, @MAXIMUM_PER_OVER)";
        /// <summary>
        /// Sets only the over-shipment columns and the update stamp; the three key columns just
        /// locate the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}APPORTION_RULE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, ALLOW_OVER_SHIPMENT = @ALLOW_OVER_SHIPMENT, MAXIMUM_PER_OVER = @MAXIMUM_PER_OVER WHERE OWNER_ID = @OWNER_ID AND CUSTOMER_ID = @CUSTOMER_ID AND SEQ_NO = @SEQ_NO";

        public int DeleteApportionRule(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> customerIDs, List<string> seqNo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Warehouses form the outer loop and rows the inner one, so 2 prefixes and 3 keys
                // make 6 DELETE statements whose counts are summed.
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // The DELETE declares the same alias because SQL_KEY qualifies its columns
                    // with APPORTION_RULE. SQL_KEY is added after formatting because it holds no
                    // {0}. The three lists share index i, so customerIDs and seqNo need at least
                    // as many entries as ownerIDs.
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}APPORTION_RULE APPORTION_RULE", whLoginID) + SQL_KEY, KeyParams(ownerIDs[i], customerIDs[i], seqNo[i]));
                }
            }
            return count;
        }

        public DataSet GetAllApportionRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY APPORTION_RULE.OWNER_ID, APPORTION_RULE.CUSTOMER_ID, APPORTION_RULE.SEQ_NO");
        }

        public ApportionRuleInfo GetApportionRuleByID(string ownerID, string customerID, string seqNO, string whLoginID)
        {
            return GetApportionRuleByID(null, null, ownerID, customerID, seqNO, whLoginID);
        }

        public ApportionRuleInfo GetApportionRuleByID(DataBase dataBase, DbTransaction tran, string ownerID, string customerID, string seqNo, string whLoginID)
        {
            // Reuses SQL_KEY and KeyParams, so the sequence number is matched as text here as
            // well.
            return DAHelper.First<ApportionRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, KeyParams(ownerID, customerID, seqNo)));
        }

        public DataSet GetApportionRuleByQueryList(List<string> conList, ApportionRuleQueryEntity apportionRuleQueryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(conList), apportionRuleQueryEntity, "APPORTION_RULE.OWNER_ID, APPORTION_RULE.CUSTOMER_ID, APPORTION_RULE.SEQ_NO"));
        }

        public List<ApportionRuleInfo> GetApportionRuleListByID(string ownerID, string whLoginID)
        {
            // Returns all rules of an owner across customers, sorted by sequence number only.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE APPORTION_RULE.OWNER_ID = @OWNER_ID ORDER BY APPORTION_RULE.SEQ_NO";
            return DAHelper.ToList<ApportionRuleInfo>(DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID)));
        }

        public int InsertApportionRule(DataBase dataBase, DbTransaction tran, ApportionRuleInfo apportionRuleInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, apportionRuleInfo, dataBaseID);
        }

        public int UpdateApportionRule(DataBase dataBase, DbTransaction tran, ApportionRuleInfo apportionRuleInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, apportionRuleInfo, dataBaseID);
        }

        private static DbParameter[] KeyParams(string ownerID, string customerID, string seqNo)
        {
            // The sequence number is bound as a string to suit the ::TEXT comparison in SQL_KEY.
            return new DbParameter[] { DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("CUSTOMER_ID", customerID), DAHelper.Param("SEQ_NO", seqNo) };
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sqlFormat, ApportionRuleInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(sqlFormat, whLoginID);
                // Binding uses the formatted text of this prefix, and the counts from all prefixes
                // are summed.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
