using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for tariff.</summary>
    public interface ITariffDA
    {
        /// <summary>Checks whether the tariff ID already exists.</summary>
        bool CheckTariffIDUnique(DataBase dataBase, DbTransaction tran, string tariffID, string whLoginID);

        /// <summary>Checks whether the tariff ID already exists.</summary>
        bool CheckTariffIDUnique(string tariffID, string whLoginID);

        /// <summary>Deletes tariff.</summary>
        int DeleteTariff(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all tariff records.</summary>
        DataSet GetAllTariff(string whLoginID);

        /// <summary>Gets tariff by by type code.</summary>
        List<TariffInfo> GetTariffByByTypeCode(string typeCode, string typeID, string whLoginID);

        /// <summary>Gets tariff by ID.</summary>
        TariffInfo GetTariffByID(string tariffID, string whLoginID);

        /// <summary>Gets tariff by ID.</summary>
        TariffInfo GetTariffByID(DataBase dataBase, DbTransaction tran, string tariffID, string whLoginID);

        /// <summary>Gets the tariff records matching the query conditions.</summary>
        DataSet GetTariffByQueryList(List<string> whereClause, TariffQueryEntity tariffQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts tariff.</summary>
        int InsertTariff(DataBase dataBase, DbTransaction tran, TariffInfo tariffInfo, string whLoginID);

        /// <summary>Updates tariff.</summary>
        int UpdateTariff(DataBase dataBase, DbTransaction tran, TariffInfo tariffInfo, string whLoginID);
    }
}
