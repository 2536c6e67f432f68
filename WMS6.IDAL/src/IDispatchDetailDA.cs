using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for dispatch detail.</summary>
    public interface IDispatchDetailDA
    {
        /// <summary>Checks whether the dispatch detail ID already exists.</summary>
        bool CheckDispatchDetailIDUnique(DataBase dataBase, DbTransaction tran, string dispatchID, string lineID, string whLoginID);

        /// <summary>Deletes dispatch detail.</summary>
        int DeleteDispatchDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Deletes dispatch detail.</summary>
        int DeleteDispatchDetail(DataBase dataBase, DbTransaction tran, List<string> dispatchDetailInfoIDs, List<string> lineIDs, List<string> dataBaseID);

        /// <summary>Gets all dispatch detail records.</summary>
        DataSet GetAllDispatchDetail(string whLoginID);

        /// <summary>Gets dispatch detail by ID.</summary>
        DispatchDetailInfo GetDispatchDetailByID(string mainID, string subID, string whLoginID);

        /// <summary>Gets dispatch detail by ID.</summary>
        DispatchDetailInfo GetDispatchDetailByID(DataBase dataBase, DbTransaction tran, string dispatchID, string lineID, string whLoginID);

        /// <summary>Gets the dispatch detail records matching the query conditions.</summary>
        DataSet GetDispatchDetailByQueryList(List<string> strWhere, DispatchDetailQueryEntity dispatchDetailQueryEntity, string whLoginID);

        /// <summary>Gets the dispatch detail list of a document.</summary>
        List<DispatchDetailInfo> GetDispatchDetailListByID(string id, string whLoginID);

        /// <summary>Gets the dispatch detail list of a document.</summary>
        List<DispatchDetailInfo> GetDispatchDetailListByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Inserts dispatch detail.</summary>
        int InsertDispatchDetail(DataBase dataBase, DbTransaction tran, DispatchDetailInfo dispatchDetailInfo, List<string> dataBaseID);

        /// <summary>Updates dispatch detail.</summary>
        int UpdateDispatchDetail(DataBase dataBase, DbTransaction tran, DispatchDetailInfo dispatchDetailInfo, List<string> dataBaseID);
    }
}
