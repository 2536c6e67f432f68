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
    /// Data access of init gridview.
    /// </summary>
    public interface IInitGridviewDA
    {
        /// <summary>
        /// Gets init grid view info by query entity.
        /// </summary>
        DataSet GetInitGridViewInfoByQueryEntity(List<string> sqlConditionStrList, InitGridviewQueryEntity initGridviewQuery, string whLoginID);

        /// <summary>
        /// Gets the init gridview by its ID.
        /// </summary>
        List<InitGridviewInfo> GetInitGridviewByID(string functionID, string gridviewID, string whLoginID);
    }
}
