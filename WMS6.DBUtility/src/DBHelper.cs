/*
 * Runs one-off commands against the default Enterprise Library database and returns a DataSet, an
 * affected-row count, an open reader or a single value. Each public method creates a fresh
 * Database from configuration and builds a command through GetDbCommand. The overloads that take
 * parameters attach them through PrepareDbCommand, and the command then goes to the matching
 * Database execute call. The methods share no state and none of their commands join a transaction.
 * The reader is returned with its connection still in use.
 */
using Microsoft.Practices.EnterpriseLibrary.Data; 
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace WMS6.DBUtility
{
    /// <summary>
    /// 使用数据库访问块类操作数据库
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// 执行SQL查询语句,返回DataSet 
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="cmdText">具体的操作语句</param>
        /// <returns>查询的结果DataSet对象</returns>
        public static DataSet ExecuteDataSet(CommandType cmdType, string cmdText) 
        {
            // CreateDatabase with no name resolves the default database from configuration, so
            // every call in this class targets that same configured database.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            // The DataSet is filled completely before it is returned, so the caller has no open
            // connection to release.
            DataSet ds = database.ExecuteDataSet(dbCmd);
            return ds;
        }
        /// <summary>
        /// 执行SQL查询语句,返回DataSet
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="cmdText">具体的操作语句</param>
        /// <param name="paras">参数变量数组 设置参数需要的参数定义方法如下 
        ///  new DbParameter[]{
        ///                    new SqlParameter->or OleDbParameter,Options{ ParameterName="name",Value="value",
        ///                                          DbType=DbType[可选],Direction=ParameterDirection[可选]};}
        /// </param>
        public static DataSet ExecuteDataSet(CommandType cmdType, string cmdText, params DbParameter[] paras) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            // Parameters are attached to the same command object that is executed next; an empty
            // or null array leaves the command unchanged.
            PrepareDbCommand(dbCmd,paras);
            DataSet ds = database.ExecuteDataSet(dbCmd);
            return ds;
        }


        /// <summary>
        /// 执行无返回结果的SQL语句 Update,Delete,Insert
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="cmdText">具体的操作语句</param>
        /// <returns>受影响的行数</returns>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            // The count is whatever the provider reports; for a batch or procedure that runs with
            // SET NOCOUNT ON, SQL Server reports -1 instead of a row count.
            int count = database.ExecuteNonQuery(dbCmd);
            return count;
        }

        /// <summary>
        /// 执行无返回结果的SQL语句 Update,Delete,Insert
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="cmdText">具体的操作语句</param>
        /// <param name="paras">参数集合{  ,,...}根据参数变量需要调用公共的函数方法添加 </param>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params DbParameter[] paras) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            PrepareDbCommand(dbCmd, paras);
            int count = database.ExecuteNonQuery(dbCmd);
            return count;
        }

        /// <summary>
        /// 执行查询 返回DataReader对象 
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="cmdText">具体的操作语句</param>
        /// <returns>IDataReader类型</returns>
        public static IDataReader ExecuteReader(CommandType cmdType, string cmdText) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            // The reader is returned open, and its connection stays in use until the caller closes
            // or disposes it.
            IDataReader idr = database.ExecuteReader(dbCmd);
            return idr;
        }

        /// <summary>
        /// 执行查询 返回DataReader
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="cmdText">具体的操作语句</param>
        /// <param name="paras">参数集合{  ,,...}根据参数变量需要调用公共的函数方法添加 </param>
        public static IDataReader ExecuteReader(CommandType cmdType, string cmdText, params DbParameter[] paras) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            PrepareDbCommand(dbCmd, paras);
            // Under ADO.NET, output parameters in paras are filled only once the returned reader
            // has been closed, so read them after disposing the reader.
            IDataReader idr = database.ExecuteReader(dbCmd);
            return idr;
        }

        /// <summary>
        /// 执行SQL语句 返回受影响结果集第一行第一列
        /// </summary>
        /// <param name="cmdType">数据库操作类型</param>
        /// <param name="cmdText">sql语句</param>
        /// <returns>返回第一行第一列结果</returns>
        public static object ExecuteScalar(CommandType cmdType, string cmdText) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            // Yields null when the result has no rows and DBNull.Value when the first column of
            // the first row is NULL, so callers must check for both before converting.
            return database.ExecuteScalar(dbCmd);
        }

        /// <summary>
        /// 执行SQL语句 
        /// </summary>
        /// <param name="cmdType">数据库操作类型</param>
        /// <param name="cmdText">sql语句</param>
        /// <param name="paras">多个参数集合</param>
        /// <returns>返回第一行第一列结果</returns>
        public static object ExecuteScalar(CommandType cmdType, string cmdText,params DbParameter[] paras) 
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCmd = GetDbCommand(database, cmdType, cmdText);
            PrepareDbCommand(dbCmd,paras);
            return database.ExecuteScalar(dbCmd);
        }

        #region "Private Function"
        /// <summary>
        /// 添加参数列表 使用循环添加参数变量
        /// </summary>
        /// <param name="dbCmd">DbCommand 对象</param>
        /// <param name="paras">参数列表</param>
        private static void PrepareDbCommand(DbCommand dbCmd,params DbParameter[] paras) 
        {
            // The array is null only when a caller passes null explicitly, and empty when no
            // parameters follow; both cases skip the loop and the command runs without parameters.
            if (paras != null && paras.Length > 0) 
            {
                foreach (DbParameter para in paras)
                {
                    // SqlClient rejects a parameter object that another command's collection
                    // already holds, so each call needs its own parameter instances rather than a
                    // reused array.
                    dbCmd.Parameters.Add(para);
                }
            }
        }

        /// <summary>
        /// 创建DbCommand对象 将数据库访问数据库操作命令封装为该对象传递到数据层执行返回结果
        /// </summary>
        /// <param name="db">数据库对象 访问到具体的数据库</param>
        /// <param name="cmdType">数据库访问的方式 sql或者存储过程</param>
        /// <param name="cmdText">数据库访问的语句</param>
        /// <returns>DbCommand对象</returns>
        private static DbCommand GetDbCommand(Database db, CommandType cmdType, string cmdText) 
        {
            DbCommand dbCmd = null;
            // Only StoredProcedure treats cmdText as a procedure name; Text and every other
            // CommandType, such as TableDirect, produce a plain SQL string command, so TableDirect
            // with "Orders" runs the text Orders as SQL.
            if (cmdType == CommandType.Text)
            {
                dbCmd = db.GetSqlStringCommand(cmdText);
            }
            else if (cmdType == CommandType.StoredProcedure)
            {
                dbCmd = db.GetStoredProcCommand(cmdText);
            }
            else 
            {
                dbCmd = db.GetSqlStringCommand(cmdText);
            }
            // CommandTimeout is measured in seconds, so 3000 lets a command run for up to 50
            // minutes before the provider aborts it; every command built here gets this value.
            dbCmd.CommandTimeout = 3000;

            return dbCmd;
        }
        #endregion
    }
}
