/*
 * Keeps SKU classes in SKU_CLASS, keyed by OWNER_ID and SKU_CLASS_ID. Reads run against one
 * whLoginID prefix. Insert, update and delete take a list of prefixes in dataBaseID, repeat the
 * same statement for each, and sum what DAHelper.Execute returns. Creation and update dates come
 * from LOCALTIMESTAMP.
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
    /// SKU 分类 (SKU_CLASS), per owner
    /// </summary>
    public class SkuClassDA : ISkuClassDA
    {
        private const string SQL_SELECT = "SELECT SKU_CLASS.* FROM {0}SKU_CLASS SKU_CLASS";
        private const string SQL_INSERT = "INSERT INTO {0}SKU_CLASS (WH_ID, OWNER_ID, SKU_CLASS_ID, DESCR, DESCR2, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @OWNER_ID, @SKU_CLASS_ID, @DESCR, @DESCR2, @UDF1, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UDF10, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        private const string SQL_UPDATE = "UPDATE {0}SKU_CLASS SET DESCR = @DESCR, DESCR2 = @DESCR2, UDF1 = @UDF1, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UDF10 = @UDF10, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_CLASS_ID = @SKU_CLASS_ID";

        public bool CheckSkuClassIDUnique(string skuClassID, string ownerID, string whLoginID)
        {
            // Passes no DataBase or transaction; returns true when the class already exists for
            // the owner.
            return CheckSkuClassIDUnique(null, null, skuClassID, ownerID, whLoginID);
        }

        public bool CheckSkuClassIDUnique(DataBase dataBase, DbTransaction tran, string skuClassID, string ownerID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE SKU_CLASS.SKU_CLASS_ID = @SKU_CLASS_ID AND SKU_CLASS.OWNER_ID = @OWNER_ID", DAHelper.Param("SKU_CLASS_ID", skuClassID), DAHelper.Param("OWNER_ID", ownerID));
        }

        /// <summary>
        /// skuClassIDs and ownerIDs are paired by index, so ownerIDs needs at least as many items
        /// as skuClassIDs, or indexing throws ArgumentOutOfRangeException. Example: 2 prefixes and
        /// 3 pairs run 6 deletes.
        /// </summary>
        public int DeleteSkuClass(DataBase dataBase, DbTransaction tran, List<string> skuClassIDs, List<string> ownerIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < skuClassIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SKU_CLASS WHERE SKU_CLASS_ID = @SKU_CLASS_ID AND OWNER_ID = @OWNER_ID", whLoginID), DAHelper.Param("SKU_CLASS_ID", skuClassIDs[i]), DAHelper.Param("OWNER_ID", ownerIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllSkuClass(string whLoginID)
        {
            // Runs without a DataBase or transaction and sorts by owner, then by class.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SKU_CLASS.OWNER_ID, SKU_CLASS.SKU_CLASS_ID");
        }

        public SkuClassInfo GetSkuClassByID(string skuClassID, string ownerID, string whLoginID)
        {
            return GetSkuClassByID(null, null, skuClassID, ownerID, whLoginID);
        }

        public SkuClassInfo GetSkuClassByID(DataBase dataBase, DbTransaction tran, string skuClassID, string ownerID, string whLoginID)
        {
            return DAHelper.First<SkuClassInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE SKU_CLASS.SKU_CLASS_ID = @SKU_CLASS_ID AND SKU_CLASS.OWNER_ID = @OWNER_ID", DAHelper.Param("SKU_CLASS_ID", skuClassID), DAHelper.Param("OWNER_ID", ownerID)));
        }

        public DataSet GetSkuClassByQueryList(List<string> sqlWhere, SkuClassQueryEntity queryEntity, string whLoginID)
        {
            // The caller's where fragments pass through DAHelper.Where, and the query goes through
            // DAHelper.Page with owner, then class, as the sort columns.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "SKU_CLASS.OWNER_ID, SKU_CLASS.SKU_CLASS_ID"));
        }

        public int InsertSkuClass(DataBase dataBase, DbTransaction tran, SkuClassInfo skuClassInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The same entity is inserted under each prefix, so one call can create the class
                // under several prefixes.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, skuClassInfo));
            }
            return count;
        }

        public int UpdateSkuClass(DataBase dataBase, DbTransaction tran, SkuClassInfo skuClassInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Rows are matched on OWNER_ID and SKU_CLASS_ID, which the SET list leaves
                // unchanged.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, skuClassInfo));
            }
            return count;
        }
    }
}
