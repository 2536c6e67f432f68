using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for vanning detail.</summary>
    public interface IVanningDetailDA
    {
        /// <summary>Checks whether the vanning detail ID already exists.</summary>
        bool CheckVanningDetailIDUnique(string vanningID, string containerID, string whLoginID);

        /// <summary>Checks whether the vanning detail ID already exists.</summary>
        bool CheckVanningDetailIDUnique(DataBase dataBase, DbTransaction tran, string vanningID, string containerID, string whLoginID);

        /// <summary>Deletes vanning detail.</summary>
        int DeleteVanningDetail(DataBase dataBase, DbTransaction tran, List<string> vanningID, string whLoginID);

        /// <summary>Deletes vanning detail by container ID.</summary>
        int DeleteVanningDetailByContainerID(string vanningID, string containerID, string whLoginID);

        /// <summary>Deletes vanning detail by container ID.</summary>
        int DeleteVanningDetailByContainerID(DataBase dataBase, DbTransaction tran, string vanningID, string containerID, string whLoginID);

        /// <summary>Gets vanning detail by ID.</summary>
        VanningDetailInfo GetVanningDetailByID(string vanningID, string containerID, string whLoginID);

        /// <summary>Gets vanning detail by ID order.</summary>
        List<VanningDetailInfo> GetVanningDetailByIDOrder(string vanningID, string orderID, string containerID, string whLoginID);

        /// <summary>Gets vanning detail by ID pick.</summary>
        List<VanningDetailInfo> GetVanningDetailByIDPick(string vanningID, string orderID, string containerID, string whLoginID);

        /// <summary>Gets vanning detail by ID wave order.</summary>
        List<VanningDetailInfo> GetVanningDetailByIDWaveOrder(string vanningID, string orderID, string containerID, string whLoginID);

        /// <summary>Gets vanning detail by ID wave pick.</summary>
        List<VanningDetailInfo> GetVanningDetailByIDWavePick(string vanningID, string orderID, string containerID, string whLoginID);

        /// <summary>Gets vanning detail by order.</summary>
        List<VanningDetailInfo> GetVanningDetailByOrder(string vanningID, string whLoginID);

        /// <summary>Gets vanning detail max line ID.</summary>
        int GetVanningDetailMaxLineID(string vanningID, string whLoginID);

        /// <summary>Inserts vanning detail.</summary>
        int InsertVanningDetail(DataBase dataBase, DbTransaction tran, VanningDetailInfo vanningDetailInfo, string whLoginID);

        /// <summary>Updates vanning detail.</summary>
        int UpdateVanningDetail(DataBase dataBase, DbTransaction tran, VanningDetailInfo vanningDetailInfo, string whLoginID);
    }
}
