using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// Runs the report SQL of the report DA classes. Stock moves are read from INV_TRANS, where receipts (IN)
    /// and adjustments (AJ) count as they are and shipments (OT) are negative; moves between locations (MV)
    /// leave the stock as it is. A report's text has {0} for the table prefix,
    /// {1} for " WHERE " and the BLL's conditions, {2} for " AND " and the conditions (each empty when
    /// there are none), so that the conditions land where the aliases they name are in scope.
    /// A period is @START_DATE to @END_DATE (Period).
    /// </summary>
    internal static class ReportQuery
    {
        private const string STOCK_QTY = "CASE WHEN IT.TRANS_TYPE <> 'MV' THEN IT.QTY ELSE 0 END";

        /// <summary>
        /// Of the transactions IT up to @END_DATE: the stock before @START_DATE, what came in, went out and was
        /// adjusted from then on, and the stock at the end.
        /// </summary>
        public const string IN_OUT_SUMS = "SUM(CASE WHEN IT.TRANS_DATE < @START_DATE THEN " + STOCK_QTY + " ELSE 0 END) AS BEGIN_QTY, "
            + "SUM(CASE WHEN IT.TRANS_DATE >= @START_DATE AND IT.TRANS_TYPE = 'IN' THEN IT.QTY ELSE 0 END) AS IN_QTY, "
            + "-SUM(CASE WHEN IT.TRANS_DATE >= @START_DATE AND IT.TRANS_TYPE = 'OT' THEN IT.QTY ELSE 0 END) AS OUT_QTY, "
            + "SUM(CASE WHEN IT.TRANS_DATE >= @START_DATE AND IT.TRANS_TYPE = 'AJ' THEN IT.QTY ELSE 0 END) AS ADJUST_QTY, "
            + "SUM(" + STOCK_QTY + ") AS END_QTY";

        /// <summary>
        /// The lot attribute columns of the alias (LA. -> LA.LOT_ATTR01 ... LA.VENDOR_ID).
        /// </summary>
        public static string Lots(string alias)
        {
            List<string> cols = new List<string>();
            for (int i = 1; i <= 10; i++)
            {
                cols.Add(alias + ".LOT_ATTR" + i.ToString("00"));
            }
            foreach (string c in new[] { "EXTERNAL_LOT", "PRODUCE_DATE", "EXPIRY_DATE", "RECEIPT_DATE", "VENDOR_ID" })
            {
                cols.Add(alias + "." + c);
            }
            return string.Join(", ", cols);
        }

        public static string Format(string sql, List<string> conditions, string whLoginID)
        {
            string and = conditions == null || conditions.Count == 0 ? string.Empty : " AND " + string.Join(" AND ", conditions);
            return string.Format(sql, whLoginID, DAHelper.Where(conditions), and);
        }

        public static DataSet Run(string sql, List<string> conditions, BaseQuery query, string whLoginID, string sort, params DbParameter[] ps)
        {
            return DAHelper.Query(DAHelper.Page(Format(sql, conditions, whLoginID), query, sort), ps);
        }

        public static DbParameter[] Period(string start, string end)
        {
            return new[] { Date("START_DATE", start, new DateTime(1900, 1, 1)), Date("END_DATE", end, new DateTime(9999, 1, 1)) };
        }

        /// <summary>
        /// A date parameter from the caller's text; empty text is the given default.
        /// </summary>
        public static DbParameter Date(string name, string value, DateTime empty)
        {
            DateTime d;
            return DAHelper.Param(name, string.IsNullOrEmpty(value) || !DateTime.TryParse(value, out d) ? empty : d);
        }

        /// <summary>
        /// The prefix of each warehouse named (by name, ID or login; a prefix stays as it is).
        /// </summary>
        public static List<string> Prefixes(List<string> warehouses)
        {
            List<string> prefixes = new List<string>();
            foreach (string wh in warehouses ?? new List<string>())
            {
                if (wh.EndsWith("."))
                {
                    prefixes.Add(wh);
                    continue;
                }
                object login = DAHelper.Scalar(null, null, "SELECT DB_LOGIN_ID FROM sysadm.DB_CONFIG WHERE @WH IN (WH_DB_NAME, WH_DB_ID, DB_LOGIN_ID) ORDER BY WH_DB_ID LIMIT 1", DAHelper.Param("WH", wh));
                if (login != null)
                {
                    prefixes.Add(login + ".");
                }
            }
            return prefixes;
        }

        /// <summary>
        /// The report run in each warehouse, one after the other, with the warehouse in column WH_ID.
        /// </summary>
        public static DataSet Union(string sql, List<string> conditions, BaseQuery query, List<string> prefixes, string sort, params DbParameter[] ps)
        {
            List<string> parts = new List<string>();
            List<DbParameter> all = new List<DbParameter>(ps);
            for (int i = 0; i < prefixes.Count; i++)
            {
                parts.Add("SELECT CAST(@WH_ID" + i + " AS VARCHAR) AS WH_ID, W.* FROM (" + Format(sql, conditions, prefixes[i]) + ") W");
                all.Add(DAHelper.Param("WH_ID" + i, prefixes[i].TrimEnd('.')));
            }
            if (parts.Count == 0)
            {
                parts.Add("SELECT '' AS WH_ID, W.* FROM (" + Format(sql, conditions, ConstUtils.CONST_GLOBAL_TABLE) + ") W WHERE 1 = 0");
            }
            return DAHelper.Query(DAHelper.Page("SELECT * FROM (" + string.Join(" UNION ALL ", parts) + ") U", query, sort), all.ToArray());
        }
    }
}
