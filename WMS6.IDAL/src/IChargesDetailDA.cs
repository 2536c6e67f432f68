using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for charges detail.</summary>
    public interface IChargesDetailDA
    {
        /// <summary>Gets charges detail by ID.</summary>
        List<ChargesDetailInfo> GetChargesDetailByID(DataBase dataBase, DbTransaction tran, List<string> conditionList, string userID, string whLoginID);

        /// <summary>Inserts charges detail.</summary>
        int InsertChargesDetail(DataBase dataBase, DbTransaction tran, ChargesDetailInfo chargesDetailInfo, string whLoginID);

        /// <summary>Updates charges detail is checked.</summary>
        int UpdateChargesDetailIsChecked(DataBase dataBase, DbTransaction tran, int rowID, string whLoginID);
    }
}
