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
    /// Data access for cycle count criteria.
    /// </summary>
    public interface ICycleCountCriteriaDA
    {
        /// <summary>
        /// Checks whether the cycle count criteria already exists (in the given transaction).
        /// </summary>
        string CheckCycleCountCriteriaUnique(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID);

        /// <summary>
        /// Inserts cycle count criteria (in the given transaction).
        /// </summary>
        int InsertCycleCountCriteria(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID);
    }
}
