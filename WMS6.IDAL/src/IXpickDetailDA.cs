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
    /// Data access of xpick detail rows.
    /// </summary>
    public interface IXpickDetailDA
    {
        /// <summary>
        /// Gets xpick detail by ID inside the given transaction.
        /// </summary>
        XpickDetailInfo GetXpickDetailByID(DataBase dataBase, DbTransaction tran, string xpickDetailID, string whLoginID);

        /// <summary>
        /// Gets xpick detail list by ID.
        /// </summary>
        List<XpickDetailInfo> GetXpickDetailListByID(string xordersID, string whLoginID);

        /// <summary>
        /// Inserts a xpick detail row inside the given transaction.
        /// </summary>
        void InsertXpickDetail(DataBase dataBase, DbTransaction tran, XpickDetailInfo xpickDetailInfo, string whLoginID);

        /// <summary>
        /// Updates xpick detail status inside the given transaction.
        /// </summary>
        void UpdateXpickDetailStatus(DataBase dataBase, DbTransaction tran, string xpickDetailID, string status, string whLoginID, PubParasInfo pubParasInfo);
    }
}
