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
    /// Data access of sys code detail.
    /// </summary>
    public interface ISysCodeDetailDA
    {
        /// <summary>
        /// Checks whether the sys code detail with this ID already exists.
        /// </summary>
        bool CheckSysCodeDetailIDUnique(string sysCode, string sysCodeType, string whLoginID);

        /// <summary>
        /// Checks whether the sys code detail with this ID already exists.
        /// </summary>
        bool CheckSysCodeDetailIDUnique(DataBase dataBase, DbTransaction tran, string sysCode, string sysCodeType, string whLoginID);

        /// <summary>
        /// Deletes the sys code detail.
        /// </summary>
        void DeleteSysCodeDetail(DataBase dataBase, DbTransaction tran, List<string> sysCodeType, List<string> dataBaseID);

        /// <summary>
        /// Deletes the sys code detail.
        /// </summary>
        int DeleteSysCodeDetail(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, List<string> dataBaseID);

        /// <summary>
        /// Returns all sys code detail rows.
        /// </summary>
        DataSet GetAllSysCodeDetail(string whLoginID);

        /// <summary>
        /// Gets the sys code detail by its ID.
        /// </summary>
        List<SysCodeDetailInfo> GetSysCodeDetailByID(string sysCodeType, string whLoginID);

        /// <summary>
        /// Gets the sys code detail by its ID.
        /// </summary>
        SysCodeDetailInfo GetSysCodeDetailByID(string sysCodeType, string sysCode, string whLoginID);

        /// <summary>
        /// Gets the sys code detail by its ID.
        /// </summary>
        List<SysCodeDetailInfo> GetSysCodeDetailByID(DataBase dataBase, DbTransaction tran, string sysCodeType, string whLoginID);

        /// <summary>
        /// Gets the sys code detail by its ID.
        /// </summary>
        SysCodeDetailInfo GetSysCodeDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subID, string whLoginID);

        /// <summary>
        /// Gets the sys code detail rows that match the where-clause list.
        /// </summary>
        DataSet GetSysCodeDetailByQueryList(List<string> conditionWhList, SysCodeDetailQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the sys code detail.
        /// </summary>
        int InsertSysCodeDetail(SysCodeDetailInfo sysCodeDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts the sys code detail.
        /// </summary>
        void InsertSysCodeDetail(DataBase dataBase, DbTransaction tran, SysCodeDetailInfo sysCodeDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the sys code detail.
        /// </summary>
        int UpdateSysCodeDetail(SysCodeDetailInfo sysCodeDetailInfo, List<string> dataBaseID);
    }
}
