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
    /// Data access of shipment container rows.
    /// </summary>
    public interface IShipmentContainerDA
    {
        /// <summary>
        /// Returns true when the shipment container ID already exists inside the given transaction.
        /// </summary>
        bool CheckShipmentContainerIDUnique(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string skuID, string whLoginID);

        /// <summary>
        /// Returns true when the shipment container ID already exists inside the given transaction.
        /// </summary>
        bool CheckShipmentContainerIDUnique(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string skuID, int orderLineID, string whLoginID);

        /// <summary>
        /// Returns true when the shipment container ID already exists inside the given transaction.
        /// </summary>
        bool CheckShipmentContainerIDUnique(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string whLoginID);

        /// <summary>
        /// Deletes the shipment container rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteShipmentContainer(DataBase dataBase, DbTransaction tran, List<string> shipmentContainerID, string whLoginID);

        /// <summary>
        /// Deletes shipment container by order line ID inside the given transaction.
        /// </summary>
        int DeleteShipmentContainerByOrderLineID(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string skuID, int orderLineID, string whLoginID);

        /// <summary>
        /// Deletes shipment container by where inside the given transaction.
        /// </summary>
        void DeleteShipmentContainerByWhere(DataBase dataBase, DbTransaction tran, string orderID, string where, string whLoginID);

        /// <summary>
        /// Encases nesting.
        /// </summary>
        int EncaseNesting(string strFromContainerID, string strToContainerID, string whLoginID);

        /// <summary>
        /// Gets shipment container by ID.
        /// </summary>
        ShipmentContainerInfo GetShipmentContainerByID(string shipmentcontainerID, string orderID, string whLoginID);

        /// <summary>
        /// Gets shipment container by ID inside the given transaction.
        /// </summary>
        ShipmentContainerInfo GetShipmentContainerByID(DataBase dataBase, DbTransaction tran, string containerID, string whLoginID);

        /// <summary>
        /// Gets shipment container by order ID.
        /// </summary>
        List<ShipmentContainerInfo> GetShipmentContainerByOrderID(string orderID, string whLoginID);

        /// <summary>
        /// Gets shipment container list by order ID.
        /// </summary>
        List<ShipmentContainerInfo> GetShipmentContainerListByOrderID(string orderID, string containerID, string whLoginID);

        /// <summary>
        /// Inserts a shipment container row inside the given transaction.
        /// </summary>
        int InsertShipmentContainer(DataBase dataBase, DbTransaction tran, ShipmentContainerInfo shipmentContainerInfo, string whLoginID);

        /// <summary>
        /// Scan-updates update shipment container inside the given transaction.
        /// </summary>
        int ScanUpdateShipmentContainer(DataBase dataBase, DbTransaction tran, ShipmentContainerInfo shipmentContainerInfo, string whLoginID);

        /// <summary>
        /// Updates a shipment container row inside the given transaction.
        /// </summary>
        int UpdateShipmentContainer(DataBase dataBase, DbTransaction tran, ShipmentContainerInfo shipmentContainerInfo, string whLoginID);
    }
}
