using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for lot attribute code.</summary>
    public interface ILotAttributeCodeDA
    {
        /// <summary>Returns true when the lot attribute code ID already exists.</summary>
        bool CheckLotAttributeCodeIDUnique(string groupID, string codeID, string whLoginID);

        /// <summary>Deletes the lot attribute code rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLotAttributeCode(DataBase dataBase, DbTransaction tran, List<string> codeIDs, List<string> groupIDs, List<string> dataBaseID);

        /// <summary>Returns all lot attribute code rows.</summary>
        DataSet GetAllLotAttributeCode(string whLoginID);

        /// <summary>Returns the lot attribute code with the given ID.</summary>
        LotAttributeCodeInfo GetLotAttributeCodeByID(string codeID, string groupID, string whLoginID);

        /// <summary>Returns the lot attribute code with the given ID.</summary>
        LotAttributeCodeInfo GetLotAttributeCodeByID(DataBase dataBase, DbTransaction tran, string codeID, string groupID, string whLoginID);

        /// <summary>Returns the lot attribute code rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLotAttributeCodeByQueryList(List<string> sqlWhere, LotAttributeCodeQueryEntity queryEntity, string whLoginID);

        /// <summary>Returns the lot attribute code list of the given ID.</summary>
        List<LotAttributeCodeInfo> GetLotAttributeCodeListByID(string lotAttributeCodeListID, string whLoginID);

        /// <summary>Inserts the lot attribute code in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertLotAttributeCode(LotAttributeCodeInfo lotAttributeCodeInfo, List<string> dataBaseID);

        /// <summary>Updates the lot attribute code in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLotAttributeCode(LotAttributeCodeInfo lotAttributeCodeInfo, List<string> dataBaseID);
    }
}
