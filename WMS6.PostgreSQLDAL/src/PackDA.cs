/*
 * Keeps the PACK table, one row of unit, dimension and flag settings per pack ID, in step across
 * several warehouse prefixes. Insert, update and delete take a list of whLoginID prefixes and
 * repeat the same statement once per prefix, summing the affected rows; reads use a single prefix.
 * Each SQL text has a {0} slot that string.Format fills with the prefix in front of PACK.
 * Parameters come either from DAHelper.Param or from DAHelper.Bind over a PackInfo, and updates
 * and deletes match on PACK_ID alone within each prefixed table.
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
    /// 包装 (PACK)
    /// </summary>
    public class PackDA : IPackDA
    {
        private const string SQL_SELECT = "SELECT PACK.* FROM {0}PACK PACK";
        /// <summary>
        /// Built by constant concatenation, so the {0} slot of SQL_SELECT is still open and every
        /// user formats it with the prefix.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE PACK.PACK_ID = @PACK_ID";
        /// <summary>
        /// Every column is listed explicitly, so a null value on the PackInfo is inserted as NULL
        /// rather than as any column default.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PACK (WH_ID, PACK_ID, DESCRIPTION, PACK_UOM1, QTY, LENGTH_UOM1, WIDTH_UOM1, HEIGHT_UOM1, CUBE_UOM1, PACK_UOM2, INNER_PACK, LENGTH_UOM2, WIDTH_UOM2, HEIGHT_UOM2, CUBE_UOM2, PACK_UOM3, CASE_CNT, LENGTH_UOM3, WIDTH_UOM3, HEIGHT_UOM3, CUBE_UOM3, PACK_UOM4, PALLET, LENGTH_UOM4, WIDTH_UOM4, HEIGHT_UOM4, CUBE_UOM4, PALLET_WOOD_LENGTH, PALLET_WOOD_WIDTH, PALLET_WOOD_HEIGHT, PALLET_TI, PALLET_HI, PACK_UOM5, CUBE, PACK_UOM6, GROSS_WGT, PACK_UOM7, NET_WGT, PACK_UOM8, OTHER_UNIT1, LENGTH_UOM8, WIDTH_UOM8, HEIGHT_UOM8, PACK_UOM9, OTHER_UNIT2, LENGTH_UOM9, WIDTH_UOM9, HEIGHT_UOM9, IS_CARTONIZE_UOM1, IS_CARTONIZE_UOM2, IS_CARTONIZE_UOM3, IS_CARTONIZE_UOM4, IS_CARTONIZE_UOM8, IS_CARTONIZE_UOM9, IS_REPLENISH_UOM1, IS_REPLENISH_UOM2, IS_REPLENISH_UOM3, IS_REPLENISH_UOM4, IS_REPLENISH_UOM8, IS_REPLENISH_UOM9, IS_IN_LABEL_UOM1, IS_IN_LABEL_UOM2, IS_IN_LABEL_UOM3, IS_IN_LABEL_UOM4, IS_IN_LABEL_UOM8, IS_IN_LABEL_UOM9, IS_OUT_LABEL_UOM1, IS_OUT_LABEL_UOM2, IS_OUT_LABEL_UOM3, IS_OUT_LABEL_UOM4, IS_OUT_LABEL_UOM8, IS_OUT_LABEL_UOM9, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, UPDATED_BY) VALUES (@WH_ID, @PACK_ID, @DESCRIPTION, @PACK_UOM1, @QTY, @LENGTH_UOM1, @WIDTH_UOM1, @HEIGHT_UOM1, @CUBE_UOM1, @PACK_UOM2, @INNER_PACK, @LENGTH_UOM2, @WIDTH_UOM2, @HEIGHT_UOM2, @CUBE_UOM2, @PACK_UOM3, @CASE_CNT, @LENGTH_UOM3, @WIDTH_UOM3, @HEIGHT_UOM3, @CUBE_UOM3, @PACK_UOM4, @PALLET, @LENGTH_UOM4, @WIDTH_UOM4, @HEIGHT_UOM4, @CUBE_UOM4, @PALLET_WOOD_LENGTH, @PALLET_WOOD_WIDTH, @PALLET_WOOD_HEIGHT, @PALLET_TI, @PALLET_HI, @PACK_UOM5, @CUBE, @PACK_UOM6, @GROSS_WGT, @PACK_UOM7, @NET_WGT, @PACK_UOM8, @OTHER_UNIT1, @LENGTH_UOM8, @WIDTH_UOM8, @HEIGHT_UOM8, @PACK_UOM9, @OTHER_UNIT2, @LENGTH_UOM9, @WIDTH_UOM9, @HEIGHT_UOM9, @IS_CARTONIZE_UOM1, @IS_CARTONIZE_UOM2, @IS_CARTONIZE_UOM3, @IS_CARTONIZE_UOM4, @IS_CARTONIZE_UOM8, @IS_CARTONIZE_UOM9, @IS_REPLENISH_UOM1, @IS_REPLENISH_UOM2, @IS_REPLENISH_UOM3, @IS_REPLENISH_UOM4, @IS_REPLENISH_UOM8, @IS_REPLENISH_UOM9, @IS_IN_LABEL_UOM1, @IS_IN_LABEL_UOM2, @IS_IN_LABEL_UOM3, @IS_IN_LABEL_UOM4, @IS_IN_LABEL_UOM8, @IS_IN_LABEL_UOM9, @IS_OUT_LABEL_UOM1, @IS_OUT_LABEL_UOM2, @IS_OUT_LABEL_UOM3, @IS_OUT_LABEL_UOM4, @IS_OUT_LABEL_UOM8, @IS_OUT_LABEL_UOM9, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Matches on PACK_ID only and does not write WH_ID or CREATED_BY, so those keep their
        /// inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PACK SET DESCRIPTION = @DESCRIPTION, PACK_UOM1 = @PACK_UOM1, QTY = @QTY, LENGTH_UOM1 = @LENGTH_UOM1, WIDTH_UOM1 = @WIDTH_UOM1, HEIGHT_UOM1 = @HEIGHT_UOM1, CUBE_UOM1 = @CUBE_UOM1, PACK_UOM2 = @PACK_UOM2, INNER_PACK = @INNER_PACK, LENGTH_UOM2 = @LENGTH_UOM2, WIDTH_UOM2 = @WIDTH_UOM2, HEIGHT_UOM2 = @HEIGHT_UOM2, CUBE_UOM2 = @CUBE_UOM2, PACK_UOM3 = @PACK_UOM3, CASE_CNT = @CASE_CNT, LENGTH_UOM3 = @LENGTH_UOM3, WIDTH_UOM3 = @WIDTH_UOM3, HEIGHT_UOM3 = @HEIGHT_UOM3, CUBE_UOM3 = @CUBE_UOM3, PACK_UOM4 = @PACK_UOM4, PALLET = @PALLET, LENGTH_UOM4 = @LENGTH_UOM4, WIDTH_UOM4 = @WIDTH_UOM4, HEIGHT_UOM4 = @HEIGHT_UOM4, CUBE_UOM4 = @CUBE_UOM4, PALLET_WOOD_LENGTH = @PALLET_WOOD_LENGTH, PALLET_WOOD_WIDTH = @PALLET_WOOD_WIDTH, PALLET_WOOD_HEIGHT = @PALLET_WOOD_HEIGHT, PALLET_TI = @PALLET_TI, PALLET_HI = @PALLET_HI, PACK_UOM5 = @PACK_UOM5, CUBE = @CUBE, PACK_UOM6 = @PACK_UOM6, GROSS_WGT = @GROSS_WGT, PACK_UOM7 = @PACK_UOM7, NET_WGT = @NET_WGT, PACK_UOM8 = @PACK_UOM8, OTHER_UNIT1 = @OTHER_UNIT1, LENGTH_UOM8 = @LENGTH_UOM8, WIDTH_UOM8 = @WIDTH_UOM8, HEIGHT_UOM8 = @HEIGHT_UOM8, PACK_UOM9 = @PACK_UOM9, OTHER_UNIT2 = @OTHER_UNIT2, LENGTH_UOM9 = @LENGTH_UOM9, WIDTH_UOM9 = @WIDTH_UOM9, HEIGHT_UOM9 = @HEIGHT_UOM9, IS_CARTONIZE_UOM1 = @IS_CARTONIZE_UOM1, IS_CARTONIZE_UOM2 = @IS_CARTONIZE_UOM2, IS_CARTONIZE_UOM3 = @IS_CARTONIZE_UOM3, IS_CARTONIZE_UOM4 = @IS_CARTONIZE_UOM4, IS_CARTONIZE_UOM8 = @IS_CARTONIZE_UOM8, IS_CARTONIZE_UOM9 = @IS_CARTONIZE_UOM9, IS_REPLENISH_UOM1 = @IS_REPLENISH_UOM1, IS_REPLENISH_UOM2 = @IS_REPLENISH_UOM2, IS_REPLENISH_UOM3 = @IS_REPLENISH_UOM3, IS_REPLENISH_UOM4 = @IS_REPLENISH_UOM4, IS_REPLENISH_UOM8 = @IS_REPLENISH_UOM8, IS_REPLENISH_UOM9 = @IS_REPLENISH_UOM9, IS_IN_LABEL_UOM1 = @IS_IN_LABEL_UOM1, IS_IN_LABEL_UOM2 = @IS_IN_LABEL_UOM2, IS_IN_LABEL_UOM3 = @IS_IN_LABEL_UOM3, IS_IN_LABEL_UOM4 = @IS_IN_LABEL_UOM4, IS_IN_LABEL_UOM8 = @IS_IN_LABEL_UOM8, IS_IN_LABEL_UOM9 = @IS_IN_LABEL_UOM9, IS_OUT_LABEL_UOM1 = @IS_OUT_LABEL_UOM1, IS_OUT_LABEL_UOM2 = @IS_OUT_LABEL_UOM2, IS_OUT_LABEL_UOM3 = @IS_OUT_LABEL_UOM3, IS_OUT_LABEL_UOM4 = @IS_OUT_LABEL_UOM4, IS_OUT_LABEL_UOM8 = @IS_OUT_LABEL_UOM8, IS_OUT_LABEL_UOM9 = @IS_OUT_LABEL_UOM9, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY WHERE PACK_ID = @PACK_ID";
        private const string SQL_DELETE = "DELETE FROM {0}PACK WHERE PACK_ID = @PACK_ID";

        public bool CheckPackIDUnique(string packID, string whLoginID)
        {
            return CheckPackIDUnique(null, null, packID, whLoginID);
        }

        /// <summary>
        /// Runs the by-ID select through DAHelper.Exists for the given PACK_ID and returns that
        /// result unchanged.
        /// </summary>
        public bool CheckPackIDUnique(DataBase dataBase, DbTransaction tran, string packID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("PACK_ID", packID));
        }

        public int DeletePack(List<string> packIDs, List<string> dataBaseID)
        {
            int count = 0;
            // Deletes each pack ID in each prefixed table, one statement per pair. With two
            // prefixes and three IDs that is six deletes, and the return value sums the rows
            // removed across all of them.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < packIDs.Count; i++)
                {
                    count += DAHelper.Execute(null, null, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("PACK_ID", packIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllPack(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PACK.PACK_ID");
        }

        public PackInfo GetPackByID(string packID, string whLoginID)
        {
            // The null is cast to DataBase because the DbConnection overload has the same shape,
            // and a bare null would make the call ambiguous.
            return GetPackByID((DataBase)null, null, packID, whLoginID);
        }

        public PackInfo GetPackByID(DataBase dataBase, DbTransaction tran, string packID, string whLoginID)
        {
            return DAHelper.First<PackInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("PACK_ID", packID)));
        }

        public PackInfo GetPackByID(DbConnection conn, DbTransaction tran, string packID, string whLoginID)
        {
            // conn is not passed on: a new DataBase instance is created, and only the transaction
            // goes forward to the DataBase overload.
            return GetPackByID(new DataBase(), tran, packID, whLoginID);
        }

        public DataSet GetPackByQueryList(List<string> sqlWhere, PackQueryEntity queryEntity, string whLoginID)
        {
            // The caller's where fragments are joined by DAHelper.Where, and the result is paged
            // by the query entity and sorted by PACK_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "PACK.PACK_ID"));
        }

        public int InsertPack(PackInfo packInfo, List<string> dataBaseID)
        {
            int count = 0;
            // Writes the same PackInfo once per prefix and returns the total rows inserted, so
            // three prefixes give 3 when every insert adds its row.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, packInfo));
            }
            return count;
        }

        public int UpdatePack(PackInfo packInfo, List<string> dataBaseID)
        {
            int count = 0;
            // Same per-prefix loop as InsertPack. A prefix whose table has no row with that
            // PACK_ID matches nothing, so its update adds no rows to the total.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, packInfo));
            }
            return count;
        }
    }
}
