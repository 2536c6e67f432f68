using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for delivery order.</summary>
    public interface IDeliveryOrderDA
    {
        /// <summary>Checks whether the delivery order ID already exists.</summary>
        bool CheckDeliveryOrderIDUnique(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string whLoginID);

        /// <summary>Deletes delivery order.</summary>
        int DeleteDeliveryOrder(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Gets all delivery order records.</summary>
        DataSet GetAllDeliveryOrder(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets delivery order by ID.</summary>
        DeliveryOrderInfo GetDeliveryOrderByID(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets delivery order by ID.</summary>
        DeliveryOrderInfo GetDeliveryOrderByID(string deliveryOrderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the delivery order records matching the query conditions.</summary>
        DataSet GetDeliveryOrderByQueryList(List<string> querylist, DeliveryOrderQueryEntity deliveryOrderQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts delivery order.</summary>
        int InsertDeliveryOrder(DataBase dataBase, DbTransaction tran, DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID);

        /// <summary>Updates delivery order.</summary>
        int UpdateDeliveryOrder(DataBase dataBase, DbTransaction tran, DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID);

        /// <summary>Updates delivery order.</summary>
        int UpdateDeliveryOrder(DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID);

        /// <summary>Updates delivery order POD.</summary>
        int UpdateDeliveryOrderPOD(DataBase dataBase, DbTransaction tran, DeliveryOrderInfo deliveryOrderInfo, string whLoginID);
    }
}
