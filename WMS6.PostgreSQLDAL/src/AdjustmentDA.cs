/*
 * Stores adjustment headers, and on delete also removes their ADJUSTMENT_DETAIL lines. The paged
 * search joins the lines, so filters can test line columns while each header is still returned
 * once.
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
    /// 库存调整单 (ADJUSTMENT): the header of an inventory adjustment of an owner.
    /// </summary>
    public class AdjustmentDA : IAdjustmentDA
    {
        private const string SQL_SELECT = "SELECT A.* FROM {0}ADJUSTMENT A";
        /// <summary>
        /// A null IS_ACTIVE is stored as 'Y'. Neither CREATED_DATE nor UPDATED_DATE is written
        /// here.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ADJUSTMENT (WH_ID, ADJUSTMENT_ID, OWNER_ID, ADJUSTMENT_DATE, IS_ACTIVE, REMARK, CREATED_BY, UPDATED_BY) VALUES (@WH_ID, @ADJUSTMENT_ID, @OWNER_ID, @ADJUSTMENT_DATE, COALESCE(@IS_ACTIVE, 'Y'), @REMARK, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Unlike the insert, this writes IS_ACTIVE as given, so a null replaces the stored value.
        /// ADJUSTMENT_ID is the key and is not changed.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ADJUSTMENT SET WH_ID = @WH_ID, OWNER_ID = @OWNER_ID, ADJUSTMENT_DATE = @ADJUSTMENT_DATE, IS_ACTIVE = @IS_ACTIVE, REMARK = @REMARK, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ADJUSTMENT_ID = @ADJUSTMENT_ID";

        /// <summary>
        /// Deletes the adjustments with their lines.
        /// </summary>
        public int DeleteAdjustment(List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            string list = DAHelper.InList(ids, ps, "ID");
            // The lines are deleted before the headers, and both statements run with no
            // transaction passed.
            DAHelper.Execute(null, null, string.Format("DELETE FROM {0}ADJUSTMENT_DETAIL WHERE ADJUSTMENT_ID IN ", whLoginID) + list, ps.ToArray());
            // A fresh parameter list is built for the second statement because InList adds its
            // parameters again each time it is called.
            ps = new List<DbParameter>();
            // The returned count covers the header rows only, not the deleted lines.
            return DAHelper.Execute(null, null, string.Format("DELETE FROM {0}ADJUSTMENT WHERE ADJUSTMENT_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID"), ps.ToArray());
        }

        public AdjustmentInfo GetAdjustmentByID(string id, string whLoginID)
        {
            return GetAdjustmentByID(null, null, id, whLoginID);
        }

        public AdjustmentInfo GetAdjustmentByID(DataBase dataBase, DbTransaction tran, string adjustmentID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE A.ADJUSTMENT_ID = @ADJUSTMENT_ID";
            return DAHelper.First<AdjustmentInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ADJUSTMENT_ID", adjustmentID)));
        }

        /// <summary>
        /// The adjustments that the where-fragments select (A the header, B its lines: B.RECEIPT_ID, B.REASON_CODE).
        /// </summary>
        public DataSet GetAdjustmentByQueryList(List<string> queryIDList, AdjustmentQueryEntity adjustmentQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The LEFT JOIN keeps headers that have no lines. Wrapping the join in IN returns each
            // header once, even when several of its lines match. The closing parenthesis is added
            // after the WHERE text.
            string sql = string.Format("SELECT A.* FROM {0}ADJUSTMENT A WHERE A.ADJUSTMENT_ID IN (SELECT A.ADJUSTMENT_ID FROM {0}ADJUSTMENT A LEFT JOIN {0}ADJUSTMENT_DETAIL B ON B.ADJUSTMENT_ID = A.ADJUSTMENT_ID", whLoginID) + DAHelper.Where(queryIDList) + ")";
            // Pages the headers by ADJUSTMENT_ID in descending order.
            return DAHelper.Query(DAHelper.Page(sql, adjustmentQueryEntity, "A.ADJUSTMENT_ID DESC"));
        }

        public DataSet GetAllAdjustment(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY A.ADJUSTMENT_ID");
        }

        public int InsertAdjustment(DataBase dataBase, DbTransaction tran, AdjustmentInfo adjustmentInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, adjustmentInfo));
        }

        public int UpdateAdjustment(DataBase dataBase, DbTransaction tran, AdjustmentInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }
    }
}
