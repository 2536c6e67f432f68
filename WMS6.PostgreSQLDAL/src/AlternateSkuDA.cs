/*
 * Reads and writes ALTERNATE_SKU rows, keyed by owner, SKU and alternate SKU ID, each of which may
 * carry a vendor. Most public methods come in pairs, where the shorter one forwards null for the
 * database and transaction to the longer one. Reads format one whLoginID prefix into the {0} slot
 * before the table name. Inserts, updates and deletes loop over a list of prefixes and add up the
 * counts from DAHelper.Execute. The per-row deletes take parallel lists that are read by the same
 * index.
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
    /// 替代码 (ALTERNATE_SKU): other codes of a SKU, optionally per vendor
    /// </summary>
    public class AlternateSkuDA : IAlternateSkuDA
    {
        private const string SQL_SELECT = "SELECT ALT.* FROM {0}ALTERNATE_SKU ALT";
        /// <summary>
        /// Built from SQL_SELECT at compile time, so it still carries the {0} slot for the prefix.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE ALT.OWNER_ID = @OWNER_ID AND ALT.SKU_ID = @SKU_ID AND ALT.ALT_SKU_ID = @ALT_SKU_ID";
        /// <summary>
        /// Both timestamps come from LOCALTIMESTAMP, and no dates from the entity are bound here.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ALTERNATE_SKU (ALT_SKU_ID, CREATED_BY, CREATED_DATE, DEFAULT_UOM_ID, DESCR, IS_ACTIVE, OWNER_ID, PACK_ID, SKU_ID, TYPE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, VENDOR_ID) VALUES (@ALT_SKU_ID, @CREATED_BY, LOCALTIMESTAMP, @DEFAULT_UOM_ID, @DESCR, @IS_ACTIVE, @OWNER_ID, @PACK_ID, @SKU_ID, @TYPE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @VENDOR_ID)";
        /// <summary>
        /// The three key columns are matched but never set, so this update cannot change an owner,
        /// SKU or alternate code.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ALTERNATE_SKU SET DEFAULT_UOM_ID = @DEFAULT_UOM_ID, DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE, PACK_ID = @PACK_ID, TYPE = @TYPE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VENDOR_ID = @VENDOR_ID WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND ALT_SKU_ID = @ALT_SKU_ID";
        private const string SQL_DELETE = "DELETE FROM {0}ALTERNATE_SKU WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND ALT_SKU_ID = @ALT_SKU_ID";

        public bool CheckAlternateSkuIDUnique(string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID)
        {
            return CheckAlternateSkuIDUnique(null, null, ownerID, skuID, altSkuID, vendorID, whLoginID);
        }

        public bool CheckAlternateSkuIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID)
        {
            // Matches owner, SKU and alternate code together, inside the caller's database and
            // transaction.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("ALT_SKU_ID", altSkuID));
        }

        public int DeleteAlternateSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Warehouses form the outer loop, so 2 prefixes and 3 pairs run the statement 6
                // times, and the result is the sum of those counts.
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // Without ALT_SKU_ID, this removes every alternate code of the owner and SKU
                    // pair. ownerIDs and skuIDs are read by the same index, so skuIDs needs at
                    // least as many entries as ownerIDs.
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ALTERNATE_SKU WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID", whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]));
                }
            }
            return count;
        }

        public int DeleteAlternateSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> alternateSkuIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // Only the text before the first carriage return of each alternate code is
                    // bound, so "A100\r\nold" becomes "A100", and a code without '\r' is used
                    // whole. All three lists are indexed by i together.
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]), DAHelper.Param("ALT_SKU_ID", alternateSkuIDs[i].Split('\r')[0]));
                }
            }
            return count;
        }

        public DataSet GetAllAlternateSku(string whLoginID)
        {
            // Returns all alternate codes of one prefix, ordered by owner, SKU and code.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ALT.OWNER_ID, ALT.SKU_ID, ALT.ALT_SKU_ID");
        }

        public AlternateSkuInfo GetAlternateSkuByID(string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID)
        {
            return GetAlternateSkuByID(null, null, ownerID, skuID, altSkuID, vendorID, whLoginID);
        }

        public AlternateSkuInfo GetAlternateSkuByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID)
        {
            // The vendor test is appended after formatting because it has no {0}. A null or empty
            // vendorID makes COALESCE yield '', so the OR passes for every row; a given vendorID
            // keeps only rows of that vendor.
            string sql = string.Format(SQL_BY_ID, whLoginID) + " AND (COALESCE(@VENDOR_ID, '') = '' OR ALT.VENDOR_ID = @VENDOR_ID)";
            // First takes one row of the result; when the vendor test passes for several vendors
            // of the same key, there is no ORDER BY to decide which row that is.
            return DAHelper.First<AlternateSkuInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("ALT_SKU_ID", altSkuID), DAHelper.Param("VENDOR_ID", vendorID)));
        }

        public DataSet GetAlternateSkuByQueryList(List<string> sqlWhere, AlternateSkuQueryEntity queryEntity, string whLoginID)
        {
            // The caller's conditions are joined onto the select and paged, ordered by owner, SKU
            // and alternate code.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "ALT.OWNER_ID, ALT.SKU_ID, ALT.ALT_SKU_ID"));
        }

        public List<AlternateSkuInfo> GetAlternateSkuListByID(string ownerID, string skuID, string whLoginID)
        {
            return GetAlternateSkuListByID(null, null, ownerID, skuID, whLoginID);
        }

        public List<AlternateSkuInfo> GetAlternateSkuListByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            // Lists all alternate codes of one owner and SKU across every vendor, sorted by
            // alternate code.
            return DAHelper.ToList<AlternateSkuInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE ALT.OWNER_ID = @OWNER_ID AND ALT.SKU_ID = @SKU_ID ORDER BY ALT.OWNER_ID, ALT.SKU_ID, ALT.ALT_SKU_ID", DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        public int InsertAlternateSku(AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID)
        {
            return InsertAlternateSku(null, null, alternateSkuInfo, dataBaseID);
        }

        public int InsertAlternateSku(DataBase dataBase, DbTransaction tran, AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // The entity is bound against this prefix's formatted text, so each warehouse gets
                // its own parameter set.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, alternateSkuInfo));
            }
            return count;
        }

        public int UpdateAlternateSku(AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID)
        {
            return UpdateAlternateSku(null, null, alternateSkuInfo, dataBaseID);
        }

        public int UpdateAlternateSku(DataBase dataBase, DbTransaction tran, AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Each prefix gets its own formatted text and parameters, and the counts from all
                // prefixes are summed.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, alternateSkuInfo));
            }
            return count;
        }
    }
}
