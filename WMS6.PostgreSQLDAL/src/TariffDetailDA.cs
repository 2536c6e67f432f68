/*
 * Holds the detail lines of a tariff in TARIFF_DETAIL. A line is addressed by TARIFF_ID together
 * with TARIFF_TYPE, while LINE_ID orders the lines. Single-row reads and updates key on that pair,
 * deletes take one tariff and a list of types, and list reads sort by LINE_ID. Every call targets
 * the one table prefix whLoginID, and the writes accept the caller's database and transaction.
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
    /// 价目表明细 (TARIFF_DETAIL): one line per tariff type of a tariff.
    /// </summary>
    public class TariffDetailDA : ITariffDetailDA
    {
        /// <summary>
        /// Reads append their clauses to this base and refer to the table by its own name as alias.
        /// </summary>
        private const string SQL_SELECT = "SELECT TARIFF_DETAIL.* FROM {0}TARIFF_DETAIL TARIFF_DETAIL";
        /// <summary>
        /// All values, IS_ACTIVE included, are stored as bound with no SQL defaults, and no date
        /// columns are written here.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TARIFF_DETAIL (WH_ID, TARIFF_ID, LINE_ID, TARIFF_TYPE, DESCR, RATE_ID, CHARGE_UNIT, CHARGE_PER_UNIT, CHARGE_INVOCATION, TAX_GROUP_ID, GENERAL_LEDGER_ID, LOWEST_CHARGE, COST_UNIT_RATE, COSTING_UNIT, UNIT_COST, COST_INVOCATION, USER1, USER2, USER3, USER4, USER5, USER6, USER7, USER8, USER9, USER10, IS_ACTIVE, CREATED_BY, UPDATED_BY, TARIFF_TYPE_D) VALUES (@WH_ID, @TARIFF_ID, @LINE_ID, @TARIFF_TYPE, @DESCR, @RATE_ID, @CHARGE_UNIT, @CHARGE_PER_UNIT, @CHARGE_INVOCATION, @TAX_GROUP_ID, @GENERAL_LEDGER_ID, @LOWEST_CHARGE, @COST_UNIT_RATE, @COSTING_UNIT, @UNIT_COST, @COST_INVOCATION, @USER1, @USER2, @USER3, @USER4, @USER5, @USER6, @USER7, @USER8, @USER9, @USER10, @IS_ACTIVE, @CREATED_BY, @UPDATED_BY, @TARIFF_TYPE_D)";
        /// <summary>
        /// TARIFF_ID and TARIFF_TYPE locate the line, so an update cannot change them, but it can
        /// change LINE_ID and WH_ID. Every listed column is overwritten with the bound value, even
        /// when null.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TARIFF_DETAIL SET WH_ID = @WH_ID, LINE_ID = @LINE_ID, DESCR = @DESCR, RATE_ID = @RATE_ID, CHARGE_UNIT = @CHARGE_UNIT, CHARGE_PER_UNIT = @CHARGE_PER_UNIT, CHARGE_INVOCATION = @CHARGE_INVOCATION, TAX_GROUP_ID = @TAX_GROUP_ID, GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID, LOWEST_CHARGE = @LOWEST_CHARGE, COST_UNIT_RATE = @COST_UNIT_RATE, COSTING_UNIT = @COSTING_UNIT, UNIT_COST = @UNIT_COST, COST_INVOCATION = @COST_INVOCATION, USER1 = @USER1, USER2 = @USER2, USER3 = @USER3, USER4 = @USER4, USER5 = @USER5, USER6 = @USER6, USER7 = @USER7, USER8 = @USER8, USER9 = @USER9, USER10 = @USER10, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, TARIFF_TYPE_D = @TARIFF_TYPE_D WHERE TARIFF_ID = @TARIFF_ID AND TARIFF_TYPE = @TARIFF_TYPE";

        public int DeleteTariffDetail(DataBase dataBase, DbTransaction tran, string mainID, List<string> tariffType, string whLoginID)
        {
            // The tariff parameter goes in first, and InList adds the type parameters after it
            // under the TYPE prefix, keeping their names apart from @TARIFF_ID. Deleting types A
            // and B of tariff T removes T's lines whose type is A or B; lines of other tariffs are
            // not touched.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("TARIFF_ID", mainID) };
            string sql = string.Format("DELETE FROM {0}TARIFF_DETAIL WHERE TARIFF_ID = @TARIFF_ID AND TARIFF_TYPE IN {1}", whLoginID, DAHelper.InList(tariffType, ps, "TYPE"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllTariffDetail(string whLoginID)
        {
            // Sorted by tariff, then line, so each tariff's lines come together in LINE_ID order.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TARIFF_DETAIL.TARIFF_ID, TARIFF_DETAIL.LINE_ID");
        }

        public TariffDetailInfo GetTariffDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetTariffDetailByID(null, null, mainID, subID, whLoginID, pubParasInfo);
        }

        public TariffDetailInfo GetTariffDetailByID(DataBase dataBase, DbTransaction tran, string tariffID, string tariffType, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TARIFF_DETAIL.TARIFF_ID = @TARIFF_ID AND TARIFF_DETAIL.TARIFF_TYPE = @TARIFF_TYPE";
            // Finds the line by tariff and type, not by LINE_ID, and DAHelper.First reduces the
            // result to one object.
            return DAHelper.First<TariffDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TARIFF_ID", tariffID), DAHelper.Param("TARIFF_TYPE", tariffType)));
        }

        public DataSet GetTariffDetailByQueryList(List<string> sqlWhere, TariffQueryEntity tariffQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Paging uses a TariffQueryEntity and sorts by tariff, then line.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), tariffQueryEntity, "TARIFF_DETAIL.TARIFF_ID, TARIFF_DETAIL.LINE_ID"));
        }

        public List<TariffDetailInfo> GetTariffDetailListByID(string tariffID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns one tariff's lines in LINE_ID order, read without a transaction.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TARIFF_DETAIL.TARIFF_ID = @TARIFF_ID ORDER BY TARIFF_DETAIL.LINE_ID";
            return DAHelper.ToList<TariffDetailInfo>(DAHelper.Query(sql, DAHelper.Param("TARIFF_ID", tariffID)));
        }

        public int InsertTariffDetail(DataBase dataBase, DbTransaction tran, TariffDetailInfo tariffDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, tariffDetailInfo));
        }

        public int UpdateTariffDetail(DataBase dataBase, DbTransaction tran, TariffDetailInfo tariffDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Returns the affected count; 0 means no line has this tariff and type pair.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, tariffDetailInfo));
        }
    }
}
