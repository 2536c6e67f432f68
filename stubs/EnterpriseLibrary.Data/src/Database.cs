// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data (Enterprise Library's data block), which
// NuGet does not serve. It holds only the members that WMS6.DBUtility and the BLL call, over
// DbProviderFactories with Npgsql, and it is where the T-SQL forms of the given SQL are made to run
// on PostgreSQL (see TSqlRewriter).
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// A database reached through a provider factory and a connection string.
    /// </summary>
    public class Database
    {
        private readonly DbProviderFactory factory;
        private readonly string connectionString;

        public Database(string connectionString, DbProviderFactory factory)
        {
            this.connectionString = connectionString;
            this.factory = factory;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public DbConnection CreateConnection()
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = connectionString;
            return conn;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            DbCommand cmd = factory.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = query;
            return cmd;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            DbCommand cmd = factory.CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = storedProcedureName;
            return cmd;
        }

        #region Execute
        public DataSet ExecuteDataSet(DbCommand command)
        {
            return ExecuteDataSet(command, null);
        }

        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            DataSet ds = new DataSet();
            Run(command, transaction, delegate
            {
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                adapter.Fill(ds);
                return null;
            });
            // SQL Server hands column names back as written; PostgreSQL folds them to lower case.
            foreach (DataTable table in ds.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    // Enterprise Library's own Database leaves column names as the provider
                    // returns them. This stub upper-cases every column of every table, so even a
                    // quoted mixed-case alias such as "UomId" comes back as UOMID.
                    column.ColumnName = column.ColumnName.ToUpperInvariant();
                }
            }
            return ds;
        }

        public DataSet ExecuteDataSet(DbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteDataSet(CreateCommand(commandType, commandText), transaction);
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return ExecuteNonQuery(command, null);
        }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            return (int)Run(command, transaction, delegate { return command.ExecuteNonQuery(); });
        }

        public int ExecuteNonQuery(DbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(CreateCommand(commandType, commandText), transaction);
        }

        public object ExecuteScalar(DbCommand command)
        {
            return ExecuteScalar(command, null);
        }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, delegate { return command.ExecuteScalar(); });
        }

        public object ExecuteScalar(DbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteScalar(CreateCommand(commandType, commandText), transaction);
        }

        /// <summary>
        /// Without a transaction the reader owns its connection and closes it when it is closed.
        /// </summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            return ExecuteReader(command, null);
        }

        public IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            Prepare(command, transaction);
            if (transaction != null)
            {
                return command.ExecuteReader();
            }
            command.Connection = CreateConnection();
            command.Connection.Open();
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Close();
                throw;
            }
        }

        public IDataReader ExecuteReader(DbTransaction transaction, CommandType commandType, string commandText)
        {
            return ExecuteReader(CreateCommand(commandType, commandText), transaction);
        }
        #endregion

        private DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            return commandType == CommandType.StoredProcedure ? GetStoredProcCommand(commandText) : GetSqlStringCommand(commandText);
        }

        private static void Prepare(DbCommand command, DbTransaction transaction)
        {
            if (command.CommandType == CommandType.Text)
            {
                // Unlike Enterprise Library, which sends CommandText unchanged, this stub passes
                // every text command through TSqlRewriter before it runs. It writes the result
                // back into the caller's command. Stored-procedure commands keep their name as
                // given.
                command.CommandText = TSqlRewriter.Rewrite(command.CommandText);
            }
            if (transaction != null)
            {
                command.Connection = transaction.Connection;
                command.Transaction = transaction;
            }
        }

        /// <summary>
        /// Runs the command on the transaction's connection, or on a connection of its own that it
        /// opens and closes.
        /// </summary>
        private object Run(DbCommand command, DbTransaction transaction, System.Func<object> action)
        {
            Prepare(command, transaction);
            if (transaction != null)
            {
                return action();
            }
            using (DbConnection conn = CreateConnection())
            {
                conn.Open();
                command.Connection = conn;
                try
                {
                    return action();
                }
                finally
                {
                    command.Connection = null;
                }
            }
        }
    }
}
