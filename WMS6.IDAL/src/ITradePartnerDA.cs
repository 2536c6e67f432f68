using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for trade partner.</summary>
    public interface ITradePartnerDA
    {
        /// <summary>Returns true when the trade partner ID already exists.</summary>
        bool CheckTradePartnerIDUnique(string tradePartnerID, string whLoginID);

        /// <summary>Deletes the trade partner rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteTradePartner(DataBase dataBase, DbTransaction tran, List<string> tradePartnerIDs, List<string> dataBaseID);

        /// <summary>Returns all trade partner rows.</summary>
        DataSet GetAllTradePartner(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the trade partner with the given ID.</summary>
        TradePartnerInfo GetTradePartnerByID(string tradePartnerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the trade partner with the given ID.</summary>
        TradePartnerInfo GetTradePartnerByID(DataBase dataBase, DbTransaction tran, string tradePartnerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the trade partner rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetTradePartnerByQueryList(List<string> sqlWhere, TradePartnerQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the trade partner in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertTradePartner(DataBase dataBase, DbTransaction tran, TradePartnerInfo tradePartnerInfo, List<string> dataBaseID);

        /// <summary>Updates the trade partner in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateTradePartner(DataBase dataBase, DbTransaction tran, TradePartnerInfo tradePartnerInfo, List<string> dataBaseID);
    }
}
