/*
 * Keeps SKU records in SKU, keyed by OWNER_ID and SKU_ID, and finds them by key, item number,
 * barcode or paged query. SQL_SELECT is the base of the other SELECT constants. SQL_WEIGHT ends
 * after AND so that each of the two weight methods can add its own last condition. Writes that
 * take dataBaseID repeat one statement per prefix and sum what DAHelper.Execute returns; the rest
 * act on one prefix. Short overloads pass null for the DataBase and transaction, and the
 * DbConnection overload creates a new DataBase with the caller's transaction.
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
    /// 货品 (SKU), per owner; B_UDF1 to B_UDF10 are its barcodes
    /// </summary>
    public class SkuDA : ISkuDA
    {
        private const string SQL_SELECT = "SELECT SKU.* FROM {0}SKU SKU";
        /// <summary>
        /// The constants are joined at compile time, so the {0} slot from SQL_SELECT is still there
        /// to format.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE SKU.OWNER_ID = @OWNER_ID AND SKU.SKU_ID = @SKU_ID";
        /// <summary>
        /// Both dates come from LOCALTIMESTAMP; every other column is taken from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SKU (ABC, ALLOCATE_RULE_ID, B_UDF1, B_UDF10, B_UDF2, B_UDF3, B_UDF4, B_UDF5, B_UDF6, B_UDF7, B_UDF8, B_UDF9, CALCULATE_PUTAWAY_LOCATION, CARRY_COST, CARTON_GROUP, CC_DISCREPAN_CYRULE, COST_PRICE, COUNTRY_OF_ORIGIN, CREATED_BY, CREATED_DATE, CUBE, CUSTOM_SKU_NO, CYCLE_COUNT_FREQUENCY, DAYS_TO_EXPIRE, DEFAULT_IN_UOM, DEFAULT_OUT_UOM, DESCR, DESCR2, FREIGHT_CLASS, GROSS_WGT, HAZMAT_CODE, HEIGHT, IS_ACTIVE, IS_SALE_PROMPTION, ITEM_NO_ID, LAST_CYCLE_COUNT, LENGTH, LOT_TEMPLATE_ID, MAX_QTY, MIN_QTY, NET_PRICE, NET_WGT, OWNER_ID, PACK_ID, PREALLOCATE_RULE_ID, PUTAWAY_LOC, PUTAWAY_RULE_ID, QC_LOC, QC_LOC_OUT, RECEIPT_INSPECTION_LOC, RECEIPT_VALIDATION_ID, RECEIPT_VALIDATION_TEMPLATE, REMARK1, REMARK2, REORDER_POINT, REORDER_QTY, RETURNS_LOC, RF_DEFAULT_PACK, ROTATION_RULE_ID, SALE_PRICE, SHELF_LIFE, SHELF_LIFE_CODE_TYPE, SHELF_LIFE_INDICATOR, SHELF_LIFE_ON_RECEIVING, SKU_CLASS_ID, SKU_COLOR, SKU_GROUP, SKU_GROUP2, SKU_ID, SKU_SIZE, SKU_STYLE, STD_ORDER_COST, TARE_WGT, TARIFF_ID, TRANSPORT_MODE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, WIDTH, ZONE_ID) VALUES (@ABC, @ALLOCATE_RULE_ID, @B_UDF1, @B_UDF10, @B_UDF2, @B_UDF3, @B_UDF4, @B_UDF5, @B_UDF6, @B_UDF7, @B_UDF8, @B_UDF9, @CALCULATE_PUTAWAY_LOCATION, @CARRY_COST, @CARTON_GROUP, @CC_DISCREPAN_CYRULE, @COST_PRICE, @COUNTRY_OF_ORIGIN, @CREATED_BY, LOCALTIMESTAMP, @CUBE, @CUSTOM_SKU_NO, @CYCLE_COUNT_FREQUENCY, @DAYS_TO_EXPIRE, @DEFAULT_IN_UOM, @DEFAULT_OUT_UOM, @DESCR, @DESCR2, @FREIGHT_CLASS, @GROSS_WGT, @HAZMAT_CODE, @HEIGHT, @IS_ACTIVE, @IS_SALE_PROMPTION, @ITEM_NO_ID, @LAST_CYCLE_COUNT, @LENGTH, @LOT_TEMPLATE_ID, @MAX_QTY, @MIN_QTY, @NET_PRICE, @NET_WGT, @OWNER_ID, @PACK_ID, @PREALLOCATE_RULE_ID, @PUTAWAY_LOC, @PUTAWAY_RULE_ID, @QC_LOC, @QC_LOC_OUT, @RECEIPT_INSPECTION_LOC, @RECEIPT_VALIDATION_ID, @RECEIPT_VALIDATION_TEMPLATE, @REMARK1, @REMARK2, @REORDER_POINT, @REORDER_QTY, @RETURNS_LOC, @RF_DEFAULT_PACK, @ROTATION_RULE_ID, @SALE_PRICE, @SHELF_LIFE, @SHELF_LIFE_CODE_TYPE, @SHELF_LIFE_INDICATOR, @SHELF_LIFE_ON_RECEIVING, @SKU_CLASS_ID, @SKU_COLOR, @SKU_GROUP, @SKU_GROUP2, @SKU_ID, @SKU_SIZE, @SKU_STYLE, @STD_ORDER_COST, @TARE_WGT, @TARIFF_ID, @TRANSPORT_MODE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @WIDTH, @ZONE_ID)";
        /// <summary>
        /// OWNER_ID and SKU_ID only select the row, and CREATED_BY and CREATED_DATE are not set, so
        /// the key and creation details stay as inserted.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SKU SET ABC = @ABC, ALLOCATE_RULE_ID = @ALLOCATE_RULE_ID, B_UDF1 = @B_UDF1, B_UDF10 = @B_UDF10, B_UDF2 = @B_UDF2, B_UDF3 = @B_UDF3, B_UDF4 = @B_UDF4, B_UDF5 = @B_UDF5, B_UDF6 = @B_UDF6, B_UDF7 = @B_UDF7, B_UDF8 = @B_UDF8, B_UDF9 = @B_UDF9, CALCULATE_PUTAWAY_LOCATION = @CALCULATE_PUTAWAY_LOCATION, CARRY_COST = @CARRY_COST, CARTON_GROUP = @CARTON_GROUP, CC_DISCREPAN_CYRULE = @CC_DISCREPAN_CYRULE, COST_PRICE = @COST_PRICE, COUNTRY_OF_ORIGIN = @COUNTRY_OF_ORIGIN, CUBE = @CUBE, CUSTOM_SKU_NO = @CUSTOM_SKU_NO, CYCLE_COUNT_FREQUENCY = @CYCLE_COUNT_FREQUENCY, DAYS_TO_EXPIRE = @DAYS_TO_EXPIRE, DEFAULT_IN_UOM = @DEFAULT_IN_UOM, DEFAULT_OUT_UOM = @DEFAULT_OUT_UOM, DESCR = @DESCR, DESCR2 = @DESCR2, FREIGHT_CLASS = @FREIGHT_CLASS, GROSS_WGT = @GROSS_WGT, HAZMAT_CODE = @HAZMAT_CODE, HEIGHT = @HEIGHT, IS_ACTIVE = @IS_ACTIVE, IS_SALE_PROMPTION = @IS_SALE_PROMPTION, ITEM_NO_ID = @ITEM_NO_ID, LAST_CYCLE_COUNT = @LAST_CYCLE_COUNT, LENGTH = @LENGTH, LOT_TEMPLATE_ID = @LOT_TEMPLATE_ID, MAX_QTY = @MAX_QTY, MIN_QTY = @MIN_QTY, NET_PRICE = @NET_PRICE, NET_WGT = @NET_WGT, PACK_ID = @PACK_ID, PREALLOCATE_RULE_ID = @PREALLOCATE_RULE_ID, PUTAWAY_LOC = @PUTAWAY_LOC, PUTAWAY_RULE_ID = @PUTAWAY_RULE_ID, QC_LOC = @QC_LOC, QC_LOC_OUT = @QC_LOC_OUT, RECEIPT_INSPECTION_LOC = @RECEIPT_INSPECTION_LOC, RECEIPT_VALIDATION_ID = @RECEIPT_VALIDATION_ID, RECEIPT_VALIDATION_TEMPLATE = @RECEIPT_VALIDATION_TEMPLATE, REMARK1 = @REMARK1, REMARK2 = @REMARK2, REORDER_POINT = @REORDER_POINT, REORDER_QTY = @REORDER_QTY, RETURNS_LOC = @RETURNS_LOC, RF_DEFAULT_PACK = @RF_DEFAULT_PACK, ROTATION_RULE_ID = @ROTATION_RULE_ID, SALE_PRICE = @SALE_PRICE, SHELF_LIFE = @SHELF_LIFE, SHELF_LIFE_CODE_TYPE = @SHELF_LIFE_CODE_TYPE, SHELF_LIFE_INDICATOR = @SHELF_LIFE_INDICATOR, SHELF_LIFE_ON_RECEIVING = @SHELF_LIFE_ON_RECEIVING, SKU_CLASS_ID = @SKU_CLASS_ID, SKU_COLOR = @SKU_COLOR, SKU_GROUP = @SKU_GROUP, SKU_GROUP2 = @SKU_GROUP2, SKU_SIZE = @SKU_SIZE, SKU_STYLE = @SKU_STYLE, STD_ORDER_COST = @STD_ORDER_COST, TARE_WGT = @TARE_WGT, TARIFF_ID = @TARIFF_ID, TRANSPORT_MODE = @TRANSPORT_MODE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WIDTH = @WIDTH, ZONE_ID = @ZONE_ID WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID";
        private const string SQL_BARCODE = SQL_SELECT + " WHERE @BARCODE IN (SKU.B_UDF1, SKU.B_UDF2, SKU.B_UDF3, SKU.B_UDF4, SKU.B_UDF5, SKU.B_UDF6, SKU.B_UDF7, SKU.B_UDF8, SKU.B_UDF9, SKU.B_UDF10)";
        /// <summary>
        /// The weight arrives as a string and the database casts it to REAL, so text that is not a
        /// number makes the statement fail. The trailing AND needs one more condition appended.
        /// </summary>
        private const string SQL_WEIGHT = "UPDATE {0}SKU SET GROSS_WGT = CAST(@WEIGHT AS REAL), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND ";
        private const string SQL_DELETE = "DELETE FROM {0}SKU WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID";

        public DataSet CheckSkuIDByItemNoID(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID)
        {
            // Returns every SKU with this item number across all owners, as a DataSet.
            return DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE SKU.ITEM_NO_ID = @ITEM_NO_ID ORDER BY SKU.OWNER_ID, SKU.SKU_ID", DAHelper.Param("ITEM_NO_ID", itemNoID));
        }

        public bool CheckSkuIDUnique(string ownerID, string skuID, string whLoginID)
        {
            // True when the owner already has this SKU ID; runs with no DataBase or transaction.
            return CheckSkuIDUnique(null, null, ownerID, skuID, whLoginID);
        }

        public bool CheckSkuIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID));
        }

        public int DeleteSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // ownerIDs and skuIDs are paired by index, so skuIDs needs at least as many items
                // as ownerIDs. Example: 1 prefix and 2 pairs run 2 deletes.
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllSku(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SKU.OWNER_ID, SKU.SKU_ID");
        }

        public SkuInfo GetSkuByBarcode(string barcode, string whLoginID, PubParasInfo pubParasInfo)
        {
            // When one barcode belongs to SKUs of several owners, the first one by OWNER_ID and
            // then SKU_ID is returned.
            return DAHelper.First<SkuInfo>(DAHelper.Query(string.Format(SQL_BARCODE, whLoginID) + " ORDER BY SKU.OWNER_ID, SKU.SKU_ID", DAHelper.Param("BARCODE", barcode)));
        }

        public SkuInfo GetSkuByID(string ownerID, string skuID, string whLoginID)
        {
            // The (DataBase) cast picks this overload, since a bare null fits both the DataBase
            // and the DbConnection versions.
            return GetSkuByID((DataBase)null, null, ownerID, skuID, whLoginID);
        }

        public SkuInfo GetSkuByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            return DAHelper.First<SkuInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        public SkuInfo GetSkuByID(DbConnection conn, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            return GetSkuByID(new DataBase(), tran, ownerID, skuID, whLoginID);
        }

        public DataSet GetSkuByQueryList(List<string> sqlWhere, SkuQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The sqlWhere fragments go through DAHelper.Where, and the query goes through
            // DAHelper.Page, sorted by owner and then SKU.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "SKU.OWNER_ID, SKU.SKU_ID"));
        }

        public List<SkuInfo> GetSkuInfosByOwnerIDAndBarCode(string ownerID, string barCode, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Adds the owner filter after the barcode test, so all of that owner's SKUs that share
            // the barcode are returned, sorted by SKU_ID.
            return DAHelper.ToList<SkuInfo>(DAHelper.Query(string.Format(SQL_BARCODE, whLoginID) + " AND SKU.OWNER_ID = @OWNER_ID ORDER BY SKU.SKU_ID", DAHelper.Param("BARCODE", barCode), DAHelper.Param("OWNER_ID", ownerID)));
        }

        public int InsertSku(DataBase dataBase, DbTransaction tran, SkuInfo skuInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, skuInfo));
            }
            return count;
        }

        public int UpdateIsActive(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, string isActive, List<string> dataBaseID, PubParasInfo pubParasInfo)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ownerIDs.Count; i++)
                {
                    // Pairs are read by index as in DeleteSku. pubParasInfo.UserID is read for
                    // every statement, so a null pubParasInfo throws NullReferenceException.
                    count += DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}SKU SET IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID", whLoginID),
                        DAHelper.Param("IS_ACTIVE", isActive), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID), DAHelper.Param("OWNER_ID", ownerIDs[i]), DAHelper.Param("SKU_ID", skuIDs[i]));
                }
            }
            return count;
        }

        public int UpdateSku(SkuInfo skuInfo, List<string> dataBaseID)
        {
            // A bare null is enough here because UpdateSku has no DbConnection overload to clash
            // with.
            return UpdateSku(null, null, skuInfo, dataBaseID);
        }

        public int UpdateSku(DataBase dataBase, DbTransaction tran, SkuInfo skuInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Every prefix gets the same full overwrite of the row matched by the entity's
                // OWNER_ID and SKU_ID.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, skuInfo));
            }
            return count;
        }

        public int UpdateSkuWeight(string skuID, string ownerID, string weight, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Completes SQL_WEIGHT with the SKU_ID condition, so only one SKU's GROSS_WGT changes.
            return DAHelper.Execute(null, null, string.Format(SQL_WEIGHT + "SKU_ID = @SKU_ID", whLoginID), DAHelper.Param("WEIGHT", weight), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID));
        }

        public int UpdateSkuWeightSameStyle(string ownerID, string weight, string skuStyle, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Completes SQL_WEIGHT with SKU_STYLE, so every SKU of the owner in that style takes
            // the same gross weight. For example, three sizes of one style all receive the given
            // weight.
            return DAHelper.Execute(null, null, string.Format(SQL_WEIGHT + "SKU_STYLE = @SKU_STYLE", whLoginID), DAHelper.Param("WEIGHT", weight), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_STYLE", skuStyle));
        }
    }
}
