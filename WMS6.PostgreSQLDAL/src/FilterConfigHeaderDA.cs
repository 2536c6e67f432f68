/*
 * Reads FILTER_CONFIG_HEADER rows, with whLoginID pasted before the table name: all rows in
 * RECORD_TYPE order, one row by its key, or a filtered page.
 */
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 过滤配置表头 (FILTER_CONFIG_HEADER): the record types that filters are written for (WaveSel, LocSel).
    /// </summary>
    public class FilterConfigHeaderDA : IFilterConfigHeaderDA
    {
        private const string SQL_SELECT = "SELECT FCH.* FROM {0}FILTER_CONFIG_HEADER FCH";

        public DataSet GetAllFilterConfigHeader(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY FCH.RECORD_TYPE");
        }

        public FilterConfigHeaderInfo GetFilterConfigHeaderByID(string mainID, string whLoginID)
        {
            // The parameter is named @ID rather than after the column, and DAHelper.First maps the
            // first row of the result.
            return DAHelper.First<FilterConfigHeaderInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE FCH.RECORD_TYPE = @ID", DAHelper.Param("ID", mainID)));
        }

        public DataSet GetFilterConfigHeaderByQueryList(List<string> sqlQuery, FilterConfigHeaderQueryEntity filterConfigHeaderQueryEntity, string whLoginID)
        {
            // Paged results keep RECORD_TYPE order, since that column is given to DAHelper.Page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlQuery), filterConfigHeaderQueryEntity, "FCH.RECORD_TYPE"));
        }
    }
}
