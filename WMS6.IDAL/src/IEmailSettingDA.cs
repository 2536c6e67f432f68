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
    /// Data access of email setting.
    /// </summary>
    public interface IEmailSettingDA
    {
        /// <summary>
        /// Checks whether the emaiil setting with this ID already exists.
        /// </summary>
        bool CheckEmaiilSettingIDUnique(string emailSettingID, string whLoginID);

        /// <summary>
        /// Deletes the emaiil setting.
        /// </summary>
        int DeleteEmaiilSetting(DataBase dataBase, DbTransaction tran, List<string> emaiilSettingIDS, string whLoginID);

        /// <summary>
        /// Gets all emaiil setting rows.
        /// </summary>
        DataSet GetAllEmaiilSetting(string whLoginID);

        /// <summary>
        /// Gets the emaiil setting by its ID.
        /// </summary>
        EmailSettingInfo GetEmaiilSettingByID(string emailSettingID, string whLoginID);

        /// <summary>
        /// Gets the emaiil setting by its ID.
        /// </summary>
        EmailSettingInfo GetEmaiilSettingByID(DataBase dataBase, DbTransaction tran, string emaiilSettingID, string whLoginID);

        /// <summary>
        /// Gets the emaiil setting rows that match the where-clause list.
        /// </summary>
        DataSet GetEmaiilSettingByQueryList(List<string> queryList, EmailSettingQueryEntity condition, string whLoginID);

        /// <summary>
        /// Inserts the emaiil setting.
        /// </summary>
        int InsertEmaiilSetting(EmailSettingInfo emaiilSettingInfo, string whLoginID);

        /// <summary>
        /// Updates the emaiil setting.
        /// </summary>
        int UpdateEmaiilSetting(EmailSettingInfo emaiilSettingInfo, string whLoginID);
    }
}
