using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access of db config.
    /// </summary>
    public interface IDbConfigDA
    {
        /// <summary>
        /// Deletes the db config.
        /// </summary>
        int DeleteDbConfig(List<string> IDS);

        /// <summary>
        /// Gets all db config rows.
        /// </summary>
        DataSet GetAllDbConfig();

        /// <summary>
        /// Gets db config by db login ID.
        /// </summary>
        DbConfigInfo GetDbConfigByDbLoginID(string id);

        /// <summary>
        /// Gets the db config by its ID.
        /// </summary>
        DbConfigInfo GetDbConfigByID(string id);

        /// <summary>
        /// Gets the db config by its ID.
        /// </summary>
        DbConfigInfo GetDbConfigByID(DataBase dataBase, DbTransaction tran, string whLoginID);

        /// <summary>
        /// Gets the db config rows that match the where-clause list.
        /// </summary>
        DataSet GetDbConfigByQueryList(List<string> whereList, DbConfigQueryEntity query);

        /// <summary>
        /// Inserts the db config.
        /// </summary>
        int InsertDbConfig(DbConfigInfo dbConfig);

        /// <summary>
        /// Updates the db config.
        /// </summary>
        int UpdateDbConfig(DbConfigInfo dbConfig);
    }
}
