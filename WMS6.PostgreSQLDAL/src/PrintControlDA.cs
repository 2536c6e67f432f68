/*
 * Keeps PRINT_CONTROL rows in a warehouse table whose prefix fills {0}, keyed by print type and
 * document line. The check and the read look a row up by that key, and the update uses the same
 * key to find the row it rewrites. Every method runs in the transaction it is given.
 */
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 打印控制 (PRINT_CONTROL): whether and how often a document line was printed.
    /// </summary>
    public class PrintControlDA : IPrintControlDA
    {
        /// <summary>
        /// The key is the print type and the document line ID only. DOC_ID is stored but never
        /// matched.
        /// </summary>
        private const string SQL_WHERE = " WHERE PC.PRINT_TYPE = @PRINT_TYPE AND PC.DOC_LINE_ID = @DOC_LINE_ID";

        public bool CheckPrintControlIDUnique(DataBase dataBase, DbTransaction tran, string printType, string docLineID, string whLoginID)
        {
            // SELECT 1 is enough here, because only whether a row exists matters.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}PRINT_CONTROL PC", whLoginID) + SQL_WHERE, DAHelper.Param("PRINT_TYPE", printType), DAHelper.Param("DOC_LINE_ID", docLineID));
        }

        public PrintControlInfo GetPrintControlByID(DataBase dataBase, DbTransaction tran, string printType, string docLineID, string whLoginID)
        {
            string sql = string.Format("SELECT PC.* FROM {0}PRINT_CONTROL PC", whLoginID) + SQL_WHERE;
            return DAHelper.First<PrintControlInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("PRINT_TYPE", printType), DAHelper.Param("DOC_LINE_ID", docLineID)));
        }

        public void InsertPrintControl(DataBase dataBase, DbTransaction tran, PrintControlInfo printControlInfo, string whLoginID)
        {
            const string sql = "INSERT INTO {0}PRINT_CONTROL (WH_ID, PRINT_TYPE, DOC_ID, DOC_LINE_ID, IS_PRINTED, PRINT_COUNT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "VALUES (@WH_ID, @PRINT_TYPE, @DOC_ID, @DOC_LINE_ID, @IS_PRINTED, @PRINT_COUNT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
            // Bind receives the unformatted template, which is fine because only the table prefix
            // differs and the parameter names are the same. A null CREATED_DATE or UPDATED_DATE
            // becomes LOCALTIMESTAMP.
            DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, printControlInfo));
        }

        public void UpdatePrintControl(DataBase dataBase, DbTransaction tran, PrintControlInfo printControlInfo, string whLoginID)
        {
            // Unlike the insert, UPDATED_DATE has no LOCALTIMESTAMP fallback and is written
            // exactly as the entity carries it. WH_ID, DOC_ID and the creation columns are left as
            // they are.
            const string sql = "UPDATE {0}PRINT_CONTROL SET IS_PRINTED = @IS_PRINTED, PRINT_COUNT = @PRINT_COUNT, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE WHERE PRINT_TYPE = @PRINT_TYPE AND DOC_LINE_ID = @DOC_LINE_ID";
            DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, printControlInfo));
        }
    }
}
