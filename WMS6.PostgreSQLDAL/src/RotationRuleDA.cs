/*
 * Accesses ROTATION_RULE rows. Lookups take one warehouse login prefix. Insert, update and delete
 * run through Write, which formats the template once per prefix in the list, builds the parameters
 * for that text, and sums the rows changed.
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
    /// 周转规则 (ROTATION_RULE)
    /// </summary>
    public class RotationRuleDA : IRotationRuleDA
    {
        private const string SQL_SELECT = "SELECT RR.* FROM {0}ROTATION_RULE RR";
        /// <summary>
        /// SQL_KEY is joined to SQL_SELECT before formatting, so the single {0} is filled once.
        /// </summary>
        private const string SQL_KEY = " WHERE RR.ROTATION_RULE_ID = @ID";
        /// <summary>
        /// The dates default to the current time when null; IS_ACTIVE and SYSTEM_CREATED are
        /// written as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ROTATION_RULE (WH_ID, ROTATION_RULE_ID, DESCR, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @ROTATION_RULE_ID, @DESCR, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        private const string SQL_UPDATE = "UPDATE {0}ROTATION_RULE SET WH_ID = @WH_ID, DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE ROTATION_RULE_ID = @ROTATION_RULE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}ROTATION_RULE WHERE ROTATION_RULE_ID = ANY(@IDS)";

        #region IRotationRuleDA

        public bool CheckRotationRuleIDUnique(DataBase dataBase, DbTransaction tran, string rotationRuleID, string whLoginID)
        {
            // Returns true when a rule with this ID exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", rotationRuleID));
        }

        public int DeleteRotationRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // The lambda ignores the text and sends the same array parameter to every prefix.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllRotationRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RR.ROTATION_RULE_ID");
        }

        public RotationRuleInfo GetRotationRuleByID(DataBase dataBase, DbTransaction tran, string rotationRuleID, string whLoginID)
        {
            return DAHelper.First<RotationRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", rotationRuleID)));
        }

        public RotationRuleInfo GetRotationRuleByID(string rotationRuleID, string whLoginID)
        {
            return DAHelper.First<RotationRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", rotationRuleID)));
        }

        public DataSet GetRotationRuleByQueryList(List<string> whereStr, RotationRuleQueryEntity rotationRuleQueryEntity, string whLoginID)
        {
            // Paged with RR.ROTATION_RULE_ID as the ordering.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereStr), rotationRuleQueryEntity, "RR.ROTATION_RULE_ID"));
        }

        public int InsertRotationRule(DataBase dataBase, DbTransaction tran, RotationRuleInfo rotationRuleInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, rotationRuleInfo));
        }

        public int UpdateRotationRule(RotationRuleInfo rotationRuleInfo, List<string> dataBaseID)
        {
            // Update takes no DataBase or transaction and passes nulls to Write.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, rotationRuleInfo));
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
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
