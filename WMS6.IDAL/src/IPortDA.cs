using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for port.</summary>
    public interface IPortDA
    {
        /// <summary>Returns true when the port ID already exists.</summary>
        bool CheckPortIDUnique(string portID, string whLoginID);

        /// <summary>Returns true when the port ID already exists.</summary>
        bool CheckPortIDUnique(DataBase dataBase, DbTransaction tran, string portID, string whLoginID);

        /// <summary>Returns true when the port ID already exists (check before an insert).</summary>
        bool CheckPortIDUniqueInsert(DataBase dataBase, DbTransaction tran, string portID, string whLoginID);

        /// <summary>Deletes the port rows with the given IDs; returns the affected row count.</summary>
        int DeletePort(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Returns all port rows.</summary>
        DataSet GetAllPort(string whLoginID);

        /// <summary>Returns the port with the given ID.</summary>
        PortInfo GetPortByID(string portID, string whLoginID);

        /// <summary>Returns the port with the given ID.</summary>
        PortInfo GetPortByID(DataBase dataBase, DbTransaction tran, string portID, string whLoginID);

        /// <summary>Returns the port rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetPortByQueryList(List<string> sqlWhere, PortQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the port; returns the affected row count.</summary>
        int InsertPort(DataBase dataBase, DbTransaction tran, PortInfo portInfo, string whLoginID);

        /// <summary>Updates the port; returns the affected row count.</summary>
        int UpdatePort(DataBase dataBase, DbTransaction tran, PortInfo portInfo, string whLoginID);
    }
}
