using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for driver.</summary>
    public interface IDriverDA
    {
        /// <summary>Checks whether the driver ID already exists.</summary>
        bool CheckDriverIDUnique(DataBase dataBase, DbTransaction tran, string driverID, string whLoginID);

        /// <summary>Deletes driver.</summary>
        int DeleteDriver(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Gets all driver records.</summary>
        DataSet GetAllDriver(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets driver by ID.</summary>
        DriverInfo GetDriverByID(DataBase dataBase, DbTransaction tran, string driverID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets driver by ID.</summary>
        DriverInfo GetDriverByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the driver records matching the query conditions.</summary>
        DataSet GetDriverByQueryList(List<string> whereList, DriverQueryEntity driverQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts driver.</summary>
        int InsertDriver(DataBase dataBase, DbTransaction tran, DriverInfo driverInfo, List<string> dataBaseID);

        /// <summary>Updates driver.</summary>
        int UpdateDriver(DataBase dataBase, DbTransaction tran, DriverInfo driverInfo, List<string> dataBaseID);
    }
}
