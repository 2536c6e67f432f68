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
    /// Data access of attach.
    /// </summary>
    public interface IAttachDA
    {
        /// <summary>
        /// Deletes the attach.
        /// </summary>
        void DeleteAttach(List<string> IDS, string whLoginID);

        /// <summary>
        /// Deletes the attach within the transaction.
        /// </summary>
        void DeleteAttach(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID);

        /// <summary>
        /// Returns all attach rows.
        /// </summary>
        DataSet GetAllAttach(string whLoginID);

        /// <summary>
        /// Gets the attach by its ID.
        /// </summary>
        AttachInfo GetAttachByID(string attachID, string whLoginID);

        /// <summary>
        /// Inserts the attach.
        /// </summary>
        void InsertAttach(AttachInfo attachInfo, string whLoginID);

        /// <summary>
        /// Inserts the attach.
        /// </summary>
        int InsertAttach(DataBase dataBase, DbTransaction tran, AttachInfo attachInfo, string whLoginID);

        /// <summary>
        /// Updates the attach; returns the affected row count.
        /// </summary>
        int UpdateAttach(DataBase dataBase, DbTransaction tran, AttachInfo attachInfo, string whLoginID);
    }
}
