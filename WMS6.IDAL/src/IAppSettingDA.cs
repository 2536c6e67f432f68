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
    /// Data access of app setting.
    /// </summary>
    public interface IAppSettingDA
    {
        /// <summary>
        /// Checks whether the app setting with this ID already exists.
        /// </summary>
        bool CheckAppSettingIDUnique(DataBase dataBase, DbTransaction tran, string appSettingID, string whLoginID);

        /// <summary>
        /// Gets all app setting rows.
        /// </summary>
        List<AppSettingInfo> GetAllAppSetting();

        /// <summary>
        /// Gets the app setting by its ID.
        /// </summary>
        AppSettingInfo GetAppSettingByID(string appSettingID, string whLoginID);

        /// <summary>
        /// Inserts the app setting.
        /// </summary>
        void InsertAppSetting(DataBase dataBase, DbTransaction tran, AppSettingInfo appSettingInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the app setting.
        /// </summary>
        void UpdateAppSetting(DataBase dataBase, DbTransaction tran, AppSettingInfo appSettingInfo, List<string> dataBaseID);
    }
}
