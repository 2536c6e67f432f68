/*
 * Accesses ROTATION_RULE_DETAIL lines, keyed by rule ID and LINE_ID. Lookups take one warehouse
 * login prefix, while writes go through Write, which formats the template per prefix, binds
 * parameters for that text, and sums row counts. Key turns LINE_ID into an int with int.Parse, so
 * a null or non-numeric line ID throws before any SQL runs.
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
    /// 周转规则明细 (ROTATION_RULE_DETAIL)
    /// </summary>
    public class RotationRuleDetailDA : IRotationRuleDetailDA
    {
        private const string SQL_SELECT = "SELECT RRD.* FROM {0}ROTATION_RULE_DETAIL RRD";
        private const string SQL_KEY = " WHERE RRD.ROTATION_RULE_ID = @ID AND RRD.LINE_ID = @LINE_ID";
        private const string SQL_LIST = " WHERE RRD.ROTATION_RULE_ID = @ID ORDER BY RRD.LINE_ID";
        /// <summary>
        /// Both dates default to the current time when null.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ROTATION_RULE_DETAIL (WH_ID, ROTATION_RULE_ID, LOT_ATTRIBUTES, LINE_ID, DESCR, ROTATION, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @ROTATION_RULE_ID, @LOT_ATTRIBUTES, @LINE_ID, @DESCR, @ROTATION, @IS_ACTIVE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        private const string SQL_UPDATE = "UPDATE {0}ROTATION_RULE_DETAIL SET WH_ID = @WH_ID, LOT_ATTRIBUTES = @LOT_ATTRIBUTES, DESCR = @DESCR, ROTATION = @ROTATION, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE ROTATION_RULE_ID = @ROTATION_RULE_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Removes every line of the listed rules through one array parameter.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}ROTATION_RULE_DETAIL WHERE ROTATION_RULE_ID = ANY(@IDS)";
        private const string SQL_DELETE_LINE = "DELETE FROM {0}ROTATION_RULE_DETAIL WHERE ROTATION_RULE_ID = @ID AND LINE_ID = @LINE_ID";

        #region IRotationRuleDetailDA

        public bool CheckRotationRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string rotationRuleID, string lineID, string whLoginID)
        {
            // Returns true when that rule already has that line.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(rotationRuleID, lineID));
        }

        /// <summary>
        /// Whether the rule has a line with these lot attributes already.
        /// </summary>
        public bool CheckRotationRuleDetailIDUnique(string rotationRuleID, string lotAttributes, string whLoginID)
        {
            // Matches any line of the rule with equal LOT_ATTRIBUTES, whatever its LINE_ID. A null
            // lotAttributes never compares equal in SQL, so the result is false.
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT, whLoginID) + " WHERE RRD.ROTATION_RULE_ID = @ID AND RRD.LOT_ATTRIBUTES = @LOT_ATTRIBUTES",
                DAHelper.Param("ID", rotationRuleID), DAHelper.Param("LOT_ATTRIBUTES", lotAttributes));
        }

        public int DeleteRotationRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public int DeleteRotationRuleDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID)
        {
            int count = 0;
            // Loops over subId.Count, so mainID must be at least as long. Each pair is deleted in
            // every prefix; e.g. 2 pairs and 3 prefixes run 6 statements, and count sums them all.
            for (int i = 0; i < subId.Count; i++)
            {
                // The lambda captures i, but Write calls it within the same pass, so it reads the
                // current pair.
                count += Write(dataBase, tran, SQL_DELETE_LINE, dataBaseID, sql => Key(mainID[i], subId[i]));
            }
            return count;
        }

        public DataSet GetAllRotationRuleDetail(string whLoginID)
        {
            // Lines are ordered by rule and then by line.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RRD.ROTATION_RULE_ID, RRD.LINE_ID");
        }

        public RotationRuleDetailInfo GetRotationRuleDetailByID(string mainID, string subID, string whLoginID)
        {
            return DAHelper.First<RotationRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, subID)));
        }

        public RotationRuleDetailInfo GetRotationRuleDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID)
        {
            return DAHelper.First<RotationRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, subId)));
        }

        public List<RotationRuleDetailInfo> GetRotationRuleDetailListByID(DataBase dataBase, DbTransaction tran, string rotationRuleID, string whLoginID)
        {
            return DAHelper.ToList<RotationRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", rotationRuleID)));
        }

        public List<RotationRuleDetailInfo> GetRotationRuleDetailListByID(string rotationRuleID, string whLoginID)
        {
            return DAHelper.ToList<RotationRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", rotationRuleID)));
        }

        public int InsertRotationRuleDetail(DataBase dataBase, DbTransaction tran, RotationRuleDetailInfo rotationRuleDetailInfo, List<string> dataBaseID)
        {
            // Both inserts build the same statement and differ only in the DataBase and
            // transaction passed on.
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, rotationRuleDetailInfo));
        }

        public int InsertRotationRuleDetail(RotationRuleDetailInfo rotationRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, rotationRuleDetailInfo));
        }

        public int UpdateRotationRuleDetail(RotationRuleDetailInfo rotationRuleDetailInfo, List<string> dataBaseID)
        {
            // Update passes null DataBase and transaction to Write.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, rotationRuleDetailInfo));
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

        private static DbParameter[] Key(string id, string lineID)
        {
            // int.Parse turns "10" into 10; null or text such as "" throws instead of defaulting.
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
