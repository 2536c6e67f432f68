/*
 * Reads the column setup rows of INIT_GRIDVIEW in one warehouse schema, each joined to its
 * FUNCTION_LIST entry for the menu string, the function's name and the name of its parent group.
 * One method pages the rows under the caller's conditions; the other returns the rows of one
 * function and grid as entities.
 */
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 初始表格 (INIT_GRIDVIEW) with its function (FL) and the names of the function (T) and its group (T2).
    /// </summary>
    public class InitGridviewDA : IInitGridviewDA
    {
        /// <summary>
        /// LEFT JOINs keep grid rows that have no FUNCTION_LIST match, and their names are then
        /// null. T2 joins on PARENT_ID, so FUNCTION_GROUP_NAME is the parent's name. {0} is placed
        /// directly before each table name.
        /// </summary>
        private const string SQL_SELECT = "SELECT IG.*, FL.MENU_STRING, T.TEXT AS FUNCTION_NAME, T2.TEXT AS FUNCTION_GROUP_NAME "
            + "FROM (SELECT I.*, I.GIRDVIEW_ID AS GRIDVIEW_ID FROM {0}INIT_GRIDVIEW I) IG LEFT JOIN {0}FUNCTION_LIST FL ON FL.FUNCTION_ID = IG.FUNCTION_ID "
            + "LEFT JOIN (SELECT FUNCTION_ID, FUNCTION_NAME AS TEXT FROM {0}FUNCTION_LIST) T ON T.FUNCTION_ID = FL.FUNCTION_ID "
            + "LEFT JOIN (SELECT FUNCTION_ID, FUNCTION_NAME AS TEXT FROM {0}FUNCTION_LIST) T2 ON T2.FUNCTION_ID = FL.PARENT_ID";

        public DataSet GetInitGridViewInfoByQueryEntity(List<string> sqlConditionStrList, InitGridviewQueryEntity initGridviewQuery, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlConditionStrList), initGridviewQuery, "IG.FUNCTION_ID, IG.GIRDVIEW_ID, IG.SEQ_NO"));
        }

        public List<InitGridviewInfo> GetInitGridviewByID(string functionID, string gridviewID, string whLoginID)
        {
            // The whole list comes back without paging, ordered by SEQ_NO and then by COLUMN_NAME
            // when two rows share a sequence number.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IG.FUNCTION_ID = @FUNCTION_ID AND IG.GIRDVIEW_ID = @GIRDVIEW_ID ORDER BY IG.SEQ_NO, IG.COLUMN_NAME";
            return DAHelper.ToList<InitGridviewInfo>(DAHelper.Query(sql, DAHelper.Param("FUNCTION_ID", functionID), DAHelper.Param("GIRDVIEW_ID", gridviewID)));
        }
    }
}
