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
    /// Data access for owner transfer detail.
    /// </summary>
    public interface IOwnerTransferDetailDA
    {
        /// <summary>
        /// Changes owner transfer detail status (in the given transaction).
        /// </summary>
        int ChangeOwnerTransferDetailStatus(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Deletes owner transfer detail (in the given transaction).
        /// </summary>
        int DeleteOwnerTransferDetail(DataBase dataBase, DbTransaction tran, List<string> transferIDs, List<string> lineIDs, string whLoginID);

        /// <summary>
        /// Deletes owner transfer detail (in the given transaction).
        /// </summary>
        int DeleteOwnerTransferDetail(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID);

        /// <summary>
        /// Gets owner transfer detail by ID.
        /// </summary>
        OwnerTransferDetailInfo GetOwnerTransferDetailByID(string transferID, string lineID, string whLoginID);

        /// <summary>
        /// Gets owner transfer detail by ID (in the given transaction).
        /// </summary>
        OwnerTransferDetailInfo GetOwnerTransferDetailByID(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string whLoginID);

        /// <summary>
        /// Gets owner transfer detail list by ID.
        /// </summary>
        List<OwnerTransferDetailInfo> GetOwnerTransferDetailListByID(string transferID, string whLoginID);

        /// <summary>
        /// Gets owner transfer detail list by status.
        /// </summary>
        List<OwnerTransferDetailInfo> GetOwnerTransferDetailListByStatus(string transferID, string strWhere, string whLoginID);

        /// <summary>
        /// Gets owner transfer detail list by status (in the given transaction).
        /// </summary>
        List<OwnerTransferDetailInfo> GetOwnerTransferDetailListByStatus(DataBase dataBase, DbTransaction tran, string transferID, string strWhereOrderDetail, string whLoginID);

        /// <summary>
        /// Inserts owner transfer detail (in the given transaction).
        /// </summary>
        int InsertOwnerTransferDetail(DataBase dataBase, DbTransaction tran, OwnerTransferDetailInfo ownerTransferDetailInfo, string whLoginID);

        /// <summary>
        /// Updates owner transfer detail.
        /// </summary>
        int UpdateOwnerTransferDetail(OwnerTransferDetailInfo ownerTransferDetailInfo, string whLoginID);
    }
}
