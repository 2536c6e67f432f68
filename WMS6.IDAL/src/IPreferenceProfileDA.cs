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
    /// Data access of preference profile.
    /// </summary>
    public interface IPreferenceProfileDA
    {
        /// <summary>
        /// Deletes the preference profile.
        /// </summary>
        void DeletePreferenceProfile(DataBase dataBase, DbTransaction tran, string preferenceProfileID);

        /// <summary>
        /// Gets the preference profile of the given user.
        /// </summary>
        PreferenceProfileInfo GetPreferenceProfileByUserID(string userID);

        /// <summary>
        /// Inserts the preference profile.
        /// </summary>
        void InsertPreferenceProfile(DataBase dataBase, DbTransaction tran, PreferenceProfileInfo preferenceProfileInfo);
    }
}
