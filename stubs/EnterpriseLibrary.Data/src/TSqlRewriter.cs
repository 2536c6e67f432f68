// Part of the Enterprise Library stand-in (see Database.cs): the T-SQL forms of the given SQL that
// no PostgreSQL function can serve are rewritten here before a command runs. ISNULL, GETDATE,
// DATEDIFF and CONVERT_VARCHAR are functions that sql/00_database.sql creates.
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Rewrites SELECT TOP n, [NAME], DATEDIFF(DAY, ...), CONVERT(VARCHAR(n), x, style) and the alias DO.,
    /// and compares STATUS without case where a test spells it in capitals.
    /// </summary>
    internal static class TSqlRewriter
    {
        private static readonly Regex top = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex datePart = new Regex(@"\bDATEDIFF\s*\(\s*(YEAR|MONTH|DAY|HOUR|MINUTE|SECOND)\s*,", RegexOptions.IgnoreCase);
        private static readonly Regex convert = new Regex(@"\bCONVERT\s*\(\s*N?VARCHAR\s*\(\s*(\d+)\s*\)\s*,", RegexOptions.IgnoreCase);

        /// <summary>
        /// DO (DeliveryOrderBLL's alias of DELIVERY_ORDER) is a reserved word in PostgreSQL: DO.COLUMN becomes "DO".COLUMN.
        /// </summary>
        private static readonly Regex reservedAlias = new Regex(@"(?<![\w.""])(DO)\.(?=[\w*])");

        /// <summary>
        /// SQL Server compares text without case (the tables' collation is Chinese_PRC_CI_AS), and the
        /// given SQL tests statuses in capitals ('NEW', 'SHIPPED') that are stored as 'New', 'Shipped':
        /// a condition on STATUS whose literals hold no small letter compares UPPER(STATUS).
        /// </summary>
        private static readonly Regex statusTest = new Regex(@"(?<=(?:\bWHERE|\bAND|\bOR|\bON|\()\s*)((?:\w+\.)?STATUS)(\s*(?:=|<>|!=)\s*'[^'a-z]*'|\s+(?:NOT\s+)?IN\s*\(\s*'[^'a-z]*'(?:\s*,\s*'[^'a-z]*')*\s*\))");

        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            sql = statusTest.Replace(sql, "UPPER($1)$2");
            StringBuilder sb = new StringBuilder(sql.Length);
            StringBuilder code = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                if (sql[i] == '\'')
                {
                    sb.Append(RewriteCode(code.ToString()));
                    code.Clear();
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\'')))
                    {
                        end += sql[end] == '\'' ? 2 : 1;
                    }
                    end = System.Math.Min(end, sql.Length - 1);
                    sb.Append(sql, i, end - i + 1);
                    i = end + 1;
                }
                else
                {
                    code.Append(sql[i]);
                    i++;
                }
            }
            sb.Append(RewriteCode(code.ToString()));
            string result = sb.ToString();
            Match m = top.Match(result);
            if (m.Success)
            {
                result = "SELECT " + result.Substring(m.Length).TrimEnd().TrimEnd(';') + " LIMIT " + m.Groups[1].Value;
            }
            return result;
        }

        /// <summary>
        /// Rewrites a piece of SQL that holds no string literal.
        /// </summary>
        private static string RewriteCode(string code)
        {
            code = Regex.Replace(code, @"\[(\w+)\]", "$1");
            code = datePart.Replace(code, m => "DATEDIFF('" + m.Groups[1].Value.ToUpperInvariant() + "',");
            code = convert.Replace(code, "CONVERT_VARCHAR($1,");
            code = reservedAlias.Replace(code, "\"$1\".");
            return code;
        }
    }
}
