/*
 * Accesses DOMAIN rows, which hold a DOMAIN_ID plus audit columns. Lookups, the uniqueness check
 * and deletes cast DOMAIN_ID to VARCHAR, so the caller's text id is compared as text. Inserts and
 * updates go through ForEach, which runs once per whLoginID prefix in dataBaseID and sums the
 * affected rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 域 (DOMAIN), keyed by the number DOMAIN_ID that the BLL passes as text.
    /// </summary>
    public class DomainDA : IDomainDA
    {
        private const string SQL_SELECT = "SELECT DM.* FROM {0}DOMAIN DM";

        public bool CheckDomainIDUnique(DataBase dataBase, DbTransaction tran, string domainID, string whLoginID)
        {
            // Because the column is cast rather than the parameter, text such as '007' never
            // matches a stored 7, whose text form is '7'.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}DOMAIN WHERE CAST(DOMAIN_ID AS VARCHAR) = @ID", whLoginID), DAHelper.Param("ID", domainID));
        }

        public int DeleteDomain(DataBase dataBase, DbTransaction tran, List<string> domainIDS, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                List<DbParameter> ps = new List<DbParameter>();
                // Each id in the IN list is compared with the text form of DOMAIN_ID.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DOMAIN WHERE CAST(DOMAIN_ID AS VARCHAR) IN {1}", whLoginID, DAHelper.InList(domainIDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllDomain(string whLoginID)
        {
            // Returns the whole table ordered by DOMAIN_ID, without paging.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DM.DOMAIN_ID");
        }

        public DomainInfo GetDomainByID(string domainID, string whLoginID)
        {
            return GetDomainByID(null, null, domainID, whLoginID);
        }

        public DomainInfo GetDomainByID(DataBase dataBase, DbTransaction tran, string domainID, string whLoginID)
        {
            return DAHelper.First<DomainInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE CAST(DM.DOMAIN_ID AS VARCHAR) = @ID", DAHelper.Param("ID", domainID)));
        }

        public int InsertDomain(DataBase dataBase, DbTransaction tran, DomainInfo domainInfo, List<string> dataBaseID)
        {
            // A null CREATED_DATE or UPDATED_DATE on the entity falls back to LOCALTIMESTAMP.
            return ForEach(dataBase, tran, "INSERT INTO {0}DOMAIN (DOMAIN_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "VALUES (@DOMAIN_ID, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))", domainInfo, dataBaseID);
        }

        public int UpdateDomain(DataBase dataBase, DbTransaction tran, DomainInfo domainInfo, List<string> dataBaseID)
        {
            // Changes only the audit columns, so the row's key stays as it was.
            return ForEach(dataBase, tran, "UPDATE {0}DOMAIN SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE DOMAIN_ID = @DOMAIN_ID", domainInfo, dataBaseID);
        }

        /// <summary>
        /// Formats each prefix into the statement and executes it with the caller's database and
        /// transaction. Returns 0 for an empty dataBaseID list.
        /// </summary>
        private static int ForEach(DataBase dataBase, DbTransaction tran, string sql, DomainInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
