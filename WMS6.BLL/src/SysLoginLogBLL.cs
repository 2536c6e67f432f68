/*
 * Writes a login log record for another application into the global table. The constructor sets
 * the target to ConstUtils.CONST_GLOBAL_TABLE instead of looking up a warehouse, and the insert
 * method fills UpdatedBy before handing the record to the data access layer.
 */
using System;
using System.Collections.Generic;

using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 其他应用程序登入日志BLL
    /// </summary>
    public class SysLoginLogBLL
    {
        private static readonly ISysLoginLogDA sysLoginLogDA = DataAccess.CreateSysLoginLogDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        private List<string> dataBaseID;

        public SysLoginLogBLL()
        {
            // The list holds this single entry, and the insert reads it as dataBaseID[0].
            this.dataBaseID = new List<string>();
            this.dataBaseID.Add(ConstUtils.CONST_GLOBAL_TABLE);
        }

        /// <summary>
        /// 插入其他应用程序登入日志数据
        /// </summary>
        /// <param name="sysLoginLogInfo"></param>
        /// <returns></returns>
        public void InsertSysLoginLogInfo(SysLoginLogInfo sysLoginLogInfo)
        {
            try
            {
                // The updater is copied from CreatedBy, so the caller only has to set the creator.
                // Any exception from here or from the insert is caught and passed to
                // CommonErrorHandler.ErrorHandler.
                sysLoginLogInfo.UpdatedBy = sysLoginLogInfo.CreatedBy;
                //插入其他应用程序登入日志数据
                sysLoginLogDA.InsertSysLoginLog(sysLoginLogInfo, dataBaseID[0]);
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
        }


    }
}
