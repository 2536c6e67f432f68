/*
 * Keeps bill-of-materials headers in the BOM table, keyed by OWNER_ID plus SKU_ID. The whLoginID
 * prefix fills the {0} slot in front of the table name. Lookups use one prefix. Insert, update and
 * delete repeat their statement for every prefix in dataBaseID, with the caller's DataBase and
 * DbTransaction, and add up the affected rows.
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
    /// 物料清单 (BOM)
    /// </summary>
    public class BomDA : IBomDA
    {
        private const string SQL_SELECT = "SELECT BOM.* FROM {0}BOM BOM";
        /// <summary>
        /// Shared by the existence check and the single fetch, so both match on the full two-column
        /// key.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE BOM.OWNER_ID = @OWNER_ID AND BOM.SKU_ID = @SKU_ID";
        /// <summary>
        /// Both CREATED_DATE and UPDATED_DATE are set from LOCALTIMESTAMP at insert, not from
        /// bomInfo.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BOM (WH_ID, OWNER_ID, SKU_ID, BOM_ONLY, REMARK, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @OWNER_ID, @SKU_ID, @BOM_ONLY, @REMARK, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// WH_ID, the two key columns and the creation columns are left out of the SET list. An
        /// update therefore cannot move a BOM to another owner, item or warehouse.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}BOM SET BOM_ONLY = @BOM_ONLY, REMARK = @REMARK, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID";
        private const string SQL_DELETE = "DELETE FROM {0}BOM WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID";

        /// <summary>
        /// Returns true when a row with this owner and SKU already exists, so true means the key is
        /// taken.
        /// </summary>
        public bool CheckBomIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID));
        }

        public int DeleteBom(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // ownerIDs and skuIDs are read as pairs by position. skuIDs needs at least as many
                // entries as ownerIDs, or the indexer throws; extra SKU entries are ignored. Each
                // pair is deleted once per prefix.
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllBom(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY BOM.OWNER_ID, BOM.SKU_ID");
        }

        public BomInfo GetBomByID(string ownerID, string skuID, string whLoginID)
        {
            return GetBomByID(null, null, ownerID, skuID, whLoginID);
        }

        public BomInfo GetBomByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            return DAHelper.First<BomInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        public DataSet GetBomByQueryList(List<string> sqlWhere, BomQueryEntity queryEntity, string whLoginID)
        {
            // The sort columns passed to Page follow the same owner-then-SKU order as GetAllBom.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "BOM.OWNER_ID, BOM.SKU_ID"));
        }

        public int InsertBom(DataBase dataBase, DbTransaction tran, BomInfo bomInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, bomInfo));
            }
            return count;
        }

        public int UpdateBom(DataBase dataBase, DbTransaction tran, BomInfo bomInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // A BOM whose key is missing under one prefix adds 0 for that prefix, while the
                // other prefixes are still updated.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, bomInfo));
            }
            return count;
        }
    }
}
