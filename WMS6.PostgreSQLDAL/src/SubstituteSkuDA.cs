/*
 * Manages substitute-SKU rows keyed by OWNER_ID, SKU_ID and SUBSTITUTE_SKU_ID, with whLoginID, or
 * each entry of dataBaseID, placed directly before the table name. Reads work against one schema.
 * Inserts, updates and deletes loop over a list of schemas and add up the rows affected across all
 * of them. SQL_BY_ID is shared by the existence check and the single-row lookup, so both match the
 * same full key. The overloads without a DataBase pass null for it and for the transaction, and
 * UpdateSubstituteSku always does.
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
    /// 替代品 (SUBSTITUTE_SKU)
    /// </summary>
    public class SubstituteSkuDA : ISubstituteSkuDA
    {
        private const string SQL_SELECT = "SELECT SUBSTITUTE_SKU.* FROM {0}SUBSTITUTE_SKU SUBSTITUTE_SKU";
        /// <summary>
        /// Built at compile time from SQL_SELECT, so it keeps the {0} placeholder and needs the
        /// same string.Format.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE SUBSTITUTE_SKU.OWNER_ID = @OWNER_ID AND SUBSTITUTE_SKU.SKU_ID = @SKU_ID AND SUBSTITUTE_SKU.SUBSTITUTE_SKU_ID = @SUBSTITUTE_SKU_ID";
        private const string SQL_INSERT = "INSERT INTO {0}SUBSTITUTE_SKU (WH_ID, OWNER_ID, SKU_ID, SUBSTITUTE_SKU_ID, SEQ_NO, PACK_ID, UOM_ID, UOM_QTY, QTY, SUB_PACK_ID, SUB_UOM, SUB_UOM_QTY, SUB_QTY, STATUS, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @OWNER_ID, @SKU_ID, @SUBSTITUTE_SKU_ID, @SEQ_NO, @PACK_ID, @UOM_ID, @UOM_QTY, @QTY, @SUB_PACK_ID, @SUB_UOM, @SUB_UOM_QTY, @SUB_QTY, @STATUS, @UDF1, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UDF10, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// The three key columns appear only in the WHERE, and WH_ID, CREATED_BY and CREATED_DATE
        /// are not set, so all of these keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SUBSTITUTE_SKU SET SEQ_NO = @SEQ_NO, PACK_ID = @PACK_ID, UOM_ID = @UOM_ID, UOM_QTY = @UOM_QTY, QTY = @QTY, SUB_PACK_ID = @SUB_PACK_ID, SUB_UOM = @SUB_UOM, SUB_UOM_QTY = @SUB_UOM_QTY, SUB_QTY = @SUB_QTY, STATUS = @STATUS, UDF1 = @UDF1, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UDF10 = @UDF10, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND SUBSTITUTE_SKU_ID = @SUBSTITUTE_SKU_ID";
        private const string SQL_DELETE = "DELETE FROM {0}SUBSTITUTE_SKU WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND SUBSTITUTE_SKU_ID = @SUBSTITUTE_SKU_ID";

        public bool CheckSubstituteSkuIDUnique(string ownerID, string skuID, string substituteSkuID, string whLoginID)
        {
            return CheckSubstituteSkuIDUnique(null, null, ownerID, skuID, substituteSkuID, whLoginID);
        }

        public bool CheckSubstituteSkuIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string substituteSkuID, string whLoginID)
        {
            // Returns true when a row with the full three-part key already exists in this schema.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("SUBSTITUTE_SKU_ID", substituteSkuID));
        }

        public int DeleteSubstituteSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID)
        {
            int count = 0;
            // The outer loop runs over schemas and the inner loop over owner/SKU pairs. For
            // example, 2 schemas and 3 pairs run 6 deletes, and count totals their affected rows.
            foreach (string whLoginID in dataBaseID)
            {
                // ownerIDs and skuIDs are read by the same index, so skuIDs must hold at least as
                // many entries as ownerIDs. An empty ownerIDs or dataBaseID returns 0.
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // Matches on owner and SKU only, so every substitute of that SKU is removed.
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SUBSTITUTE_SKU WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID", whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]));
                }
            }
            return count;
        }

        public int DeleteSubstituteSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> substituteSkuIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // Reads three parallel lists by index, so substituteSkuIDs must also be at
                    // least as long as ownerIDs.
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]), DAHelper.Param("SUBSTITUTE_SKU_ID", substituteSkuIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllSubstituteSku(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SUBSTITUTE_SKU.OWNER_ID, SUBSTITUTE_SKU.SKU_ID, SUBSTITUTE_SKU.SUBSTITUTE_SKU_ID");
        }

        public SubstituteSkuInfo GetSubstituteSkuByID(string ownerID, string skuID, string substituteSkuID, string whLoginID)
        {
            return GetSubstituteSkuByID(null, null, ownerID, skuID, substituteSkuID, whLoginID);
        }

        public SubstituteSkuInfo GetSubstituteSkuByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string substituteSkuID, string whLoginID)
        {
            return DAHelper.First<SubstituteSkuInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("SUBSTITUTE_SKU_ID", substituteSkuID)));
        }

        public DataSet GetSubstituteSkuByQueryList(List<string> sqlWhere, SubstituteSkuQueryEntity queryEntity, string whLoginID)
        {
            // The paging key is the full composite key, which is the same order
            // GetAllSubstituteSku uses.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "SUBSTITUTE_SKU.OWNER_ID, SUBSTITUTE_SKU.SKU_ID, SUBSTITUTE_SKU.SUBSTITUTE_SKU_ID"));
        }

        public List<SubstituteSkuInfo> GetSubstituteSkuListByID(string ownerID, string skuID, string whLoginID)
        {
            return GetSubstituteSkuListByID(null, null, ownerID, skuID, whLoginID);
        }

        public List<SubstituteSkuInfo> GetSubstituteSkuListByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            // Returns every substitute of one owner and SKU, ordered by SUBSTITUTE_SKU_ID within
            // that pair.
            return DAHelper.ToList<SubstituteSkuInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE SUBSTITUTE_SKU.OWNER_ID = @OWNER_ID AND SUBSTITUTE_SKU.SKU_ID = @SKU_ID ORDER BY SUBSTITUTE_SKU.OWNER_ID, SUBSTITUTE_SKU.SKU_ID, SUBSTITUTE_SKU.SUBSTITUTE_SKU_ID", DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        public int InsertSubstituteSku(SubstituteSkuInfo substituteSkuInfo, List<string> dataBaseID)
        {
            return InsertSubstituteSku(null, null, substituteSkuInfo, dataBaseID);
        }

        public int InsertSubstituteSku(DataBase dataBase, DbTransaction tran, SubstituteSkuInfo substituteSkuInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The same entity is bound for each schema. An empty dataBaseID inserts nothing
                // and returns 0.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, substituteSkuInfo));
            }
            return count;
        }

        public int UpdateSubstituteSku(SubstituteSkuInfo substituteSkuInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Runs with null DataBase and DbTransaction for every schema, and the sum counts
                // the rows matched across schemas.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, substituteSkuInfo));
            }
            return count;
        }
    }
}
