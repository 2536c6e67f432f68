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
    /// Data access of sys setting.
    /// </summary>
    public interface ISysSettingDA
    {
        /// <summary>
        /// Deletes the sys settings with the given IDs; returns the affected row count.
        /// </summary>
        int DeleteSysSetting(DataBase dataBase, DbTransaction tran, List<string> sysSettingIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all sys setting rows.
        /// </summary>
        DataSet GetAllSysSetting(string whLoginID);

        /// <summary>
        /// Gets the sys setting by its ID.
        /// </summary>
        SysSettingInfo GetSysSettingByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the sys setting by its ID.
        /// </summary>
        SysSettingInfo GetSysSettingByID(DataBase dataBase, DbTransaction tran, string sysSettingID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the sys setting rows that match the where-clause list.
        /// </summary>
        DataSet GetSysSettingByQueryList(List<string> queryColumn, SysSettingQueryEntity sysSettingQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the sys setting; returns the affected row count.
        /// </summary>
        int InsertSysSetting(SysSettingInfo sysSettingInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the sys setting.
        /// </summary>
        int UpdateSysSetting(SysSettingInfo sysSettingInfo, List<string> dataBaseID);
    }
}
