/*
 * Manages export declaration headers in a prefixed EXPORT_DECLARATIONS table, while their lines
 * are kept by ExportDeclarationsDetailDA. The update keeps the stored status and date when the
 * entity leaves them null. A separate status statement sets the status and the user, with an
 * optional verification form. Each method works on one whLoginID prefix, and the overloads without
 * DataBase and DbTransaction pass null for both.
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
    /// 出口报关单 (EXPORT_DECLARATIONS): a new declaration is New and dated now.
    /// </summary>
    public class ExportDeclarationsDA : IExportDeclarationsDA
    {
        private const string SQL_SELECT = "SELECT EDS.* FROM {0}EXPORT_DECLARATIONS EDS";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are not listed, so they take whatever the table's column
        /// defaults give.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}EXPORT_DECLARATIONS (CREATED_BY, DECLARATIONS_ID, DECLARATIONS_TYPE, OWNER_ID, ORDER_ID, UPDATED_BY, STATUS, DECLARATIONS_DATE) VALUES (@CREATED_BY, @DECLARATIONS_ID, @DECLARATIONS_TYPE, @OWNER_ID, @ORDER_ID, @UPDATED_BY, COALESCE(@STATUS, 'New'), COALESCE(@DECLARATIONS_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// CREATED_BY is never changed. DECLARATIONS_DATE and STATUS keep their stored values when
        /// the entity leaves them null.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}EXPORT_DECLARATIONS SET DECLARATIONS_TYPE = @DECLARATIONS_TYPE, OWNER_ID = @OWNER_ID, ORDER_ID = @ORDER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DECLARATIONS_DATE = COALESCE(@DECLARATIONS_DATE, DECLARATIONS_DATE), STATUS = COALESCE(@STATUS, STATUS) WHERE DECLARATIONS_ID = @DECLARATIONS_ID";
        /// <summary>
        /// STATUS has no COALESCE, so a null status is written as null. Only the verification form
        /// falls back to its stored value.
        /// </summary>
        private const string SQL_STATUS = "UPDATE {0}EXPORT_DECLARATIONS SET STATUS = @STATUS, VERIFICATION_FORM_ID = COALESCE(@VERIFICATION_FORM_ID, VERIFICATION_FORM_ID), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID";

        public bool CheckExportDeclarationsIDUnique(string declarationsID, string whLoginID)
        {
            // True when a header with this ID already exists in the prefix.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}EXPORT_DECLARATIONS WHERE DECLARATIONS_ID = @DECLARATIONS_ID", whLoginID), DAHelper.Param("DECLARATIONS_ID", declarationsID));
        }

        public int DeleteExportDeclarations(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // This statement removes header rows only. ExportDeclarationsDetailDA has its own
            // delete for the lines, and it takes the same declaration IDs.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}EXPORT_DECLARATIONS WHERE DECLARATIONS_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllExportDeclarations(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY EDS.DECLARATIONS_ID DESC");
        }

        public ExportDeclarationsInfo GetExportDeclarationsByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetExportDeclarationsByID(null, null, id, whLoginID, pubParasInfo);
        }

        public ExportDeclarationsInfo GetExportDeclarationsByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE EDS.DECLARATIONS_ID = @DECLARATIONS_ID";
            return DAHelper.First<ExportDeclarationsInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", declarationsID)));
        }

        public DataSet GetExportDeclarationsByQueryList(List<string> sqlList, ExportDeclarationsQueryEntity exportDeclarationsQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Pages are ordered by DECLARATIONS_ID descending, the same order that
            // GetAllExportDeclarations uses.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlList), exportDeclarationsQueryEntity, "EDS.DECLARATIONS_ID DESC"));
        }

        public int InsertExportDeclarations(DataBase dataBase, DbTransaction tran, ExportDeclarationsInfo exportDeclarationsInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, exportDeclarationsInfo));
        }

        public int UpdateExportDeclarations(ExportDeclarationsInfo exportDeclarationsInfo, string whLoginID)
        {
            return UpdateExportDeclarations(null, null, exportDeclarationsInfo, whLoginID);
        }

        public int UpdateExportDeclarations(DataBase dataBase, DbTransaction tran, ExportDeclarationsInfo exportDeclarationsInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, exportDeclarationsInfo));
        }

        public void UpdateExportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID)
        {
            // Passes null as the verification form, so the stored form is kept. Only the status,
            // the user and the update time change.
            UpdateExportDeclarationsStatusByID(dataBase, tran, declarationsID, null, status, userID, whLoginID);
        }

        /// <summary>
        /// Sets the status and, when one is given, the verification form.
        /// </summary>
        public void UpdateExportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string verificationFormID, string status, string userID, string whLoginID)
        {
            // The affected-row count is dropped, so the caller cannot tell whether any row matched
            // declarationsID.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS, whLoginID), DAHelper.Param("STATUS", status), DAHelper.Param("VERIFICATION_FORM_ID", verificationFormID),
                DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DECLARATIONS_ID", declarationsID));
        }
    }
}
