using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 登入日志 (SYS_LOGIN_LOG): a row per login of another application.
    /// </summary>
    public class SysLoginLogDA : ISysLoginLogDA
    {
        public void InsertSysLoginLog(SysLoginLogInfo sysLoginLogInfo, string whLoginID)
        {
            const string sql = "INSERT INTO {0}SYS_LOGIN_LOG (CREATED_BY, UPDATED_BY) VALUES (@CREATED_BY, @UPDATED_BY)";
            DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, sysLoginLogInfo));
        }
    }
}
