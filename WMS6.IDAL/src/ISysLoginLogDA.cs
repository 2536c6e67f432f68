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
    /// Data access of sys login log.
    /// </summary>
    public interface ISysLoginLogDA
    {
        /// <summary>
        /// Inserts the sys login log.
        /// </summary>
        void InsertSysLoginLog(SysLoginLogInfo sysLoginLogInfo, string whLoginID);
    }
}
