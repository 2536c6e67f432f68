using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for bol detail.</summary>
    public interface IBolDetailDA
    {
        /// <summary>Checks whether the bol detail ID already exists.</summary>
        bool CheckBolDetailIDUnique(DataBase dataBase, DbTransaction tran, string bolID, string lineID, string whLoginID);

        /// <summary>Deletes bol detail.</summary>
        int DeleteBolDetail(DataBase dataBase, DbTransaction tran, List<string> deleteBolIDs, List<string> dataBaseID);

        /// <summary>Deletes the given lines of bol detail.</summary>
        int DeleteBolDetail(DataBase dataBase, DbTransaction tran, List<string> bolIDs, List<string> lineIDs, List<string> dataBaseID);

        /// <summary>Deletes bol detail by dispatch ID.</summary>
        int DeleteBolDetailByDispatchID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID);

        /// <summary>Gets all bol detail records.</summary>
        DataSet GetAllBolDetail(string whLoginID);

        /// <summary>Gets bol detail by ID.</summary>
        BolDetailInfo GetBolDetailByID(string bolDetailID, string lineID, string whLoginID);

        /// <summary>Gets bol detail by ID.</summary>
        BolDetailInfo GetBolDetailByID(DataBase dataBase, DbTransaction tran, string bolID, string lineID, string whLoginID);

        /// <summary>Gets the bol detail records matching the query conditions.</summary>
        DataSet GetBolDetailByQueryList(List<string> bolDetailQueryList, BolDetailQueryEntity bolDetailQueryEntity, string whLoginID);

        /// <summary>Gets the bol detail list of a document.</summary>
        List<BolDetailInfo> GetBolDetailListByID(string bolDetailID, string whLoginID);

        /// <summary>Gets the bol detail list of a document.</summary>
        List<BolDetailInfo> GetBolDetailListByID(DataBase dataBase, DbTransaction tran, string bolID, string whLoginID);

        /// <summary>Inserts bol detail.</summary>
        int InsertBolDetail(DataBase dataBase, DbTransaction tran, BolDetailInfo bolDetailInfo, List<string> dataBaseID);

        /// <summary>Updates bol detail.</summary>
        int UpdateBolDetail(BolDetailInfo bolDetailInfo, List<string> dataBaseID);

        /// <summary>Updates bol detail.</summary>
        int UpdateBolDetail(DataBase dataBase, DbTransaction tran, BolDetailInfo bolDetailInfo, List<string> dataBaseID);
    }
}
