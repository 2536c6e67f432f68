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
    /// Data access of preallocate pick detail rows.
    /// </summary>
    public interface IPreallocatePickDetailDA
    {
        /// <summary>
        /// Deletes the preallocate pick detail rows with the given IDs inside the given transaction.
        /// </summary>
        void DeletePreallocatePickDetail(DataBase dataBase, DbTransaction tran, List<string> dataBaseID, string whLoginID);

        /// <summary>
        /// Gets preallocate pick detail by ID.
        /// </summary>
        PreallocatePickDetailInfo GetPreallocatePickDetailByID(string preallocatePickDetailID, string whLoginID);

        /// <summary>
        /// Gets preallocate pick detail by ID inside the given transaction.
        /// </summary>
        PreallocatePickDetailInfo GetPreallocatePickDetailByID(DataBase dataBase, DbTransaction tran, string preallocatePickDetailID, string whLoginID);

        /// <summary>
        /// Gets preallocate pick detail list by allocate uom ID.
        /// </summary>
        List<PreallocatePickDetailInfo> GetPreallocatePickDetailListByAllocateUomID(string orderID, int lineID, string uomID, string whLoginID);

        /// <summary>
        /// Gets preallocate pick detail list by ID.
        /// </summary>
        List<PreallocatePickDetailInfo> GetPreallocatePickDetailListByID(string orderID, string whLoginID);

        /// <summary>
        /// Inserts a preallocate pick detail row inside the given transaction.
        /// </summary>
        int InsertPreallocatePickDetail(DataBase dataBase, DbTransaction tran, PreallocatePickDetailInfo preallocatePickDetailInfo, string whLoginID);

        /// <summary>
        /// Updates pre allocate pick detail qty inside the given transaction.
        /// </summary>
        void UpdatePreAllocatePickDetailQty(DataBase dataBase, DbTransaction tran, string preallocatePickDetailID, decimal qtyChanged, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates a preallocate pick detail row.
        /// </summary>
        void UpdatePreallocatePickDetail(PreallocatePickDetailInfo preallocatePickDetailInfo, string whLoginID);
    }
}
