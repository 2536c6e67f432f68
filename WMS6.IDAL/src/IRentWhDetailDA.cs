using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for rent wh detail.</summary>
    public interface IRentWhDetailDA
    {
        /// <summary>Deletes rent wh detail.</summary>
        int DeleteRentWhDetail(DataBase dataBase, DbTransaction tran, string contractID, List<string> lineID, string whLoginID);

        /// <summary>Deletes rent wh detail by ID.</summary>
        int DeleteRentWhDetailByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Gets all rent wh detail records.</summary>
        DataSet GetAllRentWhDetail(string whLoginID);

        /// <summary>Gets rent wh detail by ID.</summary>
        List<RentWhDetailInfo> GetRentWhDetailByID(string id, string whLoginID);

        /// <summary>Gets rent wh detail by ID.</summary>
        RentWhDetailInfo GetRentWhDetailByID(string mainID, string subID, string whLoginID);

        /// <summary>Gets the rent wh detail records matching the query conditions.</summary>
        DataSet GetRentWhDetailByQueryList(List<string> conditionList, RentWhDetailQueryEntity rentWhDetailQueryEntity, string whLoginID);

        /// <summary>Inserts rent wh detail.</summary>
        int InsertRentWhDetail(RentWhDetailInfo rentWhDetailInfo, string whLoginID);

        /// <summary>Updates rent wh detail.</summary>
        int UpdateRentWhDetail(RentWhDetailInfo rentWhDetailInfo, string whLoginID);
    }
}
