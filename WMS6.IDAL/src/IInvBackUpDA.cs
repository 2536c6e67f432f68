using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for inv back up.</summary>
    public interface IInvBackUpDA
    {
        /// <summary>Deletes inv back up.</summary>
        int DeleteInvBackUp(DataBase dataBase, DbTransaction tran, string executeDate, string whLoginID);

        /// <summary>Gets inv back up by execute date.</summary>
        List<InvBackUpInfo> GetInvBackUpByExecuteDate(string executeDate, string whLoginID);

        /// <summary>Gets inv back up by ID.</summary>
        InvBackUpInfo GetInvBackUpByID(DataBase dataBase, DbTransaction tran, string executeDate, string whLoginID);

        /// <summary>Inv back up date by inv loc lot lpn.</summary>
        int InvBackUpDateByInvLocLotLpn(DataBase dataBase, DbTransaction tran, string executeDate, string whLoginID);
    }
}
