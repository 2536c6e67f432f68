/*
 * Reads and writes RECEIPT_DETAIL lines and the records that receiving leaves behind, in the
 * schema whose prefix whLoginID supplies. Line writes bind the entity to statements built from
 * COLS and add lot parameters from LotParams. Line reads pass through ToDetails, so every line
 * carries a filled ReceiptLot. Receipt history is built from INV_TRANS rows of type IN joined to
 * their line, with putaway progress summed from PA tasks by FROM_TRANS_ID. The putaway checks read
 * a suggested location's free capacity, stock and flags, and leave the comparison to the BLL.
 * Pager returns the count, totals and rows as three tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 入库单明细 (RECEIPT_DETAIL), with what receiving leaves behind: the receipt history (INV_TRANS rows of type IN,
    /// aliased IT, joined to their line RD) and the putaway tasks (TASK_DETAIL rows of type PA).
    /// </summary>
    public class ReceiptDetailDA : IReceiptDetailDA
    {
        /// <summary>
        /// Names are separated by a comma and a space, as in the receipt header's list. SQL_INSERT,
        /// SQL_UPDATE and SQL_COPY are all built from this list, so a column added here is
        /// inserted, updated and copied.
        /// </summary>
        private const string COLS = "ADJUSTED_QTY, ALT_SKU_ID, CASE_CNT, CASE_ID, CONDITION_CODE, CREATED_BY, CROSS_DOCK_ID, CUBE, DECLARATION_QTY, DISPOSITION_CODE, DISPOSITION_TYPE, EFFECTIVE_DATE, EXPECTED_QTY, EXPIRY_DATE, EXTENDED_PRICE, EXTERN_LINE_ID, EXTERN_RECEIPT_ID, EXTERNAL_LOT, FROM_LOC, FROM_LPN_ID, GROSS_WGT, HAD_RECEIVED_QTY, HEIGHT, INNER_PACK, IS_GEN_PUT_AWAY, IS_PALLETIZED, LENGTH, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, LPN_ID, MATCH_LOTTABLE, NET_WGT, OTHER_UNIT1, OTHER_UNIT2, OWNER_ID, PACK_ID, PALLET, PALLET_ID, PO_ID, PO_LINE_ID, PRODUCE_DATE, QC_AUTO_ADJUST, QC_INSPECTED_QTY, QC_REJ_REASON, QC_REJECTED_QTY, QC_REQUIRED, QC_STATUS, QC_USER, REASON_CODE, RECEIPT_DATE, RECEIPT_ID, RECEIPT_LINE_ID, RECEIVED_DATE, RECEIVED_QTY, REJECTED_QTY, REMARK, RETURN_CONDITION, RETURN_REASON, RETURN_TYPE, RMA, SKU_DESCR, SKU_ID, STATUS, STATUS_D, TARIFF_ID, TO_LOC, TO_LOT, TO_LPN_ID, TYPE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UNIT_PRICE, UOM_ID, UPDATED_BY, VENDOR_ID, VENDOR_NAME, WH_ID, WIDTH";
        /// <summary>
        /// The alias RD lets SQL_KEY and the callers' fragments name line columns as RD.column.
        /// </summary>
        private const string SQL_SELECT = "SELECT RD.* FROM {0}RECEIPT_DETAIL RD";
        /// <summary>
        /// This key serves single-line reads. SQL_UPDATE reuses it with the RD. prefixes stripped,
        /// because its UPDATE has no alias.
        /// </summary>
        private const string SQL_KEY = " WHERE RD.RECEIPT_ID = @RECEIPT_ID AND RD.RECEIPT_LINE_ID = @RECEIPT_LINE_ID";
        /// <summary>
        /// Each line is joined to its header and its SKU and wrapped as a subquery, so callers can
        /// alias it RD or R and filter on header and SKU columns as if they were line columns. The
        /// left join keeps lines whose SKU has no SKU row.
        /// </summary>
        private const string SQL_JOINED = "(SELECT D.*, H.RECEIPT_TYPE, H.EXTERNAL_RECEIPT_ID, H.EXPECTED_RECEIPT_DATE, H.LOTTABLE_MATCH_REQUIRED, H.IS_ACTIVE, S.SKU_CLASS_ID, S.DESCR"
            + " FROM {0}RECEIPT_DETAIL D JOIN {0}RECEIPT H ON H.RECEIPT_ID = D.RECEIPT_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = D.OWNER_ID AND S.SKU_ID = D.SKU_ID)";
        /// <summary>
        /// This is the shared tail of the putaway task reads. IT supplies the pack of the receipt
        /// transaction, and S supplies a fallback pack and the description. It ends inside the
        /// WHERE, so callers add conditions with AND.
        /// </summary>
        private const string SQL_PA_TASK = " FROM {0}TASK_DETAIL TD LEFT JOIN {0}INV_TRANS IT ON IT.TRANS_ID = TD.FROM_TRANS_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = TD.OWNER_ID AND S.SKU_ID = TD.SKU_ID WHERE TD.TASK_TYPE = 'PA'";
        /// <summary>
        /// Task columns are renamed to the names the putaway rows use: DOC_ID and DOC_LINE_ID
        /// become the receipt and its line, TO_LOC the suggested location and FINAL_TO_LOC the
        /// final one.
        /// </summary>
        private const string SQL_PUTAWAY = "SELECT TD.TASK_DETAIL_ID, TD.DOC_ID AS RECEIPT_ID, TD.DOC_LINE_ID AS RECEIPT_LINE_ID, TD.OWNER_ID, TD.SKU_ID, S.DESCR AS SKU_DESCR, TD.LOT AS LOT_ID,"
            + " TD.TO_LPN_ID AS LPN_ID, TD.QTY, COALESCE(IT.PACK_ID, S.PACK_ID) AS PACK_ID, TD.UOM_ID, TD.FROM_LOC, TD.FROM_LPN_ID, TD.TO_LOC AS SUGGEST_LOC, TD.STATUS, TD.FINAL_TO_LOC AS FINAL_LOC, TD.UPDATED_BY" + SQL_PA_TASK;
        /// <summary>
        /// For each receipt transaction, DONE sums the quantity of Completed PA tasks and OPEN sums
        /// Pending and InProcess tasks; tasks in any other status count in neither. For example,
        /// tasks of 4 Completed, 3 Pending and 2 in another status give DONE 4 and OPEN 3.
        /// </summary>
        private const string SQL_PA_SUM = "SELECT FROM_TRANS_ID, SUM(CASE WHEN STATUS = 'Completed' THEN QTY ELSE 0 END) AS DONE, SUM(CASE WHEN STATUS IN ('Pending', 'InProcess') THEN QTY ELSE 0 END) AS OPEN"
            + " FROM {0}TASK_DETAIL WHERE TASK_TYPE = 'PA' GROUP BY FROM_TRANS_ID";
        /// <summary>
        /// {1} names the line table, so the join keeps only transactions whose line still exists
        /// there. REMAIN_QTY is QTY - DONE, and STATUS turns Completed once that is 0 or below. For
        /// example, 10 received with 6 put away gives 4 Pending, and 10 put away gives Completed.
        /// IS_GEN_PUT_AWAY is Y when a PA task in any status points at the transaction. The
        /// statement ends inside the WHERE, so extra fragments join with AND.
        /// </summary>
        internal const string SQL_HISTORY = "SELECT IT.TRANS_ID, IT.RECEIPT_ID, IT.RECEIPT_LINE_ID, IT.SKU_ID, IT.OWNER_ID, IT.PACK_ID, IT.UOM_ID, IT.UOM_ID AS UOM, IT.TO_LPN_ID AS LPN, IT.LOT AS LOT_ID,"
            + " IT.TO_LOC AS LOC, IT.QTY AS RECEIVED_QTY, IT.HOLD_CODE AS CONDITITON_CODE, COALESCE(PA.DONE, 0) AS COMPLETED_QTY, COALESCE(PA.OPEN, 0) AS ALLOCATED_QTY, IT.QTY - COALESCE(PA.DONE, 0) AS REMAIN_QTY,"
            + " CASE WHEN IT.QTY - COALESCE(PA.DONE, 0) <= 0 THEN 'Completed' ELSE 'Pending' END AS STATUS, CASE WHEN PA.FROM_TRANS_ID IS NULL THEN 'N' ELSE 'Y' END AS IS_GEN_PUT_AWAY"
            + " FROM {0}INV_TRANS IT JOIN {0}{1} RD ON RD.RECEIPT_ID = IT.RECEIPT_ID AND RD.RECEIPT_LINE_ID = IT.RECEIPT_LINE_ID LEFT JOIN (" + SQL_PA_SUM + ") PA ON PA.FROM_TRANS_ID = IT.TRANS_ID"
            + " WHERE IT.TRANS_TYPE = 'IN' AND IT.STATUS = 'OK' AND IT.RECEIPT_ID = @RECEIPT_ID";
        /// <summary>
        /// These are the fourteen lot columns that LotParams supplies, in the same order.
        /// </summary>
        internal const string LOT_COLS = "LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, EXTERNAL_LOT, PRODUCE_DATE, EXPIRY_DATE, RECEIPT_DATE";
        private static readonly string SQL_INSERT = "INSERT INTO {0}RECEIPT_DETAIL (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        /// <summary>
        /// CREATED_BY is dropped so that updates keep the creator. RECEIPT_ID and RECEIPT_LINE_ID
        /// remain in the SET list, bound to the same values the WHERE matches.
        /// </summary>
        private static readonly string SQL_UPDATE = "UPDATE {0}RECEIPT_DETAIL SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY.Replace("RD.", "");
        /// <summary>
        /// Built once from the same COLS, so a copy carries exactly the columns that an insert
        /// writes.
        /// </summary>
        private static readonly string SQL_COPY = CopySql("RECEIPT_DETAIL", COLS);

        #region shared with ReceiptDetailLpnDA

        private static object Value(DateTime date)
        {
            // DateTime.MinValue, the unset value of a non-nullable DateTime, is written as null
            // rather than as year 1.
            return date == DateTime.MinValue ? null : (object)date;
        }

        /// <summary>
        /// The lot columns of a line, from its ReceiptLot (the BLL keeps the lot there) or else from its own properties;
        /// the lot's vendor, when it has one, is the line's VENDOR_ID.
        /// </summary>
        internal static DbParameter[] LotParams(ReceiptLotInfo lot, ReceiptDetailInfo line)
        {
            // With no ReceiptLot, a lot is built from the line's own properties, so both paths
            // give the same fourteen parameters. VendorID is not copied here, so the VENDOR_ID
            // parameter is added only when a ReceiptLot carries a vendor.
            if (lot == null)
            {
                lot = new ReceiptLotInfo { LotAttr01 = line.LotAttr01, LotAttr02 = line.LotAttr02, LotAttr03 = line.LotAttr03, LotAttr04 = line.LotAttr04, LotAttr05 = line.LotAttr05,
                    LotAttr06 = line.LotAttr06, LotAttr07 = line.LotAttr07, LotAttr08 = line.LotAttr08, LotAttr09 = line.LotAttr09, LotAttr10 = line.LotAttr10,
                    ExternalLot = line.ExternalLot, ProduceDate = line.ProduceDate, ExpiryDate = line.ExpiryDate, ReceiptDate = line.ReceiptDate };
            }
            // The three dates go through Value, so an unset date reaches the database as null.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("LOT_ATTR01", lot.LotAttr01), DAHelper.Param("LOT_ATTR02", lot.LotAttr02), DAHelper.Param("LOT_ATTR03", lot.LotAttr03),
                DAHelper.Param("LOT_ATTR04", lot.LotAttr04), DAHelper.Param("LOT_ATTR05", lot.LotAttr05), DAHelper.Param("LOT_ATTR06", lot.LotAttr06), DAHelper.Param("LOT_ATTR07", lot.LotAttr07),
                DAHelper.Param("LOT_ATTR08", lot.LotAttr08), DAHelper.Param("LOT_ATTR09", lot.LotAttr09), DAHelper.Param("LOT_ATTR10", lot.LotAttr10), DAHelper.Param("EXTERNAL_LOT", lot.ExternalLot),
                DAHelper.Param("PRODUCE_DATE", Value(lot.ProduceDate)), DAHelper.Param("EXPIRY_DATE", Value(lot.ExpiryDate)), DAHelper.Param("RECEIPT_DATE", Value(lot.ReceiptDate)) };
            // An empty or null lot vendor adds no VENDOR_ID parameter, and the line's VENDOR_ID is
            // then left to the entity binding alone.
            if (!string.IsNullOrEmpty(lot.VendorID))
            {
                ps.Add(DAHelper.Param("VENDOR_ID", lot.VendorID));
            }
            return ps.ToArray();
        }

        /// <summary>
        /// The lines of the rows, each with its ReceiptLot filled from the lot columns (strings never null).
        /// </summary>
        internal static List<ReceiptDetailInfo> ToDetails(DataSet ds)
        {
            // The result is an empty list when the query returns no rows, and the loop then does
            // nothing.
            List<ReceiptDetailInfo> list = DAHelper.ToList<ReceiptDetailInfo>(ds);
            foreach (ReceiptDetailInfo d in list)
            {
                // ReceiptLot is a new object for each line, so changing it leaves the line's own
                // lot properties alone. Null strings become "" only in ReceiptLot; the line's own
                // properties keep their nulls.
                d.ReceiptLot = new ReceiptLotInfo { LotAttr01 = d.LotAttr01 ?? "", LotAttr02 = d.LotAttr02 ?? "", LotAttr03 = d.LotAttr03 ?? "", LotAttr04 = d.LotAttr04 ?? "", LotAttr05 = d.LotAttr05 ?? "",
                    LotAttr06 = d.LotAttr06 ?? "", LotAttr07 = d.LotAttr07 ?? "", LotAttr08 = d.LotAttr08 ?? "", LotAttr09 = d.LotAttr09 ?? "", LotAttr10 = d.LotAttr10 ?? "",
                    ExternalLot = d.ExternalLot ?? "", ProduceDate = d.ProduceDate, ExpiryDate = d.ExpiryDate, ReceiptDate = d.ReceiptDate, VendorID = d.VendorID };
            }
            return list;
        }

        /// <summary>
        /// Copies the lines of @OLD_RECEIPT_ID into @RECEIPT_ID as new, unreceived lines of @USER_ID.
        /// </summary>
        internal static string CopySql(string table, string cols)
        {
            // Each column name in the SELECT list stays as is, copying the old value, with these
            // exceptions: RECEIPT_ID becomes @RECEIPT_ID, CREATED_BY and UPDATED_BY become
            // @USER_ID, RECEIVED_QTY becomes 0 and STATUS becomes 'New'. For example, "RECEIPT_ID,
            // RECEIVED_QTY, SKU_ID" gives "@RECEIPT_ID, 0, SKU_ID". RECEIPT_LINE_ID and the other
            // quantities, such as HAD_RECEIVED_QTY and REJECTED_QTY, are copied unchanged.
            string values = Regex.Replace(cols, @"\w+", m => m.Value == "RECEIPT_ID" ? "@RECEIPT_ID" : m.Value == "CREATED_BY" || m.Value == "UPDATED_BY" ? "@USER_ID"
                : m.Value == "RECEIVED_QTY" ? "0" : m.Value == "STATUS" ? "'New'" : m.Value);
            // {0} is left for the caller's string.Format, so the result is a template like the
            // other SQL constants.
            return "INSERT INTO {0}" + table + " (" + cols + ") SELECT " + values + " FROM {0}" + table + " WHERE RECEIPT_ID = @OLD_RECEIPT_ID";
        }

        internal static DbParameter[] Key(string receiptID, string receiptLineID)
        {
            // int.Parse throws before any SQL runs when receiptLineID is null or not an integer,
            // such as "" or "1a", and RECEIPT_LINE_ID is bound as an int.
            return new DbParameter[] { DAHelper.Param("RECEIPT_ID", receiptID), DAHelper.Param("RECEIPT_LINE_ID", int.Parse(receiptLineID)) };
        }

        /// <summary>
        /// A page as the BLL reads it: table 0 the row count, table 1 one row for the page's totals, table 2 the rows.
        /// </summary>
        internal static DataSet Pager(string sql, BaseQuery query, string defaultSort, params DbParameter[] ps)
        {
            // The count wraps the caller's statement unpaged, so ROW_COUNT covers every match, not
            // only the current page.
            DataSet ds = DAHelper.Query("SELECT COUNT(*) AS ROW_COUNT FROM (" + sql + ") T", ps);
            // The count table is copied because one DataTable cannot be added to a DataSet twice.
            // The copy, renamed Table1, is the totals table, and its one row carries ROW_COUNT.
            DataTable total = ds.Tables[0].Copy();
            total.TableName = "Table1";
            ds.Tables.Add(total);
            // The parameters are cloned because an ADO.NET parameter can belong to only one
            // command's collection at a time, and every parameter passed must therefore implement
            // ICloneable. The page table is copied because a DataTable that already belongs to
            // another DataSet cannot be added here.
            DataTable rows = DAHelper.Query(DAHelper.Page(sql, query, defaultSort), Array.ConvertAll(ps, p => (DbParameter)((ICloneable)p).Clone())).Tables[0].Copy();
            rows.TableName = "Table2";
            ds.Tables.Add(rows);
            return ds;
        }

        internal static DbParameter[] ReceiptParam(string receiptID)
        {
            // Returned as an array so it can be passed as the params argument of a query.
            return new DbParameter[] { DAHelper.Param("RECEIPT_ID", receiptID) };
        }

        #endregion

        #region putaway location checks

        /// <summary>
        /// What a dimension restriction of a putaway rule measures on the location: 20 and 40 its free cube,
        /// 30 its free weight, 50 the free cube in units of nothing (the BLL divides by the SKU's cube).
        /// </summary>
        public object CheckDimRestrictionByPAStratety(DataBase dataBase, DbTransaction tran, string suggestLoc, string dimRestriction, string whLoginID)
        {
            // Restriction 30 compares weight, GROSS_WGT against WEIGHT_CAPACITY; every other code,
            // including unknown ones, compares cube.
            string used = dimRestriction == "30" ? "S.GROSS_WGT" : "S.CUBE";
            string capacity = dimRestriction == "30" ? "L.WEIGHT_CAPACITY" : "L.CUBIC_CAPACITY";
            // The free amount is the capacity minus the sum of QTY times the SKU's cube or weight
            // over all stock on the location. For example, capacity 100 with 20 units of cube 3
            // gives 40. A SKU with no value counts as 0. NULLIF turns a capacity of 0 into null,
            // so the result is then null rather than negative. A location missing from LOCATION
            // gives no row.
            string sql = string.Format("SELECT NULLIF({1}, 0) - COALESCE((SELECT SUM(ILLL.QTY * COALESCE({2}, 0)) FROM {0}INV_LOT_LOC_LPN ILLL LEFT JOIN {0}SKU S ON S.OWNER_ID = ILLL.OWNER_ID AND S.SKU_ID = ILLL.SKU_ID"
                + " WHERE ILLL.LOC = L.LOC), 0) FROM {0}LOCATION L WHERE L.LOC = @LOC", whLoginID, capacity, used);
            return DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("LOC", suggestLoc));
        }

        /// <summary>
        /// The location when it passes the filter statement (a where-fragment on LOCATION L), else null.
        /// </summary>
        public object CheckLocByLocFilter(DataBase dataBase, DbTransaction tran, string suggestLoc, string receiptID, string receiptLineID, string filterStatement, string whLoginID)
        {
            // An empty or null filter becomes 1 = 1, so any existing location passes. The
            // parentheses keep an OR inside the filter from escaping the LOC match. receiptID and
            // receiptLineID are not used.
            string sql = string.Format("SELECT L.LOC FROM {0}LOCATION L WHERE L.LOC = @LOC AND ({1})", whLoginID, string.IsNullOrEmpty(filterStatement) ? "1 = 1" : filterStatement);
            return DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("LOC", suggestLoc));
        }

        /// <summary>
        /// What a location state restriction reads: 20 and 30 the quantity on the location, 40 its multi-SKU flag, 50 its multi-lot flag.
        /// </summary>
        public object CheckLocStatusLimitByPAStrategy(DataBase dataBase, DbTransaction tran, string suggestLoc, string locStatusLimit, string whLoginID)
        {
            // Any code other than 40 and 50 reads the summed quantity on the location, which is 0
            // when the location holds nothing.
            string sql = locStatusLimit == "40" ? "SELECT IS_MULTI_SKU FROM {0}LOCATION WHERE LOC = @LOC"
                : locStatusLimit == "50" ? "SELECT IS_MULTI_LOT FROM {0}LOCATION WHERE LOC = @LOC"
                : "SELECT COALESCE(SUM(QTY), 0) FROM {0}INV_LOT_LOC_LPN WHERE LOC = @LOC";
            return DAHelper.Scalar(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Param("LOC", suggestLoc));
        }

        public DataSet GetLotOnLoc(DataBase dataBase, DbTransaction tran, string suggestLoc, string whLoginID)
        {
            // Grouped so that a lot spread over several LPNs on the location comes back as one row
            // with its total.
            string sql = string.Format("SELECT LOT, OWNER_ID, SKU_ID, SUM(QTY) AS QTY FROM {0}INV_LOT_LOC_LPN WHERE LOC = @LOC GROUP BY LOT, OWNER_ID, SKU_ID ORDER BY LOT", whLoginID);
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("LOC", suggestLoc));
        }

        public DataSet GetSkuOnLoc(DataBase dataBase, DbTransaction tran, string suggestLoc, string whLoginID)
        {
            // Grouped so that a SKU spread over several lots or LPNs comes back as one row with
            // its total.
            string sql = string.Format("SELECT OWNER_ID, SKU_ID, SUM(QTY) AS QTY FROM {0}INV_LOT_LOC_LPN WHERE LOC = @LOC GROUP BY OWNER_ID, SKU_ID ORDER BY OWNER_ID, SKU_ID", whLoginID);
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("LOC", suggestLoc));
        }

        /// <summary>
        /// Candidate locations (first column) of a putaway strategy: 10 where the SKU is stored, 20 the SKU's
        /// SKU-location rows, 30 and 60 the empty locations of the zone, 70 the SKU's putaway location, 80 the
        /// empty locations of the zone of the SKU's putaway location.
        /// </summary>
        public DataSet GetPutAwayLocByPaStrategy(DataBase dataBase, DbTransaction tran, string strategyType, string zone, string ownerID, string skuID, string whLoginID)
        {
            // This is the template for the empty-location strategies. A location counts as empty
            // when none of its stock rows has a positive QTY, and a null IS_ACTIVE counts as
            // active. {1} is replaced before string.Format fills {0}, which is why the zone
            // subquery that is inserted can still use {0}.
            const string empty = "SELECT L.LOC FROM {0}LOCATION L WHERE {1} AND COALESCE(L.IS_ACTIVE, 'Y') = 'Y' AND NOT EXISTS (SELECT 1 FROM {0}INV_LOT_LOC_LPN ILLL WHERE ILLL.LOC = L.LOC AND ILLL.QTY > 0) ORDER BY L.LOC";
            string sql;
            switch (strategyType)
            {
                case "10":
                    // Lists each location with positive stock of the SKU once, however many lots
                    // or LPNs it holds there.
                    sql = "SELECT LOC FROM {0}INV_LOT_LOC_LPN WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND QTY > 0 GROUP BY LOC ORDER BY LOC";
                    break;
                case "20":
                    sql = "SELECT LOC FROM {0}INV_SKU_LOC WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID ORDER BY LOC";
                    break;
                case "70":
                    // Gives no row when the SKU has no putaway location, so the BLL gets an empty
                    // table.
                    sql = "SELECT PUTAWAY_LOC FROM {0}SKU WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND COALESCE(PUTAWAY_LOC, '') <> ''";
                    break;
                case "80":
                    // The zone comes from the location named by the SKU's PUTAWAY_LOC. Without one
                    // the subquery is null and no location matches.
                    sql = empty.Replace("{1}", "L.ZONE_ID = (SELECT P.ZONE_ID FROM {0}SKU S JOIN {0}LOCATION P ON P.LOC = S.PUTAWAY_LOC WHERE S.OWNER_ID = @OWNER_ID AND S.SKU_ID = @SKU_ID)");
                    break;
                default:
                    // Codes 30 and 60 and any unlisted code all land here: the empty active
                    // locations of the given zone.
                    sql = empty.Replace("{1}", "L.ZONE_ID = @ZONE_ID");
                    break;
            }
            // All three parameters are sent every time, including when the chosen statement does
            // not name them.
            return DAHelper.Query(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("ZONE_ID", zone));
        }

        #endregion

        #region lines

        public bool CheckReceiptDetailIDUnique(string receiptID, string receiptLineID, string whLoginID)
        {
            // Delegates with null database and transaction.
            return CheckReceiptDetailIDUnique(null, null, receiptID, receiptLineID, whLoginID);
        }

        public bool CheckReceiptDetailIDUnique(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID)
        {
            // Returns true when the line already exists, so true means the line ID is taken. Key
            // parses the line number and throws on a non-integer.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(receiptID, receiptLineID));
        }

        public bool CheckReceiptDetailSkuExist(string docID, string skuID, string whLoginID)
        {
            // Returns true when any line of the receipt carries the SKU, whatever its owner or
            // status.
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT, whLoginID) + " WHERE RD.RECEIPT_ID = @RECEIPT_ID AND RD.SKU_ID = @SKU_ID", DAHelper.Param("RECEIPT_ID", docID), DAHelper.Param("SKU_ID", skuID));
        }

        public int DeleteReceiptDetail(DataBase dataBase, DbTransaction tran, List<string> receiptID, List<string> receiptLineID, string whLoginID)
        {
            int count = 0;
            // The two lists are paired by index, so receiptLineID needs at least as many entries
            // as receiptID. Each pair runs its own DELETE and the counts are summed. For example,
            // three pairs of which one line is already gone give 2.
            for (int i = 0; i < receiptID.Count; i++)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RECEIPT_DETAIL WHERE RECEIPT_ID = @RECEIPT_ID AND RECEIPT_LINE_ID = @RECEIPT_LINE_ID", whLoginID), Key(receiptID[i], receiptLineID[i]));
            }
            return count;
        }

        public int DeleteReceiptDetail(List<string> liststring, List<string> receiptLineID, string whLoginID)
        {
            // Delegates with null database and transaction.
            return DeleteReceiptDetail(null, null, liststring, receiptLineID, whLoginID);
        }

        /// <summary>
        /// Deletes every line of the receipts.
        /// </summary>
        public int DeleteReceiptDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList fills ps with the parameters that its IN list names.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RECEIPT_DETAIL WHERE RECEIPT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllReceiptDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Ordered by receipt and then by line, and not paged.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RD.RECEIPT_ID, RD.RECEIPT_LINE_ID");
        }

        /// <summary>
        /// One row of flags ('Y' mandatory) from the SKU's lot template: external lot, produce date, expiry date, lot attributes 01 to 10.
        /// </summary>
        public DataSet GetMandatoryLotAttributeInfo(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID)
        {
            // The inner join to LOT_TEMPLATE gives an empty table when the SKU is unknown or has
            // no template.
            string sql = string.Format("SELECT LT.EXTERNAL_LOT_MANDATORY, LT.PRODUCE_DATE_MANDATORY, LT.EXPIRY_DATE_MANDATORY, LT.LOT_ATTR01_MANDATORY, LT.LOT_ATTR02_MANDATORY, LT.LOT_ATTR03_MANDATORY,"
                + " LT.LOT_ATTR04_MANDATORY, LT.LOT_ATTR05_MANDATORY, LT.LOT_ATTR06_MANDATORY, LT.LOT_ATTR07_MANDATORY, LT.LOT_ATTR08_MANDATORY, LT.LOT_ATTR09_MANDATORY, LT.LOT_ATTR10_MANDATORY"
                + " FROM {0}SKU S JOIN {0}LOT_TEMPLATE LT ON LT.LOT_TEMPLATE_ID = S.LOT_TEMPLATE_ID WHERE S.OWNER_ID = @OWNER_ID AND S.SKU_ID = @SKU_ID", whLoginID);
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID));
        }

        public DataSet GetMandatoryLotAttributeInfo(string ownerID, string skuID, string whLoginID)
        {
            // Delegates with null database and transaction.
            return GetMandatoryLotAttributeInfo(null, null, ownerID, skuID, whLoginID);
        }

        public ReceiptDetailInfo GetNextUncompletedReceiptDetailInfo(string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Picks the lowest-numbered line still New or InReceiving; the result is null once
            // none is left. pubParasInfo is not used.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RD.RECEIPT_ID = @RECEIPT_ID AND RD.STATUS IN ('New', 'InReceiving') ORDER BY RD.RECEIPT_LINE_ID LIMIT 1";
            List<ReceiptDetailInfo> list = ToDetails(DAHelper.Query(sql, ReceiptParam(receiptID)));
            return list.Count > 0 ? list[0] : null;
        }

        public List<BillingOrderDetailInfo> GetReceiptBillingOrderDetailListInfo(string docID, string billingObject, string whLoginID)
        {
            // Vendor and Carrier bill the receipt's vendor or carrier. Any other value bills the
            // owner, whose ID also serves as the name.
            string obj = billingObject == "Vendor" ? "R.VENDOR_ID" : billingObject == "Carrier" ? "R.CARRIER_ID" : "R.OWNER_ID";
            string name = billingObject == "Vendor" ? "R.VENDOR_NAME" : billingObject == "Carrier" ? "R.CARRIER_NAME" : "R.OWNER_ID";
            // Lines are summed per SKU. A receipt whose billing object ID is null or empty gives
            // no rows. CASE is quoted because it is an SQL keyword.
            string sql = string.Format("SELECT RD.RECEIPT_ID AS DOC_ID, R.EXTERNAL_RECEIPT_ID AS EXTERNAL_DOC_ID, RD.OWNER_ID, RD.SKU_ID, {1} AS BILLING_OBJECT_ID, {2} AS BILLING_OBJECT_NAME, 'InBound' AS BILLING_TYPE,"
                + " SUM(RD.RECEIVED_QTY) AS QTY, SUM(RD.CASE_CNT) AS \"CASE\", SUM(RD.PALLET) AS PALLET FROM {0}RECEIPT_DETAIL RD JOIN {0}RECEIPT R ON R.RECEIPT_ID = RD.RECEIPT_ID"
                + " WHERE RD.RECEIPT_ID = @RECEIPT_ID AND COALESCE({1}, '') <> '' GROUP BY RD.RECEIPT_ID, R.EXTERNAL_RECEIPT_ID, RD.OWNER_ID, RD.SKU_ID, {1}, {2} ORDER BY RD.SKU_ID", whLoginID, obj, name);
            return DAHelper.ToList<BillingOrderDetailInfo>(DAHelper.Query(sql, DAHelper.Param("RECEIPT_ID", docID)));
        }

        public ReceiptDetailInfo GetReceiptDetailByID(string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates with null database and transaction.
            return GetReceiptDetailByID(null, null, receiptID, receiptLineID, whLoginID, pubParasInfo);
        }

        public ReceiptDetailInfo GetReceiptDetailByID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            List<ReceiptDetailInfo> list = ToDetails(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(receiptID, receiptLineID)));
            // Returns null when the key matches no line.
            return list.Count > 0 ? list[0] : null;
        }

        public DataSet GetReceiptDetailByPagerQueryList(List<string> queryString, ReceiptDetailQueryEntity receiptDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The receipt filter is always added, so the pages stay within the query entity's
            // ReceiptID. The caller's list is copied, not changed.
            List<string> where = new List<string>(queryString) { "RD.RECEIPT_ID = @RECEIPT_ID" };
            return Pager(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where), receiptDetailQueryEntity, "RD.RECEIPT_LINE_ID", ReceiptParam(receiptDetailQueryEntity.ReceiptID));
        }

        public DataSet GetReceiptDetailByQueryList(List<string> whereList, ReceiptDetailQueryEntity info, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The joined subquery is aliased RD, so fragments can use RD. for header and SKU
            // columns too.
            string sql = string.Format("SELECT RD.* FROM " + SQL_JOINED + " RD", whLoginID) + DAHelper.Where(whereList);
            return DAHelper.Query(DAHelper.Page(sql, info, "RD.RECEIPT_ID, RD.RECEIPT_LINE_ID"));
        }

        /// <summary>
        /// The owner of the SKU's latest receipt line under another owner, or "".
        /// </summary>
        public string GetReceiptDetailInfoBySkuIDDescCreatedDate(string ownerID, string skuID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format("SELECT OWNER_ID FROM {0}RECEIPT_DETAIL WHERE SKU_ID = @SKU_ID AND OWNER_ID <> @OWNER_ID ORDER BY CREATED_DATE DESC LIMIT 1", whLoginID);
            // A null from Scalar becomes "" through ??, and a DBNull also turns into "" through
            // ToString.
            return (DAHelper.Scalar(null, null, sql, DAHelper.Param("SKU_ID", skuID), DAHelper.Param("OWNER_ID", ownerID)) ?? string.Empty).ToString();
        }

        public List<ReceiptDetailInfo> GetReceiptDetailListByID(string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates with null database and transaction.
            return GetReceiptDetailListByID(null, null, receiptID, whLoginID, pubParasInfo);
        }

        public List<ReceiptDetailInfo> GetReceiptDetailListByID(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Every line of the receipt in line order, with ReceiptLot filled.
            return ToDetails(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE RD.RECEIPT_ID = @RECEIPT_ID ORDER BY RD.RECEIPT_LINE_ID", ReceiptParam(receiptID)));
        }

        public List<ReceiptDetailInfo> GetReceiptDetailListByPoID(DataBase dataBase, DbTransaction tran, string poID, string poLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RD.PO_ID = @PO_ID AND RD.PO_LINE_ID = @PO_LINE_ID ORDER BY RD.RECEIPT_ID, RD.RECEIPT_LINE_ID";
            // poLineID is parsed to int and throws when it is not an integer.
            return ToDetails(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("PO_ID", poID), DAHelper.Param("PO_LINE_ID", int.Parse(poLineID))));
        }

        /// <summary>
        /// The receipt's lines (all receipts' when receiptID is empty) that match the where-fragment on RD.
        /// </summary>
        public List<ReceiptDetailInfo> GetReceiptDetailListByWhere(string receiptID, string where, string whLoginID, PubParasInfo pubParasInfo)
        {
            // A null receiptID is sent as "", so the @RECEIPT_ID = '' test matches every receipt
            // instead of comparing with null. An empty where adds nothing.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE (@RECEIPT_ID = '' OR RD.RECEIPT_ID = @RECEIPT_ID)" + (string.IsNullOrEmpty(where) ? "" : " AND " + where) + " ORDER BY RD.RECEIPT_ID, RD.RECEIPT_LINE_ID";
            return ToDetails(DAHelper.Query(sql, ReceiptParam(receiptID ?? "")));
        }

        public DataSet GetReceiptDetailTotalExpectedAndReceivedQty(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID)
        {
            // COALESCE makes a receipt without lines give 0 and 0 instead of nulls.
            string sql = string.Format("SELECT COALESCE(SUM(EXPECTED_QTY), 0) AS TOTAL_EXPECTED_QTY, COALESCE(SUM(RECEIVED_QTY), 0) AS TOTAL_RECEIVED_QTY FROM {0}RECEIPT_DETAIL WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID);
            return DAHelper.Query(dataBase, tran, sql, ReceiptParam(receiptID));
        }

        public DataSet GetReceiptInquiryInfoByQueryEntity(List<string> whereList, ReceiptDetailQueryEntity info, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The same joined subquery, aliased R here, so fragments for this inquiry use R. for
            // line, header and SKU columns.
            string sql = string.Format("SELECT R.* FROM " + SQL_JOINED + " R", whLoginID) + DAHelper.Where(whereList);
            return DAHelper.Query(DAHelper.Page(sql, info, "R.RECEIPT_ID, R.RECEIPT_LINE_ID"));
        }

        /// <summary>
        /// Table 0: RECEIVED_LPN, the LPNs of the receipt's lines that have received stock; table 1: ORIGINAL_LPN, all of them.
        /// </summary>
        public DataSet GetReceivedLpnCount(string receiptID, string whLoginID)
        {
            // LPNs from both line tables count together. An LPN on several lines, or in both
            // tables, counts once, and a null LPN_ID is not counted.
            string lines = string.Format("(SELECT LPN_ID, RECEIVED_QTY FROM {0}RECEIPT_DETAIL WHERE RECEIPT_ID = @RECEIPT_ID UNION ALL SELECT LPN_ID, RECEIVED_QTY FROM {0}RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = @RECEIPT_ID) D", whLoginID);
            DataSet ds = DAHelper.Query("SELECT COUNT(DISTINCT LPN_ID) AS RECEIVED_LPN FROM " + lines + " WHERE RECEIVED_QTY > 0", ReceiptParam(receiptID));
            // The parameter array is built again for the second query, so neither command shares a
            // parameter with the other.
            DataTable original = DAHelper.Query("SELECT COUNT(DISTINCT LPN_ID) AS ORIGINAL_LPN FROM " + lines, ReceiptParam(receiptID)).Tables[0].Copy();
            original.TableName = "Table1";
            ds.Tables.Add(original);
            return ds;
        }

        public decimal GetReceivedQtyByReceiptDetailID(string receiptID, string receiptLineID, string whLoginID)
        {
            string sql = string.Format("SELECT COALESCE(SUM(QTY), 0) FROM {0}INV_TRANS WHERE RECEIPT_ID = @RECEIPT_ID AND RECEIPT_LINE_ID = @RECEIPT_LINE_ID AND TRANS_TYPE = 'IN' AND STATUS = 'OK'", whLoginID);
            // Sums the line's OK receipt transactions in INV_TRANS, not its RECEIVED_QTY column; a
            // line with none gives 0.
            return Convert.ToDecimal(DAHelper.Scalar(null, null, sql, Key(receiptID, receiptLineID)));
        }

        public int InsertReceiptDetail(ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Delegates with null database and transaction.
            return InsertReceiptDetail(null, null, receiptDetailInfo, whLoginID);
        }

        public int InsertReceiptDetail(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // The lot parameters come from ReceiptLot, or from the line itself when ReceiptLot is
            // null.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, receiptDetailInfo, LotParams(receiptDetailInfo.ReceiptLot, receiptDetailInfo)));
        }

        /// <summary>
        /// Copies the lines of oldReceiptID into receiptID.
        /// </summary>
        public void IsCopyReceiptDetail(DataBase dataBase, DbTransaction tran, string receiptID, string oldReceiptID, string userID, string whLoginID)
        {
            // Runs the SQL_COPY template once for the whole receipt. When oldReceiptID has no
            // lines, nothing is inserted.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_COPY, whLoginID), DAHelper.Param("RECEIPT_ID", receiptID), DAHelper.Param("OLD_RECEIPT_ID", oldReceiptID), DAHelper.Param("USER_ID", userID));
        }

        public void ReceiptDetailPriceChanges(DataBase dataBase, DbTransaction tran, string receiptID, string lineID, double price, double totalPrice, string whLoginID, string userID)
        {
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL SET UNIT_PRICE = @UNIT_PRICE, EXTENDED_PRICE = @EXTENDED_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID AND RECEIPT_LINE_ID = @RECEIPT_LINE_ID", whLoginID);
            // The key parameters come first, and Key throws on a non-integer lineID before
            // anything runs.
            List<DbParameter> ps = new List<DbParameter>(Key(receiptID, lineID)) { DAHelper.Param("UNIT_PRICE", price), DAHelper.Param("EXTENDED_PRICE", totalPrice), DAHelper.Param("UPDATED_BY", userID) };
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        /// <summary>
        /// Adds qty to DECLARATION_QTY, or takes it off when operation is "DELETE" (a deleted declaration).
        /// </summary>
        public void UpdateReceiptDeclarationQtyByReceiptIDLineID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, decimal qty, string operation, string userID, string whLoginID)
        {
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL SET DECLARATION_QTY = COALESCE(DECLARATION_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID AND RECEIPT_LINE_ID = @RECEIPT_LINE_ID", whLoginID);
            // "DELETE" negates qty, so adding 5 and later deleting 5 restores DECLARATION_QTY. A
            // stored null counts as 0, and any other operation value adds.
            List<DbParameter> ps = new List<DbParameter>(Key(receiptID, receiptLineID)) { DAHelper.Param("QTY", operation == "DELETE" ? -qty : qty), DAHelper.Param("UPDATED_BY", userID) };
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public int UpdateReceiptDetail(ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Delegates with null database and transaction.
            return UpdateReceiptDetail(null, null, receiptDetailInfo, whLoginID);
        }

        public int UpdateReceiptDetail(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Binds the same entity and lot parameters as the insert, and returns the count that
            // Execute reports.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, receiptDetailInfo, LotParams(receiptDetailInfo.ReceiptLot, receiptDetailInfo)));
        }

        public void UpdateReceiptDetailStatus(DataBase dataBase, DbTransaction tran, string receiptID, string status, string userID, string whLoginID)
        {
            // Sets the status of every line of the receipt at once.
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("RECEIPT_ID", receiptID));
        }

        /// <summary>
        /// Writes what receiving changes on a line: quantity, status, dates, lot and where it went.
        /// </summary>
        public void UpdateReceiptDetailStatus4Receiving(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Only the listed columns change. The other line columns, the lot attributes among
            // them, stay as stored.
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL SET RECEIVED_QTY = @RECEIVED_QTY, STATUS = @STATUS, RECEIVED_DATE = @RECEIVED_DATE, RECEIPT_DATE = @RECEIPT_DATE, TO_LOC = @TO_LOC, TO_LOT = @TO_LOT,"
                + " LPN_ID = @LPN_ID, TO_LPN_ID = @TO_LPN_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID AND RECEIPT_LINE_ID = @RECEIPT_LINE_ID", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, receiptDetailInfo, LotParams(receiptDetailInfo.ReceiptLot, receiptDetailInfo)));
        }

        #endregion

        #region receipt history and putaway tasks

        public void DeletePutawayTaskDetail(DataBase dataBase, DbTransaction tran, string transID, string whLoginID)
        {
            // Only Pending PA tasks are removed; tasks of the transaction that are in process or
            // completed remain.
            string sql = string.Format("DELETE FROM {0}TASK_DETAIL WHERE TASK_TYPE = 'PA' AND STATUS = 'Pending' AND FROM_TRANS_ID = @TRANS_ID", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("TRANS_ID", transID));
        }

        public List<ReceiptPutawayInfo> GetPendingPutAwayTaskByTransID(string transID, string whLoginID)
        {
            // TRANS_ID here is the task's FROM_TRANS_ID, which ties each pending task back to the
            // receipt transaction it came from.
            string sql = string.Format("SELECT TD.FROM_TRANS_ID AS TRANS_ID, TD.DOC_ID AS RECEIPT_ID, TD.DOC_LINE_ID AS RECEIPT_LINE_ID, TD.SKU_ID, TD.OWNER_ID, TD.UOM_ID AS UOM, COALESCE(IT.PACK_ID, S.PACK_ID) AS PACK_ID,"
                + " TD.FROM_LOC, TD.TO_LOC, TD.TO_LPN_ID AS LPN, TD.LOT, TD.QTY, TD.HOLD_ID AS CONDITITON_CODE, TD.UPDATED_BY, TD.WH_ID, TD.FROM_LPN_ID, TD.CASE_ID"
                + SQL_PA_TASK + " AND TD.STATUS = 'Pending' AND TD.FROM_TRANS_ID = @TRANS_ID ORDER BY TD.TASK_DETAIL_ID", whLoginID);
            return DAHelper.ToList<ReceiptPutawayInfo>(DAHelper.Query(sql, DAHelper.Param("TRANS_ID", transID)));
        }

        /// <summary>
        /// The putaway tasks that match the where-fragments (TD is TASK_DETAIL), paged like the receipt lines.
        /// </summary>
        public DataSet GetPutAwayDetailByPagerQueryList(List<string> whereList, PutawayDetailQueryEntity putawayDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Fragments join with AND because SQL_PUTAWAY already ends inside its WHERE. No
            // parameters are passed, so fragments cannot refer to @RECEIPT_ID.
            string sql = string.Format(SQL_PUTAWAY, whLoginID) + (whereList == null || whereList.Count == 0 ? "" : " AND " + string.Join(" AND ", whereList));
            return Pager(sql, putawayDetailQueryEntity, "TASK_DETAIL_ID");
        }

        public List<PutawayDetailInfo> GetPutAwayDetailInfoListByID(string recepitID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns every PA task of the receipt in any status, in task order.
            return DAHelper.ToList<PutawayDetailInfo>(DAHelper.Query(string.Format(SQL_PUTAWAY, whLoginID) + " AND TD.DOC_ID = @RECEIPT_ID ORDER BY TD.TASK_DETAIL_ID", ReceiptParam(recepitID)));
        }

        /// <summary>
        /// The received stock on the LPN with its open putaway task, if any.
        /// </summary>
        public List<RFPutawayDetailInfo> GetRFPutawayDetailInfoByLpn(string lpnID, string userID, string whLoginID)
        {
            // QTY is the received quantity minus the completed putaway, and fully put-away
            // transactions drop out. Each open task adds a row. For example, 10 received, 4 done
            // and two open tasks give two rows, each with QTY 6. A transaction without an open
            // task appears once with a null TASK_DETAIL_ID. userID is not used.
            string sql = string.Format("SELECT IT.TRANS_ID AS INV_TRANS_ID, IT.TO_LOC AS FROM_LOC, IT.LOT AS LOT_ID, IT.OWNER_ID, IT.PACK_ID, IT.UOM_ID, IT.QTY - COALESCE(PA.DONE, 0) AS QTY, IT.RECEIPT_ID, IT.RECEIPT_LINE_ID,"
                + " IT.SKU_ID, TD.TASK_DETAIL_ID FROM {0}INV_TRANS IT LEFT JOIN (" + SQL_PA_SUM + ") PA ON PA.FROM_TRANS_ID = IT.TRANS_ID"
                + " LEFT JOIN {0}TASK_DETAIL TD ON TD.FROM_TRANS_ID = IT.TRANS_ID AND TD.TASK_TYPE = 'PA' AND TD.STATUS IN ('Pending', 'InProcess')"
                + " WHERE IT.TO_LPN_ID = @LPN_ID AND IT.TRANS_TYPE = 'IN' AND IT.STATUS = 'OK' AND IT.QTY - COALESCE(PA.DONE, 0) > 0 ORDER BY IT.TRANS_ID", whLoginID);
            return DAHelper.ToList<RFPutawayDetailInfo>(DAHelper.Query(sql, DAHelper.Param("LPN_ID", lpnID)));
        }

        public DataSet GetReceiptHistoryByPagerQueryList(List<string> queryString, ReceiptHistoryQueryEntity receiptHistoryQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // @RECEIPT_ID inside SQL_HISTORY is bound to the query entity's ReceiptID, so the
            // history pages stay within that receipt.
            return Pager(History(whLoginID, "RECEIPT_DETAIL", queryString), receiptHistoryQueryEntity, "TRANS_ID", ReceiptParam(receiptHistoryQueryEntity.ReceiptID));
        }

        internal static string History(string whLoginID, string table, List<string> where)
        {
            // Fragments are added after SQL_HISTORY's WHERE with AND, so they can use the IT, RD
            // and PA aliases. A null or empty list adds nothing.
            return string.Format(SQL_HISTORY, whLoginID, table) + (where == null || where.Count == 0 ? "" : " AND " + string.Join(" AND ", where));
        }

        public List<ReceiptHistoryInfo> GetReceiptHistoryInfoListByID(string recepitID, string whLoginID)
        {
            // Every OK receipt transaction of the receipt, in transaction order.
            return DAHelper.ToList<ReceiptHistoryInfo>(DAHelper.Query(History(whLoginID, "RECEIPT_DETAIL", null) + " ORDER BY IT.TRANS_ID", ReceiptParam(recepitID)));
        }

        public List<ReceiptHistoryInfo> GetReceiptHistoryInfoListByWhere(string receiptID, string sql, string whLoginID)
        {
            // sql is a single where-fragment added with AND.
            return DAHelper.ToList<ReceiptHistoryInfo>(DAHelper.Query(History(whLoginID, "RECEIPT_DETAIL", new List<string> { sql }) + " ORDER BY IT.TRANS_ID", ReceiptParam(receiptID)));
        }

        public DataSet GetUnPrintPutawayTaskIDByReceiptID(string receiptID, string whLoginID)
        {
            // Returns the IDs of the receipt's PA tasks that are still Pending, in ID order.
            string sql = string.Format("SELECT TASK_DETAIL_ID FROM {0}TASK_DETAIL WHERE TASK_TYPE = 'PA' AND STATUS = 'Pending' AND DOC_ID = @RECEIPT_ID ORDER BY TASK_DETAIL_ID", whLoginID);
            return DAHelper.Query(sql, ReceiptParam(receiptID));
        }

        public int UpdatePutawayTaskDetailStatus(DataBase dataBase, DbTransaction tran, string taskDetailID, string status, string finalLoc, string transID, string userID, string whLoginID)
        {
            // END_TIME is stamped on every status change made here, not only on completion. The
            // result is 0 when no task has the ID.
            string sql = string.Format("UPDATE {0}TASK_DETAIL SET STATUS = @STATUS, FINAL_TO_LOC = @FINAL_TO_LOC, TO_TRANS_ID = @TO_TRANS_ID, END_TIME = LOCALTIMESTAMP, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE TASK_DETAIL_ID = @TASK_DETAIL_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("FINAL_TO_LOC", finalLoc), DAHelper.Param("TO_TRANS_ID", transID),
                DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("TASK_DETAIL_ID", taskDetailID));
        }

        #endregion
    }
}
