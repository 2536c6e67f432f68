namespace WMS6.Common
{
    /// <summary>
    /// The log that CommonErrorHandler writes an error to, as the callers name it.
    /// </summary>
    public enum LogType
    {
        APP, BLL, DAL, DALexception, DB, DalLog, DataAccess, DataBase, DataBaseLog, DataLayer, Database,
        DatabaseLogFile, Detail, ERROR, Error, Exception, ExceptionAudit, FILE, Fatal, Info, LOGGER, Log,
        Logging, MyLog, ORM, Operation, PGLog, PaiLie, Query, RecordError, SERVICE, Service, Silence, Source,
        System, Toscreen, W, WMS360EmailProcessing, WMS6, WMSGlobal, Warning, WriteDB, WriteToFile, Writing,
        eWMSWebUnknow, error, 异常日志记录
    }
}
