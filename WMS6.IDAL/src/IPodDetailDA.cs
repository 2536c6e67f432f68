using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for pod detail.</summary>
    public interface IPodDetailDA
    {
        /// <summary>Checks whether the pod detail ID already exists.</summary>
        bool CheckPodDetailIDUnique(DataBase dataBase, DbTransaction tran, string podID, string lineID, string whLoginID);

        /// <summary>Deletes pod detail.</summary>
        int DeletePodDetail(DataBase dataBase, DbTransaction tran, List<string> podInfoIDs, List<string> dataBaseID);

        /// <summary>Deletes pod detail.</summary>
        int DeletePodDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID);

        /// <summary>Gets all pod detail records.</summary>
        DataSet GetAllPodDetail(string whLoginID);

        /// <summary>Gets pod detail by ID.</summary>
        PodDetailInfo GetPodDetailByID(string podID, string lineID, string whLoginID);

        /// <summary>Gets pod detail by ID.</summary>
        PodDetailInfo GetPodDetailByID(DataBase dataBase, DbTransaction tran, string podID, string lineID, string whLoginID);

        /// <summary>Gets the pod detail records matching the query conditions.</summary>
        DataSet GetPodDetailByQueryList(List<string> queryInfo, PodDetailQueryEntity podDetailQueryEntity, string whLoginID);

        /// <summary>Gets the pod detail list of a document.</summary>
        List<PodDetailInfo> GetPodDetailListByID(string podID, string whLoginID);

        /// <summary>Gets the pod detail list of a document.</summary>
        List<PodDetailInfo> GetPodDetailListByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Inserts pod detail.</summary>
        int InsertPodDetail(DataBase dataBase, DbTransaction tran, PodDetailInfo podDetailInfo, List<string> dataBaseID);

        /// <summary>Updates pod detail.</summary>
        int UpdatePodDetail(DataBase dataBase, DbTransaction tran, PodDetailInfo podDetailInfo, List<string> dataBaseID);

        /// <summary>Updates pod detail.</summary>
        int UpdatePodDetail(PodDetailInfo podDetailInfo, List<string> dataBaseID);
    }
}
