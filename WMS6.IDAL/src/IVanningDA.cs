using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for vanning.</summary>
    public interface IVanningDA
    {
        /// <summary>Checks whether the vanning ID already exists.</summary>
        bool CheckVanningIDUnique(string vanningID, string whLoginID);

        /// <summary>Checks whether the vanning ID already exists.</summary>
        bool CheckVanningIDUnique(DataBase dataBase, DbTransaction tran, string vanningID, string whLoginID);

        /// <summary>Deletes vanning.</summary>
        int DeleteVanning(DataBase dataBase, DbTransaction tran, List<string> vanningID, string whLoginID);

        /// <summary>Gets vanning by ID.</summary>
        VanningInfo GetVanningByID(string vanningID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the vanning records matching the query conditions.</summary>
        DataSet GetVanningByQueryList(List<string> queryItemWhere, VanningQueryEntity vanningQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets vanning by where.</summary>
        VanningInfo GetVanningByWhere(string strWhere, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts vanning.</summary>
        int InsertVanning(DataBase dataBase, DbTransaction tran, VanningInfo vanningInfo, string whLoginID);

        /// <summary>Updates vanning.</summary>
        int UpdateVanning(VanningInfo vanningInfo, string whLoginID);
    }
}
