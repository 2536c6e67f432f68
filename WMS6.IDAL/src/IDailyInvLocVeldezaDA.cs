using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for daily inv loc veldeza.</summary>
    public interface IDailyInvLocVeldezaDA
    {
        /// <summary>Inserts daily inv loc veldeza by owner.</summary>
        int InsertDailyInvLocVeldezaByOwner(DailyInvLocVeldezaInfo dailyInvLocVeldezaInfo, List<string> dataBaseID);

        /// <summary>Inserts daily inv loc veldeza by vendor.</summary>
        int InsertDailyInvLocVeldezaByVendor(DailyInvLocVeldezaInfo dailyInvLocVeldezaInfo, List<string> dataBaseID);
    }
}
