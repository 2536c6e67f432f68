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
    /// Data access of filter config detail.
    /// </summary>
    public interface IFilterConfigDetailDA
    {
        /// <summary>
        /// Checks whether the filter config detail with this ID already exists.
        /// </summary>
        bool CheckFilterConfigDetailIDUnique(string filterName, string whLoginID);

        /// <summary>
        /// Deletes the filter config detail.
        /// </summary>
        void DeleteFilterConfigDetail(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, string whLoginID);

        /// <summary>
        /// Deletes the filter order by.
        /// </summary>
        void DeleteFilterOrderBy(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, string whLoginID);

        /// <summary>
        /// Deletes the filter statement.
        /// </summary>
        void DeleteFilterStatement(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, string whLoginID);

        /// <summary>
        /// Gets all filter config detail rows.
        /// </summary>
        DataSet GetAllFilterConfigDetail(string whLoginID);

        /// <summary>
        /// Gets the filter config detail by its ID.
        /// </summary>
        FilterConfigDetailInfo GetFilterConfigDetailByID(string mainID, string subID, string whLoginID);

        /// <summary>
        /// Gets the filter config detail by its ID.
        /// </summary>
        FilterConfigDetailInfo GetFilterConfigDetailByID(DataBase dataBase, DbTransaction tran, string recordType, string filterName, string whLoginID);

        /// <summary>
        /// Gets the filter config detail rows that match the where-clause list.
        /// </summary>
        DataSet GetFilterConfigDetailByQueryList(List<string> listQuery, FilterConfigDetailQueryEntity filterConfigDetailQueryEntity, string whLoginID);

        /// <summary>
        /// Gets the filter order by by its ID.
        /// </summary>
        List<FilterOrderByInfo> GetFilterOrderByByID(string mainID, string subID, string whLoginID);

        /// <summary>
        /// Gets the filter statement by its ID.
        /// </summary>
        List<FilterStatementInfo> GetFilterStatementByID(string mainID, string subID, string whLoginID);

        /// <summary>
        /// Inserts the filter config detail.
        /// </summary>
        void InsertFilterConfigDetail(DataBase dataBase, DbTransaction tran, FilterConfigDetailInfo filterConfigDetailInfo, string whLoginID);

        /// <summary>
        /// Inserts the filter order by.
        /// </summary>
        void InsertFilterOrderBy(DataBase dataBase, DbTransaction tran, FilterOrderByInfo filterOrderBy, string whLoginID);

        /// <summary>
        /// Inserts the filter statement.
        /// </summary>
        void InsertFilterStatement(DataBase dataBase, DbTransaction tran, FilterStatementInfo filterStatement, string whLoginID);
    }
}
