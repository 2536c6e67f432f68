/*
 * Manages the detail rows of preference profiles in the global PREFERENCE_PROFILE_DETAIL table. It
 * reads, deletes and inserts the details of one profile, and sets one preference across all
 * profiles. An insert finds its profile through the current transaction, not through an ID. So the
 * profile insert and its detail inserts must share one transaction and run in that order.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 首选项明细 (sysadm.PREFERENCE_PROFILE_DETAIL). PreferenceProfileDetailInfo carries no profile ID:
    /// a detail belongs to the profile inserted in the same transaction, as UserPreferenceBLL inserts a profile and then its details.
    /// </summary>
    public class PreferenceProfileDetailDA : IPreferenceProfileDetailDA
    {
        /// <summary>
        /// The global table prefix used by every statement here.
        /// </summary>
        private const string G = ConstUtils.CONST_GLOBAL_TABLE;

        public void DeletePreferenceProfileDetail(DataBase dataBase, DbTransaction tran, string preferenceProfileID)
        {
            DAHelper.Execute(dataBase, tran, "DELETE FROM " + G + "PREFERENCE_PROFILE_DETAIL WHERE PREFERENCE_PROFILE_ID = @ID", DAHelper.Param("ID", preferenceProfileID));
        }

        public List<PreferenceProfileDetailInfo> GetPreferenceProfileDetailByID(string preferenceProfileID)
        {
            string sql = "SELECT PPD.* FROM " + G + "PREFERENCE_PROFILE_DETAIL PPD WHERE PPD.PREFERENCE_PROFILE_ID = @ID ORDER BY PPD.PREFERENCE_ID";
            return DAHelper.ToList<PreferenceProfileDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ID", preferenceProfileID)));
        }

        public void InsertPreferenceProfileDetail(DataBase dataBase, DbTransaction tran, PreferenceProfileDetailInfo preferenceProfileDetailInfo)
        {
            // A row's xmin is the ID of the transaction that wrote it, so the SELECT picks the
            // profile rows inserted or updated in the current transaction. pg_current_xact_id
            // returns xid8, which is why it is cast to xid. If no profile has been written yet,
            // nothing is inserted; if two were written, each gets one detail row. UPDATED_BY is
            // copied from the profile, not from the entity.
            const string sql = "INSERT INTO " + G + "PREFERENCE_PROFILE_DETAIL (PREFERENCE_PROFILE_ID, PREFERENCE_ID, PREFERENCE_VALUE, UPDATED_BY) "
                + "SELECT PP.PREFERENCE_PROFILE_ID, @PREFERENCE_ID, @PREFERENCE_VALUE, PP.UPDATED_BY FROM " + G + "PREFERENCE_PROFILE PP WHERE PP.xmin = pg_current_xact_id()::xid";
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, preferenceProfileDetailInfo));
        }

        /// <summary>
        /// Sets the preference to the value in every profile.
        /// </summary>
        public void UpdateAllPreferenceProfileInfoByID(DataBase dataBase, DbTransaction tran, string preferenceID, string preferenceValue, string updatedBy)
        {
            // Only existing detail rows change. A profile that has no row for this preference does
            // not get one.
            DAHelper.Execute(dataBase, tran, "UPDATE " + G + "PREFERENCE_PROFILE_DETAIL SET PREFERENCE_VALUE = @VALUE, UPDATED_BY = @UPDATED_BY WHERE PREFERENCE_ID = @ID",
                DAHelper.Param("VALUE", preferenceValue), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("ID", preferenceID));
        }
    }
}
