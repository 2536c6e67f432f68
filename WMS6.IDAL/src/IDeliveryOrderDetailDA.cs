using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for delivery order detail.</summary>
    public interface IDeliveryOrderDetailDA
    {
        /// <summary>Checks whether the delivery order detail ID already exists.</summary>
        bool CheckDeliveryOrderDetailIDUnique(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string lineID, string whLoginID);

        /// <summary>Deletes delivery order detail.</summary>
        int DeleteDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID);

        /// <summary>Deletes delivery order detail.</summary>
        int DeleteDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Gets all delivery order detail records.</summary>
        DataSet GetAllDeliveryOrderDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets delivery order and order detail by i ds.</summary>
        List<DeliveryOrderAndDispatchDataInfo> GetDeliveryOrderAndOrderDetailByIDs(DataBase dataBase, DbTransaction tran, List<string> deliveryOrderIDs, string whLoginID);

        /// <summary>Gets delivery order detail by ID.</summary>
        DeliveryOrderDetailInfo GetDeliveryOrderDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets delivery order detail by ID.</summary>
        DeliveryOrderDetailInfo GetDeliveryOrderDetailByID(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the delivery order detail records matching the query conditions.</summary>
        DataSet GetDeliveryOrderDetailByQueryList(List<string> queryList, DeliveryOrderDetailQueryEntity deliveryOrderDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the delivery order detail list of a document.</summary>
        List<DeliveryOrderDetailInfo> GetDeliveryOrderDetailListByID(DataBase dataBase, DbTransaction tran, string deliveryID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the delivery order detail list of a document.</summary>
        List<DeliveryOrderDetailInfo> GetDeliveryOrderDetailListByID(string deliveryOrderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts delivery order detail.</summary>
        int InsertDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID);

        /// <summary>Updates delivery order detail.</summary>
        int UpdateDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID);

        /// <summary>Updates delivery order detail.</summary>
        int UpdateDeliveryOrderDetail(DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID);

        /// <summary>Updates update delivery order detail POD.</summary>
        int UpdateUpdateDeliveryOrderDetailPOD(DataBase dataBase, DbTransaction tran, List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos, string userID, string whLoginID);
    }
}
