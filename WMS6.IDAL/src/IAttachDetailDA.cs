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
    /// Data access of attach detail.
    /// </summary>
    public interface IAttachDetailDA
    {
        /// <summary>
        /// Deletes the attach detail.
        /// </summary>
        void DeleteAttachDetail(string attachID, string whLoginID);

        /// <summary>
        /// Deletes the attach detail within the transaction.
        /// </summary>
        void DeleteAttachDetail(DataBase dataBase, DbTransaction tran, string attachID, string whLoginID);

        /// <summary>
        /// Deletes the attach detail.
        /// </summary>
        int DeleteAttachDetail(string mainID, List<string> subIDs, string whLoginID);

        /// <summary>
        /// Returns all attach detail rows.
        /// </summary>
        DataSet GetAllAttachDetail(string whLoginID);

        /// <summary>
        /// Gets the attach detail by its ID.
        /// </summary>
        AttachDetailInfo GetAttachDetailByID(string mainID, string id, string whLoginID);

        /// <summary>
        /// Gets the attach detail list by its ID.
        /// </summary>
        List<AttachDetailInfo> GetAttachDetailListByID(string attachID, string whLoginID);

        /// <summary>
        /// Inserts the attach detail.
        /// </summary>
        void InsertAttachDetail(AttachDetailInfo attachDetailInfo, string whLoginID);

        /// <summary>
        /// Inserts the attach detail.
        /// </summary>
        int InsertAttachDetail(DataBase dataBase, DbTransaction tran, AttachDetailInfo attachDetailInfo, string whLoginID);

        /// <summary>
        /// Updates the attach detail; returns the affected row count.
        /// </summary>
        int UpdateAttachDetail(DataBase dataBase, DbTransaction tran, AttachDetailInfo attachDetailInfo, string whLoginID);
    }
}
