/*
 * Stores a warehouse's computed charge lines and hands out the ones not yet on a statement.
 * GetChargesDetailByID reads the unchecked rows that the caller's conditions select.
 * UpdateChargesDetailIsChecked flags a row so those reads skip it. Table names get the warehouse
 * prefix through string.Format.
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
    /// 费用明细 (CHARGES_DETAIL): the charges that the billing run computes; IS_CHECKED is Y once a statement holds them.
    /// </summary>
    public class ChargesDetailDA : IChargesDetailDA
    {
        /// <summary>
        /// IS_CHECKED is taken from the entity, so a new row only shows up in GetChargesDetailByID
        /// when that value is null or 'N'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CHARGES_DETAIL (CHARGE_AMOUNT, CREATED_BY, EXECUTE_DATE, IS_CHECKED, ORDER_ID, ORDER_LINE_ID, OWNER_ID, QTY, RATE_UNIT, SKU_ID, SOURCE_TYPE, TYPE, UPDATED_BY, WH_ID) VALUES (@CHARGE_AMOUNT, @CREATED_BY, @EXECUTE_DATE, @IS_CHECKED, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @QTY, @RATE_UNIT, @SKU_ID, @SOURCE_TYPE, @TYPE, @UPDATED_BY, @WH_ID)";

        /// <summary>
        /// The unchecked charges that the statement's conditions select.
        /// </summary>
        public List<ChargesDetailInfo> GetChargesDetailByID(DataBase dataBase, DbTransaction tran, List<string> conditionList, string userID, string whLoginID)
        {
            // The caller's conditions are copied so their list is left unchanged, then the
            // unchecked test is added, with a null IS_CHECKED counted as 'N'.
            List<string> where = new List<string>(conditionList) { " COALESCE(IS_CHECKED, 'N') = 'N'" };
            string sql = string.Format("SELECT * FROM {0}CHARGES_DETAIL", whLoginID) + DAHelper.Where(where) + " ORDER BY ROW_ID";
            return DAHelper.ToList<ChargesDetailInfo>(DAHelper.Query(dataBase, tran, sql));
        }

        public int InsertChargesDetail(DataBase dataBase, DbTransaction tran, ChargesDetailInfo chargesDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, chargesDetailInfo));
        }

        public int UpdateChargesDetailIsChecked(DataBase dataBase, DbTransaction tran, int rowID, string whLoginID)
        {
            // Flags a single row by ROW_ID; once it is 'Y', GetChargesDetailByID no longer returns
            // that row.
            return DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}CHARGES_DETAIL SET IS_CHECKED = 'Y' WHERE ROW_ID = @ROW_ID", whLoginID), DAHelper.Param("ROW_ID", rowID));
        }
    }
}
