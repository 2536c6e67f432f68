using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for bol.</summary>
    public interface IBolDA
    {
        /// <summary>Deletes bol.</summary>
        int DeleteBol(DataBase dataBase, DbTransaction tran, List<string> deleteBolIDs, List<string> dataBaseID);

        /// <summary>Deletes bol by dispatch ID.</summary>
        int DeleteBolByDispatchID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID);

        /// <summary>Gets all bol records.</summary>
        DataSet GetAllBol(string whLoginID);

        /// <summary>Gets bol by ID.</summary>
        BolInfo GetBolByID(string bolID, string whLoginID);

        /// <summary>Gets bol by ID.</summary>
        BolInfo GetBolByID(DataBase dataBase, DbTransaction tran, string bolID, string whLoginID);

        /// <summary>Gets the bol records matching the query conditions.</summary>
        DataSet GetBolByQueryList(List<string> list, BolQueryEntity bolQueryEntity, string whLoginID);

        /// <summary>Inserts bol.</summary>
        int InsertBol(DataBase dataBase, DbTransaction tran, BolInfo bolInfo, List<string> dataBaseID);

        /// <summary>Updates bol.</summary>
        int UpdateBol(DataBase dataBase, DbTransaction tran, BolInfo bolInfo, List<string> dataBaseID);

        /// <summary>Updates bol total by dispatch ID.</summary>
        int UpdateBolTotalByDispatchID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID);
    }
}
