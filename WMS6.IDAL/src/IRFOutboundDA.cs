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
    /// Data access of RF outbound rows.
    /// </summary>
    public interface IRFOutboundDA
    {
        /// <summary>
        /// Gets RF pick detail list info by where.
        /// </summary>
        List<RFPickDetailInfo> GetRFPickDetailListInfoByWhere(string strWhere, string whLoginID);
    }
}
