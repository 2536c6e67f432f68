using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for load detail.</summary>
    public interface ILoadDetailDA
    {
        /// <summary>Checks whether the load detail ID order ID already exists.</summary>
        bool CheckLoadDetailIDOrderIDUnique(string loadID, string orderID, string whLoginID);

        /// <summary>Deletes load detail.</summary>
        int DeleteLoadDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Deletes load detail by line ID.</summary>
        int DeleteLoadDetailByLineID(DataBase dataBase, DbTransaction tran, string loadID, List<string> lineID, string whLoginID);

        /// <summary>Gets load detail by ID.</summary>
        List<LoadDetailInfo> GetLoadDetailByID(string loadID, string whLoginID);

        /// <summary>Gets load detail by ID.</summary>
        List<LoadDetailInfo> GetLoadDetailByID(DataBase dataBase, DbTransaction tran, string loadID, string whLoginID);

        /// <summary>Gets load detail info by order ID.</summary>
        LoadDetailInfo GetLoadDetailInfoByOrderID(string orderID, string whLoginID);

        /// <summary>Inserts load detail.</summary>
        int InsertLoadDetail(DataBase dataBase, DbTransaction tran, LoadDetailInfo loadDetailInfo, string whLoginID);

        /// <summary>Updates load detail status by order ID.</summary>
        int UpdateLoadDetailStatusByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string orderStatus, string userID, string whLoginID);
    }
}
