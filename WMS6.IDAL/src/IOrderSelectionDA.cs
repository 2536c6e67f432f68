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
    /// Data access for order selection.
    /// </summary>
    public interface IOrderSelectionDA
    {
        /// <summary>
        /// Checks whether the order selection ID already exists.
        /// </summary>
        bool CheckOrderSelectionIDUnique(string orderSelectionID, string whLoginID);

        /// <summary>
        /// Deletes order selection (in the given transaction).
        /// </summary>
        int DeleteOrderSelection(DataBase dataBase, DbTransaction tran, List<string> orderSelectionIDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all order selection records.
        /// </summary>
        DataSet GetAllOrderSelection(string whLoginID);

        /// <summary>
        /// Gets order selection by ID.
        /// </summary>
        OrderSelectionInfo GetOrderSelectionByID(string orderSelectionID, string whLoginID);

        /// <summary>
        /// Gets order selection by ID (in the given transaction).
        /// </summary>
        OrderSelectionInfo GetOrderSelectionByID(DataBase dataBase, DbTransaction tran, string orderSelectionID, string whLoginID);

        /// <summary>
        /// Gets the order selection records matching the query conditions.
        /// </summary>
        DataSet GetOrderSelectionByQueryList(List<string> queryStr, OrderSelectionQueryEntity queryEntity, string whLoginID);

        /// <summary>
        /// Inserts order selection.
        /// </summary>
        int InsertOrderSelection(OrderSelectionInfo orderSelectionInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates order selection.
        /// </summary>
        int UpdateOrderSelection(OrderSelectionInfo orderSelectionInfo, List<string> dataBaseID);
    }
}
