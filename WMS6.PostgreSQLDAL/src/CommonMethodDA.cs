/*
 * Holds the shared lookups of the PostgreSQL data layer. It resolves a warehouse name to table
 * prefixes from the shared sysadm tables, issues counters and line numbers, checks which owners a
 * user may work for, fills drop-down lists, and makes generic updates on receipt, order and
 * declaration headers. Warehouse tables are reached by putting whLoginID, the dotted prefix that
 * GetDataBaseID builds, before their names. Caller-supplied table or column names pass through
 * Name, or are picked from the documents map through Document, before they reach SQL text; row
 * values go in as parameters.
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
    /// 公共方法: warehouses, document numbers, permissions and the lookups that many screens share.
    /// </summary>
    public class CommonMethodDA : ICommonMethodDA
    {
        /// <summary>
        /// Prefix of the shared schema; the queries below write sysadm. inline for DB_CONFIG,
        /// USER_OWNER and the other cross-warehouse tables.
        /// </summary>
        private const string GLOBAL = "sysadm.";
        /// <summary>
        /// Accepts a letter followed only by letters, digits or underscores, so a name holding
        /// spaces, dots, quotes or semicolons is refused.
        /// </summary>
        private static readonly Regex identifier = new Regex(@"^[A-Za-z][A-Za-z0-9_]*$");

        /// <summary>
        /// The document tables that the generic updates name by type: table and key column.
        /// </summary>
        private static readonly Dictionary<string, string[]> documents = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "RECEIPT", new[] { "RECEIPT", "RECEIPT_ID", "EXTERNAL_RECEIPT_ID" } },
            { "ASN", new[] { "RECEIPT", "RECEIPT_ID", "EXTERNAL_RECEIPT_ID" } },
            { "SHIPPING", new[] { "ORDERS", "ORDER_ID", "EXTERN_ORDER_ID" } },
            { "ORDERS", new[] { "ORDERS", "ORDER_ID", "EXTERN_ORDER_ID" } },
            { "BATCH", new[] { "IMPORT_DECLARATIONS", "DECLARATIONS_ID", null } }
        };

        /// <summary>
        /// Detail tables: the header key and the line number column.
        /// </summary>
        private static readonly Dictionary<string, string[]> detailTables = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "MOVEMENT_DETAIL", new[] { "MOVEMENT_ID", "LINE_ID" } },
            { "ORDER_DETAIL", new[] { "ORDER_ID", "LINE_ID" } },
            { "PURCHASE_ORDER_DETAIL", new[] { "PO_ID", "LINE_ID" } },
            { "RECEIPT_DETAIL", new[] { "RECEIPT_ID", "RECEIPT_LINE_ID" } },
            { "RECEIPT_DETAIL_LPN", new[] { "RECEIPT_ID", "RECEIPT_LINE_ID" } }
        };

        /// <summary>
        /// Throws ArgumentException for null or for anything the pattern refuses, before any SQL is
        /// built, and upper-cases the rest: "zone" becomes "ZONE", while "zone;x" throws.
        /// </summary>
        private static string Name(string name)
        {
            if (name == null || !identifier.IsMatch(name))
            {
                throw new ArgumentException("Not a table or column name: " + name);
            }
            return name.ToUpperInvariant();
        }

        /// <summary>
        /// Looks the type up case-insensitively in documents and returns the table, the key column
        /// and the external-ID column. "asn" and "RECEIPT" both give RECEIPT keyed on RECEIPT_ID,
        /// "SHIPPING" and "ORDERS" give ORDERS, and BATCH has null in the third slot.
        /// </summary>
        private static string[] Document(string type)
        {
            string[] doc;
            // The null test must come first, because Dictionary.TryGetValue throws
            // ArgumentNullException for a null key; an unlisted type throws ArgumentException
            // instead.
            if (type == null || !documents.TryGetValue(type, out doc))
            {
                throw new ArgumentException("Unknown document type: " + type);
            }
            return doc;
        }

        #region Warehouses
        public List<string> GetDataBaseID(string whName)
        {
            return GetDataBaseID(null, null, whName);
        }

        /// <summary>
        /// The table prefix of the warehouse (DB_LOGIN_ID + "."), or null when there is none.
        /// </summary>
        public List<string> GetDataBaseID(DataBase dataBase, DbTransaction tran, string whName)
        {
            // whName may be either the warehouse's name or its ID, so both columns are matched
            // with one parameter, and several matches come back in WH_DB_ID order.
            DataSet ds = DAHelper.Query(dataBase, tran, "SELECT DB_LOGIN_ID FROM sysadm.DB_CONFIG WHERE WH_DB_NAME = @WH_DB_NAME OR WH_DB_ID = @WH_DB_NAME ORDER BY WH_DB_ID", DAHelper.Param("WH_DB_NAME", whName));
            // No match returns null rather than an empty list, so a caller has to test for null
            // before indexing.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            List<string> ids = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The dot makes the value usable as the {0} prefix of table names: DB_LOGIN_ID
                // wh01 gives "wh01.", and "{0}CARTON" then formats to wh01.CARTON.
                ids.Add(row["DB_LOGIN_ID"] + ".");
            }
            return ids;
        }

        public string GetDataBaseIDByWhDBName(string whDBName)
        {
            List<string> ids = GetDataBaseID(whDBName);
            // Takes the first prefix, which is the lowest WH_DB_ID when several rows match; a null
            // from GetDataBaseID passes through as null.
            return ids == null ? null : ids[0];
        }

        public List<WareHouseName4DDL> GetWareHouse4Select()
        {
            // IS_GLOBAL = 'N' leaves out the rows flagged as global, so only warehouse rows are
            // listed.
            return DAHelper.ToList<WareHouseName4DDL>(DAHelper.Query("SELECT WH_DB_DESC, DB_LOGIN_ID FROM sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N' ORDER BY WH_DB_ID"));
        }

        public List<WareHouseName4DDL> GetUserPermissionWareHouse(string userID)
        {
            // Only warehouses linked to the user in USER_WH are listed.
            string sql = "SELECT DC.WH_DB_DESC, DC.DB_LOGIN_ID FROM sysadm.DB_CONFIG DC JOIN sysadm.USER_WH UW ON UW.WH_DB_ID = DC.WH_DB_ID WHERE UW.USER_ID = @USER_ID ORDER BY DC.WH_DB_ID";
            return DAHelper.ToList<WareHouseName4DDL>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// Row 0: the number of users and the number of warehouses.
        /// </summary>
        public DataSet GetCurrentUserAndWHCount()
        {
            // Two scalar subqueries produce a single row, so the DataSet holds one table with one
            // row of two counts; the warehouse count uses the same IS_GLOBAL = 'N' filter as
            // GetWareHouse4Select.
            return DAHelper.Query("SELECT (SELECT COUNT(*) FROM sysadm.USER_MST) AS USER_COUNT, (SELECT COUNT(*) FROM sysadm.DB_CONFIG WHERE IS_GLOBAL = 'N') AS WH_COUNT");
        }
        #endregion

        #region Numbers
        public string GenNextNumStr(string numType, string whLoginID)
        {
            return GenNextNumStr((DataBase)null, null, numType, whLoginID);
        }

        /// <summary>
        /// The next number of the counter numType in the warehouse, ten digits.
        /// </summary>
        public string GenNextNumStr(DataBase dataBase, DbTransaction tran, string numType, string whLoginID)
        {
            // The upsert makes each number one statement: the first call for a KEY_NAME inserts 1,
            // later calls add 1 to the stored count, and RETURNING hands back the new value. ON
            // CONFLICT (KEY_NAME) needs a unique constraint on KEY_NAME, and concurrent calls on
            // the same key wait on the row lock, so they receive different numbers.
            string sql = string.Format("INSERT INTO {0}NCOUNTER AS N (KEY_NAME, KEY_COUNT) VALUES (@KEY_NAME, 1) ON CONFLICT (KEY_NAME) DO UPDATE SET KEY_COUNT = N.KEY_COUNT + 1 RETURNING KEY_COUNT", whLoginID);
            // D10 pads to at least ten digits: a count of 42 gives "0000000042", and counts above
            // 9999999999 come out longer rather than cut.
            return Convert.ToInt64(DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("KEY_NAME", numType))).ToString("D10");
        }

        public string GenNextNumStr(DbConnection connection, DbTransaction tran, string numType, string whLoginID)
        {
            // Delegates to the DataBase overload with a new DataBase and the same transaction.
            return GenNextNumStr(new DataBase(), tran, numType, whLoginID);
        }

        public int GetMaxLineID(string tableName, string id, string whLoginID)
        {
            string[] keys;
            // A listed detail table gives its header key and line column directly, and the
            // case-insensitive lookup also finds "receipt_detail"; for any other table both are
            // derived.
            if (!detailTables.TryGetValue(tableName, out keys))
            {
                // Derives the header key by cutting everything from _DETAIL onward and appending
                // _ID: "transfer_detail" becomes TRANSFER_DETAIL, then TRANSFER_ID, with LINE_ID
                // as the line column; a name without _DETAIL keeps its whole text, so "PACK" gives
                // PACK_ID.
                keys = new[] { Regex.Replace(Name(tableName), "_DETAIL.*$", "") + "_ID", "LINE_ID" };
            }
            // COALESCE turns the null MAX of a document with no lines into 0, so the result is
            // always a number.
            string sql = string.Format("SELECT COALESCE(MAX({2}), 0) FROM {0}{1} WHERE {3} = @ID", whLoginID, Name(tableName), keys[1], keys[0]);
            return Convert.ToInt32(DAHelper.Scalar(null, null, sql, DAHelper.Param("ID", id)));
        }
        #endregion

        #region Permissions
        public bool CheckAuthorizationOwnerByUserID(string userID, string ownerID)
        {
            return CheckAuthorizationOwnerByUserID((DataBase)null, null, userID, ownerID);
        }

        public bool CheckAuthorizationOwnerByUserID(DataBase dataBase, DbTransaction tran, string userID, string ownerID)
        {
            // True when USER_OWNER in the shared schema links the user to the owner; no warehouse
            // table is consulted.
            return DAHelper.Exists(dataBase, tran, "SELECT 1 FROM sysadm.USER_OWNER WHERE USER_ID = @USER_ID AND OWNER_ID = @OWNER_ID",
                DAHelper.Param("USER_ID", userID), DAHelper.Param("OWNER_ID", ownerID));
        }

        public bool CheckAuthorizationOwnerByUserID(DbConnection connection, DbTransaction tran, string userID, string ownerID)
        {
            return CheckAuthorizationOwnerByUserID(new DataBase(), tran, userID, ownerID);
        }

        public List<Owner4DDL> GetUserPermissionOwner(string userID)
        {
            // Grouping by owner gives one row per permitted owner even when OWNER holds several
            // rows for it. MAX picks one company, and COALESCE falls back to the owner ID when
            // OWNER has no row or a null company.
            string sql = "SELECT UO.OWNER_ID, COALESCE(MAX(O.COMPANY), UO.OWNER_ID) AS OWNER_NAME FROM sysadm.USER_OWNER UO LEFT JOIN sysadm.OWNER O ON O.OWNER_ID = UO.OWNER_ID WHERE UO.USER_ID = @USER_ID GROUP BY UO.OWNER_ID ORDER BY UO.OWNER_ID";
            return DAHelper.ToList<Owner4DDL>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public SkuInfo GetSkuInfoByUserOwner(string skuID, string userID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetSkuInfoByUserOwner((DataBase)null, null, skuID, userID, whLoginID);
        }

        public SkuInfo GetSkuInfoByUserOwner(DbConnection connection, DbTransaction tran, string skuID, string userID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetSkuInfoByUserOwner(new DataBase(), tran, skuID, userID, whLoginID);
        }

        /// <summary>
        /// The SKU of an owner that the user may work for.
        /// </summary>
        private SkuInfo GetSkuInfoByUserOwner(DataBase dataBase, DbTransaction tran, string skuID, string userID, string whLoginID)
        {
            // The SKU must belong to an owner linked to the user; when several such owners hold
            // the same SKU_ID, ordering by OWNER_ID with LIMIT 1 picks the lowest owner.
            string sql = string.Format("SELECT S.* FROM {0}SKU S WHERE S.SKU_ID = @SKU_ID AND S.OWNER_ID IN (SELECT OWNER_ID FROM sysadm.USER_OWNER WHERE USER_ID = @USER_ID) ORDER BY S.OWNER_ID LIMIT 1", whLoginID);
            return DAHelper.First<SkuInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("SKU_ID", skuID), DAHelper.Param("USER_ID", userID)));
        }
        #endregion

        #region Drop-down lists
        public List<SysCode4DDL> GetSysCodeForDropDownList(string sysCodeType, string language, string whLoginID)
        {
            // Only active codes of the type are returned, ordered by SEQ_NO and then by code, and
            // aliased to SYS_CODE_VALUE and SYS_CODE_TEXT for the drop-down.
            string sql = string.Format("SELECT SYS_CODE AS SYS_CODE_VALUE, DESCRIPTION AS SYS_CODE_TEXT FROM {0}SYS_CODE_DETAIL WHERE SYS_CODE_TYPE = @SYS_CODE_TYPE AND IS_ACTIVE = 'Y' ORDER BY SEQ_NO, SYS_CODE", whLoginID);
            return DAHelper.ToList<SysCode4DDL>(DAHelper.Query(sql, DAHelper.Param("SYS_CODE_TYPE", sysCodeType)));
        }

        public List<SysCode4DDL> GetSysCode4DDL(string userLanguage, string whLoginID)
        {
            // Lists the code types themselves, with each type as the value and its DESCRIPTION as
            // the text.
            string sql = string.Format("SELECT SYS_CODE_TYPE AS SYS_CODE_VALUE, DESCRIPTION AS SYS_CODE_TEXT FROM {0}SYS_CODE ORDER BY SYS_CODE_TYPE", whLoginID);
            return DAHelper.ToList<SysCode4DDL>(DAHelper.Query(sql));
        }

        /// <summary>
        /// The IDs of a base-data table (sourceFrom names it: OWNER, ZONE, PACK ...) for a drop-down list.
        /// </summary>
        public List<SysCode4DDL> GetBaseInfoForDDLSource(string sourceFrom, string whLoginID)
        {
            // sourceFrom becomes both the table and the stem of its key column: "zone" reads
            // ZONE_ID from ZONE and shows it as both value and text.
            string table = Name(sourceFrom);
            string sql = string.Format("SELECT {1}_ID AS SYS_CODE_VALUE, {1}_ID AS SYS_CODE_TEXT FROM {0}{1} ORDER BY {1}_ID", whLoginID, table);
            return DAHelper.ToList<SysCode4DDL>(DAHelper.Query(sql));
        }

        public List<CartonGroup4DDL> GetCartonGroup4Select(string whLoginID)
        {
            // DISTINCT gives each group once, and cartons with no group are left out.
            return DAHelper.ToList<CartonGroup4DDL>(DAHelper.Query(string.Format("SELECT DISTINCT CARTON_GROUP FROM {0}CARTON WHERE CARTON_GROUP IS NOT NULL ORDER BY CARTON_GROUP", whLoginID)));
        }

        public List<CycleCountRule4DDL> GetCycleCountRule4Select(string whLoginID)
        {
            return DAHelper.ToList<CycleCountRule4DDL>(DAHelper.Query(string.Format("SELECT CC_ADJ_RULE_ID, DESCR FROM {0}CYCLE_COUNT_RULE WHERE IS_ACTIVE = 'Y' ORDER BY CC_ADJ_RULE_ID", whLoginID)));
        }

        public List<LotTemplate4DDL> GetLotTemplate4Select(string whLoginID)
        {
            return DAHelper.ToList<LotTemplate4DDL>(DAHelper.Query(string.Format("SELECT LOT_TEMPLATE_ID, DESCRIPTION FROM {0}LOT_TEMPLATE ORDER BY LOT_TEMPLATE_ID", whLoginID)));
        }

        public List<ReceiptValidation4DDL> GetReceiptValidation4Select(string whLoginID)
        {
            return DAHelper.ToList<ReceiptValidation4DDL>(DAHelper.Query(string.Format("SELECT RECEIPT_VALIDATION_ID FROM {0}RECEIPT_VALIDATION WHERE IS_ACTIVE = 'Y' ORDER BY RECEIPT_VALIDATION_ID", whLoginID)));
        }

        /// <summary>
        /// The rules of a rule table (ruleID names it: ALLOCATE_RULE, PUTAWAY_RULE ...).
        /// </summary>
        public List<Rule4DDL> GetRules4Select(string ruleID, string whLoginID)
        {
            // ruleID names the table and its key stem, as in GetBaseInfoForDDLSource:
            // "putaway_rule" reads PUTAWAY_RULE_ID and DESCR from PUTAWAY_RULE.
            string table = Name(ruleID);
            return DAHelper.ToList<Rule4DDL>(DAHelper.Query(string.Format("SELECT {1}_ID AS RULE_ID, DESCR FROM {0}{1} ORDER BY {1}_ID", whLoginID, table)));
        }

        public List<UomList> GetUomListByPackID(string packID, string whLoginID)
        {
            // The lateral VALUES list turns the pack's four unit columns into rows numbered 1 to
            // 4, each with its quantity (QTY, INNER_PACK, CASE_CNT, PALLET). The inner join to UOM
            // drops any slot whose unit is null or missing from UOM, and SEQ keeps the order, so a
            // pack with units only in slots 1 and 3 yields two rows in that order.
            string sql = string.Format(@"SELECT U.UOM_ID, U.UOM_DESCR, X.UOM_QTY FROM {0}PACK P
                CROSS JOIN LATERAL (VALUES (1, P.PACK_UOM1, P.QTY), (2, P.PACK_UOM2, P.INNER_PACK), (3, P.PACK_UOM3, P.CASE_CNT), (4, P.PACK_UOM4, P.PALLET)) AS X(SEQ, UOM_ID, UOM_QTY)
                JOIN {0}UOM U ON U.UOM_ID = X.UOM_ID WHERE P.PACK_ID = @PACK_ID ORDER BY X.SEQ", whLoginID);
            return DAHelper.ToList<UomList>(DAHelper.Query(sql, DAHelper.Param("PACK_ID", packID)));
        }

        public List<PreferenceValueInfo> GetPreferenceValueByID(string preferenceID)
        {
            string sql = "SELECT PREFERENCE_ID, PREFERENCE_VALUE FROM sysadm.PREFERENCE_PROFILE_DETAIL WHERE PREFERENCE_ID = @PREFERENCE_ID ORDER BY PREFERENCE_VALUE";
            return DAHelper.ToList<PreferenceValueInfo>(DAHelper.Query(sql, DAHelper.Param("PREFERENCE_ID", preferenceID)));
        }

        public List<FieldNameInfo> GetFieldNameByTableName(string tableName, string whLoginID)
        {
            // PostgreSQL folds unquoted identifiers to lower case in INFORMATION_SCHEMA, so the
            // table name is lowered before matching; names and types are upper-cased in the
            // result, and columns come back in table order.
            string sql = "SELECT UPPER(COLUMN_NAME) AS FIELD_NAME, UPPER(DATA_TYPE) AS DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = @SCHEMA AND TABLE_NAME = LOWER(@TABLE_NAME) ORDER BY ORDINAL_POSITION";
            // The schema is the warehouse prefix without its trailing dot, so "wh01." gives wh01;
            // whLoginID must not be null here.
            return DAHelper.ToList<FieldNameInfo>(DAHelper.Query(sql, DAHelper.Param("SCHEMA", whLoginID.TrimEnd('.')), DAHelper.Param("TABLE_NAME", tableName)));
        }
        #endregion

        #region Lots and inventory
        public LotTemplateInfo GetAttributeInfoBySkuID(string skuID, string ownerID, string whLoginID)
        {
            // This is an inner join, so a SKU with no LOT_TEMPLATE_ID, or one missing from
            // LOT_TEMPLATE, yields no row.
            string sql = string.Format("SELECT LT.* FROM {0}SKU S JOIN {0}LOT_TEMPLATE LT ON LT.LOT_TEMPLATE_ID = S.LOT_TEMPLATE_ID WHERE S.SKU_ID = @SKU_ID AND S.OWNER_ID = @OWNER_ID", whLoginID);
            return DAHelper.First<LotTemplateInfo>(DAHelper.Query(sql, DAHelper.Param("SKU_ID", skuID), DAHelper.Param("OWNER_ID", ownerID)));
        }

        public List<LotAttributeCodeInfo> GetLotAttributCodeByGroupID(string groupID, string whLoginID)
        {
            // Only active codes of the group are returned, in SEQ_NO and then CODE_ID order.
            string sql = string.Format("SELECT * FROM {0}LOT_ATTRIBUTE_CODE WHERE GROUP_ID = @GROUP_ID AND IS_ACTIVE = 'Y' ORDER BY SEQ_NO, CODE_ID", whLoginID);
            return DAHelper.ToList<LotAttributeCodeInfo>(DAHelper.Query(sql, DAHelper.Param("GROUP_ID", groupID)));
        }

        public List<string> GetLotAttributeCode4LotTemplate(string whLoginID)
        {
            List<string> groups = new List<string>();
            // Each GROUP_ID appears once, sorted, and the value is read from the first column by
            // position.
            foreach (DataRow row in DAHelper.Query(string.Format("SELECT DISTINCT GROUP_ID FROM {0}LOT_ATTRIBUTE_CODE ORDER BY GROUP_ID", whLoginID)).Tables[0].Rows)
            {
                groups.Add(row[0].ToString());
            }
            return groups;
        }

        /// <summary>
        /// The quantity of the owner's SKU that is neither allocated nor picked.
        /// </summary>
        public decimal GetAvailableQty(string ownerID, string skuID, string whLoginID)
        {
            // Sums the free quantity over every lot, location and LPN row of the owner's SKU; with
            // no rows SUM is null and COALESCE gives 0. A row with QTY 10, ALLOCATED_QTY 3 and
            // PICKED_QTY 2, plus a row of 5 with nothing reserved, gives 5 + 5 = 10.
            string sql = string.Format("SELECT COALESCE(SUM(QTY - ALLOCATED_QTY - PICKED_QTY), 0) FROM {0}INV_LOT_LOC_LPN WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID", whLoginID);
            return Convert.ToDecimal(DAHelper.Scalar(null, null, sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        /// <summary>
        /// The owner's stock by SKU with its age in days since the earliest receipt.
        /// </summary>
        public DataSet GetInvSkuQtyByOwnerID(string ownerID, string whLoginID)
        {
            // The LEFT JOIN keeps stock whose lot has no attribute row, which then adds nothing to
            // the earliest receipt date. Only rows with positive QTY count, and the result has one
            // row per SKU.
            string sql = string.Format(@"SELECT LLL.SKU_ID, SUM(LLL.QTY) AS QTY, MIN(LA.RECEIPT_DATE) AS RECEIPT_DATE, DATEDIFF('DAY', MIN(LA.RECEIPT_DATE), GETDATE()) AS DAYS
                FROM {0}INV_LOT_LOC_LPN LLL LEFT JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = LLL.LOT WHERE LLL.OWNER_ID = @OWNER_ID AND LLL.QTY > 0 GROUP BY LLL.SKU_ID ORDER BY LLL.SKU_ID", whLoginID);
            return DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID));
        }

        public List<VisualLocationInfo> GetAllVisualLocationInfo(List<string> sqlWhere, string whLoginID)
        {
            // The two inventory joins let the caller's conditions use LLL and ISL columns;
            // DISTINCT folds the repeated location rows those joins produce back to one per
            // location.
            string sql = string.Format(@"SELECT DISTINCT L.LOC, L.ZONE_ID, L.STATUS, L.X_COORD, L.Y_COORD, L.Z_COORD FROM {0}LOCATION L
                LEFT JOIN {0}INV_LOT_LOC_LPN LLL ON LLL.LOC = L.LOC LEFT JOIN {0}INV_SKU_LOC ISL ON ISL.LOC = L.LOC", whLoginID);
            return DAHelper.ToList<VisualLocationInfo>(DAHelper.Query(sql + DAHelper.Where(sqlWhere) + " ORDER BY L.LOC"));
        }

        /// <summary>
        /// The receipts (type RECEIPT) or the shipping orders (any other type) that moved the inventory.
        /// </summary>
        public DataSet GetRelatedOrders(string type, string skuID, string ownerID, string lot, string loc, string lpn, string whLoginID)
        {
            // ASN is handled like RECEIPT, so both read receipt lines; every other type, null
            // included, reads pick lines.
            bool receipt = string.Equals(type, "RECEIPT", StringComparison.OrdinalIgnoreCase) || string.Equals(type, "ASN", StringComparison.OrdinalIgnoreCase);
            // An empty @LOT, @LOC or @LPN turns that filter off, and the null-to-empty mapping
            // below makes null do the same. For RECEIPT with lot "L1" and a null loc, only TO_LOT
            // is tested.
            string sql = receipt
                ? "SELECT DISTINCT RD.RECEIPT_ID AS ORDER_ID, RD.RECEIPT_LINE_ID AS LINE_ID, RD.STATUS FROM {0}RECEIPT_DETAIL RD WHERE RD.SKU_ID = @SKU_ID AND RD.OWNER_ID = @OWNER_ID AND (@LOT = '' OR RD.TO_LOT = @LOT) AND (@LOC = '' OR RD.TO_LOC = @LOC) AND (@LPN = '' OR RD.TO_LPN_ID = @LPN) ORDER BY 1, 2"
                : "SELECT DISTINCT PD.ORDER_ID, PD.ORDER_LINE_ID AS LINE_ID, PD.STATUS FROM {0}PICK_DETAIL PD WHERE PD.SKU_ID = @SKU_ID AND PD.OWNER_ID = @OWNER_ID AND (@LOT = '' OR PD.LOT = @LOT) AND (@LOC = '' OR PD.LOC = @LOC) AND (@LPN = '' OR PD.LPN_ID = @LPN) ORDER BY 1, 2";
            return DAHelper.Query(string.Format(sql, whLoginID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("OWNER_ID", ownerID),
                DAHelper.Param("LOT", lot ?? ""), DAHelper.Param("LOC", loc ?? ""), DAHelper.Param("LPN", lpn ?? ""));
        }

        public List<string> GetOrderIDLineIDByPickDetailID(List<string> pickDetailIDs, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList yields the text placed after IN and adds its parameters to ps, which
            // are then handed to Query. Each result joins ORDER_ID and ORDER_LINE_ID with a slash,
            // such as "SO1/2".
            string sql = string.Format("SELECT ORDER_ID || '/' || ORDER_LINE_ID FROM {0}PICK_DETAIL WHERE PICK_DETAIL_ID IN {1} ORDER BY PICK_DETAIL_ID", whLoginID, DAHelper.InList(pickDetailIDs, ps, "ID"));
            List<string> list = new List<string>();
            foreach (DataRow row in DAHelper.Query(sql, ps.ToArray()).Tables[0].Rows)
            {
                list.Add(row[0].ToString());
            }
            return list;
        }
        #endregion

        #region Search and SQL
        /// <summary>
        /// Rows of the table that type names whose ID starts with key (and, when key2 is given, whose owner is key2).
        /// </summary>
        public DataSet SearchDataByKey(string key, string key2, string type, string whLoginID, PubParasInfo pubParasInfo)
        {
            // type names the table and its key stem, as in the drop-down helpers, after Name has
            // checked it.
            string table = Name(type);
            string sql = string.Format("SELECT T.* FROM {0}{1} T WHERE T.{1}_ID LIKE @KEY", whLoginID, table);
            // This is a prefix match: key "A1" searches "A1%", and a null or empty key becomes
            // "%", which matches every ID. A % or _ inside key also acts as a LIKE wildcard.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("KEY", (key ?? "") + "%") };
            // The owner filter is added only when key2 is non-empty.
            if (!string.IsNullOrEmpty(key2))
            {
                sql += " AND T.OWNER_ID = @KEY2";
                ps.Add(DAHelper.Param("KEY2", key2));
            }
            // Returns at most 100 rows, in ID order.
            return DAHelper.Query(sql + " ORDER BY T." + table + "_ID LIMIT 100", ps.ToArray());
        }

        /// <summary>
        /// The database's plan of the query.
        /// </summary>
        public string SqlAnalyse(string sql, string whLoginID)
        {
            List<string> lines = new List<string>();
            // EXPLAIN returns one text row per plan line, and the lines are joined with the
            // platform newline into one string.
            foreach (DataRow row in DAHelper.Query("EXPLAIN " + sql).Tables[0].Rows)
            {
                lines.Add(row[0].ToString());
            }
            return string.Join(Environment.NewLine, lines);
        }

        public DataSet SqlQuery(string sql, BaseQuery baseQuery)
        {
            // The query is paged through DAHelper.Page according to baseQuery, with null as its
            // column argument.
            return DAHelper.Query(DAHelper.Page(sql, baseQuery, null));
        }

        public DataSet GetShowGridviewInfo(string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(@"SELECT * FROM {0}CUST_GRIDVIEW WHERE FUNCTION_ID = @FUNCTION_ID AND GIRDVIEW_ID = @GIRDVIEW_ID AND USER_ID = @USER_ID", whLoginID);
            // The user's own saved layout is read first; a null pubParasInfo searches with a null
            // user.
            DataSet ds = DAHelper.Query(sql, DAHelper.Param("FUNCTION_ID", functionID), DAHelper.Param("GIRDVIEW_ID", gridviewID), DAHelper.Param("USER_ID", pubParasInfo == null ? null : pubParasInfo.UserID));
            // When there is no saved layout, the grid's default from INIT_GRIDVIEW is returned
            // instead, so an empty result means neither table has a row for it.
            if (ds.Tables[0].Rows.Count == 0)
            {
                ds = DAHelper.Query(string.Format("SELECT * FROM {0}INIT_GRIDVIEW WHERE FUNCTION_ID = @FUNCTION_ID AND GIRDVIEW_ID = @GIRDVIEW_ID", whLoginID),
                    DAHelper.Param("FUNCTION_ID", functionID), DAHelper.Param("GIRDVIEW_ID", gridviewID));
            }
            return ds;
        }
        #endregion

        #region Document updates
        public int UpdateASNAndSOSingleField(string orderType, string orderID, string updatedField, string value, string userID, string whLoginID)
        {
            // orderType picks the table and key column through Document: "ASN" updates RECEIPT by
            // RECEIPT_ID, and "SHIPPING" updates ORDERS by ORDER_ID.
            string[] doc = Document(orderType);
            // Only the column name, checked and upper-cased by Name, goes into the SQL text, and
            // the new value travels as a parameter. UPDATED_BY and UPDATED_DATE are set in the
            // same statement, and an unknown ID changes 0 rows.
            string sql = string.Format("UPDATE {0}{1} SET {3} = @VALUE, UPDATED_BY = @USER_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE {2} = @ID", whLoginID, doc[0], doc[1], Name(updatedField));
            return DAHelper.Execute(null, null, sql, DAHelper.Param("VALUE", value), DAHelper.Param("USER_ID", userID), DAHelper.Param("ID", orderID));
        }

        public int UpdateExternOrderID(string type, string keyID, string externOrderID, string whLoginID)
        {
            string[] doc = Document(type);
            // Writes the type's external-ID column: EXTERNAL_RECEIPT_ID for RECEIPT and ASN,
            // EXTERN_ORDER_ID for SHIPPING and ORDERS. UPDATED_DATE is stamped, and UPDATED_BY is
            // not changed.
            string sql = string.Format("UPDATE {0}{1} SET {3} = @EXTERN_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE {2} = @ID", whLoginID, doc[0], doc[1], doc[2]);
            return DAHelper.Execute(null, null, sql, DAHelper.Param("EXTERN_ID", externOrderID), DAHelper.Param("ID", keyID));
        }

        public int UpdateDeclarations(string type, string keyID, string externOrderID, string coreReleaseID, string workOrder, string whLoginID)
        {
            string[] doc = Document(type);
            // WORK_ORDER is written only when the document table is RECEIPT, that is for types
            // RECEIPT and ASN; for other tables the SET clause leaves it out.
            string workOrderSet = doc[0] == "RECEIPT" ? ", WORK_ORDER = @WORK_ORDER" : string.Empty;
            string sql = string.Format("UPDATE {0}{1} SET {3} = @EXTERN_ID, CORE_RELEASE_ID = @CORE_RELEASE_ID{4}, UPDATED_DATE = LOCALTIMESTAMP WHERE {2} = @ID", whLoginID, doc[0], doc[1], doc[2], workOrderSet);
            return DAHelper.Execute(null, null, sql, DAHelper.Param("EXTERN_ID", externOrderID), DAHelper.Param("CORE_RELEASE_ID", coreReleaseID),
                DAHelper.Param("WORK_ORDER", workOrder), DAHelper.Param("ID", keyID));
        }

        /// <summary>
        /// Sets UDF1 ... UDF10 and REMARK of the receipt (type ASN) or the declaration (type BATCH).
        /// </summary>
        public int UpdateUDF(string id, UDFInfo udfInfo, string type, string whLoginID, PubParasInfo pubParasInfo)
        {
            string[] doc = Document(type);
            // All ten UDF columns, REMARK and the update stamp are set in one statement on the
            // header chosen through Document.
            string sql = string.Format("UPDATE {0}{1} SET UDF1 = @UDF1, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UDF10 = @UDF10, REMARK = @REMARK, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE {2} = @ID", whLoginID, doc[0], doc[1]);
            // DAHelper.Bind receives the statement and udfInfo, plus ID and UPDATED_BY as extra
            // parameters, and UPDATED_BY is null when pubParasInfo is null.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, udfInfo, DAHelper.Param("ID", id), DAHelper.Param("UPDATED_BY", pubParasInfo == null ? null : pubParasInfo.UserID)));
        }
        #endregion
    }
}
