using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for accessorial.</summary>
    public interface IAccessorialDA
    {
        /// <summary>Checks whether the accessorial ID already exists.</summary>
        bool CheckAccessorialIDUnique(DataBase dataBase, DbTransaction tran, string accessorialID, string whLoginID);

        /// <summary>Deletes accessorial.</summary>
        int DeleteAccessorial(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets accessorial by ID.</summary>
        AccessorialInfo GetAccessorialByID(string id, string whLoginID);

        /// <summary>Gets accessorial by ID.</summary>
        AccessorialInfo GetAccessorialByID(DataBase dataBase, DbTransaction tran, string accessorialID, string whLoginID);

        /// <summary>Gets the accessorial records matching the query conditions.</summary>
        DataSet GetAccessorialByQueryList(List<string> list, AccessorialQueryEntity accessorialQueryEntity, string whLoginID);

        /// <summary>Gets all accessorial records.</summary>
        DataSet GetAllAccessorial(string whLoginID);

        /// <summary>Inserts accessorial.</summary>
        int InsertAccessorial(DataBase dataBase, DbTransaction tran, AccessorialInfo accessorialInfo, string whLoginID);

        /// <summary>Updates accessorial.</summary>
        int UpdateAccessorial(DataBase dataBase, DbTransaction tran, AccessorialInfo accessorialInfo, string whLoginID);
    }
}
