/*
 * Maintains TRANSPORT_EQUIPMENT rows. Writes and deletes are repeated once for each warehouse
 * prefix in the dataBaseID list, while reads use the single prefix in whLoginID. Insert and update
 * share the private Write loop, which formats the statement for each prefix, binds the entity's
 * values and adds up the affected row counts. With an empty dataBaseID list, writes and deletes do
 * nothing and return 0. Creation and update times come from the database's LOCALTIMESTAMP, not
 * from the entity.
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
    /// 运输车辆 (TRANSPORT_EQUIPMENT)
    /// </summary>
    public class TransportEquipmentDA : ITransportEquipmentDA
    {
        private const string SQL_SELECT = "SELECT TE.* FROM {0}TRANSPORT_EQUIPMENT TE";
        /// <summary>
        /// When the entity gives a null IS_ACTIVE, the row is stored as 'Y'; both dates are set by
        /// the database clock.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRANSPORT_EQUIPMENT (CARRIER_ID, CREATED_BY, CREATED_DATE, EQUIPMENT_TYPE_ID, STATUS, TRANSPORT_EQUIPMENT_ID, UPDATED_BY, UPDATED_DATE, IS_ACTIVE, REMARK) VALUES (@CARRIER_ID, @CREATED_BY, LOCALTIMESTAMP, @EQUIPMENT_TYPE_ID, @STATUS, @TRANSPORT_EQUIPMENT_ID, @UPDATED_BY, LOCALTIMESTAMP, COALESCE(@IS_ACTIVE, 'Y'), @REMARK)";
        /// <summary>
        /// COALESCE keeps the stored IS_ACTIVE when the entity's value is null; CREATED_BY and
        /// CREATED_DATE are never changed by an update.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TRANSPORT_EQUIPMENT SET CARRIER_ID = @CARRIER_ID, EQUIPMENT_TYPE_ID = @EQUIPMENT_TYPE_ID, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), REMARK = @REMARK WHERE TRANSPORT_EQUIPMENT_ID = @TRANSPORT_EQUIPMENT_ID";

        public bool CheckTransportEquipmentIDUnique(DataBase dataBase, DbTransaction tran, string equipmentID, string whLoginID)
        {
            // The result is what DAHelper.Exists returns for a SELECT 1 on the equipment ID, run
            // inside the caller's transaction when one is given.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}TRANSPORT_EQUIPMENT WHERE TRANSPORT_EQUIPMENT_ID = @TRANSPORT_EQUIPMENT_ID", whLoginID), DAHelper.Param("TRANSPORT_EQUIPMENT_ID", equipmentID));
        }

        public int DeleteTransportEquipment(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A new parameter list is made for each prefix, because InList adds its parameters
                // to ps and each statement needs its own set.
                List<DbParameter> ps = new List<DbParameter>();
                // InList turns ids into a parenthesised list of parameters named from "ID"; the
                // count returned is summed across all prefixes.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TRANSPORT_EQUIPMENT WHERE TRANSPORT_EQUIPMENT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllTransportEquipment(string whLoginID, PubParasInfo pubParasInfo)
        {
            // pubParasInfo is accepted but plays no part in this query.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TE.TRANSPORT_EQUIPMENT_ID");
        }

        public TransportEquipmentInfo GetTransportEquipmentByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Passing null for the database and the transaction makes the read run on its own.
            return GetTransportEquipmentByID(null, null, id, whLoginID, pubParasInfo);
        }

        public TransportEquipmentInfo GetTransportEquipmentByID(DataBase dataBase, DbTransaction tran, string equipmentID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TE.TRANSPORT_EQUIPMENT_ID = @TRANSPORT_EQUIPMENT_ID";
            return DAHelper.First<TransportEquipmentInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSPORT_EQUIPMENT_ID", equipmentID)));
        }

        public DataSet GetTransportEquipmentByQueryList(List<string> whereList, TransportEquipmentQueryEntity transportEquipmentQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where adds the caller's conditions to the select, then DAHelper.Page wraps
            // the result using the query entity's paging, ordered by TE.TRANSPORT_EQUIPMENT_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereList), transportEquipmentQueryEntity, "TE.TRANSPORT_EQUIPMENT_ID"));
        }

        public int InsertTransportEquipment(DataBase dataBase, DbTransaction tran, TransportEquipmentInfo transportEquipmentInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, transportEquipmentInfo, dataBaseID);
        }

        public int UpdateTransportEquipment(DataBase dataBase, DbTransaction tran, TransportEquipmentInfo transportEquipmentInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, transportEquipmentInfo, dataBaseID);
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sql, TransportEquipmentInfo transportEquipmentInfo, List<string> dataBaseID)
        {
            // Counts are added up across prefixes, so updating one ID that exists under three
            // prefixes returns 3.
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, transportEquipmentInfo));
            }
            return count;
        }
    }
}
