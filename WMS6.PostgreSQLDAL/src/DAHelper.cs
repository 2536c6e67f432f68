using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// Shared by the DA classes: maps rows to entities and entities to parameters by the naming rule
    /// (property WhID is column WH_ID), and runs SQL inside the caller's transaction or on its own.
    /// </summary>
    internal static class DAHelper
    {
        private static readonly Regex paramName = new Regex(@"(?<![@\w])@(\w+)");

        /// <summary>
        /// The column that a property names: ExternReceiptID is EXTERN_RECEIPT_ID, LotAttr01 is LOT_ATTR01,
        /// SkuGroup2Start is SKU_GROUP2_START.
        /// </summary>
        public static string ColumnName(string propertyName)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < propertyName.Length; i++)
            {
                char c = propertyName[i];
                if (i > 0 && char.IsUpper(c) && (char.IsLower(propertyName[i - 1]) || char.IsDigit(propertyName[i - 1])
                    || (i + 1 < propertyName.Length && char.IsUpper(propertyName[i - 1]) && char.IsLower(propertyName[i + 1]))))
                {
                    sb.Append('_');
                }
                sb.Append(char.ToUpperInvariant(c));
            }
            return sb.ToString();
        }

        private static Dictionary<string, PropertyInfo> Columns(Type type)
        {
            Dictionary<string, PropertyInfo> columns = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length == 0)
                {
                    columns[ColumnName(p.Name)] = p;
                }
            }
            return columns;
        }

        public static NpgsqlParameter Param(string name, object value)
        {
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// A parameter for each @NAME in the SQL, its value from the entity's property for column NAME;
        /// the extra parameters are added as they are and win over the entity.
        /// </summary>
        public static DbParameter[] Bind(string sql, object entity, params DbParameter[] extra)
        {
            Dictionary<string, PropertyInfo> columns = entity == null ? new Dictionary<string, PropertyInfo>() : Columns(entity.GetType());
            List<DbParameter> ps = new List<DbParameter>(extra);
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DbParameter p in extra)
            {
                names.Add(p.ParameterName.TrimStart('@'));
            }
            foreach (Match m in paramName.Matches(sql))
            {
                string name = m.Groups[1].Value;
                PropertyInfo property;
                if (names.Add(name) && columns.TryGetValue(name, out property))
                {
                    object value = property.GetValue(entity, null);
                    if (value is DateTime && (DateTime)value == DateTime.MinValue)
                    {
                        value = null;
                    }
                    ps.Add(Param(name, value));
                }
            }
            return ps.ToArray();
        }

        /// <summary>
        /// The entity of a row: each column sets the property that names it.
        /// </summary>
        public static T Map<T>(DataRow row) where T : new()
        {
            T entity = new T();
            Dictionary<string, PropertyInfo> columns = Columns(typeof(T));
            foreach (DataColumn column in row.Table.Columns)
            {
                PropertyInfo property;
                object value = row[column];
                if (value == DBNull.Value || !columns.TryGetValue(column.ColumnName, out property) || !property.CanWrite)
                {
                    continue;
                }
                Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (target == typeof(string))
                {
                    value = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : value.ToString().TrimEnd();
                }
                else if (target.IsEnum)
                {
                    value = Enum.Parse(target, value.ToString());
                }
                else if (target.IsPrimitive || target == typeof(decimal) || target == typeof(DateTime))
                {
                    value = Convert.ChangeType(value, target);
                }
                else if (!target.IsInstanceOfType(value))
                {
                    continue;
                }
                property.SetValue(entity, value, null);
            }
            return entity;
        }

        public static List<T> ToList<T>(DataSet ds) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(Map<T>(row));
            }
            return list;
        }

        /// <summary>
        /// The first row's entity, or null when there is none.
        /// </summary>
        public static T First<T>(DataSet ds) where T : class, new()
        {
            return ds.Tables[0].Rows.Count > 0 ? Map<T>(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// " WHERE a AND b" of the BLL's where-fragments, or "" when there are none.
        /// </summary>
        public static string Where(List<string> conditions)
        {
            return conditions == null || conditions.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", conditions);
        }

        /// <summary>
        /// The query with the sort and the page that the query entity asks for.
        /// </summary>
        public static string Page(string sql, BaseQuery query, string defaultSort)
        {
            StringBuilder sb = new StringBuilder(sql);
            string sort = query != null && !string.IsNullOrEmpty(query.SortField) ? query.SortField + " " + query.SortDirection : defaultSort;
            if (!string.IsNullOrEmpty(sort))
            {
                sb.Append(" ORDER BY ").Append(sort);
            }
            int page, size;
            if (query != null && !query.IsGetAll && int.TryParse(query.PageSize, out size) && size > 0)
            {
                int.TryParse(query.CurrentPage, out page);
                sb.Append(" LIMIT ").Append(size).Append(" OFFSET ").Append(Math.Max(page, 0) * size);
            }
            return sb.ToString();
        }

        public static DataSet Query(DataBase db, DbTransaction tran, string sql, params DbParameter[] ps)
        {
            return db == null ? DBHelper.ExecuteDataSet(CommandType.Text, sql, ps) : db.ExecuteDataSet(tran, CommandType.Text, sql, ps);
        }

        public static DataSet Query(string sql, params DbParameter[] ps)
        {
            return Query(null, null, sql, ps);
        }

        public static int Execute(DataBase db, DbTransaction tran, string sql, params DbParameter[] ps)
        {
            return db == null ? DBHelper.ExecuteNonQuery(CommandType.Text, sql, ps) : db.ExecuteNonQuery(tran, CommandType.Text, sql, ps);
        }

        public static object Scalar(DataBase db, DbTransaction tran, string sql, params DbParameter[] ps)
        {
            object value = db == null ? DBHelper.ExecuteScalar(CommandType.Text, sql, ps) : db.ExecuteScalar(tran, CommandType.Text, sql, ps);
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// Whether the query finds a row.
        /// </summary>
        public static bool Exists(DataBase db, DbTransaction tran, string sql, params DbParameter[] ps)
        {
            return Scalar(db, tran, "SELECT EXISTS (" + sql + ")", ps) is bool b && b;
        }

        /// <summary>
        /// An IN list of parameters @P0, @P1 ... for the values, with the parameters that carry them.
        /// </summary>
        public static string InList(List<string> values, List<DbParameter> ps, string prefix)
        {
            List<string> names = new List<string>();
            for (int i = 0; i < values.Count; i++)
            {
                names.Add("@" + prefix + i);
                ps.Add(Param(prefix + i, values[i]));
            }
            return "(" + string.Join(", ", names) + ")";
        }
    }
}
