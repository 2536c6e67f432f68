using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for distribution range.</summary>
    public interface IDistributionRangeDA
    {
        /// <summary>Deletes the distribution range rows with the given IDs; returns the affected row count.</summary>
        int DeleteDistributionRange(DataBase dataBase, DbTransaction tran, List<string> distributionRangeIDs, string whLoginID);

        /// <summary>Returns all distribution range rows.</summary>
        DataSet GetAllDistributionRange(string whLoginID);

        /// <summary>Returns the distribution range with the given ID.</summary>
        DistributionRangeInfo GetDistributionRangeByID(string distributionRangeID, string whLoginID);

        /// <summary>Returns the distribution range rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetDistributionRangeByQueryList(List<string> sqlWhere, DistributionRangeQueryEntity queryEntity, string whLoginID);

        /// <summary>Returns the distribution range that covers the given city, county and province.</summary>
        DistributionRangeInfo GetDistributionRangeInfoByShipping(DataBase dataBase, DbTransaction tran, string cCity, string cCounties, string cProv, string whLoginID);

        /// <summary>Inserts the distribution range; returns the affected row count.</summary>
        int InsertDistributionRange(DataBase dataBase, DbTransaction tran, DistributionRangeInfo distributionRangeInfo, string whLoginID);

        /// <summary>Updates the distribution range; returns the affected row count.</summary>
        int UpdateDistributionRange(DistributionRangeInfo distributionRangeInfo, string whLoginID);
    }
}
