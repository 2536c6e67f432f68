/*
 * Reads and writes tariffs in TARIFF, keyed by TARIFF_ID, always under the single table prefix
 * whLoginID. Lookups return TariffInfo objects through DAHelper.First or ToList. The query list is
 * built from caller-supplied WHERE fragments and paged by DAHelper. The write methods take a
 * database and transaction so they can be combined with other writes. Creation and update times
 * come from the database clock, not from the entity.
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
    /// 价目表 (TARIFF): TARIFF_TYPE Fixed names a rate in TYPE_CODE, CalendarGroup a calendar group.
    /// </summary>
    public class TariffDA : ITariffDA
    {
        /// <summary>
        /// Every read appends its clauses to this base, so fragments refer to the table through the
        /// alias TARIFF.
        /// </summary>
        private const string SQL_SELECT = "SELECT TARIFF.* FROM {0}TARIFF TARIFF";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are LOCALTIMESTAMP rather than parameters, so dates on the
        /// TariffInfo cannot reach the table. A null IS_ACTIVE is stored as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TARIFF (CREATED_BY, CREATED_DATE, TARIFF_ID, TARIFF_TYPE, TYPE_CODE, UPDATED_BY, UPDATED_DATE, DESCR, IS_ACTIVE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @TARIFF_ID, @TARIFF_TYPE, @TYPE_CODE, @UPDATED_BY, LOCALTIMESTAMP, @DESCR, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// TARIFF_TYPE and TYPE_CODE may change while TARIFF_ID stays the key; a null IS_ACTIVE
        /// keeps the stored flag.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TARIFF SET TARIFF_TYPE = @TARIFF_TYPE, TYPE_CODE = @TYPE_CODE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DESCR = @DESCR, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE TARIFF_ID = @TARIFF_ID";

        public bool CheckTariffIDUnique(DataBase dataBase, DbTransaction tran, string tariffID, string whLoginID)
        {
            // Answers with DAHelper.Exists for the ID; under a transaction it also sees that
            // transaction's own uncommitted tariffs.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}TARIFF WHERE TARIFF_ID = @TARIFF_ID", whLoginID), DAHelper.Param("TARIFF_ID", tariffID));
        }

        public bool CheckTariffIDUnique(string tariffID, string whLoginID)
        {
            return CheckTariffIDUnique(null, null, tariffID, whLoginID);
        }

        public int DeleteTariff(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            // The list starts empty and is filled by InList, then passed whole to Execute. The
            // returned count covers rows removed for all listed IDs.
            List<DbParameter> ps = new List<DbParameter>();
            string sql = string.Format("DELETE FROM {0}TARIFF WHERE TARIFF_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllTariff(string whLoginID)
        {
            // Returns every tariff of the prefix ordered by ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TARIFF.TARIFF_ID");
        }

        public List<TariffInfo> GetTariffByByTypeCode(string typeCode, string typeID, string whLoginID)
        {
            // The first argument, typeCode, is compared with TARIFF_TYPE and the second, typeID,
            // with TYPE_CODE. For a TARIFF_TYPE of CalendarGroup, typeID is the calendar group,
            // and every tariff pointing at it comes back ordered by TARIFF_ID, read without a
            // transaction.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TARIFF.TARIFF_TYPE = @TARIFF_TYPE AND TARIFF.TYPE_CODE = @TYPE_CODE ORDER BY TARIFF.TARIFF_ID";
            return DAHelper.ToList<TariffInfo>(DAHelper.Query(sql, DAHelper.Param("TARIFF_TYPE", typeCode), DAHelper.Param("TYPE_CODE", typeID)));
        }

        public TariffInfo GetTariffByID(string tariffID, string whLoginID)
        {
            return GetTariffByID(null, null, tariffID, whLoginID);
        }

        public TariffInfo GetTariffByID(DataBase dataBase, DbTransaction tran, string tariffID, string whLoginID)
        {
            // DAHelper.First turns the rows for this ID into one TariffInfo.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TARIFF.TARIFF_ID = @TARIFF_ID";
            return DAHelper.First<TariffInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TARIFF_ID", tariffID)));
        }

        public DataSet GetTariffByQueryList(List<string> whereClause, TariffQueryEntity tariffQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Caller conditions are joined by DAHelper.Where and may use the TARIFF alias; pages
            // are ordered by TARIFF_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereClause), tariffQueryEntity, "TARIFF.TARIFF_ID"));
        }

        public int InsertTariff(DataBase dataBase, DbTransaction tran, TariffInfo tariffInfo, string whLoginID)
        {
            // The formatted text is both executed and handed to Bind together with the TariffInfo.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, tariffInfo));
        }

        public int UpdateTariff(DataBase dataBase, DbTransaction tran, TariffInfo tariffInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Returns the affected count, which is 0 when no tariff has that TARIFF_ID.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, tariffInfo));
        }
    }
}
