/*
 * Reads and writes LOT_ATTRIBUTE rows, with whLoginID placed in front of the table name through
 * each template's {0}. Every method hands fixed SQL text and named parameters to DAHelper, and the
 * overloads without a database and transaction pass null, null to the full versions. Two predicate
 * fragments drive the lot logic. SQL_SAME is an exact match on every attribute, NULLs included,
 * and CheckIsHasSameLot uses it to reuse an existing lot. SQL_FILTER treats empty attributes as
 * wildcards, and pre-allocation uses it over INV_LOT stock that is still free. Inserts take their
 * values from the entity through DAHelper.Bind.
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
    /// 批次属性 (LOT_ATTRIBUTE): the attributes of a lot of an owner's SKU.
    /// </summary>
    public class LotAttributeDA : ILotAttributeDA
    {
        /// <summary>
        /// {0} is replaced by whLoginID, which is written directly before the table name with no
        /// separator added.
        /// </summary>
        private const string SQL_SELECT = "SELECT L.* FROM {0}LOT_ATTRIBUTE L";
        /// <summary>
        /// The column list and the VALUES list are in the same order, name for name, so a new
        /// attribute must be added to both at the same position.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}LOT_ATTRIBUTE (CREATED_BY, EXPIRY_DATE, EXTERNAL_LOT, LOT, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, OWNER_ID, PRODUCE_DATE, RECEIPT_DATE, SKU_ID, STATUS, UPDATED_BY, VENDOR_ID) VALUES (@CREATED_BY, @EXPIRY_DATE, @EXTERNAL_LOT, @LOT, @LOT_ATTR01, @LOT_ATTR02, @LOT_ATTR03, @LOT_ATTR04, @LOT_ATTR05, @LOT_ATTR06, @LOT_ATTR07, @LOT_ATTR08, @LOT_ATTR09, @LOT_ATTR10, @OWNER_ID, @PRODUCE_DATE, @RECEIPT_DATE, @SKU_ID, @STATUS, @UPDATED_BY, @VENDOR_ID)";
        /// <summary>
        /// Has no WHERE, so callers add it. IS NOT DISTINCT FROM counts two NULLs as equal. A
        /// receipt lot with no LOT_ATTR03 therefore matches a stored lot whose LOT_ATTR03 is NULL,
        /// but not one with a value, whereas plain = would never match NULLs. The CASTs give the
        /// date parameters a timestamp type for the comparison.
        /// </summary>
        private const string SQL_SAME = " L.OWNER_ID = @OWNER_ID AND L.SKU_ID = @SKU_ID AND L.LOT_ATTR01 IS NOT DISTINCT FROM @LOT_ATTR01 AND L.LOT_ATTR02 IS NOT DISTINCT FROM @LOT_ATTR02 AND L.LOT_ATTR03 IS NOT DISTINCT FROM @LOT_ATTR03 AND L.LOT_ATTR04 IS NOT DISTINCT FROM @LOT_ATTR04 AND L.LOT_ATTR05 IS NOT DISTINCT FROM @LOT_ATTR05 AND L.LOT_ATTR06 IS NOT DISTINCT FROM @LOT_ATTR06 AND L.LOT_ATTR07 IS NOT DISTINCT FROM @LOT_ATTR07 AND L.LOT_ATTR08 IS NOT DISTINCT FROM @LOT_ATTR08 AND L.LOT_ATTR09 IS NOT DISTINCT FROM @LOT_ATTR09 AND L.LOT_ATTR10 IS NOT DISTINCT FROM @LOT_ATTR10 AND L.EXTERNAL_LOT IS NOT DISTINCT FROM @EXTERNAL_LOT AND L.VENDOR_ID IS NOT DISTINCT FROM @VENDOR_ID AND L.PRODUCE_DATE IS NOT DISTINCT FROM CAST(@PRODUCE_DATE AS TIMESTAMP) AND L.EXPIRY_DATE IS NOT DISTINCT FROM CAST(@EXPIRY_DATE AS TIMESTAMP) AND L.RECEIPT_DATE IS NOT DISTINCT FROM CAST(@RECEIPT_DATE AS TIMESTAMP)";
        private const string SQL_FILTER = " AND (NULLIF(@LOT_ATTR01, '') IS NULL OR L.LOT_ATTR01 = @LOT_ATTR01) AND (NULLIF(@LOT_ATTR02, '') IS NULL OR L.LOT_ATTR02 = @LOT_ATTR02) AND (NULLIF(@LOT_ATTR03, '') IS NULL OR L.LOT_ATTR03 = @LOT_ATTR03) AND (NULLIF(@LOT_ATTR04, '') IS NULL OR L.LOT_ATTR04 = @LOT_ATTR04) AND (NULLIF(@LOT_ATTR05, '') IS NULL OR L.LOT_ATTR05 = @LOT_ATTR05) AND (NULLIF(@LOT_ATTR06, '') IS NULL OR L.LOT_ATTR06 = @LOT_ATTR06) AND (NULLIF(@LOT_ATTR07, '') IS NULL OR L.LOT_ATTR07 = @LOT_ATTR07) AND (NULLIF(@LOT_ATTR08, '') IS NULL OR L.LOT_ATTR08 = @LOT_ATTR08) AND (NULLIF(@LOT_ATTR09, '') IS NULL OR L.LOT_ATTR09 = @LOT_ATTR09) AND (NULLIF(@LOT_ATTR10, '') IS NULL OR L.LOT_ATTR10 = @LOT_ATTR10) AND (NULLIF(@EXTERNAL_LOT, '') IS NULL OR L.EXTERNAL_LOT = @EXTERNAL_LOT) AND (NULLIF(@VENDOR_ID, '') IS NULL OR L.VENDOR_ID = @VENDOR_ID) AND (CAST(@PRODUCE_DATE AS TIMESTAMP) IS NULL OR L.PRODUCE_DATE = @PRODUCE_DATE) AND (CAST(@EXPIRY_DATE AS TIMESTAMP) IS NULL OR L.EXPIRY_DATE = @EXPIRY_DATE) AND (CAST(@RECEIPT_DATE AS TIMESTAMP) IS NULL OR L.RECEIPT_DATE = @RECEIPT_DATE)";

        /// <summary>
        /// The lot of the owner's SKU whose attributes all equal the receipt lot's, or "" when there is none.
        /// </summary>
        public string CheckIsHasSameLot(DataBase dataBase, DbTransaction tran, ReceiptLotInfo receiptLotInfo, string ownerID, string skuID, string whLoginID)
        {
            // When several lots have the same attributes, ORDER BY L.LOT LIMIT 1 makes the lowest
            // LOT the one reused, every time.
            string sql = string.Format("SELECT L.LOT FROM {0}LOT_ATTRIBUTE L WHERE", whLoginID) + SQL_SAME + " ORDER BY L.LOT LIMIT 1";
            // Owner and SKU come from the arguments, and every other parameter in SQL_SAME comes
            // from receiptLotInfo.
            object lot = DAHelper.Scalar(dataBase, tran, sql, DAHelper.Bind(sql, receiptLotInfo, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
            // When no row matches, the scalar is null and "" is returned, so callers test for an
            // empty string to decide whether a new lot is needed.
            return lot == null ? string.Empty : lot.ToString();
        }

        public string CheckIsHasSameLot(ReceiptLotInfo receiptLotInfo, string ownerID, string skuID, string whLoginID)
        {
            return CheckIsHasSameLot(null, null, receiptLotInfo, ownerID, skuID, whLoginID);
        }

        /// <summary>
        /// Whether the lot exists.
        /// </summary>
        public bool CheckLotAttributeIDUnique(DataBase dataBase, DbTransaction tran, string lot, string whLoginID)
        {
            // Returns true when a row with this LOT already exists, which means the ID is taken.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}LOT_ATTRIBUTE WHERE LOT = @LOT", whLoginID), DAHelper.Param("LOT", lot));
        }

        public List<LotAttributeInfo> GetInvLotAttributeByID(string ownerID, string skuID, string whLoginID)
        {
            // Every lot of the owner's SKU, whatever its stock, in LOT order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE L.OWNER_ID = @OWNER_ID AND L.SKU_ID = @SKU_ID ORDER BY L.LOT";
            return DAHelper.ToList<LotAttributeInfo>(DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        public LotAttributeInfo GetLotAttributeByID(string lot, string whLoginID)
        {
            return GetLotAttributeByID(null, null, lot, whLoginID);
        }

        public LotAttributeInfo GetLotAttributeByID(DataBase dataBase, DbTransaction tran, string lot, string whLoginID)
        {
            return DAHelper.First<LotAttributeInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE L.LOT = @LOT", DAHelper.Param("LOT", lot)));
        }

        public DataSet GetLotAttributeByQueryList(List<string> filter, LotAttributeQueryEntity lotAttributeQuery, string whLoginID)
        {
            // DAHelper.Where turns the filter strings into the WHERE clause, and the page is
            // sorted by L.LOT.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(filter), lotAttributeQuery, "L.LOT"));
        }

        /// <summary>
        /// The lots of the owner's SKU with free stock (OK, not yet pre-allocated, allocated, picked or held) whose
        /// attributes match the given ones (empty ones match any), in the order of the rotation rule (" ORDER BY ...").
        /// </summary>
        public List<InvLotInfo> GetLotIDByLotAttribute4PreAllocate(DataBase dataBase, DbTransaction tran, LotAttributeInfo lotAttributeInfo, string rotationRule, string whLoginID)
        {
            // Free quantity is QTY minus pre-allocated, allocated, picked and on-hold. For
            // example, 100 − 20 − 30 − 0 − 10 = 40 keeps the row, while 100 − 0 − 60 − 40 − 0 = 0
            // drops it. A null status counts as OK. The outer SELECT X.* lets the rotation rule
            // order by the attribute columns by bare name.
            string sql = string.Format("SELECT X.* FROM (SELECT IL.*, L.LOT_ATTR01, L.LOT_ATTR02, L.LOT_ATTR03, L.LOT_ATTR04, L.LOT_ATTR05, L.LOT_ATTR06, L.LOT_ATTR07, L.LOT_ATTR08, L.LOT_ATTR09, L.LOT_ATTR10, L.PRODUCE_DATE, L.EXPIRY_DATE, L.RECEIPT_DATE, L.EXTERNAL_LOT, L.VENDOR_ID FROM {0}INV_LOT IL JOIN {0}LOT_ATTRIBUTE L ON L.LOT = IL.LOT"
                + " WHERE IL.OWNER_ID = @OWNER_ID AND IL.SKU_ID = @SKU_ID AND COALESCE(IL.STATUS, 'OK') <> 'HOLD' AND IL.QTY - IL.PREALLOCATED_QTY - IL.ALLOCATED_QTY - IL.PICKED_QTY - IL.ONHOLD_QTY > 0" + SQL_FILTER + ") X ", whLoginID)
                + (string.IsNullOrEmpty(rotationRule) ? " ORDER BY LOT" : rotationRule);
            // OWNER_ID, SKU_ID and every filter value are bound from lotAttributeInfo.
            return DAHelper.ToList<InvLotInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Bind(sql, lotAttributeInfo)));
        }

        public List<InvLotInfo> GetLotIDByLotAttribute4PreAllocate(LotAttributeInfo lotAttributeInfo, string rotationRule, string whLoginID)
        {
            return GetLotIDByLotAttribute4PreAllocate(null, null, lotAttributeInfo, rotationRule, whLoginID);
        }

        public int InsertLotAttribute(DataBase dataBase, DbTransaction tran, LotAttributeInfo lotAttributeInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, lotAttributeInfo));
        }

        public int InsertLotAttribute(LotAttributeInfo lotAttributeInfo, string whLoginID)
        {
            return InsertLotAttribute(null, null, lotAttributeInfo, whLoginID);
        }
    }
}
