using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for owner.</summary>
    public interface IOwnerDA
    {
        /// <summary>Returns true when the owner keeps one weight for all SKUs of a style.</summary>
        bool CheckSameWeightByStyle(string ownerID, string whLoginID);

        /// <summary>Returns true when the trade partner already exists.</summary>
        bool CheckTradePartnerIDUnique(string tradePartnerID, string whLoginID);

        /// <summary>Returns true when the trade partner already exists.</summary>
        bool CheckTradePartnerIDUnique(DataBase dataBase, DbTransaction tran, string tradePartnerID, string whLoginID);

        /// <summary>Returns true when the trade partner already exists.</summary>
        bool CheckTradePartnerIDUnique(DbConnection conn, DbTransaction tran, string tradePartnerID, string whLoginID);

        /// <summary>Returns the trade partner with the given ID.</summary>
        TradePartnerInfo GetTradePartnerByID(string tradePartnerID, string whLoginID);

        /// <summary>Returns the trade partner with the given ID.</summary>
        TradePartnerInfo GetTradePartnerByID(DataBase dataBase, DbTransaction tran, string tradePartnerID, string whLoginID);

        /// <summary>Inserts the trade partner in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertTradePartner(DataBase dataBase, DbTransaction tran, TradePartnerInfo tradePartnerInfo, List<string> dataBaseID);

        /// <summary>Updates the trade partner in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateTradePartner(DataBase dataBase, DbTransaction tran, TradePartnerInfo tradePartnerInfo, List<string> dataBaseID);
    }
}
