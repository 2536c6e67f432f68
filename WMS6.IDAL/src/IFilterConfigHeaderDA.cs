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
    /// Data access of filter config header.
    /// </summary>
    public interface IFilterConfigHeaderDA
    {
        /// <summary>
        /// Gets all filter config header rows.
        /// </summary>
        DataSet GetAllFilterConfigHeader(string whLoginID);

        /// <summary>
        /// Gets the filter config header by its ID.
        /// </summary>
        FilterConfigHeaderInfo GetFilterConfigHeaderByID(string mainID, string whLoginID);

        /// <summary>
        /// Gets the filter config header rows that match the where-clause list.
        /// </summary>
        DataSet GetFilterConfigHeaderByQueryList(List<string> sqlQuery, FilterConfigHeaderQueryEntity filterConfigHeaderQueryEntity, string whLoginID);
    }
}
