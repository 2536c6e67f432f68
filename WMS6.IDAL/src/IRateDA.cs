using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for rate.</summary>
    public interface IRateDA
    {
        /// <summary>Checks whether the rate ID already exists.</summary>
        bool CheckRateIDUnique(DataBase dataBase, DbTransaction tran, string rateID, string whLoginID);

        /// <summary>Checks whether the rate ID already exists.</summary>
        bool CheckRateIDUnique(string rateID, string whLoginID);

        /// <summary>Deletes rate.</summary>
        int DeleteRate(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all rate records.</summary>
        DataSet GetAllRate(string whLoginID);

        /// <summary>Gets rate by ID.</summary>
        RateInfo GetRateByID(string id, string whLoginID);

        /// <summary>Gets rate by ID.</summary>
        RateInfo GetRateByID(DataBase dataBase, DbTransaction tran, string rateID, string whLoginID);

        /// <summary>Gets the rate records matching the query conditions.</summary>
        DataSet GetRateByQueryList(List<string> whereStr, RateQueryEntity rateQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts rate.</summary>
        int InsertRate(DataBase dataBase, DbTransaction tran, RateInfo rateInfo, string whLoginID);

        /// <summary>Updates rate.</summary>
        int UpdateRate(DataBase dataBase, DbTransaction tran, RateInfo rateInfo, string whLoginID);
    }
}
