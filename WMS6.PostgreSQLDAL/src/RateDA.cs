/*
 * Reads and writes the RATE table in the warehouse schema whose prefix whLoginID supplies; every
 * statement gets that prefix through string.Format into {0}. Reads build on SQL_SELECT and append
 * a where, an order or a page. Writes bind a RateInfo to SQL_INSERT or SQL_UPDATE. The overloads
 * that take a DataBase and a DbTransaction let a caller run these inside its own transaction, and
 * the shorter overloads pass null for both.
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
    /// 费率 (RATE)
    /// </summary>
    public class RateDA : IRateDA
    {
        /// <summary>
        /// RATE is aliased to its own name so that appended where-fragments and sort keys can use
        /// RATE.column.
        /// </summary>
        private const string SQL_SELECT = "SELECT RATE.* FROM {0}RATE RATE";
        private const string SQL_INSERT = "INSERT INTO {0}RATE (CREATED_DATE, UPDATED_DATE, WH_ID, RATE_ID, RATE_NAME, DESCR, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, UPDATED_BY) VALUES (LOCALTIMESTAMP, LOCALTIMESTAMP, @WH_ID, @RATE_ID, @RATE_NAME, @DESCR, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Both timestamps come from the server's LOCALTIMESTAMP; the UPDATE never sets
        /// CREATED_DATE or CREATED_BY, so those keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}RATE SET UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID, RATE_NAME = @RATE_NAME, DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY WHERE RATE_ID = @RATE_ID";

        /// <summary>
        /// Returns DAHelper.Exists for the ID, so true means the ID is already taken.
        /// </summary>
        public bool CheckRateIDUnique(DataBase dataBase, DbTransaction tran, string rateID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}RATE WHERE RATE_ID = @RATE_ID", whLoginID), DAHelper.Param("RATE_ID", rateID));
        }

        public bool CheckRateIDUnique(string rateID, string whLoginID)
        {
            return CheckRateIDUnique(null, null, rateID, whLoginID);
        }

        public int DeleteRate(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList fills ps with the parameters that its IN list names, prefixed ID, so the same
            // ps must be passed to Execute.
            string sql = string.Format("DELETE FROM {0}RATE WHERE RATE_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllRate(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RATE.RATE_ID");
        }

        public RateInfo GetRateByID(string id, string whLoginID)
        {
            return GetRateByID(null, null, id, whLoginID);
        }

        public RateInfo GetRateByID(DataBase dataBase, DbTransaction tran, string rateID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RATE.RATE_ID = @RATE_ID";
            return DAHelper.First<RateInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("RATE_ID", rateID)));
        }

        public DataSet GetRateByQueryList(List<string> sqlWhere, RateQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Page applies the query entity's paging with RATE.RATE_ID as the default sort;
            // pubParasInfo is not used.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "RATE.RATE_ID"));
        }

        public int InsertRate(DataBase dataBase, DbTransaction tran, RateInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }

        public int UpdateRate(DataBase dataBase, DbTransaction tran, RateInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Matches on RATE_ID only, so RATE_ID itself is never changed by an update.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }
    }
}
