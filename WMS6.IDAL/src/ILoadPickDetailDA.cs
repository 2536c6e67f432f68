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
    /// Data access of load pick detail rows.
    /// </summary>
    public interface ILoadPickDetailDA
    {
        /// <summary>
        /// Gets load pick detail by ID.
        /// </summary>
        List<LoadPickDetailInfo> GetLoadPickDetailByID(string id, string whLoginID);

        /// <summary>
        /// Gets load pick detail max line ID.
        /// </summary>
        int GetLoadPickDetailMaxLineID(string loadID, string whLoginID);

        /// <summary>
        /// Inserts a load pick detail row inside the given transaction.
        /// </summary>
        void InsertLoadPickDetail(DataBase dataBase, DbTransaction tran, LoadPickDetailInfo loadPickDetailInfo, List<string> dataBaseID);
    }
}
