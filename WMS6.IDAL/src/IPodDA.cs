using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for pod.</summary>
    public interface IPodDA
    {
        /// <summary>Checks whether the pod ID already exists.</summary>
        bool CheckPodIDUnique(DataBase dataBase, DbTransaction tran, string podID, string whLoginID);

        /// <summary>Deletes pod.</summary>
        int DeletePod(DataBase dataBase, DbTransaction tran, List<string> podInfoIDs, List<string> dataBaseID);

        /// <summary>Gets all pod records.</summary>
        DataSet GetAllPod(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets pod by ID.</summary>
        PodInfo GetPodByID(string podID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets pod by ID.</summary>
        PodInfo GetPodByID(DataBase dataBase, DbTransaction tran, string podID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the pod records matching the query conditions.</summary>
        DataSet GetPodByQueryList(List<string> whereString, PodQueryEntity podQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts pod.</summary>
        int InsertPod(DataBase dataBase, DbTransaction tran, PodInfo podInfo, List<string> dataBaseID);

        /// <summary>Updates pod.</summary>
        int UpdatePod(PodInfo podInfo, List<string> dataBaseID);

        /// <summary>Updates pod.</summary>
        int UpdatePod(DataBase dataBase, DbTransaction tran, PodInfo podInfo, List<string> dataBaseID);
    }
}
