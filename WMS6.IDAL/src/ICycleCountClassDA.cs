using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for cycle count class.
    /// </summary>
    public interface ICycleCountClassDA
    {
        /// <summary>
        /// Checks whether the cycle count class ID already exists (in the given transaction).
        /// </summary>
        bool CheckCycleCountClassIDUnique(DataBase dataBase, DbTransaction tran, string classID, string whLoginID);

        /// <summary>
        /// Deletes cycle count class (in the given transaction).
        /// </summary>
        int DeleteCycleCountClass(DataBase dataBase, DbTransaction tran, List<string> classIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all cycle count class records.
        /// </summary>
        DataSet GetAllCycleCountClass(string whLoginID);

        /// <summary>
        /// Gets cycle count class by ID (in the given transaction).
        /// </summary>
        CycleCountClassInfo GetCycleCountClassByID(DataBase dataBase, DbTransaction tran, string classID, string whLoginID);

        /// <summary>
        /// Gets cycle count class by ID.
        /// </summary>
        CycleCountClassInfo GetCycleCountClassByID(string classID, string whLoginID);

        /// <summary>
        /// Gets the cycle count class records matching the query conditions.
        /// </summary>
        DataSet GetCycleCountClassByQueryList(List<string> sqlList, CycleCountClassQueryEntity info, string whLoginID);

        /// <summary>
        /// Inserts cycle count class (in the given transaction).
        /// </summary>
        int InsertCycleCountClass(DataBase dataBase, DbTransaction tran, CycleCountClassInfo cycleCountClassInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates cycle count class (in the given transaction).
        /// </summary>
        int UpdateCycleCountClass(DataBase dataBase, DbTransaction tran, CycleCountClassInfo cycleCountClassInfo, List<string> dataBaseID);
    }
}
