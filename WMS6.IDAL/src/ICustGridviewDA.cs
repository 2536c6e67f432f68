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
    /// Data access of cust gridview.
    /// </summary>
    public interface ICustGridviewDA
    {
        /// <summary>
        /// Deletes the cust gridview.
        /// </summary>
        int DeleteCustGridview(string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Deletes the cust gridview.
        /// </summary>
        void DeleteCustGridview(DataBase dataBase, DbTransaction tran, string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets cust gridview infos.
        /// </summary>
        List<CustGridviewInfo> GetCustGridviewInfos(string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the cust gridview.
        /// </summary>
        int InsertCustGridview(DataBase dataBase, DbTransaction tran, List<CustGridviewInfo> custGridviewInfo, string whLoginID, PubParasInfo pubParasInfo);
    }
}
