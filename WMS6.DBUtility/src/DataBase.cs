/*
 * Wraps one configured Enterprise Library Database so that callers can run commands inside a
 * transaction they manage themselves. The constructor builds the Database from the default
 * configuration and creates a connection object without opening it. The database and connection
 * properties expose these to callers. Each execute method takes a DbTransaction. With parameters
 * it builds a command, attaches them and passes command and transaction to the library. Without
 * parameters it calls the library's own transaction overload directly. No command timeout is set
 * in this class.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace WMS6.DBUtility
{
    /// <summary>
    /// 操作基本数据库Base
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// Assigned once in the constructor; every execute method routes its commands through it.
        /// </summary>
        Database db = null;

        /// <summary>
        /// Created from db in the constructor and left unopened; the connection property checks its
        /// State.
        /// </summary>
        DbConnection conn = null;

        /// <summary>
        /// 通过构造函数初始化 Database对象（Microsoft.Practices.EnterpriseLibrary.Data）和DbConnection对象
        //由于web.config进行了设置 
        //<ConnectionStrings>
        //  <!--外围服务器连接字符-->
        //  <add name="MyDataBase" connectionStrings="server=SERVER;database=DATABASE;uid=UID;pwd=PASS;min pool size=5;max pool size=10;connect timeout=60;"
        //   providerName="System.Data.SqlClient"/>
        //</ConnectionStrings>
        /// </summary>
        public DataBase()
        {
            //通过DatabaseFactory进行创建Database          
            this.db = DatabaseFactory.CreateDatabase();
            // CreateConnection only builds the connection object; nothing reaches the server until
            // the connection is opened.
            this.conn = db.CreateConnection();
        }
         

        /// <summary>
        /// Microsoft.Practices.EnterpriseLibrary.Data.Database  公开属性
        /// 使用此属性，可以直接操作Database对象提供的所有方法
        /// </summary>
        public Database database
        {
            get 
            {
                // db is assigned in the constructor, so this branch runs only if that assignment
                // produced null; the fallback Database is not stored, so each such read creates
                // another one.
                if (this.db == null)
                {
                    return DatabaseFactory.CreateDatabase();
                }
                return this.db;  
            }
        }

        /// <summary>
        /// DbConnection对象  公开属性
        /// </summary>
        public DbConnection connection
        {
            get 
            {
                // While the stored connection is Closed, each read returns a new, unopened
                // connection from db, so two reads give two different objects; a caller who begins
                // a transaction must keep the connection it opened and pass that transaction to
                // the execute methods.
                if (this.conn.State == ConnectionState.Closed)
                {
                    return db.CreateConnection();
                }
                return this.conn;
            }
        }


        /// <summary>
        /// 获取Database对象SQL语句describes对象的GetSqlStringCommand()方法
        /// </summary>
        /// <param name="sql">sql字符串</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetSqlStringCommand(string sql) 
        {
            // Lets callers build their own command, for example to add parameters before running
            // it through database.
            return db.GetSqlStringCommand(sql);
        }

        /// <summary>
        /// 获取Database对象Perocedure对象的GetStoreProcCommand()方法
        /// </summary>
        /// <param name="storedProcedureName">存储过程的名字</param>
        /// <returns>DbCommand</returns>
        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return db.GetStoredProcCommand(storedProcedureName);
        }

       
        /// <summary>
        /// 执行SQL查询语句,返回DataSet
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="sql">具体的操作语句</param>
        /// <param name="paras">参数变量数组 设置参数需要的参数定义方法如下 
        ///  new DbParameter[]{
        ///                    new SqlParameter->or OleDbParameter,Options{ ParameterName="name",Value="value",
        ///                                          DbType=DbType[可选],Direction=ParameterDirection[可选]};}
        /// </param>
        /// <returns>DataSet对象</returns>
        public DataSet ExecuteDataSet(DbTransaction tran, CommandType cmdType, string sql, params DbParameter[] paras) 
        {
            DbCommand dbCmd = null;
            // Only StoredProcedure treats sql as a procedure name; every other CommandType runs it
            // as SQL text.
            if (cmdType == CommandType.Text)
            {
                dbCmd = db.GetSqlStringCommand(sql);
            }
            else if (cmdType == CommandType.StoredProcedure)
            {
                dbCmd = db.GetStoredProcCommand(sql);
            }
            else
            {
                dbCmd = db.GetSqlStringCommand(sql);
            }

            if (paras != null && paras.Length > 0)
            {
                foreach (DbParameter par in paras)
                {
                    dbCmd.Parameters.Add(par);
                }
            }
            // The library runs the command on the transaction's connection inside tran, so this
            // work commits or rolls back with the caller's transaction, and the caller still
            // decides when to commit.
            return db.ExecuteDataSet(dbCmd, tran);
        }

        /// <summary>
        /// 执行SQL查询语句,返回DataSet
        /// </summary>
        /// <param name="commandType">查询使用的模式存储过程或者SQL语句</param>
        /// <param name="sql">查询的语句或者存储过程的名字</param>
        /// <returns>DataSet</returns>
        public DataSet ExecuteDataSet(DbTransaction tran, CommandType commandType, string sql) 
        {
            // A call with no parameters binds to this overload rather than the params one, because
            // C# prefers the normal form over an empty params expansion; here the library builds
            // the command itself.
            return db.ExecuteDataSet(tran, commandType, sql);
        }

        /// <summary>
        /// 执行无返回结果的Sql语句 Update,Delete,Insert
        /// </summary>
        /// <param name="cmdType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="sql">具体的操作语句</param>
        /// <param name="paras">参数数组</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(DbTransaction tran, CommandType cmdType, string sql, params DbParameter[] paras)
        {
            DbCommand dbCmd = null;
            if (cmdType == CommandType.Text)
            {
                dbCmd = db.GetSqlStringCommand(sql);
            }
            else if (cmdType == CommandType.StoredProcedure)
            {
                dbCmd = db.GetStoredProcCommand(sql);
            }
            else
            {
                dbCmd = db.GetSqlStringCommand(sql);
            }

            if (paras != null && paras.Length > 0)
            {
                foreach (DbParameter par in paras)
                {
                    dbCmd.Parameters.Add(par);
                }
            }

            // Runs on tran's connection, which stays open afterwards because the transaction owns
            // it.
            int count = db.ExecuteNonQuery(dbCmd, tran);
            return count;
        }

        /// <summary>
        /// 执行非Query返回结果的SQL语句 Update,Delete,Insert
        /// </summary>
        /// <param name="commandType">数据库操作类型是：sql查询语句还是存储过程</param>
        /// <param name="sql">具体的操作语句</param>
        /// <returns>受影响的记录个数</returns>
        public int ExecuteNonQuery(DbTransaction tran, CommandType commandType, string sql) 
        {
            return  db.ExecuteNonQuery(tran, commandType, sql);
        }

        /// <summary>
        /// 获取IDataReader
        /// </summary>
        /// <param name="cmdText">sql语句或者存储过程名变量</param> 
        public IDataReader ExecuteReader(DbTransaction tran, CommandType cmdType, string cmdText)
        {
            // The reader shares tran's connection, so it must be closed before another command
            // runs on that connection, unless the connection allows multiple active result sets.
            return db.ExecuteReader(tran, cmdType,  cmdText);
        }

        /// <summary>
        /// 带参数的
        /// </summary>
        public IDataReader ExecuteReader(DbTransaction tran, CommandType cmdType, string cmdText, params DbParameter[] paras)
        {
            DbCommand dbCmd = null;

            if(cmdType == CommandType.Text)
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

            if (paras != null && paras.Length > 0)
            {
                foreach (DbParameter par in paras)
                {
                    dbCmd.Parameters.Add(par);
                }
            }

            // Output parameter values in paras become readable only after the returned reader has
            // been closed.
            return db.ExecuteReader(dbCmd,tran);
        }



        /// <summary>
        /// 执行SQL语句 返回受影响结果集第一行第一列
        /// </summary>
        /// <param name="cmdType">数据库操作类型</param>
        /// <param name="cmdText">sql语句</param>
        /// <returns>返回第一行第一列结果</returns>
        public object ExecuteScalar(DbTransaction tran, CommandType cmdType, string cmdText) 
        {
            // Yields null for an empty result and DBNull.Value for a NULL first column.
            return db.ExecuteScalar(tran, cmdType, cmdText);
        }

        /// <summary>
        /// 带参数的
        /// </summary>
        public object ExecuteScalar(DbTransaction tran, CommandType cmdType, string cmdText, params DbParameter[] paras) 
        {
            DbCommand dbCmd = null;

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

            if (paras != null && paras.Length > 0)
            {
                foreach (DbParameter par in paras)
                {
                    dbCmd.Parameters.Add(par);
                }
            }

            // Parameters are added in array order; SqlClient matches them by name, so order
            // matters only for providers that bind positional markers.
            return db.ExecuteScalar(dbCmd, tran);
        }
    }
}
