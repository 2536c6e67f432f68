/*
 * Keeps the lines of a rental contract in RENT_WH_DETAIL, keyed by CONTRACT_ID and LINE_ID, in the
 * schema given by whLoginID. Reads return DataSets or RentWhDetailInfo objects through DAHelper.
 * Inserts and updates bind the entity to the formatted SQL and run without a caller transaction,
 * while both deletes take one.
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
    /// 合同租仓明细 (RENT_WH_DETAIL)
    /// </summary>
    public class RentWhDetailDA : IRentWhDetailDA
    {
        private const string SQL_SELECT = "SELECT RENT_WH_DETAIL.* FROM {0}RENT_WH_DETAIL RENT_WH_DETAIL";
        /// <summary>
        /// Both dates come from the database clock, so any dates on the entity are not written.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}RENT_WH_DETAIL (CONTRACT_ID, CREATED_BY, CREATED_DATE, LINE_ID, UPDATED_BY, UPDATED_DATE) VALUES (@CONTRACT_ID, @CREATED_BY, LOCALTIMESTAMP, @LINE_ID, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Only the audit columns change; the row is found by contract and line, and neither of
        /// those is altered.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}RENT_WH_DETAIL SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE CONTRACT_ID = @CONTRACT_ID AND LINE_ID = @LINE_ID";

        public int DeleteRentWhDetail(DataBase dataBase, DbTransaction tran, string contractID, List<string> lineID, string whLoginID)
        {
            // CONTRACT_ID goes in first, and InList then appends one parameter per line ID to the
            // same list.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("CONTRACT_ID", contractID) };
            // LINE_ID is cast to text so it can be compared with the caller's string IDs. InList
            // fills ps while this text is built, before ps.ToArray() runs on the next line.
            string sql = string.Format("DELETE FROM {0}RENT_WH_DETAIL WHERE CONTRACT_ID = @CONTRACT_ID AND LINE_ID::TEXT IN {1}", whLoginID, DAHelper.InList(lineID, ps, "LINE"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public int DeleteRentWhDetailByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Removes every line of the contract, whatever its line IDs.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RENT_WH_DETAIL WHERE CONTRACT_ID = @CONTRACT_ID", whLoginID), DAHelper.Param("CONTRACT_ID", id));
        }

        public DataSet GetAllRentWhDetail(string whLoginID)
        {
            // Sorted by contract, then by line.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RENT_WH_DETAIL.CONTRACT_ID, RENT_WH_DETAIL.LINE_ID");
        }

        public List<RentWhDetailInfo> GetRentWhDetailByID(string id, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RENT_WH_DETAIL.CONTRACT_ID = @CONTRACT_ID ORDER BY RENT_WH_DETAIL.LINE_ID";
            return DAHelper.ToList<RentWhDetailInfo>(DAHelper.Query(sql, DAHelper.Param("CONTRACT_ID", id)));
        }

        public RentWhDetailInfo GetRentWhDetailByID(string mainID, string subID, string whLoginID)
        {
            // The line ID is compared as text, in the same way as in DeleteRentWhDetail.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RENT_WH_DETAIL.CONTRACT_ID = @CONTRACT_ID AND RENT_WH_DETAIL.LINE_ID::TEXT = @LINE_ID";
            return DAHelper.First<RentWhDetailInfo>(DAHelper.Query(sql, DAHelper.Param("CONTRACT_ID", mainID), DAHelper.Param("LINE_ID", subID)));
        }

        public DataSet GetRentWhDetailByQueryList(List<string> conditionList, RentWhDetailQueryEntity rentWhDetailQueryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(conditionList), rentWhDetailQueryEntity, "RENT_WH_DETAIL.CONTRACT_ID, RENT_WH_DETAIL.LINE_ID"));
        }

        public int InsertRentWhDetail(RentWhDetailInfo rentWhDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Runs without a caller transaction; Bind fills the parameters from the entity against
            // this exact text.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, rentWhDetailInfo));
        }

        public int UpdateRentWhDetail(RentWhDetailInfo rentWhDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, rentWhDetailInfo));
        }
    }
}
