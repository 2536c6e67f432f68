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
    /// Data access of operation log.
    /// </summary>
    public interface IOperationLogDA
    {
        /// <summary>
        /// Inserts the operation log.
        /// </summary>
        void InsertOperationLog(OperationLogInfo operationLog);
    }
}
