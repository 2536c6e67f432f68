/*
 * Records the pick-detail rows attached to a load in LOAD_PICK_DETAIL. It lists them by load,
 * finds the highest line number used, and inserts one record into every warehouse prefix given.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 装载拣货明细 (LOAD_PICK_DETAIL)
    /// </summary>
    public class LoadPickDetailDA : ILoadPickDetailDA
    {
        /// <summary>
        /// Both CREATED_DATE and UPDATED_DATE take the server's LOCALTIMESTAMP, not values from the
        /// entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}LOAD_PICK_DETAIL (CREATED_BY, CREATED_DATE, LINE_ID, LOAD_ID, PICK_DETAIL_ID, STATUS, UPDATED_BY, UPDATED_DATE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @LINE_ID, @LOAD_ID, @PICK_DETAIL_ID, @STATUS, @UPDATED_BY, LOCALTIMESTAMP)";

        public List<LoadPickDetailInfo> GetLoadPickDetailByID(string id, string whLoginID)
        {
            string sql = string.Format("SELECT LPD.* FROM {0}LOAD_PICK_DETAIL LPD WHERE LPD.LOAD_ID = @LOAD_ID ORDER BY LPD.LINE_ID", whLoginID);
            return DAHelper.ToList<LoadPickDetailInfo>(DAHelper.Query(sql, DAHelper.Param("LOAD_ID", id)));
        }

        public int GetLoadPickDetailMaxLineID(string loadID, string whLoginID)
        {
            string sql = string.Format("SELECT COALESCE(MAX(LINE_ID), 0) FROM {0}LOAD_PICK_DETAIL WHERE LOAD_ID = @LOAD_ID", whLoginID);
            return Convert.ToInt32(DAHelper.Scalar(null, null, sql, DAHelper.Param("LOAD_ID", loadID)));
        }

        public void InsertLoadPickDetail(DataBase dataBase, DbTransaction tran, LoadPickDetailInfo loadPickDetailInfo, List<string> dataBaseID)
        {
            // The same record goes into each prefix's table in the caller's transaction. Row
            // counts are not returned.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, loadPickDetailInfo));
            }
        }
    }
}
