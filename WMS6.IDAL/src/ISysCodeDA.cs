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
    /// Data access of sys code.
    /// </summary>
    public interface ISysCodeDA
    {
        /// <summary>
        /// Checks whether the sys code with this ID already exists.
        /// </summary>
        bool CheckSysCodeIDUnique(DataBase dataBase, DbTransaction tran, string sysCodeType, string whLoginID);

        /// <summary>
        /// Deletes the sys code.
        /// </summary>
        int DeleteSysCode(DataBase dataBase, DbTransaction tran, List<string> sysCodeType, List<string> dataBaseID);

        /// <summary>
        /// Gets all sys code rows.
        /// </summary>
        DataSet GetAllSysCode(string whLoginID);

        /// <summary>
        /// Gets the sys code by its ID.
        /// </summary>
        SysCodeInfo GetSysCodeByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the sys code by its ID.
        /// </summary>
        SysCodeInfo GetSysCodeByID(DataBase dataBase, DbTransaction tran, string sysCodeType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the sys code rows that match the where-clause list.
        /// </summary>
        DataSet GetSysCodeByQueryList(List<string> queryList, SysCodeQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the sys code.
        /// </summary>
        void InsertSysCode(DataBase dataBase, DbTransaction tran, SysCodeInfo info, List<string> dataBaseID);

        /// <summary>
        /// Updates the sys code.
        /// </summary>
        int UpdateSysCode(SysCodeInfo info, List<string> dataBaseID);
    }
}
