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
    /// Data access of preference profile detail.
    /// </summary>
    public interface IPreferenceProfileDetailDA
    {
        /// <summary>
        /// Deletes the preference profile detail.
        /// </summary>
        void DeletePreferenceProfileDetail(DataBase dataBase, DbTransaction tran, string preferenceProfileID);

        /// <summary>
        /// Gets the preference profile detail by its ID.
        /// </summary>
        List<PreferenceProfileDetailInfo> GetPreferenceProfileDetailByID(string preferenceProfileID);

        /// <summary>
        /// Inserts the preference profile detail.
        /// </summary>
        void InsertPreferenceProfileDetail(DataBase dataBase, DbTransaction tran, PreferenceProfileDetailInfo preferenceProfileDetailInfo);

        /// <summary>
        /// Updates one preference value in every preference profile.
        /// </summary>
        void UpdateAllPreferenceProfileInfoByID(DataBase dataBase, DbTransaction tran, string preferenceID, string preferenceValue, string updatedBy);
    }
}
