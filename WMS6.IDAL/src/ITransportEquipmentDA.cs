using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for transport equipment.</summary>
    public interface ITransportEquipmentDA
    {
        /// <summary>Checks whether the transport equipment ID already exists.</summary>
        bool CheckTransportEquipmentIDUnique(DataBase dataBase, DbTransaction tran, string transportEquipmentID, string whLoginID);

        /// <summary>Deletes transport equipment.</summary>
        int DeleteTransportEquipment(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Gets all transport equipment records.</summary>
        DataSet GetAllTransportEquipment(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets transport equipment by ID.</summary>
        TransportEquipmentInfo GetTransportEquipmentByID(DataBase dataBase, DbTransaction tran, string equipmentID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets transport equipment by ID.</summary>
        TransportEquipmentInfo GetTransportEquipmentByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the transport equipment records matching the query conditions.</summary>
        DataSet GetTransportEquipmentByQueryList(List<string> strWheres, TransportEquipmentQueryEntity transportEquipmentQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts transport equipment.</summary>
        int InsertTransportEquipment(DataBase dataBase, DbTransaction tran, TransportEquipmentInfo transportEquipmentInfo, List<string> dataBaseID);

        /// <summary>Updates transport equipment.</summary>
        int UpdateTransportEquipment(DataBase dataBase, DbTransaction tran, TransportEquipmentInfo transportEquipmentInfo, List<string> dataBaseID);
    }
}
