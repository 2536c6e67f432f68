using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for tariff detail.</summary>
    public interface ITariffDetailDA
    {
        /// <summary>Deletes tariff detail.</summary>
        int DeleteTariffDetail(DataBase dataBase, DbTransaction tran, string mainID, List<string> tariffType, string whLoginID);

        /// <summary>Gets all tariff detail records.</summary>
        DataSet GetAllTariffDetail(string whLoginID);

        /// <summary>Gets tariff detail by ID.</summary>
        TariffDetailInfo GetTariffDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets tariff detail by ID.</summary>
        TariffDetailInfo GetTariffDetailByID(DataBase dataBase, DbTransaction tran, string tariffID, string tariffType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the tariff detail rows that match the where-clause list.</summary>
        DataSet GetTariffDetailByQueryList(List<string> sqlWhere, TariffQueryEntity tariffQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the tariff detail list of the given tariff.</summary>
        List<TariffDetailInfo> GetTariffDetailListByID(string tariffID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts tariff detail.</summary>
        int InsertTariffDetail(DataBase dataBase, DbTransaction tran, TariffDetailInfo tariffDetailInfo, string whLoginID);

        /// <summary>Updates tariff detail.</summary>
        int UpdateTariffDetail(DataBase dataBase, DbTransaction tran, TariffDetailInfo tariffDetailInfo, string whLoginID);
    }
}
