/*
 * Reads, inserts and deletes rows of the global PREFERENCE_PROFILE table, whose name is prefixed
 * with ConstUtils.CONST_GLOBAL_TABLE rather than a warehouse prefix. The lookup accepts either a
 * user ID or a profile ID.
 */
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 用户首选项 (sysadm.PREFERENCE_PROFILE): one profile per user, and the profile Default.
    /// </summary>
    public class PreferenceProfileDA : IPreferenceProfileDA
    {
        public void DeletePreferenceProfile(DataBase dataBase, DbTransaction tran, string preferenceProfileID)
        {
            // Only the profile row is touched here; PREFERENCE_PROFILE_DETAIL rows are not.
            DAHelper.Execute(dataBase, tran, "DELETE FROM " + ConstUtils.CONST_GLOBAL_TABLE + "PREFERENCE_PROFILE WHERE PREFERENCE_PROFILE_ID = @ID", DAHelper.Param("ID", preferenceProfileID));
        }

        /// <summary>
        /// The profile of the user (or the one named so, e.g. Default).
        /// </summary>
        public PreferenceProfileInfo GetPreferenceProfileByUserID(string userID)
        {
            // The ORDER BY ranks a row matched by USER_ID ahead of one matched only by
            // PREFERENCE_PROFILE_ID, and LIMIT 1 keeps the first. Example: a user with a profile
            // of their own gets it, and a user without one gets the profile whose ID equals the
            // argument, if there is one.
            string sql = "SELECT PP.* FROM " + ConstUtils.CONST_GLOBAL_TABLE + "PREFERENCE_PROFILE PP WHERE PP.USER_ID = @ID OR PP.PREFERENCE_PROFILE_ID = @ID ORDER BY CASE WHEN PP.USER_ID = @ID THEN 0 ELSE 1 END LIMIT 1";
            return DAHelper.First<PreferenceProfileInfo>(DAHelper.Query(sql, DAHelper.Param("ID", userID)));
        }

        public void InsertPreferenceProfile(DataBase dataBase, DbTransaction tran, PreferenceProfileInfo preferenceProfileInfo)
        {
            const string sql = "INSERT INTO " + ConstUtils.CONST_GLOBAL_TABLE + "PREFERENCE_PROFILE (PREFERENCE_PROFILE_ID, USER_ID, UPDATED_BY) VALUES (@PREFERENCE_PROFILE_ID, @USER_ID, @UPDATED_BY)";
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, preferenceProfileInfo));
        }
    }
}
