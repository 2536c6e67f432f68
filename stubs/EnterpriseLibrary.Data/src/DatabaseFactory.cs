// Stand-in for Enterprise Library's DatabaseFactory (see Database.cs): builds a Database from the
// connection string "MyDataBase" of the configuration file, over the provider it names.
using System.Configuration;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Creates Database objects from the configured connection strings.
    /// </summary>
    public static class DatabaseFactory
    {
        /// <summary>
        /// The name of the connection string that CreateDatabase() uses.
        /// </summary>
        public const string DefaultName = "MyDataBase";

        static DatabaseFactory()
        {
            DbProviderFactories.RegisterFactory("Npgsql", Npgsql.NpgsqlFactory.Instance);
        }

        public static Database CreateDatabase()
        {
            return CreateDatabase(DefaultName);
        }

        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The connection string " + name + " is not configured.");
            }
            return new Database(settings.ConnectionString, DbProviderFactories.GetFactory(settings.ProviderName));
        }
    }
}
