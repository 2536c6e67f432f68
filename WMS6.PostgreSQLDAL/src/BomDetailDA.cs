/*
 * Stores the component lines of a bill of materials in BOM_DETAIL, keyed by OWNER_ID, SKU_ID and
 * COMPONENT_SKU_ID. The whLoginID prefix is written into the {0} slot of each SQL text. Single-row
 * reads and the existence check match all three key columns. GetBomDetailListByID, and the delete
 * when it gets a blank component, work on every component of one owner and SKU. Writes and deletes
 * repeat once per prefix in dataBaseID and return the summed row count. The overloads without
 * DataBase and DbTransaction pass null for both.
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
    /// 物料清单明细 (BOM_DETAIL)
    /// </summary>
    public class BomDetailDA : IBomDetailDA
    {
        private const string SQL_SELECT = "SELECT BOM_DETAIL.* FROM {0}BOM_DETAIL BOM_DETAIL";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE BOM_DETAIL.OWNER_ID = @OWNER_ID AND BOM_DETAIL.SKU_ID = @SKU_ID AND BOM_DETAIL.COMPONENT_SKU_ID = @COMPONENT_SKU_ID";
        /// <summary>
        /// SEQ_NO is stored with the line. Both timestamps come from LOCALTIMESTAMP rather than
        /// from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BOM_DETAIL (COMPONENT_SKU_ID, CREATED_BY, CREATED_DATE, OWNER_ID, QTY, SKU_ID, UPDATED_BY, UPDATED_DATE, SEQ_NO) VALUES (@COMPONENT_SKU_ID, @CREATED_BY, LOCALTIMESTAMP, @OWNER_ID, @QTY, @SKU_ID, @UPDATED_BY, LOCALTIMESTAMP, @SEQ_NO)";
        /// <summary>
        /// Only QTY, SEQ_NO and the update stamps change; the three key columns pick the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}BOM_DETAIL SET QTY = @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, SEQ_NO = @SEQ_NO WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND COMPONENT_SKU_ID = @COMPONENT_SKU_ID";
        private const string SQL_DELETE = "DELETE FROM {0}BOM_DETAIL WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND COMPONENT_SKU_ID = @COMPONENT_SKU_ID";

        public bool CheckBomDetailIDUnique(string ownerID, string skuID, string componentSkuID, string whLoginID)
        {
            return CheckBomDetailIDUnique(null, null, ownerID, skuID, componentSkuID, whLoginID);
        }

        /// <summary>
        /// True means a line with all three key values already exists; it does not mean the key is
        /// free.
        /// </summary>
        public bool CheckBomDetailIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string componentSkuID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("COMPONENT_SKU_ID", componentSkuID));
        }

        public int DeleteBomDetail(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> componentSkuIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // A null or empty component ID widens the delete to every component of that
                    // owner and SKU. For example, ("O1","S1","") removes all lines of S1 for O1,
                    // while ("O1","S1","C1") removes only component C1.
                    string sql = string.IsNullOrEmpty(componentSkuIDs[i]) ? "DELETE FROM {0}BOM_DETAIL WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID" : SQL_DELETE;
                    // The three lists are read by position, so skuIDs and componentSkuIDs each
                    // need at least ownerIDs.Count entries, or the indexer throws.
                    count += DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]), DAHelper.Param("COMPONENT_SKU_ID", componentSkuIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllBomDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY BOM_DETAIL.OWNER_ID, BOM_DETAIL.SKU_ID, BOM_DETAIL.COMPONENT_SKU_ID");
        }

        public BomDetailInfo GetBomDetailByID(string ownerID, string skuID, string componentSkuID, string whLoginID)
        {
            return GetBomDetailByID(null, null, ownerID, skuID, componentSkuID, whLoginID);
        }

        public BomDetailInfo GetBomDetailByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string componentSkuID, string whLoginID)
        {
            return DAHelper.First<BomDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("COMPONENT_SKU_ID", componentSkuID)));
        }

        public DataSet GetBomDetailByQueryList(List<string> sqlWhere, BomDetailQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "BOM_DETAIL.OWNER_ID, BOM_DETAIL.SKU_ID, BOM_DETAIL.COMPONENT_SKU_ID"));
        }

        public List<BomDetailInfo> GetBomDetailListByID(string ownerID, string skuID, string whLoginID)
        {
            return GetBomDetailListByID(null, null, ownerID, skuID, whLoginID);
        }

        public List<BomDetailInfo> GetBomDetailListByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            // Returns all components of one bill as a typed list, sorted by component SKU within
            // the fixed owner and SKU.
            return DAHelper.ToList<BomDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE BOM_DETAIL.OWNER_ID = @OWNER_ID AND BOM_DETAIL.SKU_ID = @SKU_ID ORDER BY BOM_DETAIL.OWNER_ID, BOM_DETAIL.SKU_ID, BOM_DETAIL.COMPONENT_SKU_ID", DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        public int InsertBomDetail(BomDetailInfo bomDetailInfo, List<string> dataBaseID)
        {
            return InsertBomDetail(null, null, bomDetailInfo, dataBaseID);
        }

        public int InsertBomDetail(DataBase dataBase, DbTransaction tran, BomDetailInfo bomDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // The insert is repeated for each prefix, so a duplicate key under any prefix
                // fails the statement for that prefix.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, bomDetailInfo));
            }
            return count;
        }

        public int UpdateBomDetail(BomDetailInfo bomDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // This overload has no transaction parameter. It passes null for both DataBase and
                // DbTransaction, so the per-prefix updates are not tied to a caller's
                // DbTransaction.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, bomDetailInfo));
            }
            return count;
        }
    }
}
