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
    /// Data access of xorder detail rows.
    /// </summary>
    public interface IXorderDetailDA
    {
        /// <summary>
        /// Gets xorder detail by ID.
        /// </summary>
        XorderDetailInfo GetXorderDetailByID(string xordersID, string lineID, string whLoginID);

        /// <summary>
        /// Gets xorder detail list by ID inside the given transaction.
        /// </summary>
        List<XorderDetailInfo> GetXorderDetailListByID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>
        /// Gets xorder detail list by ID.
        /// </summary>
        List<XorderDetailInfo> GetXorderDetailListByID(string xordersID, string whLoginID);

        /// <summary>
        /// Inserts a xorder detail row inside the given transaction.
        /// </summary>
        void InsertXorderDetail(DataBase dataBase, DbTransaction tran, XorderDetailInfo xorderDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a xorder detail row inside the given transaction.
        /// </summary>
        int UpdateXorderDetail(DataBase dataBase, DbTransaction tran, XorderDetailInfo xorderDetailInfo, string whLoginID);

        /// <summary>
        /// Updates xorder detail status and qty inside the given transaction.
        /// </summary>
        void UpdateXorderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string status, decimal qty, string userID, string whLoginID);
    }
}
