/*
 * Looks up and maintains PORT rows keyed by PORT_ID, under one warehouse prefix per call that is
 * formatted into {0} before the table name. Each write goes to that single prefix. Deletes run one
 * statement per ID and sum what each returns.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 港口 (PORT)
    /// </summary>
    public class PortDA : IPortDA
    {
        private const string SQL_SELECT = "SELECT PORT.* FROM {0}PORT PORT";
        /// <summary>
        /// The constant concatenation keeps the {0} from SQL_SELECT, so this text still needs
        /// string.Format with the prefix.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE PORT.PORT_ID = @PORT_ID";
        /// <summary>
        /// WH_ID is set only on insert. The update below leaves it and the CREATED_* columns
        /// unchanged.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PORT (WH_ID, PORT_ID, PORT_NAME, REMARK, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @PORT_ID, @PORT_NAME, @REMARK, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        private const string SQL_UPDATE = "UPDATE {0}PORT SET PORT_NAME = @PORT_NAME, REMARK = @REMARK, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PORT_ID = @PORT_ID";
        private const string SQL_DELETE = "DELETE FROM {0}PORT WHERE PORT_ID = @PORT_ID";

        public bool CheckPortIDUnique(string portID, string whLoginID)
        {
            return CheckPortIDUnique(null, null, portID, whLoginID);
        }

        public bool CheckPortIDUnique(DataBase dataBase, DbTransaction tran, string portID, string whLoginID)
        {
            // True when a port with this ID already exists. It reuses the full row select as its
            // existence test.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("PORT_ID", portID));
        }

        public bool CheckPortIDUniqueInsert(DataBase dataBase, DbTransaction tran, string portID, string whLoginID)
        {
            // Runs the same query as CheckPortIDUnique.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("PORT_ID", portID));
        }

        public int DeletePort(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            int count = 0;
            for (int i = 0; i < ids.Count; i++)
            {
                // Runs one DELETE per ID under the same prefix, and the result is the sum of what
                // Execute returns for each one.
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("PORT_ID", ids[i]));
            }
            return count;
        }

        public DataSet GetAllPort(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PORT.PORT_ID");
        }

        public PortInfo GetPortByID(string portID, string whLoginID)
        {
            return GetPortByID(null, null, portID, whLoginID);
        }

        public PortInfo GetPortByID(DataBase dataBase, DbTransaction tran, string portID, string whLoginID)
        {
            return DAHelper.First<PortInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("PORT_ID", portID)));
        }

        public DataSet GetPortByQueryList(List<string> sqlWhere, PortQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "PORT.PORT_ID"));
        }

        public int InsertPort(DataBase dataBase, DbTransaction tran, PortInfo portInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, portInfo));
        }

        public int UpdatePort(DataBase dataBase, DbTransaction tran, PortInfo portInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // The update is keyed on PORT_ID, which the entity supplies through Bind.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, portInfo));
        }
    }
}
