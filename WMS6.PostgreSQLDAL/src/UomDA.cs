/*
 * Maintains UOM rows. Inserts, updates and deletes are repeated once for each warehouse prefix in
 * dataBaseID and their row counts are summed, while reads use the single prefix in whLoginID.
 * Unlike the equipment table, CREATED_DATE and UPDATED_DATE come from the entity's values rather
 * than the database clock. Insert and update take no DataBase or transaction and pass nulls for
 * each prefix.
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
    /// 计量单位 (UOM)
    /// </summary>
    public class UomDA : IUomDA
    {
        private const string SQL_SELECT = "SELECT UOM.* FROM {0}UOM UOM";
        /// <summary>
        /// A null IS_ACTIVE on the entity is stored as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}UOM (UOM_ID, UOM_DESCR, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, IS_ACTIVE) VALUES (@UOM_ID, @UOM_DESCR, @CREATED_BY, @CREATED_DATE, @UPDATED_BY, @UPDATED_DATE, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// A null IS_ACTIVE keeps the stored value; the creation fields are left unchanged.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}UOM SET UOM_DESCR = @UOM_DESCR, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE UOM_ID = @UOM_ID";

        public bool CheckUomIDUnique(string uomID, string whLoginID)
        {
            // Existence check on UOM_ID, run with no transaction.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}UOM WHERE UOM_ID = @UOM_ID", whLoginID), DAHelper.Param("UOM_ID", uomID));
        }

        public int DeleteUom(DataBase dataBase, DbTransaction tran, List<string> uomIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Each prefix gets a new parameter list, because InList adds its parameters to ps.
                List<DbParameter> ps = new List<DbParameter>();
                // InList builds the IN list with parameters named from "UOM_ID", one for each
                // entry in uomIDs.
                string sql = string.Format("DELETE FROM {0}UOM WHERE UOM_ID IN {1}", whLoginID, DAHelper.InList(uomIDs, ps, "UOM_ID"));
                count += DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllUom(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY UOM.UOM_ID");
        }

        public UomInfo GetUomByID(string uomID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetUomByID(null, null, uomID, whLoginID, pubParasInfo);
        }

        public UomInfo GetUomByID(DataBase dataBase, DbTransaction tran, string uomID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE UOM.UOM_ID = @UOM_ID";
            return DAHelper.First<UomInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("UOM_ID", uomID)));
        }

        public DataSet GetUomByQueryList(List<string> sqlWhere, UomQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where adds the caller's conditions, then DAHelper.Page applies the query
            // entity's paging, ordered by UOM_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "UOM.UOM_ID"));
        }

        public int InsertUom(UomInfo uomInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // Binding runs on the formatted text for each prefix, and the counts add up, so
                // two prefixes that each accept the row return 2.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, uomInfo));
            }
            return count;
        }

        public int UpdateUom(UomInfo uomInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Follows the same per-prefix loop as insert; a prefix with no matching UOM_ID
                // adds 0 to the count.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, uomInfo));
            }
            return count;
        }
    }
}
