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
    /// Data access of global setting.
    /// </summary>
    public interface IGlobalSettingDA
    {
        /// <summary>
        /// Gets all global settings.
        /// </summary>
        List<GlobalSettingInfo> GetALLGlobalSetting();

        /// <summary>
        /// Gets the global setting by its ID.
        /// </summary>
        GlobalSettingInfo GetGlobalSettingByID(string settingID);

        /// <summary>
        /// Updates the global setting.
        /// </summary>
        int UpdateGlobalSetting(GlobalSettingInfo globalSettingInfo);
    }
}
