/*
 * Reads and updates GLOBAL_SETTING rows under the fixed ConstUtils.CONST_GLOBAL_TABLE prefix
 * instead of a whLoginID, so no method here takes one.
 */
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 全局参数 (sysadm.GLOBAL_SETTING)
    /// </summary>
    public class GlobalSettingDA : IGlobalSettingDA
    {
        private const string SQL_SELECT = "SELECT GS.* FROM " + ConstUtils.CONST_GLOBAL_TABLE + "GLOBAL_SETTING GS";

        public List<GlobalSettingInfo> GetALLGlobalSetting()
        {
            // All settings in GLOBAL_SETTING_ID order, mapped to entities.
            return DAHelper.ToList<GlobalSettingInfo>(DAHelper.Query(SQL_SELECT + " ORDER BY GS.GLOBAL_SETTING_ID"));
        }

        public GlobalSettingInfo GetGlobalSettingByID(string settingID)
        {
            return DAHelper.First<GlobalSettingInfo>(DAHelper.Query(SQL_SELECT + " WHERE GS.GLOBAL_SETTING_ID = @ID", DAHelper.Param("ID", settingID)));
        }

        public int UpdateGlobalSetting(GlobalSettingInfo globalSettingInfo)
        {
            // This can be a compile-time constant because it joins only constants. VALUE is always
            // overwritten, while a null DESCR keeps the stored one. Null database and transaction
            // are passed to Execute.
            const string sql = "UPDATE " + ConstUtils.CONST_GLOBAL_TABLE + "GLOBAL_SETTING SET VALUE = @VALUE, DESCR = COALESCE(@DESCR, DESCR), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE GLOBAL_SETTING_ID = @GLOBAL_SETTING_ID";
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, globalSettingInfo));
        }
    }
}
